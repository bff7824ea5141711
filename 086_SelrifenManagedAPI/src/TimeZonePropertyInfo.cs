using System.Reflection;

namespace Selrifen.ManagedAPI
{
    //Used for updating parser objects for DST purposes
    internal class TimeZonePropertyInfo
    {
        public TimeZonePropertyInfo ()
        { }
        
        public System.Reflection.PropertyInfo propertyInfo { get; set; }
        public string propertyValue { get; set; }
    }
}
