// Starts the SQL Server stand-in: SqlServer.exe PORT [SEED.sql ...]. It serves until it is stopped.
using System;
using System.Linq;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length == 0 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SqlServer.exe PORT [SEED.sql ...]");
                return 2;
            }
            var server = new TdsServer(port, args.Skip(1).ToArray());
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
