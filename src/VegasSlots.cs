/*
 * Runs a three-reel slot machine scene. It builds reels of random sprite slots, scrolls them down
 * to a stopping point on each spin, scores every played line from the nine visible icons, and then
 * pays, animates and starts free spins or bonus games. Awake builds the reels, line renderers and
 * bet table, and Update drives input, reel motion, rebound, line blinking, free-spin countdowns
 * and fades every frame. A spin goes through Spin, which charges the stake and fixes the outcome
 * before any reel moves, and then through StopReel on the last reel, which settles the win. Bonus
 * rounds run either as an in-scene chest pick game or by loading another scene, with state kept on
 * the shared UserData object so Start can credit the result on return.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
#pragma warning disable 0168
#pragma warning disable 0219
public class VegasSlots : MonoBehaviour {
	public GameObject prefabUserData;
	public ParticleSystem coinShower;
	public AudioSource specialAudio;
	public GameObject scatterObject;
	public TextMesh scatterCountObject;
	public Texture2D payTableImage;
	public PayoutOrder payoutOrder;
	
	/// <summary>
	/// Slot count of the first reel; each later reel adds iconsPerReelDifference more slots, so a
	/// longer reel has farther to travel before it stops.
	/// </summary>
	[Range(3, 100)]
	public int iconsPerReel;
	
	/// <summary>
	/// Reel r holds iconsPerReel plus r times this many slots; with 20 and 5, the reels hold 20, 25
	/// and 30.
	/// </summary>
	[Range(3, 20)]
	public int iconsPerReelDifference;
	
	/// <summary>
	/// Scale for each slot sprite; slot sizes, reel stop points and line anchors all come from the
	/// scaled sprite bounds.
	/// </summary>
	[Range(0, 5)]
	public float iconSize;
	
	[Range(50, 200)]
	public float spinSpeed;

	/// <summary>
	/// Units a stopping reel overshoots below its target before Update eases it back up.
	/// </summary>
	[Range(0, 5)]
	public int reboundAmount;

	[Range(0, 50)]
	public int reboundSpeed;
	
	[Range(0, 20)]
	public int scatterSize;
	
	/// <summary>
	/// Number of bet steps; Awake fills betAmounts with 1 to maxBet, and the bet index wraps at
	/// both ends.
	/// </summary>
	[Range(2, 17)]
	public int maxBet;
	
	[HideInInspector]
	private float[] betAmounts;
	
	public IconInfo[] iconInfo;
	public AudioInfo[] audioInfo;
	public LinesInfo linesInfo;
	public ButtonInfo[] buttonInfo;
	public DisplayInfo[] displayInfo;
	public BonusInfo bonusInfo;

	[HideInInspector]
	public ReelInfo[] reelInfo;
	
	[HideInInspector]
	public GameObject lines;
	
	[HideInInspector]
	public int tempBonusState;
	
	[HideInInspector]
	public int tempScatter;
	
	[HideInInspector]
	public bool spinning;
	
	private UserData userData;
	
	/// <summary>
	/// Line anchor points for the visible cells, indexed as reel times 3 plus row; with three reels
	/// only the first nine entries are filled.
	/// </summary>
	private Vector3[] linePositions = new Vector3[15];

	private bool displayWinningEffects = false;
	private bool generatingLine = false;
	private bool showPayTable = false;
	private bool iconsSet = false;
	private int prevIconCount;
	private float bonusWinnings;
	private int lineCount;
	/// <summary>
	/// Last result's face icons, read by UpdateIconsPerReel so that a rebuilt reel starts on them.
	/// </summary>
	private int[] prevFaceIcons;
	/// <summary>
	/// IDs of the nine visible icons, indexed as reel times 3 plus row, where row 0 is the top slot
	/// of the reel.
	/// </summary>
	private int[] faceIcons;
	private int[] faceSprites;
	private float curSpinSpeed = 0;
	private float scatterTimer = 0;
	private float effectsTimer = 0;
	private float totalPayout = 0;
	private float targetPos;
	/// <summary>
	/// 1 shows the slot view and 0 the bonus view; Update eases fade object alpha toward this value
	/// and bonus music volume toward 1 minus it.
	/// </summary>
	private float fadeValue = 1;
	private int picks;
	/// <summary>
	/// touching and mouseButtonDown keep one press from being handled both as a touch and as a
	/// simulated mouse click.
	/// </summary>
	private bool touching = false;
	private bool mouseButtonDown = false;
	
	/// <summary>
	/// Payout, face icon and line code assume three rows per reel and index the reels 0 to 2.
	/// </summary>
	private int numOfReels = 3;
	private float reelOffsetY = -3.8f;
	private float reelOffset = -0.6f;
	private float reelSpace = 1.7f;
	/// <summary>
	/// Extra drop for a blank reel: 0.5 times 2 times 2.5 lowers its stop by 2.5 units.
	/// </summary>
	private float blankOffset = 2.5f;
	private float curSymbol;
	/// <summary>
	/// 0 or 0.5 per reel, added to each face icon ID before matching. With 0.5, no cell on that
	/// reel equals any integer symbol, so the reel counts as holding nothing.
	/// </summary>
	private float[] blankReel = new float[3];

	public Texture2D doubleWinImage;
	public Texture2D reviewImage;
	public Texture2D boostImage;
	public Texture2D outOfMoneyImage;

	/// <summary>
	/// Design resolution of the popups; OnGUI scales by screen size divided by these values.
	/// </summary>
	private float native_width = 480;
	private float native_height = 800;

	public bool doubleWin=false;
	public  GameObject doubleWinIdicator;

	private Sprite tempButtonUp;
	private Sprite tempButtonDown;
	public Sprite winBetButtonUpLight;
	public Sprite winBetButtonUp;
	public Sprite winBetButtonDown;
	bool winBetButtonLight = true;

	public Sprite collectBonusButtonUpLight;
	bool collectBonusButtonLight = true;

	public Score score = new Score();
	
	public AudioClip[] spinsAudio;
	/// <summary>
	/// Index of the next spin sound; Spin advances it and wraps it to 0 after the last clip.
	/// </summary>
	private int spinsAudioCounter = 0; 

	private GameObject slotCamera;

	public Sprite openChest;
	/// <summary>
	/// Sprite of the last chest opened, captured in ClickBonus and put back on every chest by
	/// CloseChest.
	/// </summary>
	private Sprite closedChest;

	public GameObject bigWin;
	public TextMesh bigWinText;

	private bool isBoost = false;
	private bool isOutOfMoney = false;

	public GameObject bonusTimerObject;
	
	/// <summary>
	/// Runs after Awake, so userData is already set. Each isXScene flag marks a return from another
	/// scene; its result is credited once and the flag is then cleared.
	/// </summary>
	public virtual void Start ()
	{
		print ("start");
		float alpha = 0.6f;
		// Shows the double payout indicator at 60 percent opacity.
		Color color = doubleWinIdicator.renderer.material.color;
		color.a = alpha;
		doubleWinIdicator.renderer.material.color = color;

		// Fills in the HUD references when they are missing; ShowUserData needs them to turn back
		// on the objects that HideUserData switched off.
		if(userData.objCoinInfo==null)
			userData.objCoinInfo = GameObject.Find ("CoinInfo");
		if(userData.objExpInfo==null)
			userData.objExpInfo = GameObject.Find ("ExpInfo");
		if(userData.objLevelInfo==null)
			userData.objLevelInfo = GameObject.Find ("LevelInfo");

		// Lets touches also raise mouse events; the flags in Update keep one tap from being
		// handled twice.
		Input.simulateMouseWithTouches = true;

		/*back after double win scene*/
		if (userData.isDoubleWinScene) {
			// Credits the double-up result stored in BetScore.coins; PayTable took the staked win
			// off before loading that scene.
			AddCoins(BetScore.coins,true);
			displayWinningEffects = true;
			userData.isDoubleWinScene=false;
			// Every tenth return from the double-up scene shows an interstitial ad and restarts
			// the count.
			userData.interstitialCounter = userData.interstitialCounter+1;
			if(userData.interstitialCounter ==10){
				userData.interstitialCounter = 0;
				InterstitialAds();
			}
		}
		// These flags are cleared whether or not they were set, so a later Start cannot credit the
		// same result again.
		userData.winDoubleBet=false;
		userData.isDoubleWinScene=false;
		/*back after wheel scene*/
		if (userData.isWheelScene) {
			// Wheel, memory (which Dice also uses) and horse race returns each credit their stored
			// score and then close the external bonus state.
			AddCoins(WheelScore.coins,true);
			EndExternalBonusGame();
		}
		userData.isWheelScene=false;
		
		/* back after Memory scene*/
		if (userData.isMemoryScene) {
			AddCoins(MemoryScore.coins,true);
			EndExternalBonusGame();
		}
		userData.isMemoryScene=false;

		/* back after HorceRace scene*/
		if (userData.isHorceRace) {
			AddCoins(BetScore.coins,true);
			EndExternalBonusGame();
		}
		userData.isHorceRace=false;
		slotCamera = GameObject.Find("SlotCamera");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The more-bonus boost outlives scene loads through userData, so its timer display and
		// raised bonus frequency are restored here.
		bonusTimerObject.SetActive(userData.isMoreBonus);
		if (userData.isMoreBonus)
			SetBonusFrequency();
		// A pending free bonus restarts the blinking collect button.
		if(userData.freeBonusActive)
			StartCoroutine(ShowCollectBonus());

		UpdateText();

	}
	
	/// <summary>
	/// Debug helper called by IncreaseBet; prints the bet index and the whole bet table.
	/// </summary>
	public virtual void testLog (string text) {
		Debug.Log(text);
		print("currentBet " + userData.currentBet);
		foreach (var i in betAmounts){
			print(i);
		}
	}
	
	/// <summary>
	/// Builds everything the other methods index into: the shared UserData, the reels, the line
	/// renderers and the bet table.
	/// </summary>
	public virtual void  Awake () {
		print ("awake");
		// Instantiates the data prefab only when no clone exists, so coming back from another
		// scene does not create a second copy.
		if(!GameObject.Find("UserData(Clone)")){
			Instantiate(prefabUserData,transform.position, transform.rotation);
		}

		// Check to make sure the object hasn't been destroyed 
		// NOTE: This doesn't catch null references
		if(GameObject.FindWithTag("Player")) 
		{ 
			userData = GameObject.FindWithTag("Player").GetComponent<UserData>(); 

			if(userData.dataSaved)
				GetSavedData();
			
		}
		scatterObject.SetActive(false);
		bonusInfo.bonusInfoParent.SetActive(false);
		coinShower.enableEmission = false;

		// Sets initial visual line number and reel set
		GenerateNewReels();
		// Reels are moved to their stop positions before GenerateLineInfo reads slot positions, so
		// line anchors sit on the visible rows.
		for(int i = 0; i < reelInfo.Length ; i++)
			RepositionReel(i, reelInfo[i].targetPosition);
		GenerateLineInfo();
		// All lines start out played.
		lineCount = linesInfo.lineInfo.Length;

		// From here on, GenerateNewReels keeps the previous face icons on the first three slots of
		// each reel.
		iconsSet = true;
		fadeValue = 1;
		// Stores each button's normal sprite so that ButtonsUp can restore it after a press.
		foreach (var item in buttonInfo) {
			if(item.sprite != null)
				item.buttonUp = item.sprite.GetComponent<SpriteRenderer>().sprite;
		}

		doubleWin = false;
		// currentBet indexes this array wherever a bet value is needed: bets 1 to maxBet.
		betAmounts = new float[maxBet];
		for (int i = 0; i < maxBet; i++)
			betAmounts[i] = i + 1;
		UpdateText();



	}
	
	public virtual void OnMouseUp ()
	{
		Debug.Log ("Drag ended!");
	}
	
	public virtual void OnMouseDown ()
	{
		Debug.Log ("MouseDown");
	}
	
	/// <summary>
	/// Per-frame driver; each block below checks its own flags and runs independently.
	/// </summary>
	public virtual void  Update () {
		// Executes if reel count has changed on Inspector
		if(prevIconCount != iconsPerReel)
			GenerateNewReels();
			
		// Generate new line
		
		if(generatingLine)
			GenerateNewLine();
			
		// A click goes to the slot buttons outside a bonus, and to the chests only in the in-scene
		// pick game while picks remain.
		if(Input.GetMouseButtonDown(0))
		{
			mouseButtonDown = true;
			if(!userData.inBonusGame)
				Click(Input.mousePosition);
	
			if(userData.inBonusGame && picks > 0 && !userData.inExternalBonusGame)
				ClickBonus(Input.mousePosition);
		}
		 if(Input.GetMouseButtonUp(0))
		{
			mouseButtonDown = false;
			ButtonsUp();
		}

		// A touch is taken only in its Began phase and only when no mouse press is active.
		// touching then stays set until three or four touches are seen, which clears it and raises
		// the buttons.
		if (Input.touchCount > 0 && touching == false && mouseButtonDown == false) 
		if (Input.GetTouch(0).phase == TouchPhase.Began && touching == false)
		{
			
			touching = true;
			if(!userData.inBonusGame)
				Click(Input.GetTouch(0).position);
			
			if(userData.inBonusGame && picks > 0 && !userData.inExternalBonusGame)
				ClickBonus(Input.GetTouch(0).position);
		}
			
		if(Input.touchCount == 3 || Input.touchCount == 4)
		{
			if(touching)
			{
				touching = false;
				ButtonsUp();
			}
		}
		
		// Alpha moves toward fadeValue by at most 1 per second, so a full fade takes one second.
		foreach (var item in bonusInfo.fadeObjects) {
			if(item.color.a != fadeValue)
			{
				float alpha = Mathf.MoveTowards(item.color.a, fadeValue, Time.deltaTime);
				Color color = item.color;
				color.a = alpha;
				item.color = color;
			}	
		}
		
		// Bonus music fades in at the same rate as the slot view fades out.
		if(userData.inBonusGame && bonusInfo.bonusBackground.audio.volume != 1 - fadeValue)
		{
			bonusInfo.bonusBackground.audio.volume = Mathf.MoveTowards(bonusInfo.bonusBackground.audio.volume, 1 - fadeValue, Time.deltaTime);
		}
		
		
		// Makes reels spin
		if(spinning)
		{
			// Reels move at a fixed 90 units per second toward a point reboundAmount below their
			// stop. MoveTowards lands exactly on that point, which the equality test below relies
			// on.
			curSpinSpeed = 90;
			for(int i = 0; i < numOfReels; i++)
			{
				if(reelInfo[i].spinning)
				{
					float posY = Mathf.MoveTowards(reelInfo[i].reel.transform.position.y, reelInfo[i].targetPosition - reboundAmount, curSpinSpeed * Time.deltaTime);
					Vector3 pos = reelInfo[i].reel.transform.position;
					pos.y = posY;
					reelInfo[i].reel.transform.position = pos;
				}
				
				// Each reel stops on its own. All reels share one speed, so a reel with a farther
				// target stops later, and StopReel treats the last reel's stop as the end of the
				// spin.
				if(reelInfo[i].reel.transform.position.y == reelInfo[i].targetPosition - reboundAmount && reelInfo[i].spinning == true)
					StopReel(i);
			}
		}
		
		// Activates winning lines
		if(displayWinningEffects)
		{
			// The coin shower runs while the displayed count (fluxCoins) is still catching up with
			// coins.
			effectsTimer += Time.deltaTime;
			if(userData.fluxCoins != userData.coins && coinShower.enableEmission == false)
				coinShower.enableEmission = true;
			
			if(userData.fluxCoins == userData.coins && coinShower.enableEmission == true)
				coinShower.enableEmission = false;
			
			foreach (var item in linesInfo.lineInfo) {
				if(item.winner)
				{
					// Allows winning anim lines to fade out and fade in
					if(effectsTimer < 0.75f && item.lineParent.activeSelf == false)
						item.lineParent.SetActive(true);
					
					// Winning lines show for 0.75 s of each 1 s cycle, and the timer wraps to 0 at
					// 1.
					if(effectsTimer > 0.75f)
					{
						if(item.lineParent.activeSelf)
							item.lineParent.SetActive(false);
						if(effectsTimer >= 1)
							effectsTimer = 0;
					}
				}
			}
		}
		
		// Scatters and free spins
		if(userData.scattersLeft > 0)
		{
			if(scatterCountObject.text != userData.scattersLeft.ToString())
				scatterCountObject.text = userData.scattersLeft.ToString();
			
			// Free spins count down only while no bonus is running or pending.
			if(!userData.inBonusGame && tempBonusState == 0)
				EngageScatters();
		}
		
		// Rebound: each frame, a stopped reel that is below its target closes reboundSpeed times
		// deltaTime of the remaining gap. At 10 and 60 frames per second, that is about a sixth of
		// the gap per frame.
		for(int i = 0; i < reelInfo.Length; i ++)
		{
			if(!reelInfo[i].spinning && reelInfo[i].reel.transform.position.y < reelInfo[i].targetPosition)
			{
				float posY = Mathf.Lerp(reelInfo[i].reel.transform.position.y, reelInfo[i].targetPosition, reboundSpeed * Time.deltaTime);
				Vector3 pos = reelInfo[i].reel.transform.position;
				pos.y = posY;
				reelInfo[i].reel.transform.position = pos;
			}
		}
		// Escape closes the first open popup in this order: double win, review, boost, out of
		// money. With no popup open, it quits.
		if(Input.GetKeyDown(KeyCode.Escape))
			if(doubleWin)
				doubleWin = false;
			else 
			if(userData.review)
				userData.review = false;
			else 
			if(isBoost)
				isBoost = false;
			else 
			if(isOutOfMoney)
				isOutOfMoney = false;
			else 
				Application.Quit ();

		if(userData.doubleWinPayout)
			doubleWinIdicator.SetActive(true);
		else
			doubleWinIdicator.SetActive(false);

		// Counts the boost down and shows it as mm:ss; at zero, ReSetMoreBonus restores the bonus
		// icon frequency.
		if(userData.isMoreBonus) {
			userData.moreBonusTimer-=Time.deltaTime;
			setDisplayedTimer(bonusTimerObject, userData.moreBonusTimer);
			if(userData.moreBonusTimer<=0)
				ReSetMoreBonus();
		}

	}
	
	/// <summary>
	/// Plays the frame list of one visible slot that StopReel marked canAnimate, waiting
	/// animatedFramesPerSecond seconds between frames. At the end it returns to frame 0 and clears
	/// the mark.
	/// </summary>
	public virtual IEnumerator CheckForAnimatedIcons (int r, int s) {
		SlotInfo info = reelInfo[r].slotOrder[s];
		if(info.canAnimate && iconInfo[info.ID].spriteAnimation.Length > 0)
			for(int i = 0; i < iconInfo[info.ID].spriteAnimation.Length; i++)
			{
				if(iconInfo[info.ID].spriteAnimation[i] != null && info.sprite)
					info.sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[info.ID].spriteAnimation[i];
					
				if(!spinning)
				{
					yield return new WaitForSeconds(iconInfo[info.ID].animatedFramesPerSecond);
					if(!spinning)	// Stops animation if new spin has been activated
						if(i == iconInfo[info.ID].spriteAnimation.Length - 1)
						{
							info.sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[info.ID].spriteAnimation[0];
							info.canAnimate = false;
						}
				}
			}
	}
		
	/// <summary>
	/// Calls the method named "Update" plus each display's function type, passing its TextMesh.
	/// Each enum name therefore needs a matching method, such as UpdateLineCount or UpdateTotalBet,
	/// on this object.
	/// </summary>
	public virtual void UpdateText() {
		foreach (var item in displayInfo) {
			gameObject.SendMessage("Update" + item.functionType.ToString(), item.textObject);
		}
	}
	
	public virtual void UpdateLineCount(TextMesh text) {
		text.text = lineCount.ToString ();
	}
	
	/// <summary>
	/// Shows the bet value, not its index: index 0 shows 1.
	/// </summary>
	public virtual void UpdateBetAmount(TextMesh text) {
		text.text = betAmounts[userData.currentBet].ToString();
	}
	
	/// <summary>
	/// Leaves the slot scene. With a fresh win pending it stakes that win in the Blackjack scene;
	/// otherwise it opens the leaderboard.
	/// </summary>
	public virtual void PayTable () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning)
		{
			// Static scores carry the coins and the last win into the next scene.
			Score.coins = userData.coins;
			BetScore.coins = totalPayout;    
			SaveData();
			if(userData.winDoubleBet)
			{
				userData.winDoubleBet=false;
				userData.isDoubleWinScene = true;
				// The staked win is taken off now; Start adds BetScore.coins back when
				// isDoubleWinScene brings the player back.
				userData.AddCoins(-totalPayout,false,userData.currentBet);
				Application.LoadLevel("Blackjack");

			}
			else
				Application.LoadLevel("LeaderBoardSampleScene");
		}
	}

	/// <summary>
	/// Starts a bonus round on request: tempBonusState 3 gives the pick game three picks, and the
	/// collect button (buttonInfo 8) is hidden.
	/// </summary>
	public virtual void CollectBonus () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning)
		{
			userData.setLastFreeBonus();
			tempBonusState = 3;
			userData.freeBonusActive = false;
			CallBonus();
			buttonInfo[8].sprite.SetActive(false);
		}
	}
	/// <summary>
	/// Blinks the collect button every 0.3 s for as long as the free bonus is on offer.
	/// </summary>
	public virtual IEnumerator ShowCollectBonus () {
		buttonInfo[8].sprite.SetActive(true);

		while (userData.freeBonusActive) {
			if(collectBonusButtonLight)
			{
				buttonInfo [8].sprite.GetComponent<SpriteRenderer> ().sprite = collectBonusButtonUpLight;
				collectBonusButtonLight = false;
			} else
			{
				buttonInfo [8].sprite.GetComponent<SpriteRenderer> ().sprite = buttonInfo [8].buttonUp;
				collectBonusButtonLight = true;
			}
			yield return new WaitForSeconds(0.3f);	
		}
	}
	/// <summary>
	/// Launches an external bonus. It plays the bonus intro, waits 4 s, zeroes the score the next
	/// scene fills, sets the flag Start checks on return, hides the HUD and loads the scene.
	/// Memory, Dice and HorceRace follow the same steps.
	/// </summary>
	public virtual IEnumerator Wheel () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning)
		{
			StartCoroutine(ExternalBonusFade());
			yield return new WaitForSeconds(4.0f);
			WheelScore.coins = 0;
			SaveData();
			userData.isWheelScene = true;
			HideUserData();
			Application.LoadLevel("WheelOfFortune");
		}
	}
	
	public virtual IEnumerator Memory () {
		if(!spinning && !userData.inBonusGame)
		{
			StartCoroutine(ExternalBonusFade());
			yield return new WaitForSeconds(4.0f);
			MemoryScore.coins = 0;
			SaveData();
			userData.isMemoryScene = true;
			HideUserData();
			Application.LoadLevel("memorygame_c#");
		}
	}

	/// <summary>
	/// Uses the memory score and flag, so Start credits a dice result through its memory branch.
	/// </summary>
	public virtual IEnumerator Dice () {
		if(!spinning && !userData.inBonusGame)
		{
			StartCoroutine(ExternalBonusFade());
			yield return new WaitForSeconds(4.0f);
			MemoryScore.coins = 0;
			SaveData();
			userData.isMemoryScene = true;
			HideUserData();
			Application.LoadLevel("demoDice");
		}
	}
	
	public virtual IEnumerator HorceRace () {
		if(!spinning && !userData.inBonusGame)
		{
			StartCoroutine(ExternalBonusFade());
			yield return new WaitForSeconds(4.0f);
			BetScore.coins = 0;
			BetScore.isBetGame = false;
			SaveData();
			userData.isHorceRace = true;
			HideUserData();
			Application.LoadLevel("HorseRaceGame");
		}
	}
	
	/// <summary>
	/// Stays blank while nothing has been won on this spin.
	/// </summary>
	public virtual void UpdateTotalWin (TextMesh text) {
		if(totalPayout == 0)
			text.text = string.Empty;
		else
			text.text = totalPayout.ToString();
	} 
	
	/// <summary>
	/// Total stake is lines times bet value: 5 lines at bet index 2 shows 15.
	/// </summary>
	public virtual void UpdateTotalBet (TextMesh text) {
		float tempBet = lineCount * betAmounts[userData.currentBet];
		text.text = tempBet.ToString();
	}
	
	/// <summary>
	/// Greys every button except pay table, lobby and settings; LightenButtons turns all of them
	/// back to white.
	/// </summary>
	public virtual void DarkenButtons () {
		foreach (var item in buttonInfo) {
			if(item.functionType != ButtonInfo.FunctionType.PayTable && 
				item.functionType != ButtonInfo.FunctionType.Lobby &&
				item.functionType != ButtonInfo.FunctionType.Settings &&
				item.sprite != null && item.sprite.GetComponent<SpriteRenderer>().material.color != Color.gray)
					item.sprite.GetComponent<SpriteRenderer>().material.color = Color.gray;
		}
	}
	public virtual void LightenButtons () {
		foreach (var item in buttonInfo) {
			if(item.sprite != null && item.sprite.GetComponent<SpriteRenderer>().material.color != Color.white)
				item.sprite.GetComponent<SpriteRenderer>().material.color = Color.white;
		}
	}
	
	public virtual void ButtonsUp () {
		foreach (var item in buttonInfo) {
			if(item.sprite != null)
				item.sprite.GetComponent<SpriteRenderer>().sprite = item.buttonUp;
		}
	}
	
	/// <summary>
	/// Raycasts up to 100 units from this object's camera and presses the button that is hit; the
	/// button's function type names the method to run.
	/// </summary>
	public virtual void Click (Vector3 position) {
		Ray ray = camera.ScreenPointToRay ( position );
		RaycastHit hit = new RaycastHit();
		
		if(Physics.Raycast(ray, out hit, 100.0f))
		{
			foreach (var item in buttonInfo) {
				if(item.sprite != null && hit.transform == item.sprite.transform) {
					item.sprite.GetComponent<SpriteRenderer>().sprite = item.buttonDown;
					// Spin is sent with its cost (lines times bet value) and is ignored while free
					// spins remain, because EngageScatters runs those.
					if(item.functionType == ButtonInfo.FunctionType.Spin) {
						if(userData.scattersLeft == 0)
							gameObject.SendMessage(item.functionType.ToString(), lineCount * betAmounts[userData.currentBet]);
					} else
						Invoke(item.functionType.ToString(), 0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Opens one chest in the pick game. It adds the chest's value to bonusWinnings, reveals it,
	/// swaps in the open sprite and disables the collider so the same chest cannot be picked again.
	/// </summary>
	public virtual void ClickBonus (Vector3 position) {
	
		Ray ray = bonusInfo.bonusCamera.ScreenPointToRay ( position );
		RaycastHit hit = new RaycastHit();
		
		if(Physics.Raycast(ray, out hit, 100.0f) && hit.transform.tag == "Item")
		{
			if(audioInfo.Length > 6 && audioInfo[6].audioClip)
			{
				bonusInfo.bonusCamera.audio.volume = audioInfo[6].audioVolume;
				bonusInfo.bonusCamera.audio.PlayOneShot(audioInfo[6].audioClip);
			}
			
			bonusWinnings += hit.collider.GetComponent<BonusObjectValue>().Value;
			hit.collider.GetComponent<BonusObjectValue>().displayValue = true;
			closedChest = hit.collider.GetComponent<SpriteRenderer>().sprite;
			hit.collider.GetComponent<SpriteRenderer>().sprite = openChest;
			hit.collider.enabled = false;
			picks --;
			bonusInfo.bonusAmountText.text = picks.ToString();
			
			// CheckPicks ends the round one second after the last pick.
			StartCoroutine(CheckPicks());
		}
	}
	
	/// <summary>
	/// The order matters. prevFaceIcons must refer to the old faces before UpdateIconsPerReel
	/// copies them onto the new slots, and only then does PopulateFaceIcons read the new visible
	/// slots into faceIcons.
	/// </summary>
	public virtual void GenerateNewReels () {
		StorePreviousFaceIcons();
		RemovePreviousReels();
		UpdateAmountOfReels();
		UpdateIconsPerReel();
		PopulateFaceIcons();
	}
	
	/// <summary>
	/// Selects all lines and the top bet, then spins at once.
	/// </summary>
	public virtual void MaxBet () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning)
		{
			lineCount = linesInfo.lineInfo.Length;
			userData.currentBet = maxBet -1;
			StartCoroutine(Spin(lineCount * betAmounts[userData.currentBet]));
		}
	}
	
	/// <summary>
	/// Resolves a spin before any reel moves. After a 0.4 s delay it takes the stake, rebuilds the
	/// reels and sets every line's payout; StopReel only pays what CalculatePayout has already
	/// decided.
	/// </summary>
	public virtual IEnumerator  Spin (float Deduction) {
		// The out-of-money popup opens below 10 coins, but the spin still goes ahead if the stake
		// is covered.
		if(userData.coins<10)
			isOutOfMoney = true;
		if(userData.winDoubleBet)
			setDefaultButtonLeaderBoard ();
		#region DoubleWinPopup
		// On every nextDoubleWinPopup-th spin the offer is shown instead; that spin is dropped and
		// the counter restarts.
		if(userData.doubleWinEnabled &&	 !userData.doubleWinPayout)
		{
			userData.counterDoubleWin++;
			if(userData.counterDoubleWin == userData.nextDoubleWinPopup)
			{
				doubleWin = true;
				userData.counterDoubleWin = 0;
				yield break;
			}
		}
		#endregion
		// EngageScatters passes 0 as Deduction for a free spin.
		if (!spinning && !userData.inBonusGame && !userData.scatterSpinning && userData && Deduction <= userData.coins) {
			effectsTimer = 0;
			totalPayout = 0;
			displayWinningEffects = false;
			coinShower.enableEmission = false;
			DarkenButtons();
			bigWin.SetActive(false);	
			UpdateText();
			
			audioInfo [0].audioClip = spinsAudio[spinsAudioCounter];
			spinsAudioCounter++;
			if (spinsAudioCounter > spinsAudio.Length - 1)
				spinsAudioCounter = 0;
			if(audioInfo.Length > 0 && audioInfo[0].audioClip)
			{
				audio.volume = audioInfo[0].audioVolume;
				audio.PlayOneShot(audioInfo[0].audioClip);
			}
			
			spinning = true;
			
			yield return new WaitForSeconds(0.4f);
			
			userData.coins -= Deduction;
			userData.fluxCoins = userData.coins;
			// Experience is based on the full stake, even on a free spin.
			userData.AddExperience(betAmounts[userData.currentBet] * lineCount);
			// The outcome is fixed here, before any reel moves.
			GenerateNewReels();
			CalculatePayout();
			for(int i = 0; i < numOfReels; i++)
			{
				// All reels are released together; each stops on its own when it reaches its
				// target.
				reelInfo[i].spinning = true;
				reelInfo[i].reel.audio.volume = audioInfo[1].audioVolume;
				reelInfo[i].reel.audio.rolloffMode = AudioRolloffMode.Linear;
				reelInfo[i].reel.audio.panLevel = 0;
			}
		}
	}
	
	/// <summary>
	/// Keeps the last result only once Awake has finished the first build; before that, iconsSet is
	/// false and every slot is random.
	/// </summary>
	public virtual void StorePreviousFaceIcons () {
		System.Array.Resize(ref prevFaceIcons, reelInfo.Length * 3);
		if(iconsSet)
			prevFaceIcons = faceIcons;
	}
	
	/// <summary>
	/// Reads the top three slots of each reel, which are the rows shown once it stops. For reel 1
	/// with 20 icons and difference 5, slots 24, 23 and 22 become rows 0, 1 and 2 at faceIcons 3, 4
	/// and 5.
	/// </summary>
	public virtual void PopulateFaceIcons () {
		System.Array.Resize(ref faceIcons, reelInfo.Length * 3);
		System.Array.Resize(ref faceSprites, reelInfo.Length * 3);
		
		for(int i = 0; i < reelInfo.Length; i++)
		{
			int temp = i * iconsPerReelDifference;
			faceIcons[i*3] = reelInfo[i].slotOrder[iconsPerReel + temp - 1].ID;
			faceSprites[i*3] = iconsPerReel + temp - 1;
			faceIcons[i*3+1] = reelInfo[i].slotOrder[iconsPerReel + temp - 2].ID;
			faceSprites[i*3+1] = iconsPerReel + temp - 2;
			faceIcons[i*3+2] = reelInfo[i].slotOrder[iconsPerReel + temp - 3].ID;
			faceSprites[i*3+2] = iconsPerReel + temp - 3;
		}
	}
	
	/// <summary>
	/// Scores the first lineCount lines from faceIcons. The counters match symbol minus 1, so
	/// numOfSymbols(x, 6) looks for ID 5, and every counter except strictNumOfSymbols treats IDs 6
	/// and 7 as wild. The chain takes the first test that passes, highest prize first.
	/// </summary>
	public virtual void CalculatePayout () {
		tempBonusState = 0;
		foreach (var item in linesInfo.lineInfo) {
			item.lineParent.SetActive(false);
			item.winningValue = 0;
			item.winner = false;
		}
	
		for(int x = 0; x < lineCount; x++)
		{
			bool bar = false;
			bool cherry = false;
	
			// The bonus needs three bonus icons (ID 8) or wilds (IDs 6 and 7) on a line; any played
			// line that has them leaves tempBonusState at 3.
			if(numOfSymbols(x,9) == 3)
				tempBonusState = 3;
			// Counts ID 7 on the line; a single one multiplies any win by 100.
			int sevenBlue = strictNumOfSymbols(x,8);
			
			int sevenRed = numOfSymbols(x,7);
			
			// Example: IDs 0, 3 and 6 pass no triple test, because the wild 6 gives at most 2
			// matches. anyCherry counts 0 and 6, so the line pays 4; at bet value 3 that is 12,
			// and the cell holding 3 is kept from animating.
			if(sevenRed == 3)
				linesInfo.lineInfo[x].winningValue = 50;
			else if( numOfSymbols(x,6) == 3)
				linesInfo.lineInfo[x].winningValue = 30;
			else if( numOfSymbols(x,5) == 3)
				linesInfo.lineInfo[x].winningValue = 25;
			else if( any7(x) == 3)
				linesInfo.lineInfo[x].winningValue = 20;
			else if( numOfSymbols(x,4) == 3)
				linesInfo.lineInfo[x].winningValue = 20;
			else if( numOfSymbols(x,3) == 3)
				linesInfo.lineInfo[x].winningValue = 15;
			else if( numOfSymbols(x,2) == 3)
				linesInfo.lineInfo[x].winningValue = 10;
			else if( anyBar(x) == 3 )
				linesInfo.lineInfo[x].winningValue = 8;
			else if( numOfSymbols(x,1) == 3)
				linesInfo.lineInfo[x].winningValue = 5;
			else if( anyCherry(x) == 2)
			{
				linesInfo.lineInfo[x].winningValue = 4;
				bar = true;
			}
			else if( anyCherry(x) == 1)
			{
				linesInfo.lineInfo[x].winningValue = 2;
				cherry = true;
			}
			else 
				linesInfo.lineInfo[x].winningValue = 0;
				
			if(linesInfo.lineInfo[x].winningValue != 0)
			{
				// 777 times 100
				if(sevenBlue > 0)
					linesInfo.lineInfo[x].winningValue = linesInfo.lineInfo[x].winningValue * 100;
				
				linesInfo.lineInfo[x].winningValue = linesInfo.lineInfo[x].winningValue * betAmounts[userData.currentBet];
				linesInfo.lineInfo[x].winner = true;
				
				linesInfo.lineInfo[x].winningIconIDs = new int[3];
				
				for(int i = 0; i < 3; i++)
				{
					// Each reel's winning row is the line's row on that reel (lineNumbers holds row +
					// 3 x reel). The value 4 points below the three visible rows, so StopReel
					// animates nothing on a blank reel.
					if(blankReel[i] == 0)
						linesInfo.lineInfo[x].winningIconIDs[i] = linesInfo.lineInfo[x].lineNumbers[i] - 3 * i;
					else	
						linesInfo.lineInfo[x].winningIconIDs[i] = 4;
				}
				
				// A cherry win animates only the cherries and wilds that made it.
				if(bar == true || cherry == true)
				{
					
					for(int i = 0; i < 3; i++)
					{
						curSymbol = faceIcons[linesInfo.lineInfo[x].lineNumbers[i]] + blankReel[i];
						if(curSymbol!= 0 && curSymbol!= 6 && curSymbol!= 7)
						{
							linesInfo.lineInfo[x].winningIconIDs[i] = 4;
						}
					}
				}
				
				// The double payout boost applies after the bet multiplier.
				if(userData.doubleWinPayout)
					linesInfo.lineInfo[x].winningValue *= 2;
			}
		}
	}
	
	/// <summary>
	/// Debug helper that forces line a to IDs 4, 5 and 5 on non-blank reels; CalculatePayout then
	/// finds any7 equal to 3 and pays 20 per bet unit.
	/// </summary>
	public virtual void testPayout (object a) {
	
		faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[0]] = 4;
		blankReel[0] = 0;
		faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[1]] = 5;
		blankReel[1] = 0;
		faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[2]] = 5;
		blankReel[2] = 0;
	}
	
	/// <summary>
	/// Counts cells on line a that hold ID symbol minus 1 or a wild 6 or 7; the 0.5 offset of a
	/// blank reel never matches.
	/// </summary>
	public virtual int numOfSymbols(object a, int symbol) {
		int count = 0;
		
		for(int i = 0; i < 3; i++)
		{
			curSymbol = faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[i]] + blankReel[i];
			if(curSymbol == symbol -1 || curSymbol == 6 || curSymbol == 7)
				count ++;
		}
		return count;
	}
	
	/// <summary>
	/// Same as numOfSymbols but without wilds.
	/// </summary>
	public virtual int strictNumOfSymbols (object a, int symbol) {
		int count = 0;
		
		for(int i = 0; i < 3; i++)
		{
			curSymbol = faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[i]] + blankReel[i];
			if(curSymbol == symbol -1)
				count ++;
		}
		return count;
	}
	
	/// <summary>
	/// Cherry group: ID 0 plus the wilds.
	/// </summary>
	public virtual int anyCherry (object a) {
		int count = 0;
		
		for(int i = 0; i < 3; i++)
		{
			curSymbol = faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[i]] + blankReel[i];
			if(curSymbol == 0 || curSymbol == 6 || curSymbol == 7)
				count ++;
		}
		return count;
	}
	
	
	/// <summary>
	/// Bar group: IDs 1, 2 and 3 plus the wilds, so a line of mixed bars pays.
	/// </summary>
	public virtual int anyBar (object a) {
		int count = 0;
		
		for(int i = 0; i < 3; i++)
		{
			curSymbol = faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[i]] + blankReel[i];
			if(curSymbol == 1 || curSymbol == 2 || curSymbol == 3 || curSymbol == 6 || curSymbol == 7)
				count ++;
		}
		return count;
	}
	
	/// <summary>
	/// Seven group: IDs 4 and 5 plus the wilds 6 and 7.
	/// </summary>
	public virtual int any7 (object a) {
		int count = 0;
		
		for(int i = 0; i < 3; i++)
		{
			curSymbol = faceIcons[linesInfo.lineInfo[System.Convert.ToInt32(a)].lineNumbers[i]] + blankReel[i];
			if(curSymbol == 4 || curSymbol == 5 || curSymbol == 6 || curSymbol == 7)
				count ++;
		}
		return count;
	}
	
	/// <summary>
	/// Called once per reel as it reaches its overshoot point. The call for the last reel settles
	/// the spin: it sums line wins, marks winning cells to animate, starts a bonus, pays out, adds
	/// free spins and restores the buttons.
	/// </summary>
	public virtual void StopReel (int key) {
		reelInfo[key].spinning = false;
		if(audioInfo.Length > 1 && audioInfo[1].audioClip)		
			reelInfo[key].reel.audio.PlayOneShot(audioInfo[1].audioClip);
		
		if(key == numOfReels -1) {
			spinning = false;
			curSpinSpeed = 0;
			audio.Stop();
			// This local sum is separate from the field totalPayout, which AddCoins below
			// increases.
			float totalPayout = 0;

			foreach (var item in linesInfo.lineInfo) {
				if(item.winningValue > 0) {
					totalPayout += item.winningValue;
				}
				
				if(item.winner) {
					for(int i = 0; i < item.winningIconIDs.Length; i ++) {
						// Both orders mark the same cells, slot Length minus 1 minus row on each
						// reel; only the order of visiting differs.
						if(payoutOrder == PayoutOrder.fromLeft)
							reelInfo[i].slotOrder[reelInfo[i].slotOrder.Length-1-item.winningIconIDs[i]].canAnimate = true;
						
						if(payoutOrder == PayoutOrder.fromRight)
							reelInfo[numOfReels-1-i].slotOrder[reelInfo[numOfReels-1-i].slotOrder.Length-1-item.winningIconIDs[numOfReels-1-i]].canAnimate = true;
					}
				}
			}
			
			if(tempBonusState > 0) {
				CallBonus();
			}
		
			// A big win needs more than 39 times the bet value: at bet 2, a total of 80 qualifies.
			if(totalPayout/betAmounts[userData.currentBet] > 39)
				displayWinningEffects = true;
		
			if(totalPayout>0){
				AddCoins(totalPayout,true);
				// A win makes the double-up button live and blinking; its normal sprites are saved
				// so setDefaultButtonLeaderBoard can put them back.
				userData.winDoubleBet =true;
				tempButtonUp = buttonInfo[5].buttonUp;
				tempButtonDown = buttonInfo[5].buttonDown;
				buttonInfo[5].buttonDown = winBetButtonDown;
				StartCoroutine(BlinkWinBet());


			}
			else {
				userData.winDoubleBet =false;
			}
		
			if(tempScatter > 0)
			{
				// New free spins wait 2 s before EngageScatters starts the first one.
				scatterTimer = 2;
				userData.scattersLeft += tempScatter;
				tempScatter = 0;
					
				// The scatter sound plays only when no bonus takes over.
				if(tempBonusState == 0 && specialAudio) {
					if(specialAudio.isPlaying)
						specialAudio.Stop();
					specialAudio.volume = audioInfo[2].audioVolume;
					specialAudio.PlayOneShot(audioInfo[2].audioClip);
				}
			}
					
			if(userData.scattersLeft == 0)
			LightenButtons();
					
			if(displayWinningEffects)
				StartCoroutine(ShowBigWin());
		
			// Checks the top three slots of each reel; only slots marked canAnimate play.
			for(int i = 0; i < reelInfo.Length; i ++) {
				StartCoroutine(CheckForAnimatedIcons(i, reelInfo[i].slotOrder.Length - 1));
				StartCoroutine(CheckForAnimatedIcons(i, reelInfo[i].slotOrder.Length - 2));
				StartCoroutine(CheckForAnimatedIcons(i, reelInfo[i].slotOrder.Length - 3));
			}
			
			UpdateText();	
		}
	}
	
	/// <summary>
	/// Rotates through the five bonus games. SetNextBonus advances bonusGame first, so a stored 5
	/// becomes 1 and starts the pick game, with picks taken from tempBonusState.
	/// </summary>
	public virtual void CallBonus () {
		SetNextBonus();
		if(userData.bonusGame == 1) {
			picks = tempBonusState;
			StartCoroutine(BonusFade());
		} else
		if(userData.bonusGame == 2){
			StartCoroutine(Wheel());
		} else
		if(userData.bonusGame == 3){
			StartCoroutine(Memory());
		}else
		if(userData.bonusGame == 4){
			StartCoroutine(Dice());
		}
		if(userData.bonusGame == 5){
			StartCoroutine(HorceRace());
		}
	}
	public virtual void SetNextBonus () {
		userData.bonusGame  = userData.bonusGame + 1;
		if(userData.bonusGame  >5)
			userData.bonusGame = 1;
	}
	
	/// <summary>
	/// Shows the big win banner for 2.5 s.
	/// </summary>
	public virtual IEnumerator  ShowBigWin () {
		bigWin.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		bigWin.SetActive(false);
	}
	
	/// <summary>
	/// Puts back the double-up button sprites saved by StopReel and stops its blinking by clearing
	/// winDoubleBet.
	/// </summary>
	public virtual void setDefaultButtonLeaderBoard () {
		buttonInfo[5].buttonUp = tempButtonUp;
		buttonInfo[5].buttonDown = tempButtonDown;
		buttonInfo[5].sprite.GetComponent<SpriteRenderer>().sprite = buttonInfo[5].buttonUp;
		userData.winDoubleBet=false;
	}
	/// <summary>
	/// Swaps between the lit and plain sprites every 0.3 s and keeps buttonUp in step, so a release
	/// during blinking shows the current state.
	/// </summary>
	public virtual IEnumerator BlinkWinBet (){
		while (userData.winDoubleBet) {
			if(winBetButtonLight)
			{
				buttonInfo [5].sprite.GetComponent<SpriteRenderer> ().sprite = winBetButtonUpLight;
				buttonInfo [5].buttonUp = winBetButtonUpLight;
				winBetButtonLight = false;
			} else {
				buttonInfo [5].sprite.GetComponent<SpriteRenderer> ().sprite = winBetButtonUp;
				buttonInfo [5].buttonUp = winBetButtonUp;
				winBetButtonLight = true;
			}
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	
	/// <summary>
	/// Runs every frame while free spins remain and no bonus is pending. The timer counts down only
	/// between spins and is held at 3 during one, so each free spin starts about 3 s after the
	/// previous one ends (2 s for the first).
	/// </summary>
	public virtual void EngageScatters () {
		if(scatterObject.activeSelf == false)
			scatterObject.SetActive(true);
			
		if(!spinning && !userData.inBonusGame)
			scatterTimer -= Time.deltaTime;
		
		if(spinning && scatterTimer != 3)
			scatterTimer = 3;
			
		if(scatterTimer < 0)
		{
			// Spin(0) charges nothing.
			StartCoroutine(Spin(0));
			scatterTimer = 3;
			userData.scattersLeft --;
			if(userData.scattersLeft == 0)
				scatterObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Intro to the in-scene pick game. It shows the pick count, shuffles the prize table and plays
	/// the bonus word, then after 3.1 s replaces the reels with the chest view.
	/// </summary>
	public virtual IEnumerator  BonusFade () {
		userData.inBonusGame = true;
		
		if(scatterObject.activeSelf)
			scatterObject.SetActive(false);
			
		bonusInfo.bonusAmountText.text = tempBonusState.ToString();
		
		bonusInfo.bonusInfoParent.SetActive(true);
		
		RandomArrangement(bonusInfo.winningAmounts);
		
		if(audio.isPlaying)
			audio.Stop();
		
		if(audioInfo.Length > 3)
			specialAudio.PlayOneShot(audioInfo[3].audioClip);
		
		bonusInfo.bonusText.animation.Play("ShowBonusWord");
			
		yield return new WaitForSeconds(3.1f);
		
		tempBonusState = 0;
		
		displayWinningEffects = false;
		
		coinShower.enableEmission = false;
		for (int i = 0; i<linesInfo.lineInfo.Length; i++){
			linesInfo.lineInfo[i].lineParent.SetActive(false);
		}
		
		// From this value, Update fades the slot objects out and the bonus music in.
		fadeValue = 0;

		userData.fluxCoins = userData.coins;

		foreach(var item in reelInfo){
			item.reel.SetActive(false);
		}
				
		if(audioInfo.Length > 4)
			specialAudio.PlayOneShot(audioInfo[4].audioClip);
		
		bonusInfo.bonusBackground.animation.Play("BonusStart");
		
		if(audioInfo.Length > 5)
		{
			bonusInfo.bonusBackground.audio.loop = true;
			bonusInfo.bonusBackground.audio.clip = audioInfo[5].audioClip;
			bonusInfo.bonusBackground.audio.Play();
		}
		// Each chest gets a shuffled prize times the bet value, so winningAmounts needs at least
		// as many entries as there are chests.
		for(int i = 0; i < bonusInfo.bonusItemInfo.Length; i ++) {
			bonusInfo.bonusItemInfo[i].@object.renderer.enabled = true;
			bonusInfo.bonusItemInfo[i].@object.collider.enabled = true;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().Value = bonusInfo.winningAmounts[i] * betAmounts[userData.currentBet];
		}
		yield return new WaitForSeconds(0.5f);	
		// The slot camera turns off after the fade has begun, leaving the bonus camera.
		slotCamera.GetComponent<Camera>().enabled = false;
	}	
	/// <summary>
	/// Intro for bonus games in other scenes. The flags it sets block both slot and chest clicks
	/// until EndExternalBonusGame clears them.
	/// </summary>
	public virtual IEnumerator  ExternalBonusFade () {
		userData.inBonusGame = true;
		userData.inExternalBonusGame = true;

		if(audio.isPlaying)
			audio.Stop();

		if(audioInfo.Length > 3)
			specialAudio.PlayOneShot(audioInfo[3].audioClip);

		bonusInfo.bonusText.animation.Play("ShowBonusWord");
		
		yield return new WaitForSeconds(3.1f);
		
		tempBonusState = 0;

		if(audioInfo.Length > 4)
			specialAudio.PlayOneShot(audioInfo[4].audioClip);
		
	}	
	
	/// <summary>
	/// Shuffles in place, swapping each position t with one drawn from 0 to t minus 1, so position
	/// t always receives an earlier element. For a, b, c: t 2 swaps c with a or b, then t 1 swaps
	/// the first two.
	/// </summary>
	public virtual void RandomArrangement (float[] values) {
		for (int t = values.Length - 1; t > 0; t--){
			int r = Random.Range (0, t);
			float tmp = values[t];
			values[t] = values[r];
			values[r] = tmp;
		}
	}

	
	public virtual IEnumerator  CheckPicks () {
		if(picks == 0)
		{
			yield return new WaitForSeconds(1);
			StartCoroutine(EndBonusGame());
		}
	}
	
	/// <summary>
	/// Closes the pick game. It reveals every chest's value for 2 s, hides them, plays the end
	/// animation and sound, then restores the slot view and credits bonusWinnings.
	/// </summary>
	public virtual IEnumerator  EndBonusGame () {
		picks = 0;
		if(userData.winDoubleBet)
			setDefaultButtonLeaderBoard ();

		bonusInfo.bonusInfoParent.SetActive(false);

		for(int i = 0; i < bonusInfo.bonusItemInfo.Length; i ++) {
			bonusInfo.bonusItemInfo[i].@object.renderer.enabled = false;
			bonusInfo.bonusItemInfo[i].@object.collider.enabled = false;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().displayValue = true;
		}

		yield return new WaitForSeconds(2);
		

		
		for(int i = 0; i < bonusInfo.bonusItemInfo.Length; i ++) {
			bonusInfo.bonusItemInfo[i].valueOpacity = 0;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().displayValue = false;
		}
		
		// Plays BonusEnd only when that clip exists.
		if(bonusInfo.bonusBackground.animation["BonusEnd"])
			bonusInfo.bonusBackground.animation.Play("BonusEnd");
		
		if(audioInfo.Length > 7 && audioInfo[7].audioClip)
		{
			specialAudio.audio.volume = audioInfo[7].audioVolume;
			specialAudio.audio.PlayOneShot(audioInfo[7].audioClip);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		
		
		
		
		userData.inBonusGame = false;
		userData.winDoubleBet = false;
		slotCamera.GetComponent<Camera>().enabled = true;
		
		fadeValue = 1f;
		AddCoins(bonusWinnings,true);
		displayWinningEffects = true;
		bonusWinnings = 0;
		UpdateText();
		
		if(bonusInfo.bonusBackground.audio.isPlaying)
			bonusInfo.bonusBackground.audio.Stop();
		
		foreach(var item in reelInfo){
			item.reel.SetActive(true);
		}
		
		CloseChest();
	}
	
	/// <summary>
	/// Every chest gets the sprite captured from the last opened chest, so all chests are expected
	/// to share one closed sprite.
	/// </summary>
	public virtual void CloseChest () {
		foreach (var item in bonusInfo.bonusItemInfo) {
			item.@object.GetComponent<SpriteRenderer>().sprite = closedChest;
		}
	}
	
	public virtual void EndExternalBonusGame () {
		ShowUserData();
		displayWinningEffects = true;
		userData.inBonusGame = false;
		userData.inExternalBonusGame = false;
	}
	
	/// <summary>
	/// Turns the HUD off by name lookup; ShowUserData turns it back on through the references Start
	/// keeps.
	/// </summary>
	public virtual void HideUserData () {
		GameObject.Find ("CoinInfo").SetActive(false);
		GameObject.Find ("ExpInfo").SetActive(false);
		GameObject.Find ("LevelInfo").SetActive(false);
	}
	
	public virtual void ShowUserData () {
		userData.objCoinInfo.SetActive(true);
		userData.objExpInfo.SetActive(true);
		userData.objLevelInfo.SetActive(true);
	}
	
	/// <summary>
	/// Line count wraps: past the maximum it goes to 1, and DecreaseLines goes from 1 back to the
	/// maximum.
	/// </summary>
	public virtual void IncreaseLines () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning)
		{
			if(lineCount < linesInfo.lineInfo.Length)
				lineCount ++;
			else
				lineCount = 1;
			
			UpdateText();
			
			SetVisuals();
		}
	}
	
	public virtual void DecreaseLines () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning)
		{
			if(lineCount > 1)
				lineCount --;
			else
				lineCount = linesInfo.lineInfo.Length;
			
			UpdateText();

			SetVisuals();
		}
	}
	
	public virtual void SetVisuals () {
		displayWinningEffects = false;
		for (int i = 1; i <linesInfo.lineInfo.Length + 1; i++) {
			if(i <= lineCount)
				linesInfo.lineInfo[i - 1].lineParent.SetActive(true);
			if(i > lineCount)
				linesInfo.lineInfo[i - 1].lineParent.SetActive(false);
		}
	}
	
	/// <summary>
	/// Bet index wraps from maxBet minus 1 to 0, and DecreaseBet wraps the other way.
	/// </summary>
	public virtual void IncreaseBet () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning) {
			if(userData.currentBet == maxBet - 1)
				userData.currentBet = 0;
			else
				userData.currentBet ++;
			testLog("Increase ");
			UpdateText();
		}
	}
	
	public virtual void DecreaseBet () {
		if(!spinning && !userData.inBonusGame && !userData.scatterSpinning) {
			if(userData.currentBet == 0) 
				userData.currentBet = maxBet -1;
			else
				userData.currentBet --;
			UpdateText();
		}
	}
	// Full line positions are generated, then positions for lines are generated from the 
	// reelInfo numbers defined in the inspector
	public virtual void GenerateLineInfo () {
		for(int r = 0; r < numOfReels; r ++)
		{
			for(int s = 0; s < 3; s ++)
			{	
				// Each anchor is the slot position shifted half an icon width along x and 0.5
				// along negative z; slot Length minus 1 minus s is row s.
				linePositions[r*3+s] = reelInfo[r].slotOrder[reelInfo[r].slotOrder.Length - 1 - s].sprite.transform.position + new Vector3(reelInfo[r].slotOrder[reelInfo[r].slotOrder.Length - 1 - s].size.x/2, 0, -0.5f);
			}
		}
			
		for(int i = 0; i < linesInfo.lineInfo.Length; i ++)
		{
			if(linesInfo.lineInfo[i].lineParent)
			{
				// Lines with set boxPositions greater than 0 require a whole set of new functions
				linesInfo.lineInfo[i].lineParent.SetActive(false);
				// Each line gets its own material, so setting its color does not tint the others.
				linesInfo.lineInfo[i].lineParent.renderer.material = new Material(linesInfo.lineShader);
				linesInfo.lineInfo[i].lineParent.renderer.sharedMaterial.color = linesInfo.lineInfo[i].thisColor;
				System.Array.Resize(ref linesInfo.lineInfo[i].lineNumbers, numOfReels);
				// lineNumbers turn the row on each reel into a faceIcons index (row plus 3 times
				// reel): rows 1, 0 and 2 give 1, 3 and 8.
				linesInfo.lineInfo[i].lineNumbers[0] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel;
				linesInfo.lineInfo[i].lineNumbers[1] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel + 3;
				linesInfo.lineInfo[i].lineNumbers[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel + 6;
				if(linesInfo.lineInfo[i].lineBoxPosition.x > 0)
					ReverseLineVisuals(i);
				else
					LineVisuals(i);
			}
		}
	}
	
	/// <summary>
	/// Run from Update after CreateLine. Builds an inactive line with a LineRenderer and one child
	/// segment per reel under a LineManager object, which is the layout LineVisuals expects.
	/// </summary>
	public virtual void GenerateNewLine () {
		GameObject temp;
		if(!lines) {
			temp = new GameObject();
			temp.name = "LineManager";
			lines = temp;
		}
		
		GameObject newLine = new GameObject();
		newLine.AddComponent("LineRenderer");
		newLine.name = "NewLine";
		
		for(int i = 0; i < numOfReels; i ++)
		{
			GameObject temp2 = new GameObject();
			temp2.AddComponent("LineRenderer");
			temp2.name = "Segment " + i.ToString();
			temp2.transform.parent = newLine.transform;
		}
		
		newLine.transform.parent = lines.transform;
		newLine.SetActive(false);
		generatingLine = false;
		
	}
	
	/// <summary>
	/// Draws from the line's box to the first reel's cell, then one child segment from each reel's
	/// cell to the next; the last segment runs 5 units past the third reel. lineParent needs one
	/// child LineRenderer per reel.
	/// </summary>
	public virtual void LineVisuals (int ID) {
		((LineRenderer)linesInfo.lineInfo[ID].lineParent.GetComponent(typeof(LineRenderer))).SetPosition(0,linesInfo.lineInfo[ID].lineBoxPosition+new Vector3(0.5f, 0, -0.5f));
		((LineRenderer)linesInfo.lineInfo[ID].lineParent.GetComponent(typeof(LineRenderer))).SetPosition(1,linePositions[linesInfo.lineInfo[ID].lineNumbers[0]]);
		((LineRenderer)linesInfo.lineInfo[ID].lineParent.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
		Transform previousParent = linesInfo.lineInfo[ID].lineParent.transform;
		for(int i = 0; i < numOfReels; i ++)
		{
			Transform obj = linesInfo.lineInfo[ID].lineParent.transform.GetChild(i);
			obj.renderer.material = previousParent.gameObject.renderer.sharedMaterial;
			((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetPosition(0,linePositions[linesInfo.lineInfo[ID].lineNumbers[i]]);
			((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			if(i < numOfReels - 1)
			{
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetPosition(1,linePositions[linesInfo.lineInfo[ID].lineNumbers[i+1]]);
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			else
			{
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetPosition(1,linePositions[linesInfo.lineInfo[ID].lineNumbers[i]]+new Vector3(5,0,0));
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			previousParent = obj;
		}
	}
	
	/// <summary>
	/// Mirror of LineVisuals: it starts 0.5 left of the box and walks the reels from last to first,
	/// and the final segment ends numOfReels units left of the first reel.
	/// </summary>
	public virtual void ReverseLineVisuals (int ID) {
		((LineRenderer)linesInfo.lineInfo[ID].lineParent.GetComponent(typeof(LineRenderer))).SetPosition(0,linesInfo.lineInfo[ID].lineBoxPosition-new Vector3(0.5f, 0, 0.5f));
		((LineRenderer)linesInfo.lineInfo[ID].lineParent.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
		Transform previousParent = linesInfo.lineInfo[ID].lineParent.transform;
		for(int i = numOfReels-1; i > -1; i --)
		{
			Transform obj = linesInfo.lineInfo[ID].lineParent.transform.GetChild(i);
			obj.renderer.sharedMaterial = previousParent.renderer.sharedMaterial;
			((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetPosition(0,linePositions[linesInfo.lineInfo[ID].lineNumbers[i]]);
			((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			if(i > 0)
			{
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetPosition(1,linePositions[linesInfo.lineInfo[ID].lineNumbers[i-1]]);
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			else
			{
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetPosition(1,linePositions[linesInfo.lineInfo[ID].lineNumbers[i]]-new Vector3(numOfReels,0,0));
				((LineRenderer)obj.GetComponent(typeof(LineRenderer))).SetWidth(linesInfo.lineWidth,linesInfo.lineWidth);
			}
			previousParent = obj;
		}
	}
	
	// Creates reels
	public virtual void UpdateAmountOfReels () {
		// Replaces every ReelInfo with a fresh, empty reel object parented here, each with its own
		// AudioSource for its stop sound.
		System.Array.Resize(ref reelInfo, numOfReels);
		for(int i = 0; i < numOfReels; i ++)
		{
			reelInfo[i] = new ReelInfo();
			reelInfo[i].reel = new GameObject();
			reelInfo[i].reel.name = "Reel " + i.ToString();
			reelInfo[i].reel.transform.parent = transform;
			reelInfo[i].reel.AddComponent("AudioSource");
			reelInfo[i].reel.audio.playOnAwake = false;
		}
	}
	
	// Creates sprites
	public virtual void UpdateIconsPerReel () {
		// Rebuilds each reel's slots; about half the reels come out blank (blankReel 0.5).
		for(int r = 0; r < reelInfo.Length; r ++)
		{
			if(Random.Range(0, 9.99f) > 5)
				blankReel[r] = 0.5f;
			else 
				blankReel[r] = 0;
				
			
			int temp = r * iconsPerReelDifference;
			System.Array.Resize(ref reelInfo[r].slotOrder, iconsPerReel + temp);
			
			for(int s = 0; s < iconsPerReel + temp; s ++)
			{
				reelInfo[r].slotOrder[s] = new SlotInfo();
				GameObject newSlot = new GameObject();
				newSlot.AddComponent("SpriteRenderer");
				newSlot.name = "Slot " + s.ToString();
				reelInfo[r].slotOrder[s].sprite = newSlot;
				
				reelInfo[r].slotOrder[s].sprite.transform.localScale = new Vector3(iconSize, iconSize, 1);
				
				if(iconInfo.Length > 0)
				{
					int generatedInt;
					while(true)
					{
						// Rejection sampling: an ID from 0 to iconInfo.Length minus 2 is kept with
						// chance 1 over frequency plus 1. Frequency 3 keeps about one draw in
						// four.
						generatedInt = Random.Range(0, iconInfo.Length - 1);		
						float frequency = (int)iconInfo[generatedInt].frequency + 1;
						float randMatch = Random.value;
						if(1/frequency > randMatch)
							break;
					}
					// On the first two reels, ID 7 becomes 8, so randomly drawn 7s land only on
					// the third reel.
					if(r == 0 || r == 1)
						if (generatedInt == 7)
							generatedInt = 8;

					if(!iconsSet)
						reelInfo[r].slotOrder[s].ID = generatedInt;

					if(iconsSet)
					{
						// Slots 0 to 2 carry the previous result in reverse, with slot 2 getting
						// row 0, so a new spin starts on the icons the last one stopped on.
						if(s < 3)
						{
							int temp2 = 2 - s;
							reelInfo[r].slotOrder[s].ID = prevFaceIcons[r*3 + temp2];
						}
						else	
							reelInfo[r].slotOrder[s].ID = generatedInt;
					}
					
					reelInfo[r].slotOrder[s].sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[reelInfo[r].slotOrder[s].ID].sprite;
					reelInfo[r].slotOrder[s].size = new Vector2(reelInfo[r].slotOrder[s].sprite.GetComponent<SpriteRenderer>().bounds.extents.x * 2, 
						reelInfo[r].slotOrder[s].sprite.GetComponent<SpriteRenderer>().bounds.extents.y * 2);
					// x places reel r at (r+1) times (width plus reelSpace), minus width times
					// 2.5, plus reelOffset; with width 2 that gives -1.9, 1.8 and 5.5. y stacks
					// slot s at s icon heights up the reel.
					reelInfo[r].slotOrder[s].sprite.transform.position = new Vector3((r+1)*(reelInfo[r].slotOrder[s].size.x + reelSpace) - 
																						(reelInfo[r].slotOrder[s].size.x * (numOfReels -0.5f)) + reelOffset,
																						reelInfo[r].reel.transform.position.y + s * reelInfo[r].slotOrder[s].size.y, 
																						0);
					
				}
				newSlot.transform.parent = reelInfo[r].reel.transform;
			}
			// Every reel starts one icon height below zero.
			RepositionReel(r, -reelInfo[r].slotOrder[0].size.y);
			// Value floats to create target position for reels upon stopping
			int value = iconsPerReel + temp - 2;
			// With icon height 1, 25 slots and a blank reel: -23 - 3.8 - 2.5 = -29.3.
			reelInfo[r].targetPosition = (reelInfo[r].slotOrder[0].size.y * -value) + reelOffsetY - (blankReel[r] * 2 * blankOffset);
		}
		

		
		// Lets Update detect a change to iconsPerReel.
		prevIconCount = iconsPerReel;
	}
	
	// Changes a reel's position by comparing it with the set attributes provided by reelInfo
	// in the inspector
	public virtual void RepositionReel (int ID, float yPos) {
		Vector3 temp = reelInfo[ID].reel.transform.position;
		temp.y = yPos;
		reelInfo[ID].reel.transform.position = temp;
	}

	public virtual void CreateLine () {
		generatingLine = true;
	}
		
	// Removes previous reels and slots for new reels and slots to generated on top of in lieu of updated
	// slider-based values from the inspector
	public virtual void RemovePreviousReels () {
		// DestroyImmediate removes the old slots and reels at once rather than at the end of the
		// frame, before the new ones are built.
		if(reelInfo.Length > 0)
			foreach (var item in reelInfo) {
				if(item.slotOrder.Length > 0)
					for(int i = 0; i < item.slotOrder.Length; i ++)
						DestroyImmediate(item.slotOrder[i].sprite);
				DestroyImmediate(item.reel);
			}
	}
	
	public virtual void Lobby () {
		Application.LoadLevel("Lobby");
	}
	
	#region Player Info Functions
	
	/// <summary>
	/// Credits the player and adds to totalPayout, which the total win display shows; Spin resets
	/// it to 0.
	/// </summary>
	public virtual void AddCoins (float amount, bool increment) {
		if(userData)
			userData.AddCoins(amount,increment,userData.currentBet);
		totalPayout += amount;
	}
	
	public virtual void AddExperience (float amount) {
		if(userData)
			userData.AddExperience(amount);
	}
	#endregion

	#region double Win & Boost
	/// <summary>
	/// Opens the boost popup, where OnGUI offers double payout or more bonus.
	/// </summary>
	public virtual void Boost(){

		if(userData)
			isBoost = true;

	}
	
	
	
	/// <summary>
	/// Draws the text four times, shifted one pixel left, right, up and down in outColor, then once
	/// in place in the original color, giving an outline.
	/// </summary>
	public static void DrawOutline (Rect position, string text, Color outColor) {
		Color temp=GUI.color ;
		GUI.color = outColor;
		position.x --;
		GUI.Label(position, text);
		position.x += 2;
		GUI.Label(position, text);
		position.x --;
		position.y --;
		GUI.Label(position, text);
		position.y += 2;
		GUI.Label(position, text);
		position.y --;
		GUI.color = temp;
		GUI.Label(position, text);
	}

	public virtual void OnGUI(){

		GUI.skin.label.alignment= TextAnchor.MiddleCenter;


		if (userData.inBonusGame) {
			foreach (var item in bonusInfo.bonusItemInfo) {
				if(item.@object){
					var data = item.@object.GetComponent<BonusObjectValue>();
					if(data.displayValue){
						Vector3 pp =   bonusInfo.bonusCamera.WorldToScreenPoint(item.@object.transform.position);

						// GUI y runs down from the top while screen points run up, hence the flip.
						Vector2 position = new Vector2(pp.x,Screen.height-pp.y);
						// Values fade in toward full opacity; EndBonusGame resets valueOpacity to
						// 0.
						item.valueOpacity = Mathf.Lerp(item.valueOpacity, 1, Time.deltaTime);
						
						GUI.color = new Color(1,1,1,item.valueOpacity);
						GUI.skin.label.fontSize = 20;
						DrawOutline(new Rect(position.x-50,position.y-35,100,50),data.Value.ToString(),Color.black);
					}
				}
				
			}
			
		}


		GUI.color = Color.white;
		if(doubleWin){
			// Popups are laid out for 480 by 800 and scaled to the screen: a 960 by 1600 screen
			// draws them at twice the size.
			float rx = Screen.width / native_width; 
			float ry = Screen.height / native_height;
			GUI.matrix = Matrix4x4.TRS (new Vector3 (0,0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
			GUI.BeginGroup(new Rect((native_width-480)/2, (native_height-800)/2, 480, 800), string.Empty,"Box");
			GUI.DrawTexture(new Rect(0,0,480,800), doubleWinImage);
			
			if (GUI.Button(new Rect(100,400,100,50), "Watch Now!")) {
				doubleWin =false;	
				// Accepting turns on the double payout and shows a video ad.
				userData.SetDoubleWinPayout();
				VideoAds();
			}
			if (GUI.Button(new Rect(276,400,100,50), "Not Now")) 
				doubleWin =false;
			

			if (GUI.Button(new Rect(180,487,120,50), "Don't Offer Again")) {
				userData.doubleWinEnabled = false;
				doubleWin =false;
			}

			GUI.EndGroup();
		}

		if(userData.review){
			float rx = Screen.width / native_width; 
			float ry = Screen.height / native_height;
			GUI.matrix = Matrix4x4.TRS (new Vector3 (0,0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
			GUI.BeginGroup(new Rect((native_width-480)/2, (native_height-800)/2, 480, 800), string.Empty,"Box");
			GUI.DrawTexture(new Rect(0,0,480,800), reviewImage);
			
			if (GUI.Button(new Rect(100,470,100,50), "Rate It Now")) {
				userData.review =false;	
				if (Application.platform == RuntimePlatform.Android)
				{ 
					Application.OpenURL("market://details?id=com.fenlalio.pay100xslots");
				} else
				{
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenlalio.pay100xslots");
				}
			}
			if (GUI.Button(new Rect(276,470,100,50), "No, Thanks")) 
				userData.review =false;
			GUI.EndGroup();
		}

		if(isBoost){
			float rx = Screen.width / native_width; 
			float ry = Screen.height / native_height;
			GUI.matrix = Matrix4x4.TRS (new Vector3 (0,0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
			GUI.BeginGroup(new Rect((native_width-440)/2, (native_height-760)/2, 440, 760), string.Empty,"Box");
			GUI.DrawTexture(new Rect(20,100,400,400), boostImage);
			if (GUI.Button(new Rect(300,260,100,50), "Double Payout")) {
				userData.SetDoubleWinPayout();
				isBoost =false;	
				VideoAds();
			}
			if (GUI.Button(new Rect(300,360,100,50), "More bonus")) {
				SetMoreBonus();
				isBoost =false;	
				VideoAds();
			}
			GUI.EndGroup();
		}


		if(isOutOfMoney){
			float rx = Screen.width / native_width; 
			float ry = Screen.height / native_height;
			GUI.matrix = Matrix4x4.TRS (new Vector3 (0,0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
			GUI.BeginGroup(new Rect((native_width-440)/2, (native_height-760)/2, 440, 760), string.Empty,"Box");
			GUI.DrawTexture(new Rect(0,0,440,760), outOfMoneyImage);
			if (GUI.Button(new Rect(170,410,100,50), "Get Coins!")) {
				isOutOfMoney = false;
				// Grants 500 coins together with a video ad.
				userData.AddCoins(500,false,userData.currentBet);
		
				VideoAds();
			}
			GUI.EndGroup();
		}
	}
	#endregion

	#region Save/Load
	/// <summary>
	/// Only marks the data as saved; Awake calls GetSavedData when this flag is set.
	/// </summary>
	public virtual void SaveData () {
		userData.dataSaved = true;
	}
	
	public virtual void GetSavedData () {
	}
	
	public virtual void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus)
			Debug.Log("Vegas " + "on pause " + pauseStatus + " save prefs");
		else
			Debug.Log("Vegas " + "on pause " + pauseStatus + " load prefs");
	}
	#endregion
	
	#region Misc
	
	public virtual IEnumerator Wait (float second) {
		yield return new WaitForSeconds(second);
	}


	/// <summary>
	/// Stores the bonus icon's original frequency only when the boost is not already on, so stacked
	/// boosts cannot store the raised value. The boost lasts 120 s, and ReSetMoreBonus puts the
	/// stored value back.
	/// </summary>
	public virtual void SetMoreBonus () {
		if(!userData.isMoreBonus)
			userData.tempBonusFrequency = (int)iconInfo [8].frequency;
		SetBonusFrequency();
		userData.isMoreBonus = true;
		bonusTimerObject.SetActive(true);
		userData.moreBonusTimer = 120;
	}
	public virtual void SetBonusFrequency () {
		iconInfo [8].frequency = IconInfo.Frequency.MostCommon;
	
	}
	public virtual void ReSetMoreBonus () {
		iconInfo [8].frequency = (IconInfo.Frequency)userData.tempBonusFrequency;
		userData.isMoreBonus = false;
		bonusTimerObject.SetActive(false);
	}
	/// <summary>
	/// Formats seconds as mm:ss; 125.7 gives 02:05.
	/// </summary>
	public virtual void setDisplayedTimer (GameObject @object, float timer) {
		int minutes = (int)(timer / 60);
		int seconds = (int)(timer % 60);
		
		string text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		@object.GetComponent<TextMesh>().text = text;
	}
	#endregion



	public virtual void VideoAds () {
		userData.ads.ShowVideo();
	}
	public virtual void InterstitialAds () {
		userData.ads.ShowInterstitial();
	}

	public virtual void Main () {
		blankReel[0] = 0.5f;
		Debug.Log("variable");
	}
}
