using UnityEngine;

/// <summary>
/// Added at runtime to dead zombies, so their bodies disappear a few seconds after the death
/// animation starts.
/// </summary>
public class DestroyAfterDelay : MonoBehaviour
{

	float destroyTime = 3f;
	// Use this for initialization
	void Start ()
		{
				Destroy (this.gameObject, destroyTime);
		}
	

}
