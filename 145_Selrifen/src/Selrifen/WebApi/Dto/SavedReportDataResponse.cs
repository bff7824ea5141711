/*
 * Extends a saved report's id and name with its data rows, each row a column-to-value dictionary,
 * and an optional NextToken Guid.
 */
using System;
using System.Collections.Generic;

namespace Selrifen.WebApi.Dto
{
    public class SavedReportDataResponse : SavedReportResponse
    {
        public List<Dictionary<string, object>>? Data { get; set; }
        public Guid? NextToken { get; set; }
    }
}
