/*
 * At start, begins two endless iTween loops on controlDevice: a 0.1-unit bob up and down every 2
 * seconds, and one full world-Y turn every 15 seconds. TouchControl plays the touch sound and
 * particles.
 */
using UnityEngine;

public class DeviceControlCtrl : MonoBehaviour {

	public GameObject controlDevice;
	public ParticleSystem touchEffect;
	public AudioClip touchSfx;

	// Use this for initialization
	void Start () {
		iTween.MoveBy(controlDevice,iTween.Hash("y",0.1, "time",2,"easetype",iTween.EaseType.easeOutSine,"looptype",iTween.LoopType.pingPong));
		iTween.RotateBy(controlDevice,iTween.Hash("y",1, "time",15,"space",Space.World,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}

	public void TouchControl()
	{
		SoundManager.Instance.Play_effect (touchSfx);
		touchEffect.Play (true);
	}
}
