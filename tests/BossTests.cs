/*
 * Drives each stage's boss with Game.Start, Game.Only and Game.Run, then checks positions,
 * animations, static power and score fields, and the loaded level. Played polls one animation clip
 * frame by frame, Facing stands the hero in front of a boss, and Reload mimics a stage change.
 * Every assertion counts frames of 1/60 second, so the frame totals below are exact boundaries.
 */
using UnityEngine;
using Xunit;

// The three stages' bosses, and what their fall does to the game.
public class BossTests {
	const string Beast = "Werewolf_H_anims_split";

	/// <summary>
	/// Returns true if the clip was playing after any one of the frames, so a clip that played only
	/// briefly still counts; the object is looked up each frame, so it must exist throughout.
	/// </summary>
	static bool Played(string name, string clip, int frames) {
		bool seen = false;
		for(int i = 0; i < frames; i++) {
			Game.Run(1);
			seen |= GameObject.Find(name).GetComponent<Animation>().IsPlaying(clip);
		}
		return seen;
	}

	[Fact]
	public void TheBeastWandersRoarsAndAttacksTheHero() {
		// Game.Start resets every script static, so each hero runs from a fresh game.
		foreach(int hero in new[] { 0, 1 }) {
			Game.Start(hero: hero);
			Game.Only(Beast);
			Vector3 start = Game.At(Beast).position;
			// Up to 600 frames, which is ten seconds.
			Assert.True(Played(Beast, "Roar", 600));
			Assert.NotEqual(start, Game.At(Beast).position);

			GameObject me = Game.Hero;
			me.transform.position = Game.At(Beast).position + new Vector3(0, 0, 2);
			// Stops at the first frame on which the hero's power drops, or after one second; the
			// range 81–90 allows exactly one blow of 10 to 19.
			for(int i = 0; i < 60 && Program.Power == 100; i++) Game.Run(1);
			Assert.InRange(Program.Power, 81, 90);
			Assert.Contains("attackSound", Engine.sounds);
			// The hit's particle emitter is checked one frame after the blow.
			Game.Run(1);
			Assert.True(me.GetComponent<ParticleEmitter>().emit);
		}
	}

	// The hero in front of the boss, facing it.
	static GameObject Facing(string boss) {
		// Identity rotation faces +z, so standing 1.5 units back along z puts the boss straight
		// ahead.
		GameObject me = Game.Hero;
		me.transform.position = Game.At(boss).position - new Vector3(0, 0, 1.5f);
		me.transform.rotation = Quaternion.identity;
		return me;
	}

	[Fact]
	public void TheBeastFallsToStrikesAndItsReturnMovesTheGameToStage2() {
		foreach(int hero in new[] { 0, 1 }) {
			Game.Start(hero: hero);
			Game.Only(Beast);
			Facing(Beast);
			// In the Dungeon the next stage loads the Dungeon again.
			GameInfo.scene = hero;
			// Leaves the beast only 4 power, so a few held-space strikes fell it well within 100
			// frames.
			beast_move.power = 4;
			for(int i = 0; i < 100 && beast_move.power > 0; i++) Game.Run(1, "space");
			Assert.Equal(0, beast_move.power);
			Assert.True(GameInfo.score > 0);
			Assert.True(GameObject.Find(Beast).GetComponent<Animation>().IsPlaying("Death"));
			int score = GameInfo.score, health = Program.Health;
			// The stage turns over on exactly the 199th frame after the fall; the same frame
			// brings power back to 100 and adds 1500 score and 10 health.
			Game.Run(198);
			Assert.Equal(1, GameInfo.stage);
			Game.Run(1);
			Assert.Equal(100, beast_move.power);
			Assert.Equal(score + 1500, GameInfo.score);
			Assert.Equal(health + 10, Program.Health);
			Assert.Equal(2, GameInfo.stage);
			Assert.Equal(hero == 0 ? "Field" : "Dungeon", Application.loadedLevelName);
		}
	}

	// Loads the level again, as a stage's change does, with only these monsters about.
	static void Reload(params string[] monsters) {
		// LoadLevel only records the name, so one frame has to end for the load to happen; the
		// other monsters are then sent below again.
		Application.LoadLevel("Field");
		Game.Run(1);
		Game.Only(monsters);
	}

