/*
 * Drives one zombie's Animator and movement from its ZombieCharacteristics. Each Set helper writes
 * an integer variant and fires the matching Animator trigger. changeState records the state and
 * routes to one helper, and StartAnimationBasedOnType puts crawling types into crawl idle. Update
 * runs an idle countdown, then switches to walk or run by functioning type, counts down walk time,
 * advances along path points, and moves the transform forward while turning toward the current
 * target. The isCrawlIdle flag, set and cleared by the helpers, decides which death animation
 * plays.
 */
using UnityEngine;

public class ZombieControllerMenu : MonoBehaviour
{
		#region Public Variables

		public ZombieCharacteristics _zombieCharacteristics;

		[HideInInspector]
		public ZombieState
				mZombieState = ZombieState.None;

		#endregion

		#region  Private Variables

		private float _lookSpeed = 2.0f;
		private float _followSpeed = 0.75f;
		
		private bool isIdleTimerEnabled = false;
		private bool isStartMoving = false;
		private bool isCrawling = false;
		private bool isKillPeople = false;
		private GameObject _Player;
		private Quaternion rotation;
		private int _iFollowPathObjID;
		private Vector3 _relativePosi;
		private Vector3 raycastStartPos;
		private Vector3 _movePos;

		#endregion

		#region Zombie Animation Region
		[HeaderAttribute("Zombie Animation Region :")]
		public Animator _Animator;
		private bool isCrawlIdle = false;
		private int totalIdleAnimation = 4;
		private int totalDeathAnimation = 5;
		private int totalWalkAnimation = 6;
		private int totalAttackAnimation = 5;
		private int totalRunAnimation = 4;
		private int totalHitAnimation = 4;
		private int hitAnimationClipSelected;

		#endregion

		void Awake ()
		{
			
				SetIdleAnimation ();
		}

