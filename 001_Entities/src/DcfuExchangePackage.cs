/*
 * Describes one package exchange for an RDC: its friendly name and name, package type, status,
 * version, update time and last message, each tagged with a FieldName equal to its property name.
 */
using System;
using Common;

namespace Entities
{
    public class DcfuExchangePackage
    {
        [Common.FieldName("RdcFriendlyName")]
        public string RdcFriendlyName { get; set; }

        [Common.FieldName("RdcName")]
        public string RdcName { get; set; }

        [Common.FieldName("PackageType")]
        public string PackageType { get; set; }

        [Common.FieldName("Status")]
        public string Status { get; set; }

        [Common.FieldName("PackageVersion")]
        public string PackageVersion { get; set; }

        [Common.FieldName("UpdateDate")]
        public DateTime UpdateDate { get; set; }

        [Common.FieldName("LastMessage")]
        public string LastMessage { get; set; }

    }
}
