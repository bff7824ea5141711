/*
 * Holds an annotation over a date range for an optional client: ticket, author, title,
 * description, creation and modification dates, and recipients. Recipients arrive as one delimited
 * string in EmailAddressesCsv. EmailAddresses splits that string lazily into an array, which it
 * caches.
 */
using Common;
using System;
using System.Linq;

namespace Entities
{
    public class Annotation
    {
        [FieldName("annotation_id")]
        public int? Id { get; set; }

        [FieldName("ticket_id")]
        public string TicketId { get; set; }

        [FieldName("ticket_string")]
        public string Ticket { get; set; }

        [FieldName("created_by")]
        public string CreatedBy { get; set; }

        [FieldName("date_created")]
        public DateTime? DateCreated { get; set; }

        [FieldName("date_modified")]
        public DateTime DateModified { get; set; }

        [FieldName("title")]
        public string Title { get; set; }

        [FieldName("description")]
        public string Description { get; set; }

        [FieldName("client_id")]
        public int? ClientId { get; set; }

        [FieldName("date_from")]
        public DateTime StartDate { get; set; }

        [FieldName("date_to")]
        public DateTime EndDate { get; set; }

        [FieldName("clientfqname")]
        public string ClientName { get; set; }

        [FieldName("emailAddresses")]
        public string EmailAddressesCsv { get; set; }

        private string[] emailAddresses;
        public string[] EmailAddresses
        {
            get
            {
                // Splits only when no array is cached and the text is non-blank. It splits on
                // commas, semicolons, spaces, tabs and line breaks, dropping empty parts, so "a,
                // b;;c" gives three entries. Changing EmailAddressesCsv after the first read does
                // not refresh the cached array.
                if (emailAddresses == null && !string.IsNullOrWhiteSpace(this.EmailAddressesCsv))
                {
                    var separators = new char[] { ',', ';', '\r', '\n', '\t', ' ' };
                    this.emailAddresses = this.EmailAddressesCsv.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                }
                // Returns a new empty array rather than null when nothing is cached. For blank
                // text nothing is cached, so the check repeats on each read.
                return this.emailAddresses ?? new string[0];
            }
            set
            {
                // A null value is ignored and the current array is kept. Otherwise the array is
                // copied, so later changes to the caller's array do not reach this one.
                if (value != null)
                {
                    this.emailAddresses = value.ToArray();
                }
            }
        }

        public int TimeZoneId { get; set; }
    }
}