	[Fact]
	public void Stage2BossesFightFromItFallAndMoveToStage3ThenEnd() {
		Game.Start();
		Game.Only("Barbarian", "UndeadKnight");
		Game.Run(1);
		// Before stage 2 these bosses wait at a height of -100.
		Assert.Equal(-100, Game.At("Barbarian").position.y);
		Assert.Equal(-100, Game.At("UndeadKnight").position.y);
		GameInfo.stage = 2;
		Reload("Barbarian", "UndeadKnight");

		Facing("Barbarian");
		Game.Run(1);
		// One frame facing the Barbarian costs a single blow of 20 to 39.
		Assert.InRange(PlayerMoveScript.power, 61, 80);
		PlayerMoveScript.power = 100;
		Game.Run(1, "right shift");
		GameObject me = Facing("UndeadKnight");
		me.transform.position += new Vector3(0, 0, 0.4f);
		// The hero stands 1.1 units from the knight; with right shift held the hero blocks, and
		// power stays at 100 until the key is released.
		Game.Run(60, "right shift");
		Assert.Equal(100, PlayerMoveScript.power);
		Game.Run(60);
		Assert.InRange(PlayerMoveScript.power, 76, 85);

		// Zero power fells the Barbarian: the stage holds for 60 frames and moves on at the 61st.
		barbarian_move.power = 0;
		int score = GameInfo.score;
		Transform barbarian = Game.At("Barbarian");
		Game.Run(60);
		Assert.Equal(2, GameInfo.stage);
		Game.Run(1);
		// Compared as text, so only the printed digits have to match.
		Assert.Equal(new Vector3(9, 0.1f, 7).ToString(), barbarian.position.ToString());
		Assert.Equal(score + 1500, GameInfo.score);
		Assert.Contains("Now loading next stage...", Engine.drawn);
		Assert.Equal(3, GameInfo.stage);

		// Two boss bonuses of 1500 explain the score of at least 3000; felling the last boss saves
		// the high score and loads the ending.
		Reload("UndeadKnight");
		udknight_move.power = 0;
		Game.Run(60);
		Assert.Equal(GameInfo.score, PlayerPrefs.GetInt("hi_score"));
		Assert.True(GameInfo.score >= 3000);
		Assert.Equal("EndingScene", Application.loadedLevelName);
	}

	static float CameraTrail() {
		// Distance in the ground plane only, ignoring height.
		Vector3 d = Game.At("Main Camera").position - Game.At("adventurer").position;
		return Mathf.Sqrt(d.x * d.x + d.z * d.z);
	}

	[Fact]
	public void Stage3LizardmanBreathesFireFightsFallsAndMovesTheStageOn() {
		Game.Start();
		GameInfo.stage = 3;
		Reload("Lizardman");
		Game.Run(40);
		Assert.Equal(1, CameraTrail(), 2);
		GameObject me = Facing("Lizardman");
		me.transform.position -= new Vector3(0, 0, 3.5f);
		Game.Run(1);
		// From 5 units in front of the Lizardman, the trail is 2 one frame later instead of 1.
		Assert.Equal(2, CameraTrail(), 2);

		// A hero with no power makes it roar and breathe; the flame comes down onto the hero.
		PlayerMoveScript.power = 0;
		Game.Run(1, "right shift");
		PlayerMoveScript.power = 100;
		Game.Run(100, "right shift");
		Assert.Equal(100, PlayerMoveScript.power);
		Assert.True(Game.At("Fire2_Liz").position.y < 0);
		PlayerMoveScript.power = 0;
		Game.Run(1);
		PlayerMoveScript.power = 100;
		// One a frame while the flame is near: not all 30 frames.
		Game.Run(30);
		// The range allows a loss of 5 to 29 over the 30 frames.
		Assert.InRange(PlayerMoveScript.power, 71, 95);

		lizardman_move.power = 0;
		// The stage holds for 249 frames and moves to 4 at the 250th.
		Game.Run(249);
		Assert.Equal(3, GameInfo.stage);
		Game.Run(1);
		Assert.Equal(4, GameInfo.stage);
		Assert.Equal("Field", Application.loadedLevelName);
	}
}
