using UnityEngine;

/// <summary>
/// A person to save: the zombies of a save-the-people level attack them instead of the player.
/// </summary>
public class HumanAnimationController : MonoBehaviour
{
	public float f_HealthVal;
	public GameObject obj_HealthBar;

	void Start ()
	{
		f_HealthVal = StaticVariables.m_iPeopleHealth;
	}

	/// <summary>
	/// Sets the state's trigger, e.g. "HitTrigger" for ZombieState.Hit.
	/// </summary>
	public void ChangeAnimation (ZombieState state)
	{
		GetComponent<Animator> ().SetTrigger (state + "Trigger");
	}
}
