/*
 * Registers the data collection services and pipeline steps with a Microsoft dependency injection
 * container, mapping each abstraction interface to its concrete class. The caller passes its
 * IServiceCollection during startup, before the provider is built; afterwards, resolving any of
 * these interfaces yields the mapped implementation.
 */
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Application.Abstractions.Steps;
using Selrifen.DataCollection.Application.Services;
using Selrifen.DataCollection.Application.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Application.Steps;
using Microsoft.Extensions.DependencyInjection;

namespace Selrifen.DataCollection.Infra.IoC
{
    public class DependencyContainer
    {
        /// <summary>
        /// Every mapping is transient, so each resolution creates a fresh instance and no state is
        /// shared through these registrations. Registering one of these interfaces again afterwards
        /// would make that later mapping the one resolved.
        /// </summary>
        public static void RegisterServices(IServiceCollection services)
        {
            services.AddTransient<ILicenseService, LicenseService>();

            // The order of these registrations does not set the order in which the steps run.
            services.AddTransient<IStorageCollectionSetupStep, StorageCollectionSetupStep>();

            services.AddTransient<IStorageRemoteDataCollectionService, StorageRemoteDataCollectionService>();

            services.AddTransient<IStorageDataCollectionService, StorageDataCollectionService>();

            services.AddTransient<IGetServerPropertiesStep, GetServerPropertiesStep>();

            services.AddTransient<ISetServerVersionStep, SetServerVersionStep>();

            services.AddTransient<IStorageCollectionStep, StorageCollectionStep>();

            services.AddTransient<IStorageCollectionCommitStep, StorageCollectionCommitStep>();

            services.AddTransient<IStorageCollectionSetLastSuccessfulStorageUpdateStep, StorageCollectionSetLastSuccessfulStorageUpdateStep>();

            services.AddTransient<IUploadSnapshotToCdcStep, UploadSnapshotToCdcStep>();

            services.AddTransient<IDataCollectionSummaryCommitStep, DataCollectionSummaryCommitStep>();
        }
    }
}
