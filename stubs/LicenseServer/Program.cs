// Stand-in for the licence server, which can't be had here. It refuses every access token: every
// request gets 403 Forbidden. There is no key, mode or setting that lets a token pass.
using System.Net;

namespace LicenseServer;

public static class Program
{
	public static void Main(string[] args)
	{
		var url = args.Length > 0 ? args[0] : "http://localhost:5080/";
		Start(url);
		Console.WriteLine("Licence server stand-in listening on " + url);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(string url)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				var context = await listener.GetContextAsync();
				context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
				context.Response.Close();
			}
		});
		return listener;
	}
}
