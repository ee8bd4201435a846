/*
 * TouchWarp plays the touch sound through SoundManager and starts the particle effect along with
 * its child systems.
 */
using UnityEngine;

public class DeviceWarpCtrl : MonoBehaviour {

	public ParticleSystem touchEffect;
	public AudioClip touchSfx;

	public void TouchWarp()
	{
		SoundManager.Instance.Play_effect (touchSfx);
		touchEffect.Play (true);
	}


}
