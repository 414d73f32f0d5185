// Scene 1 (the game), its Canvas: the start screen (Canvas/StartObject), the game texts and every panel,
// each button wired to its panel's handler. Panels the code shows later start inactive.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScenes
{
	/// <summary>
	/// Kept static so Scene1 can hand the Drop panel to UtilsCtrl.commonDrop after Canvas returns.
	/// </summary>
	static GameObject drop;
	/// <summary>
	/// Slot 0 holds the NoAds gift price and slots 1 to 3 the car prices; Scene1 passes them to
	/// IAPManager in that order.
	/// </summary>
	static readonly Text[] prices = new Text[4];

	/// <summary>
	/// Reads cam, character and background, so Scene1 must set those before calling Canvas.
	/// </summary>
	static void Canvas(MyGame game)
	{
		Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>(); // the UI hit test under the finger
		var ui = Make("Canvas");
		var u = ui.AddComponent<UICtrl>();
		var rd = ui.AddComponent<RedDotTips>();
		game.pauseMask = Img(ui, "PauseMask");
		u.title = Img(ui, "Title");
		u.titleSprites = Sprites(2);
		u.addiction = Make("Addiction", ui, false);
		u.background = background;
		u.gameScore = Txt(ui, "Score", "0");
		u.gameBestScore = Txt(ui, "Best");
		u.gameCoins = Txt(ui, "Coins", "0");
		// Txt with false makes the text inactive until some handler shows it.
		u.endlessLiving = Txt(ui, "Living", "", false);
		var fps = Txt(ui, "FPS");
		// The FPSCounter sits on the FPS text's own object.
		fps.Go().AddComponent<FPSCounter>();
		var st = u.stageObj = Make("Stage", ui, false);
		u.stageNow = Txt(st, "Now");
		u.nextObj = Make("Next", st);
		u.stageNext = Txt(u.nextObj, "Text");
		u.bossLeft = Make("BossLeft", st, false);
		u.bossRight = Make("BossRight", st, false);
		u.stageBar = Img(st, "StageBar");
		u.lifeBar = Img(st, "LifeBar", false);
		u.progressText = Txt(st, "Progress");
		var el = u.endlessLifeObj = Make("EndlessLife", ui, false);
		u.endlessLifeBar = Img(el, "Bar");
		u.stageEndless = Txt(el, "Stage");
		u.levelUp = Txt(ui, "LevelUp", "", false);
		u.currentLevel = Txt(u.levelUp.Go(), "Current");
		u.nextLevel = Txt(u.levelUp.Go(), "Next");
		u.warning = Make("Warning", ui, false);
		u.warningText = Txt(u.warning, "Text");
		u.loading = Make("Loading", ui, false);
		u.loading.AddComponent<Loading>().loadText = Txt(u.loading, "Text");

		var mu = Make("MatchUI", ui, false);
		var mui = mu.AddComponent<MatchUI>();
		// Many passes each index in, so the children are named Rank0 to Rank3, each with a hidden
		// Me, a Name and a Score.
		mui.ranks = Many(4, i => { var r = Img(mu, "Rank" + i); Make("Me", r.Go(), false); Txt(r.Go(), "Name"); Txt(r.Go(), "Score"); return r; });
		mui.liveText = Txt(mu, "Live");
		mui.timeText = Txt(mu, "Time");

		var pg = Make("Pause", ui, false).Layer("UI");
		var pa = pg.AddComponent<Pause>();
		pa.bestText = Txt(pg, "BestTitle");
		pa.best = Txt(pg, "Best");
		pa.scoreText = Txt(pg, "ScoreTitle");
		pa.score = Txt(pg, "Score");
		pa.resumeText = BtnText(pg, "Resume", pa.OnBtnResume);
		pa.homeText = BtnText(pg, "Home", pa.OnBtnRestart);
		// PauseBtn is a child of the Canvas, not of Pause, so it stays clickable while the Pause
		// panel is inactive.
		Btn(ui, "PauseBtn", pa.OnBtnPause);

		var sg = Make("Settings", ui, false).Layer("UI");
		var se = sg.AddComponent<Settings>();
		se.titleText = Txt(sg, "Title");
		se.soundText = Txt(sg, "Sound");
		se.soundOnText = BtnText(sg, "SoundOn", se.BtnSound);
		// The field holds the button object, the Text's parent, so toggling it hides the whole
		// button. The Off buttons start inactive, so the On ones show first.
		se.soundOn = se.soundOnText.transform.parent.gameObject;
		se.soundOffText = BtnText(sg, "SoundOff", se.BtnSound, false);
		se.soundOff = se.soundOffText.transform.parent.gameObject;
		se.vibrateText = Txt(sg, "Vibrate");
		se.vibrateOnText = BtnText(sg, "VibrateOn", se.BtnVibrate);
		se.vibrateOn = se.vibrateOnText.transform.parent.gameObject;
		se.vibrateOffText = BtnText(sg, "VibrateOff", se.BtnVibrate, false);
		se.vibrateOff = se.vibrateOffText.transform.parent.gameObject;
		se.homeText = BtnText(sg, "Home", se.BtnHome, false);
		se.home = se.homeText.transform.parent.gameObject;
		Btn(sg, "Back", se.OnBtnBack);
		Btn(ui, "SettingsBtn", se.OnBtnSettings);

		var so = Make("StartObject", ui);
		so.AddComponent<StartAnimEvent>();
		// the start screen's out-clip ends by starting the round
		so.AddComponent<Animator>().AddEvent("AnimState", 2, 0.5f, "AnimFunc", 1);
		u.startShoot = Txt(so, "StartShoot");
		var sd = Txt(so, "SpaceDist");
		// SpaceDist is given the Text that sits on its own object.
		sd.Go().AddComponent<SpaceDist>().distText = sd;

		var mo = Make("Mode", so);
		var md = mo.AddComponent<Mode>();
		// The casts pass level as 0 and endless as 1.
		md.btnLevel = Btn(mo, "Level", () => md.OnBtnMode((int)GameMode.level));
		md.modeLevelText = Txt(md.btnLevel.Go(), "Text");
		md.btnEndless = Btn(mo, "Endless", () => md.OnBtnMode((int)GameMode.endless));
		md.modeEndlessText = Txt(md.btnEndless.Go(), "Text");
		md.btnNormal = new Sprite();
		md.btnSelectd = new Sprite();
		rd.endlessTips = Make("Tips", md.btnEndless.Go(), false);

		var on = Make("Online", so);
		var ol = on.AddComponent<Offline>();
		// The offline field points at the Online object itself.
		ol.offline = on;
		ol.offlineTime = Txt(on, "Time");
		ol.offlineCoins = Txt(on, "Coins");
		Btn(on, "Get", ol.OnBtnGet);
		rd.onlineTips = Make("Tips", on, false);

		var uo = Make("UpgradeObject", so);
		var ua = uo.AddComponent<UpgradeAnimEvent>();
		string[] kinds = { "FireSpeed", "FirePower", "Coins", "Offline" };
		ua.levelTexts = new Text[4];
		ua.costTexts = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			// k copies i for each pass. The for variable is shared by all lambdas, so without k
			// every button would call Upgrade(4) once the loop ends.
			int k = i;
			var b = Btn(uo, kinds[i], () => ua.Upgrade(k)).Go();
			ua.levelTexts[i] = Txt(b, "Level");
			ua.costTexts[i] = Txt(b, "Cost");
		}

		var bo = Make("BuffObject", so);
		var bf = bo.AddComponent<BuffObject>();
		bf.buff_ice = Buff(bo, "Ice");
		bf.buff_mad = Buff(bo, "Mad");
		bf.buff_double = Buff(bo, "Double");
		bf.buff_playerProtect = Buff(bo, "PlayerProtect");
		bf.buff_speed = Buff(bo, "Speed");
		bf.buff_carmad = Buff(bo, "CarMad");
		bf.buff_carlight = Buff(bo, "CarLight");
		bf.buff_cargravity = Buff(bo, "CarGravity");
		// The Boss child groups the boss-only buffs and is also stored as buff_obj.
		var bb = bf.buff_obj = Make("Boss", bo);
		bf.buff_protect = Buff(bb, "Protect");
		bf.buff_move = Buff(bb, "Move");
		bf.buff_gravity = Buff(bb, "Gravity");
		bf.buff_separate = Buff(bb, "Separate");
		bf.buff_big = Buff(bb, "Big");
		bf.buff_limit = Buff(bb, "Limit");
		bf.buff_slow = Buff(bb, "Slow");
		// This makes three inactive Skill0 to Skill2 objects, each with a Progress image.
		bo.AddComponent<CarSkillObject>().skills = Many(3, i =>
		{
			var s = Make("Skill" + i, bo, false);
			s.AddComponent<CarSkill>().progress = Img(s, "Progress");
			return s;
		});

		// OverPanel lives under StartObject and starts inactive; its Revive and Over parts also
		// start inactive.
		var op = Make("OverPanel", so, false).Layer("UI");
		var ov = op.AddComponent<OverPanel>();
		var rv = ov.pauseObj = Make("Revive", op, false);
		var re = rv.AddComponent<Revive>();
		re.reviveText = Txt(rv, "Title");
		re.reviveTime = Txt(rv, "Time");
		re.progress = Img(rv, "Progress");
		re.reviveCoinsText = Txt(rv, "Coins");
		Btn(rv, "Revive", re.Reveie);
		re.noThanks = BtnText(rv, "NoThanks", re.NoThanks);
		// btnSkip is the NoThanks button object, the parent of its Text.
		re.btnSkip = re.noThanks.transform.parent.gameObject;
		var og = ov.overObj = Make("Over", op, false);
		var ovr = og.AddComponent<Over>();
		ovr.scoreText = Txt(og, "ScoreTitle");
		ovr.score = Txt(og, "Score");
		ovr.best = Txt(og, "Best");
		ovr.gameCoins = Txt(og, "Coins");
		ovr.doubleText = BtnText(og, "DoubleCoins", ovr.DoubleCoins);
		ovr.doubleCoins = ovr.doubleText.transform.parent.gameObject;
		ovr.highestText = BtnText(og, "DoubleScore", ovr.DoubleScore);
		ovr.doubleScores = ovr.highestText.transform.parent.gameObject;
		ovr.restartText = BtnText(og, "Restart", ovr.Restart);

		// Chest is a child of StartObject but is stored on OverPanel as chestObj.
		var ch = ov.chestObj = Make("Chest", so, false).Layer("UI");
		var che = ch.AddComponent<Chest>();
		che.chestProp = Make("Box", ch);
		che.chestProp.AddComponent<ChestOpen>().parentNode = ch;
		// the chest's opening clip ends by asking for the reward
		che.chestProp.AddComponent<Animator>().AddEvent("AnimState", 1, 1f, "GetReward");
		che.openText = BtnText(ch, "Open", che.BtnOpen);
		che.btnOpen = che.openText.transform.parent.gameObject;
		che.btnSkip = Btn(ch, "Skip", che.BtnSkip).Go();

		var la = Make("LocalAds", so);
		var lad = la.AddComponent<LocalAds>();
		// Many(1, ...) makes a single ad button, Ad0.
		lad.adList = Many(1, i => Btn(la, "Ad" + i, lad.OpenAds).Go());
		Btn(la, "Close", lad.CloseAds);

		var dg = Make("Daily", ui, false).Layer("Daily");
		var da = dg.AddComponent<DailyReward>();
		da.dailyText = Txt(dg, "Title");
		da.dailyDays = Txt(dg, "Days");
		da.loginsDays = Txt(dg, "Logins");
		da.sign = Btn(dg, "Sign", da.OnBtnDailyReward).Go();
		// Each of the ten Day entries gets an Icon, hidden Got and Today markers, and a Label.
		da.dailyRewards = Many(10, i => { var d = Make("Day" + i, dg); Img(d, "Icon"); Make("Got", d, false); Make("Today", d, false); Txt(d, "Label"); return d; });
		da.spriteRewards = Sprites(9);
		Btn(dg, "Close", da.OnBtnClose);

		var ofg = u.offline = Make("Offline", ui, false).Layer("UI");
		var orw = ofg.AddComponent<OfflineReward>();
		orw.offlineText = Txt(ofg, "Title");
		orw.offlineCoin = Txt(ofg, "Coins");
		orw.offlineTimeText = Txt(ofg, "Time");
		orw.collectText = BtnText(ofg, "Collect", () => orw.BtnGetOfflineCoins(false));
		orw.doubleText = BtnText(ofg, "Double", () => orw.BtnGetOfflineCoins(true));
		// OfflineReward is given the Daily panel and the Online object.
		orw.daily = dg;
		orw.onlineReward = on;

		var sk = u.skinObj = Make("Skins", ui, false).Layer("Skin");
		var sa = sk.AddComponent<SkinAnimEvent>();
		sa.skinTitle = Txt(sk, "Title");
		sa.unlockDesc = Txt(sk, "Desc");
		sa.background = background;
		sa.selected = Make("Selected", sk).transform;
		// These are Scene1's eleven Front children of background; with fewer, GetChild would throw
		// here.
		sa.frontObjs = Many(11, i => background.transform.GetChild(i).gameObject);
		// Many passes i as an argument, so each lambda keeps its own index without a copy, unlike
		// the upgrade loop above.
		sa.skins = Many(10, i => { var b = Btn(sk, "Skin" + i, () => sa.OnBtnSkin(i)).Go(); Img(b, "Lock"); Txt(b, "Progress"); return b; });
		sa.sprite = Sprites(11);
		Btn(sk, "Back", sa.BtnBack);

		var cg = Make("Cars", ui, false).Layer("Car");
		var cl = cg.AddComponent<CarList>();
		cl.mainCamera = cam;
		cl.character = character;
		cl.carText = Txt(cg, "CarTitle");
		cl.weaponText = Txt(cg, "WeaponTitle");
		cl.unlockDesc = Txt(cg, "Desc");
		cl.shapeText = Txt(cg, "Shape");
		cl.shapeAttrText = Txt(cg, "ShapeValue");
		cl.goldText = Txt(cg, "Gold");
		cl.goldAttrText = Txt(cg, "GoldValue");
		cl.cars = Many(10, i => { var b = Btn(cg, "Car" + i, () => cl.OnBtnCar(i)).Go(); Txt(Img(b, "Lock").Go(), "Text"); Make("Selected", b, false); return b; });
		// The Free markers go only on cars 7, 8 and 9.
		cl.carTryout = Many(3, i => Make("Free", cl.cars[7 + i], false));
		cl.weapons = Many(4, i => { var b = Btn(cg, "Weapon" + i, () => cl.OnBtnWeapon(i)).Go(); Img(b, "Lock"); Make("Selected", b, false); return b; });
		// Each weapon gets a hidden Max marker, and each marker gets a Text.
		cl.weaponTryout = Many(4, i => Make("Max", cl.weapons[i], false));
		cl.weaponTryoutText = Many(4, i => Txt(cl.weaponTryout[i], "Text"));
		cl.tryoutText = BtnText(cg, "TryoutCar", cl.OnBtnTryoutCar, false);
		cl.tryoutObj = cl.tryoutText.transform.parent.gameObject;
		cl.tryoutWeaponText = BtnText(cg, "TryoutWeapon", cl.OnBtnTryoutWeapon, false);
		cl.tryoutWeaponObj = cl.tryoutWeaponText.transform.parent.gameObject;
		// The Buy buttons start inactive and pass the product names Car1 to Car3.
		cl.buy1 = Btn(cg, "Buy1", () => cl.Buy("Car1"), false).Go();
		cl.price1 = prices[1] = Txt(cl.buy1, "Price");
		cl.buy2 = Btn(cg, "Buy2", () => cl.Buy("Car2"), false).Go();
		cl.price2 = prices[2] = Txt(cl.buy2, "Price");
		cl.buy3 = Btn(cg, "Buy3", () => cl.Buy("Car3"), false).Go();
		cl.price3 = prices[3] = Txt(cl.buy3, "Price");
		Btn(cg, "Back", cl.BtnBack);

		var tg = Make("Turntable", ui, false).Layer("UI");
		var tu = tg.AddComponent<Turn>();
		tu.btnGet = Btn(tg, "Get", tu.BtnGet);
		tu.getText = Txt(tu.btnGet.Go(), "Text");
		// Free shares the BtnGet handler with Get.
		tu.btnFree = Btn(tg, "Free", tu.BtnGet, false);
		tu.freeText = Txt(tu.btnFree.Go(), "Text");
		var items = Make("Items", tg);
		tu.items = items.transform;
		// Turn gets only the Items transform; its ten Item children each have an Icon and a Count.
		for (int i = 0; i < 10; i++) { var it = Make("Item" + i, items); Img(it, "Icon"); Txt(it, "Count"); }
		Btn(tg, "Back", tu.BntBack);

		var ng = Make("NoAds", ui, false).Layer("UI");
		var na = ng.AddComponent<NoAds>();
		na.title = Txt(ng, "Title");
		na.buyObj = Btn(ng, "Buy", () => na.Buy("gift_package")).Go();
		na.price = prices[0] = Txt(na.buyObj, "Price");
		na.restoreText = BtnText(ng, "Restore", na.Restore);
		na.restoredObj = na.restoreText.transform.parent.gameObject;
		Btn(ng, "Close", na.Close);

		var fg = Make("Feedback", ui, false).Layer("Feedback");
		var fb = fg.AddComponent<Feedback>();
		fb.feedbackText = Txt(fg, "Title");
		fb.feedbackMsg = Txt(fg, "Msg");
		Btn(fg, "Go", fb.BtnGotoFb);
		Btn(fg, "Close", fb.Close);

		var mg = Make("Match", ui, false).Layer("UI");
		var io = mg.AddComponent<IOGame>();
		io.matchUI = mu;
		io.AlreadyTimeText = Txt(mg, "Time");
		io.matchedText = Txt(mg, "Matched");
		io.readyCountDown = Txt(mg, "Ready", "", false);
		// btnCancel holds the Cancel button object, not its Text.
		io.btnCancel = BtnText(mg, "Cancel", io.OnBtnCancel).transform.parent.gameObject;
		// This makes six inactive Player slots, each with a Name text.
		io.players = Many(6, i => { var p = Make("Player" + i, mg, false); Txt(p, "Name"); return p; });

		var wg = u.weaponCleared = Make("WeaponCleared", ui, false).Layer("UI");
		var wc = wg.AddComponent<WeaponCleared>();
		wc.weaponName = Txt(wg, "Name");
		wc.weaponIcon = Img(wg, "Icon");
		wc.weaponSprites = Sprites(4);
		Btn(wg, "assembly", wc.OnAssembly);
		Btn(wg, "cancel", wc.OnCancel);

		drop = Make("Drop", ui, false).Layer("Drop");
		var cd = drop.AddComponent<CommonDrop>();
		cd.dropText = Txt(drop, "Title");
		cd.dropImage = Img(drop, "Icon");
		cd.dropCount = Txt(drop, "Count");
		cd.doubleText = BtnText(drop, "Double", cd.BtnDoubleCoins);
		cd.doubleObj = cd.doubleText.transform.parent.gameObject;
		cd.collectText = BtnText(drop, "Collect", cd.CloseDrop);
		var up = cd.upgradeProp = Make("Upgrade", drop, false);
		cd.lvDescText = Txt(up, "LvDesc");
		cd.currLvText = Txt(up, "Lv");
		cd.descText = Txt(up, "Desc");
		cd.currValueText = Txt(up, "Value");
		cd.addValueText = Txt(up, "Add");
		// The blank sprites are ten for scenes, ten for cars and four for upgrade levels.
		cd.scenes = Sprites(10);
		cd.cars = Sprites(10);
		cd.gold = new Sprite();
		cd.upgradeLvs = Sprites(4);

		var ms = Make("Msg", ui);
		ms.AddComponent<Msg>().msgText = Txt(ms, "Text");
		// the message clip ends by hiding it
		ms.AddComponent<Animator>().AddEvent("AnimTrigger", 0, 1.5f, "HideMsg");

		// start screen buttons that open the panels
		rd.dailyTips = Make("Tips", Btn(so, "DailyBtn", da.OnBtnDailys).Go(), false);
		// The Tips and Free markers are hidden children of the start buttons, held by RedDotTips.
		u.btnSkin = Btn(so, "SkinBtn", sa.BtnSkins);
		rd.skinTips = Make("Tips", u.btnSkin.Go(), false);
		var carBtn = Btn(so, "CarBtn", cl.BtnCars).Go();
		rd.carTips = Make("Tips", carBtn, false);
		rd.weaponTips = Make("Free", carBtn, false);
		rd.freeText = Txt(rd.weaponTips, "Text");
		Btn(so, "TurnBtn", tu.BtnOpen);
		rd.adsTips = Make("Tips", Btn(so, "NoAdsBtn", na.OnBtnNoAds).Go(), false);
		RankList rl = null;
		// rl is declared first so the lambda can use it. The lambda runs only on a click, after
		// the assignment, so rl is set by then.
		rl = Btn(so, "RankBtn", () => rl.onBntRank()).Go().AddComponent<RankList>();
		Btn(so, "FeedbackBtn", fb.OnBtnFeedback);
		// MatchBtn has no handler of its own; it only activates the Match panel.
		Btn(so, "MatchBtn", () => mg.SetActive(true));

		// the out-clip (AnimState 2) takes the start screen away; the buffs, the panels and the online coins stay
		var outClip = so.GetComponent<Animator>();
		// Runs after every child of StartObject exists. Each one except the four named, such as
		// Mode, UpgradeObject, LocalAds and the start buttons, goes to AddSwitch on AnimState 2.
		// The test compares names, so renaming a child changes which ones are switched.
		for (int i = 0; i < so.transform.childCount; i++)
		{
			var c = so.transform.GetChild(i).gameObject;
			if (c.name != "BuffObject" && c.name != "OverPanel" && c.name != "Chest" && c.name != "Online") outClip.AddSwitch("AnimState", 2, c);
		}
	}
}
