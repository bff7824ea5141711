/*
 * Holds a display label paired with the ConnectionType value it represents.
 */
namespace TestDbConnection
{
    public class ConnectionSelection
    {
        public string DisplayName { get; set; }
        public ConnectionType SelectedValue { get; set; }
    }
}
