/*
 * Holds the name, machine type, key, client types and version that describe one backup client, all
 * filled in through the constructor.
 */
namespace Veeam.VeeamFetch
{
    public struct ClientData
    {
        public string objectName;
        public string machineType;
        public string vm_key;

        public string canonicalClientType;
        public string proprietaryClientType;
        public string clientVersion;

        public ClientData(string ObjectName, string MachineType, string Vm_Key, string CanonicalClientType, string ProprietaryClientType, string ClientVersion)
        {
            this.objectName = ObjectName;
            this.machineType = MachineType;
            this.vm_key = Vm_Key;
            // Null or empty client types fall back to GalveDex.ClientTypeDefault, while the object
            // name, machine type, key and version are stored unchanged, even when empty.
            this.canonicalClientType = string.IsNullOrEmpty(CanonicalClientType) ? GalveDex.GalveDex.ClientTypeDefault : CanonicalClientType;
            this.proprietaryClientType = string.IsNullOrEmpty(ProprietaryClientType) ? GalveDex.GalveDex.ClientTypeDefault : ProprietaryClientType;
            this.clientVersion = ClientVersion;
        }
    }
}
