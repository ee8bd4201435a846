/*
 * Drives the Detail scene through the Game helper and checks five things: the detail camera's
 * travel, the orbit camera's turn and zoom limits, the prop animation, the viewport camera
 * rectangle, and how dialog data is split by scene. The scene tests start the game and move time
 * forward only with "wait" commands, so each assertion depends on the seconds waited before it.
 */
using UnityEngine;
using Xunit;

public class DetailTests
{
	static Transform Orbit { get { return Game.Find("OrbitCamera").transform; } }
	/// <summary>
	/// Measured from OrbitCamera to OrbitTarget, so the zoom assertions read the orbit radius.
	/// </summary>
	static float Distance { get { return Vector3.Distance(Orbit.position, Game.Find("OrbitTarget").transform.position); } }

	[Fact]
	public void DetailViewTravelsToTheCameraPositionLookingAtTheLaptop()
	{
		Game.Start();
		Game.Run("load Detail", "wait 1.5");
		Transform camera = Game.Find("DetailCamera").transform, laptop = Game.Find("laptop").transform;
		// After 1.5 seconds the camera must still be more than 0.1 from cameraPos, which shows it
		// travels over time instead of jumping there.
		Assert.True(Vector3.Distance(camera.position, Game.Find("cameraPos").transform.position) > 0.1f);
		// After a further 1.6 seconds (3.1 in all) the camera must sit exactly at (0, 1, 3) and
		// face the laptop within 0.1 degrees.
		Game.Run("wait 1.6");
		Assert.Equal(new Vector3(0, 1, 3), camera.position);
		Assert.True(Vector3.Angle(camera.forward, laptop.position - camera.position) < 0.1f);
	}

	[Fact]
	public void CameraOrbitTurnsAndZoomsWithinItsLimits()
	{
		Game.Start();
		// A horizontal drag of 30 is expected to turn the yaw by exactly 30 degrees, to the
		// nearest degree.
		Game.Run("load Detail", "wait 0.1", "drag 30 0", "wait 1");
		Assert.Equal(30, Orbit.eulerAngles.y, 0);
		// A downward drag of 200 is far more than the pitch range needs, so 80 is the ceiling the
		// test expects, and the radius stays at 5.
		Game.Run("drag 0 -200", "wait 2");
		Assert.Equal(80, Orbit.eulerAngles.x, 0);
		Assert.Equal(5, Distance, 2);

		// A pinch of 5 brings the radius in from 5 to 3, and a pinch of -20 takes it back out to
		// 5.
		Game.Run("pinch 5", "wait 1");
		Assert.Equal(3, Distance, 1);
		Game.Run("pinch -20", "wait 2");
		Assert.Equal(5, Distance, 2);

		// Forty wheel steps overshoot the near end, so 0.6 is the closest radius the test expects;
		// two hundred steps of -10 then reach the far end at 20.
		for (int i = 0; i < 40; i++) Game.Run("wheel 1");
		Game.Run("wait 1");
		Assert.Equal(0.6f, Distance, 2);
		for (int i = 0; i < 200; i++) Game.Run("wheel -10");
		Game.Run("wait 1");
		Assert.Equal(20, Distance, 1);

		// A camera turned left and up keeps its pose when it starts again.
		Orbit.rotation = Quaternion.Euler(-20, -30, 0);
		// Unity reports Euler angles in the 0 to 360 range, so after the camera is closed and
		// reopened the -30 yaw reads 330 and the -20 pitch reads 340.
		Game.Run("close OrbitCamera", "open OrbitCamera", "wait 1");
		Assert.Equal(330, Orbit.eulerAngles.y, 0);
		Assert.Equal(340, Orbit.eulerAngles.x, 0);
	}

	[Fact]
	public void AnimationCtrlPlaysPanRotate()
	{
		Game.Start();
		Game.Run("load Detail", "wait 0.1");
		Animation animation = Game.Get<Animation>("Prop");
		Assert.False(animation.playAutomatically);
		Assert.Equal("panRotate", animation.playing);
	}

	[Fact]
	public void UIViewportFollowsTheTwoCorners()
	{
		Game.Start();
		Game.Run("load Detail");
		// Both values divide by the same factor, 300 / tan(30°) / 10 ≈ 51.96, so x ≈ 3.85 and y ≈
		// 2.89 keep the 200:150 ratio, and the corners sit symmetrically about the origin.
		float x = 200 / (300 / (float)System.Math.Tan(System.Math.PI / 6) / 10), y = 150 / (300 / (float)System.Math.Tan(System.Math.PI / 6) / 10);
		Game.Find("TopLeft").transform.position = new Vector3(-x, y, 0);
		Game.Find("BottomRight").transform.position = new Vector3(x, -y, 0);
		Game.Run("wait 0.04");
		Camera camera = Game.Get<Camera>("ViewportCamera");
		// With those corners the viewport is expected to be the centred half of the screen,
		// starting at 0.25 on each axis.
		Assert.Equal(0.25f, camera.rect.x, 3);
		Assert.Equal(0.25f, camera.rect.y, 3);
		Assert.Equal(0.5f, camera.rect.width, 3);
		Assert.Equal(0.5f, camera.orthographicSize, 3);
	}

	[Fact]
	public void DialogLoadSplitsItsScenes()
	{
		// Runs without starting the game; GetSceneDialogList(2) keeps only scene 2's rows, each a
		// string array whose first field is the scene number.
		DialogLoad load = new DialogLoad();
		load.LoadDialogData();
		Assert.Equal(2, load.sceneList.Count);
		load.GetSceneDialogList(2);
		Assert.Equal(3, load.dialogList.Count);
		Assert.Equal(new[] { "2", "Girl", "This room turns" }, load.dialogList[1]);
		Assert.Equal("2", load.dialogList[2][0]);
	}
}
