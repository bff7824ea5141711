/*
 * Starts the data mover web host: it registers services, authentication, URL-segment API
 * versioning, Swagger generation, full HTTP logging and the upload folder cleanup service, then
 * builds the app and wires the request pipeline. Requests pass through health checks, HTTP
 * logging, HTTPS redirection outside development, authentication and authorization before reaching
 * controllers, the tus upload endpoint and the tus download middleware. The shared static logger
 * is set after the build, once the logger factory exists. Run then blocks until shutdown.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;
using Asp.Versioning;
using Selrifen.DataMover.Api;
using Selrifen.DataMover.Api.Authentication;
using Selrifen.DataMover.Api.Services;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.DataMover.Api.Swagger;
using Microsoft.AspNetCore.HttpLogging;
using Microsoft.OpenApi.Models;
using tusdotnet;
using tusdotnet.Helpers;
using tusdotnet.Models;
using tusdotnet.Models.Configuration;
using tusdotnet.Models.Expiration;
using tusdotnet.Stores;

internal class Program
{
    private static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        
        builder.Services.ConfigureDependencies(builder.Configuration);
        builder.Services.AddControllers();
        builder.Services.AddHealthChecks();
        builder.Services.AddHttpContextAccessor();
        builder.Services.AddCors();
        builder.Services.ConfigureAuthentication(builder.Configuration);
        builder.Services.AddApiVersioning(
            o =>
            {
                // Requests must name a version, which is read from a segment of the URL path, and
                // supported versions are reported in response headers.
                o.AssumeDefaultVersionWhenUnspecified = false;
                o.DefaultApiVersion = new ApiVersion(1, 0);
                o.ReportApiVersions = true;
                o.ApiVersionReader = new UrlSegmentApiVersionReader();
            }
        ).AddApiExplorer(
            options =>
            {
                options.GroupNameFormat = "'v'VVV";
                // Documented routes show the concrete version in place of the version route
                // parameter.
                options.SubstituteApiVersionInUrl = true;
            }
        );
        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddTransient<Microsoft.Extensions.Options.IConfigureOptions<Swashbuckle.AspNetCore.SwaggerGen.SwaggerGenOptions>, ConfigureSwaggerOptions>();
        builder.Services.AddHttpLogging(options =>
        {
            // Bodies are logged along with headers, for both requests and responses.
            options.LoggingFields =
                HttpLoggingFields.RequestHeaders | HttpLoggingFields.ResponseHeaders | HttpLoggingFields.RequestBody |
                HttpLoggingFields.ResponseBody;
        });
        builder.Services.AddSwaggerGen(
            options =>
            {
                options.EnableAnnotations();

                options.OperationFilter<SwaggerDefaultValues>();
                options.IncludeXmlComments(InsfrastructureDefines.XmlCommentsFilePath);
            });
        
        builder.Services.AddHostedService<UploadFolderCleanupService>();
        
        var app = builder.Build();

        if (app.Environment.IsDevelopment())
        {
            app.UseSwagger();
            app.UseSwaggerUI();
        }

        // The health endpoint sits before HTTP logging, so its responses are produced without
        // passing through the logging middleware.
        app.UseHealthChecks("/health");

        app.UseHttpLogging();

        if (!app.Environment.IsDevelopment())
        {
            app.UseHttpsRedirection();
        }

        // Authentication runs before the tus endpoint and the download middleware, and their
        // checks read HttpContext.User.
        app.UseAuthentication();
        app.UseAuthorization();
        
        app.MapControllers();

        app.UseTusInSelrifen();
        
        app.UseCors(builder => builder
               .AllowAnyHeader()
               .AllowAnyMethod()
               .AllowAnyOrigin()
               .WithExposedHeaders(CorsHelper.GetExposedHeaders()));
        
        var loggerFactory = app.Services.GetRequiredService<ILoggerFactory>();
        Common.Log.Logger = loggerFactory.CreateLogger("Selrifen.DataMover.Api");

        app.Run();
    }
}
