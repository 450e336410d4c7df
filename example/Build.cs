// Small helpers that the scene builders share: plain objects, UI pieces, placeholder textures, colliders.
using UnityEngine;
using UnityEngine.UI;

static class Build
{
	/// A new object under parent (if any) at a local place; the parent is set first, as Unity keeps the world place.
	public static GameObject Make(string name, Object parent = null, Vector3 local = default, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null)
			g.transform.parent = parent is GameObject go ? go.transform : ((Component)parent).transform;
		g.transform.localPosition = local;
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	public static Canvas Canvas(Object parent, string name, bool on = false)
	{
		var c = Make(name, parent).AddComponent<Canvas>();
		c.enabled = on;
		return c;
	}

	public static Text Text(Object parent, string name, string text = "")
	{
		var t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static RawImage Raw(Object parent, string name, Texture texture)
	{
		var r = Make(name, parent).AddComponent<RawImage>();
		r.texture = texture;
		return r;
	}

	public static Button Button(Object parent, string name) => Make(name, parent).AddComponent<Button>();

	public static Image Image(Object parent, string name, float fill)
	{
		var i = Make(name, parent).AddComponent<Image>();
		i.fillAmount = fill;
		return i;
	}

	/// Two blank placeholder textures, off (index 0) and on (index 1).
	public static Texture[] Tex(string off, string on) => new[] { new Texture { name = off }, new Texture { name = on } };

	public static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		var b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	public static AudioSource Audio(Object parent, string name, bool loop = false)
	{
		var a = Make(name, parent).AddComponent<AudioSource>();
		a.loop = loop;
		return a;
	}
}
