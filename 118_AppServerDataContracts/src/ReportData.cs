/*
 * Packs a report's DataSet with its optional time range, time zone id and three cache counters
 * into one data contract passed between service and caller.
 */
namespace AppServer.DataContracts
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;


    [DataContract]
    public class ReportData
    {
        [DataMember]
        public string BarStyle { get; set; }

        [DataMember]
        public DataSet DataSet { get; set; }

        [DataMember]
        public DateTime? FromDateTime { get; set; }

        [DataMember]
        public DateTime? ToDateTime { get; set; }

        [DataMember]
        public int? TimeZoneId { get; set; }

        [DataMember]
        public int CacheRowCount { get; set; }
        [DataMember]
        public int CacheAnnotationCount { get; set; }
        [DataMember]
        public int CacheSlaprofileCount { get; set; }

        /// <summary>
        /// The three cache counts start at -1, which keeps them apart from a real count of zero.
        /// DataContractSerializer does not run this constructor when deserializing, so these
        /// defaults apply only to objects built in code.
        /// </summary>
        public ReportData(DataSet dataSet)
        {
            DataSet = dataSet;
            FromDateTime = null;
            ToDateTime = null;
            TimeZoneId = null;
            CacheRowCount = -1;
            CacheAnnotationCount = -1;
            CacheSlaprofileCount = -1;
        }
    }
}
