/*
 * Attribute that tags a member with a field name string, which can be read and changed through
 * FieldName.
 */
#region

using System;

#endregion

namespace Common
{
    public class FieldNameAttribute : Attribute
    {
        protected string fieldName;

        public FieldNameAttribute(string fieldName)
        {
            this.fieldName = fieldName;
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }
    }
}
