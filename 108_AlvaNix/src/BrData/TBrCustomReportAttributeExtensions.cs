/*
 * Reads the TypeCodeAttribute placed on a TBrCustomReportAttribute member by reflection and
 * returns its TypeCode. It returns TypeCode.Empty when there is no such member or attribute.
 */
using System;
using AlvaNix.Common;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrData
{
    public static class TBrCustomReportAttributeExtensions
    {
        public static TypeCode GetTypeCode(this TBrCustomReportAttribute value)
        {
            var result = TypeCode.Empty;
            // A value outside the enum turns into a digit string under ToString, which matches no
            // member, so the result stays Empty.
            var field = typeof(TBrCustomReportAttribute).GetMember(value.ToString());
            if (field != null && field.Length > 0)
            {
                var attributes = field[0].GetCustomAttributes(typeof(TypeCodeAttribute), false);
                if (attributes != null && attributes.Length > 0)
                {
                    result = ((TypeCodeAttribute)attributes[0]).TypeCode;
                } // if
            } // if

            return result;
        }
    } //TBrCustomReportAttributeExtensions
} //AlvaNix.BrData
