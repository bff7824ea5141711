// Stand-in for the SQL Server host of the product's central database: a TDS endpoint on 127.0.0.1 that
// SqlClient (System.Data.SqlClient under Mono, Microsoft.Data.SqlClient) connects to without encryption,
// and that hands the work on to MariaDB: stored-procedure calls run as MariaDB procedures, text batches
// run after a few T-SQL rewrites, errors come back with SQL Server's numbers.
//
//   dotnet stubs/SqlServer/bin/Release/SqlServer.dll [--port 1433] [--mariadb "Server=/run/mysqld/mysqld.sock"]
//                                                    [--database Selrifen] [--verbose]
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

static class Program
{
    static async Task<int> Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var settings = new Settings();
        for (int i = 0; i < args.Length; i++)
        {
            string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
            switch (args[i])
            {
                case "--port": settings.Port = int.Parse(Next()); break;
                case "--mariadb": settings.MariaDb = Next(); break;
                case "--database": settings.DefaultDatabase = Next(); break;
                case "--verbose": settings.Verbose = true; break;
                default:
                    Console.Error.WriteLine("usage: SqlServer [--port 1433] [--mariadb CONNECTION-STRING] [--database NAME] [--verbose]");
                    return 2;
            }
        }

        var listener = new TcpListener(IPAddress.Loopback, settings.Port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{settings.Port}, MariaDB at {settings.MariaDb}");
        int sessions = 0;
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            client.NoDelay = true;
            _ = new Session(client, settings, ++sessions).RunAsync();
        }
    }
}
