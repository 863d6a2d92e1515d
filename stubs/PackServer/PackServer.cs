// Stand-in for the level-pack download server that DownloadsManager fetches bundles from: a static file server
// on 127.0.0.1 that serves the files of one folder (GET by file name; anything else is 404 Not Found).
// Usage: dotnet run --project stubs/PackServer -- FOLDER [PORT]   (default port 8000; stops on Ctrl+C)
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class PackServer
{
	static void Main(string[] args)
	{
		string folder = args.Length > 0 ? args[0] : ".";
		int port = args.Length > 1 ? int.Parse(args[1]) : 8000;
		Start(folder, port);
		Console.WriteLine("Serving " + Path.GetFullPath(folder) + " at http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts serving folder at http://127.0.0.1:port/ on a background thread; Stop() the listener to end.</summary>
	public static HttpListener Start(string folder, int port)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				Serve(folder, context);
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	static void Serve(string folder, HttpListenerContext context)
	{
		string file = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
		HttpListenerResponse response = context.Response;
		Console.WriteLine("PackServer: GET " + context.Request.Url.AbsolutePath);
		try
		{
			if (context.Request.HttpMethod != "GET" || !File.Exists(file)) response.StatusCode = 404;
			else
			{
				byte[] bytes = File.ReadAllBytes(file);
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
		}
		catch (Exception) { }
		response.Close();
	}
}
