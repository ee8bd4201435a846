using UnityEngine;

public class Menu_PopupCtrl : MonoBehaviour {

	public UILabel popupText;		//챕터 선택 시 명칭 출력 라벨
	public UILabel lbl_yes;			//Yes 버튼 라벨 
	public UILabel pupupTextExit;	//종료 멘트 라벨

	/// <summary>
	/// Every label is optional, so one script serves both chapter and exit popups; texts are
	/// rebuilt each time the popup opens.
	/// </summary>
	void OnEnable()
	{
		SoundManager.Instance.Sfx_BtnWhoosh ();		//창 버튼음

		if(popupText != null)
		{						
			popupText.text = Text_Localize.instance.Popup_UnlockChapter(Menu_Manager.instance.selectChapter.ToString());
			//챕터 선택 시 해당 명칭 출력
		}
		if(pupupTextExit != null)
		{
			pupupTextExit.text = Text_Localize.instance.ExitString();
			//Exit 창 활성 시 해당 명칭 출력
		}
		if(lbl_yes != null)
		{
			lbl_yes.text = Text_Localize.instance.Btn_Yes();
			//Yes 명칭 출력
		}
	}
}
