/*
 * Timezone record with an id, full, short and .NET names, and standard and daylight biases as
 * ints.
 */
using Common;

namespace Entities
{
    public class TimeZone
    {
        [FieldName("timezone_id")]
        public int Id
        {
            get;
            set;
        }

        [FieldName("timezonename")]
        public string FullName
        {
            get;
            set;
        }

        [FieldName("zoneinfoname")]
        public string ShortName
        {
            get;
            set;
        }

        /// <summary>
        /// DotNetName holds the timezonedotnetname field, kept separate from the zoneinfoname value
        /// in ShortName.
        /// </summary>
        [FieldName("timezonedotnetname")]
        public string DotNetName
        {
            get;
            set;
        }

        /// <summary>
        /// Both biases are plain ints; no unit or sign rule is enforced here.
        /// </summary>
        [FieldName("standardbias")]
        public int StandardBias
        {
            get;
            set;
        }

        [FieldName("daylightbias")]
        public int DaylightBias
        {
            get;
            set;
        }
    }
}
