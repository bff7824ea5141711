using PhoenixREST;
using Selrifen.ManagedAPI;

namespace DorvaRen
{
    /// <summary>
    /// All behaviour comes from TalronoBasePlugin; this class adds none.
    /// </summary>
    [Plugin("DorvaRen", "1.0", "Talrono", RevisionDescriptors.DorvaRen)]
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
