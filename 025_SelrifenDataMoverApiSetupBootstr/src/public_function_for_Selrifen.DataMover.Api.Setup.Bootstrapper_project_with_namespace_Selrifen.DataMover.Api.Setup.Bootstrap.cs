/*
 * Parses the bootstrapper's command line and hands the result to InstallerProcess.RunInstaller.
 * Main defines an install subcommand with six options, each with its own parser. The handler
 * converts the parsed values into InstallProperties and stores the installer's result as the
 * process exit code. Every option is declared with isDefault: true, so its parser also runs when
 * the option is absent and then sees zero tokens. This is how a missing host or port is reported
 * as an error.
 */
using System;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Selrifen.DataMover.Api.Setup.Bootstrap
{
    class Program
    {
        static async Task Main(string[] args)
        {
            var hostOption = CreateHostOption();
            var portOption = CreatePortOption();
            var installFolderOption = CreateInstallFolderOption();
            var userOption = CreateUserOption();
            var domainOption = CreateDomainOption();
            var passwordOption = CreatePasswordOption();

            var rootCommand = new RootCommand("Datamover Api Setup Bootstrapper");

            var installCommand = new Command("install", "Install DataMover Api Msi");
            installCommand.AddOption(hostOption);
            installCommand.AddOption(portOption);
            installCommand.AddOption(installFolderOption);
            installCommand.AddOption(userOption);
            installCommand.AddOption(domainOption);
            installCommand.AddOption(passwordOption);
            rootCommand.AddCommand(installCommand);

            // Execute installer
            installCommand.SetHandler(
                (host, port, installFolder, user, domain, password) =>
                {
                    Console.WriteLine($"Host:{host}, Port:{port}, Folder:{installFolder?.FullName}");
                    // The folder is passed as its full path, or as null when -d is omitted, which
                    // skips INSTALLFOLDER and the assembly copy. The msiexec exit code, or -1,
                    // becomes the process exit code.
                    Environment.ExitCode = InstallerProcess.RunInstaller(new InstallProperties(host, port.Value, installFolder?.FullName, user, domain, password));
                },
                hostOption, portOption, installFolderOption, userOption, domainOption, passwordOption);

            Console.WriteLine("Run Datamover Api Setup Bootstrapper");
            // An error set through ErrorMessage makes the parse fail, and the handler is not run.
            await rootCommand.InvokeAsync(args);
        }

        static Option<string> CreateHostOption()
        {
            return new Option<string>(
                new[] { "--fqhost", "-q" },
                parseArgument: result =>
                {
                    // No tokens means the option was omitted, which is an error because the host
                    // is required.
                    if (result.Tokens.Count == 0)
                    {
                        result.ErrorMessage = "FQDN is not provided";
                        return null;
                    }

                    var value = result.Tokens.Single().Value;
                    // Only names that Uri.CheckHostName classifies as DNS, IPv4 or IPv6 pass. For
                    // example, "localhost" is Dns and accepted, while "bad host", with its space,
                    // is Unknown and rejected.
                    UriHostNameType nameType = Uri.CheckHostName(value);
                    if (nameType == UriHostNameType.Unknown || nameType == UriHostNameType.Basic)
                    {
                        result.ErrorMessage = "FQDN is not valid";
                        return null;
                    }

                    return value;
                },
                isDefault: true,
                description: "The fully qualified domain name of the datamover Api server. Mandatory");
        }

        static Option<int?> CreatePortOption()
        {
            return new Option<int?>(
                new[] { "--port", "-p" },
                parseArgument: result =>
                {
                    // An omitted port and a non-number such as "abc" both end here with the same
                    // message; 8443 is returned together with the error.
                    if (result.Tokens.Count == 0 || !int.TryParse(result.Tokens.Single().Value, out var port))
                    {
                        result.ErrorMessage = "Port is not provided";
                        return 8443;
                    }

                    return port;
                }, 
                isDefault: true,
                description: "The port number of datamover Api server. Mandatory");
        }

        static Option<DirectoryInfo> CreateInstallFolderOption()
        {
            return new Option<DirectoryInfo>(
                new[] { "--directory", "-d" },
                parseArgument: result =>
                {
                    // Omitting -d or giving an empty value yields null rather than an error,
                    // because the folder is optional.
                    if (result.Tokens.Count == 0) return null;

                    var value = result.Tokens.Single().Value;
                    if (string.IsNullOrEmpty(value)) return null;

                    return new DirectoryInfo(value);
                },
                isDefault: true,
                description: "The target path to install files from DataMover.");
        }

        static Option<string> CreateUserOption()
        {
            return new Option<string>(
                new[] { "--user", "-u" },
                parseArgument: result =>
                {
                    // A blank or missing value becomes null, which later turns into an empty MSI
                    // property rather than a parse error.
                    if (result.Tokens.Count == 0 || string.IsNullOrWhiteSpace(result.Tokens.Single().Value)) return null;

                    return result.Tokens.Single().Value;
                },
                isDefault: true,
                description: "The username of datamover Api server. Mandatory");
        }

        static Option<string> CreateDomainOption()
        {
            return new Option<string>(
                new[] { "--domain", "-m" },
                parseArgument: result =>
                {
                    if (result.Tokens.Count == 0 || string.IsNullOrWhiteSpace(result.Tokens.Single().Value)) return null;

                    return result.Tokens.Single().Value;
                },
                isDefault: true,
                description: "The user domain of datamover Api server. Mandatory");
        }

        static Option<string> CreatePasswordOption()
        {
            return new Option<string>(
                new[] { "--password", "-w" },
                parseArgument: result =>
                {
                    // The password is passed on unchanged; it is masked only in the bootstrap log.
                    if (result.Tokens.Count == 0 || string.IsNullOrWhiteSpace(result.Tokens.Single().Value)) return null;

                    return result.Tokens.Single().Value;
                },
                isDefault: true,
                description: "The user domain of datamover Api server. Mandatory");
        }
    }
}
