using UnityEngine;

/// <summary>
/// A part made in the first scene and kept across scenes, reached through Instance. A second copy
/// destroys itself.
/// </summary>
public class KeptAcrossScenes<T> : MonoBehaviour where T : KeptAcrossScenes<T>
{
	public static T Instance;

	/// <summary>
	/// Called from Awake; false for a second copy, which is on its way out.
	/// </summary>
	protected bool KeepFirstCopy ()
	{
		if (Instance) {
			Destroy (gameObject);
			return false;
		}
		Instance = (T)this;
		DontDestroyOnLoad (gameObject);
		return true;
	}
}
