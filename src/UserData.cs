/*
 * Keeps the player's profile (coins, level, experience and various bonus and double-win state) in
 * an object that survives scene loads. It mirrors the profile to PlayerPrefs and shows it in text
 * meshes. Awake seeds defaults on first run, loads saved values and sizes the experience bar.
 * Update counts the shown coins up to the real balance with sounds, checks every five seconds
 * whether the free-bonus period has passed, and runs down the double-win timer. AddCoins and
 * AddExperience save their values at once; SavePrefs writes the rest on pause or quit, and
 * LoadPrefs reads it back on resume.
 */
using System;
using UnityEngine;

[Serializable]
public class UserData : MonoBehaviour
{
	public TextMesh coinText;

	public TextMesh levelText;

	public TextMesh expText;

	public SpriteRenderer expBar;

	public AudioInfo[] audioInfo;

	public bool userIconsSet;

	public float coins;

	/// <summary>
	/// Shown coin count. Update raises it toward coins and snaps it down when coins is lower.
	/// </summary>
	public float fluxCoins;

	public int level;

	public float experience;

	[HideInInspector]
	public float lastLevelExperience;

	[HideInInspector]
	public float experienceToLevel;

	/// <summary>
	/// Count-up speed in coins per second. AddCoins sets it to speed*10, and Update raises it every
	/// frame.
	/// </summary>
	[HideInInspector]
	public int incrementMuliplier;

	[HideInInspector]
	public bool doubleWinEnabled;

	[HideInInspector]
	public bool doubleWinPayout;

	[HideInInspector]
	public int nextDoubleWinPopup;

	[HideInInspector]
	public int counterDoubleWin;

	[HideInInspector]
	public int currentBet;

	[HideInInspector]
	public bool dataSaved;

	[HideInInspector]
	public bool winDoubleBet;

	[HideInInspector]
	public bool boolAfterBet;

	[HideInInspector]
	public float coinsBet;

	public BetScore betScore;

	public WheelScore wheelScore;

	public MemoryScore memoryScore;

	[HideInInspector]
	public bool isDoubleWinScene;

	[HideInInspector]
	public bool isWheelScene;

	[HideInInspector]
	public bool isMemoryScene;

	[HideInInspector]
	public bool isHorceRace;

	[HideInInspector]
	public int reviewCounter;

	public bool review;

	/// <summary>
	/// Added to incrementMuliplier each frame, amount/500 + 4 from the last AddCoins. The int cast
	/// drops fractions, so 4.2 adds 4.
	/// </summary>
	private float fluxInc;

	public float doubleWinPayoutTimer;

	public float moreBonusTimer;

	/// <summary>
	/// Seconds since the last free-bonus check. Awake starts it at 4.6, so the first check comes
	/// about 0.4 s later.
	/// </summary>
	private float intervalTimer;

	public int tempBonusFrequency;

	public bool isMoreBonus;

	public float moreScatterTimer;

	public int tempScatterFrequency;

	public bool isMoreScatter;

	public int scattersLeft;

	public bool scatterSpinning;

	public float totalFreeCoins;

	public bool freeBonusActive;

	public int bonusGame;

	public bool inExternalBonusGame;

	public bool inBonusGame;

	public int interstitialCounter;

	public DateTime lastFreeBonusDate;

	private string lastFreeBonus;

	private int freeBonusPeriod;

	private int notificationPeriod;

	public Ads ads;

	public GameObject objCoinInfo;

	public GameObject objExpInfo;

	public GameObject objLevelInfo;

	public UserData()
	{
		this.doubleWinEnabled = true;
		this.betScore = new BetScore();
		this.wheelScore = new WheelScore();
		this.memoryScore = new MemoryScore();
		// 10800 s is three hours between free bonuses; 172800 s is two days, passed to
		// Notification.
		this.freeBonusPeriod = 10800;
		this.notificationPeriod = 172800;
	}

