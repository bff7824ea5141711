/*
 * Parameter names for a SQL database and data source.
 */
namespace Selrifen.DataCollection.Common;

public static class Params
{
    public const string SqlDatabase = "SqlDatabase";
    public const string SqlDataSource = "SqlDataSource";
}
