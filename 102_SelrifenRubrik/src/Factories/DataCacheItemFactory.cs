/*
 * Wraps one event of a single kind into a DataCacheItem; each overload fills exactly one event
 * property and leaves the others unset.
 */
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using System;

namespace Selrifen.Rubrik.Factories
{
    internal class DataCacheItemFactory
    {
        /// <summary>
        /// startTime and endTime are accepted but not stored here, so the item's StartTime and
        /// EndTime keep their defaults.
        /// </summary>
        internal DataCacheItem Factory(FilesetEvent bEvent, DateTime startTime, DateTime endTime)
        {
            return new DataCacheItem()
            {
                FileSetEvent = bEvent
            };
        }

        internal DataCacheItem Factory(ManagedVolumeEvent volumeEvent)
        {
            return new DataCacheItem()
            {
                ManagedVolumeEvent = volumeEvent
            };
        }

        internal DataCacheItem Factory(MsSqlDbEvent dbEvent)
        {
            return new DataCacheItem()
            {
                MsSqlDbEvent = dbEvent
            };
        }

        /// <summary>
        /// This is the only overload that records the event window on the item.
        /// </summary>
        internal DataCacheItem Factory(VolumeGroupEvent volumeEvent, DateTime startTime, DateTime endTime)
        {
            return new DataCacheItem()
            {
                VolumeGroupEvent = volumeEvent,
                StartTime = startTime,
                EndTime = endTime
            };
        }

        internal DataCacheItem Factory(VmEvent vmEvent)
        {
            return new DataCacheItem()
            {
                VmEvent = vmEvent
            };
        }
    }
}
