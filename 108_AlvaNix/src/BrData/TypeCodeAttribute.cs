/*
 * Marks a member with a TypeCode and a matching Type. When no Type is passed, DataType is derived
 * from the TypeCode through ToType.
 */
using System;
using AlvaNix.Common;

namespace AlvaNix.BrData
{
    public class TypeCodeAttribute : Attribute
    {
        public TypeCode TypeCode { get; private set; }

        public Type DataType { get; private set; }

        public TypeCodeAttribute(TypeCode typeCode, Type dataType = null)
        {
            this.TypeCode = typeCode;
            this.DataType = dataType == null ? typeCode.ToType() : dataType;
        } //TypeCodeAttribute
    } // TypeCodeAttribute
} // AlvaNix.BrData
