/*
 * Concrete plugin registered through the Plugin attribute; it only supplies "InfiniGuard" as the
 * default product name, which makes SystemType resolve to InfiniGuard.
 */
using Selrifen.ManagedAPI;

namespace InfiniGuard
{
    [Plugin("InfiniGuard", "1.0", "Alviza", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class InfiniGuardPlugin : InfiniBasePlugin
    {
        protected override string DefaultProductName => "InfiniGuard";
    }
}
