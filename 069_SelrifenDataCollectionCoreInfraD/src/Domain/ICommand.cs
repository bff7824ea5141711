using MediatR;

namespace Selrifen.DataCollection.Core.Domain;

/// <summary>
/// A request that changes state and returns nothing; sent through MediatR to its <c>ICommandHandler</c>.
/// </summary>
public interface ICommand : IRequest
{
}
