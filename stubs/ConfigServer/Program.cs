// Stand-in for the configuration server: `dotnet run --project stubs/ConfigServer [port] [folder]`.
using System;
using System.IO;
using System.Threading;

namespace ConfigServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 47080;
            var folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "configserver-reports");
            using (var server = new ReportServer(port, folder))
            {
                server.Start();
                Console.WriteLine($"Report server on {server.ApiUrl}, reports in {folder}");
                Console.WriteLine($"Point the app at it with CONFIG_SERVER_API_URL={server.ApiUrl}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
