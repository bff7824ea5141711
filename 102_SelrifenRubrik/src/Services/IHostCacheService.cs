using System;
using System.Collections.Generic;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Services
{
    /// <summary>
    /// Host cache kept between runs. Call Init to load stored items before IsCached or GetItems,
    /// and Persist after Set so changes survive the run.
    /// </summary>
    internal interface IHostCacheService : IDisposable
    {
        /// <summary>
        /// Load the cached items
        /// </summary>
        void Init();

        /// <summary>
        /// Write items
        /// </summary>
        void Persist();

        /// <summary>
        /// Stores a host cache item
        /// </summary>
        /// <param name="item">Host cache item</param>
        void Set(HostCacheItem item);

        /// <summary>
        /// Determines whether the host is already cached
        /// </summary>
        /// <param name="id">Item Id</param>
        /// <returns>True if it is cached, otherwise false</returns>
        bool IsCached(string id);

        /// <summary>
        /// Get items in cache
        /// </summary>
        List<HostCacheItem> GetItems();
    }
}
