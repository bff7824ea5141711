/*
 * Declares an empty marker attribute that can be placed only on methods.
 */
using System;

namespace TormeVan
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RequestObjectAttribute:Attribute
    {
    }
}
