using UnityEngine;

/// <summary>
/// Shows and hides the current room's objects around camera moves.
/// </summary>
public class ObjectSetCollider : MonoBehaviour {

	private static ObjectSetCollider instance;

	public PlayData data;

	public static ObjectSetCollider Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	// 현재 방에서 카메라 때문에 숨겼던 오브젝트 중 아직 활성인 것을 다시 보인다.
	public void AppearCameraHideObjectsForMove()
	{
		foreach(GameObject go in data.allObjects)
		{
			if(!go)
				continue;

			SetObject setObject = go.GetComponent<SetObject>();
			if(go.transform.parent == data.roomObjects[data.playerRoomId].transform && setObject.isCameraHide && setObject.isActive)
				setObject.obj.SetActive(true);
		}
	}
}
