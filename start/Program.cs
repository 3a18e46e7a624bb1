using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene "hockey", then reads one command a line and runs frames, printing
/// what the scripts log and what the audio plays.
/// </summary>
public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.SceneBuilder = Scene.Build;
		Application.LoadLevel("hockey");
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Command(line);
		}
	}

	/// <summary>Runs one command: click, drag, point, key, wait, send, snap or show.</summary>
	public static void Command(string line)
	{
		var words = line.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		try
		{
			switch (words[0])
			{
				case "click":
					Click(rest);
					break;
				case "drag":
					Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)), new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1]), 0));
					break;
				case "point":
					Engine.Point(new Vector3(Number(words[1]), Number(words[2]), 0));
					Engine.Frame();
					break;
				case "key":
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					Engine.Frame();
					break;
				case "wait":
					for (int i = (int)Math.Round(Number(words[1]) / 0.02f); i > 0 && !Engine.Quitting; i--) Engine.Frame();
					break;
				case "send":
					Send(words);
					break;
				case "snap":
					MenuManager.RaiseResizeWindowEvent(bool.Parse(words[1]));
					Engine.Frame();
					break;
				case "show":
					foreach (var root in Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent == null)) Show(root.transform, "");
					break;
				case "":
					break;
				default:
					Console.WriteLine("Unknown command " + words[0] + ": click, drag, point, key, wait, send, snap or show");
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("Cannot read \"" + line + "\": " + e.Message);
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The live object at a path of names ("Player/Shoot Direction"), the Nth of them with "#N".</summary>
	public static GameObject Find(string spec)
	{
		var parts = spec.Split('#');
		var path = parts[0].Split('/').Reverse().ToArray();
		int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
		var found = Engine.Objects.Where(o => o.activeInHierarchy && Matches(o.transform, path)).ElementAtOrDefault(index);
		if (found == null) Console.WriteLine("No live object " + spec);
		return found;
	}

	static bool Matches(Transform t, string[] path)
	{
		foreach (var name in path)
		{
			if (t == null || t.name != name) return false;
			t = t.parent;
		}
		return true;
	}

	/// <summary>A press reaches an object only through an enabled collider, as a pointer ray would.</summary>
	static GameObject Pressable(string spec)
	{
		var target = Find(spec);
		if (target == null) return null;
		var collider = target.GetComponent<Collider2D>();
		if (collider == null || !collider.enabled)
		{
			Console.WriteLine(spec + " takes no click");
			return null;
		}
		return target;
	}

	static void Click(string spec)
	{
		var target = Pressable(spec);
		if (target == null) return;
		Engine.Point(target.transform.position);
		Engine.Press(target);
		Engine.Frame();
		Engine.Release(true);
		Engine.Frame();
	}

	static void Drag(string spec, Vector3 to)
	{
		var target = Pressable(spec);
		if (target == null) return;
		var from = target.transform.position;
		from.z = 0;
		Engine.Point(from);
		Engine.Press(target);
		Engine.Frame();
		for (int i = 1; i <= 25; i++)
		{
			Engine.Point(from + (to - from) * (i / 25f));
			Engine.Frame();
		}
		Engine.Release(false);
		Engine.Frame();
	}

	static void Send(string[] words)
	{
		var target = Find(words[1]);
		if (target == null) return;
		object argument = null;
		int number;
		bool flag;
		if (words.Length > 3)
		{
			string text = string.Join(" ", words.Skip(3));
			if (int.TryParse(text, out number)) argument = number;
			else if (bool.TryParse(text, out flag)) argument = flag;
			else argument = text;
		}
		target.SendMessage(words[2], argument, SendMessageOptions.RequireReceiver);
		Engine.Frame();
	}

	static void Show(Transform t, string indent)
	{
		var o = t.gameObject;
		string line = indent + o.name + " " + t.position;
		if ((Vector2)t.localScale != Vector2.one) line += " scale " + (Vector2)t.localScale;
		var tk2d = o.GetComponent<tk2dSprite>();
		if (tk2d != null) line += " sprite " + tk2d.spriteName;
		var text = o.GetComponent<tk2dTextMesh>();
		if (text != null) line += " text \"" + text.text + "\"";
		var sprite = o.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
		if (sprite != null && sprite.color.a != 1) line += " alpha " + sprite.color.a.ToString("0.##");
		if (sprite != null && (sprite.color.r != 1 || sprite.color.g != 1 || sprite.color.b != 1)) line += " tinted";
		var renderer = o.GetComponent<Renderer>();
		if (renderer != null && !renderer.enabled) line += " hidden";
		if (renderer != null && renderer.sharedMaterial != null)
		{
			var material = renderer.sharedMaterial;
			line += " material " + material.name;
			if (material.color.a != 1) line += " alpha " + material.color.a.ToString("0.##");
			if (material.GetTextureOffset("_MainTex") != Vector2.zero) line += " offset " + material.GetTextureOffset("_MainTex").y.ToString("0.##");
		}
		var body = o.GetComponent<Rigidbody2D>();
		if (body != null && body.velocity.magnitude > 0.01f) line += " velocity " + body.velocity;
		var animator = o.GetComponent<Animator>();
		if (animator != null) line += string.Concat(animator.parameters.Where(p => p.Value).Select(p => " " + p.Key));
		var collider = o.GetComponent<Collider2D>();
		if (collider != null && !collider.enabled) line += " collider off";
		Console.WriteLine(line);
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf) Show(child, indent + "  ");
		}
	}
}
