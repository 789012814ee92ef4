// Stand-in for the game's own web server, on 127.0.0.1: the more-games list links/moregames.xml, the blank
// thumbnails it points at, and register.php, which takes a device's registration. It prints each request.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class WebServer
{
	/// <summary>Starts the server on a free port and returns its address, ending in a slash.</summary>
	public static string Start(string thisGameName)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(root);
		listener.Start();
		Task.Run(() => { while (true) Answer(listener.GetContext(), root, thisGameName); });
		return root;
	}

	static void Answer(HttpListenerContext context, string root, string thisGameName)
	{
		string path = context.Request.Url.AbsolutePath, answer = null;
		Console.WriteLine("server: " + context.Request.HttpMethod + " " + path);
		byte[] body = new byte[0];
		if (path == "/links/moregames.xml")
		{
			answer = "<moregames>";
			string[] titles = { thisGameName, "Bus Driver", "Farm Tractor", "City Taxi" };
			for (int i = 0; i < titles.Length; i++)
				answer += "<link><title>" + titles[i] + "</title><image>" + root + "links/" + i + ".png</image><urllink>" + root + "games/" + i + "</urllink></link>";
			answer += "</moregames>";
		}
		else if (path.StartsWith("/links/") && path.EndsWith(".png"))
			body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "thumb.png"));
		else if (path == "/register.php")
		{
			string form = new StreamReader(context.Request.InputStream).ReadToEnd();
			Console.WriteLine("server: registered " + WebUtility.UrlDecode(form).Replace('&', ' '));
			answer = "OK";
		}
		else
			context.Response.StatusCode = 404;
		if (answer != null) body = Encoding.UTF8.GetBytes(answer);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
