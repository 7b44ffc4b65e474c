using System;
using UnityEngine;

/// <summary>
/// Touches in the flower. Mouse, fingers and stick pointers are screen points; each new one is
/// cast into the tunnel: a bud hit blooms (a teasing one gives a seed), the petal under the point
/// lights up, and the mixer and arousal hear of it. The fingers are shown every frame.
/// </summary>
[Serializable]
public class touchBuds : MonoBehaviour
{
	public openNode openS;
	public arousalMixer mixerS;
	public arousal arousalS;
	public arousalVector vectorS;
	public collect collectS;
	public musicTime timeS;
	public LayerMask budMask;
	public float reachScale = 1f;
	public float rayLength = 500f;
	private uiReach reachS;
	private Vector3[] joyTouches = new Vector3[0];
	private Vector3[] joyPositions = new Vector3[0];
	private bool[] joyOn = new bool[0];
	private bool joyStarted;

	public virtual void Start()
	{
		GameObject uiO = GameObject.Find("/__UI");
		if (uiO)
			reachS = uiO.GetComponent<uiReach>();
		else
			Debug.Log("touchBuds did not find /__UI");
	}

	public virtual void Update()
	{
		Vector3[] points;
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			points = new Vector3[Mathf.Min(touches.Length, 10)];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = touches[i].position;
				if (touches[i].phase == TouchPhase.Began)
					TouchPoint(points[i], true);
			}
		}
		else if (Input.GetMouseButton(0))
		{
			points = new Vector3[] { Input.mousePosition };
			if (Input.GetMouseButtonDown(0))
				TouchPoint(points[0], true);
		}
		else
			points = joyTouches;
		bool touching = points.Length > 0;
		if (touching)
			vectorS.AddPoint(points[0]);
		else
			vectorS.Touching(false);
		if (!reachS)
			return;
		// Stick fingers come with their on flags, one per stick.
		if (touching && points == joyTouches)
			reachS.Data(Vector3.zero, reachScale, true, joyPositions, joyOn);
		else
			reachS.Data(Vector3.zero, reachScale, touching, points, new bool[0]);
	}

	/// <summary>
	/// A stick pointer, every frame the stick is held: it is a new touch when the stick was
	/// released before or when it reaches a bud.
	/// </summary>
	public virtual void TouchTunnel(Vector3 screenPos)
	{
		if (!enabled)
			return;
		TouchPoint(screenPos, !joyStarted);
		joyStarted = true;
	}

	public virtual void JoystickTouches(Vector3[] currentTouches, Vector3[] allPositions, bool[] joyOnNow)
	{
		joyTouches = currentTouches;
		joyPositions = allPositions;
		joyOn = joyOnNow;
		if (currentTouches.Length == 0)
			joyStarted = false;
	}

	public virtual void TouchPoint(Vector2 screenPos, bool newTouch)
	{
		bool cold = false;
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, rayLength, (int)budMask))
		{
			budTouch budS = hit.collider.GetComponent<budTouch>();
			if (budS)
			{
				cold = budS.IsCold();
				bool teasing = budS.openAnim.IsPlaying("tease");
				budS.Bloom(1f, timeS.timeSpeed);
				if (teasing)
					collectS.TouchSeed();
				newTouch = true;
			}
		}
		if (!newTouch)
			return;
		int petalID = PetalAt(screenPos);
		openS.TouchBud(petalID);
		mixerS.TouchBud();
		arousalS.TouchPetal(petalID, cold);
	}

	/// <summary>
	/// Petals share the circle around the screen centre, petal 0 starting at the right and the
	/// count running anticlockwise.
	/// </summary>
	public virtual int PetalAt(Vector2 screenPos)
	{
		int numberOfPetals = openS.GetComponent<petals>().myMaterials.Length;
		float angle = (float)Math.Atan2(screenPos.y - Screen.height * 0.5f, screenPos.x - Screen.width * 0.5f) * Mathf.Rad2Deg;
		if (angle < 0f)
			angle += 360f;
		return Mathf.Min((int)(angle / (360f / numberOfPetals)), numberOfPetals - 1);
	}
}
