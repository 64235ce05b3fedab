/*
 * Each test drives the game frame by frame with Game.Run and checks monster state: bite damage,
 * how many hit frames fell a monster, score, the roar, the blob projector's near clip plane, and
 * how the soldier and eye move. Close sets the hero's position from the monster's current position
 * before every single frame, so the gap holds however the monster moves. Bites and the zombie and
 * muktar tests build on Close, so the hero stands a fixed distance in z from the monster while
 * frames run.
 */
using UnityEngine;
using Xunit;

// The lesser monsters: zombie, muktar, the ghoul (monster_move), soldier and eye.
public class MonsterTests {
	static GameObject Hero() {
		return GameObject.Find("adventurer");
	}

	// Keeps the hero just behind the monster, facing it, for some frames.
	static void Close(string monster, float gap, int frames, params string[] keys) {
		for(int i = 0; i < frames; i++) {
			// The offset is along z only, so a monster at z = 10 with gap 1 puts the hero at z =
			// 9, with the same x and y.
			Hero().transform.position = Game.At(monster).position - new Vector3(0, 0, gap);
			Game.Run(1, keys);
		}
	}

	static void Bites(string monster) {
		Game.Only(monster);
		// This stops on the first frame that leaves damage nonzero, or after 100 frames, with the
		// hero 1 unit away each frame.
		for(int i = 0; i < 100 && PlayerMoveScript.damage == 0; i++) Close(monster, 1, 1);
		// 5, less the frame the hero has had since.
		Assert.Equal(4, PlayerMoveScript.damage);
	}

	[Fact]
	public void TheZombieBitesFallsAfter25HitFramesAndScoresOnTheFirst() {
		Game.Start();
		Bites("Zombie");
		zombie_move zombie = GameObject.Find("Zombie").GetComponent<zombie_move>();
		// Two frames of striking from half a unit away; a score of 300 right after shows that the
		// first hits already scored.
		Close("Zombie", 0.5f, 2, "space");
		Assert.Equal(300, GameInfo.score);
		// This stops as soon as the zombie is dead, or after 40 frames.
		for(int i = 0; i < 40 && !zombie.dead; i++) Close("Zombie", 0.5f, 1, "space");
		Assert.Equal(25, zombie.dead_count);
		Assert.True(zombie.GetComponent<Animation>().IsPlaying("zombie_hires@zombie stumble to the right and fall"));
		Assert.Contains("roarSound", Engine.sounds);
		Assert.Equal(50, GameObject.Find("blob_Zombie").GetComponent<Projector>().nearClipPlane);
		// The score is still 300 after the fall, so the later hits and the fall added nothing.
		Assert.Equal(300, GameInfo.score);
	}

	[Fact]
	public void MuktarBitesFallsAfterItsHitsAndGetsUp() {
		Game.Start();
		Bites("Muktar");
		muktar_move muktar = GameObject.Find("Muktar").GetComponent<muktar_move>();
		int frames = 0;
		// The loop leaves frames equal to the number of hit frames it took to fell the muktar, and
		// the range allows a frame either side of 14.
		for(; frames < 40 && !muktar.dead; frames++) Close("Muktar", 1, 1, "space");
		Assert.InRange(frames, 13, 15);
		Assert.True(muktar.GetComponent<Animation>().IsPlaying("fall"));
		Assert.Contains("roarSound", Engine.sounds);
		Assert.Equal(50, GameObject.Find("blob_Muktar").GetComponent<Projector>().nearClipPlane);

		// Left on the ground, its sparks stop and it gets up 300 counts after its first hit.
		Game.Run(2);
		Assert.False(muktar.GetComponent<ParticleEmitter>().emit);
		for(frames = 0; frames < 400 && muktar.dead; frames++) Game.Run(1);
		Assert.InRange(frames, 270, 275);
		// The near clip plane is 50 while it lies fallen and 0.1 once it is up again.
		Assert.Equal(0.1f, GameObject.Find("blob_Muktar").GetComponent<Projector>().nearClipPlane);
	}

	[Fact]
	public void TheGhoulFallsWhileTheAdventurerStrikes() {
		Game.Start();
		monster_move ghoul = GameObject.Find("Ghoul").GetComponent<monster_move>();
		Game.Run(2);
		Assert.False(ghoul.dead);
		Game.Run(1, "z");
		Game.Run(1, "z");
		Assert.True(ghoul.dead);
		Assert.True(ghoul.GetComponent<Animation>().IsPlaying("zombie_hires@zombie stumble to the right and fall"));
		// One more frame with z clears dead, so the fall is shown only on the frame that follows
		// the second strike.
		Game.Run(1, "z");
		Assert.False(ghoul.dead);
	}

	[Fact]
	public void TheSoldierWandersAndPausesWalkingAndTheEyeCircles() {
		Game.Start();
		soldier_move soldier = GameObject.Find("Soldier").GetComponent<soldier_move>();
		Vector3 start = soldier.transform.position;
		for(int i = 0; i < 100 && !soldier.stop; i++) Game.Run(1);
		Assert.True(soldier.stop);
		Assert.True(soldier.GetComponent<Animation>().IsPlaying("walk"));
		Vector3 before = soldier.transform.position;
		Game.Run(1);
		// One frame during the pause moves the soldier 1/60 of a unit, checked to three decimals.
		Assert.Equal(1f / 60, Vector3.Distance(before, soldier.transform.position), 3);
		for(int i = 0; i < 300 && soldier.stop_time > 0; i++) Game.Run(1);
		Assert.True(soldier.GetComponent<Animation>().IsPlaying("run"));
		Assert.False(soldier.stop);
		Assert.True(Vector3.Distance(start, soldier.transform.position) > 1);

		Transform eye = Game.At("Eye");
		float heading = eye.eulerAngles.y;
		start = eye.position;
		Game.Run(60);
		// Mathf.Repeat wraps the change in heading into the range 0 to 360, so a turn that passes
		// north still reads as 30.2 degrees, to one decimal.
		Assert.Equal(30.2f, Mathf.Repeat(eye.eulerAngles.y - heading, 360), 1);
		Assert.True(Vector3.Distance(start, eye.position) > 2);
		// A whole turn takes 360 / 30.2 seconds, and brings it back near where it began.
		Game.Run(655);
		Assert.True(Vector3.Distance(start, eye.position) < 2);
	}
}
