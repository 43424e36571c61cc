using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes, runs the frame loop and turns typed commands, one a
/// line, into keys, contacts, button presses and inspector edits.
/// </summary>
public static class Program
{
	/// <summary>
	/// The frame rate is fixed at 60 per second: "wait 1" runs 60 frames and "wait 0.1" runs 6.
	/// </summary>
	const float FrameLength = 1f / 60;

	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		string line;
		// Input ends at end of stream; a blank line is skipped, not treated as the end.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				// A failing command prints its message and the loop goes on, so one bad line does
				// not end the session.
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Each command but wait and show is followed by one frame, as the engine would run it.
	/// </summary>
	public static void Run(string line)
	{
		// A missing word makes words[n] throw, and Main reports it like any other error.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		switch (words[0])
		{
			case "press":
				// Key names are case-sensitive: "RightArrow" parses, "rightarrow" throws.
				Engine.Press(Enum.Parse<KeyCode>(words[1]));
				break;
			case "release":
				Engine.Release(Enum.Parse<KeyCode>(words[1]));
				break;
			case "wait":
				// InvariantCulture keeps "0.1" meaning a tenth whatever the machine's locale is.
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "touch":
			case "hit":
				bool met = words[0] == "touch" ? Engine.Touch(Find(words[1]), Find(words[2])) : Engine.Hit(Find(words[1]), Find(words[2]));
				if (!met)
				{
					Console.WriteLine("no contact");
				}
				break;
			case "send":
				Send(Find(words[1]), words[2], words.Skip(3).ToArray());
				break;
			case "set":
				Set(Find(words[1]), words[2], words[3]);
				break;
			case "show":
				Show();
				return;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
		// The frame after the command is what lets scripts see the new key, contact or value.
		Engine.Frame(FrameLength);
	}

	static void Wait(float seconds)
	{
		// Seconds are rounded to whole frames, so 1.1 gives 66 frames and anything under half a
		// frame gives none.
		for (int i = 0; i < Math.Round(seconds * 60); i++)
		{
			Engine.Frame(FrameLength);
		}
	}

	public static GameObject Find(string name)
	{
		// Names are not unique, so the first object added wins.
		GameObject obj = Engine.Objects.FirstOrDefault(candidate => candidate.name == name);
		if (obj == null)
		{
			throw new ArgumentException("no object " + name);
		}
		return obj;
	}

	/// <summary>
	/// A button press: calls the public method on the object's scripts.
	/// </summary>
	static void Send(GameObject obj, string methodName, params string[] args)
	{
		foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethod(methodName);
			if (method != null)
			{
				// Each parameter takes the word at its own index: too few words throws, extra ones
				// are ignored. DoNotWrapExceptions lets Main print the script's own message.
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select((parameter, i) => Parse(args[i], parameter.ParameterType)).ToArray(), null);
				return;
			}
		}
		throw new ArgumentException("no method " + methodName);
	}

	/// <summary>
	/// The inspector: sets a public field or property of the object's scripts, static ones included.
	/// </summary>
	static void Set(GameObject obj, string memberName, string value)
	{
		foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>())
		{
			FieldInfo field = script.GetType().GetField(memberName);
			PropertyInfo property = script.GetType().GetProperty(memberName);
			if (field != null)
			{
				field.SetValue(script, Parse(value, field.FieldType));
				return;
			}
			if (property != null)
			{
				property.SetValue(script, Parse(value, property.PropertyType));
				return;
			}
		}
		throw new ArgumentException("no member " + memberName);
	}

	static object Parse(string value, Type type)
	{
		return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The screen as text, a line a part.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", UnlockAll " + PlayerPrefs.GetString("UnlockAll"));
		foreach (GameObject obj in Engine.Objects)
		{
			List<string> parts = new List<string>();
			Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
			if (body != null)
			{
				parts.Add("velocity " + body.velocity + ", facing " + (obj.transform.rotation.eulerAngles.y == 180 ? "left" : "right"));
			}
			Animator animator = obj.GetComponent<Animator>();
			if (animator != null)
			{
				parts.Add("bWalk " + animator.GetBool("bWalk") + ", bJump " + animator.GetBool("bJump"));
			}
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				parts.Add("sprite " + (sprite.enabled ? "shown" : "hidden") + ", alpha " + sprite.color.a);
			}
			// BulletUIController derives from this class, so the bullet display is listed here
			// too.
			LifeUIController twoDigits = obj.GetComponent<LifeUIController>();
			if (twoDigits != null)
			{
				parts.Add("digits " + Digits(twoDigits.n0, twoDigits.n1));
			}
			CoinUIController coins = obj.GetComponent<CoinUIController>();
			if (coins != null)
			{
				parts.Add("digits " + Digits(coins.numbers));
			}
			TimerUIController clock = obj.GetComponent<TimerUIController>();
			if (clock != null)
			{
				parts.Add("clock " + clock.text.text);
			}
			// Objects with something to show report their state only when inactive. Bare objects
			// that hold only a Transform always report it.
			if (parts.Count > 0 ? !obj.activeInHierarchy : obj.GetComponents<Component>().Length == 1)
			{
				parts.Add(obj.activeInHierarchy ? "active" : "inactive");
			}
			if (parts.Count > 0)
			{
				Console.WriteLine(obj.name + ": " + string.Join(", ", parts));
			}
		}
	}

	public static string Digits(params Image[] images)
	{
		// A digit with no sprite prints "-".
		return string.Concat(images.Select(image => image.sprite == null ? "-" : image.sprite.name));
	}
}
