/*
 * Builds in code the one scene the game scripts run in: light, ground, pickups, monsters, both
 * heroes, the camera and a few helpers. Program calls Build once at start. After
 * Application.LoadLevel, Engine.Frame empties the scene and calls Program.Load, which calls Load
 * here. Every object is made through Thing, so objects run their scripts in the order Build makes
 * them. Fields that scripts would get from the editor are filled by hand.
 */
using UnityEngine;

/// <summary>
/// The engine's part of loading a level: the one scene the scripts expect, built in code.
/// Field and Dungeon are this same scene; GameInfo.scene tells them apart.
/// </summary>
public static class Scene {
	/// <summary>
	/// One style object is shared by the stage button and the four monsters given it, so a change
	/// to it reaches all five.
	/// </summary>
	static GUIStyle labelStyle = new GUIStyle();

	// What Application.LoadLevel brings: the scene for Field and Dungeon, nothing for the levels
	// that are not in this code.
	public static void Load(string level) {
		// Any other name leaves the scene as Engine.Frame left it, which is empty. Program.Over
		// then sees a level that is neither Field nor Dungeon and ends the run.
		if(level == "Field" || level == "Dungeon") Build();
	}

	public static void Build() {
		// GameInfo.SetLight finds the light by this name and turns it on only in the Field.
		Thing("Directional light", 0, 10, 0).AddComponent<Light>();
		Thing("Ground plane", 0, 0, 0);
		Thing("Fire1", 0, -100, 0);
		Thing("Fire2_Liz", 0, -100, 0);

		// Of the pickups, only the red potion gets a tag and a trigger collider. With the default
		// radius of 0.5, Engine calls OnTriggerEnter on both objects when another collider's
		// centre comes closer than 0.5 plus that collider's radius.
		red_potion red = Thing("Potion_Red", 0, 0, 3).AddComponent<red_potion>();
		red.potionSound = Clip("potionSound");
		red.gameObject.tag = "red_potion";
		Collider trigger = red.gameObject.AddComponent<Collider>();
		trigger.isTrigger = true;
		Sounding(red.gameObject);
		blue_potion blue = Thing("Potion_Blue", 0, 0, 5).AddComponent<blue_potion>();
		blue.potionSound = Clip("potionSound");
		Sounding(blue.gameObject);
		blue_scroll scroll = Thing("Scroll_Blue", 0, 0, 8).AddComponent<blue_scroll>();
		scroll.scrollSound = Clip("scrollSound");
		Sounding(scroll.gameObject);
		button stageButton = Thing("Button", 0, 0, -4).AddComponent<button>();
		stageButton.buttonSound = Clip("buttonSound");
		stageButton.labelStyle = labelStyle;
		Sounding(stageButton.gameObject);

		// The spark emitter is the ParticleEmitter that Monster added to the same object, so these
		// lines must come after Monster.
		beast_move beast = Monster("Werewolf_H_anims_split", 0, 20).AddComponent<beast_move>();
		beast.sparkEmitter2 = beast.GetComponent<ParticleEmitter>();
		beast.hitSound = Clip("hitSound");
		beast.roarSound = Clip("roarSound");
		beast.attackSound = Clip("attackSound");
		beast.damageSound = Clip("damageSound");
		beast.labelStyle = labelStyle;
		barbarian_move barbarian = Monster("Barbarian", 6, 20).AddComponent<barbarian_move>();
		barbarian.sparkEmitter2 = barbarian.GetComponent<ParticleEmitter>();
		barbarian.hitSound2 = Clip("hitSound2");
		barbarian.roarSound2 = Clip("roarSound2");
		barbarian.attackSound = Clip("attackSound");
		barbarian.labelStyle = labelStyle;
		udknight_move knight = Monster("UndeadKnight", -6, 20).AddComponent<udknight_move>();
		knight.sparkEmitter2 = knight.GetComponent<ParticleEmitter>();
		knight.hitSound2 = Clip("hitSound2");
		knight.roarSound2 = Clip("roarSound2");
		knight.attackSound = Clip("attackSound");
		knight.labelStyle = labelStyle;
		lizardman_move lizardman = Monster("Lizardman", 0, 26).AddComponent<lizardman_move>();
		lizardman.sparkEmitter2 = lizardman.GetComponent<ParticleEmitter>();
		lizardman.hitSound2 = Clip("hitSound2");
		lizardman.roarSound2 = Clip("roarSound2");
		lizardman.attackSound = Clip("attackSound");
		lizardman.labelStyle = labelStyle;
		Zombie("Zombie", 10, 6);
		muktar_move muktar = Monster("Muktar", -10, 6).AddComponent<muktar_move>();
		muktar.sparkEmitter = muktar.GetComponent<ParticleEmitter>();
		muktar.hitSound = Clip("hitSound");
		muktar.roarSound = Clip("roarSound");
		muktar.blob = Blob("blob_Muktar", muktar.transform);
		Monster("Ghoul", 14, -6).AddComponent<monster_move>();
		Monster("Soldier", -14, -6).AddComponent<soldier_move>();
		Monster("Eye", 0, -14).AddComponent<eye_move>();
		// The golems reuse Zombie, so each gets zombie_move and a blob named blob_ plus its name,
		// and GameInfo.SetMonsterHealth can revive them.
		Zombie("heal_golem", 20, 20);
		Zombie("heal_golem2", -20, 20);
		Zombie("heal_golem3", 20, -20);
		Zombie("heal_golem4", -20, -20);

		// Both heroes are built at the origin, whatever GameInfo.char_sel holds. Program.Status
		// finds the chosen one by these names, so they must match Program.HeroName. Only the
		// adventurer is tagged Player.
		PlayerMoveScript adventurer = Hero("adventurer").AddComponent<PlayerMoveScript>();
		adventurer.gameObject.tag = "Player";
		adventurer.idle_count_max = 30;
		adventurer.blob = Blob("blob_adventurer", adventurer.transform);
		adventurer.RedTexture = Texture("RedTexture");
		adventurer.sparkEmitter2 = adventurer.GetComponent<ParticleEmitter>();
		adventurer.deathSound = Clip("deathSound");
		PlayerMoveScript_female female = Hero("femaleWarrior").AddComponent<PlayerMoveScript_female>();
		female.idle_count_max = 30;
		female.blob = Blob("blob_femaleWarrior", female.transform);
		female.RedTexture = Texture("RedTexture");
		female.sparkEmitter2 = female.GetComponent<ParticleEmitter>();
		female.deathSound = Clip("deathSound");

		GameObject cam = Thing("Main Camera", 0, 8, -1);
		cam.AddComponent<Camera>();
		SmoothFollow2 follow = cam.AddComponent<SmoothFollow2>();
		follow.targetMale = adventurer.transform;
		follow.targetFemale = female.transform;
		follow.playerscript = adventurer;
		follow.playerscript_female = female;
		follow.lizardmanscript = lizardman;
		// Find succeeds because the ground plane was made earlier in this same Build.
		cam.AddComponent<ObliqueNear>().plane = GameObject.Find("Ground plane").transform;
		Collider camTrigger = cam.AddComponent<Collider>();
		camTrigger.isTrigger = true;
		camTrigger.radius = 0.3f;

		// Engine moves the Dasher each frame by its body's velocity. It is found again by name to
		// add its controller.
		Thing("Dasher", 10, 0, -14).AddComponent<Rigidbody>();
		GameObject.Find("Dasher").AddComponent<ShortMoveController>();
		// The marker follows the adventurer even when the femaleWarrior is chosen.
		FollowTransform marker = Thing("Marker", 0, 0, 0).AddComponent<FollowTransform>();
		marker.targetTransform = adventurer.transform;
		marker.faceForward = true;
	}

