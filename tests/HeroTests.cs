/*
 * Plays both heroes through keys, touch and mouse pads, the fire scroll, potions and death,
 * reading each hero's statics through helpers chosen by GameInfo.char_sel. Tap feeds one touch or
 * mouse press into Input and clears it afterwards. Die checks the timeline of a death shared by
 * two tests.
 */
using UnityEngine;
using Xunit;

// The two heroes: desktop keys, the touch and mouse pads, fire magic, potions and death.
public class HeroTests {
	/// <summary>
	/// Hero 0 is the adventurer, driven by PlayerMoveScript; hero 1 is the female warrior, driven
	/// by PlayerMoveScript_female.
	/// </summary>
	static readonly int[] heroes = { 0, 1 };

	static bool Protecting { get { return GameInfo.char_sel == 0 ? PlayerMoveScript.protecting : PlayerMoveScript_female.protecting; } }
	static bool Attacking { get { return GameInfo.char_sel == 0 ? PlayerMoveScript.attacking : PlayerMoveScript_female.attacking; } }

	/// <summary>
	/// Sets both classes, so the helper works whichever hero is playing.
	/// </summary>
	static void SetPower(int power, int health) {
		PlayerMoveScript.power = PlayerMoveScript_female.power = power;
		PlayerMoveScript.health = PlayerMoveScript_female.health = health;
	}

	static float Speed(GameObject hero) {
		return GameInfo.char_sel == 0 ? hero.GetComponent<PlayerMoveScript>().speed : hero.GetComponent<PlayerMoveScript_female>().speed;
	}

	static bool FireOn(GameObject hero) {
		return GameInfo.char_sel == 0 ? hero.GetComponent<PlayerMoveScript>().fire_on : hero.GetComponent<PlayerMoveScript_female>().fire_on;
	}

	// One touch right after the one before (a mouse press after a frame with none), held for some frames.
	static void Tap(float x, float y, int frames = 1, bool mouse = false) {
		// A touch is Began only if the point was not touched the frame before, so two taps at the
		// same point back to back read as one held touch.
		Input.touchPoints.Clear();
		Input.mouseHeld = false;
		if(mouse) {
			// An empty frame first makes mouseWas false, so GetMouseButtonDown sees the press.
			Game.Run(1);
			Input.mouseHeld = true;
			Input.mousePosition = new Vector3(x, y, 0);
		}
		else Input.touchPoints.Add(new Vector2(x, y));
		Game.Run(frames);
		Input.touchPoints.Clear();
		Input.mouseHeld = false;
	}

	[Fact]
	public void DesktopKeysWalkTurnStrikeBlockAndQuit() {
		foreach(int hero in heroes) {
			Game.Start(hero: hero);
			GameObject me = Game.Hero;
			Animation anim = me.GetComponent<Animation>();
			Game.Run(30, "up");
			Assert.True(me.transform.position.z > 0.5f);
			Assert.True(anim.IsPlaying("run"));
			Assert.Equal(3f, Speed(me));
			Game.Run(5);
			// Five frames with no keys are enough to slow the hero below full speed.
			Assert.True(Speed(me) < 3);
			Game.Run(20, "left");
			Assert.InRange(me.transform.eulerAngles.y, 270f, 359f);

			// A letter key strikes on its own, as the frame after it reads what OnGUI set.
			Game.Run(2, "x");
			Assert.True(anim.IsPlaying("swordStrike1"));
			Assert.Equal(1, anim["swordStrike1"].layer);
			Assert.True(Attacking);
			Game.Run(60);
			// Space counts as the Jump button, and it strikes as well.
			Game.Run(1, "space");
			Assert.True(anim.IsPlaying("swordStrike1"));
			Game.Run(2, "b");
			Assert.True(Protecting);
			Game.Run(1);
			Game.Run(1, "right shift");
			Assert.True(Protecting);
			Game.Run(1, "escape");
			Assert.True(Engine.quit);
		}
	}

