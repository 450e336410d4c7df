// Stand-in for the Unity engine's UI, sound and animation (UnityEngine, UnityEngine.UI): state only, nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Canvas : Behaviour { }

	/// A sound that does not loop lasts one second.
	public class AudioSource : Behaviour
	{
		public bool loop;
		float until = -1;
		public bool isPlaying => loop ? until >= 0 : Time.realtimeSinceStartup < until;
		public void Play() => until = Time.realtimeSinceStartup + 1;
		public void Stop() => until = -1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AnimationState
	{
		public float speed = 1, time, length = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// The clip that Play() plays, and the clip playing now (null once stopped): the host's side.
		public string clipName, playing;

		public AnimationState this[string clip]
		{
			get
			{
				if (!states.TryGetValue(clip, out var s)) states[clip] = s = new AnimationState();
				clipName ??= clip;
				return s;
			}
		}

		public bool isPlaying => playing != null;
		public bool Play() => Play(clipName ?? states.Keys.FirstOrDefault() ?? "");
		public bool Play(string clip)
		{
			_ = this[clip];
			playing = clip;
			return true;
		}
		public void CrossFade(string clip) => Play(clip);
		public void Stop() => playing = null;

		internal override void Copied() => states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { speed = kv.Value.speed, time = kv.Value.time, length = kv.Value.length });
	}

	public static class Gizmos
	{
		/// No renderer: lines are counted for the host, not drawn.
		public static int Lines;
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) => Lines++;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class RawImage : Behaviour { public Texture texture; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}
}
