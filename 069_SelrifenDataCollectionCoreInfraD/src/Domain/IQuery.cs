using MediatR;

namespace Selrifen.DataCollection.Core.Domain;

/// <summary>
/// A request that reads and returns a <typeparamref name="TResult"/>; sent through MediatR to its <c>IQueryHandler</c>.
/// </summary>
public interface IQuery<out TResult> : IRequest<TResult>
{
}
