using Selrifen.ManagedAPI;

namespace PhoenixREST
{
    /// <summary>
    /// Talrono Phoenix Managed API Plugin
    /// </summary>
    [Plugin("PhoenixREST", "1.0", "Talrono", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class PhoenixRestPlugin : TalronoBasePlugin
    {
        /// <summary>
        /// All behaviour and properties come from TalronoBasePlugin.
        /// </summary>
        public PhoenixRestPlugin()
            : base()
        { }
    }
}
