/*
 * Both tests press controls through Program.Tap and Program.Shoot rather than the handlers, so a
 * press on a control the player can't see or reach should change nothing.
 */
using Xunit;

/// <summary>The start presses only what a player can see and reach.</summary>
public class HostTests : LevelTest
{
	[Fact]
	public void TapPressesOnlyAShownButton ()
	{
		Load ("LevelSelectionScene");
		Wait (1);
		// Levels 9 and 16 are above the one level a new install opens, so these taps leave the
		// scene unchanged.
		Program.Tap ("LevelSelectionHandler", "9");
		Program.Tap ("LevelSelectionHandler", "16");
		Wait (1.5f);
		Assert.Equal ("LevelSelectionScene", Scene ());
		Program.Tap ("LevelSelectionHandler", "1");
		Wait (1.5f);
		Assert.Equal ("GunSelection", Scene ());
		Assert.Equal (1, StaticVariables.m_iCurrentLevel);

		Wait (1);
		StaticVariables.CoinValue = 5000;
		for (int i = 0; i < 4; i++)
			Program.Tap ("GunSelectionHandler", "Upgrade");
		// The upgrades cost 200, 400 and 800; the fourth tap finds no tier left and takes nothing.
		Assert.Equal (5000 - 200 - 400 - 800, StaticVariables.CoinValue);
		Program.Tap ("GunSelectionHandler", "Next");
		Program.Tap ("GunSelectionHandler", "Next");
		Program.Tap ("GunSelectionHandler", "AmmoBuy");
		Program.Tap ("GunSelectionHandler", "Play");
		Wait (1.5f);
		Assert.Equal ("MP5", Shown ("GunName"));
		Assert.Equal (3600, StaticVariables.CoinValue);
	}

	[Fact]
	public void ShootCanBePressedOnlyWhileTheLevelIsPlayed ()
	{
		StartLevel ("Theme3", 1);
		Program.Tap ("UIManager", "Pause");
		Wait (1.5f);
		// While paused, shooting does nothing, so the ammo stays at the 100 StartLevel set.
		Program.Shoot (false);
		Assert.Equal (100, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);

		Program.Tap ("UIManager", "Resume");
		Wait (1);
		Program.Shoot (false);
		Assert.Equal (99, FPSPlayer.Instance.WeaponBehaviorComponent.ammo);
	}
}
