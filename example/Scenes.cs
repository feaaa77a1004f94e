/*
 * Builds every scene in code and registers each with Host under its scene name: the lobby, the
 * slot machine, and one placeholder per mini-game that shows only a text holding its own name. The
 * builders share small helpers that make objects, blank 100x100 textures, sprites, texts and
 * sounds, each named after what it shows. The UserData profile prefab is built once and cached, so
 * the lobby and the machine point at the same prefab object. Register must run before Host.Start
 * asks for a scene by name. Back stores coins for the mini-game on screen and returns to
 * VegasSlots.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes, built in code as their scene files would hold them, with blank placeholder art and
/// sounds named after what they show.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name gets a placeholder scene in Register, and Back decides which score class takes the
	/// coins by the same strings, so a name changed here must change there too.
	/// </summary>
	public static readonly string[] miniGames = { "Blackjack", "LeaderBoardSampleScene", "WheelOfFortune", "memorygame_c#", "demoDice", "HorseRaceGame" };

	/// <summary>
	/// Host's scene unload passes over prefab objects, so this cached root survives switching
	/// between Lobby and VegasSlots.
	/// </summary>
	static GameObject userDataPrefab;

	public static void Register()
	{
		Host.scenes["Lobby"] = Lobby;
		Host.scenes["VegasSlots"] = VegasSlots;
		// The foreach variable is fresh on each pass, so each lambda keeps its own name, and the
		// Blackjack scene shows "Blackjack" rather than the last name in the list.
		foreach (var name in miniGames)
			Host.scenes[name] = () => Text(name, 0, 0, null).text = name;
	}

	/// <summary>The mini-game showing ends with these coins won and hands back to the machine.</summary>
	public static bool Back(float coins)
	{
		// Blackjack and HorseRaceGame go to BetScore, WheelOfFortune to WheelScore, memorygame_c#
		// and demoDice to MemoryScore, and LeaderBoardSampleScene returns with no coins. Any other
		// scene, such as Lobby or VegasSlots, gives false, and Program then prints its "nothing to
		// do" note.
		if (Host.scene == "Blackjack" || Host.scene == "HorseRaceGame")
			BetScore.coins = coins;
		else if (Host.scene == "WheelOfFortune")
			WheelScore.coins = coins;
		else if (Host.scene == "memorygame_c#" || Host.scene == "demoDice")
			MemoryScore.coins = coins;
		else if (Host.scene != "LeaderBoardSampleScene")
			return false;
		// Host.Frame runs a pending level load only after OnGUI, and calls Start on new behaviours
		// only at the top of a frame. So two frames are stepped here, leaving the machine started
		// once Back returns.
		Application.LoadLevel("VegasSlots");
		Host.Frame();
		Host.Frame();
		return true;
	}

	static GameObject Obj(string name, float x, float y, Transform parent)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// Nothing in a texture but its name tells pictures apart; GUI labels print it as "image
	/// &lt;name&gt;".
	/// </summary>
	static Texture2D Image(string name)
	{
		return new Texture2D(100, 100) { name = name };
	}

	static Sprite Art(string name)
	{
		// A 100x100 rect at 100 pixels per unit gives a sprite one world unit across, pivoted at
		// its centre.
		return UnityEngine.Sprite.Create(Image(name), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
	}

	static SpriteRenderer Sprite(string name, float x, float y, Transform parent)
	{
		var r = Obj(name, x, y, parent).AddComponent<SpriteRenderer>();
		r.sprite = Art(name);
		return r;
	}

	static TextMesh Text(string name, float x, float y, Transform parent)
	{
		return Obj(name, x, y, parent).AddComponent<TextMesh>();
	}

	static AudioInfo Sound(string name, float length)
	{
		return new AudioInfo { clipName = name, audioVolume = 1, audioClip = new AudioClip(name, length) };
	}

	static Animation Animated(GameObject g, params string[] clips)
	{
		var a = g.AddComponent<Animation>();
		a.clips = clips;
		return a;
	}

	/// <summary>The profile prefab: tagged Player, with the coin, experience and level displays.</summary>
	static GameObject UserDataPrefab()
	{
		// Unity's bool test on an Object is false for null, so a missing cache falls through and
		// the prefab is built.
		if (userDataPrefab)
			return userDataPrefab;
		var root = new GameObject("UserData") { tag = "Player" };
		root.AddComponent<AudioSource>();
		var data = root.AddComponent<UserData>();
		data.audioInfo = new[] { Sound("coins counting", 0.5f), Sound("coins done", 0.5f) };
		data.coinText = Text("CoinInfo", -2, 7.5f, root.transform);
		var exp = Text("ExpInfo", 1, 7.5f, root.transform);
		data.expText = exp;
		// The bar is a child of the experience text and sits 0.3 below it.
		data.expBar = Sprite("exp bar", 1, 7.2f, exp.transform);
		data.levelText = Text("LevelInfo", 4, 7.5f, root.transform);
		// MakePrefab marks the root and every child, so Host leaves them out of the scene: they
		// are not found and not updated.
		Host.MakePrefab(root);
		return userDataPrefab = root;
	}

	static void Lobby()
	{
		var camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		var lobby = camera.AddComponent<Lobby>();
		lobby.userData = UserDataPrefab();
		lobby.menuSkin = new GUISkin();
		// Two entries open VegasSlots at levels 1 and 3; the third has an empty sceneName.
		lobby.slotData = new[] {
			new LevelInfo { Icon = Image("Vegas Slots"), sceneName = "VegasSlots", levelToUnlock = 1 },
			new LevelInfo { Icon = Image("Lucky Sevens"), sceneName = "VegasSlots", levelToUnlock = 3 },
			new LevelInfo { Icon = Image("ComingSoon Logo"), sceneName = "", levelToUnlock = 1 } };
		lobby.buttonSize = new Vector2(40, 60);
		lobby.lockTexture = Image("lock");
		lobby.lockSize = new Vector2(20, 20);
		lobby.lockOffset = new Vector2(10, 30);
	}

	/// <summary>
	/// This array and frequencies are parallel, and the IconInfo builder below indexes both by the
	/// same i. Both must keep ten entries: cherry is MostCommon and jackpot is Rare.
	/// </summary>
	static readonly string[] iconNames = { "cherry", "bar", "double bar", "triple bar", "seven", "gold seven", "wild seven", "blue seven", "bonus", "jackpot" };

	static readonly IconInfo.Frequency[] frequencies = { IconInfo.Frequency.MostCommon, IconInfo.Frequency.Common, IconInfo.Frequency.Common, IconInfo.Frequency.LessCommon,
		IconInfo.Frequency.LessCommon, IconInfo.Frequency.Rare, IconInfo.Frequency.Rare, IconInfo.Frequency.Rare, IconInfo.Frequency.LessCommon, IconInfo.Frequency.Rare };

	/// <summary>
	/// Parallel to buttonNames by index: entry 7 pairs "Boost" with Boost. Both hold ten entries.
	/// </summary>
	static readonly ButtonInfo.FunctionType[] buttonTypes = { ButtonInfo.FunctionType.Spin, ButtonInfo.FunctionType.DecreaseLines, ButtonInfo.FunctionType.IncreaseLines,
		ButtonInfo.FunctionType.DecreaseBet, ButtonInfo.FunctionType.IncreaseBet, ButtonInfo.FunctionType.PayTable, ButtonInfo.FunctionType.MaxBet,
		ButtonInfo.FunctionType.Boost, ButtonInfo.FunctionType.CollectBonus, ButtonInfo.FunctionType.Lobby };

	static readonly string[] buttonNames = { "Spin", "Lines -", "Lines +", "Bet -", "Bet +", "PayTable", "MaxBet", "Boost", "CollectBonus", "Lobby" };

	/// <summary>
	/// Five paylines, each giving the row used on reels one to three: three straight rows, then a
	/// top-left to bottom-right diagonal and its mirror.
	/// </summary>
	static readonly LineNumbersInfo.slot[][] lineRows = {
		new[] { LineNumbersInfo.slot.Top, LineNumbersInfo.slot.Top, LineNumbersInfo.slot.Top },
		new[] { LineNumbersInfo.slot.Middle, LineNumbersInfo.slot.Middle, LineNumbersInfo.slot.Middle },
		new[] { LineNumbersInfo.slot.Bottom, LineNumbersInfo.slot.Bottom, LineNumbersInfo.slot.Bottom },
		new[] { LineNumbersInfo.slot.Top, LineNumbersInfo.slot.Middle, LineNumbersInfo.slot.Bottom },
		new[] { LineNumbersInfo.slot.Bottom, LineNumbersInfo.slot.Middle, LineNumbersInfo.slot.Top } };

	/// <summary>The machine: SlotCamera with VegasSlots, and what its Inspector fields point at.</summary>
	static void VegasSlots()
	{
		var camera = new GameObject("SlotCamera");
		camera.transform.position = new Vector3(2.05f, 2.2f, -10);
		camera.AddComponent<Camera>().orthographicSize = 8;
		camera.AddComponent<AudioSource>();
		var slots = camera.AddComponent<VegasSlots>();
		slots.prefabUserData = UserDataPrefab();
		slots.coinShower = Obj("Coin Shower", 2, 4, null).AddComponent<ParticleSystem>();
		slots.specialAudio = Obj("Special Audio", 2, 0, null).AddComponent<AudioSource>();
		var scatter = Sprite("free spins", -1.5f, 4.5f, null);
		slots.scatterObject = scatter.gameObject;
		slots.scatterCountObject = Text("ScatterCount", -1.5f, 4.3f, scatter.transform);
		slots.payTableImage = Image("pay table");
		slots.payoutOrder = PayoutOrder.fromLeft;
		slots.iconsPerReel = 30;
		slots.iconsPerReelDifference = 5;
		slots.iconSize = 1.5f;
		slots.spinSpeed = 100;
		slots.reboundAmount = 1;
		slots.reboundSpeed = 10;
		slots.scatterSize = 5;
		slots.maxBet = 3;
		// Index 8 (bonus) becomes Bonus, 6 and 7 (wild seven, blue seven) become Wild, and the
		// rest are Normal. Each icon animates between its plain art and its " lit" art.
		slots.iconInfo = iconNames.Select((name, i) => new IconInfo {
			Name = name, sprite = Art(name), spriteAnimation = new[] { Art(name), Art(name + " lit") }, animatedFramesPerSecond = 0.3f,
			iconType = i == 8 ? IconInfo.IconType.Bonus : i == 6 || i == 7 ? IconInfo.IconType.Wild : IconInfo.IconType.Normal, frequency = frequencies[i] }).ToArray();
		slots.audioInfo = new[] { Sound("spin", 1), Sound("reel stop", 0.2f), Sound("free spins", 1), Sound("bonus word", 1),
			Sound("bonus start", 1), Sound("bonus music", 30), Sound("chest open", 0.5f), Sound("bonus end", 1) };
		slots.spinsAudio = new[] { new AudioClip("spin 1", 1), new AudioClip("spin 2", 1) };
		slots.linesInfo = new LinesInfo { lineBlock = Image("line block"), lineBoxSize = new Vector2(0.5f, 0.5f), lineNumberSize = 0.5f, lineShader = new Shader(), lineWidth = 0.1f,
			lineInfo = lineRows.Select((rows, i) => {
				// The parent and its three segments each carry a LineRenderer. Host's Show lists
				// only a renderer whose parent has none, so one line prints once, as "Line n".
				var line = Obj("Line " + (i + 1), 0, 0, null);
				line.AddComponent<LineRenderer>();
				for (int r = 0; r < 3; r++)
					Obj("Segment " + r, 0, 0, line.transform).AddComponent<LineRenderer>();
				// Every line starts hidden.
				line.SetActive(false);
				return new LineInfo { LineNumbers = new LineNumbersInfo { firstReel = rows[0], secondReel = rows[1], thirdReel = rows[2] },
					lineBoxPosition = new Vector3(i < 3 ? -2.5f : 6.5f, -2.3f - 1.5f * i % 4.5f, 0), lineParent = line, thisColor = Color.yellow };
			}).ToArray() };
		slots.buttonInfo = buttonNames.Select((name, i) => {
			// Two rows of five, 1.9 apart: i<5 sit at y 6.4, the rest at 8.2. For i=7 (Boost), x =
			// -1.8 + 1.9*2 = 2.0.
			var button = Sprite(name, -1.8f + 1.9f * (i % 5), i < 5 ? 6.4f : 8.2f, null);
			button.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.2f, 1);
			// CollectBonus starts inactive, so Tap cannot find it until something activates it.
			button.gameObject.SetActive(name != "CollectBonus");
			return new ButtonInfo { sprite = button.gameObject, buttonDown = Art(name + " down"), functionType = buttonTypes[i] };
		}).ToArray();
		// Four displays in a row at y 5.2, at x -1.5, 1, 3.5 and 6, each object named after its
		// enum value.
		slots.displayInfo = new[] { DisplayInfo.FunctionType.LineCount, DisplayInfo.FunctionType.BetAmount, DisplayInfo.FunctionType.TotalBet, DisplayInfo.FunctionType.TotalWin }
			.Select((type, i) => new DisplayInfo { textObject = Text(type.ToString(), -1.5f + 2.5f * i, 5.2f, null), functionType = type }).ToArray();
		var bonusCamera = new GameObject("Bonus Camera");
		// The bonus area sits around x 100, far from the machine camera near x 2, so its chests
		// are tapped through this camera.
		bonusCamera.transform.position = new Vector3(100, 0, -10);
		bonusCamera.AddComponent<Camera>();
		bonusCamera.AddComponent<AudioSource>();
		var bonusParent = Obj("Bonus", 100, 0, null);
		var background = Obj("Bonus Background", 100, 0, null);
		background.AddComponent<AudioSource>();
		Animated(background, "BonusStart", "BonusEnd");
		var word = Obj("Bonus Word", 2, 3, null);
		Animated(word, "ShowBonusWord");
		slots.bonusInfo = new BonusInfo { bonusText = word, bonusBackground = background, bonusInfoParent = bonusParent, bonusAmountText = Text("PicksLeft", 100, 4.5f, bonusParent.transform),
			bonusCamera = bonusCamera.GetComponent<Camera>(), winningAmounts = new float[] { 5, 10, 15, 20, 25, 30, 40, 50, 100 },
			bonusItemInfo = Enumerable.Range(0, 9).Select(i => {
				// A 3x3 grid around (100, 0): x 97, 100 or 103, y 3, 0 or -3. For i=4, x = 97+3*1
				// = 100 and y = 3-3*1 = 0.
				var chest = Sprite("Chest " + (i + 1), 97 + 3 * (i % 3), 3 - 3 * (i / 3), bonusParent.transform);
				chest.sprite = Art("closed chest");
				// Renderer and collider start disabled, so the chests are neither shown nor hit
				// until turned on.
				chest.enabled = false;
				chest.tag = "Item";
				var box = chest.gameObject.AddComponent<BoxCollider>();
				box.size = new Vector3(2, 2, 1);
				box.enabled = false;
				chest.gameObject.AddComponent<BonusObjectValue>();
				return new BonusItemInfo { @object = chest.gameObject };
			}).ToArray() };
		slots.doubleWinImage = Image("double win offer");
		slots.reviewImage = Image("review");
		slots.boostImage = Image("boost");
		slots.outOfMoneyImage = Image("out of money");
		// The x2 indicator, like the big-win banner below, starts inactive.
		slots.doubleWinIdicator = Sprite("x2 payout", 5.5f, 4.5f, null).gameObject;
		slots.doubleWinIdicator.SetActive(false);
		slots.winBetButtonUpLight = Art("PayTable double up lit");
		slots.winBetButtonUp = Art("PayTable double up");
		slots.winBetButtonDown = Art("PayTable double up down");
		slots.collectBonusButtonUpLight = Art("CollectBonus lit");
		slots.openChest = Art("open chest");
		var bigWin = Sprite("big win", 2, 3.5f, null);
		slots.bigWin = bigWin.gameObject;
		slots.bigWinText = Text("BigWinText", 2, 3.3f, bigWin.transform);
		slots.bigWin.SetActive(false);
		slots.bonusTimerObject = Obj("BonusTimer", 2, 4.5f, null);
		slots.bonusTimerObject.AddComponent<TextMesh>();
	}
}
