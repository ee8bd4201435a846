/*
 * Shows the dialog rows of one scene in NGUI labels. DrawDialog selects the rows of
 * data.dialogInfo whose column 1 matches the scene, then for each row sets the name, the portrait
 * and an optional camera shake. SetDialogPage then splits the row's text into pages that fit 64
 * units of label height, and TypeWriteEffect types each page before InputNextPage waits for a
 * click. A click during typing stops that page and skips the wait. After the last row, the labels
 * are cleared, PlayEvent.isDialogComplete is set and the object is turned off. The StringBuilder
 * sb is shared by paging and typing, which never run at the same time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public class DialogCtrl : MonoBehaviour {

	/* DialogCtrl
	 * 데이터로드, 출력처리 클래스 
	 * - 출력시 페이지 처리 방식
	 * - 다음페이지 터치 처리.
	 * 
	 */
	public PlayData data; 
	
	public CameraEffect effect;

	public UILabel dialogLabel;
	public UILabel tempLabel;
	public UILabel nameLabel;
	public UISprite mySprite;
	public TweenAlpha ta_enter;
	public TweenPosition tp_enter;

	/// <summary>
	/// Shared buffer; each user resets it with Length = 0 before use.
	/// </summary>
	private StringBuilder sb = new StringBuilder();
 	private List<string> drawTextList = new List<string>();

	private bool isSkipDialog = false;

 
	/// <summary>
	/// An empty or null atlas name hides the portrait; otherwise the atlas is loaded from
	/// Resources/Atlas and the sprite is resized to its pixel size.
	/// </summary>
	void SetCharacterImage(string atlasName,string spriteName)
	{
		if(atlasName == null || atlasName == string.Empty)
		{
			mySprite.gameObject.SetActive(false);
			return;
		}

		mySprite.atlas = Resources.Load("Atlas/" + atlasName, typeof(UIAtlas)) as UIAtlas;
		mySprite.spriteName = spriteName;
		
		if(!mySprite.gameObject.activeInHierarchy)
		{
			mySprite.gameObject.SetActive(true);
		}

		mySprite.MakePixelPerfect();
	}
		
	public IEnumerator DrawDialog(string sceneNum)
	{
		List<string[]> _myDialog = new List<string[]>();

		// Row columns used: 1 scene, 3 speaker name, 4 atlas, 5 sprite, 7 effect, 8 text.
		foreach(string[] str in data.dialogInfo)
		{
			if (str[1] == sceneNum)
			{
				_myDialog.Add(str);
			}
		}
		
		for(int i = 0; i< _myDialog.Count ; i++) {

			/* 다이얼로그 출력 */
			
			isSkipDialog = false;
			
			nameLabel.text = _myDialog[i][3];

			SetCharacterImage(_myDialog[i][4],_myDialog[i][5]);
			
			if (_myDialog[i][7] == "shake")
			{
				effect.Shake();
			}
			
			SetDialogPage(_myDialog[i][8]);

			for(int j = 0; j< drawTextList.Count; j++)
			{
					// Hides the continue indicator before each page; TypeWriteEffect shows it
					// again only when the page was typed in full.
					HideEnter();
					yield return StartCoroutine(TypeWriteEffect(drawTextList[j]));

					if(!isSkipDialog)
					{
						yield return StartCoroutine(InputNextPage());
					}

					// Reset per page, so a skip applies only to the page it happened on.
					isSkipDialog = false;
			}

			// After the last row is shown, the dialog shuts itself down; turning off the object
			// also stops coroutines running on it.
			if(_myDialog.Count == (i+1))
			{
				nameLabel.text = string.Empty;
				dialogLabel.text = string.Empty;
				PlayEvent.isDialogComplete = true;
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Measures the text in the hidden tempLabel. If it fits in 64 units, the whole remainder
	/// becomes the last page. If not, it adds one character at a time until the label overflows,
	/// then cuts the page at the last '.' found going back. The rest starts two characters after
	/// that period; with "Hi there. How are yo" the page is "Hi there." and the text continues at
	/// "How".
	/// </summary>
	void SetDialogPage(string text)
	{
		drawTextList.Clear ();
		tempLabel.text = text;

		while(true)
		{
			if(tempLabel.localSize.y <= 64)
			{
				drawTextList.Add(text);
				break;
			}
			else if(tempLabel.localSize.y > 64)
			{
				tempLabel.text = null;
				sb.Length = 0;
				
				char[] convert = text.ToCharArray();
				
				foreach(char c in convert)
				{
					sb.Append(c);
					
					tempLabel.text = sb.ToString();
					
					if(tempLabel.localSize.y > 64)
					{
						for(int j = sb.Length-1 ; j > 0 ; j--)
						{
							if(sb.ToString(j,1) == ".")
							{
								drawTextList.Add(sb.ToString(0,j+1));
								text = text.Substring(j+2);
								break;
							}
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds one character every 0.01 seconds; a click in that time sets isSkipDialog and leaves the
	/// partly typed page on screen.
	/// </summary>
	IEnumerator TypeWriteEffect(string textLine)
	{
		sb.Length = 0;
		dialogLabel.text = null;

		char[] convert = textLine.ToCharArray();
		
		foreach(char c in convert)
		{
			sb.Append(c);
			
			dialogLabel.text = sb.ToString();

			if(Input.GetMouseButtonDown(0))
			{
				SoundManager.Instance.Sfx_BtnNomal();
				isSkipDialog = true;
				break;
			}

			yield return new WaitForSeconds(0.01f);
		}

		if(isSkipDialog == false)
			ApearEnter();

		yield return null;
	}
	
	/// <summary>
	/// Polls every frame for a new left click, then plays the button sound and waits briefly before
	/// returning.
	/// </summary>
	IEnumerator InputNextPage()
	{
		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				SoundManager.Instance.Sfx_BtnNomal();
				yield return new WaitForSeconds(0.01f);
				break;
			}
			yield return null;
		}
	}

	void ApearEnter()
	{
		ta_enter.gameObject.SetActive(true);
		ta_enter.ResetToBeginning();
		ta_enter.Play(true);
	}

	void HideEnter()
	{
		ta_enter.gameObject.SetActive(false);
	}
}
