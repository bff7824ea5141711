// Stand-in for the OData client library's entity base type and navigation collection.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.OData.Client
{
    /// <summary>Base of the generated entity types.</summary>
    public abstract class BaseEntityType
    {
        protected internal DataServiceContext Context { get; set; }
    }

    /// <summary>A navigation collection of an entity (read only here: no change tracking).</summary>
    public class DataServiceCollection<T> : ObservableCollection<T>
    {
        public DataServiceCollection() { }

        public DataServiceCollection(IEnumerable<T> items, TrackingMode trackingMode)
            : base(items ?? new T[0]) { }
    }
}
