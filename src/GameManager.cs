using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game state that every scene shares. It lives on from the first scene (DontDestroyOnLoad),
/// keeps the progress in PlayerPrefs and holds the weapon and character tables.
/// </summary>
[Serializable]
public class GameManager : MonoBehaviour {
	public string resourceRoot = "bovver/swf/";
	public float screenRate = 1.0f;
	public int GameLevel = 1;
	public int sceneNum = 1;
	public bool selectScene = false;
	public bool firstTime = true;
	public int characterType = 1;
	public float health = 100.0f;
	public float maxHealth = 100.0f;
	public int ZombieScore = 0;
	public int specialNum = 0;
	public int effectFLG = 1;
	public int BGMFLG = 1;
	public wpInfo currentWeapon;
	public wpInfo[] currentItem;
	public WeaponInfo[] weapons;
	// The model of each weapon id, at id - 1; the bare hand (id 1) has none.
	public GameObject[] weaponObjects = new GameObject[16];
	// A zombie hit's damage, per character type.
	public float[] CharaDamage = new float[3] { 10.0f, 10.0f, 12.0f };
	public AudioClip[] buttonSound = new AudioClip[4];
	public AudioClip swooshSound;
	public AudioClip hitSound;
	public string leaderboardID = "zombies_killed";

	static public string[] stageTarget = new string[9] {
		"Stay alive until the clock runs out",
		"Stay alive and find the supplies",
		"Get the survivors out of town",
		"Stay alive against the big one",
		"Stay alive while they chase you",
		"Hold out until the gate opens",
		"Get the survivors to the helicopter",
		"Stay alive until the clock runs out",
		"Stay alive through the last night",
	};

	// Title, strength, reach (units from the hero) and uses of weapon ids 1 to 16. Id 1, the bare
	// hand, never wears out.
	static private object[,] weaponTable = new object[16, 4] {
		{ "BARE HANDS", 1.0f, 1.1f, 1 },
		{ "KNIFE", 2.0f, 1.1f, 30 },
		{ "BAT", 3.0f, 1.2f, 25 },
		{ "BUTCHER KNIFE", 3.0f, 1.1f, 30 },
		{ "AXE", 4.0f, 1.2f, 25 },
		{ "MACHETE", 5.0f, 1.2f, 30 },
		{ "PIPE", 4.0f, 1.3f, 40 },
		{ "CROWBAR", 5.0f, 1.3f, 35 },
		{ "HAMMER", 6.0f, 1.2f, 30 },
		{ "GOLF CLUB", 5.0f, 1.3f, 30 },
		{ "SHOVEL", 6.0f, 1.3f, 35 },
		{ "FIRE AXE", 7.0f, 1.3f, 30 },
		{ "SLEDGEHAMMER", 8.0f, 1.3f, 25 },
		{ "KATANA", 8.0f, 1.4f, 40 },
		{ "SPIKED BAT", 9.0f, 1.3f, 35 },
		{ "CHAINSAW", 10.0f, 1.4f, 50 },
	};

	// Run speed, hit bonus and enemies hit at once, per character type.
	static private float[,] characterTable = new float[3, 3] {
		{ 2.6f, 2.0f, 1.0f },
		{ 2.2f, 3.0f, 2.0f },
		{ 3.0f, 0.0f, 1.0f },
	};

	private int serialCount = 0;

	public virtual void Awake(){
		DontDestroyOnLoad(gameObject);
		// The menus are laid out at 960x640 and scaled to the screen height.
		screenRate = Screen.height / 640.0f;
		weapons = new WeaponInfo[16];
		for (int i = 0; i < 16; i++){
			weapons[i] = new WeaponInfo();
			weapons[i].id = i + 1;
			weapons[i].title = (string)weaponTable[i, 0];
			weapons[i].strength = (float)weaponTable[i, 1];
			weapons[i].distanceRadius = (float)weaponTable[i, 2];
			weapons[i].maxLife = (int)weaponTable[i, 3];
			weapons[i].targetObject = weaponObjects[i];
		}
		loadData();
	}

