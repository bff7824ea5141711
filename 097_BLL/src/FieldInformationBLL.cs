/*
 * Finds a type in the Entities assembly by name and maps each public property that has
 * FieldForDisplayAttribute to that attribute's display name, keyed by property name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common;

namespace BLL
{
    public class FieldInformationBLL
    {
        public static Dictionary<string, string> GetFieldsWithDisplayNames(string typename)
        {
            // Fully qualify typename, with namespace
            Type type = Type.GetType("Entities." + typename + ", Entities", false);

            // An unknown type name returns null rather than an empty dictionary, so callers can
            // tell a missing type from a type with no display fields.
            if (type != null)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();

                PropertyInfo[] properties = type.GetProperties();
                foreach (var property in properties)
                {
                    // The false argument leaves out inherited attributes, and only the first
                    // matching attribute is used.
                    object[] attributes = property.GetCustomAttributes(typeof(FieldForDisplayAttribute), false);
                    if (attributes.Length > 0)
                    {
                        FieldForDisplayAttribute attr = (FieldForDisplayAttribute)attributes[0];
                        if (attr != null)
                        {
                            dict.Add(property.Name, attr.DisplayName);
                        }
                    }
                }

                return dict;
            }
            else
            {
                return null;
            }
        }
    }
}
