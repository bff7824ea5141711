/*
 * Marks the plugin registered as "dpm" as a BaseDpmPlugin of the DPM type.
 */
using Selrifen.ManagedAPI;
using DPM.Parameters;

namespace DPM
{
    [Plugin("dpm", "2022", "Microsoft", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>51</MinSupportedRevision><MaxSupportedRevision>51</MaxSupportedRevision><EnumRevision>51</EnumRevision></RevisionDescriptor>", NoFactory = true)]
    public class DpmPlugin : BaseDpmPlugin
    {
        /// <summary>
        /// Selects the DPM type, which appears in collection error messages.
        /// </summary>
        public override DpmType Type => DpmType.DPM;
    }
}
