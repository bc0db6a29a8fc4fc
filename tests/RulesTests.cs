/*
 * Checks the rules under the menus and stages: saved progress and the defaults when nothing is
 * saved, level unlocking, locked slots, item adding and the carry limit, weapon wear, health, the
 * timer and time formatting. Hud fetches the stage HUD component from the GameUI object. Clear
 * plays a stage, runs its showGoal coroutine directly and waits 0.2 seconds, so the stage counts
 * as cleared without being played.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 22, and the rules and branches that the jobs rest on.</summary>
public class RulesTests
{
	static bovverGameUI Hud(Game g) { return g.Get<bovverGameUI>("GameUI"); }

	static void Clear(Game g, int stage)
	{
		g.Play(stage);
		Hud(g).StartCoroutine(Hud(g).showGoal());
		g.Do("wait 0.2");
	}

	[Fact]
	public void Progress_IsSavedAndComesBackOnTheNextStart()
	{
		using (var g = new Game())
		{
			g.gm.characterType = 2;
			g.gm.ZombieScore = 5;
			g.gm.specialNum = 1;
			g.gm.addItem(4);
			Clear(g, 1);
			g.Do("click completeMC/selectMC", "wait 0.1", "click wbtnMC", "click item2MC", "click itemMC/doneMC");
			g.Play(2);
			g.Do("click pauseMC", "click pauseUI/effectMC", "click pauseUI/bgmMC", "click pauseUI/resumeMC");
			Hud(g).StartCoroutine(Hud(g).showGoal());
			g.Do("wait 0.2");

			// Restart starts again on the same prefs file, so the values below come back only if
			// they were written there.
			g.Restart();
			Assert.Equal(2, g.gm.GameLevel);
			Assert.Equal(5, g.gm.ZombieScore);
			Assert.Equal(2, g.gm.characterType);
			Assert.False(g.gm.firstTime);
			Assert.Equal(1, g.gm.specialNum);
			Assert.Equal(0, g.gm.effectFLG);
			Assert.Equal(0, g.gm.BGMFLG);
			Assert.Equal(new[] { 1, 4, 0 }, g.gm.currentItem.Take(3).Select(i => i.id));
			Assert.Equal(4, g.gm.currentWeapon.id);
			// The weapon chosen in the item panel is the same object as slot 1.
			Assert.Same(g.gm.currentItem[1], g.gm.currentWeapon);
		}
	}

	[Fact]
	public void NothingSaved_StartsAtStageOneWithTheBareHand()
	{
		using (var g = new Game())
		{
			Assert.Equal(1, g.gm.GameLevel);
			Assert.True(g.gm.firstTime);
			Assert.Equal(1, g.gm.currentWeapon.id);
			// Apart from the bare hand in slot 0, eight slots are empty, marked by serialID -100,
			// and nothing is written to the prefs file on a first start.
			Assert.Equal(8, g.gm.currentItem.Count(i => i.serialID == -100));
			Assert.False(File.Exists(g.prefs));
		}
	}

	[Fact]
	public void GameLevel_RisesOnlyWhenTheHighestStageIsCleared_UpToNine()
	{
		using (var g = new Game())
		{
			// At level 3, clearing stage 2 leaves the level at 3 and clearing stage 3 raises it to
			// 4; at level 9, clearing stage 9 keeps 9 and offers no next stage.
			g.gm.GameLevel = 3;
			Clear(g, 2);
			Assert.Equal(3, g.gm.GameLevel);
			Clear(g, 3);
			Assert.Equal(4, g.gm.GameLevel);
			g.gm.GameLevel = 9;
			Clear(g, 9);
			Assert.Equal(9, g.gm.GameLevel);
			Assert.Null(g.UI("completeMC/nextMC"));
		}
	}

	[Fact]
	public void StageSelect_LockedSlotsTakeNoClick()
	{
		using (var g = new Game("bovver_selectStage"))
		{
			// On a fresh start only stage 1 is open, so the click on slot 2 loads nothing and
			// sceneNum stays 1.
			g.Do("wait 0.1", "click a2MC/skMC", "wait 0.1");
			Assert.Equal("bovver_selectStage", Host.loadedScene);
			Assert.Equal(1, g.gm.sceneNum);
		}
	}

	[Fact]
	public void Items_AddFillsTheFirstEmptySlotWithANewSerial_NineOnlyGetANotice()
	{
		using (var g = new Game())
		{
			// Ids 2 to 9 join the bare hand in order and fill all nine slots, each with its own
			// serial.
			for (int id = 2; id <= 9; id++) g.gm.addItem(id);
			Assert.Equal(Enumerable.Range(1, 9), g.gm.currentItem.Select(i => i.id));
			Assert.Equal(9, g.gm.currentItem.Select(i => i.serialID).Distinct().Count());
			Assert.Equal(35, g.gm.currentItem[7].life);

			g.Play(1);
			// The pickup at z 2.8 then finds no room and shows the notice instead of the take
			// prompt; closing the notice resumes time, and the item's endFLG stays set for about
			// two seconds.
			g.Player.transform.position = new Vector3(0, 0, 2.8f);
			g.Do("wait 0.3");
			Assert.Null(g.UI("WPconfirmMC"));
			Assert.Equal("YOU CAN ONLY CARRY 9 ITEMS", g.Text("confirmMC/txt1"));
			g.Do("click confirmMC/cancelMC");
			Assert.Equal(1, Time.timeScale);
			Assert.True(g.Get<ItemObj>("item").endFLG);
			g.Do("wait 2.1");
			Assert.False(g.Get<ItemObj>("item").endFLG);
		}
	}

	[Fact]
	public void Wear_WithoutABareHandItemKeepsWearingTheWeapon()
	{
		using (var g = new Game())
		{
			// With slot 0 emptied and the weapon at life 0, one use takes its life to -1, but the
			// weapon stays equipped because there is no bare hand to fall back to.
			g.gm.addItem(2);
			g.gm.currentItem[0].resetAll();
			g.gm.currentWeapon = g.gm.currentItem[1];
			g.gm.currentWeapon.life = 0;
			g.Play(1);
			Hud(g).useWeapon();
			Assert.Equal(-1, g.gm.currentItem[1].life);
			Assert.Equal(2, g.gm.currentWeapon.id);

			g.gm.currentWeapon = g.gm.currentItem[1];
			// One use takes life 15 to 14, which the small bar shows as a scale of 14/30.
			g.gm.currentItem[1].life = 15;
			Hud(g).useWeapon();
			Assert.Equal(14f / 30f, g.UI("gameMC/smallMC").scaleX, 3);
		}
	}

	[Fact]
	public void Health_HealsUpToTheMaximumAndTheBarStopsAtEmpty()
	{
		using (var g = new Game())
		{
			g.Play(1);
			// 95 + 10 is capped at 100; 100 - 61 = 39 moves the bar to frame 2; 39 - 100 = -61 is
			// kept as health, while the bar's x stops at -123.
			g.gm.health = 95;
			Hud(g).healPlayer(10);
			Assert.Equal(100, g.gm.health);
			Assert.Equal(1, g.Clip("gameMC/hpMC/barMC").currentFrame);
			Hud(g).ApplyDamage(61);
			Assert.Equal(2, g.Clip("gameMC/hpMC/barMC").currentFrame);
			Hud(g).ApplyDamage(100);
			Assert.Equal(-61, g.gm.health);
			Assert.Equal(-123, g.UI("gameMC/hpMC/barMC").x);
		}
	}

	[Fact]
	public void Timer_RoundsUpAndEndsTheStageOnce()
	{
		using (var g = new Game())
		{
			g.Play(1);
			var hud = Hud(g);
			g.Do("wait 2.1");
			// With 0.8 s gone, 119.2 s remain, and the display rounds that up to 120.
			hud.starttime = Time.time - 0.8f;
			g.Do("wait 0.034");
			Assert.Equal("120", g.Text("timeMC/timeTxt"));
			// 119.9 s plus the 0.2 s wait passes the limit, so the text shows 0 and the complete
			// screen appears; a second later only one complete screen is present.
			hud.starttime = Time.time - 119.9f;
			g.Do("wait 0.2");
			Assert.Equal("0", g.Text("timeMC/timeTxt"));
			Assert.NotNull(g.UI("completeMC"));
			g.Do("wait 1");
			var screen = (pumpkin.display.DisplayObjectContainer)g.UI("gameMC").parent;
			Assert.Single(screen.Children, c => Commands.Label(c) == "completeMC");
		}
	}

	[Fact]
	public void FormatTime_ShowsMinutesAndSeconds()
	{
		// 125 is 2 min 5 s; 0.2 drops its fraction and shows 00:00; 3661 keeps the minutes past 60
		// instead of adding hours.
		var hud = new bovverGameUI();
		Assert.Equal("02:05", hud.FormatTime(125));
		Assert.Equal("00:00", hud.FormatTime(0.2f));
		Assert.Equal("61:01", hud.FormatTime(3661));
	}
}
