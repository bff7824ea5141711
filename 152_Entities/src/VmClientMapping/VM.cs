/*
 * Holds a VM id and name, tied by FieldName to vm_id and vm_name.
 */
using Common;

namespace Entities.VmClientMapping
{
    public class VM
    {
        [FieldName("vm_id")]
        public int VmId { get; set; }

        [FieldName("vm_name")]
        public string VmName { get; set; }
    }
}
