using UnityEngine;

/// <summary>
/// The game's state, shared by every script and kept across scene loads.
/// </summary>
public class GameInfo {
	public static int char_sel = 0;		// 0 the adventurer, 1 the femaleWarrior
	public static int scene = 0;		// 0 Field, 1 Dungeon
	public static int stage = 1;
	public static int score;
	public static int hi_score;
	public static int last_stage;
	public static bool has_scroll;
	public static bool dungeon_back;
	public static bool stage_loading;
	public static bool screen_red;
	public static bool clear;
	public static bool damage_dungeon;

	// The hero is in the Dungeon.
	public static bool dungeon {
		get { return scene == 1; }
	}

	// The next stage's boss comes at its place when the scene is loaded again.
	public static void NextStage() {
		stage++;
		if(scene == 1) Application.LoadLevel("Dungeon");
		else Application.LoadLevel("Field");
	}

	// The sun shines in the Field and not in the Dungeon.
	public static void SetLight() {
		GameObject sun = GameObject.Find("Directional light");
		Light light = (Light)sun.GetComponent(typeof(Light));
		light.enabled = scene == 0;
	}

	// Puts a felled monster back on its feet.
	public static void SetMonsterHealth(GameObject mob) {
		zombie_move zombie = (zombie_move)mob.GetComponent(typeof(zombie_move));
		if(zombie != null) {
			zombie.dead = false;
			zombie.dead_count = 0;
		}
		muktar_move muktar = (muktar_move)mob.GetComponent(typeof(muktar_move));
		if(muktar != null) {
			muktar.dead = false;
			muktar.dead_count = 0;
		}
	}
}
