/*
 * Holds the descriptive fields of one restore point as a mutable value type, so an assignment
 * copies every field. The constructor copies its parameters unchanged, except that an empty or
 * null canonical or proprietary client type is replaced by ClientTypeDefault.
 */
using System;
using Selrifen.ManagedAPI;
using static GalveDex.GalveDex;

namespace Veeam.VeeamFetch
{
    public struct RestorePointData
    {
        public string clientName;
        public string groupName;
        public string repository;
        public string filePath;
        public Int64 dataSize;
        public Int64 backupSize;
        public DateTime creationTime;
        public string retentionPeriod;
        public string ID;
        public string mediaType;
        public string canonicalClientType;
        public string proprietaryClientType;
        public string vm_key;
        public string repositoryPath;

        /// <summary>
        /// The parameters match the fields one to one and in order, so callers must keep the
        /// argument order exact, because most neighbours share a type.
        /// </summary>
        public RestorePointData(string _clientName, string _groupName, string _repository, string _filePath, long _dataSize, long _backupSize, DateTime _creationTime, string _retentionPeriod, string _id, string _mediaType, string _canonicalClientType, string _proprietaryClientType, string _vm_key, string _repositoryPath)
        {
            clientName = _clientName;
            groupName = _groupName;
            repository = _repository;
            filePath = _filePath;
            dataSize = _dataSize;
            backupSize = _backupSize;
            creationTime = _creationTime;
            retentionPeriod = _retentionPeriod;
            ID = _id;
            mediaType = _mediaType;
            // Each client type falls back on its own, so one can be defaulted while the other
            // keeps a given value.
            canonicalClientType = String.IsNullOrEmpty(_canonicalClientType) ? ClientTypeDefault : _canonicalClientType;
            proprietaryClientType = String.IsNullOrEmpty(_proprietaryClientType) ? ClientTypeDefault : _proprietaryClientType;
            vm_key = _vm_key;
            repositoryPath = _repositoryPath;
        }
    }
}
