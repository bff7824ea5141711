using System;

namespace Common
{
    /// <summary>
    /// Class to represent a field Name used for rendering to a Web View
    /// </summary>
    public class FieldNameAttribute : Attribute
    {
        /// <summary>
        /// Stored as given. Null or empty is not rejected, and the setter can change it after
        /// construction.
        /// </summary>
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

     /// <summary>
    /// Class to represent a field Name used for display
    /// </summary>
    public class FieldForDisplayAttribute : Attribute
    {
        /// <summary>
        /// Same shape as FieldNameAttribute, holding a display text instead.
        /// </summary>
        protected string displayName;

        public FieldForDisplayAttribute(string displayName)
        {
            this.displayName = displayName;
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
    }
}
