/*
 * Operation filter that fills in a parameter's missing description and default value from the
 * matching API parameter description, and leaves values that are already set untouched.
 */
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Selrifen.DataMover.Api.Swagger;

public class SwaggerDefaultValues : IOperationFilter
{
    public void Apply( OpenApiOperation operation, OperationFilterContext context )
    {
        var apiDescription = context.ApiDescription;

        if ( operation.Parameters is null )
        {
            return;
        }

        foreach ( var parameter in operation.Parameters )
        {
            // Parameters are matched by name, and First throws if no parameter description shares
            // the name.
            var description = apiDescription.ParameterDescriptions.First( p => p.Name == parameter.Name );

            if ( parameter.Description is null )
            {
                parameter.Description = description.ModelMetadata?.Description;
            }

            if ( parameter.Schema.Default is null )
            {
                // Only a default that is already an IOpenApiAny is copied; any other value yields
                // null, so Default stays unset.
                parameter.Schema.Default = description.DefaultValue as IOpenApiAny;
            }
        }
    }
}
