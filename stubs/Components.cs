// Stand-in for the Unity engine: the built-in components the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			flags[name] = value;
		}

		public void SetTrigger(string name)
		{
			flags[name] = true;
		}

		public bool GetBool(string name)
		{
			return flags.TryGetValue(name, out bool value) && value;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays by writing a line naming the clip, in place of a speaker.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}
}
