using UnityEngine;

/// <summary>
/// The play scene's buttons.
/// </summary>
public class UI_Manager : MonoBehaviour {

	public static UI_Manager instance;

	public GameObject itemDetailButton;	// 선택한 아이템 상세보기 버튼

	void Awake()
	{
		instance = this;
	}

	public void ItemDetailButton_Disable()
	{
		itemDetailButton.SetActive(false);
	}
}
