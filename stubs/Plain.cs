// Stand-ins for EasyTouch, Time of Day's TOD_Sky and the DepthOfFieldScatter image effect: plain components.
using System;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public bool enable = true;
}

public class TOD_Sky : MonoBehaviour
{
	[Serializable]
	public class CycleParameters
	{
		public float Hour = 12;
	}

	public CycleParameters Cycle = new CycleParameters();
	public float hoursPerSecond = 1;

	void Update() => Cycle.Hour = (Cycle.Hour + Time.deltaTime * hoursPerSecond) % 24;
}

public class DepthOfFieldScatter : MonoBehaviour
{
	public float maxBlurSize = 2;

	void EnableBitch() => enabled = true;
}
