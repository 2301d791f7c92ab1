// Stand-in for the game's hero server that WWWTest asks (GET /getHeroBaseList), written for this project.
using System;
using System.IO;
using System.Net;
using System.Text;

class Program
{
	static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : "8181";
		string dataPath = Path.Combine(AppContext.BaseDirectory, "heroes.json");

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		Console.WriteLine("HeroServer listening on http://127.0.0.1:" + port + "/getHeroBaseList");

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			HttpListenerResponse response = context.Response;
			byte[] body;
			if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/getHeroBaseList")
			{
				// Read on every request so edits to the data file show at once.
				body = File.ReadAllBytes(dataPath);
				response.StatusCode = 200;
				response.ContentType = "application/json";
			}
			else
			{
				body = Encoding.UTF8.GetBytes("Not Found");
				response.StatusCode = 404;
				response.ContentType = "text/plain";
			}
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
