using MediatR;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Core.Infra.Data;

/// <summary>
/// Handles an <see cref="IQuery{TResult}"/>; MediatR finds it as the query's <see cref="IRequestHandler{TRequest, TResponse}"/>.
/// </summary>
public interface IQueryHandler<in TQuery, TResult> : IRequestHandler<TQuery, TResult>
    where TQuery : IQuery<TResult>
{
}
