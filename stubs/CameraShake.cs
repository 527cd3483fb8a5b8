// Stand-in for the Camera Shake asset: no camera is drawn here, so a shake only counts and calls back.
using System;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		public static CameraShake instance;
		internal static int shakes;

		public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance,
			float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale, Action callback)
		{
			shakes++;
			callback?.Invoke();
		}
	}
}
