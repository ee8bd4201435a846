/*
 * Fades a black overlay by animating its material alpha with iTween.ValueTo. FadeIn goes from
 * opaque to clear and FadeOut from clear to opaque; each step calls DoFade by name, and the end
 * calls CameraClear, which runs the stored callback. Only one callback is kept, so starting a new
 * fade replaces the old one.
 */
using UnityEngine;

public class FadeCamera : MonoBehaviour {

	FadeCameraManager.CallbackDone gCallback;

	// Use this for initialization
	void Start () {
	
	}
	
	public void FadeIn(float time,FadeCameraManager.CallbackDone callback)
	{
		gameObject.renderer.material.color = new Color(0,0,0,1);
		// iTween finds DoFade and CameraClear by method name on this object, passing the current
		// value from 1 to 0.
		iTween.ValueTo(gameObject,iTween.Hash("from",(float)1,"to",(float)0,"time",time, "onupdate","DoFade", "oncomplete","CameraClear"));
		gCallback = callback;
	}

	public void FadeOut(float time,FadeCameraManager.CallbackDone callback)
	{
		gameObject.renderer.material.color = new Color(0,0,0,0);
		iTween.ValueTo(gameObject,iTween.Hash("from",(float)0,"to",(float)1,"time",time, "onupdate","DoFade", "oncomplete","CameraClear"));
		gCallback = callback;
	}

	/// <summary>
	/// Turns fully black at once, with no tween and no callback.
	/// </summary>
	public void MakeBlack()
	{
		gameObject.renderer.material.color = new Color(0,0,0,1);
	}

	void CameraClear()
	{
		// The stored callback is invoked directly, so a non-null callback must be passed to each
		// fade.
		gCallback();
	}

	/// <summary>
	/// Keeps the colour's RGB and sets only alpha to the tweened value.
	/// </summary>
	void DoFade(float newAlpha)
	{
		gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r,
		                                                gameObject.renderer.material.color.g,
		                                                gameObject.renderer.material.color.b,
		                                                newAlpha);
	}



	// Update is called once per frame
	void Update () {
	
	}
}
