// Stand-in for Unity's Animator, AnimationClip and AnimationEvent, AudioSource and AudioClip,
// Material, Texture and Sprite. Nothing is drawn or heard; an Animator keeps its last trigger and
// sends the events of the clip that trigger plays, looping it; an AudioSource with playOnAwake set
// plays its clip when it wakes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		AnimationClip current;
		double clipTime;

		/// <summary>The trigger set last, read by tests.</summary>
		public string lastTrigger { get; private set; }

		/// <summary>Nothing reads an integer back here.</summary>
		public void SetInteger (string name, int value)
		{
		}

		public void SetTrigger (string name)
		{
			lastTrigger = name;
			clips.TryGetValue (name, out current);
			clipTime = 0;
		}

		/// <summary>The host tells which clip a trigger plays (the animator controller's part).</summary>
		public void SetTriggerClip (string trigger, AnimationClip clip)
		{
			clips [trigger] = clip;
		}

		internal void Advance (float deltaTime)
		{
			if (current == null || current.length <= 0)
				return;
			AnimationClip playing = current;
			double from = clipTime, to = clipTime + deltaTime;
			clipTime = to;
			foreach (AnimationEvent e in playing.events) {
				double t = e.time + Math.Max (0, Math.Floor ((from - e.time) / playing.length)) * playing.length;
				for (; t <= to && clipTime == to && this; t += playing.length)
					if (t > from)
						gameObject.SendMessage (e.functionName);
			}
		}
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent> ();

		public float length { get; set; }

		public AnimationEvent[] events { get { return eventList.ToArray (); } }

		public void AddEvent (AnimationEvent evt)
		{
			eventList.Add (evt);
		}
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		void Awake ()
		{
			if (playOnAwake)
				Play ();
		}

		public void Play ()
		{
			isPlaying = clip != null;
		}

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}
}
