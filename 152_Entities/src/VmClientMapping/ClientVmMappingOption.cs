/*
 * Client-to-VM mapping that carries the clientfqname value and an int option read from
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
        
        /// <summary>
        /// The option is a plain int, and no set of allowed values is enforced here.
        /// </summary>
        [FieldName("vm_name_match_option")]
        public int VmMappingOption { get; set; }    
    }
}