	private void loadData(){
		GameLevel = PlayerPrefs.GetInt("GameLevel", 1);
		ZombieScore = PlayerPrefs.GetInt("ZombieScore", 0);
		characterType = PlayerPrefs.GetInt("characterType", 1);
		firstTime = PlayerPrefs.GetInt("firstTime", 1) == 1;
		specialNum = PlayerPrefs.GetInt("specialNum", 0);
		effectFLG = PlayerPrefs.GetInt("effectFLG", 1);
		BGMFLG = PlayerPrefs.GetInt("BGMFLG", 1);
		serialCount = PlayerPrefs.GetInt("serialCount", 0);
		health = maxHealth;

		currentItem = new wpInfo[9];
		for (int i = 0; i < 9; i++){
			currentItem[i] = new wpInfo();
			currentItem[i].id = PlayerPrefs.GetInt("item" + i + "_id", 0);
			currentItem[i].life = PlayerPrefs.GetInt("item" + i + "_life", 0);
			currentItem[i].maxLife = PlayerPrefs.GetInt("item" + i + "_maxLife", 0);
			currentItem[i].serialID = PlayerPrefs.GetInt("item" + i + "_serialID", -100);
		}
		// With nothing saved the bare hand is the only item.
		if (!PlayerPrefs.HasKey("item0_serialID")){
			currentItem[0].id = 1;
			currentItem[0].life = weapons[0].maxLife;
			currentItem[0].maxLife = weapons[0].maxLife;
			currentItem[0].serialID = 0;
		}
		currentWeapon = currentItem[0];
		int equipped = PlayerPrefs.GetInt("currentSerial", currentItem[0].serialID);
		for (int j = 0; j < 9; j++){
			if (currentItem[j].serialID == equipped){
				currentWeapon = currentItem[j];
				break;
			}
		}
	}

	public virtual void setBasicData(){
		PlayerPrefs.SetInt("GameLevel", GameLevel);
		PlayerPrefs.SetInt("ZombieScore", ZombieScore);
		PlayerPrefs.SetInt("characterType", characterType);
		PlayerPrefs.SetInt("firstTime", firstTime ? 1 : 0);
		PlayerPrefs.SetInt("specialNum", specialNum);
		PlayerPrefs.SetInt("effectFLG", effectFLG);
		PlayerPrefs.SetInt("BGMFLG", BGMFLG);
		PlayerPrefs.Save();
	}

	public virtual void saveCurrent(){
		for (int i = 0; i < 9; i++){
			PlayerPrefs.SetInt("item" + i + "_id", currentItem[i].id);
			PlayerPrefs.SetInt("item" + i + "_life", currentItem[i].life);
			PlayerPrefs.SetInt("item" + i + "_maxLife", currentItem[i].maxLife);
			PlayerPrefs.SetInt("item" + i + "_serialID", currentItem[i].serialID);
		}
		PlayerPrefs.SetInt("currentSerial", currentWeapon.serialID);
		PlayerPrefs.SetInt("serialCount", serialCount);
		// The pause saves only through here, so the sound toggles are kept with the items.
		PlayerPrefs.SetInt("effectFLG", effectFLG);
		PlayerPrefs.SetInt("BGMFLG", BGMFLG);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Puts a new item of that weapon, at full life and with a new serial number, in the first
	/// empty slot. Callers check first that a slot is free.
	/// </summary>
	public virtual void addItem(int id){
		WeaponInfo data = getWeaponData(id);
		for (int i = 0; i < 9; i++){
			if (currentItem[i].serialID == -100){
				serialCount++;
				currentItem[i].id = id;
				currentItem[i].life = data.maxLife;
				currentItem[i].maxLife = data.maxLife;
				currentItem[i].serialID = serialCount;
				saveCurrent();
				return;
			}
		}
	}

	public virtual WeaponInfo getWeaponInfo(){
		return getWeaponData(currentWeapon.id);
	}

	public virtual WeaponInfo getWeaponData(int id){
		return weapons[id - 1];
	}

	public virtual Hashtable getCharacter(){
		Hashtable character = new Hashtable();
		character["speed"] = characterTable[characterType - 1, 0];
		character["hit"] = characterTable[characterType - 1, 1];
		character["numEnemy"] = (int)characterTable[characterType - 1, 2];
		return character;
	}

	/// <summary>The Resources path of a zombie's material: its sex ("m" or "f") and set number.</summary>
	public virtual string getMaterial(string sex, int n){
		return "Assets/zombie/" + sex + "_zombie" + n;
	}

	/// <summary>At each stage end: the kill total is saved and sent to the leaderboard.</summary>
	public virtual void addScore(){
		firstTime = false;
		setBasicData();
		Social.ReportScore(ZombieScore, leaderboardID, delegate(bool success){
			Debug.Log("SCORE REPORTED:::" + success);
		});
	}

	public virtual void showRank(){
		Social.ShowLeaderboardUI();
	}

	public virtual void playButtonSound(int n){
		if (effectFLG == 1)
			audio.PlayOneShot(buttonSound[n]);
	}

	public virtual void playSwooshSound(){
		if (effectFLG == 1)
			audio.PlayOneShot(swooshSound);
	}

	public virtual void playHitSound(){
		if (effectFLG == 1)
			audio.PlayOneShot(hitSound);
	}
}
