using System;
using Common;

namespace Entities.Reports
{
    /// <summary>
    /// Derived report type; its metadata XML strings are kept unparsed.
    /// </summary>
    public class Report
    {
        
        /// <summary>
        /// Report id
        /// </summary>
        [FieldName("reportderivedtype_id")]
        public int Id { get; set; }
        
        /// <summary>
        /// Report unique identifier 
        /// </summary>
        [FieldName("reportderivedtype_guid")]
        public Guid GUID { get; set; }
        
        /// <summary>
        /// Name
        /// </summary>
        [FieldName("reportdisplaytype")]
        public string Name { get; set; }
        
        /// <summary>
        /// ReportBaseType Id 
        /// </summary>
        [FieldName("reportbasetype_id")]
        public int ReportBaseTypeId { get; set; }
        
        /// <summary>
        /// this is a type name that is loaded in the UI
        /// </summary>
        [FieldName("reportinterface")]
        public string ReportInterface { get; set; }
        
        /// <summary>
        /// this holds the xml needed instantiate reports of this type
        /// </summary>
        [FieldName("reportinterface_metadata_xml")]
        public string ReportInterfaceMetadataXml { get; set; }

        [FieldName("shared_metadata_xml")]
        public string SharedMetadataXml {get; set; }

        [FieldName("fullview_metadata_xml")]
        public string FullViewMetadataXml { get; set; } 

        [FieldName("dashview_metadata_xml")]
        public string DashboardViewMetadataXml {get; set;}

        [FieldName("relations_metadata_xml")]
        public string RelationsXml {get; set;}

        [FieldName("reportcacheinterface")]
        public string ReportCacheInterface {get; set; }

    }
}
