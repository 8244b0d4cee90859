/*
 * Spawns zombies and keeps a list of those still alive for the enemy map. CreateZombie picks a
 * random prefab and places it one unit below the spawn point. It then copies each characteristic
 * onto the zombie's ZombieController and parents it beside the point. Finally it tweens the zombie
 * up to the point's height over one second and starts its type-based animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieManager : MonoBehaviour
{

		#region Singleton Property

		/// <summary>
		/// Set in Awake, so callers of CreateZombie must run after it; with several managers, the
		/// last to wake wins.
		/// </summary>
		public static ZombieManager Instance = null;
		#endregion

		[HeaderAttribute ("Different Zombies :")]
		public GameObject[] _ZombiesPrefab;

		List<GameObject> _CreatedZombies=new List<GameObject> ();

		void Awake ()
		{
				Instance = this;
		}

		public void CreateZombie (GameObject _createPos, ZombieCharacteristics mCharacteristics)
		{
				// The exclusive upper bound keeps i a valid index; at least one prefab is needed.
				int i = Random.Range (0, _ZombiesPrefab.Length);
				GameObject _newZombie = Instantiate (_ZombiesPrefab [i], _createPos.transform.position - Vector3.up, _createPos.transform.rotation);

				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics.mPathFollowArray = mCharacteristics.mPathFollowArray;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics.mZombieFunctioningType = mCharacteristics.mZombieFunctioningType;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics._fIdleTime = mCharacteristics._fIdleTime;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics._fWalkTime = mCharacteristics._fWalkTime;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics._fHealthVal = mCharacteristics._fHealthVal;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics._fAttackVal = mCharacteristics._fAttackVal;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics.mZombieGamePlayMode = mCharacteristics.mZombieGamePlayMode;
				_newZombie.GetComponent<ZombieController> ()._zombieCharacteristics.obj_Civilians = mCharacteristics.obj_Civilians;
				_newZombie.transform.parent = _createPos.transform.parent;
				// Set after parenting, because assigning parent keeps world scale and would
				// otherwise leave a local scale that offsets the parent's.
				_newZombie.transform.localScale = Vector3.one;

				// Zombies already destroyed are dropped, so the list holds only those still in the scene.
				_CreatedZombies.RemoveAll (_zombie => _zombie == null);
				_CreatedZombies.Add(_newZombie);

				iTween.MoveTo (_newZombie, iTween.Hash ("y", _createPos.transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));

				_newZombie.GetComponent<ZombieController> ().StartAnimationBasedOnType ();
				if(FindObjectOfType<EnemyMapHandler>()!=null)
				{
								// The whole list, including earlier zombies still in the scene, is
								// passed on every spawn.
								FindObjectOfType<EnemyMapHandler> ().InitializeMapDataForZombieTheme (_CreatedZombies);
				}
		}
}
