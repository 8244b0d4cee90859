using UnityEngine;

/// <summary>
/// Pulses its button's scale from the moment it is enabled, to draw the eye to it.
/// </summary>
public class ButtonHighLightScript : MonoBehaviour
{
	[SerializeField] private float changeAmount = 0.1f;
	[SerializeField] private float totalTime = 0.35f;

	void OnEnable ()
	{
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f + changeAmount, "y", 1f + changeAmount, "time", totalTime, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}
