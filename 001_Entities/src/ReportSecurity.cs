/*
 * Pairs a user group id and an action name with a derived report GUID.
 */
using System;
using Common;

namespace Entities
{
    public class ReportSecurity
    {
        [Common.FieldName("usergroup")]
        public int UserGroup { get; set; }

        [Common.FieldName("actionname")]
        public string ActionName { get; set; }

        [Common.FieldName("derivedreportguid")]
        public Guid ReportGUID { get; set; }
    }
}
