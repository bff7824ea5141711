/*
 * Holds a named group of email recipients with a UNC path and a set of zone ids. The zone ids
 * arrive as one comma-separated string, and its private setter parses that string into the ZoneIds
 * list.
 */
using System.Collections.Generic;
using System.Linq;

using Common;

namespace Entities
{
    public class EmailBloc
    {
        [FieldName("emailbloc_id")]
        public int? Id { get; set; }

        [FieldName("name")]
        public string Name { get; set; }

        [FieldName("emailAddresses")]
        public string EmailAddresses { get; set; }

        [FieldName("uncPath")]
        public string UNCPath { get; set; }


        [FieldName("ZoneIds")]
        public string ZoneIdsCsv
        {
            get
            {
                return _zoneIdsCsv;
            }
            private set
            {
                this._zoneIdsCsv = value;
                // This runs on every assignment. "3,7" gives [3, 7], and null or empty gives an
                // empty list. A blank or non-numeric piece, as in "3,,7", makes int.Parse throw
                // after the raw string is already stored, which leaves ZoneIds unchanged.
                this.ZoneIds = !string.IsNullOrEmpty(this._zoneIdsCsv) ? this._zoneIdsCsv.Split(',').Select(it => int.Parse(it)).ToList() : new List<int>();
            }
        }

        private string _zoneIdsCsv = null;

        /// <summary>
        /// Assigning ZoneIds directly does not update ZoneIdsCsv, so the two can disagree.
        /// </summary>
        public List<int> ZoneIds { get; set; }

        public EmailBloc()
        {
            // Starts as an empty list, so ZoneIds is non-null even when no CSV is ever assigned.
            this.ZoneIds = new List<int>();
        }
    }
}
