/*
 * Plays effects through one AudioSource and music through another, with the clips and sources
 * wired by the scene builder. Start applies the sound settings GameManager stores, so both sources
 * must be set before the first frame.
 */
using UnityEngine;

/// <summary>
/// Persistent, on Manager_Game. Plays the effects unless they are off, and the music.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager instance;

	public AudioSource effectSource;
	public AudioSource bgmSource;
	public AudioClip btnWhoosh;
	public AudioClip btnNomal;
	public AudioClip unlockDoor;
	public bool isSfx = true;

	public static SoundManager Instance {
		get {
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	// 저장된 설정을 따른다.
	void Start()
	{
		Set_Sfx(GameManager.Instance.IsSfx());
		Set_Bgm(GameManager.Instance.IsBgm());
	}

	public void Play_effect(AudioClip clip)
	{
		if(isSfx)
			effectSource.PlayOneShot(clip);
	}

	public void Sfx_BtnWhoosh()
	{
		Play_effect(btnWhoosh);
	}
	public void Sfx_BtnNomal()
	{
		Play_effect(btnNomal);
	}
	public void Sfx_UnlockDoor()
	{
		Play_effect(unlockDoor);
	}

	public void Set_Sfx(bool isOn)
	{
		isSfx = isOn;
		effectSource.mute = !isOn;
	}
	public void Set_Bgm(bool isOn)
	{
		bgmSource.mute = !isOn;
		// Play only starts music that is not already playing, so turning music on again does not
		// restart the track.
		if(isOn && !bgmSource.isPlaying)
			bgmSource.Play();
	}
}
