using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the scenes as the Unity player would and takes one command a line from standard input:
/// wait S, click NAME, drag NAME DX DY, key K [K ...], mouse X Y down|move|up,
/// send NAME METHOD [ARG], show NAME, quit.
/// </summary>
public static class Host
{
	static void Main()
	{
		Start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null && Execute(line)) { }
	}

	/// <summary>Makes the device's Music folder and loads scene 0.</summary>
	public static void Start()
	{
		Directory.CreateDirectory("Music");
		Scenes.Register();
		Player.LoadScene(0);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command; false once the run should end.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		// A name may hold spaces (Main Camera): it is the rest of the line, less drag's two numbers.
		int nameWords = words[0] == "send" ? 1 : words[0] == "drag" ? words.Length - 3 : words.Length - 1;
		string name = string.Join(" ", words, 1, Math.Max(0, Math.Min(nameWords, words.Length - 1)));
		GameObject target = GameObject.Find(name);
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				for (int i = (int)Math.Round(Number(words[1]) / Player.FrameTime); i > 0 && !Player.quit; i--) Player.Frame();
				return !Player.quit;
			case "key":
				Input.SetKeys(Array.ConvertAll(words[1..], k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)));
				break;
			case "mouse":
				Input.SetMouse(Number(words[1]), Number(words[2]), words[3]);
				break;
			case "show":
				GameObject shown = Player.FindAny(name);
				Console.Write(shown == null ? "No object named " + name + "\n" : Describe(shown, ""));
				return true;
			case "click":
			case "drag":
			case "send":
				if (target == null)
				{
					Console.WriteLine("No active object named " + name);
					return true;
				}
				if (words[0] == "click")
				{
					target.SendMessage("OnPress", true);
					target.SendMessage("OnPress", false);
					target.SendMessage("OnClick");
				}
				else if (words[0] == "drag") target.SendMessage("OnDrag", new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1])));
				else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				return true;
		}
		Player.Frame();
		return !Player.quit;
	}

	/// <summary>What the screen shows of the object and its children, and of its AudioSource.</summary>
	static string Describe(GameObject go, string indent)
	{
		var text = new StringBuilder(indent + go.name + (go.activeSelf ? "" : " (inactive)"));
		Vector3 p = go.transform.localPosition;
		text.AppendFormat(CultureInfo.InvariantCulture, " pos=({0}, {1})", p.x, p.y);
		if (go.transform.localRotation.eulerAngles.z != 0) text.AppendFormat(CultureInfo.InvariantCulture, " angle={0:0.#}", go.transform.localRotation.eulerAngles.z);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) text.Append(" sprite=" + sprite.spriteName);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) text.Append(" text=\"" + label.text + "\"");
		UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
		if (uiText != null) text.Append(" text=\"" + uiText.text + "\"");
		UIRect rect = go.GetComponent<UIRect>();
		if (rect != null) text.AppendFormat(CultureInfo.InvariantCulture, " alpha={0:0.##}", rect.alpha);
		if (rect != null && rect.topAnchor.absolute != 0) text.Append(" top=" + rect.topAnchor.absolute);
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null && !widget.color.Equals(Color.white) && widget.color.a == 1) text.Append(" colour=" + widget.color);
		AudioSource source = go.GetComponent<AudioSource>();
		if (source != null)
		{
			text.AppendFormat(CultureInfo.InvariantCulture, " clip={0} length={1:0.##} time={2:0.##} playing={3} volume={4:0.##} mute={5}",
				source.clip == null ? "none" : source.clip.name, source.clip == null ? 0 : source.clip.length, source.time, source.isPlaying, source.volume, source.mute);
		}
		text.Append('\n');
		for (int i = 0; i < go.transform.childCount; i++) text.Append(Describe(go.transform.GetChild(i).gameObject, indent + "  "));
		return text.ToString();
	}
}
