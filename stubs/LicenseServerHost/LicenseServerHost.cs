// STAND-IN HOST, not part of the product: serves the licence-server stand-in (stubs/LicenseServer, an
// .asmx web service) on 127.0.0.1. Debian's xsp4 would host it, but xsp4 4.2 cannot start on Mono 6.8
// (it needs TLS types Mono.Security no longer has), so this small host hands each HTTP request from an
// HttpListener to ASP.NET's own runtime (System.Web.Hosting), which runs the .asmx as xsp4 would.
// Usage: mono LicenseServerHost.exe PORT [FOLDER-OF-THE-ASMX]
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

public static class LicenseServerHost
{
    public static void Main(string[] args)
    {
        string root = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        // ASP.NET loads this host into its own domain from the application's bin folder.
        Directory.CreateDirectory(Path.Combine(root, "bin"));
        string self = typeof(LicenseServerHost).Assembly.Location;
        string copy = Path.Combine(root, "bin", Path.GetFileName(self));
        if (!string.Equals(Path.GetFullPath(self), copy, StringComparison.Ordinal)) File.Copy(self, copy, true);

        var host = (Listener)ApplicationHost.CreateApplicationHost(typeof(Listener), "/", root);
        Console.WriteLine("Licence-server stand-in on http://127.0.0.1:" + args[0] + "/DataExchangeService.asmx");
        host.Serve("http://127.0.0.1:" + args[0] + "/");
    }
}

public class Listener : MarshalByRefObject
{
    public void Serve(string prefix)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                HttpRuntime.ProcessRequest(new ListenerRequest(context));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                context.Response.Abort();
            }
        }
    }
}

/// <summary>One HTTP request of the listener, as ASP.NET's runtime reads and answers it.</summary>
class ListenerRequest : SimpleWorkerRequest
{
    readonly HttpListenerContext context;
    readonly byte[] body;

    public ListenerRequest(HttpListenerContext context)
        : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
    {
        this.context = context;
        using (var buffer = new MemoryStream())
        {
            context.Request.InputStream.CopyTo(buffer);
            body = buffer.ToArray();
        }
    }

    public override string GetHttpVerbName() { return context.Request.HttpMethod; }
    public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
    public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }
    public override byte[] GetPreloadedEntityBody() { return body; }
    public override bool IsEntireEntityBodyIsPreloaded() { return true; }
    public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode = statusCode; }
    public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }

    public override void SendUnknownResponseHeader(string name, string value)
    {
        if (name == "Content-Length") return;
        if (name == "Content-Type") context.Response.ContentType = value;
        else context.Response.AddHeader(name, value);
    }

    public override void SendResponseFromMemory(byte[] data, int length) { context.Response.OutputStream.Write(data, 0, length); }
    public override void EndOfRequest() { context.Response.Close(); }
}