		// Use this for initialization
		void Start ()
		{
				// Float Random.Range includes both ends, so each zombie turns at a rate from 1 to
				// 5; this rate scales the Slerp step in Update.
				_lookSpeed = Random.Range (1.0f, 5.0f);

				if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run_FollowPath) {
						// Run types move at 0.75 + 1.5 = 2.25 units per second instead of 0.75.
						_followSpeed += 1.5f;
				}
		}



		/// <summary>
		/// Only the four crawling types react; the others keep the idle chosen in Awake.
		/// mZombieState is not changed here, so a later changeState(CrawlIdle) is not skipped as a
		/// repeat.
		/// </summary>
		public void StartAnimationBasedOnType ()
		{

				switch (_zombieCharacteristics.mZombieFunctioningType) {
				case ZombieFunctioningType.CrawlEat_CrawlWalk:
					
						SetCrawlIdle ();

						
						break;
				case ZombieFunctioningType.CrawlIdle:
						
						SetCrawlIdle ();

						break;
				case ZombieFunctioningType.CrawlWalk_StandUp_Run:
						SetCrawlIdle ();
						break;
				case ZombieFunctioningType.CrawlWalk_StandUp_Walk:
						SetCrawlIdle ();
						break;
				}



		}

		private void SetIdleAnimation ()
		{

				// Fetched here because Awake calls this before Start, and every other helper
				// relies on _Animator being set.
				if (_Animator == null) {
						_Animator = GetComponent<Animator> ();
				}
				if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlIdle) {
			
						SetCrawlIdle ();
						return;
				}
				// Integer Random.Range excludes its maximum, so this gives 1 or 2; value 3
				// (totalIdleAnimation - 1) is kept for the crawl idle.
				int _iSelectedVal = Random.Range (1, totalIdleAnimation - 1);

				_Animator.SetInteger ("IdleValue", _iSelectedVal);
				_Animator.SetTrigger ("IdleTrigger");
		}

		private void SetWalkAnimation (bool isIncludeCrawl)
		{
				isCrawlIdle = false;
				// Gives 0 to 5 with the crawl walk (5, also set by SetCrawlWalk), else 0 to 4.
				int _iSelectedVal = Random.Range (0, totalWalkAnimation);
				
				if (!isIncludeCrawl) {
						_iSelectedVal = Random.Range (0, totalWalkAnimation - 1);
				}
				_Animator.SetInteger ("WalkValue", _iSelectedVal);
				_Animator.SetTrigger ("WalkingTrigger");

		}

		private void SetRunAnimation ()
		{
				isCrawlIdle = false;
				// Gives 0 to 2.
				int _iSelectedVal = Random.Range (0, totalRunAnimation - 1);
				
				_Animator.SetInteger ("RunValue", _iSelectedVal);
				_Animator.SetTrigger ("RunningTrigger");


		}

		private void SetDeathAnimation ()
		{
				// isCrawlIdle is cleared by walk, run and crawl-to-stand but not by SetCrawlWalk,
				// so a zombie that goes from crawl idle to crawl walk still gets the crawl death.
				if (isCrawlIdle) {
						SetCrawlDeath ();
						return;
				}
				// Gives 0 to 3; value 4 is the crawl death.
				int _iSelectedVal = Random.Range (0, totalDeathAnimation - 1);
				_Animator.SetInteger ("DeathValue", _iSelectedVal);
				_Animator.SetTrigger ("DeathTrigger");
				gameObject.AddComponent<DestroyAfterDelay> ();


		}

		private void SetCrawlDeath ()
		{
				gameObject.AddComponent<DestroyAfterDelay> ();
				_Animator.SetInteger ("DeathValue", totalDeathAnimation - 1);
				_Animator.SetTrigger ("DeathTrigger");
		}


		private void SetCrawlWalk ()
		{
				_Animator.SetInteger ("WalkValue", totalWalkAnimation - 1);
				_Animator.SetTrigger ("WalkingTrigger");

		}

		private void SetCrawlIdle ()
		{
				isCrawlIdle = true;

				_Animator.SetInteger ("IdleValue", totalIdleAnimation - 1);
				_Animator.SetTrigger ("IdleTrigger");
		}

		private void setAttackAnimation ()
		{
				// Gives 0 to 3.
				int _iSelectedVal = Random.Range (0, totalAttackAnimation - 1);
		
				_Animator.SetInteger ("AttackValue", _iSelectedVal);
				_Animator.SetTrigger ("AttackTrigger");
		}

		private void setCrawlToStand ()
		{
				isCrawlIdle = false;
				_Animator.SetTrigger ("Crawl-Walk");
		}

		private void SetHitAnimation ()
		{
				// Gives 0 to 2; the choice is kept in a field.
				hitAnimationClipSelected = Random.Range (0, totalHitAnimation - 1);
				_Animator.SetInteger ("HitValue", hitAnimationClipSelected);
				_Animator.SetTrigger ("HitTrigger");
		}

		public void changeState (ZombieState state)
		{
				// A repeated state is ignored so its trigger is not refired on each call. Hit is
				// the exception: it replays on every call, so each hit plays its animation.
				if (state == mZombieState && state != ZombieState.Hit) {
						return;
				}
				mZombieState = state;
				switch (state) {
				case ZombieState.Idle:
						SetIdleAnimation ();
						break;
				case ZombieState.Walk:
						
						
						SetWalkAnimation (true);
					
						break;
				case ZombieState.Dead:
					
						SetDeathAnimation ();
					
						break;
				case ZombieState.CrawlToStand:
						
						setCrawlToStand ();
						break;
				case ZombieState.Run:

						SetRunAnimation ();									
					
						break;
				case ZombieState.CrawlIdle:
						SetCrawlIdle ();
						break;
				case ZombieState.CrawlWalk:
						SetCrawlWalk ();
						break;
				case ZombieState.Attack:
						setAttackAnimation ();
						break;
				case ZombieState.Hit:
						
						SetHitAnimation ();
					
						break;
				}
		}

		// Update is called once per frame
		void Update ()
		{
				// None and CrawlIdle zombies do nothing here.
				if (_zombieCharacteristics.mZombieFunctioningType != ZombieFunctioningType.None &&
						_zombieCharacteristics.mZombieFunctioningType != ZombieFunctioningType.CrawlIdle) {
						// The timer only arms while idle time is above 0, so a zombie whose idle
						// time starts at 0 or below never sets isStartMoving here.
						if (!isIdleTimerEnabled && _zombieCharacteristics._fIdleTime > 0) {
								isIdleTimerEnabled = true;
						}
						
						// Decremented every frame, including after the countdown ends, so the
						// value keeps going negative.
						_zombieCharacteristics._fIdleTime -= Time.deltaTime;
						
						// Fires once: the flag is cleared, so later frames with idle time still at
						// or below 0 do not switch state again.
						if (isIdleTimerEnabled && _zombieCharacteristics._fIdleTime <= 0) {
								isIdleTimerEnabled = false;
								isStartMoving = true;
								if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk ||
						    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_FollowPath ||
						    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run ||
						    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath) {
										changeState (ZombieState.Walk);
								} else if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run ||
							_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run_FollowPath) {
										changeState (ZombieState.Run);
								}
						}
			
						if (isStartMoving) {
								if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run ||
						    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath ||
						    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Walk ||
						    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Run) {
										if (mZombieState == ZombieState.Walk ||
						            mZombieState == ZombieState.CrawlWalk ||
						            mZombieState == ZombieState.CrawlToStand) {
												// Walk time counts down only while the zombie is
												// walking, crawl walking or standing up. It stops at
												// the first frame it reaches 0 or below, and this
												// file only writes it.
												if (_zombieCharacteristics._fWalkTime > 0) {
														_zombieCharacteristics._fWalkTime -= Time.deltaTime;
												}
										}
								}
						}
						
						// When the zombie is within 1 unit of its current point, it moves on to
						// the next one, wrapping to index 0 after the last, so the path loops.
						// With an empty array, _movePos keeps its earlier value.
						if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_FollowPath ||
				    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run_FollowPath ||
				    _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath) {
								if (_iFollowPathObjID < _zombieCharacteristics.mPathFollowArray.Length) {
										_movePos = _zombieCharacteristics.mPathFollowArray [_iFollowPathObjID].transform.position;
										float _distance = (transform.position - _movePos).magnitude;
					
										if (_distance < 1f) {
												_iFollowPathObjID++;
												if (_iFollowPathObjID >= _zombieCharacteristics.mPathFollowArray.Length) {
														_iFollowPathObjID = 0;
												}
										}
								}
						}

						// Only the path block sets _movePos, so for other types it stays at its
						// default, the world origin.
						if (isStartMoving) {
								// Movement pauses during the stand-up. Translate moves along the
								// zombie's own forward axis, so heading comes only from the Slerp,
								// which covers a fraction lookSpeed × deltaTime of the remaining
								// turn each frame.
								if (mZombieState != ZombieState.CrawlToStand) {
										_relativePosi = -transform.position + _movePos;
										rotation = Quaternion.LookRotation (_relativePosi);
										transform.Translate (Vector3.forward * Time.deltaTime * _followSpeed);
										transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * (_lookSpeed));
								}
						}
				}
		}
}
