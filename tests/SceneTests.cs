/*
 * Runs scene frames to check that the dasher pushes once and is removed, that both heroes play the
 * same two sound names on coin and damage messages, and that a hi score saved to PlayerPrefs
 * survives a restart with keepPrefs.
 */
using UnityEngine;
using Xunit;

// The dasher, the heroes' sound effects and the hi score kept between runs.
public class SceneTests {
	[Fact]
	public void TheDasherPushesOnceTowardThePlayerThenGoes() {
		Game.Start();
		Transform dasher = Game.At("Dasher");
		Vector3 start = dasher.position;
		Game.Run(55);
		// The positions are compared as formatted strings, so only the printed digits need to
		// match.
		Assert.Equal(start.ToString(), dasher.position.ToString());
		Game.Run(10);
		Vector3 velocity = dasher.GetComponent<Rigidbody>().velocity;
		// Speed 8 to three decimals, aimed along the line from the dasher's start to the
		// adventurer.
		Assert.Equal(8, velocity.magnitude, 3);
		Assert.Equal((Game.At("adventurer").position - start).normalized.ToString(), velocity.normalized.ToString());
		Assert.True(Vector3.Distance(start, dasher.position) > 0.1f);
		Game.Run(170);
		Assert.NotNull(GameObject.Find("Dasher"));
		Game.Run(10);
		// The dasher still exists after 235 frames and is gone by 245.
		Assert.Null(GameObject.Find("Dasher"));
	}

	[Fact]
	public void TheHeroesPlayTheCoinAndDamageSounds() {
		Game.Start();
		foreach(string hero in new[] { "adventurer", "femaleWarrior" }) {
			// Clearing the list for each hero leaves just that hero's two sounds, in the order the
			// messages were sent.
			Engine.sounds.Clear();
			GameObject.Find(hero).SendMessage("CatchCoin", 5);
			GameObject.Find(hero).SendMessage("ApplyDamage", 10);
			Assert.Equal(new[] { "coinSE", "damageSE" }, Engine.sounds);
		}
	}

	[Fact]
	public void ABossFallingWithABetterScoreSavesAHiScoreTheNextRunReads() {
		Game.Start();
		Game.Only("Werewolf_H_anims_split");
		GameInfo.stage = 2;
		GameInfo.score = 5000;
		beast_move.power = 0;
		Game.Run(200);
		// 6500 is 1500 above the 5000 score set before the run.
		Assert.Equal(6500, PlayerPrefs.GetInt("hi_score"));
		Assert.Equal(6500, GameInfo.hi_score);

		Game.Start(keepPrefs: true);
		Assert.Equal(6500, GameInfo.hi_score);
		Assert.Equal(0, GameInfo.score);
	}
}
