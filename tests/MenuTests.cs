/*
 * Drives the title screen, its pages, the credits, the character and stage selects, the preloader,
 * the item panel and the pause menu end to end. Each test opens a Game, which gives it a fresh
 * temp prefs file, a captured console log and a random seed of 1. The test then feeds it text
 * commands such as wait, click, over, out and drag through Do, and reads the display tree by
 * slash-separated paths. Assertions check display objects, scene objects and the GameManager,
 * which is found by type. Disposing the Game restores the console, deletes the prefs file and
 * fails the test if the log holds "Exception".
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 9: the uniSWF menus.</summary>
public class MenuTests
{
	[Fact]
	public void Title_PopsInThenStartsTheFireAndTakesClicksAfterTheIntro()
	{
		using (var g = new Game())
		{
			// One second in, the intro is still running: the fire is hidden and stopped, and the
			// logo is still at zero alpha.
			g.Do("wait 1");
			var fire = GameObject.FindWithTag("particle");
			Assert.False(fire.renderer.enabled);
			Assert.False(fire.GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal(0, g.UI("top_ui/logoMC").alpha);
			Assert.NotNull(GameObject.FindWithTag("background").GetComponent<setposition>());
			Assert.True(GameObject.FindWithTag("background").transform.localScale.x > 1);
			// This click comes at two seconds, while the intro still runs, so help must not open
			// even though the fire has started.
			g.Do("wait 1", "click btnHelp");
			Assert.True(fire.renderer.enabled);
			Assert.True(fire.GetComponent<ParticleSystem>().isPlaying);
			Assert.Null(g.UI("help_ui"));
			// Two seconds later the intro is over, the play button has settled at full scale, and
			// the same click opens help.
			g.Do("wait 2", "click btnHelp");
			Assert.Equal(1, g.UI("btnPlay").scaleX);
			Assert.NotNull(g.UI("help_ui"));
		}
	}

	[Fact]
	public void TitlePages_OpenOverTheDimmedMenuAndCloseWithTheAdsBack()
	{
		using (var g = new Game())
		{
			// Four seconds is long enough for the title intro to finish, so the About click is
			// taken.
			g.Do("wait 4", "click btnAbout", "wait 0.5");
			Assert.False(AdvertisementHandler.showing);
			Assert.Equal(1, g.UI("about_ui").alpha);
			// The dimming layer is an unnamed Sprite at full alpha, in the same parent as the
			// page.
			Assert.Contains(((pumpkin.display.DisplayObjectContainer)g.UI("about_ui").parent).Children, o => o is pumpkin.display.Sprite && o.name == null && o.alpha == 1);
			g.Do("click about_ui/btnClose");
			Assert.True(AdvertisementHandler.showing);
			Assert.Null(g.UI("about_ui"));
		}
	}

	[Fact]
	public void Credits_RollFromTheTitleAndThePause_EachLinkOpensItsAddress()
	{
		using (var g = new Game())
		{
			g.Do("wait 4", "click infoMC", "wait 1");
			Assert.Equal(1, g.UI("credit_ui").alpha);
			Assert.True(g.UI("credit_ui/creditMC").y < 0);
			// Each link reports its address through the captured console log, so the test reads
			// the log instead of opening a browser.
			g.Do("click credit_ui/creditMC/twMC", "click credit_ui/creditMC/btn1MC", "click credit_ui/btnClose");
			Assert.Contains("OpenURL: http://twitter.com/bovverboysDead", g.log.ToString());
			Assert.Contains("OpenURL: http://www.label-one.example/", g.log.ToString());
			Assert.Null(g.UI("credit_ui"));

			// The same page is reached a second time from the pause menu inside stage 1, and its
			// close button must remove it there too.
			g.Play(1);
			g.Do("click pauseMC", "click pauseUI/creditMC", "wait 1", "click credit_ui/creditMC/supportMC");
			Assert.Contains("OpenURL: http://www.studio.example/bovverboys/support/", g.log.ToString());
			g.Do("click credit_ui/btnClose");
			Assert.Null(g.UI("credit_ui"));
		}
	}

	[Fact]
	public void Play_OpensTheCharacterScreenOnAFirstPlay_LaterTheStageSelect()
	{
		using (var g = new Game())
		{
			// With fresh prefs firstTime is true, so Play stays in the title scene and
			// instantiates the character screen over it instead of loading the stage select.
			g.Do("wait 4", "click btnPlay", "wait 0.5");
			Assert.Equal("title", Host.loadedScene);
			Assert.NotNull(g.Obj("characterScreen(Clone)"));
			Assert.Null(g.UI("top_ui"));
			Assert.Null(g.Obj("bovverScreen(Clone)"));

			// Restart reuses the same prefs file, and setBasicData is called before it so that the
			// cleared flag is what the next start sees.
			g.gm.firstTime = false;
			g.gm.setBasicData();
			g.Restart();
			g.Do("wait 4", "click btnPlay", "wait 0.1");
			Assert.Equal("bovver_selectStage", Host.loadedScene);
			Assert.False(g.gm.selectScene);
		}
	}

	[Fact]
	public void CharacterSelect_SlidesToTheClickedOneAndStartsStageOne()
	{
		using (var g = new Game())
		{
			g.Do("wait 4", "click btnPlay", "wait 3", "click btn3MC", "wait 0.5");
			var lineUp = g.Obj("characterScreen(Clone)");
			// Mid-slide the line-up sits between 0 and -4; after another 2.5 seconds it rests at
			// -4, the place for the third character.
			Assert.True(lineUp.transform.position.x < 0 && lineUp.transform.position.x > -4);
			g.Do("wait 1", "wait 1.5");
			Assert.Equal(-4, lineUp.transform.position.x, 3);
			Assert.Equal(3, g.Clip("character_ui/infoMC").currentFrame);
			Assert.Equal(0.9f, g.UI("infoMC/bar2MC").scaleX, 3);
			Assert.Equal(3, g.Clip("btn3MC").currentFrame);
			// Start records the clicked character as characterType 3 and loads stage 1 with the
			// hero carrying AnimationControl.
			g.Do("click startMC", "wait 0.1");
			Assert.Equal(3, g.gm.characterType);
			Assert.Equal(1, g.gm.sceneNum);
			Assert.Equal("scn1", Host.loadedScene);
			Assert.NotNull(g.Player.GetComponent<AnimationControl>());
		}
	}

	[Fact]
	public void Preloader_LoadsTheStageOrTheSelectOnceAndResetsTime()
	{
		using (var g = new Game())
		{
			g.gm.sceneNum = 4;
			// Time scale is set to zero first, to show that the preloader puts it back to 1 after
			// it loads.
			Time.timeScale = 0;
			Host.LoadScene("preloader");
			// A single frame is enough for the preloader to follow sceneNum 4 to scn4.
			Host.Frame(Program.FrameTime);
			Assert.Equal("scn4", Host.loadedScene);
			Assert.Equal(1, Time.timeScale);

			// With selectScene set, the preloader goes to the stage select instead and clears the
			// flag.
			g.gm.selectScene = true;
			Host.LoadScene("preloader");
			g.Do("wait 0.1");
			Assert.Equal("bovver_selectStage", Host.loadedScene);
			Assert.False(g.gm.selectScene);
		}
	}

	[Fact]
	public void StageSelect_ShowsProgressScrollsDragsAndStartsAStage()
	{
		using (var g = new Game())
		{
			// GameLevel 3 leaves slot a3 unlocked (lock hidden, skMC on frame 2) and slot a4
			// locked (lock shown, skMC on frame 1).
			g.gm.GameLevel = 3;
			g.gm.ZombieScore = 12;
			g.gm.health = 30;
			Host.LoadScene("bovver_selectStage");
			g.Do("wait 0.1");
			// Part is used here because it walks children whether they are shown or not, and this
			// lock is hidden.
			Assert.False(g.Part("a3MC/lockMC").visible);
			Assert.Equal(2, g.Clip("a3MC/skMC").currentFrame);
			Assert.True(g.UI("a4MC/lockMC").visible);
			Assert.Equal(1, g.Clip("a4MC/skMC").currentFrame);
			Assert.Equal("12 ZOMBIES KILLED", g.Text("selectPageUI/txt1"));
			Assert.Equal(2, g.Clip("hpMC/barMC").currentFrame);
			Assert.Equal(-87, g.UI("hpMC/barMC").x);
			Assert.Equal(1, g.Clip("charaMC").currentFrame);
			Assert.Equal(1, g.Clip("eqMC/iconMC").currentFrame);

			// Hovering scales the slot up to 1.3; moving out returns it to 1.
			g.Do("over a1MC/skMC", "wait 0.4");
			Assert.Equal(1.3f, g.UI("a1MC").scaleX, 2);
			g.Do("out a1MC/skMC", "wait 0.3");
			Assert.Equal(1, g.UI("a1MC").scaleX, 2);
			// Clicking c1MC starts a scroll, and a click on a2MC during that scroll loads nothing.
			g.Do("click c1MC", "wait 0.2", "click a2MC/skMC");
			Assert.Equal("bovver_selectStage", Host.loadedScene);
			g.Do("wait 0.4");
			Assert.Equal(-960, g.UI("stageUI").x);
			Assert.True(g.UI("c2MC").visible);
			// Dragging from x 100 to x 400 moves the strip by 300, from -960 to -660; dragging a
			// further 900 would reach +240, but the strip stops at 0.
			g.Do("drag 100 400");
			Assert.Equal(-660, g.UI("stageUI").x);
			g.Do("drag 0 900");
			Assert.Equal(0, g.UI("stageUI").x);
			// Once the strip has settled, the same slot click sets sceneNum to 2 and loads scn2.
			g.Do("click a2MC/skMC", "wait 0.1");
			Assert.Equal(2, g.gm.sceneNum);
			Assert.Equal("scn2", Host.loadedScene);
		}
	}

	[Fact]
	public void StageSelect_ChangeAndItemButtonsOpenTheirScreensAndRestoreTheSelect()
	{
		using (var g = new Game("bovver_selectStage"))
		{
			// changeMC replaces the select page with the character screen; three seconds lets the
			// screen slide in.
			g.Do("wait 0.1", "click changeMC", "wait 3");
			Assert.Null(g.UI("selectPageUI"));
			var strip = g.Get<bovverSelectUI>("bovverSelectUI").stageUI;
			// While the character screen is up, dragging leaves the stage strip at 0.
			g.Do("drag 0 -500");
			Assert.Equal(0, strip.x);
			// Starting from here loads no stage: the character screen goes away, the choice
			// becomes 2, the select's portrait follows, and dragging works again.
			g.Do("click btn2MC", "wait 3", "click startMC", "wait 0.1");
			Assert.Null(g.Obj("characterScreen(Clone)"));
			Assert.Equal(2, g.gm.characterType);
			Assert.Equal(2, g.Clip("charaMC").currentFrame);
			g.Do("drag 0 -500");
			Assert.Equal(-500, g.UI("stageUI").x);

			// The item button also replaces the select page, which comes back when doneMC is
			// clicked.
			g.Do("click wbtnMC");
			Assert.Null(g.UI("selectPageUI"));
			Assert.NotNull(g.UI("itemMC/doneMC"));
			g.Do("click itemMC/doneMC");
			Assert.Null(g.UI("itemMC/doneMC"));
			Assert.NotNull(g.UI("selectPageUI"));
		}
	}

	[Fact]
	public void ItemPanel_EquipsDeletesAfterConfirmAndKeepsTheBareHand()
	{
		using (var g = new Game())
		{
			// Added items fill the slots after the bare hand, giving ids 1, 3, 5 and 2 in slots
			// one to four.
			g.gm.addItem(3);
			g.gm.addItem(5);
			g.gm.addItem(2);
			g.Play(1);
			// Opening the panel stops time and shows slot one, the bare hand, as selected.
			g.Do("click gameMC/itemMC");
			Assert.Equal(0, Time.timeScale);
			Assert.True(g.UI("item1MC/selectMC").visible);
			g.Do("click item3MC", "wait 0.5");
			Assert.Equal(5, g.gm.currentWeapon.id);
			Assert.Equal("weapon5(Clone)", g.Get<AnimationControl>(g.Player.name).currentWeapon.name);
			Assert.Equal(1, g.UI("fontMC/bar1MC").scaleX);

			// Cancel deletes nothing, so four slots are still filled.
			g.Do("click itemMC/deleteMC", "click confirmMC/cancelMC");
			Assert.Equal(4, g.gm.currentItem.Count(i => i.serialID != -100));
			// Deleting the equipped id 5 shifts the later items up, giving 1, 3, 2, 0, and falls
			// back to the bare hand; slot four is now empty and takes no selection.
			g.Do("click itemMC/deleteMC", "click confirmMC/okMC");
			Assert.Equal(new[] { 1, 3, 2, 0 }, g.gm.currentItem.Take(4).Select(i => i.id));
			Assert.Equal(1, g.gm.currentWeapon.id);
			Assert.False(g.Part("item4MC/weaponMC").visible);
			g.Do("click item4MC");
			Assert.Equal(1, g.gm.currentWeapon.id);
			Assert.False(g.Part("item4MC/selectMC").visible);

			// The bare hand is equipped, so delete shows only a notice with no OK button.
			g.Do("click itemMC/deleteMC");
			Assert.Equal("YOU CAN NOT DELETE THIS ITEM", g.Text("confirmMC/txt1"));
			Assert.Null(g.UI("confirmMC/okMC"));
			g.Do("click confirmMC/cancelMC", "click itemMC/doneMC");
			Assert.Equal(3, g.gm.currentItem.Count(i => i.serialID != -100));
			Assert.Equal(1, Time.timeScale);
			Assert.Null(g.UI("itemMC/doneMC"));
		}
	}

	[Fact]
	public void Pause_HoldsPlayTogglesSoundAndResumesSaved()
	{
		using (var g = new Game())
		{
			g.Play(1);
			g.Do("click pauseMC");
			Assert.Equal(0, Time.timeScale);
			Assert.False(g.Obj("Joystick").active);
			// Each click flips its flag: with BGM off, the BGM source is muted and its button
			// shows frame 2, and turning it back on restores volume 0.3.
			g.Do("click pauseUI/bgmMC", "click pauseUI/effectMC");
			Assert.Equal(0, g.gm.BGMFLG);
			Assert.Equal(0, g.gm.effectFLG);
			Assert.Equal(0, g.Obj("BGM").audio.volume);
			Assert.Equal(2, g.Clip("pauseUI/bgmMC").currentFrame);
			g.Do("click pauseUI/bgmMC");
			Assert.Equal(0.3f, g.Obj("BGM").audio.volume);
			g.Do("click pauseUI/helpMC", "wait 0.5");
			Assert.NotNull(g.UI("help_ui"));
			g.Do("click help_ui/btnClose", "click pauseUI/resumeMC");
			Assert.Equal(1, Time.timeScale);
			Assert.True(g.Obj("Joystick").active);
			Assert.Null(g.UI("pauseUI"));
			// After resume, the prefs file on disk holds the flags as text.
			var saved = System.IO.File.ReadAllText(g.prefs);
			Assert.Contains("currentSerial=0", saved);
			Assert.Contains("effectFLG=0", saved);
		}
	}
}
