// Starts the stand-ins in stubs/ (see README):
//   sql [--port 1433] [--data DIR] [NAME=SCRIPT ...]   the SQL Server stand-in (SqlServerStub.cs)
//   controllers [--program IP] IP[=REPORT] ...         the room controllers' stand-in (ControllerStub.cs)
using System;
using System.Collections.Generic;

namespace Stubs
{
    public static class Program
    {
        /// <summary>A status report of 40 bytes, in the layout the program reads: every state 00.</summary>
        public const string DefaultReport = "00000000000000000000000000000000000000000000000000000000000000000000000000000000";

        public static int Main(string[] args)
        {
            if (args.Length == 0 || (args[0] != "sql" && args[0] != "controllers"))
            {
                Console.WriteLine("usage: sql [--port 1433] [--data DIR] [NAME=SCRIPT ...] | controllers [--program IP] IP[=REPORT] ...");
                return 2;
            }
            Dictionary<string, string> named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i].StartsWith("--") && i + 1 < args.Length)
                {
                    options[args[i]] = args[++i];
                    continue;
                }
                int eq = args[i].IndexOf('=');
                named[eq < 0 ? args[i] : args[i].Substring(0, eq)] = eq < 0 ? DefaultReport : args[i].Substring(eq + 1);
            }
            if (args[0] == "sql")
            {
                new SqlServerStub(options.GetValueOrDefault("--data", "stubs/data"), named).Run(int.Parse(options.GetValueOrDefault("--port", "1433")));
            }
            else
            {
                new ControllerStub(named, options.GetValueOrDefault("--program", "127.0.0.1")).Run();
            }
            return 0;
        }
    }
}
