// The project's own start: builds in code the two scenes Unity would load from scene files
// (0 loading, 1 game) with the real components; art is blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static partial class GameScenes
{
	/// <summary>
	/// Roots of the scene being built. Build clears the list, so it only ever holds one scene's
	/// roots.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		// Scene indices come from SceneType, so they must match the order the game loads scenes
		// in.
		SceneManager.Register((int)SceneType.loading, () => Build(Scene0));
		SceneManager.Register((int)SceneType.scene1, () => Build(Scene1));
	}

	// every root is built inactive and woken at the end in creation order, so Awake sees its fields set
	static void Build(Action build)
	{
		// Without clearing, rebuilding a scene would also reactivate roots left over from the
		// previous scene.
		roots.Clear();
		build();
		foreach (var r in roots) r.SetActive(true);
	}

	static void Scene0()
	{
		// the project's physics setting: gravity fitted to a world a few units tall
		Physics.gravity = new Vector3(0, -1.5f, 0);
		var ui = Make("Canvas");
		var dl = Make("DataLoading", ui).AddComponent<DataLoading>();
		dl.loadingText = Txt(dl.gameObject, "Text", "Loading...");
		dl.loading = Img(dl.gameObject, "Bar");
		// SdkCtrl is a root created after Canvas. Build wakes it after Canvas, and therefore after
		// DataLoading under it.
		Make("SdkCtrl").AddComponent<SdkCtrl>().dataLoading = dl;
		var lo = Make("Loading", ui);
		lo.AddComponent<Loading>().loadText = Txt(lo, "Text");
	}

	// a root (inactive until the scene is built) or a child
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// Roots are deactivated before any component is added, so Awake waits for Build. A root
		// made with active false is never listed, so it stays off.
		if (parent == null) { g.SetActive(false); if (active) roots.Add(g); }
		else { g.transform.SetParent(parent.transform); if (!active) g.SetActive(false); }
		return g;
	}

	static GameObject At(this GameObject g, float x, float y, float z = 0)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static Text Txt(GameObject p, string name, string text = "", bool active = true)
	{
		var t = Make(name, p, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(GameObject p, string name, bool active = true)
	{
		var i = Make(name, p, active).AddComponent<Image>();
		// Each Image gets its own blank Sprite.
		i.sprite = new Sprite();
		return i;
	}

	// a button: Image + Button whose onClick calls the handler
	static Button Btn(GameObject p, string name, Action onClick, bool active = true)
	{
		var g = Img(p, name, active).gameObject;
		var b = g.AddComponent<Button>();
		// Wrapping in a lambda adapts the Action to the listener type onClick expects.
		b.onClick.AddListener(() => onClick());
		return b;
	}

	// a button with a Text child "Text"
	static Text BtnText(GameObject p, string name, Action onClick, bool active = true) => Txt(Btn(p, name, onClick, active).Go(), "Text");

	static GameObject Go(this Component c) => c.gameObject;

	// a panel that covers the game: on its layer, the UI hit test finds it under the finger
	static GameObject Layer(this GameObject g, string layer)
	{
		// The layer name must exist in the project's layer settings.
		g.layer = LayerMask.NameToLayer(layer);
		return g;
	}

	static Sprite[] Sprites(int n)
	{
		var s = new Sprite[n];
		for (int i = 0; i < n; i++) s[i] = new Sprite();
		return s;
	}

	static T[] Many<T>(int n, Func<int, T> make)
	{
		var a = new T[n];
		for (int i = 0; i < n; i++) a[i] = make(i);
		return a;
	}

	// sphere collider (radius in world units) with a rigidbody
	static GameObject Body(GameObject g, float r, bool trigger, bool gravity, string tag = null)
	{
		var c = g.AddComponent<SphereCollider>();
		c.radius = r;
		c.isTrigger = trigger;
		g.AddComponent<Rigidbody>().useGravity = gravity;
		// A tag must be defined in the project's tag list before it can be assigned.
		if (tag != null) g.tag = tag;
		return g;
	}

	static GameObject Box(GameObject g, float x, float y, float z, bool trigger, float cx = 0, float cy = 0)
	{
		var c = g.AddComponent<BoxCollider>();
		c.size = new Vector3(x, y, z);
		c.center = new Vector3(cx, cy, 0);
		c.isTrigger = trigger;
		return g;
	}

	// a buff icon: Buff with child 0 fill Image and child 1 Text
	static GameObject Buff(GameObject p, string name)
	{
		// Starts inactive. Fill is added before Text, so they are children 0 and 1.
		var g = Make(name, p, false);
		g.AddComponent<Buff>();
		Img(g, "Fill");
		Txt(g, "Text");
		return g;
	}

	static GameObject Fx(GameObject p, string name)
	{
		var g = Make(name, p);
		g.AddComponent<ParticleSystem>();
		// The effect's particleParent is its own object.
		g.AddComponent<ParticleObject>().particleParent = g;
		return g;
	}

	// one falling ball prefab (EnemyObject): normal ball, special balls 0..6 and the electric ring 7
	static GameObject EnemyPrefab(GameObject p, string name, float r)
	{
		var g = Make(name, p);
		var eo = g.AddComponent<EnemyObject>();
		var num = Make("Num", g);
		num.AddComponent<TextMesh>();
		eo.numObj = num;
		eo.shieldEf = Make("Shield", g, false);
		// Every ball shares the one Num text mesh. Balls start inactive, as solid colliders
		// without gravity.
		GameObject Ball(string n, string tag)
		{
			var b = Body(Make(n, g, false), r, false, false, tag);
			b.AddComponent<MeshRenderer>();
			b.AddComponent<Enemy>().numObj = num;
			return b;
		}
		eo.enemyObj = Ball("Ball", "Enemy");
		string[] sp = { "Bomb", "Ice", "Mad", "Double", "Bounce", "Prop", "Elec" };
		// Slot 6 is tagged ElecEnemy. Slot 7 stays null here and is filled with the ring just
		// below.
		eo.specialObj = Many(8, i => i < 7 ? Ball(sp[i], i == 6 ? "ElecEnemy" : "Enemy") : null);
		var ring = Make("Ring", g, false);
		ring.AddComponent<ElecEnemy>().elec = Make("Spark", ring, false);
		eo.specialObj[7] = ring;
		return g;
	}
}
