/*
 * Holds one pairing of SelrifenClientId with CmdbClientId plus a ManuallyMapped flag, and
 * FieldNameAttribute gives each property its column name.
 */
using Common;

namespace DAL
{
    public class SelrifenCmdbClientMapping
    {
        public SelrifenCmdbClientMapping()
        {
        }

        public SelrifenCmdbClientMapping(int selrifenClientId, int cmdbClientId)
        {
            SelrifenClientId = selrifenClientId;
            CmdbClientId = cmdbClientId;
            // A mapping built from two ids starts as not manually mapped.
            ManuallyMapped = false;
        }

        [FieldNameAttribute("bocadaclient_id")] public int SelrifenClientId { get; set; }

        [FieldNameAttribute("cmdbclient_id")] public int CmdbClientId { get; set; }

        [FieldNameAttribute("manually_mapped")]
        public bool ManuallyMapped { get; set; }

        /// <summary>
        /// Two mappings with the same ids are equal whatever their ManuallyMapped flags. Another
        /// type makes the cast throw, and a null argument throws when its ids are read.
        /// </summary>
        public override bool Equals(object obj)
        {
            var itemObject = (SelrifenCmdbClientMapping) obj;

            return (SelrifenClientId == itemObject.SelrifenClientId && CmdbClientId == itemObject.CmdbClientId);
        }

        public override int GetHashCode()
        {
            // The ids are joined as text before hashing, so 1 and 23 give the same "123" as 12 and
            // 3, while equal mappings still hash alike.
            return (SelrifenClientId.ToString() + CmdbClientId.ToString()).GetHashCode();
        }
    }
}
