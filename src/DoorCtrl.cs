/*
 * Drives one door tile from doorState. DefalutDoor resets the tile to empty, hidden and
 * untouchable; the caller then sets doorState and calls SetMyDoor, which only turns parts on for
 * that state. ProccessDoorTouch compares the selected inventory item with the key for the lock
 * colour: a match unlocks through PlayManager, anything else shakes the camera. HideForCameraView
 * and AppearForCameraView hide the door for a moment and then restore its look from the stored
 * state.
 */
using UnityEngine;

public class DoorCtrl : MonoBehaviour {
	//문의 상태 = 비어있음, 해제됨,막힘
	public enum DOORSTATE
	{
		/// <summary>
		/// Empty has no door; Open can be passed; OpenDontMove uses the closed texture with no pass
		/// effect; each Lock colour needs its matching key item.
		/// </summary>
		Empty,
		Open,
		OpenDontMove,
		LockRed,
		LockBlue,
		LockYellow,
		LockGreen,
		LockPurple
	};

	//도어 배경, 잠금배경,잠금표시
	public GameObject doorBg;
	public GameObject doorLockBg;
	public GameObject doorLockSimbol;

	public GameObject doorClear;

	//통과,해제 이펙트
	public GameObject effectPass;
	public GameObject effectUnlock;
	public ParticleSystem effectMove;
	/// <summary>
	/// Only for Open doors: also shows doorClear spinning.
	/// </summary>
	public bool isClearDoor;
	/// <summary>
	/// Cleared by DefalutDoor; not read anywhere in this class.
	/// </summary>
	public bool isHide;

	//색깔정보
	private Color32 redColor = new Color32(255,20,40,255);
	private Color32 blueColor = new Color32(100,160,255,255);
	private Color32 yellowColor = new Color32(255,160,20,255);
	private Color32 greenColor = new Color32(0,180,70,255);
	private Color32 purpleColor = new Color32(180,40,255,255);
	

	/// <summary>
	/// Set from code, so it is hidden in the Inspector.
	/// </summary>
	[HideInInspector]
	public DOORSTATE doorState;

