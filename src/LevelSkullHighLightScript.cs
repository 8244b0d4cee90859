/*
 * Bobs this object up and down on its local y axis in an endless loop of iTween position punches,
 * starting after the set delay.
 */
using UnityEngine;

public class LevelSkullHighLightScript : MonoBehaviour
{
    [SerializeField]
    bool isLocal;
    [SerializeField]
    float changeAmount = 0.1f;
    [SerializeField]
    float totalTime = 0.25f;
    [SerializeField]
    float delayTime = 0.25f;

    void Start()
    {
        iTween.PunchPosition(gameObject, iTween.Hash("y", changeAmount, "time", totalTime * 2, "islocal", true, "delay", delayTime, "looptype", iTween.LoopType.loop));
    }
}
