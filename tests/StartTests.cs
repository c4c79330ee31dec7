/*
 * Checks a first run: the boot loads Loading, then Gameplay with MainMenu over it, and StartButton
 * clears the menu and fills the HUD for stage 1.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstRunOpensGameplayWithTheIntroAndStartFillsTheHud ()
	{
		string start = Start ();
		Assert.Contains ("* scene Loading", start);
		Assert.Contains ("* scene Gameplay", start);
		Assert.Contains ("* scene MainMenu (over Gameplay)", start);
		Assert.Contains ("StartButton", GameConsole.Show ());

		Do ("click StartButton");
		string hud = GameConsole.Show ();
		Assert.StartsWith ("scene: Gameplay", hud);
		Assert.DoesNotContain ("MainMenu", hud);
		Assert.Equal ("1 / Green Woods", Text ("LevelTitle"));
		Assert.Equal ("0", Text ("JackpotValue"));
		// The first stage has 12 steps, and its progress starts at 0.
		Assert.Contains ("ProgressSlider: 0/12", hud);
		Assert.NotNull (Text ("SpinsLeftText"));
		Assert.Contains ("SpinButton", hud);
		NoExceptions ();
	}
}
