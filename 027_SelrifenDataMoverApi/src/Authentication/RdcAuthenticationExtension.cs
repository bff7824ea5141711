/*
 * Sets up JWT bearer authentication and authorization and binds the auth settings. Incoming tokens
 * are checked for signature, issuer and audience against the "RdcAuthSettings" section. The
 * default authorization policy then also requires an installationid claim. The token-issuing
 * service is registered as a singleton, and the same section is bound to RdcAuthSettings options
 * for code that injects them.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.IdentityModel.Tokens;
using System.ComponentModel.DataAnnotations;
using Selrifen.DataMover.Api.Services;
using Selrifen.DataMover.Api.Services.Contracts;

namespace Selrifen.DataMover.Api.Authentication
{
    public static class RdcAuthenticationExtension
    {
        public static IServiceCollection ConfigureAuthentication(this IServiceCollection services,
            IConfiguration configuration)
        {
            // Configure Authentication
            services.AddAuthentication(options =>
            {
                options.DefaultAuthenticateScheme = JwtBearerDefaults.AuthenticationScheme;
                options.DefaultChallengeScheme = JwtBearerDefaults.AuthenticationScheme;
            })
            .AddJwtBearer(options =>
            {
                // The SymmetricSecurityKey setting must be present and be valid Base64, or
                // decoding it throws when these options are built. Issuer and audience are read
                // straight from configuration, so the constants in RdcAuthSettingsDefault do not
                // apply here.
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuerSigningKey = true,
                    ValidateIssuer = true,
                    ValidateAudience = true,

                    ValidIssuer = configuration.GetSection("RdcAuthSettings").GetValue<string>("Authority"),
                    ValidAudience = configuration.GetSection("RdcAuthSettings").GetValue<string>("Audience"),

                    IssuerSigningKey = new SymmetricSecurityKey(Convert.FromBase64String(configuration.GetSection("RdcAuthSettings").GetValue<string>("SymmetricSecurityKey")!)),
                    RequireSignedTokens = true,

                };
            });

            // Configure Authorization
            services.AddAuthorization(options =>
            {

                // Every plain [Authorize] endpoint, such as those in FilesController and
                // QueryController, gets this policy. A token without the installationid claim is
                // therefore refused with 403.
                options.DefaultPolicy = CreateDefaultPolicy();
            });

            services.AddSingleton<IRdcAuthenticationService, RdcAuthenticationService>();

            // Binds the same section that the validation parameters read, so both stay in step.
            services.Configure<RdcAuthSettings>(configuration.GetSection("RdcAuthSettings"));
            
            return services;
        }

        private static AuthorizationPolicy CreateDefaultPolicy()
        {
            // Limits the policy to the JWT bearer scheme, so no other registered scheme can
            // satisfy it.
            var defaultPolicyBuilder = new AuthorizationPolicyBuilder(JwtBearerDefaults.AuthenticationScheme);

            return defaultPolicyBuilder.RequireAuthenticatedUser().RequireClaim(RdcAuthenticationConsts.RdcInstallationId).Build();
        }
    }
}
