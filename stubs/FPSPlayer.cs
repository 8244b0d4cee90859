// Stand-in for the first-person player asset the game was built on (body, camera, weapon), which is
// not rebuilt: only the health, the shot and the grenade that the game's scripts use, reporting to
// UIManager.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public static FPSPlayer Instance;

	public float hitPoints = 200f;
	public float maximumHitPoints = 200f;
	public WeaponBehavior WeaponBehaviorComponent;
	/// <summary>How far from where it lands the grenade's blast reaches.</summary>
	public float grenadeBlastRadius = 3f;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>Lowers hitPoints, not below 0; reaching 0 fails the level once.</summary>
	public void ApplyDamage (float damage)
	{
		if (hitPoints <= 0)
			return;
		hitPoints = Mathf.Clamp (hitPoints - damage, 0, maximumHitPoints);
		UIManager.Instance.HealthProgressBar (hitPoints, maximumHitPoints);
		if (hitPoints <= 0)
			UIManager.Instance.OnLevelFailed ();
	}

	/// <summary>Raises hitPoints, up to the maximum unless aboveMaximum.</summary>
	public void HealPlayer (float amount, bool aboveMaximum)
	{
		hitPoints = aboveMaximum ? hitPoints + amount : Mathf.Clamp (hitPoints + amount, 0, maximumHitPoints);
		UIManager.Instance.HealthProgressBar (hitPoints, maximumHitPoints);
	}

	/// <summary>
	/// The grenade lands at the living zombie nearest the player; its blast kills every living
	/// zombie within grenadeBlastRadius of that point.
	/// </summary>
	public void ThrowGrenade ()
	{
		ZombieController[] living = System.Array.FindAll (FindObjectsOfType<ZombieController> (), z => z._zombieCharacteristics._fHealthVal > 0);
		if (living.Length == 0)
			return;
		Vector3 landing = living [0].transform.position;
		foreach (ZombieController zombie in living)
			if ((zombie.transform.position - transform.position).magnitude < (landing - transform.position).magnitude)
				landing = zombie.transform.position;
		foreach (ZombieController zombie in living)
			if ((zombie.transform.position - landing).magnitude <= grenadeBlastRadius)
				zombie.HitEffectOnBlast ();
	}
}

public class WeaponBehavior : MonoBehaviour
{
	public int ammo;

	/// <summary>
	/// The selected gun brings its rounds; it and its damage are set by the gun screen for guns 1
	/// to 5, by its scene for the sniper rifle.
	/// </summary>
	void Start ()
	{
		ammo = StaticVariables.i_SelectedGun_avaAmmo;
	}

	/// <summary>
	/// What the Shoot button does: one round at target; a zombie or a part of one takes its
	/// damage. With no ammo it buys more (auto-buy) or says there is none.
	/// </summary>
	public void Fire (GameObject target)
	{
		if (ammo <= 0) {
			if (StaticVariables.AutoBuy == 1)
				UIManager.Instance.PurchaseAmmo ();
			else
				UIManager.Instance.OnBuyBullets (true);
			return;
		}
		ammo--;
		UIManager.Instance.UpdateAmmoCount ();
		for (Transform t = target ? target.transform : null; t != null; t = t.parent) {
			ZombieController zombie = t.GetComponent<ZombieController> ();
			if (zombie) {
				zombie.StartCoroutine (zombie.HitEffect (StaticVariables.i_SelectedGun_Damage, target));
				return;
			}
		}
	}
}
