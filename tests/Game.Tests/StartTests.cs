/*
 * Checks a fresh start: the menu, then the play screen with its money, clock, first mission text
 * and radar target.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void A1_menu_then_play_shows_the_hud_with_a_ticking_clock_and_the_first_mission()
	{
		Start();
		Assert.Contains("playGame: Play game", Do("show"));

		string hud = Do("press GameController ClickPlayGame", "wait 2", "show");
		Assert.Contains("MoneyText: $ 10", hud);
		Assert.Contains("TimeText: 00:02", hud);
		Assert.Contains("MissionText: Go to the house", hud);
		// Five seconds have passed in all; 4 is also allowed, as the clock may show one second
		// less.
		Assert.Matches(@"TimeText: 00:0[45]", Do("wait 3", "show"));
		Assert.Equal(Named("WayPtn1").transform.position, Named("TargetRadarPoint").transform.position);
		NoErrors();
	}
}
