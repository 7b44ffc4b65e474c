/*
 * Runs the garden's score sequence after a flower. On the first Update it reads the saved results
 * from PlayerPrefs, passes them to the garden, column and rate scorers, stores the best rates and
 * any newly unlocked flower, then opens the garden. After startDelay, play either goes straight to
 * the dial when there is no new score, or runs through timed phases: 1 grows the garden, 2 shows
 * the rate (begun by StartRating) and 3 turns the camera (begun by ShowCurrent). Update drives the
 * active phase with a 0-to-1 fraction, and when a phase ends it shows Next, or after phase 3 opens
 * the dial.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

[Serializable]
public class showScore : MonoBehaviour
{
	public float growTime = 4f;
	public float rateTime = 4f;
	public float turnTime = 2f;
	public float startDelay = 1f;
	/// <summary>
	/// Without a purchase, unlocking stops once lastUnlocked reaches this count, so with 3 only
	/// flowers 1 to 3 open.
	/// </summary>
	public int freeFlowers = 3;
	private gardenScore gardenS;
	private columnScore columnS;
	private rateScore rateS;
	private kissScore kissS;
	private cameraControl controlS;
	private cameraMotion motionS;
	private bigButton buttonS;
	private fadeGarden fadeS;
	private gardenParticles particlesS;
	private MixerInterface mixerS;
	private gardenMusic musicS;
	private uiDisplay displayS;
	private uiTapping tapS;
	private uiSystem systemS;
	private uiTitle titleS;
	private b bS;
	/// <summary>
	/// Stays true unless uiSystem reports otherwise in Start or through GamePurchased.
	/// </summary>
	private bool purchased = true;
	private bool opened;
	private bool newScore;
	private bool newUnlock;
	private bool party;
	/// <summary>
	/// -1 means there is no flower result to score.
	/// </summary>
	private int flowerID = -1;
	private int lastUnlocked;
	private int newRate;
	private int[] rates;
	private float[] flowers;
	private float[] gardens;
	/// <summary>
	/// 0 is idle, 1 grow, 2 rate, 3 turn; Update advances only a nonzero phase, with timer counting
	/// up from its start.
	/// </summary>
	private int phase;
	private float timer;

	public virtual void Start()
	{
		gardenS = GetComponent<gardenScore>();
		columnS = GetComponent<columnScore>();
		rateS = GetComponent<rateScore>();
		kissS = GetComponent<kissScore>();
		controlS = Find<cameraControl>("/Camera Base");
		motionS = Find<cameraMotion>("/Camera Base");
		buttonS = Find<bigButton>("/Buttons");
		fadeS = Find<fadeGarden>("/Fade");
		particlesS = Find<gardenParticles>("/Garden Particles");
		mixerS = Find<MixerInterface>("/Music in Garden");
		musicS = Find<gardenMusic>("/Music in Garden");
		displayS = Find<uiDisplay>("/__UI");
		tapS = Find<uiTapping>("/__UI");
		systemS = Find<uiSystem>("/__UI");
		titleS = Find<uiTitle>("/__UI");
		bS = Find<b>("/_System");
		if ((bool)systemS)
		{
			purchased = systemS.GamePurchased(this);
		}
		// At least flower 1 counts as unlocked, even with no saved value.
		lastUnlocked = Mathf.Clamp(PlayerPrefs.GetInt("unlocked", 1), 1, 12);
	}

	/// <summary>
	/// Logs and returns null when the path finds no object; GetComponent likewise gives null when
	/// the object lacks T.
	/// </summary>
	private T Find<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		if (!go)
		{
			Debug.Log("showScore did not find " + path);
			return null;
		}
		return go.GetComponent<T>();
	}

	public virtual void Update()
	{
		// The first Update, so every collaborator has had its Start.
		if (!opened)
		{
			opened = true;
			TakeScore();
			Open();
		}
		if (phase == 0)
		{
			return;
		}
		timer += Time.deltaTime;
		// Example: in phase 2 with rateTime 4, after 1 second f is 0.25 and kissS gets 0.5 as its
		// doubled, clamped fraction.
		float duration = phase == 1 ? growTime : (phase == 2 ? rateTime : turnTime);
		float f = Mathf.Clamp01(timer / duration);
		if (phase == 1)
		{
			columnS.Timer(f, true);
			gardenS.Timer(f);
			displayS.GrowBorder(f);
		}
		else if (phase == 2)
		{
			rateS.Timer(f);
			kissS.Timer(f, Mathf.Clamp01(f * 2f), true);
		}
		else
		{
			if (newUnlock)
			{
				motionS.TurnToUnlockedFlower(f);
			}
			motionS.ZoomOutAndMoveToCenter(f, true);
		}
		if (f >= 1f)
		{
			// phase is cleared before acting, so the end step of a finished phase runs only once.
			int done = phase;
			phase = 0;
			if (done == 3)
			{
				// After an unlock the dial opens on the new flower, so finishing flower 4 with an
				// unlock dials flower 5.
				Dial(newUnlock ? flowerID + 1 : flowerID);
			}
			else
			{
				displayS.ShowNext(true);
			}
		}
	}

	public virtual void TakeScore()
	{
		// Each list has 13 slots, indexed directly by flower ID 1 to 12.
		rates = ParseInts(PlayerPrefs.GetString("rates", string.Empty));
		flowers = Parse(PlayerPrefs.GetString("flowers", string.Empty));
		gardens = Parse(PlayerPrefs.GetString("gardens", string.Empty));
		// -666 is the value written back at the end, so only an ID from 1 to 12, set on entering a
		// flower, counts as a new score.
		int current = PlayerPrefs.GetInt("current", -666);
		newScore = current >= 1 && current <= 12;
		flowerID = newScore ? current : -1;
		float delight = newScore ? PlayerPrefs.GetFloat("delight", 0f) : 0f;
		int seeds = newScore ? PlayerPrefs.GetInt("seeds", 0) : 0;
		float climaxTime = PlayerPrefs.GetFloat("climaxTime", 0f);
		gardenS.Data(flowerID, newScore ? gardens[flowerID] : 0f, seeds, newScore, gardens, lastUnlocked);
		float[] column = columnS.Data(flowerID, newScore ? flowers[flowerID] : 0f, delight, newScore, flowers);
		// A negative first value from columnS keeps the stored flower value unchanged.
		if (newScore && column[0] >= 0f)
		{
			flowers[flowerID] = column[0];
		}
		// rate[0] is the new rate, and rate[1] equal to 1 marks a party.
		int[] rate = rateS.Data(flowerID, newScore ? rates[flowerID] : 3, delight, newScore, rates, climaxTime);
		newRate = rate[0];
		party = rate[1] == 1;
		if (newScore)
		{
			// Keeps the best rate per flower, so a weaker replay never lowers it.
			rates[flowerID] = Mathf.Max(rates[flowerID], newRate);
			// Only a rate of 1 or more on the newest unlocked flower opens the next one, up to
			// flower 12.
			if (flowerID == lastUnlocked && newRate >= 1 && lastUnlocked < 12 && (purchased || lastUnlocked < freeFlowers))
			{
				lastUnlocked++;
				newUnlock = true;
			}
		}
		Debug.Log("showScore flower " + flowerID + " rate " + newRate + " unlocked " + lastUnlocked + (party ? " party" : string.Empty));
		PlayerPrefs.SetInt("unlocked", lastUnlocked);
		PlayerPrefs.SetString("rates", bS.ArrayToString(rates));
		PlayerPrefs.SetString("flowers", bS.ArrayToString(flowers));
		PlayerPrefs.SetString("gardens", bS.ArrayToString(gardens));
		// Resetting current makes a later garden visit without entering a flower show no new
		// score.
		PlayerPrefs.SetInt("current", -666);
		PlayerPrefs.Save();
	}

	public virtual void Open()
	{
		controlS.Open(lastUnlocked);
		buttonS.Open(lastUnlocked, 0f);
		float overall = 0f;
		// Averages the clamped state of gardens 1 to 12; six full gardens give 0.5.
		for (int i = 1; i < 13; i++)
		{
			overall += Mathf.Clamp01(gardens[i]) / 12f;
		}
		particlesS.InitParticles(overall);
		fadeS.FadeStart(true);
		mixerS.InitMusic(false);
		// The second flag is false only after a scored flower rated 0.
		musicS.GardenMusic(true, !newScore || newRate > 0);
		// Back from a flower the title is gone, so nobody else starts play.
		if (!titleS || !titleS.logoA || !titleS.logoA.gameObject.activeInHierarchy)
		{
			StartCoroutine(PlayLater(startDelay));
		}
	}

	public virtual IEnumerator PlayLater(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		gardenS.ShowGardens(true);
		StartPlay();
	}

	public virtual int GetLastUnlocked()
	{
		return lastUnlocked;
	}

	public virtual bool GetNewScore()
	{
		return newScore;
	}

	public virtual void StartPlay()
	{
		// With no new score the phases are skipped: the camera goes straight to the last unlocked
		// flower and the dial opens.
		if (!newScore)
		{
			motionS.TurnToCurrent(lastUnlocked);
			motionS.ResetTopDown();
			motionS.ZoomOutAndMoveToCenter(1f, true);
			Dial(lastUnlocked);
			tapS.SkipScore();
			return;
		}
		controlS.StopControl();
		motionS.TurnToCurrent(flowerID);
		motionS.ZoomAndTilt(1f);
		displayS.StartGardenFocus();
		StartPhase(1);
	}

	public virtual void StartRating()
	{
		displayS.ShowFakeNext(true);
		StartPhase(2);
	}

	public virtual void ShowCurrent()
	{
		if (!newScore)
		{
			return;
		}
		displayS.ShowFakeNext(true);
		rateS.RemoveRateObjects();
		fadeS.Fade(0f, false);
		motionS.ResetTopDown();
		StartPhase(3);
	}

	private void StartPhase(int thisPhase)
	{
		phase = thisPhase;
		timer = 0f;
	}

	public virtual void Dial(int selected)
	{
		// A party rate ends its party mode before the dial is set up.
		if (party)
		{
			motionS.EndParty();
			musicS.EndParty();
			displayS.EndParty();
			controlS.EndPartyInit(true);
		}
		else
		{
			controlS.Init(true);
		}
		// The view switch is offered only once more than one flower is unlocked.
		displayS.ShowViewSwitch(true, lastUnlocked > 1);
		displayS.ShowPauseButton(true);
		displayS.ShowNext(true);
		// The dial starts on a selected flower, so Next enters it.
		buttonS.ShowViewSwitch(true);
		buttonS.StartButt(true);
		buttonS.TouchButt(selected, 0f);
	}

	public virtual void StopZoom()
	{
		// Stops the running phase without its end step and cancels a PlayLater still waiting.
		phase = 0;
		StopAllCoroutines();
		motionS.StopPartyTurning();
	}

	public virtual void GamePurchased(bool thisPurchased)
	{
		purchased = thisPurchased;
	}

	/// <summary>
	/// A saved list of 13 comma-separated values; missing or unreadable entries are 0.
	/// </summary>
	public static float[] Parse(string text)
	{
		// Values read with the invariant culture, so the decimal mark is a dot; "0.5,1" fills
		// slots 0 and 1 and leaves the rest at 0, and parts past 13 are ignored.
		float[] values = new float[13];
		string[] parts = text.Split(',');
		for (int i = 0; i < parts.Length && i < 13; i++)
		{
			float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
		}
		return values;
	}

	private static int[] ParseInts(string text)
	{
		float[] values = Parse(text);
		int[] ints = new int[13];
		for (int i = 0; i < 13; i++)
		{
			// The cast truncates toward zero, so a stored 2.9 reads as rate 2.
			ints[i] = (int)values[i];
		}
		return ints;
	}
}
