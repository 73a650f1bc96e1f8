// Replacement of the game's reporting server (own code, not the real server's): it answers the three posts
// that script_apiHandler sends, keeps their payloads and prints them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ReportingServer
{
    static readonly string[] paths = { "/open_game_session", "/submit_purchases", "/close_game_session" };

    readonly HttpListener listener = new HttpListener();
    int lastSessionId;

    // Every payload received, with the path it was posted to
    public readonly List<(string path, string payload)> received = new List<(string path, string payload)>();

    public ReportingServer(int port) => listener.Prefixes.Add($"http://127.0.0.1:{port}/");

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() => listener.Close();

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath;
            string payload = new StreamReader(context.Request.InputStream).ReadToEnd();
            string answer = "";
            if (context.Request.HttpMethod != "POST" || Array.IndexOf(paths, path) < 0)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                lock (received)
                {
                    received.Add((path, payload));
                    // A new session gets the next id, as plain text
                    if (path == paths[0]) answer = (++lastSessionId).ToString();
                }
                Console.WriteLine(path + " " + payload);
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
