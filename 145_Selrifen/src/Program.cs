using System.Text;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.Tokens;
using Selrifen.WebApi.Bll;
using Selrifen.WebApi.Dal;
using Selrifen.WebApi.Infrastructure.Middleware;
using Selrifen.WebApi.IoC.Repositories;
using Selrifen.WebApi.IoC.Services;
using Serilog;

// Settings are read beside the assembly, whatever the working folder.
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });

builder.Host.UseSerilog((context, configuration) => configuration.ReadFrom.Configuration(context.Configuration));

// The app server's message types carry their values in public fields, and their (generated) reference-typed members
// are all optional: nullable annotations make no member required.
builder.Services.AddControllers(o => o.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
    .AddJsonOptions(o => o.JsonSerializerOptions.IncludeFields = true);
builder.Services.AddMemoryCache();

var jwt = builder.Configuration.GetSection("Jwt");
builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(o => o.TokenValidationParameters = new TokenValidationParameters
    {
        ValidIssuer = jwt["Issuer"],
        ValidAudience = jwt["Audience"],
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwt["Key"]!)),
    });
builder.Services.AddAuthorization();

builder.Services.AddScoped<ITokenService, TokenService>();
builder.Services.AddScoped<ILicenseService, LicenseService>();
builder.Services.AddScoped<IZonesService, ZonesService>();
builder.Services.AddScoped<ISqlServerSettingsService, SqlServerSettingsService>();
builder.Services.AddScoped<IBackupServersService, BackupServersService>();
builder.Services.AddScoped<IEmailSettingsService, EmailSettingsService>();
builder.Services.AddScoped<ISavedReportsService, SavedReportsService>();
builder.Services.AddScoped<IBackupServersRepository, BackupServersRepository>();
builder.Services.AddScoped<IClientRepository, ClientRepository>();
builder.Services.AddScoped<IConfigParamRepository, ConfigParamRepository>();
builder.Services.AddScoped<ILicenseRepository, LicenseRepository>();
builder.Services.AddScoped<IReportsRepository, ReportsRepository>();
builder.Services.AddScoped<ISavedReportsRepository, SavedReportsRepository>();
builder.Services.AddScoped<ISqlServerSettingsRepository, SqlServerSettingsRepository>();

var app = builder.Build();

Selrifen.WebApi.Services.AppServerClient.Configure(app.Configuration);

app.UseMiddleware<ErrorHandlingMiddleware>();
app.UseMiddleware<HttpLoggingMiddleware>();
app.UseTelemetryMiddleware();
app.UseAuthentication();
app.UseAuthorization();

app.MapGet("/status/ok", () => Results.Ok("OK"));
app.MapGet("/api/system/status", () => Results.Ok(new { status = "OK" }));
app.MapControllers();

app.Run();

public partial class Program { }
