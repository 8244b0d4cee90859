/*
 * The tests start a level with StartLevel, then act through shots, button handlers and
 * OnZombieKilled, and move time forward with Wait and WaitUntil. Results are read from the shared
 * StaticVariables, from UIManager fields and from the text of active Text components, so each text
 * check also shows that the right page is up. Shown gives null for a Text that is hidden, which
 * several tests use to check that a button has gone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : LevelTest
{
	[Fact]
	public void ShotsHitAndKillAndAHeadShotPaysDoubleRaisedByGloves ()
	{
		StaticVariables.GlovesSelected = 2;
		StartLevel ("Theme3", 1);
		// WaitUntil stops after 2 seconds and returns false, which fails the test if no zombie has
		// come by then.
		Assert.True (WaitUntil (() => Zombies ().Count == 1, 2));
		Wait (0.1f);
		ZombieController zombie = Zombies () [0];
		float health = zombie._zombieCharacteristics._fHealthVal;

		Shoot (zombie.gameObject);
		// StartLevel gave the pistol a damage of 25 and 100 rounds, so one body shot takes 25
		// health and one round, from both the weapon and the saved Gun1_ammo.
		Assert.Equal (health - 25, zombie._zombieCharacteristics._fHealthVal);
		Assert.Equal (ZombieState.Hit, zombie.mZombieState);
		Assert.Equal (99, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);
		Assert.Equal (99, StaticVariables.Gun1_ammo);

		Shoot (Head (zombie));
		Wait (0.5f);
		Assert.Equal (ZombieState.Dead, zombie.mZombieState);
		// A head shot doubles the start health; gloves tier 2 doubles the reward, then it is quartered.
		int coins = (int)(2 * health * 2 * 0.25f);
		// With a start health of 80, for example, the reward is (int)(2 × 80 × 2 × 0.25) = 80
		// coins.
		Assert.Equal (coins, StaticVariables.CoinValue);
		Assert.Equal ("HEAD SHOT", Shown ("HitMoneyText"));
		// One of the level's twelve kills is done, so the target bar reads 1/12; the last argument
		// compares to three decimals.
		Assert.Equal (1f / 12, UIManager.Instance.img_TargetZombieBar.fillAmount, 3);
		Wait (3);
		// Assert.False uses the object's bool conversion, which is false once it is destroyed, so
		// the body must be gone within three seconds.
		Assert.False (zombie);
	}

	[Fact]
	public void AGrenadeKillsTheZombiesNearWhereItLandsAndTheyCountAndPay ()
	{
		StartLevel ("Theme3", 1);
		ZombieController[] zombies = new ZombieController[3];
		// The first two zombies stand at z 5 and 6.5, inside the blast; the one at z 15 is out of
		// reach and keeps its 80 health.
		float[] z = { 5, 6.5f, 15 };
		for (int i = 0; i < 3; i++) {
			zombies [i] = Object.Instantiate (ZombieManager.Instance._ZombiesPrefab [0], new Vector3 (0, 0, z [i]), Quaternion.identity).GetComponent<ZombieController> ();
			zombies [i]._zombieCharacteristics._fHealthVal = 80;
		}
		Wait (0.1f);
		UIManager.Instance.OnButtonClick ("Grenade");
		Assert.Equal ("2", Shown ("GrenadePackCount"));
		Assert.Equal (ZombieState.Dead, zombies [0].mZombieState);
		Assert.Equal (ZombieState.Dead, zombies [1].mZombieState);
		Assert.Equal (80f, zombies [2]._zombieCharacteristics._fHealthVal);
		Assert.Equal (2, UIManager.Instance.iTotalZombieKilled);
		// Two kills at 80 health pay 80 × 0.25 = 20 coins each with no head shot doubling, so 40
		// in all.
		Assert.Equal (40, StaticVariables.CoinValue);
	}

	[Fact]
	public void RewardsAbove200AreCappedAndFractionsDropped ()
	{
		StartLevel ("Theme3", 1);
		UIManager.Instance.OnZombieKilled (51, false);
		// 51 × 0.25 = 12.75, and the fraction is dropped, giving 12.
		Assert.Equal (12, StaticVariables.CoinValue);
		UIManager.Instance.OnZombieKilled (1000, false);
		// The coins added must fall between 150 and 199, not the 1000 × 0.25 = 250 the plain rule
		// would give.
		Assert.InRange (StaticVariables.CoinValue - 12, 150, 199);
	}

	[Fact]
	public void EachPointsQuotaMovesThePlayerOnAndTheLastKillCompletesTheLevel ()
	{
		StartLevel ("Theme3", 1);
		for (int kills = 0; kills < 12; kills++) {
			// Each kill waits up to 20 s for a living zombie while the state is GamePlay, since
			// the state leaves GamePlay while the player moves between points.
			Assert.True (WaitUntil (() => Living ().Count > 0 && StaticVariables.mGameState == e_GAME_STATE.GamePlay, 20));
			if (kills == 4) {
				// After the first four kills the player has moved from the first point to z 12,
				// and the second point asks for 4 kills.
				Assert.Equal (12f, FPSPlayer.Instance.transform.position.z, 3);
				Assert.Equal (4, StaticVariables.m_iZombiesToKillInPoint);
			}
			Shoot (Head (Living () [0]));
			Wait (0.2f);
			if (kills == 3)
				Assert.Equal (e_GAME_STATE.none, StaticVariables.mGameState);
		}
		Wait (6);
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		// Twelve kills fill three points of four kills each; the player moves twice, 12 units each
		// time, and ends at z 24.
		Assert.Equal (24f, FPSPlayer.Instance.transform.position.z, 3);
		// Finishing level 1 opens level 2.
		Assert.Equal (2, StaticVariables.LevelUnlockedState);
		Assert.Equal ("12", Shown ("ZombieKilled"));
		Assert.Equal ("12", Shown ("HeadShots"));
		Assert.Equal ("" + UIManager.Instance.iCoinsAdded, Shown ("Rewards"));

		UIManager.Instance.OnButtonClick ("Next");
		Wait (1.5f);
		// Next goes to the level map, which now shows the label of level 2.
		Assert.Equal ("Level 2", Shown ("Level2"));
	}

	[Fact]
	public void ZombiesKillThePlayerAndTheResumeVideoStartsThePointOver ()
	{
		StartLevel ("Theme3", 1);
		Assert.True (WaitUntil (() => Living ().Count > 0));
		Wait (0.1f);
		Shoot (Head (Living () [0]));
		// One zombie is shot; the rest reach the player and kill them, which opens the resume
		// prompt rather than the failed page.
		Assert.True (WaitUntil (() => StaticVariables.mGameState == e_GAME_STATE.WatchAds));
		Assert.Equal (0f, FPSPlayer.Instance.hitPoints);
		UIManager.Instance.OnButtonClick ("Yes");
		// PhoneServices still answers no, so no video plays and the prompt stays.
		UIManager.Instance.OnButtonClick ("WatchVideo");
		Assert.Equal (e_GAME_STATE.WatchAds, StaticVariables.mGameState);
		Assert.Contains ("ads ResumeVideoAds", PhoneServices.Requests);

		PhoneServices.AnswerForTest (true);
		UIManager.Instance.OnButtonClick ("WatchVideo");
		// A watched video restores the full 200 hit points and closes the prompt.
		Assert.Equal (200f, FPSPlayer.Instance.hitPoints);
		Assert.False (UIManager.Instance.obj_WatchAds.activeSelf);
		Wait (0.6f);
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		// The point starts over with no zombies and its kill count back at 0, although one had
		// been killed before the death.
		Assert.Empty (Living ());
		Assert.Equal (0, UIManager.Instance.iTotalZombieKilled);

		for (int kills = 0; kills < 4; kills++) {
			Assert.True (WaitUntil (() => Living ().Count > 0, 10));
			Shoot (Head (Living () [0]));
			Wait (0.2f);
		}
		// Four kills fill the restarted first point, after which the player moves to z 12; 11.9
		// allows for float error.
		Assert.True (WaitUntil (() => FPSPlayer.Instance.transform.position.z > 11.9f, 5));
	}

	[Fact]
	public void AFreeResumeRevivesWithoutAVideo ()
	{
		// One free resume makes the prompt offer it, and Yes revives without asking PhoneServices
		// for a video.
		StaticVariables.UnlimitedResumes = 1;
		StartLevel ("Theme3", 1);
		FPSPlayer.Instance.ApplyDamage (500);
		Wait (0.1f);
		Assert.Equal ("Use Free Resume", Shown ("UnlimitedResume"));
		UIManager.Instance.OnButtonClick ("Yes");
		Wait (0.6f);
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.Equal (200f, FPSPlayer.Instance.hitPoints);
	}

	[Fact]
	public void ASavePeopleLevelFailsWhenThePersonDies ()
	{
		// Level 12 hides the health button and the zombies go for the person instead of the
		// player, so the person's death opens the resume prompt while the player still has 200.
		StartLevel ("Theme3", 12);
		Assert.False (UIManager.Instance.btn_Health.activeSelf);
		HumanAnimationController person = Find<HumanAnimationController> ();
		Assert.True (WaitUntil (() => person.f_HealthVal < 100));
		Assert.Equal ("HitTrigger", person.GetComponent<Animator> ().lastTrigger);
		Assert.True (WaitUntil (() => StaticVariables.mGameState == e_GAME_STATE.WatchAds));
		Assert.True (person.f_HealthVal <= 0);
		Assert.Equal (200f, FPSPlayer.Instance.hitPoints);
	}

	[Fact]
	public void ArmourRaisesThePlayersHealthByHalfATier ()
	{
		StaticVariables.ArmorSelected = 3;
		StartLevel ("Theme3", 1);
		// Tier 3 adds half of the 200 base per tier: 200 + 3 × 100 = 500.
		Assert.Equal (500f, FPSPlayer.Instance.maximumHitPoints);
		Assert.Equal (500f, FPSPlayer.Instance.hitPoints);
		FPSPlayer.Instance.ApplyDamage (150);
		Wait (0.5f);
		Assert.Equal (0.5f, UIManager.Instance.spr_HealthArmorProgressBar.fillAmount, 3);
	}

	[Fact]
	public void HealthPackHealsAThirdAndAnEmptyPackGreysItsButton ()
	{
		StaticVariables.HealthPackCount = 1;
		StartLevel ("Theme3", 1);
		FPSPlayer.Instance.ApplyDamage (150);
		UIManager.Instance.OnButtonClick ("HealthIncrease");
		// 150 damage leaves 50, and a pack heals a third of the 200 base: 50 + 66.67 ≈ 116.67.
		Assert.Equal (50 + 200 / 3f, FPSPlayer.Instance.hitPoints, 3);
		Assert.Equal (1, StaticVariables.ACH_HealthPackCount);
		Assert.False (UIManager.Instance.btn_HealthPack.GetComponent<Button> ().interactable);
		// The empty pack disables the button and greys it to half alpha.
		Assert.Equal (0.5f, UIManager.Instance.btn_HealthPack.GetComponent<Image> ().color.a);

		// A tap with no pack left neither heals nor takes the count below zero.
		UIManager.Instance.OnButtonClick ("HealthIncrease");
		Assert.Equal (0, StaticVariables.HealthPackCount);
		Assert.Equal (50 + 200 / 3f, FPSPlayer.Instance.hitPoints, 3);
	}

	[Fact]
	public void FreezeStopsZombiesForThreeSeconds ()
	{
		StartLevel ("Theme3", 1);
		// Waiting for a walking zombie makes a frozen one distinguishable from one that is
		// standing still anyway.
		Assert.True (WaitUntil (() => Living ().Count > 0 && Living () [0].mZombieState == ZombieState.Walk, 5));
		ZombieController zombie = Living () [0];
		UIManager.Instance.OnButtonClick ("Freeze");
		UIManager.Instance.OnButtonClick ("Freeze");
		Assert.Equal (2, StaticVariables.FreezeCount);
		Vector3 frozen = zombie.transform.position;
		// 2.9 s is inside the three-second freeze and 0.3 s more is past it, so the position must
		// hold and then change.
		Wait (2.9f);
		Assert.Equal (frozen, zombie.transform.position);
		Wait (0.3f);
		Assert.False (StaticVariables.m_bFreezePowerUp);
		Assert.NotEqual (frozen, zombie.transform.position);
	}

	[Fact]
	public void DistractionShowsTheDecoyAndSparesThePlayerForAWhile ()
	{
		StartLevel ("Theme3", 1);
		UIManager.Instance.OnButtonClick ("Distraction");
		Assert.Equal (2, StaticVariables.DistractionCount);
		Assert.NotNull (GameObject.Find ("DistractionObject"));
		Assert.True (WaitUntil (() => Zombies ().Count == 1, 2));
		// While the decoy shows, an attack takes nothing from the player's 200 hit points.
		Zombies () [0].HitPlayerThroughAnimation ();
		Assert.Equal (200f, FPSPlayer.Instance.hitPoints);

		// Ten seconds outlasts the decoy; after it, each hit costs 10 hit points.
		Wait (10);
		Assert.Null (GameObject.Find ("DistractionObject"));
		Assert.False (StaticVariables.m_bDistractionPowerUp);
		float hitPoints = FPSPlayer.Instance.hitPoints;
		Zombies () [0].HitPlayerThroughAnimation ();
		Assert.Equal (hitPoints - 10, FPSPlayer.Instance.hitPoints);
	}

	[Fact]
	public void AmmoIsBoughtByTapOrAutoBuyAndShortfallsAreSaid ()
	{
		StaticVariables.CoinValue = 250;
		StartLevel ("Theme3", 1);
		UIManager.Instance.OnButtonClick ("AmmoBuy");
		// One ammo buy costs 100 coins and adds 12 rounds, the reload amount StartLevel set: 250
		// becomes 150 coins and 100 becomes 112 rounds.
		Assert.Equal (150, StaticVariables.CoinValue);
		Assert.Equal (112, StaticVariables.Gun1_ammo);
		Assert.Equal (112, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);
		Assert.Equal ("-100", Shown ("AmmoBuyMoneyText"));

		FPSPlayer.Instance.WeaponBehaviorComponent.ammo = 0;
		// Shoot(null) fires at nothing and only tests the empty gun; with no rounds and AutoBuy
		// off, the game just says the bullets are out.
		Shoot (null);
		Assert.Equal ("Bullets Not Avaliable..", Shown ("BuyBulletsText"));
		StaticVariables.AutoBuy = 1;
		Shoot (null);
		// With AutoBuy on, the empty shot buys 12 rounds for 100 coins, 150 becomes 50, and the
		// weapon holds 124, the 112 saved plus 12.
		Assert.Equal (50, StaticVariables.CoinValue);
		Assert.Equal (124, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);

		Wait (3.5f);
		// 50 coins are under the 100 price, so the tap buys nothing and says that cash is short.
		UIManager.Instance.OnButtonClick ("AmmoBuy");
		Assert.Equal (50, StaticVariables.CoinValue);
		Assert.Equal ("Cash Not Avaliable..", Shown ("BuyBulletsText"));
	}

	[Fact]
	public void PausePageTogglesSettingsAndTheControlLayoutThenResumes ()
	{
		StartLevel ("Theme3", 1);
		UIManager ui = UIManager.Instance;
		// At the start the shoot button sits where the right-hand layout puts it.
		Assert.Equal (ui.Rft_Shoot.GetComponent<RectTransform> ().anchorMin, ui.btn_Shoot.GetComponent<RectTransform> ().anchorMin);
		ui.OnButtonClick ("Pause");
		// A health pack can't be used while paused, so the count stays at 3.
		ui.OnButtonClick ("HealthIncrease");
		Wait (1.5f);
		Assert.Equal (e_GAME_STATE.Pause, StaticVariables.mGameState);
		Assert.Equal (3, StaticVariables.HealthPackCount);

		ui.OnButtonClick ("Controls");
		ui.OnButtonClick ("Music");
		// Controls switches to the left-hand layout, moving each button onto its Lft_ place, and
		// Music turns the background volume to 0.
		Assert.Equal ("Controls: left hand", Shown ("ControlsOff"));
		Assert.Equal (ui.Lft_Shoot.GetComponent<RectTransform> ().anchoredPosition3D, ui.btn_Shoot.GetComponent<RectTransform> ().anchoredPosition3D);
		Assert.Equal (ui.Lft_Freeze.GetComponent<RectTransform> ().anchorMax, ui.btn_Freeze.GetComponent<RectTransform> ().anchorMax);
		Assert.Equal (0f, BGSoundManager.Instance._Source.volume);

		ui.OnButtonClick ("Resume");
		Wait (1);
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False (ui.obj_Pause.activeSelf);
	}

	[Fact]
	public void LevelNineOpensOnItsInstruction ()
	{
		StartLevel ("Theme1", 9);
		// Level 9 opens in the Instruction state; Pause leaves the instruction showing, and Close
		// starts play.
		Assert.Equal (e_GAME_STATE.Instruction, StaticVariables.mGameState);
		UIManager.Instance.OnButtonClick ("Pause");
		Assert.True (UIManager.Instance.obj_Instruction.activeSelf);
		UIManager.Instance.OnButtonClick ("Close");
		Assert.Equal (e_GAME_STATE.GamePlay, StaticVariables.mGameState);
		Assert.False (UIManager.Instance.obj_Instruction.activeSelf);
	}

	[Fact]
	public void EnemyMapShowsABlipPerLivingZombie ()
	{
		StartLevel ("Theme3", 1);
		Assert.True (WaitUntil (() => Zombies ().Count == 1, 2));
		Wait (0.1f);
		ZombieController first = Zombies () [0];
		Blip blip = Find<Blip> ();
		Vector3 offset = first.transform.position - FPSPlayer.Instance.transform.position;
		// The blip sits at the zombie's ground offset from the player, x and z drawn as x and y,
		// at 5 times scale.
		Assert.Equal (new Vector3 (offset.x, offset.z, 0) * 5, blip.transform.localPosition);
		first.HitEffectOnBlast ();
		Wait (0.1f);
		// The blip of a dead zombie is hidden.
		Assert.False (blip.gameObject.activeSelf);

		// The first body has gone when the third zombie comes: each blip follows a zombie still there.
		Assert.True (WaitUntil (() => !first && Zombies ().Count == 2, 5));
		Wait (0.1f);
		List<ZombieController> zombies = Zombies ();
		// Both lists come from ActiveComponents in its order, so each blip's target must match a
		// zombie that is still there.
		Assert.Equal (zombies.ConvertAll (z => z.transform), Tracked ());

		// The second dies, a fourth comes during the pause, and the second's body goes before play resumes.
		zombies [0].HitEffectOnBlast ();
		UIManager.Instance.OnButtonClick ("Pause");
		Wait (1.5f);
		// No blip shows during the pause.
		Assert.Empty (Tracked ());
		Assert.True (WaitUntil (() => !zombies [0] && Zombies ().Count == 2, 5));
		UIManager.Instance.OnButtonClick ("Resume");
		Wait (1);
		// After Resume the blips are made again for exactly the zombies present.
		Assert.Equal (Zombies ().ConvertAll (z => z.transform), Tracked ());
	}

	/// <summary>
	/// Gathers the target transform of each active Blip, in the host's component order.
	/// </summary>
	static List<Transform> Tracked ()
	{
		List<Transform> tracked = new List<Transform> ();
		foreach (Component c in EngineHost.ActiveComponents ())
			if (c is Blip)
				tracked.Add (((Blip)c).mt_targetPosi);
		return tracked;
	}

	[Fact]
	public void RewardVideoDoublesTheLevelsCoinsAndCoinVideosPayOnTheResults ()
	{
		StartLevel ("Theme3", 1);
		// Twelve kills at 80 health pay 12 × 20 = 240 coins and complete level 1.
		for (int i = 0; i < 12; i++)
			UIManager.Instance.OnZombieKilled (80, false);
		Wait (6);
		Assert.Equal (e_GAME_STATE.LevelComplete, StaticVariables.mGameState);
		UIManager.Instance.OnButtonClick ("RewardVideo");
		// While PhoneServices answers no, the reward video pays nothing.
		Assert.Equal (240, StaticVariables.CoinValue);

		PhoneServices.AnswerForTest (true);
		UIManager.Instance.OnButtonClick ("RewardVideo");
		Wait (0.5f);
		// A watched video doubles the level's 240 coins to 480 and hides its button.
		Assert.Equal (480, StaticVariables.CoinValue);
		Assert.Equal ("480", Shown ("Rewards"));
		Assert.Null (Shown ("RewardVideoButton"));
		UIManager.Instance.OnButtonClick ("CoinAds");
		// A coin video adds 100 to the 480 shown.
		Assert.Equal ("580", Shown ("Coins"));
	}

	[Fact]
	public void MusicFadesOutForTheResultsButNeverAboveItsSetting ()
	{
		StartLevel ("Theme3", 1);
		for (int i = 0; i < 12; i++)
			UIManager.Instance.OnZombieKilled (80, false);
		Wait (1.5f);
		// 1.5 s after the last kill the music has faded to 0 for the results; six seconds later it
		// is back at 1.
		Assert.Equal (0f, BGSoundManager.Instance._Source.volume);
		Wait (6);
		Assert.Equal (1f, BGSoundManager.Instance._Source.volume);

		StaticVariables.MusicState = 0;
		BGSoundManager.Instance.SetBGVolumeTween (1f);
		Wait (1);
		// With music off, a tween toward 1 must still end at 0, the setting.
		Assert.Equal (0f, BGSoundManager.Instance._Source.volume);
	}

	[Fact]
	public void AchievementsUnlockOnceWhenTheirTargetIsReached ()
	{
		StaticVariables.ACH_HEadShotCount = 24;
		StartLevel ("Theme3", 1);
		UIManager.Instance.OnZombieKilled (80, true);
		UIManager.Instance.OnZombieKilled (80, true);
		UIManager.Instance.OnButtonClick ("Grenade");
		// With 24 head shots stored, the next head shot reaches the first achievement's target;
		// the second head shot and the grenade must not unlock it again.
		Assert.Equal (new[] { "pgs UnlockAchievement 0" }, PhoneServices.Requests.FindAll (r => r.Contains ("Achievement")));
	}
}
