/*
 * Defines a two-value enum, Single then Multiple, each tagged through StringValue with text that
 * matches its member name.
 */
using Selrifen.ManagedAPI.Extensions.Interfaces;
using Selrifen.ManagedAPI.Entities;
using System;

namespace Selrifen.ManagedAPI.Extensions.RequestExtension
{
    /// <summary>
    /// Enumeration of access/replication types (single/multiple).
    /// </summary>
    public enum AccessType
    {
        [StringValue("Single")]
        Single,

        [StringValue("Multiple")]
        Multiple
    }
}
