/*
 * Three node health states. By enum defaults Healthy is 0, Attention 1 and Down 2.
 */
namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.Consts;

public enum NodeHealth
{
    Healthy,
    Attention,
    Down
}
