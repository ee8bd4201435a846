/*
 * Adds an Animation component at start, loads the clip at Resources path Animations/panRotate,
 * registers it under that name and plays it; auto-play is off, so only this Play call starts it.
 */
using UnityEngine;

public class AnimationCtrl : MonoBehaviour {

	private Animation aniBody;

	private AnimationClip myAni;

	// Use this for initialization
	void Start () {
		
		aniBody = gameObject.AddComponent<Animation>();
		
		aniBody.playAutomatically = false;		
		
		LoadAniClipFromSqliteInfo();
		
	}

	private void LoadAniClipFromSqliteInfo()
	{
		string motion_name = "panRotate";
		
		myAni = Resources.Load("Animations/" + motion_name) as AnimationClip;
		
		aniBody.AddClip(myAni, motion_name);
		
		aniBody.Play(motion_name);
	}
}
