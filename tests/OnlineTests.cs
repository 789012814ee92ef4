using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>More games, ads, push messages and the rate dialog, with the stand-in web server the start runs.</summary>
public class OnlineTests
{
	[Fact]
	public void MoreGamesShowsAnotherGameWithItsThumbnailAndOpensItsLink()
	{
		string output = Play.Run("wait 0.1", "show", "inspect MoreGames", "click MoreGames");
		// The capture is the title shown on the MoreGames button, taken from the text line printed
		// right after it.
		string title = Regex.Match(output, "button: MoreGames\ntext: (.*) \\(white\\)").Groups[1].Value;
		string[] titles = { "Cargo Truck", "Bus Driver", "Farm Tractor", "City Taxi" };
		int game = System.Array.IndexOf(titles, title);
		Assert.True(game > 0, title);
		// The texture takes its size from the header of the PNG thumbnail the server sends.
		Assert.Contains("RawImage.texture = texture 128x128", output);
		// The server numbers its links games/0 to games/3 in list order, so the opened link must
		// end in the chosen title's index.
		Assert.Matches("open: http://127.0.0.1:\\d+/games/" + game + "\n", output);
	}

	[Fact]
	public void EachClosedResultWindowPicksAGameAnew()
	{
		string output = Play.Run(Play.Level(1, "key F6", "click Replay", "wait 2", "key F6", "click Levels", "wait 0.1"));
		// The pattern leaves out thumbnail 0, this game's own, so each match is one pick of
		// another game's thumbnail.
		Assert.Equal(4, Play.Count(output, "server: GET /links/[123].png"));
	}

	[Theory]
	[InlineData(null)]
	[InlineData("<moregames><link><title>Cargo Truck</title><image>x</image><urllink>y</urllink></link></moregames>")]
	public void AnUnreachableListOrOneWithOnlyThisGameLeavesTheButtonAsItWas(string list)
	{
		// Binding to port 0 lets the system pick a free port. Stopping the probe frees that port
		// again, so the address can be used below.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		// With a null list nothing listens on the port, so the start's request is refused and it
		// logs the connection error.
		if (list != null)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add(server);
			listener.Start();
			// Every request gets the same body whatever its path, so the start reads the given
			// list as its more-games XML.
			Task.Run(() => { while (true) { var answer = listener.GetContext().Response; answer.OutputStream.Write(Encoding.UTF8.GetBytes(list)); answer.Close(); } });
		}
		string output = Play.RunIn(Play.NewFolder(), server, "wait 0.1", "show");
		Assert.Contains(list == null ? "log: ERROR: Connection refused" : "log: Loaded following XML " + list, output);
		// In both cases the button is still locked and keeps its own text, More Games.
		Assert.Contains("button: MoreGames (locked)\ntext: More Games (white)", output);
	}

	[Fact]
	public void StartUpSetsUpAdsAndRegistersTheDeviceAndPushMessagesShowAPopup()
	{
		string output = Play.Run("push Hello", "send GoogleNative HideBanner", "send GoogleNative DestroyBanner");
		string id = Regex.Match(output, "push: registered (\\w+)").Groups[1].Value;
		Assert.Contains("server: registered regId=" + id + " AppName=SuperTruckDriver SenderId=YOUR_SENDER_ID", output);
		Assert.Contains("ad: init banner-unit\nad: keyword game\nad: banner 1 banner-unit\nad: interstitial unit interstitial-unit", output);
		Assert.Contains("popup: Message / Hello\nad: hide banner 1\nad: destroy banner 1", output);
	}

	[Theory]
	[InlineData("RATED")]
	[InlineData("REMIND")]
	[InlineData("DECLINED")]
	public void ExitOpensTheRateDialogAndEveryAnswerQuits(string answer)
	{
		string output = Play.Run("click Exit", "answer " + answer, "show");
		Assert.Contains("dialog: Rate Us / ", output);
		// Only the RATED answer opens a market link.
		Assert.Equal(answer == "RATED", output.Contains("open: market://"));
		// Whatever the answer, the log line is followed by quit, and nothing is printed after it.
		Assert.EndsWith("log: " + answer + " button pressed\nquit\n", output);
	}
}
