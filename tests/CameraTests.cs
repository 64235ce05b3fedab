/*
 * Runs the follow camera for each hero and checks its height and horizontal trail, the look-point
 * offset dh set by keys and clicks, the cam_stop trigger, and the camera matrices. The last test
 * also checks that the blob shadow and the marker track the hero.
 */
using UnityEngine;
using Xunit;

// The follow camera, its oblique near plane, the blob shadows and FollowTransform.
public class CameraTests {
	static Transform Cam() {
		return Game.At("Main Camera");
	}

	static float Trail(Transform hero) {
		Vector3 d = Cam().position - hero.position;
		return Mathf.Sqrt(d.x * d.x + d.z * d.z);
	}

	[Fact]
	public void TheCameraFollowsTheChosenHeroHighFirstAndLowWhileDying() {
		foreach(int hero in new[] { 0, 1 }) {
			Game.Start(hero: hero);
			Game.Only();
			Transform me = Game.Hero.transform;
			// After 10 frames of walking, the camera sits exactly 8 up and 1 behind; 30 more
			// frames lower it to between 1 and 7.
			Game.Run(10, "up");
			Assert.Equal(8, Cam().position.y);
			Assert.Equal(1, Trail(me), 2);
			Game.Run(30, "up");
			Assert.Equal(1, Trail(me), 2);
			Assert.InRange(Cam().position.y, 1, 7);
			// The l key starts the hero's death, and five frames later the camera is exactly 2 up.
			Game.Run(1, "l");
			Game.Run(5);
			Assert.Equal(2, Cam().position.y);
		}
	}

	[Fact]
	public void TheLookPointMovesWithKeysAndClicksAndATriggerStopsTheCamera() {
		Game.Start();
		Game.Only();
		SmoothFollow2 follow = Cam().GetComponent<SmoothFollow2>();
		Game.Run(1, "o");
		Game.Run(1);
		Assert.Equal(0.2f, follow.dh, 3);
		Input.mouseHeld = true;
		// On the 960×640 screen this click is centred and near the top, since the mouse's y counts
		// up from the bottom.
		Input.mousePosition = new Vector3(480, 470, 0);
		Game.Run(1);
		Input.mouseHeld = false;
		Assert.Equal(1, follow.dh, 3);

		Game.Run(300);
		// Putting the blue potion at the camera trips its trigger; after that the camera's x and z
		// hold still while the hero walks.
		Game.At("Potion_Blue").position = Cam().position;
		Game.Run(1);
		Assert.True(follow.cam_stop);
		Vector3 stopped = Cam().position;
		Game.Run(20, "up");
		Assert.Equal(stopped.x, Cam().position.x);
		Assert.Equal(stopped.z, Cam().position.z);
		for(int i = 0; i < 100 && follow.cam_stop; i++) Game.Run(1, "up");
		Assert.False(follow.cam_stop);
		Assert.True(SmoothFollow2.dist > 2.5f);
	}

	[Fact]
	public void TheNearPlaneLiesOnThePlaneObjectAndShadowsAndFollowersKeepUp() {
		Game.Start();
		Game.Only();
		Camera cam = Cam().GetComponent<Camera>();
		for(int frame = 0; frame < 3; frame++) {
			Game.Run(20, "up", "left");
			foreach(Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(3, 0, 5), new Vector3(-2, 0, 9) }) {
				Vector3 c = cam.worldToCameraMatrix.MultiplyPoint(p);
				Vector4 clip = cam.projectionMatrix * new Vector4(c.x, c.y, c.z, 1);
				// A clip depth of -1 is the near plane, so every point on the ground y = 0 must
				// lie on it after each 20 frames of walking.
				Assert.Equal(-1, clip.z / clip.w, 3);
			}
		}

		Transform me = Game.At("adventurer"), blob = Game.At("blob_adventurer"), marker = Game.At("Marker");
		// The shadow hangs 6 units above the hero and points straight down; points are compared as
		// text.
		Assert.Equal((me.position + new Vector3(0, 6, 0)).ToString(), blob.position.ToString());
		Assert.Equal(new Vector3(0, -1, 0).ToString(), blob.forward.ToString());
		Assert.Equal(me.position.ToString(), marker.position.ToString());
		Assert.Equal(me.forward.ToString(), marker.forward.ToString());
		// After walking left, the hero's forward has a clear x part, so the marker's match is not
		// trivial.
		Assert.NotEqual(0, me.forward.x, 1);
	}
}
