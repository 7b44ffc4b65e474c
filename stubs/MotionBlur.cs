// Stand-in for the engine's MotionBlur image effect: a behaviour holding the blur amount (no drawing).
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