	public virtual void Awake()
	{
		Debug.Log("UserData Awake");
		this.ads = (Ads)this.gameObject.AddComponent("Ads");
		// The object persists across scene loads; Lobby.Start looks for an existing copy by name
		// before creating another.
		UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
		// A missing "Coins" key marks a first run: seed 500 coins, level 1 and a 1000-experience
		// threshold.
		if (!PlayerPrefs.HasKey("Coins"))
		{
			PlayerPrefs.SetFloat("Coins", 500);
			PlayerPrefs.SetInt("Level", 1);
			PlayerPrefs.SetFloat("Experience", 0);
			PlayerPrefs.SetFloat("LastLevelExperience", 0);
			PlayerPrefs.SetFloat("ExperienceToLevel", 1000);
			PlayerPrefs.SetInt("ReviewCounter", 1);
			PlayerPrefs.SetInt("BonusGame", 4);
			PlayerPrefs.SetInt("InterstitialCounter", 0);
		}
		// LoadPrefs runs after seeding so that a first run reads the defaults just written.
		this.LoadPrefs();
		this.intervalTimer = 4.6f;
		// GetTimePrefs saves the current time when no date is stored, so a fresh install waits a
		// full freeBonusPeriod.
		this.lastFreeBonusDate = this.GetTimePrefs("LastFreeBonus");
		this.reviewCounter = PlayerPrefs.GetInt("ReviewCounter");
		// review becomes true only on the launch where the stored counter is exactly 4. The
		// counter is then increased and saved on every Awake.
		if (this.reviewCounter == 4)
		{
			this.review = true;
		}
		Debug.Log(this.reviewCounter.ToString());
		this.reviewCounter += 1;
		PlayerPrefs.SetInt("ReviewCounter", this.reviewCounter);
		this.level = PlayerPrefs.GetInt("Level");
		this.experience = PlayerPrefs.GetFloat("Experience");
		this.lastLevelExperience = PlayerPrefs.GetFloat("LastLevelExperience");
		this.experienceToLevel = PlayerPrefs.GetFloat("ExperienceToLevel");
		// The display starts at the real balance, so no count-up plays at launch.
		this.fluxCoins = this.coins;
		Vector3 localScale = this.expBar.transform.localScale;
		// The bar scales from 0 to 148.5 with progress inside the current level. Experience 1500
		// between 1000 and 2000 gives 74.25.
		localScale.x = 148.5f * ((this.experience - this.lastLevelExperience) / (this.experienceToLevel - this.lastLevelExperience));
		this.expBar.transform.localScale = localScale;
		this.userIconsSet = false;
		this.UpdateUserInfo();
		this.SetNotification();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Moves the shown value incrementMuliplier coins per second toward coins, then raises that
		// rate so long count-ups speed up. With speed 5 and amount 1000 the rate starts at 50 and
		// grows by 6 per frame.
		if (this.fluxCoins < this.coins)
		{
			this.fluxCoins = Mathf.MoveTowards(this.fluxCoins, this.coins, this.incrementMuliplier * Time.deltaTime);
			this.incrementMuliplier = (int)(this.incrementMuliplier + this.fluxInc);
			this.coinText.text = this.fluxCoins.ToString("f0");
			// Starts the looping clip audioInfo[0] if nothing is playing, and swaps the clip only
			// when it differs.
			if (!this.audio.isPlaying)
			{
				if (this.audioInfo.Length > 0 && this.audio.clip != this.audioInfo[0].audioClip)
				{
					this.audio.clip = this.audioInfo[0].audioClip;
					this.audio.volume = this.audioInfo[0].audioVolume;
				}
				this.audio.loop = true;
				this.audio.volume = this.audioInfo[0].audioVolume;
				this.audio.Play();
			}
		}
		// A lower balance is not animated: the display drops to it at once.
		if (this.fluxCoins > this.coins)
		{
			this.fluxCoins = this.coins;
		}
		// Audio that is still looping marks the end of a count-up. It plays audioInfo[1] once, and
		// clearing loop keeps it from firing again.
		if (this.fluxCoins == this.coins)
		{
			if (this.audio.loop)
			{
				this.audio.loop = false;
				this.audio.clip = this.audioInfo[1].audioClip;
				this.audio.volume = this.audioInfo[1].audioVolume;
				this.audio.Play();
			}
		}
		// Checks only every five seconds and stops once the bonus is active. A last bonus 11000 s
		// ago gives 11000 > 10800, which activates it.
		if (!this.freeBonusActive)
		{
			this.intervalTimer += Time.deltaTime;
			if (this.intervalTimer > 5)
			{
				this.intervalTimer = 0;
				TimeSpan timeSpan = DateTime.Now.Subtract(this.lastFreeBonusDate);
				Debug.Log(timeSpan.TotalSeconds);
				if (timeSpan.TotalSeconds > this.freeBonusPeriod)
				{
					this.freeBonusActive = true;
					// Outside the machine's scene there is no "SlotCamera"; VegasSlots.Start shows
					// the button when the machine opens.
					GameObject slotCamera = GameObject.Find("SlotCamera");
					if (slotCamera)
					{
						slotCamera.SendMessage("ShowCollectBonus");
					}
				}
			}
		}
		// Runs down on frame time and calls ResetDoubleWinPayout at zero or below.
		if (this.doubleWinPayout)
		{
			this.doubleWinPayoutTimer -= Time.deltaTime;
			if (this.doubleWinPayoutTimer <= 0)
			{
				this.ResetDoubleWinPayout();
			}
		}
	}

