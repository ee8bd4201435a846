using UnityEngine;

/// <summary>
/// The chapter screen: the ten chapter cubes, the chapter popup and the popups' Yes labels.
/// </summary>
public class Menu_Manager : MonoBehaviour {

	public static Menu_Manager instance;

	public Menu_ChapterButton[] chapterButtons;	// 챕터 1 - 10
	public GameObject popupChapter;				// 챕터 선택 팝업
	public UILabel[] yesLabels;					// 팝업들의 Yes 라벨
	public string playSceneName = "Play";
	public int selectChapter;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		for(int i = 0; i < chapterButtons.Length; i++)
		{
			chapterButtons[i].SetTexture();
			if(GameManager.Instance.IsActiveChapter((i+1).ToString()))
				chapterButtons[i].ActiveChapter();
		}
	}

	// 챕터 큐브 터치: 해금된 챕터는 팝업, 잠긴 챕터는 자물쇠 흔들림
	public void TouchChapter(int chapterNum)
	{
		Menu_ChapterButton button = chapterButtons[chapterNum-1];
		if(button.isActive)
		{
			button.TouchEffect();
			selectChapter = chapterNum;
			popupChapter.SetActive(true);
		}
		else
		{
			button.LockAnimation();
		}
	}

	// 챕터 팝업 Yes: 챕터의 첫 스테이지를 로딩씬을 거쳐 시작
	public void Popup_ChapterYes()
	{
		GameManager.Instance.myChapter = selectChapter;
		GameManager.Instance.Save_PlayChapter(selectChapter);
		GameManager.Instance.myStage = (selectChapter-1)*6+1;
		GameManager.Instance.sceneName = playSceneName;
		Application.LoadLevel("Loading");
	}

	public void RefleshButtonLabel()
	{
		foreach(UILabel label in yesLabels)
			label.text = Text_Localize.instance.Btn_Yes();
	}
}
