using System;
using UnityEngine;

[Serializable]
public class orientation : MonoBehaviour
{
	private int orientationID = 4;

	private bool tablet;

	public virtual void Start()
	{
		int platformID = PlayerPrefs.GetInt("platform", 0);
		tablet = platformID == 0 || platformID == 3;
	}

	public virtual void Update()
	{
		if (!tablet)
		{
			return;
		}
		int newID = OrientationID(Input.deviceOrientation);
		if (newID >= 0 && newID != orientationID)
		{
			orientationID = newID;
			gameObject.SendMessage("OrientationChanged", orientationID);
		}
	}

	/// <summary>
	/// The engine's device numbers: 1 portrait, 2 upside down, 3 landscape left, 4 landscape right;
	/// face up, face down and unknown give -1 and keep the last orientation.
	/// </summary>
	public virtual int OrientationID(DeviceOrientation device)
	{
		switch (device)
		{
		case DeviceOrientation.Portrait: return 1;
		case DeviceOrientation.PortraitUpsideDown: return 2;
		case DeviceOrientation.LandscapeLeft: return 3;
		case DeviceOrientation.LandscapeRight: return 4;
		default: return -1;
		}
	}

	public virtual int GetOrientation() { return orientationID; }
}
