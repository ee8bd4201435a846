/*
 * Once at start, finds the object named "laptop" and tweens this object over 3 seconds to that
 * object's child "cameraPos"; every frame it keeps this object facing the laptop.
 */
using UnityEngine;

public class DetailView : MonoBehaviour {

	private GameObject obj;

	// Use this for initialization
	void Start () {
		obj = GameObject.Find ("laptop");

		Transform cameraPos = obj.transform.FindChild ("cameraPos");
		Debug.Log (cameraPos.localPosition);


		iTween.MoveTo(gameObject,cameraPos.position,3);
		iTween.RotateUpdate(gameObject,cameraPos.position,3);
	}

	void Update ()
	{
		this.transform.LookAt (this.obj.transform.position);
	}
}
