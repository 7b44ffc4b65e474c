/*
 * Turns and tilts the garden camera rig from mouse, single-touch or joystick input, and switches
 * it between a top-down dial view and a tilted side view. Each frame ControlCamera polls the press
 * in InitPosition and refreshes pointer deltas in InitMotion. Move then derives the tilt, Turn
 * eases yaw toward turnTarget and Tilt eases pitch toward tiltX. Pointer headings come from aiming
 * lookerT, parked at the screen centre, at the pointer laid on the XZ plane. In top view, yaw is
 * held to the range set by Open, and a release snaps it to a 30-degree slot that TouchButt
 * reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class cameraControl : MonoBehaviour
{
	public bigButton buttonS;
	public gardenSounds soundS;
	public Transform lookerT;
	public Transform turnerT;
	public Transform tilterT;
	public Renderer coverR;
	public Renderer frameR;
	private cameraMotion motionS;
	private orientation orientS;
	private uiHelp uiHelpS;
	private bool topView;
	private bool sideView;
	private bool controlOn;
	private bool started;
	private bool turning;
	private float tiltX;
	private bool getClick;
	/// <summary>
	/// angleTarget is the yaw the input asks for, and turnTarget is the yaw Turn eases toward. With
	/// the joystick, FingerClamp sets only angleTarget and Turn copies turnTarget back into it.
	/// </summary>
	private float angleTarget;
	private float turnTarget;
	/// <summary>
	/// The yaws of lookerT and turnerT captured when a press starts. FingerTurnSetup measures the
	/// turn from them.
	/// </summary>
	private float lookerY;
	private float turnerY;
	private bool tapped;
	private bool fingerDown;
	/// <summary>
	/// Earliest time InitMotion may run again while held, which limits refreshes to one every 0.1
	/// s.
	/// </summary>
	private float initTime;
	private Vector2 tapPos;
	private Vector2 touchDelta;
	private Vector2 touchPos;
	private Vector3 joyDelta;
	private Vector3 joyPos;
	private Vector3 joyPos2;
	private Vector3 clickDelta;
	private Vector3 clickPos;
	/// <summary>
	/// Set by Open. When clamped is true, top-view yaw stays within -10..maxAngle degrees, and
	/// clampedAngle is the last angle FingerClamp produced.
	/// </summary>
	private float maxAngle;
	private int lastUnlocked;
	private bool clamped;
	private float clampedAngle;
	private float moveX;
	private float moveY;
	private bool oldNotTapped;
	private bool oldNotStill;
	private bool notStillChanged;
	private bool oldTurning;
	private Vector3[] joystickTouches;
	private Vector3[] joystickPositions;
	private Vector3 joystickTouch;
	private int leftStickID;
	private int rightStickID;
	private int joysticksTouching;
	private bool joystickOn;
	private bool rightStickOn;
	private bool gamePaused;
	private float tiltLimit;
	private bool toTopView;
	private bool switchClicked;
	private float deltaX;
	private float deltaY;
	private Vector3 turnSpeedPos;
	private Vector3 oldTurnSpeedPos;
	private float turnSoundTime;
	private float turnSoundSpeed;
	private float tapTime;
	private float horFactor;
	
	public cameraControl()
	{
		tiltLimit = 30f;
	}
	
	public virtual void Start()
	{
		// The cover starts hidden; the view switches toggle it against frameR.
		this.coverR.enabled = false;
		// orientS and uiHelpS stay null if /__UI is missing, and every use of them checks for that
		// first.
		this.motionS = (cameraMotion) GetComponent(typeof(cameraMotion));
		GameObject uiO = GameObject.Find("/__UI");
		if (uiO)
		{
			this.orientS = (orientation) uiO.GetComponent(typeof(orientation));
			this.uiHelpS = (uiHelp) uiO.GetComponent(typeof(uiHelp));
		}
		else
		{
			Debug.Log("cameraControl did not find UI");
		}
		FingerTurnInit();
		// Ten zeroed slots so stick lookups work before JoystickTouches first supplies positions.
		joystickPositions = new Vector3[10];
	}
	
	public virtual void Update()
	{
		if (!gamePaused)
		{
			ControlCamera();
		}
	}
	
	public virtual void ControlCamera()
	{
		if (started)
		{
			// switchClicked keeps the click that started a view switch from being read as a press
			// until ReturnControl clears it.
			if (!switchClicked)
			{
				InitPosition();
			}
			// While held, deltas are refreshed at most every 0.1 s, and Move reuses the same delta
			// on each frame in between.
			if (tapped && !(Time.time <= initTime))
			{
				InitMotion();
				initTime = Time.time + 0.1f;
			}
		}
		// Move and Turn also run during the slide to top view, before controlOn comes back.
		if (controlOn || toTopView)
		{
			Move();
			if (turning)
			{
				Turn();
			}
		}
		if (sideView && turning)
		{
			Tilt();
		}
		// After a view switch, a click or any joystick touch ends the transition early. It cancels
		// the timed coroutines, opens the dome at once when heading to top view, and returns
		// control immediately.
		if (getClick)
		{
			if (Input.GetMouseButtonDown(0) || joystickOn)
			{
				getClick = false;
				if (toTopView)
				{
					StopAllCoroutines();
					StartCoroutine(OpenDome(0));
				}
				StartCoroutine(ReturnControl(0));
			}
		}
		// Turn speed for the sound is sampled every 0.5 s, while the sound on/off check runs every
		// frame.
		if (!(Time.time <= turnSoundTime))
		{
			TurnSoundSpeed();
			turnSoundTime = Time.time + 0.5f;
		}
		TurnSound();
		if (Application.isEditor)
		{
			DevInput();
		}
	}
	
	/// <summary>
	/// Waits one frame's worth of time before switching. switchClicked is already set, so the
	/// triggering click is not taken as a press.
	/// </summary>
	public virtual IEnumerator SwitchView(bool on)
	{
		switchClicked = true;
		if (!gamePaused)
		{
			yield return new WaitForSeconds(Time.deltaTime);
			SwitchViewNow(on);
		}
	}
	
	/// <summary>
	/// Top view turns fog on, slides the tilter to straight down and clamps yaw to the unlocked
	/// range; its view flags flip only when OpenDome runs 0.5 s later. Side view flips the flags
	/// and renderers at once, starts the tilt at 20 degrees and sends bigButton ID -2. Control
	/// returns after 2 s unless a click ends the transition sooner.
	/// </summary>
	public virtual void SwitchViewNow(bool on)
	{
		RenderSettings.fog = on;
		this.toTopView = on;
		if (toTopView)
		{
			this.turning = true;
			this.motionS.ToTopView(true);
			this.ClampToUnlocked();
			this.controlOn = false;
			this.getClick = true;
		}
		else
		{
			this.topView = toTopView;
			this.sideView = !topView;
			this.coverR.enabled = !topView;
			this.frameR.enabled = topView;
			this.motionS.ToTopView(false);
			this.turning = true;
			this.tiltX = 20f;
			this.controlOn = false;
			this.getClick = true;
			this.SideView();
		}
		// Cancels coroutines from an earlier switch so their delayed flag changes cannot land
		// after this one.
		this.StopAllCoroutines();
		this.StartCoroutine(OpenDome(0.5f));
		if (toTopView)
		{
			// The yaw snaps to the nearest slot 0.5 s in, while the slide is under way.
			this.StartCoroutine(SnapToUnlocked(0.5f));
		}
		this.StartCoroutine(ReturnControl(2f));
	}
	
	/// <summary>
	/// Acts only while still heading to top view; a switch to side view has already set its flags.
	/// </summary>
	public virtual IEnumerator OpenDome(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (toTopView)
		{
			this.topView = toTopView;
			this.sideView = !topView;
			this.coverR.enabled = !topView;
			this.frameR.enabled = topView;
		}
	}
	
	/// <summary>
	/// toTopView is cleared here, so Move and Turn run again only under controlOn.
	/// </summary>
	public virtual IEnumerator ReturnControl(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.switchClicked = false;
		this.controlOn = true;
		this.toTopView = false;
	}
	
	public virtual void StopControl()
	{
		this.started = false;
		this.controlOn = false;
	}
	
	/// <summary>
	/// The reverse of Init's mapping. true resumes side view with control on; false disables the
	/// component, shows the cover and sets the top-view flag.
	/// </summary>
	public virtual void EndPartyInit(bool on)
	{
		if (!on)
		{
			this.coverR.enabled = true;
			this.frameR.enabled = false;
			this.SideView();
		}
		this.enabled = on;
		this.started = on;
		this.controlOn = on;
		this.topView = !on;
		this.sideView = on;
	}
	
	/// <summary>
	/// true starts top view with control on. turnTarget is seeded from the current yaw so Turn does
	/// not swing the rig on the first frame.
	/// </summary>
	public virtual void Init(bool on)
	{
		this.started = on;
		this.controlOn = on;
		this.topView = on;
		this.sideView = !on;
		this.turnTarget = turnerT.localEulerAngles.y;
	}
	
	/// <summary>
	/// A press is the left mouse button, exactly one touch, or any joystick touch, and only changes
	/// in that state act. On a press in side view without the joystick, the drag origin is reset
	/// and the deltas are zeroed so the first move is not a jump. A release within 0.3 s of the
	/// press counts as a tap, and in top view it asks uiHelp for dial help.
	/// </summary>
	public virtual void InitPosition()
	{
		bool pressed = Input.GetMouseButton(0);
		this.fingerDown = Input.touchCount == 1;
		
		if (!pressed)
		{
			pressed = fingerDown;
		}
		if (!pressed)
		{
			pressed = joystickOn;
		}
		
		if (pressed != tapped)
		{
			this.tapped = pressed;
			if (tapped)
			{
				this.tapTime = Time.time;
				if (sideView && !joystickOn)
				{
					this.angleTarget = turnerT.localEulerAngles.y;
					if (fingerDown)
					{
						this.touchPos = Input.GetTouch(0).position;
						this.touchPos = OrientTouch(touchPos);
						this.touchDelta = Vector2.zero;
					}
					else
					{
						this.clickPos = Input.mousePosition;
						this.clickDelta = Vector3.zero;
					}
					this.deltaX = 0;
				}
				this.turning = true;
				if (fingerDown)
				{
					this.tapPos = Input.GetTouch(0).position;
					TapFinger(tapPos);
				}
				else if (joystickOn)
				{
					this.tapPos = (Vector2)joystickTouch;
					if (sideView)
					{
						// In side view the left stick sets the heading instead of the longest
						// touch.
						this.tapPos = (Vector2)joystickPositions[leftStickID];
					}
					JoyFinger(tapPos);
				}
				else
				{
					this.tapPos = (Vector2)Input.mousePosition;
					ClickFinger(tapPos);
				}
				InitMotion();
				this.turnerY = turnerT.localEulerAngles.y;
				this.lookerY = lookerT.localEulerAngles.y;
			}
			else if (!(Time.time - tapTime >= 0.3f))
			{
				if (topView && uiHelpS)
				{
					uiHelpS.DialHelp();
				}
			}
		}
	}
	
	/// <summary>
	/// Each delta is the previous position minus the current one, so a mouse moving from x 500 to
	/// 450 gives clickDelta.x = 50. The stored position then advances for the next sample, and
	/// touches pass through OrientTouch first.
	/// </summary>
	public virtual void InitMotion()
	{
		Vector2 fingerPos;
		Vector3 stickPos;
		Vector3 mousePos;
		if (fingerDown)
		{
			fingerPos = Input.GetTouch(0).position;
			fingerPos = OrientTouch(fingerPos);
			this.touchDelta = touchPos - fingerPos;
			this.touchPos = fingerPos;
			TapFinger(touchPos);
		}
		else if (joystickOn)
		{
			stickPos = joystickTouch;
			if (sideView)
			{
				stickPos = joystickPositions[leftStickID];
			}
			this.joyDelta = joyPos - stickPos;
			this.joyPos = stickPos;
			this.joyPos2 = joystickPositions[rightStickID];
			JoyFinger(joyPos);
		}
		else
		{
			mousePos = Input.mousePosition;
			this.clickDelta = clickPos - mousePos;
			this.clickPos = mousePos;
			ClickFinger(clickPos);
		}
	}
	
	/// <summary>
	/// Turns vertical drag into a tilt target. tiltDelta is moveY / Screen.height * 100, so a
	/// 77-pixel drag on a 768-pixel screen adds about 10 degrees, and the sum is clamped to
	/// 0..tiltLimit.
	/// </summary>
	public virtual void Move()
	{
		if (fingerDown)
		{
			this.moveX = touchDelta.x;
			this.moveY = touchDelta.y;
		}
		else if (joystickOn)
		{
			this.moveX = joyDelta.x;
			this.moveY = joyDelta.y;
		}
		else
		{
			this.moveX = clickDelta.x;
			this.moveY = clickDelta.y;
		}
		float tiltDelta = moveY / Screen.height * 100f;
		// With the joystick in side view, only the right stick tilts, by JoyFinger's fixed ±20
		// step; otherwise the tilt holds.
		if (sideView && joystickOn)
		{
			if (rightStickOn)
			{
				tiltDelta = deltaY;
			}
			else
			{
				tiltDelta = 0;
			}
		}
		this.tiltX = Mathf.Clamp(tilterT.localEulerAngles.x + tiltDelta, 0, tiltLimit);
	}
	
	/// <summary>
	/// Eases the turner's yaw toward turnTarget at 5 × deltaTime per frame whenever the pointer
	/// moved, the press ended or a joystick is active. With the joystick, horFactor adds up to 50
	/// degrees per second, clamped in top view to -10..maxAngle. In top view, a release snaps the
	/// yaw to a slot, and the start of movement sends bigButton ID -1.
	/// </summary>
	public virtual void Turn()
	{
		// released means the press has ended; moving means there is movement this frame.
		bool released = !tapped;
		bool moving = !(moveX == 0);
		
		if (!moving)
		{
			moving = !(moveY == 0);
		}
		if (!moving)
		{
			moving = !(horFactor == 0);
		}
		
		if (moving || released || joystickOn)
		{
			if (joystickOn)
			{
				this.turnTarget += horFactor * Time.deltaTime * 50f;
				if (clamped && (topView || toTopView))
				{
					this.turnTarget = Mathf.Clamp(turnTarget, -10, maxAngle);
				}
				this.angleTarget = turnTarget;
				this.turnSpeedPos = new Vector3(turnTarget, turnTarget, turnTarget) * 7f;
			}
			else
			{
				// Mouse and touch take turnTarget from FingerTurnSetup or FingerClamp, so the
				// joystick rate is dropped.
				this.horFactor = 0;
			}
			this.turnerT.localRotation = Quaternion.Euler(new Vector3(0, Mathf.LerpAngle(turnerT.localEulerAngles.y, turnTarget, Time.deltaTime * 5f), 0));
		}
		if (topView || toTopView)
		{
			if (released != oldNotTapped)
			{
				this.oldNotTapped = released;
				if (released)
				{
					// During the slide to top view, SwitchViewNow has already scheduled
					// SnapToUnlocked.
					if (!toTopView)
					{
						StartCoroutine(SnapToUnlocked(0));
					}
				}
			}
			this.notStillChanged = !(moving == oldNotStill);
			if (notStillChanged)
			{
				this.oldNotStill = moving;
				if (moving)
				{
					TouchButt(-1);
				}
			}
		}
		if (tapped)
		{
			if (moving && notStillChanged)
			{
				buttonS.StartButt(notStillChanged);
			}
		}
	}
	
	/// <summary>
	/// Eases the tilter's pitch toward tiltX at 10 × deltaTime per frame, keeping yaw and roll at
	/// zero.
	/// </summary>
	public virtual void Tilt()
	{
		Quaternion localRotation = tilterT.localRotation;
		Quaternion targetRotation = localRotation;
		targetRotation.eulerAngles = new Vector3(tiltX, 0, 0);
		this.tilterT.localRotation = Quaternion.Slerp(localRotation, targetRotation, Time.deltaTime * 10f);
	}
	
	/// <summary>
	/// Feeds clampedAngle through FingerClamp, then forces both targets to clampedAngle even when
	/// FingerClamp rejects the angle.
	/// </summary>
	public virtual void ClampToUnlocked()
	{
		FingerClamp(clampedAngle);
		this.angleTarget = clampedAngle;
		this.turnTarget = angleTarget;
	}
	
	/// <summary>
	/// Rounds the target yaw to a 30-degree slot at once, then reports the slot to bigButton after
	/// the delay. Angles are first wrapped into -180..180: 330 becomes -30, which is slot -1 and
	/// sends ID 12, while 65 is slot 2, giving turnTarget 60 and ID 3. IDs run 1..12 around the
	/// circle.
	/// </summary>
	public virtual IEnumerator SnapToUnlocked(float delayTime)
	{
	
		float limitedAngle = Mathf.LerpAngle(0, angleTarget, 1);
		float roundedAngle = Mathf.Round(limitedAngle / 30f);
		this.turnTarget = (roundedAngle * 30f);
		yield return new WaitForSeconds(delayTime);
		
		if (!(roundedAngle >= 0))
		{
			TouchButt((int)roundedAngle + 13);
		}
		else
		{
			TouchButt((int)roundedAngle + 1);
		}
		if (uiHelpS)
		{
			uiHelpS.FlowerHint();
		}
	}
	
	/// <summary>
	/// Uses screen pixels on the XZ plane, so LookAt from lookerT gives the pointer's heading
	/// around the screen centre. PauseGame repeats this, which picks up a changed screen size.
	/// </summary>
	public virtual void FingerTurnInit()
	{
		lookerT.position = new Vector3(Screen.width / 2, 0, Screen.height / 2);
	}
	
	/// <summary>
	/// Touch drags count half: deltaX is 0.5 × touchDelta.x, against the full clickDelta.x for the
	/// mouse.
	/// </summary>
	public virtual void TapFinger(Vector2 tapPos)
	{
		LookAtFinger(new Vector3(tapPos.x, 0, tapPos.y));
		this.deltaX = touchDelta.x * 0.5f;
	}
	
	/// <summary>
	/// Also sets the right-stick tilt step. A right stick above the looker's z, the screen's
	/// vertical middle, gives deltaY -20, and one below gives +20. A level stick or one at the
	/// origin leaves deltaY unchanged.
	/// </summary>
	public virtual void JoyFinger(Vector3 thisJoyPos)
	{
		LookAtFinger(new Vector3(thisJoyPos.x, 0, thisJoyPos.y));
		this.deltaX = joyDelta.x;
		if (!(joyPos2.magnitude <= 0))
		{
			if (!(lookerT.position.z >= joyPos2.y))
			{
				this.deltaY = -20f;
			}
			else if (!(lookerT.position.z <= joyPos2.y))
			{
				this.deltaY = 20f;
			}
		}
	}
	
	public virtual void ClickFinger(Vector2 thisClickPos)
	{
		LookAtFinger(new Vector3(thisClickPos.x, 0, thisClickPos.y));
		this.deltaX = clickDelta.x;
	}
	
	/// <summary>
	/// The pointer point also goes into turnSpeedPos, whose movement TurnSoundSpeed measures.
	/// </summary>
	public virtual void LookAtFinger(Vector3 thisClickPos)
	{
		this.turnSpeedPos = thisClickPos;
		lookerT.LookAt(thisClickPos);
		FingerTurnSetup(lookerT.localEulerAngles);
	}
	
	/// <summary>
	/// In top view or with the joystick, the yaw is the turner's press-time yaw plus how far the
	/// pointer's heading has swung since the press, passed through FingerClamp. In side view the
	/// yaw follows the drag: angleTarget minus 0.4 × deltaX, so a 50-pixel mouse drag to the left
	/// lowers the yaw by 20 degrees.
	/// </summary>
	public virtual void FingerTurnSetup(Vector3 lookat)
	{
		float angle = turnerY + (lookerY - lookat.y);
		if (joystickOn)
		{
			// The joystick heading becomes a turn rate: 270 gives 1, 180 gives 0 and 90 gives -1.
			this.horFactor = lookat.y - 180f; horFactor /= 90f;
		}
		else
		{
			this.horFactor = 0;
		}
		angle = Mathf.LerpAngle(angle, angle, 0);
		if (topView || joystickOn)
		{
			FingerClamp(angle);
		}
		else
		{
			angle = angleTarget - deltaX * 0.4f;
			angle = Mathf.LerpAngle(angle, angle, 0);
			this.angleTarget = angle;
			this.turnTarget = angleTarget;
			this.clampedAngle = angle;
		}
	}
	
	/// <summary>
	/// An unclamped rig, or any view other than top, takes the angle as is. Clamped in top view,
	/// the angle is wrapped into -180..180, values below -10 are lifted by 360, and the result is
	/// held to -10..maxAngle. The targets move only if the angle was already inside that range.
	/// With maxAngle 70, -30 becomes 330 and clamps to 70, so the targets stay where they were.
	/// </summary>
	public virtual void FingerClamp(float thisAngle)
	{
		if (!clamped)
		{
			this.angleTarget = thisAngle;
			if (!joystickOn)
			{
				this.turnTarget = angleTarget;
			}
			this.clampedAngle = thisAngle;
		}
		else if (topView || toTopView)
		{
			thisAngle = Mathf.LerpAngle(0, thisAngle, 1);
			if (!(thisAngle >= -10))
			{
				thisAngle += 360f;
			}
			this.clampedAngle = Mathf.Clamp(thisAngle, -10, maxAngle);
			if (clampedAngle == thisAngle)
			{
				this.angleTarget = thisAngle;
				if (!joystickOn)
				{
					this.turnTarget = angleTarget;
				}
			}
		}
		else
		{
			this.angleTarget = thisAngle;
			if (!joystickOn)
			{
				this.turnTarget = angleTarget;
			}
			this.clampedAngle = thisAngle;
		}
	}
	
	public virtual void SideView()
	{
		TouchButt(-2);
	}
	
	public virtual void TouchButt(int ID)
	{
		buttonS.TouchButt(ID, 0);
	}
	
	/// <summary>
	/// n unlocked clamps top-view yaw when 0 &lt; n &lt; 12, with maxAngle = (n - 1) × 30 + 10; n =
	/// 3 allows -10..70 degrees.
	/// </summary>
	public virtual void Open(int thisUnlocked)
	{
		this.lastUnlocked = thisUnlocked;
		this.clamped = lastUnlocked > 0 && lastUnlocked < 12;
		this.maxAngle = (lastUnlocked - 1) * 30f + 10f;
	}
	
	/// <summary>
	/// The movement of turnSpeedPos since the last sample, as a fraction of screen height, times
	/// 0.4 and capped at 0.2. A full screen height in one sample gives 0.4, which is capped to 0.2.
	/// </summary>
	public virtual void TurnSoundSpeed()
	{
		float distance = Vector3.Distance(oldTurnSpeedPos, turnSpeedPos) / Screen.height;
		this.turnSoundSpeed = Mathf.Clamp(distance * 0.4f, 0, 0.2f);
		this.oldTurnSpeedPos = turnSpeedPos;
	}
	
	/// <summary>
	/// Notifies gardenSounds only when held turning starts or stops.
	/// </summary>
	public virtual void TurnSound()
	{
		bool heldTurning = tapped && turning;
		if (heldTurning != oldTurning)
		{
			this.oldTurning = heldTurning;
			soundS.Turn(heldTurning, this);
		}
	}
	
	/// <summary>
	/// Any current touch turns joystick mode on, and joystickTouch becomes the longest touch
	/// vector; it stays unchanged if every touch is zero. The sticks default to slots 0 and 1 and
	/// use 2 and 3 when those exist and are on, so joyOn must be as long as allPositions. In side
	/// view, a released left stick zeroes the turn rate.
	/// </summary>
	public virtual void JoystickTouches(Vector3[] currentTouches, Vector3[] allPositions, bool[] joyOn)
	{
		this.joysticksTouching = currentTouches.Length;
		this.joystickOn = joysticksTouching > 0;
		this.joystickTouches = new Vector3[joysticksTouching];
		this.joystickTouches = currentTouches;
		float maxMagnitude = 0;
		
		foreach (Vector3 touch in joystickTouches)
		{
			if (!(touch.magnitude <= maxMagnitude))
			{
				this.joystickTouch = touch;
				maxMagnitude = touch.magnitude;
			}
		}
		this.joystickPositions = allPositions;
		this.leftStickID = 0;
		if (joystickPositions.Length > 2 && joyOn[2])
		{
			this.leftStickID = 2;
		}
		this.rightStickID = 1;
		if (joystickPositions.Length > 3 && joyOn[3])
		{
			this.rightStickID = 3;
		}
		if (sideView && !toTopView)
		{
			if (!joyOn[leftStickID])
			{
				this.horFactor = 0;
			}
			this.rightStickOn = joyOn[rightStickID];
		}
	}
	
	public virtual void PauseGame(bool on)
	{
		FingerTurnInit();
		this.gamePaused = on;
	}
	
	/// <summary>
	/// Remaps touches for orientation IDs 1 to 3; any other ID, or no orientation component,
	/// returns the touch unchanged. With ID 3 on a 1024 by 768 screen, (100, 200) becomes (924,
	/// 568).
	/// </summary>
	public virtual Vector2 OrientTouch(Vector2 touchVector)
	{
		Vector2 result = touchVector;
		int orientID = 0;
		if (orientS)
		{
			orientID = orientS.GetOrientation();
		}
		if (orientID == 1)
		{
			result.x = Screen.height - touchVector.y;
			result.y = touchVector.x;
		}
		else if (orientID == 2)
		{
			result.x = touchVector.y;
			result.y = Screen.width - touchVector.x;
		}
		else if (orientID == 3)
		{
			result.x = Screen.width - touchVector.x;
			result.y = Screen.height - touchVector.y;
		}
		else if (orientID == 4)
		{
		}
		return result;
	}
	
	public virtual float GetTurnSoundSpeed()
	{
		return turnSoundSpeed;
	}
	
	/// <summary>
	/// Editor-only shortcut: the S key toggles between top and side view.
	/// </summary>
	public virtual void DevInput()
	{
		if (Input.GetKeyDown("s"))
		{
			StartCoroutine(SwitchView(!topView));
		}
	}
}
