/*
 * Offers Nancy's JSON serializer under the System.Web serialization namespace, adding a settable
 * MaxJsonLength integer.
 */
using Nancy.Json;

namespace System.Web.Script.Serialization
{
    public class JavaScriptSerializer : Nancy.Json.JavaScriptSerializer
    {
        public int MaxJsonLength { get; set; }

        public JavaScriptSerializer() { }        
    }
}
