// Starts the replacement reporting server on this machine: dotnet run --project stubs/ReportingServer [port]
using System;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
new ReportingServer(port).Start();
Console.WriteLine($"Reporting server listening on http://127.0.0.1:{port}/");
Thread.Sleep(Timeout.Infinite);
