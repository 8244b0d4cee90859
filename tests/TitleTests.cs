using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void TapIsIgnoredUntilTheTitleHasMostlyFadedIn ()
	{
		Load ("TitleScene");
		Wait (2);
		Find<TitlePage> ().OnButtonClick ();
		Wait (0.1f);
		Assert.Equal ("TitleScene", Scene ());

		Wait (7);
		Find<TitlePage> ().OnButtonClick ();
		Wait (0.1f);
		Assert.Equal ("MenuScene", Scene ());
	}
}
