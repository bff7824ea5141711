/*
 * Three node health states with fixed values 0, 1 and 2.
 */
namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Consts
{
    public enum NodeHealth
    {
        Healthy = 0,
        Attention = 1,
        Down = 2
    }
}
