/*
 * Runs the title screen: after a short delay the logo opens and a light fades, then the screen
 * waits for a mouse release or a joystick A release. That release shows the gardens, fades out the
 * title and name, closes the logo and starts play a second later. If the score reports last
 * unlocked as 1, a spoken hint also repeats every 5 seconds until StopHinting. Reset rewinds the
 * screen to its opening state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class uiTitle : MonoBehaviour
{
	public uiSpeak speakS;

	public Renderer titleR;

	public Renderer nameR;

	public Renderer hintR;

	public Renderer lightR;

	public Renderer[] hideR;

	public Animation logoA;

	public TextAsset phrasesText;

	private string[] hints;

	private showScore scoreS;

	private bool started;

	private bool fading;

	private GameObject scoreO;

	private float hintTime;

	private bool flowerHinting;

	private float flowerHintTime;

	private bool opening;

	private bool hiding;

	private bool waiting;

	public virtual void Awake()
	{
		hintR.enabled = false;
		logoA.animation["open"].speed = 4f;
		logoA.animation["close"].speed = 6f;
		waiting = false;
	}

	public virtual void Start()
	{
		StartCoroutine(StartLogo(0.5f));
	}

	public virtual void Update()
	{
		if (!started && waiting)
		{
			if (Time.time > hintTime)
			{
				hintR.enabled = true;
			}
			if (Input.GetMouseButtonUp(0) || Input.GetButtonUp("JoyA") || Input.GetButtonUp("Joy2A"))
			{
				// scoreO must be found before StartGardens, which reads it. Entry 14 of the
				// newline-split phrases text, split on '§', becomes the hint list.
				scoreO = GameObject.Find("/_Score");
				StartGardens();
				hintR.enabled = false;
				string[] lines = phrasesText.text.Split('\n');
				hints = lines[14].Split('§');
				if (scoreO)
				{
					scoreS = (showScore)scoreO.GetComponent(typeof(showScore));
				}
				if (scoreS && scoreS.GetLastUnlocked() == 1)
				{
					flowerHinting = true;
					flowerHintTime = Time.time + 5f;
					speakS.InitHintText();
				}
				StartCoroutine(StartPlay(1f));
				logoA.Play("close");
				fading = true;
				started = true;
			}
		}
		if (opening)
		{
			Color color = lightR.material.color;
			// Alpha drops by the frame time, so a fully opaque light fades out in about one
			// second. Waiting and the 5-second hint timer begin only once the alpha reaches zero.
			color.a = lightR.material.color.a - Time.deltaTime;
			lightR.material.color = color;
			if (!(lightR.material.color.a > 0f))
			{
				opening = false;
				waiting = true;
				hintTime = Time.time + 5f;
			}
		}
		if (hiding)
		{
			// The renderers in hideR are switched off once the open animation passes 2 seconds.
			if (logoA.animation["open"].time > 2f)
			{
				foreach (Renderer hiddenR in hideR)
				{
					hiddenR.enabled = false;
				}
				hiding = false;
			}
		}
		if (fading)
		{
			// A new FadeTitle coroutine starts every frame while fading. Each one lowers the
			// alphas by one frame's time before its check, so the title takes about a second to
			// vanish.
			StartCoroutine(FadeTitle());
		}
		if (flowerHinting && !(Time.time <= flowerHintTime))
		{
			FlowerHint();
			flowerHintTime = Time.time + 5f;
		}
	}

	public virtual IEnumerator StartLogo(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		logoA.Play("open");
		opening = true;
		hiding = true;
	}

	public virtual IEnumerator FadeTitle()
	{
		Color titleColor = titleR.material.color;
		titleColor.a = titleR.material.color.a - Time.deltaTime;
		titleR.material.color = titleColor;
		Color nameColor = nameR.material.color;
		nameColor.a = nameR.material.color.a - Time.deltaTime;
		nameR.material.color = nameColor;
		if (!(titleR.material.color.a > 0f))
		{
			titleR.enabled = false;
			nameR.enabled = false;
			fading = false;
			yield return new WaitForSeconds(3f);
			logoA.gameObject.SetActive(false);
		}
	}

	public virtual void StartGardens()
	{
		gardenScore gardenS = null;
		if (scoreO)
		{
			gardenS = (gardenScore)scoreO.GetComponent(typeof(gardenScore));
		}
		if (gardenS)
		{
			gardenS.ShowGardens(true);
		}
	}

	public virtual IEnumerator StartPlay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (scoreS)
		{
			scoreS.StartPlay();
		}
	}

	public virtual IEnumerator Reset()
	{
		StartCoroutine(StartLogo(0f));
		logoA.gameObject.SetActive(true);
		started = false;
		waiting = false;
		fading = false;
		hintTime = Time.time + 5f;
		hintR.enabled = false;
		titleR.enabled = true;
		Color titleColor = titleR.material.color;
		titleColor.a = 1f;
		titleR.material.color = titleColor;
		// The name is restored after a one-frame-length wait, following the title.
		yield return new WaitForSeconds(Time.deltaTime);
		nameR.enabled = true;
		Color nameColor = nameR.material.color;
		nameColor.a = 1f;
		nameR.material.color = nameColor;
	}

	public virtual void FlowerHint()
	{
		speakS.InitHintText();
		// Random.Range with integers excludes its upper bound, so hint 0 is never spoken and the
		// list needs at least two entries.
		speakS.SpeakTextImmediately(hints[UnityEngine.Random.Range(1, hints.Length)]);
	}

	public virtual void StopHinting()
	{
		flowerHinting = false;
		Debug.Log("StopHinting " + flowerHinting);
	}
}
