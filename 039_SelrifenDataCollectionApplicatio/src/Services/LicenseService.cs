/*
 * Decides whether the configured host, database and instance hold a usable product license, and
 * returns its SKU or throws NoValidLicenseFoundException. It loads every stored ProductLicense
 * through one MediatR query and walks them in order. It skips keys that fail to parse, carry a
 * rejected SKU, are V2 modules that are not top-level, target another server or have expired, and
 * each skip adds a reason. The first license that passes ends the loop. A top-level V2 license
 * also needs a MOD_STORAGE license read before it, or the call fails with a storage-specific
 * message.
 */
using Selrifen.DataCollection.Application.Abstractions.Services;
using Selrifen.DataCollection.Common.Exceptions;
using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Domain.Queries;
using Selrifen.Licensing;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.Application.Services;

public class LicenseService : ILicenseService
{
    private readonly ILogger<LicenseService> _logger;
    private readonly IConfiguration _configuration;
    private readonly IMediator _mediator;

    public LicenseService(ILogger<LicenseService> logger, IConfiguration configuration, IMediator mediator)
    {
        _logger = logger;
        _configuration = configuration;
        _mediator = mediator;
    }

    public async Task<string> GetValidLicenseSkuIfAny(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Configuration supplies the host, database and instance that every license must match.
        string dbName = _configuration["DatabaseName"];
        string sqlInstance = _configuration["Instance"];
        string hostName = _configuration["ServerName"];

        _logger.LogTrace("Validating license for (server, db, instance): ({hostName}, {dbName}, {sqlInstance})", hostName, dbName, sqlInstance);

        IEnumerable<ProductLicense> licenses = await _mediator.Send(new GetProductLicensesQuery(), cancellationToken);

        // licenseSku is overwritten by each parsed license, so on success it holds the SKU of the
        // license that ended the loop.
        string licenseSku = string.Empty;
        bool isValidLicense = false;
        bool isValidLicenseV2 = false;
        // Set only by a MOD_STORAGE license read before the loop breaks, so a storage module
        // stored after the accepted top-level license is not counted.
        bool isValidLicenseV2_MOD_STORAGE = false;
        List<string> reasons = new();

        // With no licenses the loop does nothing, and this single reason is all the exception
        // carries.
        if (!licenses.Any())
        {
            reasons.Add("There is no license to validate.");
        }

        foreach (ProductLicense pl in licenses)
        {
            cancellationToken.ThrowIfCancellationRequested();

            bool isTopLevelV2 = false;

            _logger.LogTrace("Found product key.");
            // A null result means the stored text is not a parseable key, so the license is
            // recorded as invalid and skipped.
            LicenseKey? plLicense = LicenseKey.FromString(pl.License);

            if (plLicense == null)
            {
                string msg = "Invalid license.";
                reasons.Add(msg);
                _logger.LogTrace(msg);
                continue; // Not a real key.
            }

            string licenseSqlInstance = plLicense.SqlInstance;
            licenseSku = plLicense.Sku;

            // The comparisons are exact and case-sensitive, so a SKU that differs from these only
            // in case passes this check.
            if (string.Equals(licenseSku, "PVPCXU") || string.Equals(licenseSku, "SVPCXU") || string.Equals(licenseSku, "CVPCXU"))
            {
                string msg = "Wrong SKU for license.";
                reasons.Add(msg);
                _logger.LogTrace(msg);
                continue; // Can never be the correct license.
            }

            // V2 module licenses only set flags; only a top-level V2 SKU without NOT_APPLIED goes
            // on to host matching, with isTopLevelV2 set.
            if (LicenseModules.IsLicenseV2(licenseSku))
            {
                if (string.Equals(licenseSku, "MOD_STORAGE"))
                {
                    isValidLicenseV2_MOD_STORAGE = true;
                }

                if (!LicenseModules.IsTopLevelLicenseV2(licenseSku) || licenseSku.Contains("NOT_APPLIED"))
                {
                    continue; // Continue looking for top level license
                }
                else
                {
                    isTopLevelV2 = true;
                    // Specific fix for license v2: the default SQL port in the license's sql instance is treated as no instance.
                    if (licenseSqlInstance.StartsWith(",1433"))
                    {
                        licenseSqlInstance = "";
                    }
                }
            }

            // All three fields must match case-insensitively; the message shows the license's raw
            // instance even when the ",1433" rule blanked it for the comparison.
            if (!string.Equals(plLicense.DbName, dbName, StringComparison.InvariantCultureIgnoreCase) ||
                !string.Equals(licenseSqlInstance, sqlInstance, StringComparison.InvariantCultureIgnoreCase) ||
                !string.Equals(plLicense.HostName, hostName, StringComparison.InvariantCultureIgnoreCase))
            {
                string msg = $"License provided for ({plLicense.HostName}, {plLicense.DbName}, {plLicense.SqlInstance}), but require license for ({hostName}, {dbName}, {sqlInstance}).";
                reasons.Add(msg);
                _logger.LogTrace(msg);
                continue;
            }

            // Expiry is checked only after the target matches, so a license for another server
            // reports a mismatch rather than expiry.
            if (plLicense.IsExpired())
            {
                string msg = "Expired license.";
                reasons.Add(msg);
                _logger.LogTrace(msg);
                continue;
            }

            _logger.LogTrace("License valid.");
            // The kind of the first matching license decides which flag is set; no later license
            // is examined.
            if (isTopLevelV2)
            {
                isValidLicenseV2 = true;
                break;
            }
            else
            {
                isValidLicense = true;
                break;
            }
        }

        // Neither flag set means no license passed, and every collected reason is thrown together.
        if (!isValidLicense && !isValidLicenseV2)
        {
            _logger.LogError("No valid license found.");

            throw new NoValidLicenseFoundException(reasons);
        }
        else if (!isValidLicense && isValidLicenseV2 && !isValidLicenseV2_MOD_STORAGE)
        {
            // Valid license V2, but Missing Storage module. Wrong type of data collection.
            string exceptionMesage = "You are not licensed to collect this type of data (Storage Device). Please contact your administrator or upgrade your license to add support for the Storage module.";
            _logger.LogError(exceptionMesage);
            // This exception drops the reasons gathered in the loop and carries only the storage
            // message.
            throw new NoValidLicenseFoundException(new List<string>() { exceptionMesage });
        }

        _logger.LogTrace("Valid license found.");

        // The returned value is the SKU of the license that stopped the loop.
        return licenseSku;
    }
}
