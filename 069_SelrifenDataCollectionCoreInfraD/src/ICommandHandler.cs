using MediatR;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Core.Infra.Data;

/// <summary>
/// Handles an <see cref="ICommand"/>; MediatR finds it as the command's <see cref="IRequestHandler{TRequest}"/>.
/// </summary>
public interface ICommandHandler<in TCommand> : IRequestHandler<TCommand>
    where TCommand : ICommand
{
}
