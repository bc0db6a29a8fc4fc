// Does Unity's part of a scene load: each scene's objects, with their scripts and the values the
// inspector would hold, built in code and registered with the engine stand-in by name. As in a
// loaded scene, every object is woken (Awake) once all of them hold their values.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds scenes in code. Each scene's objects are created inactive, wired together, then activated
/// together.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program loads this scene first.
	/// </summary>
	public const string First = "title";
	/// <summary>
	/// This list is non-null only while Build runs, so Obj may only be called from inside a scene's
	/// make action.
	/// </summary>
	static List<GameObject> built;

	public static void Register()
	{
		Host.RegisterScene(First, () => Build(Title));
		Host.RegisterScene("preloader", () => Build(() => Obj("preloader").AddComponent<preloader>()));
		Host.RegisterScene("bovver_selectStage", () => Build(SelectStage));
		for (int n = 1; n <= 9; n++)
		{
			// Each lambda gets its own copy of the number. Capturing the shared loop variable
			// would make every scene see the value it has after the loop ends.
			int stage = n;
			Host.RegisterScene("scn" + n, () => Build(() => Stage(stage)));
		}
	}

	static void Build(Action make)
	{
		// The objects are activated in the order they were created, and only once make has filled
		// in every field.
		built = new List<GameObject>();
		make();
		foreach (var go in built) go.active = true;
		built = null;
	}

	static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		// Every object starts inactive. When active is false it is also kept out of the list, so
		// Build leaves it inactive; the helicopter camera is built this way.
		go.active = false;
		if (active) built.Add(go);
		return go;
	}

	static GameObject Child(GameObject parent, string name, string tag = "Untagged")
	{
		// Child objects are not added to the build list, and each sits at its parent's origin.
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// The object is not added to the build list, so Build never activates it.
		var go = Host.Prefab(name);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// Only the name is set; the clip holds no sound data.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AudioClip[] Clips(string name, int count)
	{
		var clips = new AudioClip[count];
		// Names are numbered from 1: Clips("hurt", 3) gives hurt1, hurt2 and hurt3.
		for (int i = 0; i < count; i++) clips[i] = Clip(name + (i + 1));
		return clips;
	}

	// A blank model: an object with a renderer and nothing to draw.
	static GameObject Model(string name)
	{
		var go = Prefab(name);
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject Effect(string name)
	{
		var go = Model(name);
		// Each effect carries a removal time of 2.
		go.AddComponent<destoryEffect>().destroyTime = 2;
		return go;
	}

	// The special attacks' effect: three emitters that stop before it is removed, and one that
	// starts late.
	static GameObject Special(string name)
	{
		var go = Prefab(name);
		var end = go.AddComponent<destoryParicle>();
		var emitters = new ParticleEmitter[3];
		for (int i = 0; i < 3; i++) emitters[i] = Child(go, "spark" + (i + 1)).AddComponent<ParticleEmitter>();
		end.em1 = emitters[0];
		end.em2 = emitters[1];
		end.em3 = emitters[2];
		var surprise = Child(go, "surprise");
		surprise.AddComponent<ParticleEmitter>();
		surprise.AddComponent<delayStart>();
		return go;
	}

	static Camera Overlay()
	{
		var go = Obj("Overlay Camera", "subCamera");
		var cam = go.AddComponent<Camera>();
		// The overlay behaviour on this camera is what the ui and click commands search.
		go.AddComponent<MovieClipOverlayCameraBehaviour>();
		return cam;
	}

	static Camera MainCamera()
	{
		return Obj("Main Camera", "MainCamera", 0, 1, -10).AddComponent<Camera>();
	}

	static void Title()
	{
		// A GameManager is created only when none exists yet. It survives scene loads, so
		// returning to the title does not make a second one.
		if (UnityEngine.Object.FindObjectOfType(typeof(GameManager)) == null)
		{
			var manager = Obj("GameManager");
			manager.AddComponent<AudioSource>();
			var gm = manager.AddComponent<GameManager>();
			gm.buttonSound = Clips("button", 4);
			gm.swooshSound = Clip("swoosh");
			gm.hitSound = Clip("hit");
			// Ids 2 to 16 go to index id - 1, which leaves index 0 empty. Awake copies these into
			// the weapon table, which is why they must be set before activation.
			for (int id = 2; id <= 16; id++) gm.weaponObjects[id - 1] = Model("weapon" + id);
		}
		MainCamera();
		var start = Obj("bovverStart").AddComponent<bovverStart>();
		start.subCamera = Overlay();
		start.bovverScreen = Prefab("bovverScreen");
		start.bovverScreen.AddComponent<bovverScreen>();
		start.CharacterScreen = CharacterScreen();
		start.bgGroundTop = Model("background");
		start.bgGroundTop.tag = "background";
		start.bgGroundTop.transform.position = new Vector3(0, 0, 10);
		start.bgGroundTop.AddComponent<setposition>();
		start.fireLogo = Model("fireLogo");
		start.fireLogo.tag = "particle";
		start.fireLogo.AddComponent<ParticleSystem>();
	}

	// The character line-up: the three heroes side by side, two units apart.
	static GameObject CharacterScreen()
	{
		var go = Prefab("characterScreen");
		go.AddComponent<bovverCharacter>();
		for (int i = 0; i < 3; i++)
		{
			var hero = Child(go, "hero" + (i + 1));
			// The heroes sit at x = 0, 2 and 4.
			hero.transform.localPosition = new Vector3(2 * i, 0, 0);
			hero.AddComponent<Renderer>();
		}
		return go;
	}

	static void SelectStage()
	{
		MainCamera();
		var sub = Overlay();
		var go = Obj("bovverSelectUI");
		var select = go.AddComponent<bovverSelectUI>();
		select.subCamera = sub;
		select.characterScreen = CharacterScreen();
		select.FingerObj = Obj("FingerObj");
		// The drag command moves this finger, and the finger's target is the select UI object.
		select.FingerObj.AddComponent<FingerDrag>().target = go;
	}

	static GameObject Hero(int n)
	{
		var go = Prefab("hero" + n);
		var controller = go.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Renderer>();
		// The body child carries the Player tag and a collider of radius 0.3. The hero's
		// controller has radius 0.4.
		var body = Child(go, "body", "Player");
		body.AddComponent<Collider>().radius = 0.3f;
		var mount = Child(go, "mount");
		mount.transform.localPosition = new Vector3(0.3f, 1f, 0.2f);
		var control = go.AddComponent<AnimationControl>();
		control.controller = controller;
		control.mountWeapon = mount;
		control.isMobile = true;
		control.blood = Effect("blood");
		control.trojanEffect = Special("trojanEffect");
		control.oiEffect = Special("oiEffect");
		control.attackSound = Clips("attack", 10);
		control.hurtSound = Clips("hurt", 10);
		control.dieSound = Clips("die", 5);
		control.swooshSound = Clips("swoosh", 5);
		control.specialAudio = Clip("special");
		go.AddComponent<bovverTouchControl>();
		return go;
	}

	/// <summary>
	/// Gives every walking character a controller of radius 0.4, a motor, animation, audio and a
	/// renderer, then adds the script T and returns it.
	/// </summary>
	static T Walker<T>(GameObject go) where T : MonoBehaviour
	{
		go.AddComponent<CharacterController>().radius = 0.4f;
		go.AddComponent<CharacterMotor>();
		go.AddComponent<Animation>();
		go.AddComponent<AudioSource>();
		go.AddComponent<Renderer>();
		return go.AddComponent<T>();
	}

	static EnemyAI Zombie(string name, float x, float z, bool forSpawn = false)
	{
		var go = Obj(name, "zombie", x, 0, z);
		var ai = Walker<EnemyAI>(go);
		var status = go.AddComponent<chara_status>();
		status.enemyCom = ai;
		ai.characterController = go.GetComponent<CharacterController>();
		ai.characteMotor = go.GetComponent<CharacterMotor>();
		ai.status_chara = status;
		ai.sex = "m";
		// Spawn zombies are marked with this flag; the pooled and chasing ones are built at z =
		// 20.
		ai.ForSpawn = forSpawn;
		ai.blood = Effect("blood");
		ai.s_blood = Effect("smallBlood");
		ai.fBlood = Effect("bloodPool");
		ai.attackSound = Clips("zombieAttack", 5);
		ai.hurtSound = Clips("zombieHurt", 5);
		ai.dieSound = Clips("zombieDie", 5);
		return ai;
	}

	static BossAI Boss(float x, float z)
	{
		var go = Obj("boss", "zombie", x, 0, z);
		var boss = Walker<BossAI>(go);
		var status = go.AddComponent<chara_status>();
		status.bossCom = boss;
		// The boss starts with health 40 out of a maximum of 40.
		status.health = status.maxhealth = 40;
		boss.characterController = go.GetComponent<CharacterController>();
		boss.characteMotor = go.GetComponent<CharacterMotor>();
		boss.status_chara = status;
		boss.blood = Effect("blood");
		boss.fBlood = Effect("bloodPool");
		boss.attackSound = Clips("bossAttack", 5);
		boss.hurtSound = Clips("bossHurt", 5);
		boss.dieSound = Clips("bossDie", 5);
		return boss;
	}

	// A guest that runs through the given waypoints once the player comes near.
	static GameObject Guest(string name, float x, float z, params float[] waypoints)
	{
		var go = Obj(name, "guest", x, 0, z);
		var guest = Walker<peopleAI>(go);
		guest.characterController = go.GetComponent<CharacterController>();
		guest.characteMotor = go.GetComponent<CharacterMotor>();
		guest.fBlood = Effect("bloodPool");
		guest.hurtSound = Clips("guestHurt", 2);
		guest.dieSound = Clips("guestDie", 2);
		// The waypoint values come in x, z pairs; an odd last value is dropped. Guest("guest1", 1,
		// 2, 1, 8, 1, 14) makes guest1Waypoint1 at (1, 0, 8) and guest1Waypoint2 at (1, 0, 14).
		guest.positionTarget = new GameObject[waypoints.Length / 2];
		for (int i = 0; i < guest.positionTarget.Length; i++)
			guest.positionTarget[i] = Obj(name + "Waypoint" + (i + 1), "Untagged", waypoints[2 * i], 0, waypoints[2 * i + 1]);
		return go;
	}

	static GameObject Pickup<T>(string name, float x, float z) where T : MonoBehaviour
	{
		var go = Obj(name, "Untagged", x, 0, z);
		var trigger = go.AddComponent<Collider>();
		trigger.isTrigger = true;
		go.AddComponent<AudioSource>();
		go.AddComponent<Renderer>();
		var pickup = go.AddComponent<T>();
		// T is only known to be a MonoBehaviour here, so its public effectObject field is set
		// through reflection. Every T must declare that field.
		pickup.GetType().GetField("effectObject").SetValue(pickup, Effect("pickupEffect"));
		return go;
	}

	static void Stage(int n)
	{
		var sub = Overlay();
		var camera = MainCamera();
		camera.gameObject.AddComponent<SmoothFollow>();
		var joystick = Obj("Joystick").AddComponent<VCAnalogJoystickBase>();
		var button = Obj("FireButton").AddComponent<VCButtonBase>();
		var music = Obj("BGM", "BGM");
		music.AddComponent<AudioSource>().clip = Clip("stage" + n);
		music.AddComponent<BGMPlayer>();
		var ui = Obj("GameUI", "GameUI");
		var effects = ui.AddComponent<AudioSource>();
		var hud = ui.AddComponent<bovverGameUI>();
		hud.subCamera = sub;
		hud.Joys = joystick;
		hud.btn = button;
		// This is the AudioSource added to the music object just above.
		hud.bgmAudio = music.audio;
		hud.effectAudio = effects;
		hud.currentCamera = camera;
		hud.mapScale = 2;
		var start = Obj("startScene").AddComponent<startScene>();
		// The three heroes are built but not activated; they go to startScene in this array.
		start.CharacterArray = new[] { Hero(1), Hero(2), Hero(3) };
		start.joy = joystick;
		start.btn = button;

		// zombie1 is kept so stages 2 and 9 can give it to the spawner as the zombie already
		// placed.
		var zombie = Zombie("zombie1", 5, 5);
		Zombie("zombie2", -6, 4);
		Obj("respawn1", "Respawn", 8, 0, 8);
		Obj("respawn2", "Respawn", -8, 0, -8);
		Obj("target", "TargetPoint", 10, 0, 10);
		Pickup<ItemObj>("item", 0, 3).tag = "collect";
		Pickup<HealObj>("heal", 3, 0);
		Pickup<SpecialObj>("special", -3, 0);

		// The timer is on by default; stages 3 and 7 turn it off.
		hud.timerFLG = true;
		switch (n)
		{
			case 1:
				hud.timer = 120;
				break;
			case 2:
				hud.timer = 90;
				hud.radarFLG = true;
				hud.isCollect = true;
				Spawner(zombie.gameObject);
				break;
			case 3:
				hud.timerFLG = false;
				hud.GuestCount = 2;
				hud.miniGuest = 1;
				var guest = Guest("guest1", 1, 2, 1, 8, 1, 14);
				var guest2 = Guest("guest2", -1, 2, -1, 8, -1, 14);
				// Each guest has a hunter on its way out, facing it.
				var hunters = new[] { Zombie("zombie3", 1, 9), Zombie("zombie4", -1, 9) };
				hunters[0].peopleTarget = guest;
				hunters[1].peopleTarget = guest2;
				foreach (var hunter in hunters) hunter.transform.rotation = Quaternion.Euler(0, 180, 0);
				Obj("sceneControl").AddComponent<sceneControl>();
				break;
			case 4:
				hud.timer = 150;
				Boss(0, 8);
				break;
			case 5:
				hud.timer = 90;
				Obj("respawn3", "Respawn", 0, 0, -3);
				Chaser();
				Bomb(hud, 0, 6);
				break;
			case 6:
				hud.timer = 150;
				var gate = Obj("gate", "Untagged", 10, 0, 0);
				Obj("gateControl").AddComponent<moveGate>().objToMove = gate;
				Block(0, -3);
				Obj("sign", "Untagged", 2, 2, 6).AddComponent<Renderer>().gameObject.AddComponent<blink>();
				break;
			case 7:
				hud.timerFLG = false;
				hud.GuestCount = 1;
				hud.miniGuest = 1;
				hud.heli = Obj("helicopter", "Untagged", 0, 0, 12);
				// Passing false leaves this camera's object inactive after Build, and the camera
				// component starts disabled as well.
				hud.heliCamera = Obj("Heli Camera", "Untagged", 0, 3, 6, false).AddComponent<Camera>();
				hud.heliCamera.enabled = false;
				Guest("guest1", 1, 2, 1, 8, 0, 12);
				break;
			case 8:
				hud.timer = 120;
				Obj("debugMenu").AddComponent<MainMenuButton>();
				var switcher = Obj("weaponSwitcher").AddComponent<weaponSwicther>();
				switcher.MountTarget = Obj("weaponMount", "Untagged", 0, 1, 0).transform;
				switcher.weapon1 = Model("axe1");
				switcher.weapon2 = Model("axe2");
				switcher.weapon3 = Model("bat");
				switcher.weapon4 = Model("knife1");
				switcher.weapon5 = Model("knife2");
				switcher.weapon6 = Model("knife3");
				switcher.weapon7 = Model("machete");
				break;
			case 9:
				hud.timer = 180;
				hud.radarFLG = true;
				hud.isCollect = true;
				Boss(0, -8);
				Spawner(zombie.gameObject).randomFlg = true;
				Bomb(hud, 4, 4).randomFlg = true;
				break;
		}
	}

	// Stages 2 and 9: a pool of hidden zombies that appear at the Respawn point nearest the player,
	// or at a random one where randomFlg is set.
	static scene_spawn Spawner(GameObject placed)
	{
		var spawn = Obj("spawner").AddComponent<scene_spawn>();
		// The pool holds three hidden spawn zombies at z = 20. The current list starts with the
		// zombie already placed.
		spawn.gameOBJ = new GameObject[3];
		for (int i = 0; i < 3; i++) spawn.gameOBJ[i] = Zombie("pooled" + (i + 1), 0, 20, true).gameObject;
		var wall = Obj("wall", "Untagged", 0, 0, -12);
		wall.AddComponent<Collider>();
		spawn.wall = new[] { wall };
		spawn.door = Obj("door", "Untagged", 4, 0, -12);
		spawn.door.AddComponent<Collider>();
		spawn.currentOBJ = new[] { placed };
		spawn.miniNum = 1;
		spawn.maxNum = 3;
		spawn.totalZombie = 5;
		return spawn;
	}

	// Stage 5: chasers that appear behind the player and are retired when they fall far behind.
	static void Chaser()
	{
		// Two chasers are created to match the maximum of 2.
		for (int i = 0; i < 2; i++) Zombie("chaser" + (i + 1), 0, 20, true);
		var chase = Obj("chaseSpawner").AddComponent<scene_spChase>();
		chase.maxNum = 2;
	}

	static bombTrigger Bomb(bovverGameUI hud, float x, float z)
	{
		var go = Obj("bomb", "Untagged", x, 0, z);
		var trigger = go.AddComponent<Collider>();
		trigger.isTrigger = true;
		// The bomb's trigger has radius 1.
		trigger.radius = 1;
		go.AddComponent<AudioSource>();
		var bomb = go.AddComponent<bombTrigger>();
		bomb.gameUI = hud;
		bomb.effectObject = Effect("explosion");
		bomb.bombObject = Model("bombModel");
		bomb.fireObject = Effect("fire");
		bomb.flyBy = Clip("flyBy");
		bomb.explode = Clip("explode");
		return bomb;
	}

	// A block that turns solid while the player stands in its trigger.
	static void Block(float x, float z)
	{
		var block = Obj("block", "Untagged", x, 0, z);
		// The block's own collider also starts as a trigger. Its child carries a larger trigger of
		// radius 1.5 together with the script that switches it.
		block.AddComponent<Collider>().isTrigger = true;
		var trigger = Child(block, "blockTrigger");
		var area = trigger.AddComponent<Collider>();
		area.isTrigger = true;
		area.radius = 1.5f;
		trigger.AddComponent<collider_block>();
	}
}
