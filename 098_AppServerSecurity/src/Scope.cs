/*
 * Splits a scope name of the form Class.Attribute=Value into three parts, and rejects any name
 * without a '.' that comes before the first '='.
 */
using AppServer.Security.Properties;
using System;

namespace AppServer.Security
{
    public class Scope
    {
        private string _objectClassName;
        private string _attributeName;
        private string _attributeValue;

        public Scope(string name)
        {
            int posdot = name.IndexOf('=');
            int posequal= name.IndexOf('.');
            
            // Example: in "Device.Site=North" the '=' is at 11 and the '.' at 6, giving "Device",
            // "Site" and "North". Only the first '.' and the first '=' split the name, so later
            // ones stay in the parts.
            if (posdot == -1 || posequal == -1 || posequal>posdot)
                throw new Exception(string.Format(Resources.ErrorMessage_WrongScopeNameFormat,name));
            _objectClassName = name.Substring(0, posequal);
            _attributeName = name.Substring(posequal + 1, posdot - posequal - 1);
            _attributeValue = name.Substring(posdot + 1);
        }

        public string ObjectClassName
        {
            get { return _objectClassName; }
        }

        public string AttributeName
        {
            get { return _attributeName; }
        }

        public string AttributeValue
        {
            get { return _attributeValue; }
        }

    }
}
