/*
 * Answers whether the product is licensed, caching the repository's answer in memory for two hours
 * under a single key.
 */
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;
using Microsoft.Extensions.Caching.Memory;

namespace Selrifen.WebApi.Bll;

public class LicenseService(IMemoryCache cache, ILicenseRepository licenseRepository) : ILicenseService
{
    private readonly IMemoryCache _cache = cache;
    private readonly ILicenseRepository _licenseRepository = licenseRepository;

    public async Task<bool> IsLicensed()
    {
        // The cached item is the Task produced by the async factory, so later calls within the
        // window await that same task instead of querying the repository again.
        bool isLicensed = await _cache.GetOrCreate("IsLicensed", async (entry) =>
        {
            entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromHours(2);
            entry.SetPriority(CacheItemPriority.High);

            return await _licenseRepository.IsLicensed();
        })!;

        return isLicensed;
    }
}
