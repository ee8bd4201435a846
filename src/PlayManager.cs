using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The play scene's rules: the inventory, opened doors, moving between rooms and clearing the stage.
/// </summary>
public class PlayManager : MonoBehaviour {

	private static PlayManager instance;

	public PlayData data;
	public List<string> inventory = new List<string>();
	public string inven_selectItemName = string.Empty;
	public int moveCount;

	public static PlayManager Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	// 아이템 획득: 인벤토리에 넣고 선택한다.
	public void GetItem(SetObject item)
	{
		inventory.Add(item.gameObject.name);
		inven_selectItemName = item.gameObject.name;
		item.isActive = false;
		item.obj.SetActive(false);
	}

	public void DoorOpened(string doorTag)
	{
		data.RefleshMyRoom_DoorOpened(doorTag);
	}

	// 선택한 아이템 사용: 인벤토리에서 빠지고 선택 해제
	public void UseItem()
	{
		inventory.Remove(inven_selectItemName);
		inven_selectItemName = string.Empty;
	}

	/// <summary>
	/// Moves through an open door to the neighbour on the 6x6 grid (N -6, S +6, E +1, W -1). A door
	/// into the clear room clears the stage instead.
	/// </summary>
	public void MoveRoom(DoorCtrl door)
	{
		if(door.isClearDoor)
		{
			door.ClearDoor();
			CameraEffect.Instance.StartCoroutine(CameraEffect.Instance.Clear());
			GameManager.Instance.OpenStage(Trophy());
			return;
		}

		data.playerOldRoomId = data.playerRoomId;
		switch(door.gameObject.tag)
		{
		case "DoorNorth":
			data.playerPos -= 6;
			break;
		case "DoorSouth":
			data.playerPos += 6;
			break;
		case "DoorEast":
			data.playerPos += 1;
			break;
		case "DoorWest":
			data.playerPos -= 1;
			break;
		}
		data.playerRoomId = data.roomPos[data.playerPos];

		door.MoveEffect();
		CameraEffect.Instance.MoveRoom();
		data.RefleshMyRoom_All();
		moveCount++;
	}

	// 이동 횟수를 넘지 않는 첫 트로피: 1 플래티넘, 2 골드, 3 실버, 4 브론즈
	int Trophy()
	{
		for(int i = 0; i < data.trophyInfo.Length; i++)
		{
			if(moveCount <= data.trophyInfo[i])
				return i+1;
		}
		return 4;
	}
}
