using UnityEngine;

/// <summary>
/// A zombie's indicator on the enemy map: it sits at the target's ground offset from the player,
/// scaled to the map.
/// </summary>
public class Blip : MonoBehaviour
{
	public Transform mt_targetPosi;
	public float f_MapScale = 5f;

	void Update ()
	{
		if (!mt_targetPosi)
			return;
		Vector3 offset = mt_targetPosi.position - FPSPlayer.Instance.transform.position;
		transform.localPosition = new Vector3 (offset.x, offset.z, 0) * f_MapScale;
	}
}