	public void DefalutDoor()
	{
		// With the collider off, touches and raycasts cannot reach an empty tile.
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
		doorState = DOORSTATE.Empty;	//빈공간으로한다 
		doorBg.SetActive(false);
		doorLockBg.SetActive(false);
		doorLockSimbol.SetActive(false);
		doorClear.SetActive(false);
		effectPass.SetActive(false);
		// Layer 0 is Unity's Default layer.
		this.gameObject.layer = 0;
		isHide = false;
	}
	/// <summary>
	/// Turns parts on for the current state but never turns them off, so call DefalutDoor first
	/// when the state changes.
	/// </summary>
	public void SetMyDoor()
	{
		//1. 빈공간일 경우 defalut
		if(doorState == DOORSTATE.Empty)
			{
			return;
		}

		//2 . 열린문
		doorBg.SetActive(true);
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		if(doorState == DOORSTATE.Open)
		{
			// Open door: open texture, pass effect, and doorClear turning once every 20 seconds in
			// a loop when isClearDoor is set.
			doorBg.renderer.material.mainTexture = (Texture)Resources.Load("Objects/Door/Textures/doorBg1_open");
			effectPass.SetActive(true);
			if(isClearDoor)
			{
				doorClear.SetActive(true);
				iTween.RotateBy(doorClear,iTween.Hash("z",1, "time",20,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
			}
			return;
		}
		else if(doorState == DOORSTATE.OpenDontMove)
		{
			doorBg.renderer.material.mainTexture = (Texture)Resources.Load("Objects/Door/Textures/doorBg1_close");
			effectPass.SetActive(false);
			return;
		}
		
		//3. 잠긴문

		doorBg.renderer.material.mainTexture = (Texture)Resources.Load("Objects/Door/Textures/doorBg1_close");

		doorLockBg.SetActive(true);
		// Resets the lock parts to opaque white; SetDoorLockColor then tints them.
		doorLockBg.GetComponent<Renderer>().material.color = new Color(1,1,1,1.0f);
		doorLockSimbol.SetActive(true);
		doorLockSimbol.GetComponent<Renderer>().material.color = new Color(1,1,1,1.0f);

		//Anim
		iTween.RotateBy(doorLockBg,iTween.Hash("z",1, "time",20,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));

		// Only lock states reach this point, because Empty, Open and OpenDontMove have all
		// returned above.
		SetDoorLockColor();
	
	}

	void SetDoorLockColor()
	{
		switch(doorState)
		{
		case DOORSTATE.LockRed:
			doorLockBg.GetComponent<Renderer>().material.color = redColor;
			doorLockSimbol.GetComponent<Renderer>().material.color = redColor;
			break;
		case DOORSTATE.LockBlue:
			doorLockBg.GetComponent<Renderer>().material.color = blueColor;
			doorLockSimbol.GetComponent<Renderer>().material.color = blueColor;
			break;
		case DOORSTATE.LockYellow:
			doorLockBg.GetComponent<Renderer>().material.color = yellowColor;
			doorLockSimbol.GetComponent<Renderer>().material.color = yellowColor;
			break;
		case DOORSTATE.LockGreen:
			doorLockBg.GetComponent<Renderer>().material.color = greenColor;
			doorLockSimbol.GetComponent<Renderer>().material.color = greenColor;
			break;
		case DOORSTATE.LockPurple:
			doorLockBg.GetComponent<Renderer>().material.color = purpleColor;
			doorLockSimbol.GetComponent<Renderer>().material.color = purpleColor;
			break;
		}
	}

	/// <summary>
	/// One-second clear animation: doorClear grows to scale 3, makes one turn, and fades to alpha 0
	/// together.
	/// </summary>
	public void ClearDoor()
	{
		Debug.Log("Clear Animation");
		iTween.ScaleTo(doorClear,iTween.Hash("x",3, "y",3,"time",1,"easetype",iTween.EaseType.easeInCirc));
		iTween.RotateBy(doorClear,iTween.Hash("z",1, "time",1,"easetype",iTween.EaseType.linear));
		iTween.FadeTo(doorClear,iTween.Hash("alpha",0, "time",1,"easetype",iTween.EaseType.linear));
	}

	#region InteractionMethod
	/// <summary>
	/// Turns off the item detail button, plays the unlock sound and particles, then reports the
	/// door's tag to PlayManager and uses up the selected item.
	/// </summary>
	void UnLockDoor() //문열기
	{
		UI_Manager.instance.ItemDetailButton_Disable();
		SoundManager.Instance.Sfx_UnlockDoor();
		effectUnlock.GetComponent<ParticleSystem>().Play(true);

		PlayManager.Instance.DoorOpened(this.gameObject.tag);
		PlayManager.Instance.UseItem();
	}
	void HideLockEffect()
	{
		Debug.Log("HideLockEffect");
	}
	/// <summary>
	/// Empty, Open and OpenDontMove match no case, so touching them does nothing here.
	/// </summary>
	public void ProccessDoorTouch() //문터치할 때 열쇠종류가 맞나확인
	{
		switch(doorState)
		{
		case DOORSTATE.LockRed:
			if( PlayManager.Instance.inven_selectItemName == "doorKey_red")
			{
				UnLockDoor ();
			}
			else
			{
				// A wrong key shakes the main camera, which needs a CameraEffect component.
				Camera.main.GetComponent<CameraEffect>().Shake();
			}
			break;
		case DOORSTATE.LockBlue:
			if( PlayManager.Instance.inven_selectItemName == "doorKey_blue")
			{
				UnLockDoor ();
			}
			else
			{
				Camera.main.GetComponent<CameraEffect>().Shake();
			}
			break;
		case DOORSTATE.LockYellow:
			if( PlayManager.Instance.inven_selectItemName == "doorKey_yellow")
			{
				UnLockDoor ();
			}
			else
			{
				Camera.main.GetComponent<CameraEffect>().Shake();
			}
			break;
		case DOORSTATE.LockGreen:
			if( PlayManager.Instance.inven_selectItemName == "doorKey_green")
			{
				UnLockDoor ();
			}
			else
			{
				Camera.main.GetComponent<CameraEffect>().Shake();
			}
			break;
		case DOORSTATE.LockPurple:
			if( PlayManager.Instance.inven_selectItemName == "doorKey_purple")
			{
				UnLockDoor();
			}
			else
			{
				Camera.main.GetComponent<CameraEffect>().Shake();
			}
			break;
		}
	}

	public void MoveEffect ()
	{
		effectMove.Play(true);
	}
	#endregion

	#region CameraView Door Contorling

	//방을 선택하면 도어는 잠시 숨겨진다.다시 돌아왔을때도 상태에 맞게표시된다.
	//도어가 보일때, 해제된 상태이면 회전하는 이펙트도 표시.
	/*isHide-방에 터치했을 때 잠시 숨겨질 도어들 */

	public void HideForCameraView()
	{
		effectPass.SetActive(false);
		doorBg.SetActive(false);
		doorLockBg.SetActive(false);
		doorLockSimbol.SetActive(false);
		doorClear.SetActive(false);
	}
	/// <summary>
	/// Open restores the pass effect and the clear ring; any state other than Open and OpenDontMove
	/// gets the lock background and symbol back with the tint set earlier.
	/// </summary>
	public void AppearForCameraView()
	{
		doorBg.SetActive(true);
		if(doorState == DOORSTATE.Open)
		{
			effectPass.SetActive(true);
			if(isClearDoor)
				doorClear.SetActive(true);
		}
		else if ((doorState != DOORSTATE.Open) && (doorState != DOORSTATE.OpenDontMove))
		{
			doorLockBg.SetActive(true);
			doorLockSimbol.SetActive(true);
		}
	}
	#endregion
}
