/*
 * Checks the Play scene: how the stage loads from PlayData, door states and lock colours, keys and
 * inventory, moving between rooms, clearing a stage, dialogue, object events, towers, camera
 * effects and neighbour checks on the room grid. Most tests enter chapter 1 through Game.Play and
 * then skip the opening dialogue, because the dialogue must close before the doors and objects
 * respond. Several tests write PlayData's tables directly and then call its refresh methods, so
 * those assertions depend on those methods alone rather than on level data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	static DoorCtrl Door(string tag) { return Game.Get<DoorCtrl>(tag); }
	static PlayManager Manager { get { return PlayManager.Instance; } }

	/// <summary>
	/// Picks up the red key, which also selects it, and then uses it on the north door.
	/// </summary>
	static void UnlockNorth()
	{
		Game.SkipDialogue();
		Game.Run("touch doorKey_red", "touch DoorNorth");
	}

	[Fact]
	public void TheStageLoadsItsRoomsObjectsAndOpeningDialogue()
	{
		Game.Start(true, "ko-KR");
		// This wait is shorter than Game.Play's, so the opening dialogue and fade are still on
		// screen.
		Game.Run("click Menu_Manager TouchChapter 1", "click Menu_Manager Popup_ChapterYes", "wait 0.3");
		PlayData data = Game.Data;
		Assert.Equal(14, data.playerRoomId);
		// Column 1 of a roomsInfo row holds the room type, and room 15 is the control room.
		Assert.Equal("control", data.roomsInfo[15, 1]);
		Assert.Equal(0, data.roomPos[20]);
		// Objects are parented under their room's object, named by room id, so only the current
		// room's objects show.
		Assert.Equal("14", Game.Find("doorKey_red").transform.parent.name);
		Assert.True(data.roomObjects[14].activeSelf && !data.roomObjects[15].activeSelf);
		Assert.Equal(new[] { 3, 4, 6, 8 }, data.trophyInfo);
		Assert.True(data.isRoomLightmaps[15]);
		Assert.Equal("LightmapFar-0", LightmapSettings.lightmaps[0].lightmapFar.name);
		Assert.Equal("room_basic", data.cubeRoom.renderer.material.mainTexture.name);
		Assert.True(Game.Find("Dialog").activeSelf);
		Assert.Equal("로봇", Game.Text("Dialog/NameLabel"));
		Game.Run("wait 1");
		Assert.False(Game.Find("Manager_Game/FadeCamera").activeSelf);
	}

	[Fact]
	public void DoorsShowTheirStates()
	{
		Game.Play();
		Assert.Equal(DoorCtrl.DOORSTATE.Empty, Door("DoorSouth").doorState);
		Assert.False(Door("DoorSouth").doorBg.activeSelf);
		Assert.Equal(DoorCtrl.DOORSTATE.Open, Door("DoorEast").doorState);
		Assert.True(Door("DoorEast").effectPass.activeSelf);
		Assert.Equal("doorBg1_open", Door("DoorEast").doorBg.renderer.material.mainTexture.name);
		Assert.Equal(DoorCtrl.DOORSTATE.OpenDontMove, Door("DoorWest").doorState);
		Assert.False(Door("DoorWest").effectPass.activeSelf);
		Assert.Equal(DoorCtrl.DOORSTATE.LockRed, Door("DoorNorth").doorState);
		// A red lock is tinted (255, 20, 40) on the door's lock background.
		Assert.Equal((Color)new Color32(255, 20, 40, 255), Door("DoorNorth").doorLockBg.renderer.material.color);

		PlayData data = Game.Data;
		string[] locks = { "lockRed", "lockBlue", "lockGreen", "lockYellow", "lockPurple" };
		Color32[] colours = { new Color32(255, 20, 40, 255), new Color32(100, 160, 255, 255), new Color32(0, 180, 70, 255), new Color32(255, 160, 20, 255), new Color32(180, 40, 255, 255) };
		for (int i = 0; i < locks.Length; i++)
		{
			// Columns 2 to 5 of room 14 hold its four doors, and each pass locks every one with
			// the same colour.
			for (int side = 2; side <= 5; side++) data.roomsInfo[14, side] = locks[i];
			data.RefleshMyRoom_All();
			foreach (string tag in new[] { "DoorNorth", "DoorSouth", "DoorEast", "DoorWest" })
			{
				// The state name with its first letter made lower case must equal the lock string;
				// for example, LockRed gives "l" + "ockRed" = "lockRed".
				Assert.Equal(locks[i], "l" + Door(tag).doorState.ToString().Substring(1));
				Assert.Equal((Color)colours[i], Door(tag).doorLockSimbol.renderer.material.color);
			}
		}
	}

	[Fact]
	public void TheKeyOfTheLocksColourOpensItAndAnyOtherShakesTheCamera()
	{
		Game.Play();
		Game.SkipDialogue();
		// Touching a locked door with no key shakes the main camera.
		Game.Run("touch DoorNorth");
		Assert.Contains(Game.Find("Main Camera").GetComponents<iTween>(), t => t.kind == "shake");
		Game.Run("wait 1", "touch doorKey_red");
		Assert.Equal(new[] { "doorKey_red" }, Manager.inventory);
		Assert.Equal("doorKey_red", Manager.inven_selectItemName);
		Assert.False(Game.Find("doorKey_red").activeSelf);

		// A key of the wrong colour leaves the door locked and shakes the camera again.
		Manager.inven_selectItemName = "doorKey_blue";
		Game.Run("touch DoorNorth");
		Assert.Equal(DoorCtrl.DOORSTATE.LockRed, Door("DoorNorth").doorState);
		Assert.Contains(Game.Find("Main Camera").GetComponents<iTween>(), t => t.kind == "shake");

		Manager.inven_selectItemName = "doorKey_red";
		Game.Run("touch DoorNorth");
		Assert.Equal(DoorCtrl.DOORSTATE.Open, Door("DoorNorth").doorState);
		// Opening the door writes "open" into roomsInfo, so column 2 is the north door of room 14.
		Assert.Equal("open", Game.Data.roomsInfo[14, 2]);
		Assert.Equal("unlock_door", Game.Effects.lastPlayed.name);
		Assert.True(Door("DoorNorth").effectUnlock.GetComponent<ParticleSystem>().isPlaying);
		// The used key leaves the inventory, the selection is cleared and the item detail button
		// hides, and the opened door becomes the clear door.
		Assert.Empty(Manager.inventory);
		Assert.Equal("", Manager.inven_selectItemName);
		Assert.False(Game.Find("ItemDetailButton").activeSelf);
		Assert.True(Door("DoorNorth").isClearDoor && Door("DoorNorth").doorClear.activeSelf);
	}

	[Fact]
	public void AnOpenDoorLeadsToTheNextRoom()
	{
		Game.Play();
		Game.SkipDialogue();
		GameObject lamp = Game.Find("lamp");
		// The lamp is switched off before the move so the test can check that entering a room
		// shows its objects again.
		lamp.SetActive(false);
		Game.Run("touch DoorEast");
		PlayData data = Game.Data;
		// Both position and room become 15, and 14 is remembered as the room just left.
		Assert.Equal(new[] { 15, 15, 14 }, new[] { data.playerPos, data.playerRoomId, data.playerOldRoomId });
		Assert.Equal(1, Manager.moveCount);
		Assert.Equal(TouchCtrl.Direction.Right, Game.Get<TouchCtrl>("Main Camera").myDirection);
		Assert.True(Door("DoorEast").effectMove.isPlaying);
		Assert.True(data.roomObjects[15].activeSelf && !data.roomObjects[14].activeSelf);
		Assert.True(lamp.activeSelf);
		Assert.True(data.controlTower.activeSelf);
		// In the new room the west door leads back to 14 and is open, while north has no door.
		Assert.Equal(DoorCtrl.DOORSTATE.Open, Door("DoorWest").doorState);
		Assert.Equal(DoorCtrl.DOORSTATE.Empty, Door("DoorNorth").doorState);
		Game.Run("wait 1.4");
		// Partway through the move the camera has slid past x 2.5 and the fade is more than half
		// dark; by 4.4 seconds both are back to rest.
		Assert.True(Game.Find("Main Camera").transform.position.x > 2.5f);
		Assert.True(Game.Find("iTween Camera Fade").renderer.material.color.a > 0.5f);
		Game.Run("wait 3");
		Assert.Equal(new Vector3(0, 1.5f, 0), Game.Find("Main Camera").transform.position);
		Assert.Equal(0, Game.Find("iTween Camera Fade").renderer.material.color.a, 3);
	}

	[Fact]
	public void TheClearDoorClearsTheStageWithTheTrophyForTheMoves()
	{
		Game.Play();
		UnlockNorth();
		// The move count is set by hand so the trophy does not depend on the path walked; 4 moves
		// are expected to give trophy 2.
		Manager.moveCount = 4;
		Game.Run("touch DoorNorth", "wait 1.1");
		Assert.Equal(2, GameManager.Instance.LoadTrophy(1));
		Assert.True(GameManager.Instance.Load_IsOpenStage("2"));
		// The clear door is stretched to height 3 and faded out, the clear overlay shows, and the
		// player stays in room 14.
		Assert.Equal(3, Door("DoorNorth").doorClear.transform.localScale.y, 3);
		Assert.Equal(0, Door("DoorNorth").doorClear.renderer.material.color.a);
		ScreenOverlay overlay = Game.Get<ScreenOverlay>("Main Camera");
		Assert.True(overlay.enabled);
		Assert.Equal("effect_clear", overlay.texture.name);
		Assert.Equal(14, Game.Data.playerRoomId);
	}

	[Fact]
	public void DialogueTypesItsPagesAndClosesAtTheEnd()
	{
		Game.Play();
		Assert.Equal("Robot", Game.Text("Dialog/NameLabel"));
		Assert.Equal("Atlas_Robot", Game.Get<UISprite>("Dialog/Portrait").atlas.name);
		Assert.Equal("Atlas", Game.Get<UIAtlas>("Atlas").name);
		// The text is typed out letter by letter, so it is still short right after opening and
		// complete after one second.
		Assert.True(Game.Text("Dialog/DialogLabel").Length < 20);
		Game.Run("wait 1");
		Assert.Equal("Welcome to the cube.", Game.Text("Dialog/DialogLabel"));
		Assert.True(Game.Find("Dialog/Enter").activeSelf);
		// Waiting alone never turns the page; only taps do.
		Game.Run("wait 1");
		Assert.Equal("Welcome to the cube.", Game.Text("Dialog/DialogLabel"));
		Game.Run("tap", "wait 0.1", "tap");
		Assert.StartsWith("Find", Game.Text("Dialog/DialogLabel"));
		Assert.False(Game.Find("Dialog/Enter").activeSelf);
		Game.Run("wait 0.1");
		Assert.StartsWith("The", Game.Text("Dialog/DialogLabel"));
		// This page hides the portrait and shakes the camera.
		Assert.False(Game.Find("Dialog/Portrait").activeSelf);
		Assert.Contains(Game.Find("Main Camera").GetComponents<iTween>(), t => t.kind == "shake");
		Game.Run("wait 1", "tap", "wait 0.1");
		// After the last tap the dialog is marked complete, hidden, and both labels are emptied.
		Assert.True(PlayEvent.isDialogComplete);
		Assert.False(Game.Find("Dialog").activeSelf);
		Assert.Equal("", Game.Text("Dialog/DialogLabel"));
		Assert.Equal("", Game.Text("Dialog/NameLabel"));
	}

	[Fact]
	public void TouchingAnObjectRunsTheEventsOfItsState()
	{
		Game.Play();
		Game.SkipDialogue();
		Game.Run("touch letter", "wait 1");
		Assert.Equal("Letter", Game.Text("Dialog/NameLabel"));
		Assert.Equal("The way out lies to the north.", Game.Text("Dialog/DialogLabel"));

		PlayData data = Game.Data;
		SetObject letter = Game.Get<SetObject>("letter");
		// Small known tables replace the level data, so SetMyEventList is checked against rows the
		// test controls.
		data.stateInfo = new[,] { { "1", "2", "1", "none", "0" }, { "5", "2", "1", "none", "0" } };
		data.eventInfo = new[,] { { "1", "1", "1", "dialog", "1", "none" }, { "2", "5", "1", "dialog", "2", "none" } };
		data.SetMyEventList(letter);
		Assert.Equal("2", data.myEventList.Single()[1]);
		// With the letter in state "2", none of these rows match.
		letter.state_num = "2";
		data.SetMyEventList(letter);
		Assert.Empty(data.myEventList);
	}

	[Fact]
	public void TheTowersMoveAndAnswerATap()
	{
		Game.Play();
		Game.SkipDialogue();
		Game.Run("touch DoorEast", "wait 0.5");
		Transform device = Game.Find("ControlDevice").transform;
		// The device's height and turn are sampled at 0.5 seconds and compared at 1 second, so it
		// must be rising, staying no higher than 1.1, and turning.
		float y = device.position.y, turn = device.eulerAngles.y;
		Game.Run("wait 0.5");
		Assert.True(device.position.y > y && device.position.y <= 1.1f);
		Assert.True(device.eulerAngles.y > turn);
		Game.Run("touch ControlTower");
		Assert.Equal("control_touch", Game.Effects.lastPlayed.name);
		Assert.True(Game.Get<ParticleSystem>("ControlTower/Effect").isPlaying);
		// Three seconds later, moving east again reaches the warp tower, which answers with its
		// own sound and particles.
		Game.Run("wait 3", "touch DoorEast", "touch WarpTower");
		Assert.Equal("warp_touch", Game.Effects.lastPlayed.name);
		Assert.True(Game.Get<ParticleSystem>("WarpTower/Effect").isPlaying);
	}

	[Fact]
	public void CameraEffectsRunAsWritten()
	{
		Game.Play(2);
		CameraEffect effect = CameraEffect.Instance;
		// After 0.6 seconds the shake must have ended with the camera back at (0, 1.5, 0).
		effect.Shake();
		Game.Run("wait 0.6");
		Assert.Equal(new Vector3(0, 1.5f, 0), effect.transform.position);
		effect.Overlay(true, 0.5f);
		Assert.True(effect.overlay.enabled);
		Assert.Equal(0.5f, effect.overlay.intensity);
		Assert.Equal("effect_black", effect.overlay.texture.name);
		effect.Overlay(false, 0);
		Assert.False(effect.overlay.enabled);

		// One and a half seconds into Failed, the failed overlay is on with an intensity above 2.
		effect.StartCoroutine(effect.Failed());
		Game.Run("wait 1.5");
		Assert.True(effect.overlay.enabled && effect.overlay.intensity > 2);
		Assert.Equal("effect_failed", effect.overlay.texture.name);

		// At 0.5 seconds WarpOn has turned on vignetting; at 1.5 seconds it reaches intensity -20
		// and aberration 30; at 4.5 seconds every effect is off and the fade is clear.
		effect.StartCoroutine(effect.WarpOn());
		Game.Run("wait 0.5");
		Assert.True(effect.vignetting.enabled && effect.isScreenEffect);
		Game.Run("wait 1");
		Assert.Equal(-20, effect.vignetting.intensity);
		Assert.Equal(30, effect.vignetting.chromaticAberration);
		Game.Run("wait 3");
		Assert.False(effect.vignetting.enabled || effect.isScreenEffect || effect.overlay.enabled);
		Assert.Equal(0, effect.vignetting.chromaticAberration);
		Assert.Equal(0, Game.Find("iTween Camera Fade").renderer.material.color.a, 3);
	}

	[Fact]
	public void ADoorLeadsOnOnlyWhereTheNeighboursFacingDoorIsOpenInsideTheGrid()
	{
		Game.Play();
		PlayData data = Game.Data;
		// Cells 1 to 36 each hold their own room with all doors open, so only the grid edges can
		// block a move.
		for (int i = 1; i < 37; i++)
		{
			data.roomPos[i] = i;
			for (int side = 2; side <= 5; side++) data.roomsInfo[i, side] = "open";
		}
		data.playerRoomId = 14;
		data.playerPos = 1;
		data.RefleshMyRoom_Door();
		// At position 1 there is no neighbour to the south or east; at 36 there is none to the
		// north or west.
		Assert.Equal(new[] { false, true, true, false }, new[] { data.isNextSouthDoor, data.isNextNorthDoor, data.isNextWestDoor, data.isNextEastDoor });
		data.playerPos = 36;
		data.RefleshMyRoom_Door();
		Assert.Equal(new[] { true, false, false, true }, new[] { data.isNextSouthDoor, data.isNextNorthDoor, data.isNextWestDoor, data.isNextEastDoor });

		data.playerPos = 14;
		// Emptying cell 15 and locking room 8's column 3, which faces room 14 as its northern
		// neighbour, turns both of 14's doors into doors that open but cannot be passed, while
		// south still leads on.
		data.roomPos[15] = 0;
		data.roomsInfo[8, 3] = "lockRed";
		data.RefleshMyRoom_Door();
		Assert.Equal(DoorCtrl.DOORSTATE.OpenDontMove, Door("DoorEast").doorState);
		Assert.Equal(DoorCtrl.DOORSTATE.OpenDontMove, Door("DoorNorth").doorState);
		Assert.Equal(DoorCtrl.DOORSTATE.Open, Door("DoorSouth").doorState);
	}
}