	static GameObject Thing(string name, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static void Sounding(GameObject o) {
		o.AddComponent<AudioSource>();
	}

	static GameObject Monster(string name, float x, float z) {
		GameObject o = Thing(name, x, 0, z);
		o.AddComponent<Animation>();
		o.AddComponent<ParticleEmitter>();
		Sounding(o);
		return o;
	}

	static void Zombie(string name, float x, float z) {
		zombie_move zombie = Monster(name, x, z).AddComponent<zombie_move>();
		zombie.sparkEmitter = zombie.GetComponent<ParticleEmitter>();
		zombie.hitSound = Clip("hitSound");
		zombie.roarSound = Clip("roarSound");
		zombie.blob = Blob("blob_" + name, zombie.transform);
	}

	static GameObject Hero(string name) {
		GameObject o = Monster(name, 0, 0);
		PlayerSoundEffector sound = o.AddComponent<PlayerSoundEffector>();
		sound.coinSE = Clip("coinSE");
		sound.damageSE = Clip("damageSE");
		return o;
	}

	// A blob shadow: a projector kept above what it follows.
	static GameObject Blob(string name, Transform follow) {
		GameObject o = Thing(name, 0, -100, 0);
		o.AddComponent<Projector>();
		o.AddComponent<prj_shadow>().objectToFollow = follow;
		return o;
	}

	// Blank placeholders named after the fields they fill.
	static AudioClip Clip(string name) {
		// AudioSource.Play and PlayOneShot record the clip's name in Engine.sounds, so these names
		// are what the status line lists under sounds.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static Texture2D Texture(string name) {
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
}
