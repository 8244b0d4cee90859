/*
 * Spawns a set number of zombies from this point through ZombieManager. Update adds frame time to
 * a timer. The first spawn waits for the initial delay and later ones for the between-zombies
 * delay. Each spawn builds a fresh ZombieCharacteristics from the template with a randomized walk
 * time and health. ResetData restores the starting count and delay, refills the linked civilian's
 * health, and pauses spawning for 0.25 seconds.
 */
using UnityEngine;

public class ZombieGenerationPointController : MonoBehaviour
{
		#region Public Variables



		public int i_TotalZombiesToCreate;

		public float f_InitialDelaytime = 1.0f;
		public float f_DelayBetweenZombies = 1.0f;
		public float f_RandomDelayForWalkTime;
		public int f_StartHealthVal;
		public int f_EndHealthVal;

		#endregion

		#region Private Variables
		private bool isCreateZombie = true;
		private float _fTimer;


		[HeaderAttribute("Zombie Properties :")]
		public ZombieCharacteristics mZombieCharacteristics;
		private ZombieCharacteristics _newVal;
		private int i_TotalZombiesInStart;
		private float f_initialDelayInStart;

		#endregion

		// Use this for initialization
		void Start ()
		{
				i_TotalZombiesInStart = i_TotalZombiesToCreate;
				f_initialDelayInStart = f_InitialDelaytime;
				// Replaced by a new object on each spawn before it is used.
				_newVal = new ZombieCharacteristics ();
				_newVal._fIdleTime = mZombieCharacteristics._fIdleTime;
				_newVal.mZombieFunctioningType = mZombieCharacteristics.mZombieFunctioningType;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (isCreateZombie && i_TotalZombiesToCreate > 0) {

						_fTimer += Time.deltaTime;
						
						// f_InitialDelaytime doubles as a first-spawn flag: it is set to 0 after
						// the first spawn, so later spawns use f_DelayBetweenZombies. With 1 and
						// 1, zombies appear after just over 1 s and then every just over 1 s. An
						// initial delay of 0 makes the first spawn wait the between-zombies delay
						// too.
						if ((f_InitialDelaytime != 0 && f_InitialDelaytime < _fTimer)
				    || (f_DelayBetweenZombies < _fTimer && f_InitialDelaytime == 0)) {
								_fTimer = 0;
								f_InitialDelaytime = 0;
								// Counted before spawning; a total of 0 or less spawns none.
								i_TotalZombiesToCreate--;

								if (i_TotalZombiesToCreate <= 0) {
										isCreateZombie = false;
								}
								SetAnimationWhileCreatingObject ();
								CreateZombieParticle (gameObject.transform.position);
				
								_newVal = new ZombieCharacteristics ();
								_newVal._fIdleTime = mZombieCharacteristics._fIdleTime;
								// Float range includes both ends, so walk time gains 0 to
								// f_RandomDelayForWalkTime extra.
								_newVal._fWalkTime = mZombieCharacteristics._fWalkTime + Random.Range (0f, f_RandomDelayForWalkTime);
								_newVal.mZombieFunctioningType = mZombieCharacteristics.mZombieFunctioningType;
								_newVal.mPathFollowArray = mZombieCharacteristics.mPathFollowArray;
								// Integer Random.Range excludes the maximum: 50 and 100 give 50 to
								// 99, and equal bounds give that value.
								_newVal._fHealthVal = Random.Range (f_StartHealthVal, f_EndHealthVal);
								_newVal._fAttackVal = mZombieCharacteristics._fAttackVal;
								_newVal.mZombieGamePlayMode = mZombieCharacteristics.mZombieGamePlayMode;
								_newVal.obj_Civilians = mZombieCharacteristics.obj_Civilians;
								ZombieManager.Instance.CreateZombie (gameObject, _newVal);
						}
				}
		}

		private void SetAnimationWhileCreatingObject ()
		{
				
		}
		
		private void CreateZombieParticle (Vector3 pos)
		{
		}

		public void ResetData ()
		{
				isCreateZombie = false;
				i_TotalZombiesToCreate = i_TotalZombiesInStart;
				f_InitialDelaytime = f_initialDelayInStart;
				_fTimer = 0;
				if (mZombieCharacteristics.obj_Civilians != null) {
						HumanAnimationController _civilians= mZombieCharacteristics.obj_Civilians.GetComponent<HumanAnimationController> ();
						_civilians.f_HealthVal = StaticVariables.m_iPeopleHealth;
						_civilians.obj_HealthBar.transform.localScale = new Vector3 (_civilians.f_HealthVal/StaticVariables.m_iPeopleHealth, 1, 1);
				}
				// Spawning stays off until this fires. Invoke looks the method up by name, so
				// renaming EnableAfterDelay stops spawning from resuming.
				Invoke ("EnableAfterDelay", 0.25f);
		}

		private void EnableAfterDelay ()
		{
				isCreateZombie = true;
		}

		public enum eZombieCreateObjectAnimation
		{
				None,
				BrokenSlapShakeMove,
				ShutterOpen
		}
}