	/// <summary>
	/// Adds amount, negative to spend, and saves the balance at once. When increment is false and
	/// amount is not negative, the display jumps to the new total and the finishing sound plays.
	/// Otherwise Update animates a gain or snaps down after a loss.
	/// </summary>
	public virtual void AddCoins(float amount, bool increment, int speed)
	{
		this.coins += amount;
		PlayerPrefs.SetFloat("Coins", this.coins);
		this.fluxInc = amount / 500 + 4;
		this.incrementMuliplier = speed * 10;
		if (!increment && amount >= 0)
		{
			this.fluxCoins = this.coins;
			this.audio.loop = false;
			this.audio.clip = this.audioInfo[1].audioClip;
			this.audio.volume = this.audioInfo[1].audioVolume;
			this.audio.Play();
		}
		this.UpdateUserInfo();
	}

	public virtual void AddExperience(float amount)
	{
		this.experience += amount;
		PlayerPrefs.SetFloat("Experience", this.experience);
		// Experience is cumulative and never reset. Each call raises the level at most once, and
		// each level doubles the threshold (1000, 2000, 4000). The old threshold becomes the bar's
		// zero point.
		if (this.experience >= this.experienceToLevel)
		{
			this.level += 1;
			this.lastLevelExperience = this.experienceToLevel;
			this.experienceToLevel *= 2f;
			PlayerPrefs.SetInt("Level", this.level);
			PlayerPrefs.SetFloat("LastLevelExperience", this.lastLevelExperience);
			PlayerPrefs.SetFloat("ExperienceToLevel", this.experienceToLevel);
		}
		this.UpdateUserInfo();
		Vector3 localScale = this.expBar.transform.localScale;
		localScale.x = 148.5f * ((this.experience - this.lastLevelExperience) / (this.experienceToLevel - this.lastLevelExperience));
		this.expBar.transform.localScale = localScale;
	}

	/// <summary>
	/// Shows fluxCoins rather than coins, so the text follows the count-up.
	/// </summary>
	public virtual void UpdateUserInfo()
	{
		this.coinText.text = this.fluxCoins.ToString("f0");
		this.levelText.text = this.level.ToString();
		this.expText.text = this.experience.ToString("f0") + " / " + this.experienceToLevel.ToString("f0");
	}

	/// <summary>
	/// Opens a 300-second double-win window that Update counts down.
	/// </summary>
	public virtual void SetDoubleWinPayout()
	{
		this.doubleWinPayout = true;
		Debug.Log("DoubleWinPayout set");
		this.doubleWinPayoutTimer = 300f;
	}

	public virtual void ResetDoubleWinPayout()
	{
		this.doubleWinPayout = false;
		Debug.Log("DoubleWinPayout reset");
	}

	/// <summary>
	/// Saves the session state and reschedules the notification before exit.
	/// </summary>
	public virtual void OnApplicationQuit()
	{
		Debug.Log("OnApplicationQuit");
		this.SavePrefs();
		this.SetNotification();
	}

	/// <summary>
	/// Writes the state that is not saved when it changes, then flushes PlayerPrefs to storage.
	/// </summary>
	public virtual void SavePrefs()
	{
		PlayerPrefs.SetFloat("Coins", this.coins);
		PlayerPrefs.SetFloat("CurrentBet", this.currentBet);
		PlayerPrefs.SetInt("BonusGame", this.bonusGame);
		PlayerPrefs.SetInt("InterstitialCounter", this.interstitialCounter);
		this.SetBoolPrefs("FreeBonusActive", this.freeBonusActive);
		this.SetBoolPrefs("DoubleWinPayout", this.doubleWinPayout);
		PlayerPrefs.SetFloat("DoubleWinPayoutTimer", this.doubleWinPayoutTimer);
		this.SetBoolPrefs("IsMoreBonus", this.isMoreBonus);
		PlayerPrefs.SetInt("TempBonusFrequency", this.tempBonusFrequency);
		PlayerPrefs.SetFloat("MoreBonusTimer", this.moreBonusTimer);
		this.SetBoolPrefs("IsMoreScatter", this.isMoreScatter);
		PlayerPrefs.SetInt("TempScatterFrequency", this.tempScatterFrequency);
		PlayerPrefs.SetFloat("MoreScatterTimer", this.moreScatterTimer);
		PlayerPrefs.Save();
		Debug.Log("User prefs saved");
	}

