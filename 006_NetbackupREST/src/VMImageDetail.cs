/*
 * Holders for VM image detail, where an image counts as empty when its Attributes is null.
 */
namespace NetbackupREST
{
    public class VMImageAttributes
    {
        public string Client { get; set; }
        public string instanceUUID { get; set; }
        public string DisplayName { get; set; }
    }
    public class VMImageData
    {
        public VMImageAttributes Attributes { get; set; }
        /// <summary>
        /// Pairs with IsEmpty: the new object has null Attributes, so IsEmpty returns true for it.
        /// </summary>
        internal static VMImageData Empty()
        {
            return new VMImageData();
        }
        public bool IsEmpty()
        {
            return Attributes == null;
        }

    }

    public class GetVMwareImageDetailResponse
    {
        public VMImageData Data { get; set; }
    }
}
