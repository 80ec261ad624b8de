/*
 * Minimal HTTP server for tests. A background thread answers each request by looking up its path
 * in Files, records the path in Requested, and stops once Dispose closes the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Serves the given files from 127.0.0.1 on a free port until disposed; other paths answer 404.
/// </summary>
sealed class HttpFiles : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
    public readonly List<string> Requested = new List<string>();
    public readonly string Url;

    public HttpFiles()
    {
        // FreePort binds port 0 so the system chooses an unused port, then releases it for the
        // listener to take.
        Url = "http://127.0.0.1:" + FreePort() + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    void Serve()
    {
        // Closing the listener makes GetContext throw, and the empty catch turns that into the end
        // of the thread.
        try
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // The leading slash is trimmed, so the key "a.txt" serves the path /a.txt.
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                // Requested is locked because the test thread may read it while requests arrive.
                // Files is read without a lock.
                lock (Requested) Requested.Add(path);
                string body;
                context.Response.StatusCode = Files.TryGetValue(path, out body) ? 200 : 404;
                // A path not in Files gets status 404 and an empty body.
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
        catch (Exception)
        {
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
