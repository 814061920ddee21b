// Stand-in for the studio's tracking server (the ad-attribution service that Analytics calls,
// which cannot be had here): an HTTP listener on a free loopback port. /analytics/newsession.php
// answers the attribution values kept in tracking.json beside it, /analytics/adclick.php an empty
// body; each call is printed as a log line. The host starts it and points the tracking host at it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TrackingServer
{
    static string address;
    static string sessionReply;

    /// <summary>Starts the listener once; answers its address.</summary>
    public static string Start()
    {
        if (address != null) { return address; }
        sessionReply = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stubs", "Tracking", "tracking.json"));
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(() => { while (true) { Answer(listener.GetContext()); } });
        address = "http://127.0.0.1:" + port;
        return address;
    }

    static void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string query = string.Join(" ", request.QueryString.AllKeys.Select(k => k + "=" + request.QueryString[k]));
        string reply = null;
        if (request.Url.AbsolutePath == "/analytics/newsession.php")
        {
            Console.WriteLine("Tracking: session " + query);
            reply = sessionReply;
        }
        else if (request.Url.AbsolutePath == "/analytics/adclick.php")
        {
            Console.WriteLine("Tracking: click " + query);
            reply = string.Empty;
        }
        context.Response.StatusCode = reply == null ? 404 : 200;
        byte[] body = Encoding.UTF8.GetBytes(reply ?? string.Empty);
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
