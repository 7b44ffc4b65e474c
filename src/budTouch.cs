/*
 * Drives one flower bud's look, animation, sound and particles by switching which renderers are
 * enabled for its closed, cold, aroused, teased and bloomed states. InitFlower sets per-flower
 * data once, Init resets the bud for a stage and arousal level, and Bloom, Tease, Bounce,
 * RandomBuddy and AllBloom then move it between looks. The shared flags aroused, cold, teasing and
 * climax decide which branch BloomNow and PlaySound take. StopAllCoroutines in Init and
 * RandomBuddy cancels any delayed change still pending. The component's enabled flag gates Update,
 * which glides the seed while seeding.
 */
using UnityEngine;
using System.Collections;

public class budTouch : MonoBehaviour{
	public Renderer closedR;
	public Renderer[] openR;
	public Renderer[] teaseR;
	public Renderer grabR;
	public Renderer arousedR;
	public Renderer coldR;
	public Animation openAnim;
	public Animation budAnim;
	public AudioClip[] touchSounds;
	public AudioClip[] popSounds;
	public AudioClip coldSound;
	public AudioClip[] coldSounds;
	public float coldSoundsVolume = 1;
	public GameObject bloomO;
	public ParticleSystem coldTouchP;
	public ParticleSystem heavenlyP;
	private SphereCollider sensor;
	/// <summary>
	/// Sensor radius captured in Awake; Tease restores it.
	/// </summary>
	public float myRadius;
	private Renderer ren;
	private float endTime;
	private bool teasing;
	private Transform seedT;
	private Transform seedTargetT;
	private bool seeding;
	private bool opened;
	private bool aroused;
	private float arousedSpeed;
	private Transform buddiesT;
	private bool climax;
	private bool cold;
	private int stage;
	/// <summary>
	/// With firstBuddy, a half-open index range into openR set by SetBuddy; BloomNow picks from
	/// firstBuddy up to but not including lastBuddy.
	/// </summary>
	private int lastBuddy;
	private int firstBuddy;
	/// <summary>
	/// numberOfPetals / 8, so 4 petals give 0.5; the cold chance is divided by it, making cold
	/// likelier on flowers with fewer petals.
	/// </summary>
	private float petalFactor;
	private int flowerID;
	/// <summary>
	/// Hides every bud renderer and stops both animations. SetBuddy runs here before InitFlower has
	/// set flowerID, and Init calls it again once the stage is known.
	/// </summary>
	public virtual void Awake (){
		sensor = (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));
		buddiesT = (Transform)budAnim.GetComponent(typeof(Transform));
		foreach (var child in budAnim.GetComponentsInChildren<Renderer>())  {
			child.enabled = false;
		}
		openAnim.enabled = false;
		budAnim.enabled = false;
		myRadius = sensor.radius;
		bloomO.SetActive(false);
		enabled = false;
		SetBuddy();
	}
	public virtual void Update (){
		if (seeding) {
			// After BloomNow reparents the seed to seedTargetT, each frame closes a share of the
			// gap set by deltaTime*2, easing the seed onto the target's origin.
			seedT.localPosition = Vector3.Lerp(seedT.localPosition, Vector3.zero, Time.deltaTime * 2);
		}
	}
	public virtual void InitFlower (int numberOfPetals, int thisID, Transform thisSeedTarget){
		seedTargetT = thisSeedTarget;
		seedT = (Transform)grabR.GetComponent(typeof(Transform));
		petalFactor = (numberOfPetals / 8f);
		flowerID = thisID;
		// Flower 12 plays heavenlyP instead of a bud bloom; when the lowrez preference is set, its
		// emission rate is halved here.
		if (flowerID == 12) {
			bool  lowRez = false;
			if (PlayerPrefs.GetInt("lowrez", 0) > 0) {
				lowRez = true;
			}
			if (lowRez) {
				heavenlyP.emissionRate = heavenlyP.emissionRate * 0.5f;
			}
		}
		// Varies each bud's depth between -0.5 and 0 and its z tilt between -10 and 10 degrees.
		var  budZ = -0.5f * Random.value;
		var  budPos = buddiesT.localPosition;
		budPos.z = budZ;
		buddiesT.localPosition = budPos;
		var  zRot = Random.Range(-10f, 10f);
		var  budRot = buddiesT.localEulerAngles;
		budRot.z = zRot;
		buddiesT.localEulerAngles = budRot;
	}
	public virtual void Init (float arousal, int thisStage){
		// Cancels pending Bounce, AllBloom or BloomAfterDelay coroutines so they can't change the
		// bud after this reset.
		StopAllCoroutines();
		stage = thisStage;
		SetBuddy();
		// Reset to 2 before PlayAroused uses it; BloomNow later sets it to musicSpeed*4 for the
		// next open.
		arousedSpeed = 2;
		foreach (var ren in openR) {
			ren.enabled = false;
		}
		foreach (var ren in teaseR) {
			ren.enabled = false;
		}
		grabR.enabled = false;
		coldR.enabled = false;
		budAnim.Stop();
		sensor.enabled = true;
		bloomO.SetActive(false);
		enabled = false;
		// An arousal of 1 or more starts the bud open.
		aroused = !(arousal < 1);
		PlayAroused(aroused);
		cold = false;
		if (flowerID > 2 && !aroused) {
			if (stage < 3) {
				// Cold is possible only above flowerID 2, on closed buds in stages 0 to 2. For
				// example, arousal 0.8 with 8 petals gives 0.8*0.025/1 = 0.02, a 2% chance.
				var  coldChance = (((arousal * 0.025f) / petalFactor));
				cold = Random.value < coldChance;
			}
			if (cold) {
				closedR.enabled = false;
				coldR.enabled = true;
			}
		}
		coldTouchP.gameObject.SetActive(cold);
	}
	public virtual void PlaySound (){
		// Aroused buds pop at volume 0.5. Otherwise cold buds pick from coldSounds, or play the
		// single coldSound at 0.8 when that array is empty, and plain touches play at 0.12.
		if (aroused && !teasing) {
			audio.PlayOneShot(popSounds[Random.Range(0, popSounds.Length)], 0.5f);
		} else {
			if (cold) {
				if (coldSounds.Length > 0) {
					audio.PlayOneShot(coldSounds[Random.Range(0, coldSounds.Length)], coldSoundsVolume);
				} else {
					audio.PlayOneShot(coldSound, 0.8f);
				}
			} else {
				audio.PlayOneShot(touchSounds[Random.Range(0, touchSounds.Length)], 0.12f);
			}
		}
	}
	public virtual void PlayBloom (){
		budAnim.enabled = true;
		budAnim.Play();
		enabled = false;
	}
	public virtual void PlayTease (){
		openAnim.enabled = true;
		openAnim.Play("tease");
		enabled = false;
	}
	public virtual void PlayAroused (bool on){
		aroused = on;
		closedR.enabled = !aroused;
		arousedR.enabled = aroused;
		openAnim.enabled = on;
		if (aroused) {
			openAnim.animation["open"].speed = arousedSpeed;
			openAnim.Play("open");
		} else {
			openAnim.Stop();
		}
		enabled = !aroused;
	}
	/// <summary>
	/// Clears cold so BloomSilent avoids the cold branch, then waits 0 to 2 seconds and hides every
	/// look; bloomO is revealed only once ClimaxIs has set climax.
	/// </summary>
	public virtual IEnumerator AllBloom (float musicSpeed){
		cold = false;
		BloomSilent(1, musicSpeed);
		yield return new WaitForSeconds(Random.Range(0, 2f));
		closedR.enabled = false;
		coldR.enabled = false;
		arousedR.enabled = false;
		grabR.enabled = false;
		foreach (var ren in teaseR) {
			ren.enabled = false;
		}
		foreach (var ren in openR) {
			ren.enabled = false;
		}
		if (climax) {
			Pop();
		}
	}
	public virtual void Pop (){
		bloomO.SetActive(true);
	}
	public virtual void BloomSilent (float impact, float musicSpeed){
		BloomNow(impact, musicSpeed, false);
	}
	public virtual void Bloom (float impact, float musicSpeed){
		BloomNow(impact, musicSpeed, true);
	}
	public virtual void BloomNow (float impact, float musicSpeed, bool playSound){
		sensor.enabled = false;
		// A teased bud hands its seed to seedTargetT and enables Update to glide it. Reparenting
		// keeps the world position, so the glide starts from where the seed was.
		if (teasing) {
			seedT.parent = seedTargetT;
			seeding = true;
			enabled = true;
		} else {
			closedR.enabled = false;
			coldR.enabled = false;
			arousedR.enabled = false;
			// On a closed bud, a cold one emits coldTouchP and opens nothing, flower 12 plays
			// heavenlyP, and any other shows one random openR renderer from the SetBuddy range and
			// plays the bloom. An aroused bud pops bloomO instead.
			if (!aroused) {
				if (cold) {
					coldTouchP.Play();
				}
				if (!cold && flowerID == 12) {
					heavenlyP.Play();
				} else {
					if (!cold) {
						var  index = Random.Range(firstBuddy, lastBuddy);
						openR[index].enabled = true;
						PlayBloom();
					}
				}
			} else {
				Pop();
				((bloomPop)bloomO.GetComponent(typeof(bloomPop))).PopNow();
			}
			// Sets the speed of the next open animation: musicSpeed 1 gives 4.
			arousedSpeed = musicSpeed * 4;
		}
		if (playSound) {
			PlaySound();
		}
	}
	public virtual void Tease (){
		cold = false;
		gameObject.SetActive(true);
		bloomO.SetActive(false);
		// Restores the sensor and swaps every other look for the tease renderers; teasing then
		// sends the next BloomNow into the seed branch.
		sensor.radius = myRadius;
		sensor.enabled = true;
		foreach (var ren in openR) {
			ren.enabled = false;
		}
		closedR.enabled = false;
		coldR.enabled = false;
		arousedR.enabled = false;
		grabR.enabled = false;
		foreach (var ren in teaseR) {
			ren.enabled = true;
		}
		PlayTease();
		teasing = true;
	}
	public virtual IEnumerator Bounce (bool on){
		// Only buds whose sensor is still on, meaning not yet bloomed, bounce.
		if (sensor.enabled) {
			var  waitTime = (Random.value * 0.5f);
			var  bounceAnim = openAnim.animation["open"];
			// Time within the current loop: a time of 2.3 with a length of 1 gives 0.3.
			var  loopTime = (bounceAnim.time - (Mathf.Floor(bounceAnim.time / bounceAnim.length) * bounceAnim.length));
			if (!on) {
				// Turning off waits to the end of the current loop plus 0, 1 or 2 whole loops, so
				// the bud closes on a loop boundary, for example 0.7 + 1 = 1.7 s. Turning on waits
				// 0 to 0.5 s.
				waitTime = (bounceAnim.length - loopTime) + (Random.Range(0, 3) * bounceAnim.length);
			}
			yield return new WaitForSeconds(waitTime);
			coldR.enabled = false;
			cold = false;
			PlayAroused(on);
		}
	}
	public virtual bool IsCold (){
		return cold;
	}
	public virtual void ClimaxIs (float climaxAmount){
		climax = true;
		// Never slows the animation: with arousedSpeed 2, a climaxAmount of 0.25 gives max(2, 1) =
		// 2, while 1.5 gives 6.
		var  climaxSpeed = Mathf.Max(arousedSpeed, (arousedSpeed * climaxAmount) * 2);
		openAnim.animation["open"].speed = climaxSpeed;
	}
	/// <summary>
	/// Flowers 7 to 9 step two entries per stage. For example, with 9 renderers, stage 1 and flower
	/// 7, firstBuddy is 2 and lastBuddy is 9 - 6 + 2 = 5. From stage 3 on, lastBuddy stays at the
	/// array length.
	/// </summary>
	public virtual void SetBuddy (){
		firstBuddy = 0;
		lastBuddy = openR.Length;
		var  stageFactor = 1;
		if (flowerID == 7 || flowerID == 8 || flowerID == 9) {
			stageFactor = 2;
		}
		firstBuddy += stage * stageFactor;
		if (stage < 3) {
			lastBuddy = lastBuddy - (3 * stageFactor) + (stage * stageFactor);
		}
	}
	/// <summary>
	/// A non-cold bud is hidden and then blooms silently after 6 to 12 seconds, and any earlier
	/// delay is cancelled first. A cold bud is left as it is.
	/// </summary>
	public virtual void RandomBuddy (){
		if (!cold) {
			StopAllCoroutines();
			foreach (var ren in openR) {
				ren.enabled = false;
			}
			foreach (var ren in teaseR) {
				ren.enabled = false;
			}
			grabR.enabled = false;
			coldR.enabled = false;
			closedR.enabled = false;
			arousedR.enabled = false;
			gameObject.SetActive(true);
			StartCoroutine(BloomAfterDelay(Random.Range(6f, 12f)));
		}
	}
	public virtual IEnumerator BloomAfterDelay (float delayTime){
		yield return new WaitForSeconds(delayTime);
		// musicSpeed 1 leaves arousedSpeed at 4 for the next open.
		BloomNow(1, 1, false);
	}
	public virtual void Main (){
	}
}
