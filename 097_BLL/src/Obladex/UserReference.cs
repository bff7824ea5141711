/*
 * Serializes a user reference holding only an integer Id, under a fixed data-contract name and
 * namespace.
 */
using System.Runtime.Serialization;

namespace BLL.Obladex
{
    [DataContract(Name = "UserReference", Namespace = "http://schema.selrifen.com/data")]
    public class UserReference
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }
    }
}
