using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class ApiTests : GameTest
{
    static readonly string sessionFile = Application.dataPath + "/session_id.txt";

    static script_apiHandler Handler(out int port)
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        File.Delete(sessionFile);
        var api = Make<script_apiHandler>("API");
        Engine.Set(api, "host", "http://127.0.0.1:" + port);
        return api;
    }

    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            Engine.Step(0.02f);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void Posts_OpenASessionWithTheServersId_AndReachTheServerWithTheirPayloads()
    {
        var api = Handler(out int port);
        var server = new ReportingServer(port);
        server.Start();
        api.post_gameStart("{\"map\":1}");
        api.post_weaponPurchases("{\"weapon\":\"Pistol\"}");
        api.post_gameEnd("{\"round\":3}");
        RunUntil(() => File.Exists(sessionFile) && server.received.Count == 3);
        server.Stop();
        Assert.Equal("{\"id\":1}", File.ReadAllText(sessionFile));
        Assert.Equal(new[] { ("/close_game_session", "{\"round\":3}"), ("/open_game_session", "{\"map\":1}"), ("/submit_purchases", "{\"weapon\":\"Pistol\"}") },
            server.received.OrderBy(r => r.path));
    }

    [Fact]
    public void WithNothingListening_TheFailureIsLogged_AndNoSessionIsWritten()
    {
        TextWriter console = Console.Out, log = new StringWriter();
        Console.SetOut(log);
        Handler(out _).post_gameStart("{}");
        RunUntil(() => log.ToString().Length > 0);
        Console.SetOut(console);
        Assert.Contains("refused", log.ToString());
        Assert.False(File.Exists(sessionFile));
    }
}
