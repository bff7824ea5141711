/*
 * Binds the shared GetQueryBase request settings to the GuiOverviewResponse type the query
 * returns.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

public sealed class GuiOverviewQuery : GetQueryBase<GuiOverviewResponse>;
