// Stand-in for the Standard Assets image effect MotionBlur: keeps its amount, draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount;
}
