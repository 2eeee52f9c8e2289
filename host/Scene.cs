// The start: builds the scene the original project held (managers, GUI menus, player rig, 3D world) from the
// classes in src/ and the data in data/, and registers the prefabs that Resources.Load asks for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a whole playable scene in code from JSON data files. Build must run first: it sets the
/// static fields every helper reads and resets them, so Build can be called again for a fresh
/// scene. Every built object hangs under one inactive root, so no component wakes before all of its
/// references are set.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Given to every GUI object; menus and the tutorial turn it into the ray mask 1 &lt;&lt; 8 =
	/// 256.
	/// </summary>
	public const int GUI_LAYER = 8;
	/// <summary>
	/// Set on each enemy body and its head collider.
	/// </summary>
	public const int ENEMY_LAYER = 9;
	// Where the 2D GUI sits, far from the 3D world.
	public static readonly Vector3 GUIOrigin = new Vector3(10000f, 0f, 0f);
	/// <summary>
	/// Assigned in Build before any menu is built, because BuildMenu hands it to each menu.
	/// </summary>
	public static Camera GUICamera;
	/// <summary>
	/// Base folder for Read; Build sets it before the first Data call.
	/// </summary>
	static string sDataDir;
	/// <summary>
	/// One atlas is shared by every sprite made here, whether a button, a part or a help page.
	/// </summary>
	static exAtlas sAtlas;
	/// <summary>
	/// Running index into the NextSlot grid; Build resets it, so every build lays out its buttons
	/// in the same spots.
	/// </summary>
	static int sSlot;
	/// <summary>
	/// Counts the overlay menus built so far; each one takes a z nearer the camera than the one
	/// before.
	/// </summary>
	static int sOverlays;
	/// <summary>
	/// One component per type; Part hands out the registered one instead of making a new one, so a
	/// field of a manager or menu type links to the single real instance. A later registration of
	/// the same type replaces the earlier one.
	/// </summary>
	static Dictionary<Type, Component> sShared;

	// Menus of GUIManager.MenuList, each with the buttons its OnButtonPressed switch names (fields add the rest).
	static readonly Dictionary<Type, string[]> MenuButtons = new Dictionary<Type, string[]> {
		{ typeof(Menu_Title), new[] { "ButtonStart" } },
		{ typeof(Menu_Common), new[] { "ButtonStageSelect", "ButtonRanking", "ButtonShop", "ButtonOther" } },
		{ typeof(Menu_StageSelect), new[] { "ButtonPrev", "ButtonNext" } },
		{ typeof(Menu_StageConfirm), new[] { "ButtonBoost" } },
		{ typeof(Menu_UseBoostConfirm), new[] { "ButtonYES", "ButtonNO" } },
		{ typeof(Menu_OnNoBoost), new[] { "ButtonYES", "ButtonNO" } },
		{ typeof(Menu_LowGuts), new[] { "ButtonRetire", "ButtonGetGuts" } },
		{ typeof(Menu_GameFace), new[] { "ButtonPause", "ButtonRecovery", "ButtonReload" } },
		{ typeof(Menu_GameOver), new[] { "ButtonRetire", "ButtonHeal" } },
		{ typeof(Menu_Result), new string[0] },
		{ typeof(Menu_ResultAchieve), new[] { "ButtonNext" } },
		{ typeof(Menu_Ranking), new[] { "ButtonDaily", "ButtonWeekly", "ButtonSendScore", "ButtonBack" } },
		{ typeof(Menu_Shop), new[] { "ButtonBack", "ButtonGuts1", "ButtonGuts2", "ButtonGuts3", "ButtonGuts4", "ButtonBomb1", "ButtonBomb2",
			"ButtonBomb3", "ButtonBomb4", "ButtonAtk1", "ButtonAtk2", "ButtonAtk3", "ButtonAtk4", "ButtonAdsRemover" } },
		{ typeof(Menu_Other), new[] { "ButtonBack", "ButtonFriend", "ButtonOption", "ButtonHelp", "ButtonMoreGames" } },
		{ typeof(Menu_Friend), new[] { "ButtonBack", "ButtonCreateCode", "ButtonInputCode" } },
		{ typeof(Menu_Option), new[] { "ButtonBack", "ButtonBGM", "ButtonSE", "ButtonVIBE", "ButtonHand", "ButtonEffect", "ButtonSensiUp", "ButtonSensiDown" } },
		{ typeof(Menu_Help), new[] { "ButtonBack", "ButtonPageDec", "ButtonPageInc" } },
		{ typeof(Menu_Opening), new string[0] },
		{ typeof(Menu_Template), new string[0] },
		{ typeof(Popup_GamePause), new[] { "ButtonBack", "ButtonRetire" } },
		{ typeof(Popup_LifeRecovery), new[] { "ButtonBack", "ButtonHalf", "ButtonFull" } },
		{ typeof(Popup_GrayOut), new string[0] },
		{ typeof(Popup_LoginBonus), new string[0] },
		{ typeof(Popup_LoginBonusConfirm), new[] { "ButtonOK" } },
		{ typeof(Popup_Ending), new[] { "ButtonOK" } },
		{ typeof(Popup_WarningLogo), new string[0] },
		{ typeof(Common_Dialog), new string[0] },
	};

	/// <summary>
	/// Clip names added to every enemy's Animation; "Fight" gets 2 as its second argument, all
	/// others 1.
	/// </summary>
	static readonly string[] Clips = { "Idle", "Walk", "Fight", "FightWait", "Alert", "Damage", "Death" };

	/// <summary>
	/// Resets the engine and builds a fresh scene; runs the first frames so the title is open.
	/// </summary>
	public static void Build(string dataDir, string prefsPath, string rankingUrl)
	{
		// Everything static is reset first so a second Build does not see the objects, paths or
		// flags of the first.
		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		iTweenPath.paths.Clear();
		Tutorial.IsRunning = false;
		sDataDir = dataDir;
		// Slot and overlay counters restart, so z offsets and grid positions do not drift between
		// builds.
		sSlot = sOverlays = 0;
		// A new map, so Part never returns a component of a scene already thrown away.
		sShared = new Dictionary<Type, Component>();
		sAtlas = ScriptableObject.CreateInstance<exAtlas>();
		sAtlas.names.AddRange(new[] { "levelbutton1", "levelbutton2", "weaponpane1", "weaponpane2" });

		// A root made by Node starts inactive; the whole tree stays asleep until SetActive further
		// down.
		GameObject root = Node("Scene", null, Vector3.zero);
		Transform managers = Node("Managers", root.transform, Vector3.zero).transform;

		// Master data
		var stageList = Data<StageList>(managers, "StageList");
		var stagePropertyList = Data<StagePropertyList>(managers, "StagePropertyList");
		var enemyAIList = Data<EnemyAIList>(managers, "EnemyAIList");
		var achieveList = Data<AchievementList>(managers, "AchievementList");
		var levelList = Data<LevelList>(managers, "LevelList");
		// Not read from JSON; it starts with an empty stage path list.
		var tweenPathList = Add<TweenPathList>(managers, "TweenPathList");
		tweenPathList.stagePathList = new List<SequenceTweenPathList>();
		var weaponList = Data<WeaponList>(managers, "WeaponList");
		var playerData = Data<PlayerData>(managers, "PlayerData");
		var enemyList = Data<EnemyList>(managers, "EnemyList");
		var scennarioList = Data<ScennarioList>(managers, "ScennarioList");
		var master = Add<MasterAccessor>(managers, "MasterAccessor");
		master.stageList = stageList; master.stagePropertyList = stagePropertyList; master.enemyAIList = enemyAIList;
		master.achieveList = achieveList; master.levelList = levelList; master.tweenPathList = tweenPathList;
		master.weaponList = weaponList; master.playerData = playerData; master.enemyList = enemyList;
		var strings = Add<GameString>(managers, "GameString");
		// Loaded after the other data because GameString uses a different JSON layout, read by
		// ReadStrings.
		strings.Strings = ReadStrings();

		// Saves and controllers
		Add<PrefsAccessor>(managers, "PrefsAccessor");
		// Its playerSave and stageSave must be set before activation; the other saves are reached
		// only through sShared.
		var saves = Add<SaveAccessor>(managers, "SaveAccessor");
		saves.playerSave = Add<PlayerSave>(managers, "PlayerSave");
		saves.stageSave = Add<StageSave>(managers, "StageSave");
		Add<TotalScoreSave>(managers, "TotalScoreSave");
		Add<AchievementSave>(managers, "AchievementSave");
		// Its serialized values come from ItemController.json, like the master data.
		Data<ItemController>(managers, "ItemController");
		Add<ItemSave>(managers, "ItemSave");
		Add<AchievementController>(managers, "AchievementController").MasterDatas = achieveList;
		Add<ScoreController>(managers, "ScoreController").StageScore = new ScoreData();
		Add<ScennarioController>(managers, "ScennarioController").ScennarioDatas = scennarioList;
		var ranking = Add<RankingController>(managers, "RankingController");
		// Both URLs get the same value, so the endpoint is the same whichever one the controller
		// uses.
		ranking.DevelopmentApiUrl = ranking.ProductionApiUrl = rankingUrl;
		Add<RewardController>(managers, "RewardController");
		Add<IntervalHealer>(managers, "IntervalHealer");
		BuildSound(managers);

		// 3D world: trash bins, the game contents (stage, enemies, player rig)
		var trash = Add<TrashManager>(root.transform, "TrashManager");
		// A null menu means GameObject fields named Button* become plain nodes, not clickable
		// buttons.
		Fill(trash, null, 0);
		GameObject contents = Node("GameContents", root.transform, Vector3.zero);
		var stage = Add<StageController>(contents.transform, "StageController");
		stage.StageDatas = stageList;
		var generator = Add<EnemyGenerator>(contents.transform, "EnemyGenerator");
		// Empty lists and its own transform as the birth point, so nothing in the generator starts
		// as null.
		generator.Enemies = new List<EnemyController>();
		generator.outOfViewEnemies = new List<GameObject>();
		generator.BornPoint = generator.transform;
		generator.aiTableData = ReadAITable();
		// Built before the GUI, so PlayerController is already in sShared when menu fields of that
		// type are filled.
		PlayerController player = BuildPlayer(contents.transform);
		stage.Player = player.transform;
		// The listener follows the FPS camera, so sound is heard from the player's eye.
		Add<AudioListenerController>(managers, "AudioListener").FlowGameObject = player.FPSCamera.gameObject;

		// 2D GUI
		GameObject camera = Node("GUICamera", root.transform, GUIOrigin + Vector3.back * 1000f);
		GUICamera = camera.AddComponent<Camera>();
		GUICamera.orthographic = true;
		// Half the screen height makes one unit one pixel: a 640-pixel screen gets size 320, which
		// shows y from -320 to 320.
		GUICamera.orthographicSize = Screen.height / 2f;
		GUICamera.nearClipPlane = 1f;
		GUICamera.farClipPlane = 5000f;
		GameObject gui = Node("GUIManager", root.transform, GUIOrigin);
		// Children created through Node inherit this layer, so every menu and part below lands on
		// the GUI layer.
		gui.layer = GUI_LAYER;
		var manager = gui.AddComponent<GUIManager>();
		manager.GUICamera = GUICamera;
		manager.TutorialParent = Node("TutorialParent", gui.transform, Vector3.zero).transform;
		var logo = Add<LogoController>(gui.transform, "LogoController");
		Fill(logo, null, 0);
		var door = Add<Door>(gui.transform, "Door");
		Fill(door, null, 0);
		// One child per MenuButtons key, named after its type and carrying a component of that
		// type.
		var menus = MenuButtons.Keys.Select(t => (EX2D_GUIController)Node(t.Name, gui.transform, Vector3.zero).AddComponent(t)).ToList();
		// Every menu is registered before any is built, so a field in one menu that points at
		// another menu gets the real one instead of a new copy.
		foreach (EX2D_GUIController menu in menus) sShared[menu.GetType()] = menu;
		manager.MenuList = menus.Select(m => m.gameObject).ToArray();
		// Built only after MenuList is complete and every menu is registered.
		foreach (EX2D_GUIController menu in menus) BuildMenu(menu);

		var game = Add<GameManager>(root.transform, "GameManager");
		game.GameContents = contents;
		game.Stage = stage;
		game.Player = player;
		game.Enemy = generator;

		// Stage, enemy, GUI and tutorial prefabs are registered last; the bomb, projectiles and
		// LoginController were registered while their owners were built.
		RegisterAssets();
		// All Awake and OnEnable calls happen here, with every field already set.
		root.SetActive(true);
		Engine.Frame();
		Engine.Frame();
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>
	/// A new object under parent (a root starts inactive, so Awake waits for SetActive); GUI children take the GUI layer.
	/// </summary>
	static GameObject Node(string name, Transform parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		// A parentless object starts inactive, so its components do not wake while it is still
		// being put together.
		if (parent == null) go.SetActive(false);
		else
		{
			go.transform.parent = parent;
			// The child copies its parent's layer, which is how GUI descendants get layer 8
			// without setting it.
			go.layer = parent.gameObject.layer;
		}
		// Set after parenting, so the position is relative to the parent.
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Add<T>(Transform parent, string name) where T : Component
	{
		T c = Node(name, parent, Vector3.zero).AddComponent<T>();
		// Every component made through Add also becomes the shared instance of its type.
		sShared[typeof(T)] = c;
		return c;
	}

	static string Read(string name)
	{
		// For example, "StageList" reads StageList.json in the data folder; a missing file throws
		// there.
		return File.ReadAllText(Path.Combine(sDataDir, name + ".json"));
	}

	/// <summary>
	/// A data component filled from data/&lt;name&gt;.json the way the scene's serialized values were.
	/// </summary>
	static T Data<T>(Transform parent, string name) where T : Component
	{
		T c = Add<T>(parent, name);
		// Only fields present in the JSON are overwritten; the rest keep their defaults.
		JsonUtility.FromJsonOverwrite(Read(name), c);
		return c;
	}

	static GameString.LocalStrings[] ReadStrings()
	{
		// The file is a flat JSON object of id to text.
		var map = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(Read("GameString"));
		// The single text fills all four string slots: {"A":"x"} gives ID "A" with Strings
		// ["x","x","x","x"].
		return map.Select(p => new GameString.LocalStrings { ID = p.Key, Strings = new[] { p.Value, p.Value, p.Value, p.Value } }).ToArray();
	}

	static AITableData ReadAITable()
	{
		// A new ScriptableObject has already run OnEnable while its arrays were still empty.
		var table = ScriptableObject.CreateInstance<AITableData>();
		JsonUtility.FromJsonOverwrite(Read("AITableData"), table);
		// The asset's OnEnable fills the lookup tables from the arrays once they are loaded.
		typeof(AITableData).GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, null);
		return table;
	}

	/// <summary>
	/// Next free spot on the GUI plane for a button: a grid that keeps clear of the spots the menus move parts to.
	/// </summary>
	static Vector3 NextSlot()
	{
		while (true)
		{
			int k = sSlot++;
			// Slots form 31 columns 30 apart (x from -450 to 450) and 14 rows 30 apart (y from 290
			// down to -100); after 434 slots the positions repeat.
			var p = new Vector3(-450f + (k % 31) * 30f, 290f - (k / 31 % 14) * 30f, 0f);
			// The band with |x| from 120 to 210 and y of 100 or more is skipped: k 19 gives x 120,
			// y 290 and is skipped, and so are k 20 to 22; k 23 gives x 240 and is returned.
			if (!(Mathf.Abs(p.x) >= 120f && Mathf.Abs(p.x) <= 210f && p.y >= 100f)) return p;
		}
	}

	static BoxCollider Box(GameObject go, Vector3 size)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	/// <summary>
	/// A button: a collider on the GUI layer and an EX2D_Button reporting to the menu (null: set later by its owner).
	/// </summary>
	static EX2D_Button Button(string name, GameObject menu, Transform parent, Vector3 pos, int id = 0)
	{
		GameObject go = Node(name, parent, pos);
		// Forced because a button with no GUI parent, such as the stage tab's OK button, would
		// otherwise keep the default layer.
		go.layer = GUI_LAYER;
		// A 16 by 16 collider is what the GUI ray hits.
		Box(go, new Vector3(16f, 16f, 1f));
		go.AddComponent<exSprite>().atlas = sAtlas;
		var button = go.AddComponent<EX2D_Button>();
		// Menu may be null; such a button has no callback until its owner sets one.
		button.CallBackClass = menu;
		button.AliasName = string.Empty;
		button.id = id;
		return button;
	}

	static EX2D_Button Button(string name, GameObject menu, Transform parent, int id = 0)
	{
		// Takes the next free grid spot, so buttons never stack on one another.
		return Button(name, menu, parent, NextSlot(), id);
	}

	/// <summary>
	/// Gives the unset object fields of a component (public or [SerializeField]: GameObject, Transform and the game's
	/// own components) child objects, as a scene would; fields of the parts are filled one level further.
	/// </summary>
	static void Fill(Component owner, GameObject menu, int depth)
	{
		// Private fields count only with [SerializeField], just as a serialized scene would have
		// them.
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// References to other objects (callback targets) are no parts.
			if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.Name.Contains("CallBack") || f.Name.Contains("Target")) continue;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Engine components such as Camera are skipped; only GameObject, Transform and
			// components from the game's own assembly are made.
			if (t != typeof(GameObject) && t != typeof(Transform) && !(typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(EX2D_Button).Assembly))
				continue;
			if (f.FieldType.IsArray)
			{
				var array = (Array)f.GetValue(owner);
				// Only null slots of an existing array are filled, named by field and index
				// (Icons0, Icons1 and so on); a null array stays null, because its length is
				// unknown.
				for (int i = 0; array != null && i < array.Length; i++)
					if (array.GetValue(i) == null) array.SetValue(Part(f.Name + i, t, owner, menu, depth), i);
			}
			else if (f.GetValue(owner) == null)
				f.SetValue(owner, Part(f.Name, t, owner, menu, depth));
		}
	}

	static object Part(string name, Type t, Component owner, GameObject menu, int depth)
	{
		Component shared;
		// A registered type returns the one shared instance; GameObject and Transform are never
		// registered, so they always get new nodes.
		if (sShared.TryGetValue(t, out shared)) return shared;
		// With no menu, a GameObject field named Button* falls through and becomes a plain node.
		if (t == typeof(EX2D_Button) || (t == typeof(GameObject) && name.StartsWith("Button") && menu != null))
		{
			EX2D_Button b = Button(name, menu, owner.transform);
			return t == typeof(GameObject) ? (object)b.gameObject : b;
		}
		GameObject go = Node(name, owner.transform, Vector3.zero);
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		Component c = go.AddComponent(t);
		if (c is exSprite) ((exSprite)c).atlas = sAtlas;
		else if (!(c is exSpriteBase))
		{
			go.AddComponent<exSprite>().atlas = sAtlas;
			// Fill at depth 0 gives parts filled at depth 1 and parts of parts filled at depth 2;
			// parts made at depth 2 are not filled, so the nesting stops three levels below the
			// owner.
			if (depth < 2) Fill(c, menu, depth + 1);
		}
		return c;
	}

	// ---------------------------------------------------------------- GUI

	static void BuildMenu(EX2D_GUIController menu)
	{
		GameObject go = menu.gameObject;
		menu.GUICamera = GUICamera;
		menu.GUILayerMask = 1 << GUI_LAYER;
		menu.BackKeyEnabled = true;
		// The type decides how the menu opens; a name beginning with "Popup" works here because
		// Node named each menu after its class.
		menu.type = menu is Menu_Common ? EX2D_GUIController.Type.Common
			: go.name.StartsWith("Popup") || menu is EX2D_Dialog ? EX2D_GUIController.Type.Popup : EX2D_GUIController.Type.Menu;
		// These named buttons are made before Fill, so they take the first grid slots and Find can
		// reach them by name.
		foreach (string name in MenuButtons[menu.GetType()]) Button(name, go, go.transform);

		var face = menu as Menu_GameFace;
		if (face != null)
		{
			// The touch area tagged "Trigger" is separate from the trigger sprite, which the tutorial hides and a drag moves.
			GameObject area = Node("TriggerArea", go.transform, new Vector3(0f, -200f, 0f));
			// Kept apart from the trigger sprite, so hiding or moving that sprite never changes
			// where a touch lands.
			area.tag = "Trigger";
			Box(area, new Vector3(120f, 120f, 1f));
			face.Trigger = Node("Trigger", go.transform, new Vector3(0f, -200f, 0f)).AddComponent<exSprite>();
			face.Trigger.atlas = sAtlas;
			face.Selector = Node("Selector", go.transform, Vector3.zero).AddComponent<WeaponSelector>();
			for (int i = 0; i < 3; i++)
				Button("ButtonWeapon" + i, go, face.Selector.transform, new Vector3(0f, -40f * i, 0f), i).AliasName = "WP" + i;
			// At (165, 230), inside the band NextSlot keeps free, so no grid button lies on it.
			face.BombButton = Button("ButtonWeapon6", go, go.transform, new Vector3(165f, 230f, 0f), 6).gameObject;
			// Depends on ButtonPause being made from the MenuButtons list above; without it, Find
			// returns null and this throws.
			face.Pause = go.transform.Find("ButtonPause").GetComponent<EX2D_Button>();
		}
		var select = menu as Menu_StageSelect;
		if (select != null)
		{
			// Five tab slots in a row; swipes start on the detector behind them.
			select.ContentLocator = Enumerable.Range(0, 5).Select(i => Node("Locator" + i, go.transform, new Vector3(-400f + 200f * i, -250f, 0f))).ToArray();
			select.DifButtons = Node("DifButtons", go.transform, Vector3.zero).AddComponent<DifficultyButtons>();
			select.DifButtons.Buttons = Enumerable.Range(0, 5).Select(i => {
				// The ids 0 to 4 follow the row index; positions come from the grid.
				EX2D_Button b = Button("Mode" + i, go, select.DifButtons.transform, i);
				b.gameObject.AddComponent<SelectDifficultButton>();
				return b.gameObject;
			}).ToArray();
		}
		if (select != null || menu is Menu_Help)
		{
			// At z 10 the detector lies farther from the camera than the buttons at z 0, so a
			// touch on a button reaches the button first.
			GameObject detector = Node("HelpSwipeDetector", go.transform, new Vector3(0f, -250f, 10f));
			Box(detector, new Vector3(900f, 60f, 1f));
		}
		var bonus = menu as Popup_LoginBonus;
		if (bonus != null)
			bonus.BonusIcons = Enumerable.Range(0, 7).Select(i => Node("BonusIcon" + i, go.transform, Vector3.zero).AddComponent<BonusIcon>()).ToArray();
		var bonusConfirm = menu as Popup_LoginBonusConfirm;
		if (bonusConfirm != null)
			bonusConfirm.BonusIcons = Enumerable.Range(0, 7).Select(i => Node("DailyBonusIcon" + i, go.transform, Vector3.zero).AddComponent<DailyBonusIcon>()).ToArray();
		var title = menu as Menu_Title;
		if (title != null)
		{
			GameObject login = Node("LoginController", null, Vector3.zero);
			// The controller is its own root object, not part of the scene tree, and becomes
			// active when Asset registers it.
			title.login = login.AddComponent<LoginController>();
			Asset("Prefabs/LoginController", login);
		}
		// Runs after the explicit wiring above, so only the fields still null get generated parts.
		Fill(menu, go, 0);
		var ranking = menu as Menu_Ranking;
		if (ranking != null)
		{
			// The 100 rows, 50 apart, scroll up and down with ten in view; the slider knob follows.
			ranking.scrollView.direction = EX2D_ScrollView_Direction.Vertical;
			ranking.scrollView.ScrollType = EX2D_ScrollView_ScrollType.Normal;
			ranking.scrollView.ScrollViewSize = new Vector2(600f, 500f);
			// A content height of 4500 and a view of 500 leave 4000 units of travel; rows 50 apart
			// put ten rows in a view of 500.
			ranking.scrollView.ScrollContentSize = new Vector2(600f, 4500f);
			ranking.scrollView.InitOffset = new Vector3(0f, 225f, 0f);
			ranking.Slider.TopY = 225f;
			ranking.Slider.BottomY = -225f;
		}
		var option = menu as Menu_Option;
		if (option != null)
			// The sensitivity row shows its number, no on/off state.
			option.ElemSENSI.On.enabled = option.ElemSENSI.Off.enabled = false;
		var achieve = menu as Menu_ResultAchieve;
		if (achieve != null)
		{
			// Fill skips names containing CallBack or Target, so the gauge's callback target and
			// method name are set by hand.
			achieve.RankGauge.CallBackTarget = go;
			achieve.RankGauge.CallBackFuncName = "OnCompleteRankGauteMove";
		}
		// Icons, the selector and the difficulty buttons were made with plain AddComponent, so
		// their own fields are filled here. Parts Fill already made lose nothing, since only null
		// fields change.
		foreach (Component part in go.GetComponentsInChildren<Component>(true))
			if (part is BonusIcon || part is DailyBonusIcon || part is WeaponSelector || part is DifficultyButtons || part is SelectDifficultButton)
				Fill(part, go, 1);
		// A menu that opens over others has a screen-wide backdrop that stops the GUI ray short of what lies behind;
		// its own colliders come in front of it, and each such menu lies in front of those built before it and of the parts
		// that menus bring toward the camera (z down to -10).
		if ((menu.type == EX2D_GUIController.Type.Popup && !(menu is Popup_WarningLogo)) || menu is Menu_OnNoBoost || menu is Menu_UseBoostConfirm || menu is Menu_LowGuts)
		{
			// The first overlay gets z -22, the second -24 and so on, each nearer the camera than
			// the one before.
			float z = -20f - 2f * ++sOverlays;
			// Colliders already in the menu move one unit nearer than the backdrop (the first
			// overlay's to -23), so its own buttons are hit before the backdrop. The backdrop is
			// added after this loop, so it is not moved.
			foreach (BoxCollider box in go.GetComponentsInChildren<BoxCollider>(true)) box.center += new Vector3(0f, 0f, z - 1f);
			// Screen-sized and 0.5 deep, the backdrop catches every ray aimed at menus behind it.
			Box(Node("Backdrop", go.transform, new Vector3(0f, 0f, z)), new Vector3(Screen.width, Screen.height, 0.5f));
		}
	}

	// ---------------------------------------------------------------- sound

	static AudioClip Clip(string name)
	{
		return new AudioClip(name, 1f);
	}

	static void BuildSound(Transform parent)
	{
		var sound = Add<SoundController>(parent, "SoundController");
		sound.gameObject.AddComponent<AudioSource>();
		sound.BGMPlayer = Node("BGMPlayer", sound.transform, Vector3.zero).AddComponent<AudioSource>();
		// Only the BGM source loops; loop sounds use their own player.
		sound.BGMPlayer.loop = true;
		sound.LoopSEPlayer = Node("LoopSEPlayer", sound.transform, Vector3.zero).AddComponent<AudioSource>();
		// One clip per SEClips name, in the order Enum.GetNames gives.
		sound.SEList = Enum.GetNames(typeof(SoundController.SEClips)).Select(Clip).ToList();
		// Only names are kept here; the clips themselves are registered under "BGM/<name>" in
		// RegisterAssets.
		sound.BGMList = Enum.GetNames(typeof(SoundController.BGMClips)).ToList();
	}

	// ---------------------------------------------------------------- player rig

	static PlayerController BuildPlayer(Transform parent)
	{
		GameObject rig = Node("PlayerRig", parent, Vector3.zero);
		GameObject body = Node("Player", rig.transform, Vector3.zero);
		var rigidbody = body.AddComponent<Rigidbody>();
		// Kinematic with no gravity, so only code moves the body.
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		var player = body.AddComponent<PlayerController>();
		// Registered by hand because the player is added with AddComponent, not with Add.
		sShared[typeof(PlayerController)] = player;
		player.NoDamageInterval = 3f;
		player.Player = body.AddComponent<vp_FPSPlayer>();
		player.Player.Controller = body.AddComponent<vp_FPSController>();
		player.BombPoint = Node("BombPoint", body.transform, new Vector3(0f, 1f, 1.5f)).transform;

		// The camera sits at eye height, 1.6 above the body.
		GameObject cameraObject = Node("FPSCamera", body.transform, new Vector3(0f, 1.6f, 0f));
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.fieldOfView = 60f;
		camera.nearClipPlane = 0.1f;
		camera.farClipPlane = 1000f;
		player.WeaponCamera = camera;
		// The same vp_FPSCamera serves as both the player's camera and the controller's FPSCamera.
		player.FPSCamera = player.Player.Camera = cameraObject.AddComponent<vp_FPSCamera>();
		player.FPSCamera.FPSCamera = camera;
		// A weapon's place in this list is its index: dual guns 0, rocket launcher 1, laser rifle
		// 2.
		player.FPSCamera.Weapons = new List<vp_FPSWeapon> {
			Weapon<vp_FPSShooterDual>(cameraObject.transform, "DualGuns", false, Projectile<vp_BulletDual>("Projectiles/Bullet", Weapons.GUN_KILL)),
			Weapon<vp_FPSShooterDualRocketLauncher>(cameraObject.transform, "RocketLauncher", true, Projectile<vp_BulletDualOneShot>("Projectiles/Rocket", Weapons.LUNCHER_KILL)),
			Weapon<vp_FPSShooterLaserRifle>(cameraObject.transform, "LaserRifle", true, LaserPrefab()),
		};

		// The bomb: a meteor that falls in front of the player and takes every enemy with it.
		GameObject bomb = Node("Bomb", null, Vector3.zero);
		var meteor = bomb.AddComponent<BulletMeteor>();
		meteor.MeteorCollider = Node("MeteorCollider", bomb.transform, Vector3.zero).AddComponent<SphereCollider>();
		meteor.Bomb = Node("Burst", bomb.transform, Vector3.zero);
		// The burst starts hidden inside the prefab.
		meteor.Bomb.SetActive(false);
		meteor.Core = Node("Core", bomb.transform, Vector3.zero);
		// The bomb is a registered prefab, not part of the scene tree.
		player.BombPrefab = Asset("Prefabs/Bomb", bomb);
		return player;
	}

	static vp_FPSWeapon Weapon<T>(Transform camera, string name, bool oneShoot, GameObject projectile) where T : vp_FPSShooter
	{
		GameObject go = Node(name, camera, Vector3.zero);
		var weapon = go.AddComponent<vp_FPSWeapon>();
		// The rocket launcher and laser rifle pass true here; the dual guns pass false.
		weapon.IsOneShoot = oneShoot;
		go.AddComponent<AudioSource>();
		T shooter = go.AddComponent<T>();
		weapon.Shooter = shooter;
		shooter.ProjectilePrefab = projectile;
		shooter.ProjectileScale = 1f;
		shooter.ProjectileCount = 1;
		shooter.ProjectileSpread = 0f;
		var dual = shooter as vp_FPSShooterDual;
		if (dual != null)
		{
			// Only dual shooters get a fix point and left and right meshes, set 0.4 ahead and 0.2
			// to each side.
			dual.WeaponFixTransform = Node("WeaponFix", go.transform, Vector3.zero).transform;
			dual.WeaponMeshLeft = Node("MeshLeft", go.transform, new Vector3(-0.2f, -0.2f, 0.4f));
			dual.WeaponMeshRight = Node("MeshRight", go.transform, new Vector3(0.2f, -0.2f, 0.4f));
		}
		return weapon;
	}

	static GameObject Projectile<T>(string path, Weapons kind) where T : vp_BulletDual
	{
		// The name is the part after the last slash: "Projectiles/Bullet" gives "Bullet"; a path
		// with no slash keeps its whole text.
		GameObject go = Node(path.Substring(path.LastIndexOf('/') + 1), null, Vector3.zero);
		go.AddComponent<AudioSource>();
		T bullet = go.AddComponent<T>();
		bullet.Weapon = kind;
		// The two rays of a shot part by a tenth of a unit at 10 units, so both can hit a body.
		bullet.IntervalDelta = 100f;
		return Asset(path, go);
	}

	static GameObject LaserPrefab()
	{
		GameObject go = Node("Laser", null, Vector3.zero);
		go.AddComponent<BulletLaser>();
		return Asset("Projectiles/Laser", go);
	}

	// ---------------------------------------------------------------- prefabs

	/// <summary>
	/// Makes a built (inactive) object an asset: it never runs itself, Instantiate makes live copies.
	/// </summary>
	static GameObject Asset(string path, GameObject go)
	{
		// The object is registered under its path before it is activated.
		Resources.Register(path, go);
		// Activated so that copies made from it start active.
		go.SetActive(true);
		return go;
	}

	static void RegisterAssets()
	{
		foreach (string name in Enum.GetNames(typeof(SoundController.BGMClips)))
			Resources.Register("BGM/" + name, Clip(name));
		var layout = new StageLayout();
		// Every stage is built from this one layout.
		JsonUtility.FromJsonOverwrite(Read("StageLayout"), layout);
		// One objects prefab is shared by all stages.
		GameObject objects = Asset("Stages/Objects", Node("StageObjects", null, Vector3.zero));
		for (int i = 0; i < StageController.MAX_STAGES; i++)
			Asset("Stages/Stage" + i.ToString("000"), BuildStage(i, layout, objects));
		// Normal and Chibi enemies get this birth effect; both bosses pass null, so they have no
		// EnemyBirth.
		GameObject birth = Asset("Effects/BirthPoint", Node("BirthPoint", null, Vector3.zero));
		Asset("Enemies/Normal00", BuildEnemy("Normal00", EnemyType.Normal, 1f, birth));
		Asset("Enemies/Chibi00", BuildEnemy("Chibi00", EnemyType.Bomb, 0.5f, birth));
		Asset("Enemies/Boss00", BuildEnemy("Boss00", EnemyType.Boss, 2f, null));
		Asset("Enemies/LastBoss00", BuildEnemy("LastBoss00", EnemyType.Boss, 3f, null));

		GameObject tab = Node("Stage0", null, Vector3.zero);
		tab.layer = GUI_LAYER;
		// Depth 1 with no menu: fields named Button* become plain nodes, and parts nest one level
		// less deep than in a menu.
		Fill(tab.AddComponent<StagePageContents>(), null, 1);
		// This OK button has no callback class; it sits at the tab's origin, not in the grid.
		Button("ButtonOK", null, tab.transform, Vector3.zero);
		Asset("GUI/StageSelect/Stage0", tab);
		GameObject row = Node("RankingContent", null, Vector3.zero);
		row.layer = GUI_LAYER;
		Fill(row.AddComponent<RankingContents>(), null, 1);
		Asset("GUI/Ranking/RankingContent", row);
		for (int i = 0; i < 4; i++)
		{
			GameObject page = Node("Help" + i, null, Vector3.zero);
			page.layer = GUI_LAYER;
			page.AddComponent<exSprite>().atlas = sAtlas;
			// Pages are shown to the player numbered 1 to 4, while their paths use 0 to 3.
			Node("Text", page.transform, Vector3.zero).AddComponent<exSpriteFont>().text = "Help page " + (i + 1);
			Asset("GUI/Help/Help" + i, page);
		}
		// The tutorial is only a registered prefab; nothing in the scene holds it.
		Asset("Tutorial", BuildTutorial());
	}

	/// <summary>
	/// JsonUtility fills only serializable types, and the field names must match the JSON keys
	/// exactly as spelled.
	/// </summary>
	[Serializable]
	class StageLayout
	{
		public Vector3 PlayPosition;
		/// <summary>
		/// Copied as is into Stage.PlayRetation.
		/// </summary>
		public Quaternion PlayRetation;
		/// <summary>
		/// One entry per spawn point, each made a child of the stage.
		/// </summary>
		public List<SpawnLayout> SpawnPoints;
		/// <summary>
		/// One entry per iTweenPath, each made a child of the stage.
		/// </summary>
		public List<PathLayout> Paths;
	}

	[Serializable]
	class SpawnLayout
	{
		public string name;
		public Vector3 position;
		public Quaternion rotation;
	}

	[Serializable]
	class PathLayout
	{
		/// <summary>
		/// Used both as the child object's name and as the path's name.
		/// </summary>
		public string pathName;
		public float MoveTime;
		/// <summary>
		/// Each stage copies this list, so the stages do not share one node list.
		/// </summary>
		public List<Vector3> nodes;
		public Vector2 Euler;
		public float RotationSpeed;
	}

	static GameObject BuildStage(int index, StageLayout layout, GameObject objects)
	{
		GameObject go = Node("Stage" + index.ToString("000"), null, Vector3.zero);
		var stage = go.AddComponent<Stage>();
		stage.PlayPosition = layout.PlayPosition;
		stage.PlayRetation = layout.PlayRetation;
		stage.ObjectsPrefab = objects;
		stage.SpawnPoints = layout.SpawnPoints.Select(s => {
			// Spawn position and rotation are local to the stage object.
			GameObject p = Node(s.name, go.transform, s.position);
			p.transform.localRotation = s.rotation;
			return p.AddComponent<SpawnPoint>();
		}).ToList();
		stage.Paths = layout.Paths.Select(s => {
			var path = Node(s.pathName, go.transform, Vector3.zero).AddComponent<iTweenPath>();
			path.pathName = s.pathName;
			path.MoveTime = s.MoveTime;
			path.nodes = new List<Vector3>(s.nodes);
			// The count is set from the copied list, so it always matches the nodes.
			path.nodeCount = s.nodes.Count;
			path.Euler = s.Euler;
			path.RotationSpeed = s.RotationSpeed;
			return path;
		}).ToList();
		return go;
	}

	/// <summary>
	/// An enemy prefab: body collider and rigidbody, AI, head collider, animation clips, and a birth effect when the kind has one.
	/// </summary>
	static GameObject BuildEnemy(string name, EnemyType type, float size, GameObject birth)
	{
		GameObject go = Node(name, null, Vector3.zero);
		go.layer = ENEMY_LAYER;
		// The box is size × 2·size × size; its center at y = size puts the bottom at 0: size 2
		// gives a 2 × 4 × 2 box spanning y 0 to 4.
		var body = Box(go, new Vector3(size, 2f * size, size));
		body.center = new Vector3(0f, size, 0f);
		var rigidbody = go.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		// Shots push the body but do not tip it over: the AI alone turns it.
		rigidbody.freezeRotation = true;
		var animation = go.AddComponent<Animation>();
		// Every enemy gets all seven clip names.
		foreach (string clip in Clips) animation.AddClip(clip, clip == "Fight" ? 2f : 1f);
		var enemy = go.AddComponent<EnemyController>();
		enemy.Type = type;
		var ai = go.AddComponent<AIController>();
		ai.ModelAnimation = animation;
		// The head center is 0.2·size above the body top; with size 1 it sits at y 2.2 with radius
		// 0.3, so the sphere overlaps the body top.
		GameObject head = Node("Head", go.transform, new Vector3(0f, 2.2f * size, 0f));
		head.layer = ENEMY_LAYER;
		head.AddComponent<SphereCollider>().radius = 0.3f * size;
		enemy.Head = head.AddComponent<Head>();
		GameObject model = Node("Model", go.transform, new Vector3(0f, size, 0f));
		// The model is scaled like the collider, so what you see matches what you hit.
		model.transform.localScale = new Vector3(size, 2f * size, size);
		model.AddComponent<MeshRenderer>();
		if (birth != null)
		{
			var b = go.AddComponent<EnemyBirth>();
			b.BirthPointEffectPrefab = birth;
			// The birth effect lasts 1 unit of BirthTime for both enemies that have one.
			b.BirthTime = 1f;
		}
		return go;
	}

	// ---------------------------------------------------------------- tutorial

	static readonly string[] TutorialTexts = {
		"Enemies come out of the ground. Tap Next.",
		"Drag on the screen to look around.",
		"Tap the trigger twice to fire.",
		"Keep the trigger held to fire on. Tap Next.",
		"An enemy is aiming at you. Tap Next.",
		"The bomb button clears the screen; the selector changes weapons. Tap Next.",
		"Shoot the head for extra points. Tap Next.",
		"Clear every enemy to move on. Tap Next to start.",
	};

	static GameObject BuildTutorial()
	{
		GameObject go = Node("Tutorial", null, Vector3.zero);
		go.layer = GUI_LAYER;
		var tutorial = go.AddComponent<Tutorial>();
		// The tutorial casts its GUI rays against the same layer mask as the menus.
		tutorial.GUILayerMask = 1 << GUI_LAYER;
		tutorial.ControllerEnabled = true;
		tutorial.type = EX2D_GUIController.Type.Popup;
		// Eight steps, with TutorialStep3_1 at index 4; each index also selects its text from
		// TutorialTexts, so both arrays must be the same length.
		Type[] steps = { typeof(TutorialStep0), typeof(TutorialStep1), typeof(TutorialStep2), typeof(TutorialStep3), typeof(TutorialStep3_1),
			typeof(TutorialStep4), typeof(TutorialStep5), typeof(TutorialStep6) };
		tutorial.Steps = new TutorialStep[steps.Length];
		for (int i = 0; i < steps.Length; i++)
		{
			GameObject step = Node(steps[i].Name, go.transform, Vector3.zero);
			// Every step starts inactive; the Tutorial component is what turns a step on.
			step.SetActive(false);
			tutorial.Steps[i] = (TutorialStep)step.AddComponent(steps[i]);
			// Steps 1 and 2 end by themselves (a timer, two trigger taps); the others wait for Next.
			bool next = i != 1 && i != 2;
			// Steps 3 and 4 have no dialog; their text and Next button sit right on the step.
			bool dialog = i != 3 && i != 4;
			Transform content = step.transform;
			if (dialog)
			{
				GameObject box = Node("Dialog", step.transform, new Vector3(0f, 150f, 0f));
				box.AddComponent<exSpriteBorder>().width = 400f;
				var d = box.AddComponent<TutorialDialog>();
				d.Content = Node("Content", box.transform, Vector3.zero);
				// The content starts hidden inside its dialog.
				d.Content.SetActive(false);
				tutorial.Steps[i].Dialog = d;
				content = d.Content.transform;
			}
			Node("Text", content, Vector3.zero).AddComponent<exSpriteFont>().text = TutorialTexts[i];
			if (next)
			{
				// Below the dialog, at y -290 on the GUI plane.
				EX2D_Button b = Button("Next", go, content, new Vector3(0f, dialog ? -440f : -290f, 0f));
				var s31 = tutorial.Steps[i] as TutorialStep3_1;
				// Only the step at index 4 keeps a reference to its Next button.
				if (s31 != null) s31.NextButton = b.gameObject;
			}
		}
		return go;
	}
}
