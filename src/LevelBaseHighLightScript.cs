/*
 * Makes the object pulse by ping-pong scaling x and y toward 1 plus a slightly randomized amount.
 * Its period and start delay are also randomized, so copies drift out of step.
 */
using UnityEngine;

public class LevelBaseHighLightScript : MonoBehaviour 
{
    [SerializeField] private bool isLocal;
    [SerializeField] private float changeAmount = 0.1f;
    [SerializeField] private float totalTime = 0.25f;
    [SerializeField] private float delayTime = 0.25f;

    void Start() 
    {
        delayTime += Random.Range(0.1f, 0.25f);
        changeAmount += Random.Range(0.01f, 0.05f);
        totalTime += Random.Range(0.1f, 0.15f);

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f+changeAmount, "y", 1f+changeAmount, "time", totalTime, "easetype", iTween.EaseType.linear, "islocal", isLocal, "delay", delayTime, "looptype", iTween.LoopType.pingPong));
	}
}
