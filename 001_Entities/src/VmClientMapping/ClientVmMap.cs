/*
 * Pairs a client id with a VM id and has no FieldName tags.
 */
namespace Entities.VmClientMapping
{
    public class ClientVmMap
    {

        public int ClientId { get; set; }

        public int VmId { get; set; }
    }
}
