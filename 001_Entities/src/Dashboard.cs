/*
 * Holds a dashboard's command object id, its name and its recipient addresses as one string.
 */
using Common;

namespace Entities
{
    public class Dashboard
    {
        /// <summary>
        /// The leading С of СommandObjectId is Cyrillic, so references must use that exact
        /// character.
        /// </summary>
        [FieldName("commandobject_id")]
        public int СommandObjectId { get; set; }
        
        [FieldName("dashboardname")]
        public string Name { get; set; }

        [FieldName("email_addresses")]
        public string EmailAddresses { get; set; }
    }
}
