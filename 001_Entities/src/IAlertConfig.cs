/*
 * An alert exposes an id, and its config returns it and computes a boolean.
 */
namespace Entities
{
    public interface IAlert
    {
        int AlertId { get; }
    }
    public interface IAlertConfig
    {
        IAlert GetAlert();
        bool CalculateAlert();
    }
}
