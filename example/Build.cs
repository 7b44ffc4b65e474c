using UnityEngine;

/// <summary>
/// Small builders the level code shares: objects, blank placeholder art, sounds, colliders.
/// </summary>
public static class Build
{
	public const int UILayer = 5;
	public const int BudLayer = 8;

	/// <summary>A new object under parent (or at the root) at a local position.</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Material Mat(string name, Color color)
	{
		Material m = new Material();
		m.name = name;
		m.color = color;
		return m;
	}

	/// <summary>A renderer with a blank material of one colour (placeholder art).</summary>
	public static Renderer Rend(GameObject go, Material material)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = material;
		return r;
	}

	public static Renderer Rend(GameObject go, Color color)
	{
		return Rend(go, Mat(go.name, color));
	}

	/// <summary>A blank clip of the given length at 44100 samples per second.</summary>
	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false);
	}

	public static AudioSource Source(GameObject go, AudioClip clip, bool loop)
	{
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = clip;
		s.loop = loop;
		s.playOnAwake = false;
		return s;
	}

	public static BoxCollider Box(GameObject go, Vector3 size)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		return c;
	}

	public static SphereCollider Sphere(GameObject go, float radius)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		return c;
	}

	/// <summary>An animation with named states of the given lengths (name, seconds, name, seconds...).</summary>
	public static Animation Anim(GameObject go, params object[] states)
	{
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i + 1 < states.Length; i += 2)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = (string)states[i];
			clip.length = System.Convert.ToSingle(states[i + 1]);
			a.AddClip(clip, clip.name);
		}
		return a;
	}

	public static TextMesh Text(GameObject go, string text, float characterSize)
	{
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		t.characterSize = characterSize;
		return t;
	}

	public static ParticleSystem Particles(GameObject go)
	{
		return go.AddComponent<ParticleSystem>();
	}

	/// <summary>
	/// A joystickMan at the world origin with its stick rigs: the looker turns to the stick's
	/// direction, and the finger, one unit out from its centre (turned half round so a stick to the
	/// right rolls the finger to the right), gives the pointer that joystickMan reads.
	/// </summary>
	public static joystickMan Joysticks(int count)
	{
		joystickMan man = Obj("Joysticks").AddComponent<joystickMan>();
		man.joystickS = new joystick[count];
		for (int i = 0; i < count; i++)
		{
			GameObject j = Obj("Joystick " + i, man.transform);
			joystick s = man.joystickS[i] = j.AddComponent<joystick>();
			s.targetT = Obj("Target", j.transform).transform;
			s.lookerT = Obj("Looker", j.transform).transform;
			s.fingerCenterT = Obj("Finger Center", j.transform).transform;
			s.fingerCenterT.localEulerAngles = new Vector3(0, 180, 0);
			s.fingerT = Obj("Finger", s.fingerCenterT, 0, 1, 0).transform;
			j.SetActive(false);
		}
		return man;
	}
}
