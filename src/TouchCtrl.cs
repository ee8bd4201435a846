/*
 * Sorts a touched object by what it carries, checking in order. An open door moves the player
 * through it; a closed door handles the touch itself. A warp or control device gets its own touch
 * call. A SetObject item goes to the inventory, and any other SetObject marked touchable loads its
 * event list and runs it. An object with none of these is ignored.
 */
using UnityEngine;

/// <summary>
/// On the main camera: a tap on a 3D object lands in TouchObject.
/// </summary>
public class TouchCtrl : MonoBehaviour {

	public enum Direction
	{
		Left,
		Right,
		Front,
		Back
	}
	public Direction myDirection;

	public PlayData data;
	public PlayEvent playEvent;

	public void TouchObject(GameObject touched)
	{
		DoorCtrl door = touched.GetComponent<DoorCtrl>();
		if(door)
		{
			if(door.doorState == DoorCtrl.DOORSTATE.Open)
			{
				myDirection = DoorDirection(touched.tag);
				PlayManager.Instance.MoveRoom(door);
			}
			else
			{
				door.ProccessDoorTouch();
			}
			return;
		}

		if(touched.GetComponent<DeviceWarpCtrl>())
		{
			touched.GetComponent<DeviceWarpCtrl>().TouchWarp();
			return;
		}
		if(touched.GetComponent<DeviceControlCtrl>())
		{
			touched.GetComponent<DeviceControlCtrl>().TouchControl();
			return;
		}

		SetObject setObject = touched.GetComponent<SetObject>();
		if(!setObject)
			return;

		if(setObject.type == "ITEM")
		{
			PlayManager.Instance.GetItem(setObject);
		}
		else if(setObject.isTouch)
		{
			data.SetMyEventList(setObject);
			playEvent.RunEvents();
		}
	}

	// 문 방향별 카메라 이동 방향
	Direction DoorDirection(string doorTag)
	{
		// North gives Left, South gives Front, East gives Right, and any other tag, West included,
		// gives Back.
		switch(doorTag)
		{
		case "DoorNorth":
			return Direction.Left;
		case "DoorSouth":
			return Direction.Front;
		case "DoorEast":
			return Direction.Right;
		default:
			return Direction.Back;
		}
	}
}
