using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs an event list in order. An event is [type, value, option]; "dialog" shows dialogue number
/// value and waits until it is complete.
/// </summary>
public class PlayEvent : MonoBehaviour {

	public static bool isDialogComplete;

	public PlayData data;
	public DialogCtrl dialog;
	private bool isStartEvent;

	void Update()
	{
		// 스테이지 로드가 끝나면 시작 이벤트 실행
		if(!isStartEvent && !data.isLoading)
		{
			isStartEvent = true;
			data.SetStartEvent();
			RunEvents();
		}
	}

	public void RunEvents()
	{
		StartCoroutine(PlayEvents(new List<string[]>(data.myEventList)));
	}

	IEnumerator PlayEvents(List<string[]> events)
	{
		foreach(string[] myEvent in events)
		{
			if(myEvent[0] == "dialog")
			{
				isDialogComplete = false;
				dialog.gameObject.SetActive(true);
				dialog.StartCoroutine(dialog.DrawDialog(myEvent[1]));

				while(!isDialogComplete)
					yield return null;
			}
		}
	}
}
