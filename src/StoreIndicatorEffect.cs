/*
 * Loops an iTween punch on this object's x position, with amplitude changeAmount and a cycle of
 * twice totalTime, after delayTime, in local space if isLocal.
 */
using UnityEngine;

public class StoreIndicatorEffect : MonoBehaviour {

	// local access variables
	[SerializeField]
	private bool isLocal;
	[SerializeField]
	private float changeAmount = 0.1f;
	[SerializeField]
	private float totalTime = 0.25f;
	[SerializeField]
	private float delayTime = 0.25f;
	// Use this for initialization
	void Start () {
		iTween.PunchPosition (this.gameObject, iTween.Hash ("x",changeAmount,"time",totalTime * 2,"islocal",isLocal,"delay",delayTime,"looptype",iTween.LoopType.loop));
	}
}
