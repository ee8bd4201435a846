using UnityEngine;

/// <summary>
/// A stage object's data, filled by PlayData from ObjectList and StateList.
/// </summary>
public class SetObject : MonoBehaviour {

	public string id;
	public string type;				// OBJECT, ITEM
	public string state_num;
	public string state_option;
	public string useItemName;
	public bool isActive;
	public bool isTouch;
	public bool isCameraHide;
	public GameObject obj;

	void Awake()
	{
		if(obj == null)
			obj = gameObject;
	}
}
