/*
 * Pairs a property id with its string value, both settable.
 */
namespace Selrifen.DataCollection.Connectors.Abstractions
{
    public interface IServerModelProperty
    {
        string propid { get; set; }
        string value { get; set; }
    }
}
