using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level of a gameplay scene: the player's points in order, and for each point the object
/// holding its ZombieGenerationPointControllers, inactive until the player stands there.
/// </summary>
[System.Serializable]
public class LevelPoints
{
	public int i_LevelNumber;
	public bool isSavePeople;
	public Transform[] arr_PlayerPoints;
	public GameObject[] arr_ZombiePoints;
}

/// <summary>
/// The levels of a gameplay scene. Sets the kill targets, places and moves the player, applies the
/// armour worn to the player's health and starts the point over after a resume video.
/// </summary>
public class LevelData : MonoBehaviour
{
	public static LevelData Instance;

	public LevelPoints[] arr_Levels;
	public float f_MoveTime = 2f;
	public float f_ResumeDelay = 0.5f;

	LevelPoints mLevel;
	int i_CurrentPoint;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		foreach (LevelPoints level in arr_Levels) {
			if (level.i_LevelNumber == StaticVariables.m_iCurrentLevel)
				mLevel = level;
		}
		StaticVariables.m_iTotalZombiestoKill = 0;
		for (int i = 0; i < mLevel.arr_ZombiePoints.Length; i++)
			StaticVariables.m_iTotalZombiestoKill += getZombiesInPoint (i);

		FPSPlayer.Instance.transform.position = mLevel.arr_PlayerPoints [0].position;
		ActivatePoint (0);

		// Each armour tier adds 50% to the base 200: tier 4 makes it three times the base.
		FPSPlayer.Instance.maximumHitPoints = 200f * (1f + 0.5f * StaticVariables.ArmorSelected);
		FPSPlayer.Instance.HealPlayer (FPSPlayer.Instance.maximumHitPoints, false);
		UIManager.Instance.SetButtonsBasedOnSavePeople (mLevel.isSavePeople);
	}

	/// <summary>
	/// The generators of a point are the children of its object.
	/// </summary>
	List<ZombieGenerationPointController> getGenerators (int index)
	{
		List<ZombieGenerationPointController> generators = new List<ZombieGenerationPointController> ();
		Transform point = mLevel.arr_ZombiePoints [index].transform;
		for (int i = 0; i < point.childCount; i++) {
			if (point.GetChild (i).GetComponent<ZombieGenerationPointController> ())
				generators.Add (point.GetChild (i).GetComponent<ZombieGenerationPointController> ());
		}
		return generators;
	}

	int getZombiesInPoint (int index)
	{
		int count = 0;
		foreach (ZombieGenerationPointController generator in getGenerators (index))
			count += generator.i_TotalZombiesToCreate;
		return count;
	}

	void ActivatePoint (int index)
	{
		i_CurrentPoint = index;
		mLevel.arr_ZombiePoints [index].SetActive (true);
		StaticVariables.m_iZombiesToKillInPoint = getZombiesInPoint (index);
	}

	/// <summary>
	/// Input is off while the player walks to the next point; its zombies start when he is there.
	/// </summary>
	public IEnumerator MovePlayerToNextPoint ()
	{
		StaticVariables.mGameState = e_GAME_STATE.none;
		Vector3 target = mLevel.arr_PlayerPoints [i_CurrentPoint + 1].position;
		iTween.MoveTo (FPSPlayer.Instance.gameObject, iTween.Hash ("position", target, "time", f_MoveTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (f_MoveTime);
		ActivatePoint (i_CurrentPoint + 1);
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
	}

	/// <summary>
	/// The current point starts over: its living zombies go and its kills come off the counts, its
	/// generators start again with their full count, and the player is healed to full. Play resumes
	/// after a short wait.
	/// </summary>
	public IEnumerator OnRetryAfterVideo ()
	{
		Transform point = mLevel.arr_ZombiePoints [i_CurrentPoint].transform;
		for (int i = 0; i < point.childCount; i++) {
			ZombieController zombie = point.GetChild (i).GetComponent<ZombieController> ();
			if (zombie && zombie._zombieCharacteristics._fHealthVal > 0)
				Destroy (zombie.gameObject);
		}
		UIManager.Instance.iTotalZombieKilled -= UIManager.Instance.iZombieKilledInPosition;
		UIManager.Instance.iZombieKilledInPosition = 0;
		FPSPlayer.Instance.HealPlayer (FPSPlayer.Instance.maximumHitPoints, false);
		foreach (ZombieGenerationPointController generator in getGenerators (i_CurrentPoint))
			generator.ResetData ();
		yield return new WaitForSeconds (f_ResumeDelay);
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
	}
}
