/*
 * Holds a tag key with its numeric id and the product, zone type and assignment type it belongs
 * to, as a data contract with an empty constructor and a full one.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    [DataContract]
    public class Tag
    {
        [DataMember]
        public long TagKeyID { get; set; }

        [DataMember]
        public string TagKey { get; set; }

        [DataMember]
        public int Product_Id { get; set; }

        [DataMember]
        public int ZoneType_Id { get; set; }

        [DataMember]
        public int AssignmentType { get; set; }

        public Tag()
        {
        }

        /// <summary>
        /// The tagId argument lands in TagKeyID. All values are copied without checks, so a null
        /// tagKey or zero ids are kept as given.
        /// </summary>
        public Tag(long tagId, string tagKey, int product_id, int zonetype_id, int assignmenttype)
        {
            TagKeyID = tagId;
            TagKey = tagKey;
            Product_Id = product_id;
            ZoneType_Id = zonetype_id;
            AssignmentType = assignmenttype;
        }
    }
}
