using UnityEngine;

/// <summary>
/// Unlocks each achievement once, when its counter reaches its target. Made in the first scene and
/// kept across scenes.
/// </summary>
public class ZombieAchievementHandler : KeptAcrossScenes<ZombieAchievementHandler>
{
	// Targets in achievement order: head shots, health packs used, grenades used, freezes used,
	// ammo bought, guns owned, armour tiers bought, gloves tiers bought.
	int[] arr_Targets = { 25, 10, 10, 10, 10, 5, 4, 4 };

	void Awake ()
	{
		KeepFirstCopy ();
	}

	public void CheckForAchievements ()
	{
		int[] counts = {
			StaticVariables.ACH_HEadShotCount, StaticVariables.ACH_HealthPackCount, StaticVariables.ACH_GrenadeCount,
			StaticVariables.ACH_FreezeCount, StaticVariables.ACH_AmmoCount, getBoughtCount (StaticVariables.str_GunsUnlocked),
			getBoughtCount (StaticVariables.str_ArmorPurchased), getBoughtCount (StaticVariables.str_GlovesPurchased)
		};
		for (int i = 0; i < counts.Length; i++) {
			// The flag keeps an achievement from being unlocked twice.
			if (counts [i] >= arr_Targets [i] && PlayerPrefs.GetInt ("Achievement_" + i) == 0) {
				PlayerPrefs.SetInt ("Achievement_" + i, 1);
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.UnlockAchievement, i);
			}
		}
	}

	/// <summary>
	/// Counts the '1' flags of a purchase string such as "10100".
	/// </summary>
	int getBoughtCount (string key)
	{
		return PlayerPrefs.GetString (key).Split ('1').Length - 1;
	}
}
