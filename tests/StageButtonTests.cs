/*
 * For each hero index, the hero is put on the button to load the Dungeon and then again to return
 * to the Field, and the hero must then be placed at the door and able to walk on. Sun reads
 * whether the directional light is on, which the test expects in the Field but not in the Dungeon.
 */
using UnityEngine;
using Xunit;

// The stage button between the Field and the Dungeon, the light, and the way back to the door.
public class StageButtonTests {
	static bool Sun() {
		return GameObject.Find("Directional light").GetComponent<Light>().enabled;
	}

	static void Press(GameObject hero) {
		hero.transform.position = Game.At("Button").position;
		Game.Run(1);
		Assert.Contains("buttonSound", Engine.sounds);
		Assert.Contains("Now loading next stage...", Engine.drawn);
	}

	[Fact]
	public void TheButtonTakesTheHeroToTheDungeonAndBackToTheDoorWhereItWalksOn() {
		foreach(int hero in new[] { 0, 1 }) {
			Game.Start(hero: hero);
			Game.Only();
			Assert.True(Sun());
			Press(Game.Hero);
			Assert.Equal("Dungeon", Application.loadedLevelName);
			Assert.Equal(1, GameInfo.scene);
			Assert.False(Sun());

			Game.Only();
			Press(Game.Hero);
			Assert.Equal("Field", Application.loadedLevelName);
			Assert.True(GameInfo.dungeon_back);
			Assert.True(Sun());

			Game.Only();
			Transform me = Game.Hero.transform;
			Game.Run(1);
			// One frame after the return, the hero stands at x 7.8, z -48.6.
			Assert.Equal(new Vector2(7.8f, -48.6f), new Vector2(me.position.x, me.position.z));
			Game.Run(1);
			Assert.False(GameInfo.dungeon_back);
			Game.Run(30, "up");
			// Thirty frames of up must carry the hero past z -48, more than 0.6 beyond the door.
			Assert.True(me.position.z > -48);
		}
	}
}
