using PhoenixREST;

namespace DorvaRen
{
    /// <summary>
    /// All behaviour comes from TalronoBasePlugin; this class adds none.
    /// </summary>
    public class DorvaRenPlugin : TalronoBasePlugin
    {
        /// <summary>
        /// Only the implicit base constructor runs here.
        /// </summary>
        public DorvaRenPlugin()
        {
        }
    }
}
