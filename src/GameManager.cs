/*
 * Kept across scene loads as the one GameManager, it holds the chosen chapter, stage and menu mode
 * and reads and writes progress and settings through CryptoPlayerPrefs. Awake fills in default
 * saved values the first time, then registers this as the instance, and Start asks
 * FadeCameraManager to fade in. Keys used are "stageN" for open stages, "stageNtrophy" for
 * trophies, "chapterN" for chapter unlocks, "playChapter", "sfx", "bgm" and "language".
 */
using UnityEngine;

public class GameManager : MonoBehaviour {



	/// <summary>
	/// Set in Awake to the latest GameManager awakened and cleared in OnDestroy.
	/// </summary>
	private static GameManager instance; //singleton

	public int myChapter;
	public int myStage;
	public string sceneName ;

	public enum MenuMode
	{
		Chapter,
		Stage,
		Popup,
		Animation
	}
	public MenuMode menuMode;


	public static GameManager Instance {
		get {
			return instance;
		}
	}



	void Awake()
	{
		// Runs before instance is set; MakeSaveData does not use Instance.
		MakeSaveData();
		DontDestroyOnLoad(this.gameObject);
		instance = this;
	}

	//게임실행시 데이터파일 체크, 첫실행이라면 데이터기본값 설정.
	void MakeSaveData()
	{
		//파일이 없다면
		if(CryptoPlayerPrefs.GetInt("stage1") == (int)GlobalValues.intvalue.INT0)
		{
			// A "stage1" value equal to INT0 counts as no save, so stages 1, 7, 13, 19, 25 and 31
			// are opened, sound is turned on, and the language is chosen below.
			CryptoPlayerPrefs.SetInt("stage1",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("stage7",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("stage13",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("stage19",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("stage25",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("stage31",(int)GlobalValues.intvalue.INT1);

			CryptoPlayerPrefs.SetInt("sfx",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("bgm",(int)GlobalValues.intvalue.INT1);
			
			string systemLang = Application.systemLanguage.ToString();
			
			// Korean or Japanese system language is saved as is; any other language is saved as
			// English.
			if ( systemLang == GlobalValues.Language.Korean.ToString())
				CryptoPlayerPrefs.SetString("language",GlobalValues.Language.Korean.ToString());
			else if(systemLang == GlobalValues.Language.Japanese.ToString())
				CryptoPlayerPrefs.SetString("language",GlobalValues.Language.Japanese.ToString());
			else
				CryptoPlayerPrefs.SetString("language",GlobalValues.Language.English.ToString());
		}

		// Chapter defaults are checked on their own key, so they are seeded even when stage data
		// already exists.
		int initDataCheck = CryptoPlayerPrefs.GetInt("chapter1");
		
		if(initDataCheck == (int)GlobalValues.intvalue.INT0)
		{
			//Chapter01 - Chapter10
			CryptoPlayerPrefs.SetInt("chapter1",(int)GlobalValues.intvalue.INT1);
			// Chapters 1 to 3 start unlocked, 4 to 10 start locked, and the last played chapter
			// starts at the INT1 value.
			CryptoPlayerPrefs.SetInt("chapter2",(int)GlobalValues.intvalue.INT1);
			CryptoPlayerPrefs.SetInt("chapter3",(int)GlobalValues.intvalue.INT1);

			CryptoPlayerPrefs.SetInt("chapter4",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("chapter5",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("chapter6",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("chapter7",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("chapter8",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("chapter9",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("chapter10",(int)GlobalValues.intvalue.INT0);
			CryptoPlayerPrefs.SetInt("playChapter",(int)GlobalValues.intvalue.INT1);
		}
	}

	void Start()
	{

		// FadeCameraManager.instance must already exist by the time Start runs.
		FadeCameraManager.instance.DoFadeIn();
	}
	void OnDestroy()
	{
		instance = null;
	}



	/* 챕터별 해금 데이터 저장 및 로드함수*/
	public void Unlock_Chapter(string chapter)	//chapter2, chapter3 ,,,chapter10
	{
		// The key is "chapter" plus the argument, so passing "2" writes "chapter2".
		CryptoPlayerPrefs.SetInt("chapter"+chapter,(int)GlobalValues.intvalue.INT1);
	}
	public bool IsActiveChapter(string chapterNum)	//chapter별 해금상태 체크
	{
		// Only a stored value equal to INT1 counts as unlocked.
		if(CryptoPlayerPrefs.GetInt("chapter"+chapterNum) == (int)GlobalValues.intvalue.INT1)
			return true;
		
		return false;
	}

	public void Save_PlayChapter(int chapterNum) //가장 최근에 play한 챕터저장.
	{
		CryptoPlayerPrefs.SetInt("playChapter",chapterNum);
	}
	public int Load_PlayChapter()	//가장 최근 play한 chapter
	{
		return CryptoPlayerPrefs.GetInt("playChapter");
	}


	/* Stage 별 데이터 저장 및 로드함수 */
	public bool Load_IsOpenStage(string stageNum) //스테이지하나의 오픈여부 true면 오픈, flase면 비활성화
	{
		if(CryptoPlayerPrefs.GetInt("stage"+stageNum) == (int)GlobalValues.intvalue.INT1)
			return true;
		
		return false;
	}
	/// <summary>
	/// Opens the stage after myStage, then saves trophyNum for myStage when no trophy is stored yet
	/// (0) or the stored one is larger. A stored 3 with trophyNum 2 becomes 2; a stored 2 with
	/// trophyNum 3 stays 2.
	/// </summary>
	public void OpenStage(int trophyNum) //자기스테이지만 버튼활성
	{
		string saveData = (myStage+1).ToString();
		CryptoPlayerPrefs.SetInt("stage"+saveData,(int)GlobalValues.intvalue.INT1);

		// Key example: myStage 4 reads "stage4trophy".
		int trophy = CryptoPlayerPrefs.GetInt("stage"+myStage+"trophy");

		if(trophy == 0 || trophy > trophyNum)
			CryptoPlayerPrefs.SetInt("stage"+myStage+"trophy",trophyNum);
	}
	public int LoadTrophy(int stageNum)	//스테이지별 스코어(트로피 저장하기)
	{
		return CryptoPlayerPrefs.GetInt("stage"+stageNum+"trophy");
	}
	
	

	public void Set_Language(string lang) //언어 저장
	{
		CryptoPlayerPrefs.SetString("language",lang);
	}
	public string LoadLanguage() 	//언어 로드
	{
		return CryptoPlayerPrefs.GetString("language");
	}
	
	/// <summary>
	/// True only when the stored value equals INT1; any other value, including a missing key, gives
	/// false.
	/// </summary>
	public bool IsSfx()
	{
		int readInt = CryptoPlayerPrefs.GetInt("sfx");
		
		if(readInt == (int)GlobalValues.intvalue.INT1)
			return true;
		
		return false;
	}
	public bool IsBgm()
	{
		int readInt = CryptoPlayerPrefs.GetInt("bgm");
		
		if(readInt == (int)GlobalValues.intvalue.INT1)
			return true;
		
		return false;
	}
	/// <summary>
	/// Saves the setting first, then applies it to SoundManager right away.
	/// </summary>
	public void Set_Sfx(bool isSfx)
	{
		if(isSfx)
			CryptoPlayerPrefs.SetInt("sfx",(int)GlobalValues.intvalue.INT1);
		else
			CryptoPlayerPrefs.SetInt("sfx",(int)GlobalValues.intvalue.INT0);

		SoundManager.Instance.Set_Sfx(isSfx);
	}
	/// <summary>
	/// Same as Set_Sfx, but for the "bgm" key and the background music.
	/// </summary>
	public void Set_Bgm(bool isBgm)
	{
		if(isBgm)
			CryptoPlayerPrefs.SetInt("bgm",(int)GlobalValues.intvalue.INT1);
		else
			CryptoPlayerPrefs.SetInt("bgm",(int)GlobalValues.intvalue.INT0);

		SoundManager.Instance.Set_Bgm(isBgm);
	}
}
