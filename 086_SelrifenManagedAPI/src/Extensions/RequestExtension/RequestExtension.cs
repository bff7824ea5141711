/*
 * Builds one data collection summary and a per-type list of resource results for a request
 * extension. The constructor sets the product, the collection type and a new GUID key. SetSummary
 * fills in the account and status details afterwards, and AddResource records the outcome of each
 * resource. GetResourcesCollected groups the recorded resources by type and produces rows tagged
 * with the summary's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.ManagedAPI.Extensions.RequestExtension
{
    public class DataCollectionSummary
    {
        /// <summary>
        /// GetSummary returns this same object, so a later SetSummary call changes what earlier
        /// callers already hold.
        /// </summary>
        private readonly Repository.RequestExtensionDataCollectionSummary _summary;
        private readonly IList<Resource> _resources;

        /// <summary>
        /// Starts as true; nothing in this class reads or changes it.
        /// </summary>
        public bool HasAccess { get; set; } = true;

        public DataCollectionSummary(string backupProduct, string collectionType)
        {
            // Every instance gets its own new key, and every resource row copies that key.
            _summary = new Repository.RequestExtensionDataCollectionSummary
            {
                BackupProduct = backupProduct,
                CollectionType = collectionType,
                DataCollectionSummaryKey = Guid.NewGuid().ToString()
            };

            _resources = new List<Resource>();
        }

        public void SetSummary(
            string accountId,
            string accountAlias,
            string accessType,
            string accessCredentials,
            string region,
            string collectionStatus,
            string failureMessage = null)
        {
            _summary.AccountId = accountId;
            _summary.AccountAlias = accountAlias;
            _summary.AccessType = accessType;
            _summary.AccessCredentials = accessCredentials;
            _summary.Region = region;
            _summary.CollectionStatus = collectionStatus;
            _summary.FailureMessage = failureMessage;
        }

        public void AddResource(
            string resourceType,
            string collectionStatus,
            string failureMessage = null)
        {
            _resources.Add(new Resource
            {
                ResourceType = resourceType,
                CollectionStatus = collectionStatus,
                FailureMessage = failureMessage
            });
        }

        public Repository.RequestExtensionDataCollectionSummary GetSummary()
        {
            return _summary;
        }

        public IList<Repository.RequestExtensionDataCollectionSummaryResourcesCollected> GetResourcesCollected()
        {
            var resourcesCollected = new List<Repository.RequestExtensionDataCollectionSummaryResourcesCollected>();
            // Types come out in the order each type was first added.
            foreach (var resourceType in _resources.GroupBy(r => r.ResourceType))
            {
                // A resource counts as failed only when its FailureMessage is non-empty; its
                // status string alone does not decide this.
                var resourcesWithError = resourceType.Where(rbtg => !string.IsNullOrEmpty(rbtg.FailureMessage));
                if (resourcesWithError.Any())
                {
                    foreach (var resource in resourcesWithError)
                    {
                        // ResourcesCollected is 0 in every row built by this method.
                        resourcesCollected.Add(new Repository.RequestExtensionDataCollectionSummaryResourcesCollected
                        {
                            DataCollectionSummaryKey = _summary.DataCollectionSummaryKey,
                            ResourceType = resource.ResourceType,
                            ResourcesCollected = 0,
                            CollectionStatus = resource.CollectionStatus,
                            FailureMessage = resource.FailureMessage
                        });
                    }

                    // A type with any failures gets only its failed rows; for example, three
                    // resources of one type with one failure give a single row, and the successful
                    // ones add nothing.
                    continue;
                }

                // A type with no failures collapses to one row that takes the first resource's
                // status; any other statuses recorded for that type are dropped.
                resourcesCollected.Add(new Repository.RequestExtensionDataCollectionSummaryResourcesCollected
                {
                    DataCollectionSummaryKey = _summary.DataCollectionSummaryKey,
                    ResourceType = resourceType.First().ResourceType,
                    ResourcesCollected = 0,
                    CollectionStatus = resourceType.First().CollectionStatus,
                });
            }

            return resourcesCollected;
        }
    }

    public class Resource
    {
        public string ResourceType { get; set; }
        public string CollectionStatus { get; set; }
        public string FailureMessage { get; set; }
    }
}
