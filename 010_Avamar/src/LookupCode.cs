/*
 * Holds an optional numeric code with its display description.
 */
namespace Avamar
{
    using System;
   
    internal class LookupCode
    {
        public Int64? Code { get; set; }
        public string Description { get; set; }
    }
}
