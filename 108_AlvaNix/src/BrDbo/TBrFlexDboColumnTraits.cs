/*
 * Column traits for data-object results. A record bundles a column's numeric flag, cell formatter
 * and field reader. TFlexDboColumnTraits hands the first two to its base and keeps the reader, so
 * ReadField can turn a database field into a flex cell.
 */
using System;

using AlvaNix.Common;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
    public class TColumnTraitsRecord
    {
        public Type[] FieldTypes { get; set; }
        public bool IsNumeric { get; set; }

        public TFlexDboColumnTraits.TReadFieldFunction ReadFieldFunc { get; set; }
        public TFlexColumnTraits.TCellFormatFunction FormatFunc { get; set; }
    }

    public class TFlexDboColumnTraits : TFlexColumnTraits
    {
        public delegate TFlexCell TReadFieldFunction(IBrField field);

        private TReadFieldFunction mv_funReadField;

        /// <summary>
        /// Both constructors take the same record; the second also passes a time zone on to the
        /// base.
        /// </summary>
        public TFlexDboColumnTraits(string strNullLabel, bool bSuppressTotalRequest, TColumnTraitsRecord traitsRecord)
            :base(strNullLabel, traitsRecord.IsNumeric, bSuppressTotalRequest, traitsRecord.FormatFunc)
        {
            mv_funReadField = traitsRecord.ReadFieldFunc;
        }

        public TFlexDboColumnTraits(string strNullLabel, bool bSuppressTotalRequest, TColumnTraitsRecord traitsRecord, IBcTimeZone timeZone)
            :base(strNullLabel, traitsRecord.IsNumeric, bSuppressTotalRequest, traitsRecord.FormatFunc, timeZone)
        {
            mv_funReadField = traitsRecord.ReadFieldFunc;
        }

        public TFlexCell ReadField(IBrField field)
        {
            return mv_funReadField(field);
        }
    }
}