	// The left pads walk and turn, the right ones cast, block and strike, the corner leaves: by
	// touch, or on the desktop by mouse.
	static void WorkThePads(bool mouse) {
		foreach(int hero in heroes) {
			// With desktop false the host reports "Android OS", so the pads take touches.
			Game.Start(desktop: mouse, hero: hero);
			GameObject me = Game.Hero;
			// Pad points are screen pixels on 960×640 with y up: upper left walks forward, lower
			// left walks back, far left turns, and the top left corner leaves.
			Tap(60, 400, 20, mouse: mouse);
			float z = me.transform.position.z;
			Assert.True(z > 1);
			Tap(60, 300, 10, mouse: mouse);
			Assert.True(me.transform.position.z < z - 0.5f);
			Tap(20, 360, 10, mouse: mouse);
			Assert.InRange(me.transform.eulerAngles.y, 300f, 359f);

			GameInfo.has_scroll = true;
			int health = Program.Health;
			Tap(60, 500, mouse: mouse);
			Assert.True(FireOn(me));
			// Casting costs exactly 10 health.
			Assert.Equal(health - 10, Program.Health);
			Tap(900, 500, mouse: mouse);
			Assert.True(Protecting);
			// The adventurer's strike pad sits higher under the mouse than under a touch.
			Tap(900, mouse && hero == 0 ? 420 : 360, mouse: mouse);
			Assert.True(Attacking);
			Tap(30, 600, mouse: mouse);
			Assert.Equal("TitleScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TouchPadsWalkTurnCastBlockStrikeAndLeave() {
		WorkThePads(false);
	}

	[Fact]
	public void OnTheDesktopTheMouseWorksThePads() {
		WorkThePads(true);
	}

	[Fact]
	public void TheScrollGrantsFireThatCostsHealthAndHurtsWhatItPasses() {
		foreach(int hero in heroes) {
			Game.Start(hero: hero);
			GameObject me = Game.Hero;
			me.transform.position = new Vector3(0, 0, 7);
			Game.Run(1);
			Assert.True(GameInfo.has_scroll);
			Assert.Contains("scrollSound", Engine.sounds);
			// The scroll stays at height 0 for 18 more frames and drops to -100 on the next one.
			Game.Run(18);
			Assert.Equal(0, Game.At("Scroll_Blue").position.y);
			Game.Run(1);
			Assert.Equal(-100, Game.At("Scroll_Blue").position.y);

			SetPower(100, 10);
			// With 10 health the cast does not happen; the empty frame after it lets left shift
			// register as a fresh key-down again.
			Game.Run(1, "left shift");
			Assert.False(FireOn(me));
			SetPower(100, 50);
			Game.Run(1);
			// The werewolf is placed on the fire's path ahead of the hero.
			Game.At("Werewolf_H_anims_split").position = new Vector3(0, 0, 17);
			Game.Run(1, "left shift");
			Assert.True(FireOn(me));
			Assert.Equal(40, Program.Health);
			Game.Run(12);
			Assert.True(Game.At("Fire1").position.z > 20);
			Assert.True(beast_move.power < 100);
			Game.Run(90);
			Assert.False(FireOn(me));
			Assert.Equal(-100, Game.At("Fire1").position.y);
		}
	}

	[Fact]
	public void PotionsFillPowerAndHealthThenSink() {
		foreach(int hero in heroes) {
			Game.Start(hero: hero);
			Game.Only();
			GameObject me = Game.Hero;
			SetPower(50, 50);
			me.transform.position = new Vector3(0, 0, 2.5f);
			Game.Run(1);
			// 10 from the potion's trigger, 1 from standing by it.
			Assert.Equal(61, Program.Power);
			Game.Run(38);
			// 61 plus one a frame for 38 frames gives 99, and the potion sinks on the next frame.
			Assert.Equal(99, Program.Power);
			Assert.Equal(0, Game.At("Potion_Red").position.y);
			Game.Run(1);
			Assert.Equal(-5, Game.At("Potion_Red").position.y);
			Assert.Contains("potionSound", Engine.sounds);

			me.transform.position = new Vector3(0, 0, 5);
			Game.Run(50);
			Assert.Equal(100, Program.Health);
			Assert.Equal(-5, Game.At("Potion_Blue").position.y);

			SetPower(50, 50);
			me.transform.position = new Vector3(81.2f, 0, 72.4f);
			// Ten frames at this spot add exactly 10 power, one a frame.
			Game.Run(10);
			Assert.Equal(60, Program.Power);
		}
	}

	// Dying lasts 151 frames: the red screen, die1 and the death sound on frame 3, the shadow's
	// near plane pushed out, then the hero comes back with full power.
	static void Die(GameObject me, string key) {
		Game.Run(1, key);
		// Frames 1 to 5 of the death; 146 more bring the total to 151, with power still short, and
		// the 152nd restores it.
		Game.Run(4);
		Assert.True(me.GetComponent<Animation>().IsPlaying("die1"));
		Assert.Contains("deathSound", Engine.sounds);
		Assert.Contains("RedTexture", Engine.drawn);
		Assert.Equal(50, GameObject.Find("blob_" + me.name).GetComponent<Projector>().nearClipPlane);
		Game.Run(146);
		Assert.NotEqual(100, Program.Power);
		Game.Run(1);
		Assert.Equal(100, Program.Power);
	}

	[Fact]
	public void TheAdventurerDiesRaisesTheGolemsAndEndsOrStaysInTheDungeon() {
		foreach(int scene in new[] { 0, 1 }) {
			Game.Start();
			Game.Only();
			GameInfo.scene = scene;
			GameInfo.score = 700;
			GameObject golem = GameObject.Find("heal_golem3");
			// A golem marked dead with a count of 40 must come back reset and out of sight after
			// the hero's death.
			golem.GetComponent<zombie_move>().dead = true;
			golem.GetComponent<zombie_move>().dead_count = 40;
			PlayerMoveScript.power = 30;
			Die(GameObject.Find("adventurer"), "l");
			Assert.False(golem.GetComponent<zombie_move>().dead);
			Assert.Equal(0, golem.GetComponent<zombie_move>().dead_count);
			Assert.Equal(-100, golem.transform.position.y);
			Assert.Equal(700, GameInfo.hi_score);
			Assert.Equal(scene == 1, GameInfo.damage_dungeon);
			// Only outside the Dungeon does death load the ending; in the Dungeon no level name
			// gets set.
			Assert.Equal(scene == 1 ? null : "EndingScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheFemaleWarriorDiesOfLostPowerSavesAndEnds() {
		Game.Start(hero: 1);
		Game.Only();
		GameInfo.stage = 2;
		GameInfo.score = 700;
		PlayerMoveScript_female.power = -1;
		// "none" names no key, so nothing is pressed by name, though Input.anyKey reads true; the
		// -1 power alone starts the death.
		Die(GameObject.Find("femaleWarrior"), "none");
		Assert.Equal(700, PlayerPrefs.GetInt("hi_score"));
		Assert.Equal(2, PlayerPrefs.GetInt("last_stage"));
		Assert.Equal(1, GameInfo.stage);
		Assert.Equal("EndingScene", Application.loadedLevelName);
	}
}
