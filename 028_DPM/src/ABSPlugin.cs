/*
 * Marks the plugin registered as "azureonpremise" as a BaseDpmPlugin of the ABS type.
 */
using Selrifen.ManagedAPI;
using DPM.Parameters;

namespace DPM
{
    [Plugin("azureonpremise", "2022", "Microsoft", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>51</MinSupportedRevision><MaxSupportedRevision>51</MaxSupportedRevision><EnumRevision>51</EnumRevision></RevisionDescriptor>", NoFactory = true)]
    public class AbsPlugin : BaseDpmPlugin
    {
        /// <summary>
        /// Selects the ABS type, which appears in collection error messages.
        /// </summary>
        public override DpmType Type => DpmType.ABS;   
    }
}
