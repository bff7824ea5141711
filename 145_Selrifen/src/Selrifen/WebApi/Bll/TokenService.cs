using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Selrifen.WebApi.Dto;
using Selrifen.WebApi.Helpers.Exceptions;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;
using static Selrifen.WebApi.Helpers.Constants.Constants.GeneralSettingsConstants;

namespace Selrifen.WebApi.Bll;

/// <summary>
/// Issues a bearer token to the API client whose id and secret match the ones stored in the
/// configuration parameters (ApiClientId, ApiClientSecret encrypted, ApiClientStatus), on a licensed system.
/// </summary>
public class TokenService(IConfiguration configuration, ILicenseService licenseService, IConfigParamRepository configParamRepository)
    : ITokenService
{
    private readonly IConfiguration _configuration = configuration;
    private readonly ILicenseService _licenseService = licenseService;
    private readonly IConfigParamRepository _configParamRepository = configParamRepository;

    public async Task<string> GenerateToken(TokenRequest client)
    {
        if (!await _licenseService.IsLicensed())
            throw new NotLicensedException();

        var apiClient = new ApiClient
        {
            client_id = await _configParamRepository.GetConfigParam(SelrifenRestApiClientId, false),
            client_secret = await _configParamRepository.GetConfigParam(SelrifenRestApiClientSecret, true),
        };
        bool.TryParse(await _configParamRepository.GetConfigParam(SelrifenRestApiClientStatus, false), out bool status);
        apiClient.client_status = status;

        if (!apiClient.client_status || string.IsNullOrEmpty(apiClient.client_id)
            || apiClient.client_id != client.client_id || apiClient.client_secret != client.client_secret)
            throw new AuthenticationNotSuccessfulException();

        var jwt = _configuration.GetSection("Jwt");
        var token = new JwtSecurityToken(
            issuer: jwt["Issuer"],
            audience: jwt["Audience"],
            claims: [new Claim(ClaimTypes.Name, client.client_id!)],
            expires: DateTime.UtcNow.AddMinutes(jwt.GetValue("ExpiryMinutes", 60)),
            signingCredentials: new SigningCredentials(
                new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt["Key"]!)), SecurityAlgorithms.HmacSha256));

        return new JwtSecurityTokenHandler().WriteToken(token);
    }
}