	/// <summary>
	/// Reads back what SavePrefs writes; Awake reads level and experience itself. Missing keys read
	/// as 0 or false.
	/// </summary>
	public virtual void LoadPrefs()
	{
		this.coins = PlayerPrefs.GetFloat("Coins");
		// CurrentBet is stored as a float and truncated back to an int.
		this.currentBet = (int)PlayerPrefs.GetFloat("CurrentBet");
		this.bonusGame = PlayerPrefs.GetInt("BonusGame");
		this.interstitialCounter = PlayerPrefs.GetInt("InterstitialCounter");
		this.freeBonusActive = this.GetBoolPrefs("FreeBonusActive");
		this.doubleWinPayoutTimer = PlayerPrefs.GetFloat("DoubleWinPayoutTimer");
		this.doubleWinPayout = this.GetBoolPrefs("DoubleWinPayout");
		this.isMoreBonus = this.GetBoolPrefs("IsMoreBonus");
		this.tempBonusFrequency = PlayerPrefs.GetInt("TempBonusFrequency");
		this.moreBonusTimer = PlayerPrefs.GetFloat("MoreBonusTimer");
		this.isMoreScatter = this.GetBoolPrefs("IsMoreScatter");
		this.tempScatterFrequency = PlayerPrefs.GetInt("TempScatterFrequency");
		this.moreScatterTimer = PlayerPrefs.GetFloat("MoreScatterTimer");
		Debug.Log("User prefs loaded");
	}

	/// <summary>
	/// Saves on pause and reloads on resume, overwriting the values in memory, then reschedules the
	/// notification either way.
	/// </summary>
	public virtual void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			this.SavePrefs();
			Debug.Log("User on pause " + pauseStatus + " save prefs");
		}
		else
		{
			this.LoadPrefs();
			Debug.Log("User on pause " + pauseStatus + " load prefs");
		}
		this.SetNotification();
	}

	/// <summary>
	/// Stores booleans as 1 or 0. GetBoolPrefs counts only 1 as true, so a missing key reads as
	/// false.
	/// </summary>
	public virtual void SetBoolPrefs(string prefs, bool value)
	{
		if (value)
		{
			PlayerPrefs.SetInt(prefs, 1);
		}
		else
		{
			PlayerPrefs.SetInt(prefs, 0);
		}
	}

	public virtual bool GetBoolPrefs(string prefs)
	{
		return PlayerPrefs.GetInt(prefs) == 1;
	}

	/// <summary>
	/// Stores the date as the decimal text of its ToBinary value, which keeps its DateTimeKind.
	/// </summary>
	public virtual void SetTimePrefs(string prefs, DateTime value)
	{
		this.lastFreeBonus = value.ToBinary().ToString();
		PlayerPrefs.SetString(prefs, this.lastFreeBonus);
	}

	/// <summary>
	/// An empty or missing value is replaced by the current time and saved before parsing.
	/// </summary>
	public virtual DateTime GetTimePrefs(string prefs)
	{
		this.lastFreeBonus = PlayerPrefs.GetString(prefs);
		if (this.lastFreeBonus == string.Empty)
		{
			this.lastFreeBonus = DateTime.Now.ToBinary().ToString();
			PlayerPrefs.SetString(prefs, this.lastFreeBonus);
		}
		return DateTime.FromBinary(long.Parse(this.lastFreeBonus));
	}

	/// <summary>
	/// Restarts the free-bonus period from now and saves it. Update re-checks the period only while
	/// freeBonusActive is false.
	/// </summary>
	public virtual void setLastFreeBonus()
	{
		this.lastFreeBonusDate = DateTime.Now;
		this.SetTimePrefs("LastFreeBonus", this.lastFreeBonusDate);
	}

	/// <summary>
	/// Called from Awake, pause, resume and quit, each time with the two-day notificationPeriod.
	/// </summary>
	public virtual void SetNotification()
	{
		Notification.SetNotification(this.notificationPeriod);
		Debug.Log("Notification set");
	}

	public virtual void Main()
	{
		// counterDoubleWin starts ten below nextDoubleWinPopup, at 15.
		this.nextDoubleWinPopup = 25;
		this.counterDoubleWin = this.nextDoubleWinPopup - 10;
		Debug.Log("UserData variable");
	}
}
