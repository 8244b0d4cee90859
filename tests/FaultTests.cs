/*
 * Three tests start from the fresh install GameTest makes, act through the game's handlers and the
 * PhoneServices answer, then read the shared StaticVariables and the active objects after set
 * amounts of run time.
 */
using Xunit;

/// <summary>The resume prompt after a death, the second theme's music and the paid level unlock.</summary>
public class FaultTests : LevelTest
{
	[Fact]
	public void DeathOpensTheResumePromptAndNoShowsLevelFailed ()
	{
		StartLevel ("Theme3", 1);
		// 1000 is far above the 200 hit points a player without armour starts with, so this one
		// call kills.
		FPSPlayer.Instance.ApplyDamage (1000);
		Wait (0.5f);
		Assert.Equal (e_GAME_STATE.WatchAds, StaticVariables.mGameState);
		Assert.True (UIManager.Instance.obj_WatchAds.activeSelf);
		Assert.False (UIManager.Instance.obj_LevelFailed.activeSelf);

		UIManager.Instance.OnButtonClick ("No");
		Wait (5);
		Assert.Equal (e_GAME_STATE.LevelFailed, StaticVariables.mGameState);
		Assert.True (UIManager.Instance.obj_LevelFailed.activeSelf);
	}

	[Fact]
	public void LoadingATheme2LevelPlaysTrackFour ()
	{
		StaticVariables.str_SceneToLoad = "Theme2";
		Load ("LoadingPage");
		Assert.Equal ("BGTrack4", BGSoundManager.Instance._Source.clip.name);
	}

	[Fact]
	public void PaidLevelUnlockOpensEveryLevelAndHidesItsButton ()
	{
		// The first tap runs while PhoneServices answers no, as GameTest sets it, so nothing
		// unlocks; only after the answer is switched to yes does the same tap remove the button.
		Load ("LevelSelectionScene");
		Wait (1);
		LevelSelectionHandler map = LevelSelectionHandler.Instance;
		map.OnButtonClick ("UnlockLevels");
		Assert.NotNull (Shown ("UnlockAllLevels"));

		PhoneServices.AnswerForTest (true);
		map.OnButtonClick ("UnlockLevels");
		Assert.Null (Shown ("UnlockAllLevels"));
		Assert.Equal ("Level 15", Shown ("Level15"));
	}
}
