using UnityEngine;

public class Menu_ChapterButton : MonoBehaviour 
{
	public GameObject chapterActive;	// 해금되었을 때 오브젝트
	public GameObject chapterLock;		// 미해금 상태일 때 오브젝트
	public GameObject cube;				// 챕터 큐브
	public GameObject lockObj;			// 미해금용 오브젝트
	public ParticleSystem effect_select;// 선택한 챕터에 깜박이는 효과 입자

	public bool isActive;				// 챕터가 해금되었는지 확인
	
	// 큐브 텍스처 설정
	public void SetTexture()
	{
		Renderer rend = cube.GetComponentInChildren<Renderer>();
		// The path uses the parent object's name, e.g. parent "3" loads cube_chapter_3; a missing
		// file leaves the texture null.
		Texture2D tex = Resources.Load("Objects/Etc/Textures/cube_chapter_" + cube.transform.parent.gameObject.name) as Texture2D;

		rend.material.mainTexture = tex;
	}

	// 챕터가 해금되었을 시 문 버튼 출력
	public void ActiveChapter()
	{
		isActive = true;
		chapterActive.SetActive(true);
		chapterLock.SetActive(false);

		cube.transform.localPosition = new Vector3(0f, -0.05f, 0f);

		CubeAni_On();
	}
	
	// 잠긴 챕터 시, lock 를 흔들림
	public void LockAnimation()
	{
		lockObj.GetComponent<Animation>().Play();
	}
	// 챕터 선택 시 터치 효과 부여
	public void TouchEffect()
	{
		iTween.ColorFrom(cube, Color.cyan, 0.5f);
		iTween.ScaleFrom(cube, new Vector3(0.9f, 0.9f, 0.9f), 0.5f);
	}

	// 챕터 큐브 회전 애니 재생
	public void CubeAni_On()
	{
		cube.GetComponent<Animation>().Play();
	}
	// 챕터 큐브 회전 애니 종료
	public void CubeAni_Off()
	{
		cube.GetComponent<Animation>().Stop();
		// Stop leaves the cube where the clip left it, so its position is reset.
		cube.transform.localPosition = Vector3.zero;
	}

}
