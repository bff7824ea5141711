/*
 * Resolves a status name to its error code through a dictionary, giving the fallback
 * UnrecognizedCode for a null, empty or unmapped name.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace Avamar
{
    internal partial class StatusErrorCodeMap
    {
        /// <summary>
        /// Created once when the class is first used.
        /// </summary>
        private static StatusErrorCodeMap singleton = new StatusErrorCodeMap();
        
        private readonly LookupStatusErrorCode UnrecognizedCode;
        private readonly IDictionary<string, LookupStatusErrorCode> map;

        public LookupStatusErrorCode GetStatusErrorCode(string name)
        {
            if (!string.IsNullOrEmpty(name) && map.ContainsKey(name))
            {
                return map[name];
            }
            return UnrecognizedCode;
        } 
    }
}
