/*
 * Seeds storage tier reference data before a storage collection runs. A fixed list of tiers and a
 * fixed list of per-product tier maps are each sent as one MediatR command, with the tier command
 * awaited before the map command is sent. The step itself checks nothing against existing data; it
 * builds the same lists on every run and hands them to the commands.
 */
using Selrifen.DataCollection.Application.Abstractions.Steps.DataCollectionSteps;
using Selrifen.DataCollection.Container1.Domain.Commands;
using Selrifen.DataCollection.Container1.Domain.Entities;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Application.Steps.DataCollectionSteps;

public class StorageCollectionSetupStep : IStorageCollectionSetupStep
{
    private readonly ILogger<StorageCollectionSetupStep> _logger;
    private readonly IMediator _mediator;

    public StorageCollectionSetupStep(ILogger<StorageCollectionSetupStep> logger, IMediator mediator)
    {
        _logger = logger;
        _mediator = mediator;
    }

    public async Task Run(CancellationToken cancellationToken)
    {
        _logger.LogDebug("Running step {step}", nameof(StorageCollectionSetupStep));
        // The two commands are awaited one after the other, so the map command is sent only after
        // the tier command completes.
        await InsertStorageTiersIfNecessary(cancellationToken);
        await InsertStorageTiersMapIfNecessary(cancellationToken);
    }

    /// <summary>
    /// Returns the mediator's task directly instead of awaiting it; Run does the awaiting.
    /// </summary>
    private Task InsertStorageTiersIfNecessary(CancellationToken cancellationToken)
    {
        List<StorageTier> storageTiers = new();
        storageTiers.AddRange([
            new StorageTier
            {
                // Only tiers 3 to 5 are defined here, all for AzureREST, while the maps below also
                // use StorageTier values 1 and 2.
                Id = 3,
                Name = "Storage Account",
                Product = "AzureREST"
            },
            new StorageTier
            {
                Id = 4,
                Name = "Storage Account Details",
                Product = "AzureREST"
            },
            new StorageTier
            {
                Id = 5,
                Name = "Storage Account Containers",
                Product = "AzureREST"
            }
        ]);

        // One command carries all three tiers, so they go out in a single request.
        InsertStorageTiersIfNecessaryCommand insertStorageTiersIfNecessaryCommand = new()
        {
            StorageTiers = storageTiers
        };
        return _mediator.Send(insertStorageTiersIfNecessaryCommand, cancellationToken);
    }

    private Task InsertStorageTiersMapIfNecessary(CancellationToken cancellationToken)
    {
        // The list holds 25 maps: five for AzureREST and two for each of ten other products, and
        // every map has Tier equal to StorageTier.
        List<StorageTierMap> storageMaps = new();

        storageMaps.AddRange([
            new StorageTierMap
            {
                // AzureREST is the only product mapped to values 3 to 5, the same values as the
                // three AzureREST tiers defined above.
                Product = "AzureREST",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "AzureREST",
                StorageTier = 2,
                Tier = 2
            },
            new StorageTierMap
            {
                Product = "AzureREST",
                StorageTier = 3,
                Tier = 3
            },
            new StorageTierMap
            {
                Product = "AzureREST",
                StorageTier = 4,
                Tier = 4
            },
            new StorageTierMap
            {
                Product = "AzureREST",
                StorageTier = 5,
                Tier = 5
            },
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                // Each further product gets the same pair: StorageTier 1 to Tier 1 and StorageTier
                // 2 to Tier 2.
                Product = "PowerScaleOneFS",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "PowerScaleOneFS",
                StorageTier = 2,
                Tier = 2
            },
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "DataDomain",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "DataDomain",
                StorageTier = 2,
                Tier = 2
            },
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "EMCUnity",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "EMCUnity",
                StorageTier = 2,
                Tier = 2
            },
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "Cohesity",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "Cohesity",
                StorageTier = 2,
                Tier = 2
            },
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "NetApp",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "NetApp",
                StorageTier = 2,
                Tier = 2
            }
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "AwsNative",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "AwsNative",
                StorageTier = 2,
                Tier = 2
            }
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "InfiniGuard",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "InfiniGuard",
                StorageTier = 2,
                Tier = 2
            }
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "InfiniBox",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "InfiniBox",
                StorageTier = 2,
                Tier = 2
            }
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                // Product names are passed exactly as written, spaces included.
                Product = "S3 Compatible Storage",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "S3 Compatible Storage",
                StorageTier = 2,
                Tier = 2
            }
        ]);

        storageMaps.AddRange([
            new StorageTierMap
            {
                Product = "IONOS",
                StorageTier = 1,
                Tier = 1
            },
            new StorageTierMap
            {
                Product = "IONOS",
                StorageTier = 2,
                Tier = 2
            }
        ]);

        // The map list goes into a property named StorageTiers on this command.
        InsertStorageTiersMapIfNecessaryCommand insertStorageMapsIfNecessaryCommand = new()
        {
            StorageTiers = storageMaps
        };
        return _mediator.Send(insertStorageMapsIfNecessaryCommand, cancellationToken);
    }
}
