/*
 * Describes an alert configuration type and the calculations it offers. Each AlertConfigType holds
 * an id, a name, flags for event-viewer support and activity, a report type Guid, a default
 * more-than count, and a list of AlertConfigTypeCalculation entries. Each entry points back to its
 * type by AlertConfigTypeId and carries a name, alias, order number and default report type Guid.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Entities
{
    /// <summary>
    /// Static Alert type - ID specific
    /// </summary>
    public class AlertConfigType
    {
        /// <summary>
        /// Starts Calculations as an empty list so callers can add to it without a null check. The
        /// setter still allows replacing it with null.
        /// </summary>
        public AlertConfigType()
        {
            Calculations = new List<AlertConfigTypeCalculation>();
        }

        [FieldName("alertconfig_type_id")]
        public int AlertConfigTypeId { get; set; }

        [FieldName("alert_type_name")]
        public string AlertTypeName { get; set; }

        [FieldName("support_write_to_event_viewer")]
        public bool SupportWriteToEventViewer { get; set; }

        [FieldName("alert_report_derivedtype_guid")]
        public Guid AlertReportDerivedTypeGuid { get; set; }

        [FieldName("default_signal_more_than_count")]
        public int DefaultSignalMoreThanCount { get; set; }

        [FieldName("active")]
        public bool Active { get; set; }

        public List<AlertConfigTypeCalculation> Calculations { get; set; }
    }

    /// <summary>
    /// Static Alert Calculation - ID specific
    /// </summary>
    public class AlertConfigTypeCalculation
    {
        [FieldName("alertconfig_type_calculation_id")]
        public int AlertConfigTypeCalculationId { get; set; }

        [FieldName("alertconfig_type_id")]
        public int AlertConfigTypeId { get; set; }

        [FieldName("alertconfig_type_calculation_name")]
        public string AlertConfigTypeCalculationName { get; set; }

        [FieldName("alertconfig_type_calculation_alias")]
        public string AlertConfigTypeCalculationAlias { get; set; }

        [FieldName("alertconfig_type_calculation_order")]
        public int AlertConfigTypeCalculationOrder { get; set; }

        [FieldName("default_reportderived_type_guid")]
        public Guid DefaultReportDerivedTypeGuid { get; set; }
    }
}
