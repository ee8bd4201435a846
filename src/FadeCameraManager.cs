using UnityEngine;

/// <summary>
/// Persistent, on Manager_Game. Holds the FadeCamera that covers the screen between scenes.
/// </summary>
public class FadeCameraManager : MonoBehaviour {

	public static FadeCameraManager instance;

	public delegate void CallbackDone();

	public FadeCamera fadeCamera;
	public float fadeTime = 1.0f;

	void Awake()
	{
		instance = this;
	}

	// 화면을 완전히 검게 덮는다.
	public void FadeOn()
	{
		fadeCamera.gameObject.SetActive(true);
		fadeCamera.MakeBlack();
	}

	// 검은 화면에서 밝아지고, 끝나면 숨긴다.
	public void DoFadeIn()
	{
		fadeCamera.gameObject.SetActive(true);
		fadeCamera.FadeIn(fadeTime, FadeInDone);
	}

	void FadeInDone()
	{
		fadeCamera.gameObject.SetActive(false);
	}
}
