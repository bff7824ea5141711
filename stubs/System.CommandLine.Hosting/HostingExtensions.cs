// Stand-in for System.CommandLine.Hosting (no registry serves it): builds a Generic Host for each command-line
// invocation, makes the host and the invocation available to handlers, and runs the command inside the started host.
using System;
using System.CommandLine.Builder;
using System.CommandLine.Invocation;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace System.CommandLine.Hosting
{
    public static class HostingExtensions
    {
        public static CommandLineBuilder UseHost(this CommandLineBuilder builder,
            Func<string[], IHostBuilder> hostBuilderFactory,
            Action<IHostBuilder> configureHost = null) =>
            builder.AddMiddleware(async (invocation, next) =>
            {
                var hostBuilder = hostBuilderFactory(invocation.ParseResult.UnparsedTokens.ToArray());
                hostBuilder.Properties[typeof(InvocationContext)] = invocation;
                hostBuilder.ConfigureServices((_, services) =>
                {
                    services.AddSingleton(invocation);
                    services.AddSingleton(invocation.BindingContext);
                    services.AddTransient(_ => invocation.ParseResult);
                });
                configureHost?.Invoke(hostBuilder);

                using (var host = hostBuilder.Build())
                {
                    // Handlers bound by name (NamingConventionBinder) receive the host as a parameter.
                    invocation.BindingContext.AddService(typeof(IHost), _ => host);
                    await host.StartAsync();
                    await next(invocation);
                    await host.StopAsync();
                }
            });

        public static InvocationContext GetInvocationContext(this HostBuilderContext context) =>
            (InvocationContext)context.Properties[typeof(InvocationContext)];
    }
}
