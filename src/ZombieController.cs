/*
 * Runs one zombie: animator parameter choices, a state machine, per-frame movement toward a target
 * or along waypoints, a forward raycast that starts attacks, and damage and death handling. Awake
 * sets an idle pose before Start picks the target into _Player, which Update reads each frame, so
 * Update depends on Start having run. Update turns the idle and walk countdowns in
 * _zombieCharacteristics into state changes, and each change goes through changeState, which sets
 * the animator triggers. HitEffect, HitEffectOnBlast and HitPlayerThroughAnimation are entry
 * points from outside that lower health, deal damage, or force Hit and Dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Walk is 0 and the rest count up from it. changeState plays no animation for WanderOffs,
/// LookAround, Chasing or None; it only records them as the current state.
/// </summary>
public enum ZombieState
{
	Walk = 0,
	Run,
	Attack,
	Idle,
	Dead,
	Hit,
	CrawlToStand,
    CrawlWalk,
    CrawlIdle,
    WanderOffs,
    LookAround, 
    Chasing,
    None
}

/// <summary>
/// How a zombie moves once its idle time runs out. None, the default, never moves.
/// </summary>
public enum ZombieFunctioningType
{
    None,
    Walk,
    Run,
    Walk_FollowPath,
    Run_FollowPath,
    Walk_Run,
    Walk_Run_FollowPath,
    IdleAttack,
    CrawlIdle,
    CrawlEat_CrawlWalk,
    CrawlWalk_StandUp_Walk,
    CrawlWalk_StandUp_Run
}

/// <summary>
/// KillPlayer zombies go for the player; SavePeople zombies go for obj_Civilians.
/// </summary>
public enum ZombieGamePlayMode
{
    KillPlayer,
    SavePeople
}

/// <summary>
/// Update, HitEffect and HitEffectOnBlast change this instance's fields in place. _fIdleTime and
/// _fWalkTime are used as countdowns, and the health value is lowered as damage arrives.
/// </summary>
[System.Serializable]
public class ZombieCharacteristics
{
    public ZombieFunctioningType mZombieFunctioningType;
    public float _fIdleTime;
    public float _fWalkTime;
    /// <summary>
    /// Start copies this value into _startHealthVal before any damage is applied.
    /// </summary>
    [HideInInspector]
    public float _fHealthVal = 100;
    public float _fAttackVal = 10;
    /// <summary>
    /// Required in SavePeople mode, because Start reads its gameObject without a null check.
    /// </summary>
    public Transform obj_Civilians;
    /// <summary>
    /// Read only by the FollowPath functioning types, which index it in order, so it must be
    /// non-null for them.
    /// </summary>
    public GameObject[] mPathFollowArray;
    public ZombieGamePlayMode mZombieGamePlayMode = ZombieGamePlayMode.KillPlayer;
}

[RequireComponent(typeof(AudioSource))]
public class ZombieController : MonoBehaviour {

    AudioSource _Source;
	public ZombieCharacteristics _zombieCharacteristics;
    [HideInInspector]
    public ZombieState mZombieState = ZombieState.None;

    /// <summary>
    /// Set once the idle countdown starts with a positive value, so the expiry branch in Update
    /// runs at most once.
    /// </summary>
    bool isIdleTimerEnabled = false;
    [HideInInspector]
    public bool isStartMoving = false;
    bool isCrawling;
    /// <summary>
    /// True in SavePeople mode. It moves the move target and shortens the attack ray.
    /// </summary>
    bool isKillPeople = false;
    [SerializeField]
    AnimationClip[] _hitAnimations;
    [HideInInspector]
    public GameObject _Player;

    float _lookSpeed = 1f;
    float _followSpeed = 1f;

    [Header("Zombie Costumes : ")]
    public Material[] _ZombieCostumeMaterial;
    public GameObject _ObjToChangeMaterial;

    [Header("Zombie Animation Region :")]
    public Animator _Animator;
    /// <summary>
    /// Number of animator variants for each action. For idle, walk and death, the last index (total
    /// - 1) is kept for the crawl variant, and the random picks in the Set methods stay below it.
    /// </summary>
    int totalIdleAnimation = 4, totalDeathAnimation = 5, totalWalkAnimation = 6, totalAttackAnimation = 5, totalRunAnimation = 4 , totalHitAnimation = 4;
    bool isCrawlIdle = false;
    /// <summary>
    /// Written by SetHitAnimation and read by HitEffect to choose the clip whose length sets the
    /// wait.
    /// </summary>
    int hitAnimationClipSelected = 0;
    /// <summary>
    /// Counts every hit. Each HitEffect call keeps its own number so that only the latest hit
    /// restores the earlier state.
    /// </summary>
    int hitCount = 0;
    bool isAnimatorOn = true;

    /// <summary>
    /// Reported to UIManager on death. A head shot doubles it.
    /// </summary>
    float _startHealthVal = 100;
    Quaternion rotation;
    /// <summary>
    /// Index of the next waypoint in mPathFollowArray.
    /// </summary>
    int _iFollowPathObjID = 0;
    Vector3 _relativePosi , raycastStartPos;

    Vector3 _movePos;

    bool isHeadShot = false;
    /// <summary>
    /// The state to return to after a Hit, saved by HitEffect.
    /// </summary>
    ZombieState mPrevState;
    private HumanAnimationController scr_Human;
	// Use this for initialization

    void Awake()
    {
        ChangeCostumeOnStart();
        SetIdleAnimation();
    }

	void Start ()
	{
        // Each zombie turns and moves at its own random speed. Run types get one more unit per
        // second, for example 0.7 becomes 1.7.
        _lookSpeed = Random.Range(3f, 5f);
        _followSpeed = Random.Range(0.5f, 1f);
        _startHealthVal = _zombieCharacteristics._fHealthVal;
        if(_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run_FollowPath)
        {
            _followSpeed++;
        }
        if (_zombieCharacteristics.mZombieGamePlayMode == ZombieGamePlayMode.KillPlayer)
        {
            _Player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            _Player = _zombieCharacteristics.obj_Civilians.gameObject;
            isKillPeople = true;
        }

        if (StaticVariables.m_bDistractionPowerUp)
        {
            // The distraction power-up replaces any target chosen above, but isKillPeople keeps
            // its value.
            _Player = GameObject.Find("DistractionObject");
        }
	}

    void ChangeCostumeOnStart()
    {
    }

	/// <summary>
	/// All four crawl functioning types start in the crawl idle pose. Other types keep the pose
	/// Awake gave them.
	/// </summary>
	public void StartAnimationBasedOnType()
	{
			switch (_zombieCharacteristics.mZombieFunctioningType)
			{
				case ZombieFunctioningType.CrawlEat_CrawlWalk:
					SetCrawlIdle();
					break;
				case ZombieFunctioningType.CrawlIdle:
					SetCrawlIdle();
					break;
				case ZombieFunctioningType.CrawlWalk_StandUp_Run:
					SetCrawlIdle();
					break;
				case ZombieFunctioningType.CrawlWalk_StandUp_Walk:
					SetCrawlIdle();
					break;
			}

	}

	private void SetIdleAnimation()
	{
		if (_Animator == null)
		{
			_Animator = GetComponent<Animator> ();
		}
        if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlIdle)
        {
            SetCrawlIdle();
            return;
        }
		// Integer Random.Range excludes the maximum, so this gives 1 or 2. Index 0 is never
		// picked, and 3 is the crawl idle.
		int _animationID = Random.Range (1, totalIdleAnimation - 1);
		_Animator.SetInteger ("IdleValue", _animationID);
		_Animator.SetTrigger ("IdleTrigger");
	}
		
    private void SetWalkAnimation(bool isIncludeCrawl)
    {
        isCrawlIdle = false;
        // The last value, totalWalkAnimation - 1, is the crawl walk; it is left out without isIncludeCrawl.
        int _animationID = Random.Range(0, totalWalkAnimation);
        if (!isIncludeCrawl)
        {
            _animationID = Random.Range(0, totalWalkAnimation-1);
        }
        _Animator.SetInteger("WalkValue", _animationID);
        _Animator.SetTrigger("WalkingTrigger");
    }


    private void SetRunAnimation()
    {
        isCrawlIdle = false;
        // Gives 0, 1 or 2 out of the four run variants.
        int _animationID = Random.Range(0, totalRunAnimation-1);
        _Animator.SetInteger("RunValue", _animationID);
        _Animator.SetTrigger("RunningTrigger");
    }

	private void SetDeathAnimation()
	{
		// The kill is reported before the animation starts, and each death reports once because
		// changeState rejects any change after Dead.
		if (UIManager.Instance)
		{
			UIManager.Instance.OnZombieKilled (_startHealthVal, isHeadShot);
		}

	    if (isCrawlIdle)
	    {
            SetCrawlDeath();
            return;
	    }
		// Gives 0 to 3. Index 4 (totalDeathAnimation - 1) is the crawl death used by
		// SetCrawlDeath.
		int _animationID = Random.Range (0, totalDeathAnimation-1);
		_Animator.SetInteger ("DeathValue", _animationID);
		_Animator.SetTrigger ("DeathTrigger");
        // DestroyAfterDelay removes the whole zombie three seconds after its Start runs.
        this.gameObject.AddComponent<DestroyAfterDelay>();
	}

    private void SetCrawlDeath()
    {
        this.gameObject.AddComponent<DestroyAfterDelay>();
        _Animator.SetInteger("DeathValue", totalDeathAnimation - 1);
        _Animator.SetTrigger("DeathTrigger");
    }

    private void SetCrawlWalk()
    {
        _Animator.SetInteger("WalkValue", totalWalkAnimation - 1);
        _Animator.SetTrigger("WalkingTrigger");
    }
    private void SetCrawlIdle()
    {
        isCrawlIdle = true;
        _Animator.SetInteger("IdleValue", totalIdleAnimation-1);
        _Animator.SetTrigger("IdleTrigger");
    }
	
	private void setAttackAnimation()
	{
		int _iAnimIndex = Random.Range (0, totalAttackAnimation-1);
		_Animator.SetInteger ("AttackValue", _iAnimIndex);
		_Animator.SetTrigger ("AttackTrigger");
	}

    private void setCrawlToStand()
    {
        isCrawlIdle = false;
        _Animator.SetTrigger("Crawl-Walk");
    }


    void SetHitAnimation()
    {
        if (_zombieCharacteristics._fHealthVal <= 0)
            return;
         // Gives 0 to 2, so _hitAnimations needs at least three clips for HitEffect's lookup.
         hitAnimationClipSelected = Random.Range(0, totalHitAnimation-1);
        _Animator.SetInteger("HitValue", hitAnimationClipSelected);
        _Animator.SetTrigger("HitTrigger");
    }

    public void changeState(ZombieState state)
    {
        // A repeated Hit gets through, so each new bullet restarts the hit animation. Any other
        // repeated state is ignored, so its trigger does not fire again.
        if (state == mZombieState && state != ZombieState.Hit)
        {
            return;
        }
        // Dead is final. Later Hit or restore calls from pending coroutines do nothing.
        if (mZombieState == ZombieState.Dead)
        {
            return;
        }
        // The state is stored before the animation call, so every Set method runs with the new
        // state already visible.
        mZombieState = state;
        switch (state)
        {
            case ZombieState.Idle:
                SetIdleAnimation();
                break;
            case ZombieState.Walk:
                SetWalkAnimation(true);
                break;
            case ZombieState.Dead:
                SetDeathAnimation();
                break;
            case ZombieState.CrawlToStand:
                setCrawlToStand();
                break;
            case ZombieState.Run:
                SetRunAnimation();
                break;
            case ZombieState.CrawlIdle:
                SetCrawlIdle();
                break;
            case ZombieState.CrawlWalk:
                SetCrawlWalk();
                break;
            case ZombieState.Attack:
                setAttackAnimation();
                break;
            case ZombieState.Hit:
                SetHitAnimation();
                break;
        }
    }
    void setAnimatorVal(bool isAnimate)
    {
        // Returns when the request matches isAnimatorOn. Turning on restores mPrevState, and
        // turning off drops to Idle.
        if (isAnimate == isAnimatorOn)
            return;
        if (isAnimate)
        {
            changeState(mPrevState);
        }
        else
        {
			changeState(ZombieState.Idle);
        }
    }
	// Update is called once per frame
	void Update () {
        // A zombie in Hit stands still until HitEffect restores the earlier state.
        if (mZombieState == ZombieState.Dead || mZombieState == ZombieState.Hit)
            return;

        if ( StaticVariables.mGameState != e_GAME_STATE.GamePlay || _zombieCharacteristics._fHealthVal <= 0)
        {
            return;
        }

        if (StaticVariables.m_bFreezePowerUp)
        {
            return;
        }

        // IdleAttack and CrawlIdle zombies skip all timing and movement and stay where they are.
        if (_zombieCharacteristics.mZombieFunctioningType != ZombieFunctioningType.IdleAttack && _zombieCharacteristics.mZombieFunctioningType != ZombieFunctioningType.CrawlIdle)
        {
            if (!isIdleTimerEnabled)
            {
                if (_zombieCharacteristics._fIdleTime > 0)
                {
                    isIdleTimerEnabled = true;
                }
            }
            // The countdown keeps going below zero every frame. A value that starts at 0 or below
            // never enables the timer, so this path never sets isStartMoving.
            _zombieCharacteristics._fIdleTime -= Time.deltaTime;
            if (isIdleTimerEnabled)
            {
                if (_zombieCharacteristics._fIdleTime <= 0)
                {
                    isIdleTimerEnabled = false;
                    isStartMoving = true;
                    // After e.g. 2 s of idling, the functioning type picks the first moving state.
                    if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_FollowPath || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath)
                    {
                        changeState(ZombieState.Walk);
                    }
                    else if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run_FollowPath)
                    {
                        changeState(ZombieState.Run);
                    }
                    else if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlEat_CrawlWalk)
                    {
                        changeState(ZombieState.CrawlWalk);
                    }
                    else if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Walk || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Run)
                    {
                        changeState(ZombieState.CrawlWalk);
                    }
                }
            }

            if (isStartMoving)
            {
                // Only these types have a second phase, timed by _fWalkTime.
                if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Walk || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Run)
                {
                    if (mZombieState == ZombieState.Walk || mZombieState == ZombieState.CrawlWalk || mZombieState == ZombieState.CrawlToStand)
                    {
                        if (_zombieCharacteristics._fWalkTime > 0)
                        {
                            _zombieCharacteristics._fWalkTime -= Time.deltaTime;
                            if (_zombieCharacteristics._fWalkTime <= 0)
                            {
                                if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath)
                                {
                                    _followSpeed += Random.Range(1f, 2f);
                                    changeState(ZombieState.Run);
                                }
                                else if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Walk || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Run)
                                {
                                    // Crawl types change in two steps. With _fWalkTime 4, the
                                    // zombie crawls for 4 s, stands up for a fixed 2 s without
                                    // moving (CrawlToStand is excluded from movement below), then
                                    // walks or runs.
                                    if (mZombieState == ZombieState.CrawlWalk)
                                    {
                                        _zombieCharacteristics._fWalkTime = 2f;
                                        changeState(ZombieState.CrawlToStand);
                                    }
                                    else if (mZombieState == ZombieState.CrawlToStand)
                                    {
                                        if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Walk)
                                        {
                                            changeState(ZombieState.Walk);
                                        }
                                        else if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.CrawlWalk_StandUp_Run)
                                        {
                                            Debug.Log("Stand up -- Run");
                                            _followSpeed += Random.Range(1f, 2f);
                                            changeState(ZombieState.Run);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            float _distanceFromPlayer = (_Player.transform.position - transform.position).magnitude;
            raycastStartPos = transform.position + Vector3.up / 8;
            // The aim point is 1.5 units below the target's pivot, 0.5 below for the distraction
            // object, and exactly the civilian's position in SavePeople mode.
            _movePos = _Player.transform.position + Vector3.down * 1.5f;
            if (isKillPeople)
            {
                _movePos = _Player.transform.position;
            }
            else if (StaticVariables.m_bDistractionPowerUp)
            {
                _movePos = _Player.transform.position + Vector3.down * 0.5f;
            }

            if (_zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_FollowPath || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Run_FollowPath || _zombieCharacteristics.mZombieFunctioningType == ZombieFunctioningType.Walk_Run_FollowPath)
            {
                // Waypoints are visited in order, and the next one is taken once the zombie is
                // within 1 unit. After the last one, for example index 3 of 3, the target position
                // from above is used.
                if (_iFollowPathObjID < _zombieCharacteristics.mPathFollowArray.Length)
                {
                    _movePos = _zombieCharacteristics.mPathFollowArray[_iFollowPathObjID].transform.position;
                    float _DistanceFromObj = (transform.position - _movePos).magnitude;
                    if (_DistanceFromObj < 1)
                    {
                        _iFollowPathObjID++;
                    }
                }
            }

            if (isStartMoving && mZombieState != ZombieState.CrawlToStand)
            {
                _relativePosi = -transform.position + _movePos;
                rotation = Quaternion.LookRotation(_relativePosi);

                // The zombie always moves along its current facing while the Slerp turns it
                // gradually toward the target, so it travels in curves instead of heading straight
                // at the target.
                transform.Translate(Vector3.forward * Time.deltaTime * _followSpeed);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * _lookSpeed);

                CheckForRaycastHit();
            }
        }
    }


    bool CheckForRaycastHit()
    {
        bool isHit = false;
        // Everything except layer 30 is hit.
        LayerMask _mask = 1 << 30;
        _mask = ~_mask;
        RaycastHit _info;
        Vector3 _startPosi = transform.position+Vector3.up/4;
        float _distance = 1.5f;
        // Civilian and distraction targets are reached at half a unit instead of 1.5 units.
        if (isKillPeople || StaticVariables.m_bDistractionPowerUp)
        {
            _distance = 0.5f;
        }
        Debug.DrawRay(_startPosi, transform.forward, Color.red, _distance);
        if (Physics.Raycast(_startPosi, transform.forward, out _info,_distance, _mask))
        {
            if (_info.transform.tag == "Player" || _info.transform.tag == "PlayerObject" || _info.transform.tag == "People")
            {
                isHit = true;
                // Stopping movement here leaves the zombie in Attack. The shown Update does not
                // set isStartMoving again, because the idle timer has already expired.
                isStartMoving = false;
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * _lookSpeed);
                changeState(ZombieState.Attack);
            }
        }
        return isHit;
    }


	
	 public IEnumerator HitEffect(int bulletValue, GameObject hitCollider)
	{
        // A zombie already at zero health ignores further hits, including hits during the 0.1 s
        // wait before it dies.
        if (_zombieCharacteristics._fHealthVal <= 0)
            yield break;
        isHeadShot = false;
        if (hitCollider.name.Contains("Head"))
        {
            isHeadShot = true;
            _zombieCharacteristics._fHealthVal = 0;
            // A head shot sets health to zero and doubles the value reported on death. The bullet
            // subtraction below then takes health negative, and the clamp brings it back to zero.
            _startHealthVal += _startHealthVal;
        }
		// During chained hits, the state from before the first hit is kept, not Hit.
		if (mZombieState != ZombieState.Hit)
		{
			mPrevState = mZombieState;
		}
        _zombieCharacteristics._fHealthVal -= bulletValue;
        if (_zombieCharacteristics._fHealthVal <= 0)
        {
            _zombieCharacteristics._fHealthVal = 0;
            // Death is delayed 0.1 s. changeState to Dead then stops later calls from other
            // coroutines.
            yield return new WaitForSeconds(0.1f);
            changeState(ZombieState.Dead);
            yield break;
        }
	

        changeState (ZombieState.Hit);
        int _hitID = ++hitCount;
        // The wait is the selected clip's length minus 0.5 s. Only the latest hit restores the
        // earlier state, so a hit that restarted the clip plays it out.
        yield return new WaitForSeconds (_hitAnimations [hitAnimationClipSelected].length - 0.5f);
        // Suppose the clip is 1.2 s long. This hit then waits 0.7 s, and it restores the earlier
        // state only if no newer hit came and the zombie is still alive.
        if (_zombieCharacteristics._fHealthVal > 0 && _hitID == hitCount)
        {
            changeState (mPrevState);
        }
	}

    /// <summary>
    /// Kills at once, with no headshot check, no delay and no Hit state. A zombie already Dead is
    /// unchanged because changeState refuses.
    /// </summary>
    public void HitEffectOnBlast()
    {
        
            _zombieCharacteristics._fHealthVal = 0;
            if (_zombieCharacteristics._fHealthVal <= 0)
            {
                _zombieCharacteristics._fHealthVal = 0;
                changeState(ZombieState.Dead);
            }
        
    }



    public void HitPlayerThroughAnimation()
    {      
        // Damage applies only during GamePlay.
        if (StaticVariables.mGameState != e_GAME_STATE.GamePlay)
            return;
        if (_zombieCharacteristics.mZombieGamePlayMode == ZombieGamePlayMode.KillPlayer)
        {
            if (EffectsSoundManager.Instance)
            {
                EffectsSoundManager.Instance.PlayZombieHitPlayerSound();
            }
            // While the distraction power-up is active, the player takes no damage; instead the
            // first child of CharacterPoint is shaken.
            if (!StaticVariables.m_bDistractionPowerUp)
            {
                FPSPlayer.Instance.ApplyDamage(_zombieCharacteristics._fAttackVal);
            }
            else
            {
                GameObject _objToShake = GameObject.Find("CharacterPoint");
                iTween.ShakeRotation(_objToShake.transform.GetChild(0).gameObject, iTween.Hash("x", 3, "time", 1f, "easetype", iTween.EaseType.easeOutBounce));
            }
        }
        else 
        {
            if (scr_Human == null)
            {
                // The civilian's HumanAnimationController is looked up once and cached for later
                // hits.
                scr_Human = _zombieCharacteristics.obj_Civilians.GetComponent<HumanAnimationController>();
            }
            scr_Human.f_HealthVal -= _zombieCharacteristics._fAttackVal;
            if (EffectsSoundManager.Instance)
            {
                EffectsSoundManager.Instance.PlayZombieHitPeopleSound();
            }
            scr_Human.ChangeAnimation(ZombieState.Hit);
            // When civilian health reaches zero or below, the level fails and the health bar's
            // parent is hidden.
            if (scr_Human.f_HealthVal <= 0)
            {
                UIManager.Instance.OnLevelFailed();
                scr_Human.obj_HealthBar.transform.parent.gameObject.SetActive(false);
            }
            // The bar is scaled along x by the remaining share of health. For example, 60 out of
            // an m_iPeopleHealth of 100 gives a scale of 0.6.
            scr_Human.obj_HealthBar.transform.localScale = new Vector3(scr_Human.f_HealthVal / StaticVariables.m_iPeopleHealth, 1, 1);
        }
    }


}
