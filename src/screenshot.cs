/*
 * Captures the screen to the first free numbered PNG name, counting up from fileName1.png.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class screenshot : MonoBehaviour
{
	public string fileName = "screenshot";

	public virtual void MakeScreenShot()
	{
		int number = 1;
		while (File.Exists(fileName + number + ".png"))
		{
			number++;
		}
		Application.CaptureScreenshot(fileName + number + ".png");
	}
}
