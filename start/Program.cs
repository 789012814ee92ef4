// The start: plays the engine's part for the game's scripts. It loads the Menu, runs frames of 0.02 s and reads
// one command a line from standard input (see README.md), the Menu's first frame run; it ends at the end of input or when the game quits.
// Its one optional argument is the web server's address; without it, it starts the stand-in server on 127.0.0.1.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
	static void Main(string[] args)
	{
		// TrimEnd removes every trailing slash before one is added, so an address given with none,
		// one or several ends in exactly one, which Scenes needs because it appends paths such as
		// register.php straight onto it.
		Scenes.server = args.Length > 0 ? args[0].TrimEnd('/') + "/" : WebServer.Start(Scenes.GameName);
		// Scene indices follow the order of AddScene, so Menu must be added first to be scene 0
		// and Game second to be scene 1.
		Engine.AddScene("Menu", Scenes.Menu);
		Engine.AddScene("Game", Scenes.Game);
		Application.LoadLevel("Menu");
		// Engine builds a requested scene only at the end of Frame, after the update passes, so
		// the first frame builds and wakes the Menu and the second runs its Start and first Update
		// before any command is read.
		Engine.Frame();
		Engine.Frame();
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
		{
			try
			{
				// RemoveEmptyEntries keeps runs of spaces from making empty words; a blank line
				// gives no words, so Run's word[0] throws and is reported like any failed command.
				Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), line.Trim());
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
		}
	}

	static void Run(string[] word, string line)
	{
		string rest = line.Substring(word[0].Length).Trim();
		switch (word[0])
		{
			case "wait":
				// Seconds become whole frames of 0.02 s, so 'wait 0.5' runs 25 frames; the loop
				// stops early once a frame sets quit.
				for (int i = (int)Math.Round(Number(word[1]) / Engine.frame); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "click":
				var button = OnScreen(rest);
				if (button && button.interactable) button.onClick.Invoke();
				else Console.WriteLine("click: " + rest + (button ? " is locked" : " is not on screen"));
				break;
			case "press":
			case "release":
				// Gas and Brake have no click listeners: their actions live in Scenes.pedals, and
				// the named button must still be visible.
				if (OnScreen(rest) && Scenes.pedals.TryGetValue(rest, out var pedal)) (word[0] == "press" ? pedal.press : pedal.release)();
				else Console.WriteLine(word[0] + ": " + rest + " is not on screen");
				break;
			case "key":
				// The key counts as held for exactly one frame: it is added, one frame runs, then
				// every held key is cleared.
				Input.held.Add(Enum.Parse<KeyCode>(word[1]));
				Engine.Frame();
				Input.held.Clear();
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(word[1]), 0, 0);
				break;
			case "tap":
				Gesture.MultiTap(new Tap { pos = new Vector2(Number(word[1]), Number(word[2])) });
				break;
			case "trigger":
				var truck = Find("truck");
				var marker = GameObject.FindGameObjectsWithTag(word[1]).FirstOrDefault();
				if (marker == null) Console.WriteLine("trigger: nothing tagged " + word[1]);
				else
				{
					truck.SendMessage("OnTriggerEnter", marker.GetComponent<Collider>());
					marker.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
					Engine.Frame();
				}
				break;
			case "hit":
				var other = Engine.Objects.FirstOrDefault(g => g.tag == word[2]);
				// With no live object of that tag, a bare one is made for the message and queued
				// for Destroy at the current time, so it is removed at the end of the frame run
				// below.
				if (other == null) Object.Destroy(other = new GameObject(word[2]) { tag = word[2] });
				var target = Find(word[1]);
				// The speed goes on the y axis: 'hit truck rock 7.6' gives a relative velocity of
				// magnitude 7.6, which CarDamage rounds to 8 damage.
				target.SendMessage("OnCollisionEnter", new Collision
				{
					gameObject = other,
					relativeVelocity = new Vector3(0, Number(word[3]), 0),
					contacts = new[] { new ContactPoint { point = target.transform.position, normal = Vector3.up } }
				});
				Engine.Frame();
				break;
			case "drive":
				var drivetrain = Find("truck").GetComponent<Drivetrain>();
				drivetrain.wheelTireVelo = Number(word[1]);
				// 'drive 12.5 0' sets 12.5 m/s and gear 0, below neutral (1) and so reverse; a
				// running CarController copies its targetGear into gear each fixed step.
				drivetrain.gear = int.Parse(word[2]);
				break;
			case "answer":
				AndroidRateUsPopUp.open.Answer(Enum.Parse<AndroidDialogResult>(word[1]));
				break;
			case "push":
				SA_Singleton<GoogleCloudMessageService>.instance.Receive(rest);
				break;
			case "send":
				// Words after the method are joined into one string, which Engine.Send converts to
				// the method's parameter type, so 'send GManager LevelClicked 3' passes 3 to a
				// numeric parameter.
				Find(word[1]).SendMessage(word[2], word.Length > 3 ? string.Join(" ", word.Skip(3)) : null);
				break;
			case "show":
				Console.WriteLine("screen:");
				foreach (var go in Engine.Objects.Where(Visible))
				{
					var text = go.GetComponent<Text>();
					if (text && text.text != "") Console.WriteLine("text: " + text.text.Replace("\n", " / ") + " (" + text.color + ")");
					if (go.GetComponent<Button>()) Console.WriteLine("button: " + go.name + (go.GetComponent<Button>().interactable ? "" : " (locked)"));
				}
				break;
			case "inspect":
				foreach (var go in Engine.Objects.Where(g => g.name == rest)) Inspect(go);
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>The live object named so, else the first live one tagged so.</summary>
	static GameObject Find(string name) =>
		Engine.Objects.FirstOrDefault(g => g.name == name) ?? Engine.Objects.FirstOrDefault(g => g.tag == name)
		?? throw new ArgumentException("no object " + name);

	/// <summary>Active, and neither it nor a parent slid off the screen or shrunk to nothing.</summary>
	static bool Visible(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		for (var t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<GEAnim>() && !t.GetComponent<GEAnim>().movedIn || t.localScale.x == 0) return false;
		return true;
	}

	static Button OnScreen(string name) =>
		Engine.Objects.Where(g => g.name == name && Visible(g)).Select(g => g.GetComponent<Button>()).FirstOrDefault(c => c);

	static void Inspect(GameObject go)
	{
		string path = go.name;
		for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		Console.WriteLine(path + (go.activeSelf ? " (active)" : " (inactive)"));
		foreach (var c in go.GetComponents<Component>())
		{
			var type = c.GetType();
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				Console.WriteLine("  " + type.Name + "." + f.Name + " = " + Format(f.GetValue(c)));
			foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Object) && p.GetIndexParameters().Length == 0)
					Console.WriteLine("  " + type.Name + "." + p.Name + " = " + Format(p.GetValue(c)));
		}
	}

	/// <summary>
	/// Case order matters: Object precedes IEnumerable so a Transform prints its name, not its
	/// children, and string precedes it so text is not split into characters; 1.23456 prints as
	/// 1.2346.
	/// </summary>
	static string Format(object value) => value switch
	{
		null => "null",
		Object o => o ? o.name : "null",
		float f => f.ToString("0.####", CultureInfo.InvariantCulture),
		string s => s,
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
		_ => value.ToString()
	};
}
