/*
 * Produces StorageDeviceItem rows for every device in a StorageApiContext. Each row carries the
 * device, the shared inventory, the device's extended media and that media's specification.
 * FactoryAll resolves the media and the specification per device, and Factory fans a device out
 * into one row per writer.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System.Collections;
using System.Collections.Generic;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models.ApiResponse;

namespace DataProtector.RestPlugin.Factories
{
    internal class StorageDeviceItemFactory
    {
        public IEnumerable<StorageDeviceItem> Factory(Device device, MediaDeviceInventory mediaDeviceInventory, ExtendedMedia extendedMedia, Specification specification)
        {
            // A device with three writers yields three rows that differ only in DeviceWriter. A
            // device with no writers, or a null writer list, yields one row with DeviceWriter
            // unset.
            if (device.DeviceWriters?.Count > 0)
            {
                foreach (var writer in device.DeviceWriters)
                {
                    var ret = new StorageDeviceItem();
                    ret.DeviceWriter = writer;
                    ret.Device = device;
                    ret.MediaDeviceInventory = mediaDeviceInventory;
                    ret.ExtendedMedia = extendedMedia;
                    ret.Specification = specification;
                    yield return ret;
                }
                // Ends the iterator so a device with writers never also gets the writerless row
                // below.
                yield break;
            }

            var ret2 = new StorageDeviceItem();
            ret2.Device = device;
            ret2.MediaDeviceInventory = mediaDeviceInventory;
            ret2.ExtendedMedia = extendedMedia;
            ret2.Specification = specification;
            yield return ret2;
        }

        public IEnumerable<StorageDeviceItem> FactoryAll(StorageApiContext storageApiContext, MediaDeviceInventory mediaDeviceInventory)
        {
            var result = new List<StorageDeviceItem>();

            foreach (var device in storageApiContext.Devices)
            {
                var extendedMedia = storageApiContext.GetExtendedMediaFromDevice(device);

                Specification specification = null;

                // Without extended media there is nothing to look up, so the specification stays
                // null.
                if (extendedMedia != null)
                {
                    specification = storageApiContext.GetSpecificationFromExtendedMedia(extendedMedia);
                }

                // AddRange runs the lazy Factory iterator at once, so the returned list is fully
                // built.
                result.AddRange(Factory(device, mediaDeviceInventory, extendedMedia, specification));
            }

            return result;
        }
    }
}
