// Stand-in for the attributes of the OData client library that generated entity types carry.
using System;

namespace Microsoft.OData.Client
{
    /// <summary>The key properties of an entity type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute(params string[] keyNames) { KeyNames = keyNames; }
        public string[] KeyNames { get; }
    }

    /// <summary>The entity set an entity type is read from.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EntitySetAttribute : Attribute
    {
        public EntitySetAttribute(string entitySet) { EntitySet = entitySet; }
        public string EntitySet { get; }
    }

    /// <summary>The name of a type or property in the service's model, where the CLR name differs.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class OriginalNameAttribute : Attribute
    {
        public OriginalNameAttribute(string originalName) { OriginalName = originalName; }
        public string OriginalName { get; }
    }

    public enum TrackingMode { None, AutoChangeTracking }
}
