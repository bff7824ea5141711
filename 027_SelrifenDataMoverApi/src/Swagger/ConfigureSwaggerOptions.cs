/*
 * Configures Swagger generation with one document per API version found by the versioning
 * explorer, and one bearer-token security scheme required across the documents. Program registers
 * this class as an options configurator, so Configure runs when SwaggerGenOptions are first built
 * and reads the version list at that time.
 */
using Asp.Versioning.ApiExplorer;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Selrifen.DataMover.Api.Swagger;

public class ConfigureSwaggerOptions : IConfigureOptions<SwaggerGenOptions>
{
    private readonly IApiVersionDescriptionProvider apiVersionDescriptionProvider;
    
    /// <summary>
    /// This one instance is shared by the scheme definition and the requirement, and its reference
    /// id matches the name passed to AddSecurityDefinition.
    /// </summary>
    readonly OpenApiSecurityScheme openApiSecurityScheme = new OpenApiSecurityScheme
    {
        Description = "Authorization header using the Bearer scheme. Example: \"Authorization: Bearer {Value}\"",
        Name = "Authorization",
        In = ParameterLocation.Header,
        Type = SecuritySchemeType.Http,
        Scheme = "bearer",
        Reference = new OpenApiReference
        {
            Type = ReferenceType.SecurityScheme,
            Id = "Bearer"
        }
    };
    
    /// <summary>Initializes a new <see cref="ConfigureSwaggerOptions" /> instance.</summary>
    /// <param name="apiVersionDescriptionProvider">
    /// The <see cref="IApiVersionDescriptionProvider">provider</see> used to generate Swagger
    /// documents.
    /// </param>
    public ConfigureSwaggerOptions( IApiVersionDescriptionProvider apiVersionDescriptionProvider ) => this.apiVersionDescriptionProvider = apiVersionDescriptionProvider;

    /// <inheritdoc />
    public void Configure( SwaggerGenOptions swaggerGenOptions )
    {
        // add a swagger document for each discovered API version
        foreach ( var description in this.apiVersionDescriptionProvider.ApiVersionDescriptions )
        {
            // Each document is keyed by the version's group name, in the format set in Program,
            // and is described by CreateInfoForApiVersion.
            swaggerGenOptions.SwaggerDoc( description.GroupName, CreateInfoForApiVersion( description ) );
        }
        swaggerGenOptions.AddSecurityDefinition("Bearer", openApiSecurityScheme);
        // An empty scope list suffices for a bearer scheme, and because the requirement is added
        // globally it applies to every operation.
        swaggerGenOptions.AddSecurityRequirement(new OpenApiSecurityRequirement
        {
            { openApiSecurityScheme, new List<string>() }
        });
    }

    static OpenApiInfo CreateInfoForApiVersion( Asp.Versioning.ApiExplorer.ApiVersionDescription description )
    {
        var info = new OpenApiInfo()
        {
            Title = $"Selrifen Data Mover API",
            Version = description.ApiVersion.ToString(),
        };

        if ( description.IsDeprecated )
        {
            // Description starts null, so a deprecated version ends up with this text alone,
            // including its leading space.
            info.Description += " This API version has been deprecated.";
        }

        return info;
    } 
}
