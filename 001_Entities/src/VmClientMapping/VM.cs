/*
 * Maps a VM row to its id and name.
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
