// Scene 1 (the game), its world: camera, background, ground and walls, the car, the managers, the pools and the bosses.
// The game plane is z = 0; the camera looks at it from z = 3, turned 180° about y (so leftBorder > rightBorder).
using System;
using UnityEngine;

public static partial class GameScenes
{
	/// <summary>
	/// Scene1 sets these before it calls Canvas, which reads all three.
	/// </summary>
	static GameObject cam, character, background;

	static void Scene1()
	{
		// From z = 3, turned 180° about y, the camera faces -z, toward the plane.
		cam = Make("MainCamera").At(0, 0, 3);
		cam.tag = "MainCamera";
		cam.transform.eulerAngles = new Vector3(0, 180, 0);
		cam.AddComponent<Camera>().fieldOfView = 60;

		// At z = -2 the background lies beyond the game plane as seen from the camera.
		background = Make("Background").At(0, 0, -2);
		background.AddComponent<SpriteRenderer>().sprite = new Sprite();
		// Canvas later reads these eleven inactive children as the skin frontObjs.
		for (int i = 0; i < 11; i++) Make("Front" + i, background, false);
		var platform = Make("Platform").At(0, -1.5f);
		Box(Make("Ground").At(0, -1.5f), 4, 0.2f, 1, false).tag = "Ground";
		// walls: MyGame puts them on the screen edges, their boxes reach outwards
		var wallL = Box(Make("WallLeft"), 0.2f, 10, 1, false, 0.1f);
		// Each box is 0.2 wide and offset by half that: WallLeft's spans x 0 to 0.2 from its
		// origin, WallRight's spans -0.2 to 0.
		var wallR = Box(Make("WallRight"), 0.2f, 10, 1, false, -0.1f);

		// Prefabs has no parent and is made inactive, so Make leaves it out of roots and Build
		// never activates it; its children stay templates.
		var pre = Make("Prefabs", null, false); // stands for the project's prefab assets, never active

		character = Make("Character").At(0, -1.3f);
		var em = character.AddComponent<Emitter>();
		// Each Tank sits at y -1.3 with its Muzzle 0.1 higher.
		em.tank = Many(10, i => { var t = Make("Tank" + i, character).At(0, -1.3f); Make("Muzzle", t).At(0, -1.2f); return t; });
		// Both wheel arrays get ten empty slots.
		em.wheel1 = new GameObject[10];
		em.wheel2 = new GameObject[10];
		em.lightObj = Make("Light", character, false);
		em.lightBullet = Many(2, i =>
		{
			// A box 3 tall centred 1.5 up reaches from the beam's origin up to 3 above it.
			var b = Box(Make("Beam" + i, em.lightObj).At(0, -1.2f), 0.03f, 3, 0.1f, true, 0, 1.5f);
			b.layer = 22;
			b.AddComponent<Bullet>();
			return b;
		});
		var wp = character.AddComponent<Weapon>();
		wp.weapons = Many(4, i => Make("Weapon" + i, character));
		// Even slots sit at x 0.08 and odd slots at -0.08.
		wp.weaponsPos = Many(4, i => Make("Pos" + i, character).At(i % 2 == 0 ? 0.08f : -0.08f, -1.2f));
		GameObject Laser(string n, float x)
		{
			var l = Make(n, character, false).At(x, -1.2f);
			Make("Glow", l);
			Make("Spot", l);
			// The laser box is 4 tall and centred at 2, so it reaches 0 to 4 above its origin.
			var w3 = Box(Make("Beam", l).At(x, -1.2f), 0.05f, 4, 0.1f, true, 0, 2).AddComponent<Weapon3>();
			w3.parentObj = l;
			return l;
		}
		wp.weaponLight1 = Laser("Laser1", 0.08f);
		wp.weaponLight2 = Laser("Laser2", -0.08f);
		// The fire box is 0.6 tall and centred at 0.3, covering 0 to 0.6 above.
		wp.weaponFire1 = Box(Make("Fire1", character, false).At(0.08f, -1.2f), 0.1f, 0.6f, 0.1f, true, 0, 0.3f);
		wp.weaponFire1.AddComponent<Weapon4>();
		wp.weaponFire2 = Box(Make("Fire2", character, false).At(-0.08f, -1.2f), 0.1f, 0.6f, 0.1f, true, 0, 0.3f);
		wp.weaponFire2.AddComponent<Weapon4>();
		Box(Make("Collision", character).At(0, -1.3f), 0.25f, 0.2f, 0.5f, true).AddComponent<EmitterCollision>().parentEmitter = character.transform;

		// one AudioSource per AudioType, in its order
		var audio = Make("AudioCtrl");
		for (int i = 0; i < Enum.GetValues(typeof(AudioType)).Length; i++) audio.AddComponent<AudioSource>();
		audio.AddComponent<AudioCtrl>();

		var mgr = Make("ScriptsMgr");
		var game = mgr.AddComponent<MyGame>();
		game.emitter = character;
		game.wallLeft = wallL;
		game.wallRight = wallR;
		var utils = mgr.AddComponent<UtilsCtrl>();
		utils.emitter = character;
		mgr.AddComponent<DynamicCtrl>();
		mgr.AddComponent<AFCtrl>();
		var shake = mgr.AddComponent<ShakeCtrl>();
		shake.MainCamera = cam.transform;
		shake.Bg = background.transform;
		shake.Platform = platform.transform;

		var bp = Make("BulletsPool").AddComponent<BulletsPool>();
		bp.bulletObj = Many(11, i =>
		{
			// Indices 0 to 9 become Bullet0 to Bullet9; index 10 becomes Bomb on its own layer.
			var b = Body(Make(i < 10 ? "Bullet" + i : "Bomb", pre), 0.02f, true, false);
			b.AddComponent<Bullet>();
			if (i == 10) b.layer = 21;
			return b;
		});
		bp.weaponBulletObj = Many(2, i => { var b = Body(Make("WeaponShot" + (i + 1), pre), 0.04f, true, false); b.AddComponent<Weapon1>(); return b; });

		var ep = Make("EnemysPool").AddComponent<EnemysPool>();
		// The three enemy sizes use ball radii 0.08, 0.12 and 0.17.
		ep.enemySPrefab = EnemyPrefab(pre, "EnemyS", 0.08f);
		ep.enemyMPrefab = EnemyPrefab(pre, "EnemyM", 0.12f);
		ep.enemyLPrefab = EnemyPrefab(pre, "EnemyL", 0.17f);

		var cp = Make("CoinsPool").AddComponent<CoinsPool>();
		// Coins have gravity and solid colliders and are tagged Gold; props below differ only in
		// radius and tag.
		GameObject MkCoin(string n, float r) { var c = Body(Make(n, pre), r, false, true, "Gold"); c.AddComponent<Coin>(); return c; }
		cp.coinSPrefab = MkCoin("CoinS", 0.025f);
		cp.coinMPrefab = MkCoin("CoinM", 0.035f);
		cp.coinLPrefab = MkCoin("CoinL", 0.045f);

		var pg = Make("ParticlePool");
		var pp = pg.AddComponent<ParticlePool>();
		pp.particleBoomObj = Fx(pre, "BoomFx");
		pp.particleHitObj = Fx(pre, "HitFx");
		pp.particleCoins = Fx(pre, "CoinsFx");
		pp.particleSmoke = Fx(pre, "SmokeFx");
		pp.particleFire = Fx(pre, "FireFx");
		pp.particleShield = Make("Shield", pg, false);
		pp.particleBoom = Make("BigBoom", pg, false);
		var boom = Make("Anim", pp.particleBoom);
		boom.AddComponent<BoomAnimEvent>();
		boom.AddComponent<Animator>().AddEvent(null, 0, 1f, "OnBoomOver");
		pp.particleIce = Make("Ice", pg, false);
		pp.particleDouble = Make("Double", pg, false);
		pp.particleMad = Make("Mad", pg, false);
		pp.particleObtain = Make("Obtain", pg, false);
		pp.particleObtain.AddComponent<ObtainAnimEvent>();
		pp.particleObtain.AddComponent<Animator>().AddEvent(null, 0, 1f, "AminFunc");

		var prop = Make("PropPool");
		var ppool = prop.AddComponent<PropPool>();
		prop.AddComponent<PropObject>();
		GameObject MkProp(string n) { var g = Body(Make(n, pre), 0.06f, false, true, "Prop"); g.AddComponent<Prop>(); return g; }
		ppool.propIcePrefab = MkProp("PropIce");
		ppool.propBombPrefab = MkProp("PropBomb");
		ppool.propMadPrefab = MkProp("PropMad");
		ppool.propLifePrefab = MkProp("PropLife");
		ppool.propDoublePrefab = MkProp("PropDouble");
		ppool.propShieldPrefab = MkProp("PropShield");
		ppool.propSpeedPrefab = MkProp("PropSpeed");

		var sat = Make("Satellite", pre);
		sat.tag = "Satellite";
		// The Satellite template is a trigger sphere of radius 0.12 with a Num TextMesh.
		sat.AddComponent<SphereCollider>().radius = 0.12f;
		sat.GetComponent<SphereCollider>().isTrigger = true;
		var sn = Make("Num", sat);
		sn.AddComponent<TextMesh>();
		sat.AddComponent<Satellite>().numObj = sn;
		var bossObj = Make("BossObject");
		// The seven inactive Boss children are trigger spheres of radius 0.25 and all share the
		// one Satellite template.
		bossObj.AddComponent<BossCtrl>().bossList = Many(7, i =>
		{
			var b = Make("Boss" + i, bossObj, false);
			b.tag = "Boss";
			var c = b.AddComponent<SphereCollider>();
			c.radius = 0.25f;
			c.isTrigger = true;
			b.AddComponent<Boss>().satellite = sat;
			return b;
		});

		Canvas(game);
		// This must follow Canvas, which is where drop is created.
		utils.commonDrop = drop;

		var iapObj = Make("IAP");
		var iap = iapObj.AddComponent<Sdkbox.IAP>();
		var m = iapObj.AddComponent<IAPManager>();
		// These price Texts are filled in by Canvas, so this step must also come after it.
		m.priceGift = prices[0];
		m.priceCar1 = prices[1];
		m.priceCar2 = prices[2];
		m.priceCar3 = prices[3];
		iap.onInitialized.AddListener(m.onInitialized);
		iap.onSuccess.AddListener(m.onSuccess);
		iap.onFailure.AddListener(m.onFailure);
		iap.onCanceled.AddListener(m.onCanceled);
		iap.onRestored.AddListener(m.onRestored);
		iap.onProductRequestSuccess.AddListener(m.onProductRequestSuccess);
		iap.onProductRequestFailure.AddListener(m.onProductRequestFailure);
		iap.onRestoreComplete.AddListener(m.onRestoreComplete);
	}
}
