/*
 * Drives camera transitions and screen effects with iTween tweens and coroutines. MoveRoom stores
 * the position in myPos, fades out and back in, and moves the camera along the direction read from
 * touchCtrl; MoveNext then brings it back to myPos. Clear, Failed and WarpOn are coroutines the
 * caller must start with StartCoroutine. isScreenEffect is shared by WarpOn, WarpOff and the warp
 * coroutines, and clearing it ends the WarpOn loop.
 */
using UnityEngine;
using System.Collections;

public class CameraEffect : MonoBehaviour {

	private static CameraEffect _instance;
	/// <summary>
	/// Looked up lazily with FindObjectOfType and cached; if none is in the scene it logs an error
	/// and returns null.
	/// </summary>
	public static CameraEffect Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(CameraEffect)) as CameraEffect;
				if (_instance == null) 
				{
					Debug.LogError ("Not Found Manager!!");
				}
			}
			return _instance;
		}
	}

	public TouchCtrl touchCtrl;
	public ScreenOverlay overlay;
	public Vignetting vignetting;
	public Texture2D effect_clear;
	public Texture2D effect_failed;
	public Texture2D effectBlack;
	public bool isScreenEffect = false;

	/// <summary>
	/// Set only by MoveRoom; MoveNext returns to it and Clear reads its y, so before any MoveRoom,
	/// Clear aims at y = -0.5.
	/// </summary>
	private Vector3 myPos = Vector3.zero;

	// Use this for initialization
	void Start () {
		// The CameraFadeTo calls below act on the fade overlay created here, so this must run
		// before any fade.
		iTween.CameraFadeAdd ();
	}
	
	public void MoveRoom()
	{
		myPos = transform.position;
		
		// Fade and move both last 1.5 s and start together; the fade-out's oncomplete calls FadeIn
		// by name on this object.
		FadeOut();
		
		MoveThis();
	}
	
	public void FadeOut()
	{
		iTween.CameraFadeTo(
			iTween.Hash ("amount", 1, 
						 "time", 1.5f, 
						 "easetype", iTween.EaseType.easeInCirc, 
						 "oncomplete", "FadeIn", 
						 "oncompletetarget", gameObject
						)
		);
	}
	
	public void FadeIn()
	{
		iTween.CameraFadeTo(
			iTween.Hash (
				"amount", 0, 
				"time", 1.5f,
				"easetype", iTween.EaseType.easeOutCirc
			)
		);
	}
	
	/// <summary>
	/// Each branch moves 3 units along one axis and 0.5 down; if myDirection matches none of the
	/// four, nothing moves and MoveNext is not called.
	/// </summary>
	private void MoveThis()
	{
		if(touchCtrl.myDirection == TouchCtrl.Direction.Left)
		{
			iTween.MoveTo(gameObject, iTween.Hash("z", myPos.z + 3, "y", myPos.y-0.5, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Right)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", myPos.x + 3, "y", myPos.y-0.5, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Front)
		{
			iTween.MoveTo(gameObject, iTween.Hash("z", myPos.z - 3, "y", myPos.y-0.5, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Back)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", myPos.x - 3, "y", myPos.y-0.5, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
		}
		
	}
	
	/// <summary>
	/// Called by iTween when MoveThis ends. Snapping to myPos and then using MoveFrom slides the
	/// camera into place from one unit on the far side, e.g. Left: from z-1 to z, y unchanged.
	/// </summary>
	private void MoveNext()
	{
		
		gameObject.transform.position = myPos;
		
		if(touchCtrl.myDirection == TouchCtrl.Direction.Left)
		{
			iTween.MoveFrom(gameObject, iTween.Hash("z", myPos.z - 1, "y", myPos.y, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Right)
		{
			iTween.MoveFrom(gameObject, iTween.Hash("x", myPos.x - 1, "y", myPos.y, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Front)
		{
			iTween.MoveFrom(gameObject, iTween.Hash("z", myPos.z + 1, "y", myPos.y, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Back)
		{
			iTween.MoveFrom(gameObject, iTween.Hash("x", myPos.x + 1, "y", myPos.y, "time", 1.5f, "easetype", iTween.EaseType.easeOutCirc));
		}
	}

	public void Shake()
	{
		iTween.ShakePosition(gameObject, iTween.Hash("x",0.1f, "y", 0.1f, "z",0.1f, "time", 0.5f));		
		
	}
	
	public void Shake(float time)
	{
		iTween.ShakePosition(gameObject, iTween.Hash("x",0.1f, "y", 0.1f, "z",0.1f, "time", time));		
		
	}
	
	/// <summary>
	/// Disabling only turns the component off and keeps its texture, intensity and blend mode.
	/// </summary>
	public void Overlay(bool enable, float intensity)
	{
		if(enable)
		{
			overlay.enabled = true;
			overlay.texture = effectBlack;
			overlay.intensity = intensity;
			overlay.blendMode = ScreenOverlay.OverlayBlendMode.Overlay;
		}
		else
		{
			overlay.enabled = false;
		}
	}

	/// <summary>
	/// Eases the camera 2 units on over 2 s while the overlay flashes: intensity climbs by 0.03
	/// every 0.05 s to just above 0.8 (about 27 steps, 1.35 s), drops by 0.05 to below 0.1, then
	/// rises again in Overlay mode and stays near 0.8.
	/// </summary>
	public IEnumerator Clear()
	{

		if(touchCtrl.myDirection == TouchCtrl.Direction.Left)
		{
			iTween.MoveTo(gameObject, iTween.Hash("z", transform.position.z + 2, "y", myPos.y-0.5, "time", 2, "easetype", iTween.EaseType.easeOutCirc));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Right)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + 2, "y", myPos.y-0.5, "time", 2, "easetype", iTween.EaseType.easeOutCirc));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Front)
		{
			iTween.MoveTo(gameObject, iTween.Hash("z", transform.position.z - 2, "y", myPos.y-0.5, "time", 2, "easetype", iTween.EaseType.easeOutCirc));
		}
		else if(touchCtrl.myDirection == TouchCtrl.Direction.Back)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x - 2, "y", myPos.y-0.5, "time", 2, "easetype", iTween.EaseType.easeOutCirc));
		}

		overlay.enabled = true;
		overlay.texture = effect_clear;
		overlay.blendMode = ScreenOverlay.OverlayBlendMode.Additive;

		overlay.intensity = 0;

		while(overlay.intensity <= 0.8f)
		{
			overlay.intensity += 0.03f;
			
			yield return new WaitForSeconds(0.05f);
		}

		while(overlay.intensity >= 0.1f)
		{
			overlay.intensity -= 0.05f;
			yield return new WaitForSeconds(0.05f);
		}

		overlay.intensity = 0.0f;
		overlay.blendMode = ScreenOverlay.OverlayBlendMode.Overlay;

		while(overlay.intensity <= 0.8f)
		{
			overlay.intensity += 0.05f;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Climbs by 0.1 every 0.05 s until past 2, about 21 steps or one second, and leaves the
	/// overlay on.
	/// </summary>
	public IEnumerator Failed()
	{
		Debug.Log ("Do Failed Effect");
		overlay.enabled = true;
		overlay.texture = effect_failed;
		overlay.intensity = 0f;
		overlay.blendMode = ScreenOverlay.OverlayBlendMode.Overlay;

		while(overlay.intensity <= 2f)
		{
			overlay.intensity += 0.1f;

			yield return new WaitForSeconds(0.05f);
		}


	}

	/// <summary>
	/// Every 0.1 s, while isScreenEffect is true, reissues a one-second fade to black whose
	/// oncomplete calls WarpOff.
	/// </summary>
	public IEnumerator WarpOn()
	{
		isScreenEffect = true;
		vignetting.enabled = true;
		vignetting.intensity = 0f;
		vignetting.chromaticAberration = 0f;

		StartCoroutine (WarpEffect1_On ());
		StartCoroutine (WarpEffect2_On ());

		while(isScreenEffect)
		{
			iTween.CameraFadeTo(
				iTween.Hash (
							"amount", 1.0f, 
							"time", 1.0f,
							"easetype", iTween.EaseType.easeInCirc,
							"oncomplete", "WarpOff", 
							"oncompletetarget", gameObject
						    )
				);

			yield return new WaitForSeconds(0.1f);
		}
		
	}

	/// <summary>
	/// Clearing the flag first stops WarpOn from issuing new fades; the 0.2 s fade delay matches
	/// the wait at the start of both Off coroutines.
	/// </summary>
	private void WarpOff()
	{
		isScreenEffect = false;
		
		iTween.CameraFadeTo(
			iTween.Hash (
						"amount", 0, 
						"time", 1.5f,
						"delay", 0.2f,
						"easetype", iTween.EaseType.easeOutCirc
						)
			);
		overlay.enabled = false;
		
		StartCoroutine (WarpEffect1_Off ());
		StartCoroutine (WarpEffect2_Off ());
	}

	/// <summary>
	/// From 0, twenty steps of -1 every 0.03 s reach -20 in about 0.6 s, then the flag is cleared.
	/// </summary>
	private IEnumerator WarpEffect1_On()
	{
		while(vignetting.intensity > -20f)
		{
			vignetting.intensity -= 1f;
			
			yield return new WaitForSeconds(0.03f);
		}

		isScreenEffect = false;
	}

	private IEnumerator WarpEffect2_On()
	{
		while(vignetting.chromaticAberration < 30f)
		{
			vignetting.chromaticAberration += 1f;
			
			yield return new WaitForSeconds(0.03f);
		}
	}

	private IEnumerator WarpEffect1_Off()
	{
		yield return new WaitForSeconds(0.2f);

		while(vignetting.intensity < -0.1f)
		{
			vignetting.intensity += 1f;
			
			yield return new WaitForSeconds(0.05f);
		}

		isScreenEffect = false;
		vignetting.enabled = false;
	}

	private IEnumerator WarpEffect2_Off()
	{
		yield return new WaitForSeconds(0.2f);

		// From 30, thirty steps of 1 every 0.02 s reach 0 and end the loop.
		while(vignetting.chromaticAberration >= 0.1f)
		{
			vignetting.chromaticAberration -= 1f;
			
			yield return new WaitForSeconds(0.02f);
		}
	}

}
