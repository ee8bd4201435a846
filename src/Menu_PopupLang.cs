/*
 * Shows which language is selected in a popup and switches it when a language button calls in. On
 * enable and after each button, Reflesh reads the saved language from GameManager, colors the
 * label whose GameObject name matches it cyan and every other label gray, then has Menu_Manager
 * refresh its button labels.
 */
using UnityEngine;

public class Menu_PopupLang : MonoBehaviour {

	public UILabel[] langs;
	
	Color activeColor = Color.cyan;
	Color inactiveColor = Color.gray;
	
	void OnEnable()
	{
		Reflesh();
	}
	
	// 선택한 언어 표시
	void Reflesh()
	{
		string _curLang = GameManager.Instance.LoadLanguage();
		
		Debug.Log(_curLang);
		
		for(int i=0; i<langs.Length; i++)
		{
			// Matching uses the exact GameObject name, so a label must be named like the stored
			// string, such as "Korean". If no name matches, every label turns gray.
			if(langs[i].gameObject.name == _curLang)
			{
				langs[i].color = activeColor;
			}
			else
			{
				langs[i].color = inactiveColor;
			}
		}
		
		Menu_Manager.instance.RefleshButtonLabel();
	}
	
	public void English()
	{
		SoundManager.Instance.Sfx_BtnNomal();
	
		// Set_Language runs before Reflesh because Reflesh reads the language back through
		// LoadLanguage.
		GameManager.Instance.Set_Language("English");
		Reflesh();
	}
	public void Korean()
	{
		SoundManager.Instance.Sfx_BtnNomal();
	
		GameManager.Instance.Set_Language("Korean");
		Reflesh();
	}
	public void Japanese()
	{
		SoundManager.Instance.Sfx_BtnNomal();
	
		GameManager.Instance.Set_Language("Japanese");
		Reflesh();
	}
	public void German()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("German");
		Reflesh();
	}
	public void Chinese()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("Chinese");
		Reflesh();
	}
	public void French()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("French");
		Reflesh();
	}
	public void Spanish()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("Spanish");
		Reflesh();
	}
	public void Portuguese()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("Portuguese");
		Reflesh();
	}
	public void Indonesian()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("Indonesian");
		Reflesh();
	}
	public void Arabic()
	{		
		SoundManager.Instance.Sfx_BtnNomal();
		
		GameManager.Instance.Set_Language("Arabic");
		Reflesh();
	}
}
