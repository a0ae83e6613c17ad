// Stands in for the game's log server (the PHP scripts under http://203.0.113.10//project_w001/log/ that LogManager
// posts to): an HTTP listener on 127.0.0.1 that prints and keeps each JSON record posted to .../logPlayCount.php or
// .../logCheckPurchase.php and answers {"result":"ok"}; a GET answers the records kept so far, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class LogServer
{
    public static readonly List<string> Records = new List<string>();
    private static HttpListener _listener;

    /* dotnet run --project stubs/LogServer [PORT]; the port else from SNOWBOARD_LOG_PORT, else 5080 */
    public static void Main(string[] args)
    {
        string url = Start(int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SNOWBOARD_LOG_PORT") ?? "5080"));
        Console.WriteLine("log server: SNOWBOARD_LOG_URL=" + url);
        Thread.Sleep(Timeout.Infinite);
    }

    /* listens on the port (0: a free one) and returns the address to set in SNOWBOARD_LOG_URL */
    public static string Start(int port)
    {
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        _listener = new HttpListener();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        HttpListener listener = _listener;
        Task.Run(() => { while (listener.IsListening) try { Serve(listener.GetContext()); } catch (Exception) { } });
        return "http://127.0.0.1:" + port + "/project_w001/log/";
    }

    public static void Stop() { _listener.Close(); }

    private static void Serve(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath, page = path.Substring(path.LastIndexOf('/') + 1), answer;
        if (context.Request.HttpMethod == "POST" && (page == "logPlayCount.php" || page == "logCheckPurchase.php"))
        {
            string record = page + " " + new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            lock (Records) Records.Add(record);
            Console.WriteLine(record);
            answer = "{\"result\":\"ok\"}";
        }
        else if (context.Request.HttpMethod == "GET")
        {
            lock (Records) answer = string.Join("\n", Records);
        }
        else
        {
            context.Response.StatusCode = 404;
            answer = "{\"result\":\"unknown log\"}";
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer);
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
