/*
 * Maps a client to a VM with the chosen name-match option, which is stored as an int from
 * vm_name_match_option.
 */
using Common;

namespace Entities.VmClientMapping
{
    public class ClientVmMappingOption
    {
        [FieldName("client_id")]
        public int ClientId { get; set; }

        [FieldName("clientfqname")]
        public string ClientFqName { get; set; }

        [FieldName("vm_id")]
        public int VmId { get; set; }

        [FieldName("vm_name_match_option")]
        public int VmMappingOption { get; set; }
    }
}
