/*
 * Plays stages 1 to 9 through the Game helper to check the HUD at stage start, player movement and
 * attacks, zombie, boss and guest behaviour, spawners and pools, pickups, bombs, stage end, the
 * radar and scripted world pieces. Put sets an object's position on the ground plane at y 0, so a
 * test can bring the player or an enemy into reach without walking. The test then waits for a time
 * sized to the behaviour under check. Random outcomes start from the seed of 1 set when the Game
 * is made, unless a test reseeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 to 21: play in a stage.</summary>
public class StageTests
{
	static void Put(GameObject go, float x, float z) { go.transform.position = new Vector3(x, 0, z); }

	[Fact]
	public void HudStart_ShowsTheStateAndHoldsPlayUntilTheMissionIsClosed()
	{
		using (var g = new Game())
		{
			// Stage 2 takes its mission text from the second stageTarget entry and holds time at 0
			// until startMC is clicked.
			g.gm.specialNum = 2;
			g.gm.health = 50;
			g.gm.sceneNum = 2;
			Host.LoadScene("scn2");
			g.Do("wait 1");
			Assert.Equal("STAGE.2", g.Text("mssnMC/txt1"));
			Assert.Equal(GameManager.stageTarget[1], g.Text("mssnMC/txt3"));
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(-62, g.UI("gameMC/hpMC/barMC").x);
			Assert.Equal("0 Killed", g.Text("gameMC/txt"));
			Assert.Equal("2", g.Text("specialMC/txt"));
			Assert.Equal("90", g.Text("timeMC/timeTxt"));
			Assert.NotNull(g.UI("radarMC"));
			// After start and a 3.5 s wait, the timer reads 89 and the notice has not yet scaled
			// in; it reaches full scale about three seconds later.
			g.Do("click mssnMC/startMC", "wait 3.5");
			Assert.Equal(1, Time.timeScale);
			Assert.Null(g.UI("mssnMC"));
			Assert.Equal("89", g.Text("timeMC/timeTxt"));
			Assert.Equal(0, g.UI("noticeMC").scaleX);
			g.Do("wait 3.2");
			Assert.Equal(1, g.UI("noticeMC").scaleX, 2);

			// Stage 3 shows a guest count of 2 and has no timer.
			g.Play(3);
			Assert.Equal("2", g.Text("GuestMC/txt"));
			Assert.Null(g.UI("timeMC"));
		}
	}

	[Fact]
	public void Player_MovesWithTheStickPunchesWearsTheWeaponAndDies()
	{
		using (var g = new Game())
		{
			// The equipped weapon starts with life 1, so one landed hit wears it out.
			g.gm.addItem(2);
			g.gm.currentWeapon = g.gm.currentItem[1];
			g.gm.currentWeapon.life = 1;
			g.Play(1);
			var player = g.Player;
			Assert.Equal("hero1(Clone)", player.name);
			Assert.Equal("weapon2(Clone)", player.GetComponent<AnimationControl>().currentWeapon.name);
			// Holding the stick right for one second moves the player more than 1.5 along x.
			g.Do("stick 1 0", "wait 1", "stick 0 0", "wait 0.5");
			Assert.True(player.transform.position.x > 1.5f);

			var zombie = g.Obj("zombie1");
			// At 1.2 ahead the zombie is out of reach and keeps its 10 health; at 0.8 the hit
			// takes 4, leaving 6, and uses up the weapon's last life.
			Put(zombie, player.transform.position.x, player.transform.position.z + 1.2f);
			g.Do("press", "wait 0.1", "release", "wait 1");
			Assert.Equal(10, zombie.GetComponent<chara_status>().health);
			Put(zombie, player.transform.position.x, player.transform.position.z + 0.8f);
			g.Do("press", "wait 0.1");
			Assert.Equal(6, zombie.GetComponent<chara_status>().health);
			Assert.Equal(0, g.gm.currentWeapon.life);
			// The next attack with the worn-out weapon drops it: the player is back to the bare
			// hand, only one item remains, and nothing is mounted.
			g.Do("release", "wait 1", "press", "wait 0.1", "release");
			Assert.Equal(1, g.gm.currentWeapon.id);
			Assert.Equal(1, g.gm.currentItem.Count(i => i.serialID != -100));
			Assert.Null(player.GetComponent<AnimationControl>().currentWeapon);

			Put(zombie, 20, 20);
			// 15 - 10 = 5 plays react; a second 10 takes health below zero, plays die and stops
			// the music, and the fail screen appears about two seconds later.
			g.gm.health = 15;
			g.Obj("GameUI").SendMessage("ApplyDamage", 10f);
			Assert.True(player.animation.IsPlaying("react"));
			g.Obj("GameUI").SendMessage("ApplyDamage", 10f);
			Assert.True(player.animation.IsPlaying("die"));
			Assert.False(g.Obj("BGM").audio.isPlaying);
			g.Do("wait 2.3");
			Assert.NotNull(g.UI("failMC"));
		}
	}

	[Fact]
	public void Zombie_ChasesAndHitsThePlayerTakesHitsAndDiesForAKill()
	{
		using (var g = new Game())
		{
			g.gm.characterType = 3;
			g.Play(1);
			var zombie = g.Obj("zombie1");
			// Placed 2.5 ahead and turned to face the player, the zombie walks closer within two
			// seconds.
			Put(zombie, 0, 2.5f);
			zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
			g.Do("wait 2");
			Assert.True(zombie.transform.position.z < 2.4f);
			Put(zombie, g.Player.transform.position.x, g.Player.transform.position.z + 1);
			zombie.animation.Stop();
			g.Do("wait 6");
			Assert.True(g.gm.health < 100);
			// Over six seconds each hit takes 12 health, so the total loss is a multiple of 12.
			Assert.Equal(0, (100 - g.gm.health) % 12);

			var status = zombie.GetComponent<chara_status>();
			status.ApplyDamage(4);
			Assert.Equal(6, status.health);
			// A second hit right after the first leaves health at 6; after 0.7 s the zombie can be
			// attacked again and a small blood effect exists.
			status.ApplyDamage(4);
			Assert.Equal(6, status.health);
			g.Do("wait 0.7");
			Assert.False(zombie.GetComponent<EnemyAI>().attacked);
			Assert.Contains(Host.Objects, o => o.name == "smallBlood(Clone)");
			// 10 more damage kills it: the death animation plays, and 2.5 s later the kill is
			// counted and shown, and the zombie and its blood are removed.
			status.ApplyDamage(10);
			g.Do("wait 0.7");
			Assert.True(zombie.GetComponent<EnemyAI>().dead);
			Assert.True(zombie.animation.IsPlaying("Zomb_Die1"));
			g.Do("wait 2.5");
			Assert.Equal(1, g.gm.ZombieScore);
			Assert.Equal("1 Killed", g.Text("gameMC/txt"));
			Assert.Null(g.Obj("zombie1"));
			Assert.DoesNotContain(Host.Objects, o => o.name == "smallBlood(Clone)");
		}
	}

	[Fact]
	public void Boss_AttacksFromItsReachAndFallsAfterItsHealth()
	{
		using (var g = new Game())
		{
			g.Play(4);
			var boss = g.Obj("boss");
			// Placed 2 ahead and facing the player, the boss closes to within 1 and hits for 20 at
			// a time.
			Put(boss, 0, 2);
			boss.transform.rotation = Quaternion.Euler(0, 180, 0);
			g.Do("wait 6");
			Assert.Equal(0, (100 - g.gm.health) % 20);
			Assert.True(g.gm.health < 100);
			Assert.True(boss.transform.position.z < 1);
			var status = boss.GetComponent<chara_status>();
			// 30 damage takes its health from 40 to 10; the next 30 kills it, and 2.6 s later it
			// is counted and removed.
			status.ApplyDamage(30);
			g.Do("wait 0.6");
			Assert.Equal(10, status.health);
			status.ApplyDamage(30);
			g.Do("wait 0.6");
			Assert.True(boss.GetComponent<BossAI>().dead);
			Assert.True(boss.animation.IsPlaying("fallToFace"));
			g.Do("wait 2.6");
			Assert.Equal(1, g.gm.ZombieScore);
			Assert.Null(g.Obj("boss"));
		}
	}

	[Fact]
	public void Guests_RunToSafetyAndCompleteTheStage_TooFewFailIt()
	{
		using (var g = new Game())
		{
			// With GameLevel 3 and zombie3 moved away, the player is walked ahead in steps; the
			// guests follow, guest1 leaves, the stage completes and the level rises to 4.
			g.gm.GameLevel = 3;
			g.Play(3);
			Put(g.Obj("zombie3"), 50, 50);
			Put(g.Player, 0, 5);
			g.Do("wait 15");
			Assert.True(g.Obj("guest1").transform.position.z > 7);
			Put(g.Player, 0, 10);
			g.Do("wait 20");
			Put(g.Player, 0, 14);
			g.Do("wait 15");
			Assert.Null(g.Obj("guest1"));
			Assert.NotNull(g.UI("completeMC"));
			Assert.Equal(4, g.gm.GameLevel);
			Assert.False(g.Obj("guest2").active);

			g.Play(3);
			// After two hits on guest1 the count drops to 1 and the warning shows; the same on
			// guest2 fails the stage.
			g.Obj("guest1").SendMessage("ApplyDamage");
			g.Obj("guest1").SendMessage("ApplyDamage");
			g.Do("wait 3");
			Assert.Equal("1", g.Text("GuestMC/txt"));
			Assert.Equal("You only have one survivor left", g.Text("txtMC/txt"));
			g.Obj("guest2").SendMessage("ApplyDamage");
			g.Obj("guest2").SendMessage("ApplyDamage");
			g.Do("wait 3");
			Assert.NotNull(g.UI("failMC"));
		}
	}

	[Fact]
	public void Helicopter_ClimbsAwayBeforeStageSevenCompletes()
	{
		using (var g = new Game())
		{
			g.Play(7);
			Put(g.Player, 0, 5);
			g.Do("wait 15");
			Put(g.Player, 0, 9);
			// The loop waits up to 30 s in 0.1 s steps for guest1 to leave; the heli camera then
			// replaces the main one, and completion waits until the helicopter has climbed to y
			// 2.5.
			for (int i = 0; i < 300 && g.Obj("guest1") != null; i++) g.Do("wait 0.1");
			var heli = g.Obj("helicopter");
			Assert.True(g.Get<Camera>("Heli Camera").enabled);
			Assert.False(g.Get<Camera>("Main Camera").enabled);
			Assert.Null(g.UI("completeMC"));
			g.Do("wait 5");
			Assert.Equal(2.5f, heli.transform.position.y, 2);
			Assert.NotNull(g.UI("completeMC"));
		}
	}

	[Fact]
	public void Spawners_PoolNearestPoints_ChaseBehind_AndShowOnlyNearZombies()
	{
		using (var g = new Game())
		{
			g.Play(2);
			// maxNum is raised to 5; the first pooled zombie appears within 0.7 s near the spawn
			// point at (8, 0, 8).
			g.Get<scene_spawn>("spawner").maxNum = 5;
			Assert.False(g.Obj("pooled1").active);
			g.Do("wait 0.7");
			var pooled = g.Obj("pooled1");
			Assert.True(pooled.active);
			Assert.True(Vector3.Distance(new Vector3(8, 0, 8), pooled.transform.position) < 0.5f);
			// A pool smaller than maxNum: once all three are out, none is moved or counted again.
			g.Do("wait 2.5");
			Assert.Equal(3, g.Get<scene_spawn>("spawner").currentZombie);

			g.Play(5);
			// In stage 5, killing zombie1 releases chasers: chaser1 appears about 2 s later at z
			// -3, and chaser2 about 2 s after that.
			g.Obj("zombie1").GetComponent<chara_status>().ApplyDamage(100);
			Assert.False(g.Obj("chaser1").active);
			g.Do("wait 2.1");
			var chaser = g.Obj("chaser1");
			Assert.True(chaser.active);
			Assert.Equal(-3, chaser.transform.position.z, 0);
			g.Do("wait 2.2");
			Assert.True(g.Obj("chaser2").active);
			Assert.Null(g.Obj("zombie1"));
			// A chaser moved 30 away is hidden again.
			Put(chaser, 0, 30);
			g.Do("wait 0.1");
			Assert.False(chaser.active);
			// The nearest point, ahead, is passed over for the one behind.
			Put(g.Player, 6, 5);
			g.Do("wait 2.2");
			Assert.Equal(-3, chaser.transform.position.z, 0);

			g.Play(3);
			g.Do("wait 0.1");
			Assert.False(g.Obj("zombie2").active);
			// Stage 3 keeps zombie2 hidden until the player comes near (-5, 4).
			Put(g.Player, -5, 4);
			g.Do("wait 0.1");
			Assert.True(g.Obj("zombie2").active);
		}
	}

	[Fact]
	public void Pickups_AskToTakeAWeapon_HealAndChargeTheSpecial()
	{
		using (var g = new Game())
		{
			g.Play(1);
			Put(g.Player, 0, 2.8f);
			// Cancelling the prompt keeps the item; after the player has been away for two seconds
			// it asks again, and OK takes the item into a second slot and removes it.
			g.Do("wait 0.3", "click WPconfirmMC/cancelMC", "wait 0.5");
			Assert.NotNull(g.Obj("item"));
			Put(g.Player, 0, 0);
			g.Do("wait 2");
			Put(g.Player, 0, 2.8f);
			g.Do("wait 0.3", "click WPconfirmMC/okMC", "wait 1");
			Assert.Equal(2, g.gm.currentItem.Count(i => i.serialID != -100));
			Assert.Null(g.Obj("item"));

			// The heal pickup at x 2.8 adds 10, taking health from 50 to 60; the one at x -2.8
			// charges one special.
			g.gm.health = 50;
			Put(g.Player, 2.8f, 0);
			g.Do("wait 0.1");
			Assert.Equal(60, g.gm.health);

			g.gm.characterType = 2;
			Put(g.Player, -2.8f, 0);
			g.Do("wait 0.1");
			Assert.Equal(1, g.gm.specialNum);
			var zombie = g.Obj("zombie1");
			Put(zombie, -2, 1);
			// With characterType 2, the special kills the zombie within reach at (-2, 1), uses the
			// charge, hides its button and spawns trojanEffect.
			g.Do("click specialMC", "wait 0.1");
			Assert.Equal(0, g.gm.specialNum);
			Assert.Null(g.UI("specialMC"));
			Assert.Equal(0, zombie.GetComponent<chara_status>().health);
			Assert.NotNull(g.Obj("trojanEffect(Clone)"));

			g.Play(1);
			// A copy of the item is placed beside the first; taking one must close the prompt,
			// resume time and leave the copy ready, its endFLG cleared within two seconds.
			var second = (GameObject)Object.Instantiate(g.Obj("item"), new Vector3(0.4f, 0, 3), Quaternion.identity);
			Put(g.Player, 0.2f, 2.8f);
			g.Do("wait 0.3", "click WPconfirmMC/okMC", "wait 0.1");
			Assert.Null(g.UI("WPconfirmMC"));
			Assert.Equal(1, Time.timeScale);
			g.Do("wait 2");
			Assert.False(second.GetComponent<ItemObj>().endFLG);
		}
	}

	[Fact]
	public void Bomb_FallsExplodesHurtsWhatIsNearAndIsRemoved()
	{
		using (var g = new Game())
		{
			g.Play(5);
			var zombie = g.Obj("zombie1");
			Put(zombie, 1, 6);
			Put(g.Player, 0, 5.5f);
			// In stage 5 the bomb is still above y 10 at 0.7 s; by 1.6 s its model is gone, the
			// player 0.5 away has lost 10, down to 90, and the nearby zombie is at 0.
			g.Do("wait 0.7");
			Assert.True(g.Obj("bombModel(Clone)").transform.position.y > 10);
			g.Do("wait 0.9");
			Assert.Null(g.Obj("bombModel(Clone)"));
			Assert.Equal(90, g.gm.health);
			Assert.Equal(0, zombie.GetComponent<chara_status>().health);
			// Fire appears after the explosion, and the bomb object is removed about two seconds
			// later.
			g.Do("wait 0.9");
			Assert.NotNull(g.Obj("fire(Clone)"));
			g.Do("wait 2.1");
			Assert.Null(g.Obj("bomb"));
		}
	}

	[Fact]
	public void StageEnd_TimerCompletesAddsTheScoreAndUnlocksOnce_DeathFails()
	{
		using (var g = new Game())
		{
			g.Play(1);
			// With both zombies off and the score at 7, waiting past the time limit completes
			// stage 1, shows 7 and 02:02, unlocks level 2, clears firstTime and logs the score
			// report.
			g.Obj("zombie1").active = false;
			g.Obj("zombie2").active = false;
			g.gm.ZombieScore = 7;
			g.Do("wait 123");
			Assert.Equal("7", g.Text("completeMC/txt1"));
			Assert.Equal("02:02", g.Text("completeMC/txt2"));
			Assert.Equal(2, g.gm.GameLevel);
			Assert.False(g.gm.firstTime);
			Assert.Contains("Social: score 7 reported", g.log.ToString());
			g.Do("click completeMC/nextMC", "wait 0.1");
			Assert.Equal("scn2", Host.loadedScene);

			g.gm.sceneNum = 1;
			g.Play(1);
			// Health 0 plus one more damage fails the stage; retry reloads scn1 with full health
			// and keeps the unlocked level.
			g.gm.health = 0;
			g.Obj("GameUI").SendMessage("ApplyDamage", 1f);
			g.Do("wait 2.3");
			Assert.NotNull(g.UI("failMC"));
			g.Do("click failMC/retryMC", "wait 0.1");
			Assert.Equal("scn1", Host.loadedScene);
			Assert.Equal(100, g.gm.health);
			Assert.Equal(2, g.gm.GameLevel);
		}
	}

	[Fact]
	public void Radar_PlacesABlipForTheTargetAndEachCollectable()
	{
		using (var g = new Game())
		{
			g.Play(2);
			var radar = (pumpkin.display.DisplayObjectContainer)g.UI("radarMC");
			var blips = radar.Children.ToArray();
			// Stage 2 has two blips, the target at (20, -20) and a collectable at (0, -6); moving
			// the player 10 along x shifts the target blip 20 left, so here one world unit is two
			// radar units.
			Assert.Equal(2, blips.Length);
			Assert.Equal(20, blips[0].x, 2);
			Assert.Equal(-20, blips[0].y, 2);
			Assert.Equal(0, blips[1].x, 2);
			Assert.Equal(-6, blips[1].y, 1);
			Put(g.Player, 10, 0);
			g.Do("wait 0.1");
			Assert.Equal(0, blips[0].x, 2);
			Assert.Equal(-20, blips[0].y, 2);
		}
	}

	[Fact]
	public void WorldPieces_FollowEndStartLateBlinkSlideAndBlock()
	{
		using (var g = new Game())
		{
			g.Play(6);
			// The camera keeps the player's x and sits 10 behind in z: a player at z 2 gives a
			// camera at z -8.
			Put(g.Player, 3, 2);
			g.Do("wait 0.2");
			var camera = g.Obj("Main Camera").transform.position;
			Assert.Equal(3, camera.x, 2);
			Assert.Equal(-8, camera.z, 2);

			// The block is a trigger while the player is ahead of it, turns solid with the player
			// at z -2, and is a trigger again at z 2.
			var block = g.Obj("block");
			Assert.True(block.collider.isTrigger);
			Put(g.Player, 0, -2);
			g.Do("wait 0.1");
			Assert.False(block.collider.isTrigger);
			Put(g.Player, 0, 2);
			g.Do("wait 0.1");
			Assert.True(block.collider.isTrigger);

			var sign = g.Obj("sign").renderer;
			// Sampled six times about 0.067 s apart, the sign is seen both on and off.
			var shown = Enumerable.Range(0, 6).Select(i => { g.Do("wait 0.067"); return sign.enabled; }).ToArray();
			Assert.Contains(true, shown);
			Assert.Contains(false, shown);

			// The special in stage 6 starts the spark at once and the surprise 0.2 s later, stops
			// the spark after about 1.6 s, and removes the effect within about 5 s.
			g.gm.specialNum = 1;
			g.Play(6);
			g.Obj("zombie1").active = false;
			g.Obj("zombie2").active = false;
			g.Do("click specialMC", "wait 0.1");
			var spark = g.Get<ParticleEmitter>("spark1");
			var surprise = g.Get<ParticleEmitter>("surprise");
			Assert.True(spark.emit);
			Assert.False(surprise.emit);
			g.Do("wait 0.2");
			Assert.True(surprise.emit);
			g.Do("wait 1.4");
			Assert.False(spark.emit);
			g.Do("wait 3.5");
			Assert.Null(g.Obj("oiEffect(Clone)"));

			// The gate stays at x 10 until well into the stage, then slides past 13.
			var gate = g.Obj("gate");
			g.Do("wait 114");
			Assert.Equal(10, gate.transform.position.x);
			g.Do("wait 10");
			Assert.True(gate.transform.position.x > 13);
		}
	}

	[Fact]
	public void DebugButtons_GoToTheNextSelectAndMountEachWeapon()
	{
		using (var g = new Game())
		{
			g.gm.sceneNum = 8;
			g.Play(8);
			// The debug GUI in stage 8: bat mounts under weaponMount, and the other button sends
			// play to the stage select with sceneNum moved to 9.
			g.Do("gui bat", "wait 0.1");
			var bat = g.Obj("bat(Clone)");
			Assert.Equal(g.Obj("weaponMount").transform, bat.transform.parent);
			g.Do("gui hello world", "wait 0.1");
			Assert.Equal(9, g.gm.sceneNum);
			Assert.Equal("bovver_selectStage", Host.loadedScene);
		}
	}

	[Fact]
	public void Zombie_WandersAndIdlesAwayFromThePlayer_AndHitsTheGuestItChases()
	{
		using (var g = new Game())
		{
			g.Play(1);
			var zombie = g.Obj("zombie1");
			// Over 20 s away from the player, the zombie is seen both walking and idling, and it
			// ends up away from x 5.
			var seen = Enumerable.Range(0, 40).Select(i =>
			{
				g.Do("wait 0.5");
				return zombie.animation.IsPlaying("Zomb_Walk") ? "walk" : zombie.animation.IsPlaying("Zomb_Idle1") ? "idle" : "";
			}).ToArray();
			Assert.Contains("walk", seen);
			Assert.Contains("idle", seen);
			Assert.NotEqual(5, zombie.transform.position.x, 2);

			g.Play(3);
			var guest = g.Get<peopleAI>("guest1");
			// Placed just ahead of guest1 and facing it, zombie3 lands one hit within a second,
			// leaving the guest at 1 health.
			Put(guest.gameObject, 4, 4);
			var chaser = g.Obj("zombie3");
			Put(chaser, 4, 5);
			chaser.transform.rotation = Quaternion.Euler(0, 180, 0);
			g.Do("wait 1");
			Assert.Equal(1, guest.health);
		}
	}

	[Fact]
	public void Pool_HidesAndResetsADeadZombie_AndTheSpawnerStopsAfterItsTotal()
	{
		using (var g = new Game())
		{
			g.Play(2);
			var spawner = g.Get<scene_spawn>("spawner");
			// With totalZombie at 2, a killed pooled zombie is counted once, then hidden and reset
			// to 10 health and not dead; within 2 more seconds the spawner removes itself with
			// currentZombie at 3.
			spawner.totalZombie = 2;
			g.Do("wait 0.7");
			var pooled = g.Obj("pooled1");
			pooled.GetComponent<chara_status>().ApplyDamage(100);
			g.Do("wait 3.1");
			Assert.False(pooled.active);
			Assert.False(pooled.renderer.enabled);
			Assert.Equal(10, pooled.GetComponent<chara_status>().health);
			Assert.False(pooled.GetComponent<EnemyAI>().dead);
			Assert.Equal(1, g.gm.ZombieScore);
			g.Do("wait 2");
			Assert.Null(g.Obj("spawner"));
			Assert.Equal(3, spawner.currentZombie);
		}
	}

	[Fact]
	public void Bomb_ARandomOneMayCancelItself()
	{
		using (var g = new Game())
		{
			// Each of twelve seeds replays stage 9 with the player near (4, 3.5); some seeds must
			// cancel the bomb and others must keep it.
			var outcomes = Enumerable.Range(1, 12).Select(seed =>
			{
				g.Play(9);
				UnityEngine.Random.seed = seed;
				Put(g.Player, 4, 3.5f);
				g.Do("wait 0.7");
				bool cancelled = g.Obj("bomb") == null;
				// The bomb and its model disappear together.
				Assert.Equal(cancelled, g.Obj("bombModel(Clone)") == null);
				return cancelled;
			}).ToArray();
			Assert.Contains(true, outcomes);
			Assert.Contains(false, outcomes);
		}
	}
}
