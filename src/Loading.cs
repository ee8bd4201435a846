using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	AsyncOperation async;		// 비동기방식 로딩
	bool isLoadGame;			// 로딩이 시작되었는지
	public UILabel label;		//로딩 수치
	public UISprite slider;		//로딩 슬라이더

	IEnumerator StartLoad()
	{
		// Only one load ever starts, even if the coroutine runs again.
		if(!isLoadGame)
		{
			isLoadGame = true;
			async = Application.LoadLevelAsync(GameManager.Instance.sceneName);
			
			while (!async.isDone) //로드가 끝날때까지
			{
				//로딩씬 진행 퍼센트 출력
				float p = (async.progress * 100.0f);
				// For example, progress 0.456 shows as 46%.
				int pRounded = Mathf.RoundToInt(p);
				label.text = pRounded.ToString() + "%";
				slider.fillAmount = async.progress;
				
				yield return async;
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		FadeCameraManager.instance.FadeOn();

		StartCoroutine("StartLoad");
		Debug.Log("Loading Scene");
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Progress stops at 0.9 until the scene activates, so 0.9 counts as full.
		if(isLoadGame == true && async.progress >= 0.9f) //로딩률 100%
		{
			slider.fillAmount = 1.0f;
			label.text = "100%";
		}
	}
}
