using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent, on Manager_Game. Menu texts in the stored language; a language without its own
/// texts (Chinese) gets English, as PlayData does for dialogue.
/// </summary>
public class Text_Localize : MonoBehaviour {

	public static Text_Localize instance;

	// 언어별 { 챕터 팝업 ({0}은 챕터 번호), 종료 문구, Yes }
	private Dictionary<string, string[]> texts = new Dictionary<string, string[]>()
	{
		{ "Korean", new string[]{ "챕터 {0}을(를) 시작할까요?", "게임을 종료할까요?", "예" } },
		{ "Japanese", new string[]{ "チャプター{0}を始めますか？", "ゲームを終了しますか？", "はい" } },
		{ "English", new string[]{ "Start chapter {0}?", "Quit the game?", "Yes" } },
		{ "Spanish", new string[]{ "¿Empezar el capítulo {0}?", "¿Salir del juego?", "Sí" } },
		{ "French", new string[]{ "Commencer le chapitre {0} ?", "Quitter le jeu ?", "Oui" } },
		{ "German", new string[]{ "Kapitel {0} starten?", "Spiel beenden?", "Ja" } },
		{ "Portuguese", new string[]{ "Começar o capítulo {0}?", "Sair do jogo?", "Sim" } },
		{ "Indonesian", new string[]{ "Mulai bab {0}?", "Keluar dari permainan?", "Ya" } },
		{ "Arabic", new string[]{ "هل تبدأ الفصل {0}؟", "هل تريد الخروج من اللعبة؟", "نعم" } }
	};

	void Awake()
	{
		instance = this;
	}

	string[] MyTexts()
	{
		string[] myTexts;
		if(!texts.TryGetValue(GameManager.Instance.LoadLanguage(), out myTexts))
			myTexts = texts["English"];
		return myTexts;
	}

	public string Popup_UnlockChapter(string chapterNum)
	{
		return string.Format(MyTexts()[0], chapterNum);
	}
	public string ExitString()
	{
		return MyTexts()[1];
	}
	public string Btn_Yes()
	{
		return MyTexts()[2];
	}
}
