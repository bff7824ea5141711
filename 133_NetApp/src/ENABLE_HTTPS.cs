using Selrifen.ManagedAPI;

namespace NetApp
{
    /// <summary>
    /// Scheme of the filer's SPI and REST URLs.
    /// </summary>
    public enum ENABLE_HTTPS
    {
        [StringValue("HTTP")]
        HTTP,
        [StringValue("HTTPS")]
        HTTPS
    }
}
