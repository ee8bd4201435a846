using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host, as a player starts it, and reads what it shows.</summary>
public static class Game
{
	static readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-save");

	public static void Start(bool fresh = true, string culture = "en-US")
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Application.persistentDataPath = save;
		if (fresh && Directory.Exists(save)) Directory.Delete(save, true);
		Host.Start();
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Host.Execute(command);
	}

	public static GameObject Find(string path) { return Host.Find(path); }
	public static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
	public static string Text(string path) { return Get<UILabel>(path).text; }
	public static AudioSource Effects { get { return Get<SoundManager>("Manager_Game").effectSource; } }
	public static PlayData Data { get { return Get<PlayData>("PlayData"); } }

	/// <summary>The chapter's first stage, through the menu and the Loading scene.</summary>
	public static void Play(int chapter = 1)
	{
		Start();
		Run("click Menu_Manager TouchChapter " + chapter, "click Menu_Manager Popup_ChapterYes", "wait 0.5");
	}

	/// <summary>Taps through the opening dialogue until it closes.</summary>
	public static void SkipDialogue()
	{
		for (int i = 0; i < 10 && Find("Dialog").activeSelf; i++) Run("wait 1.5", "tap");
		Run("wait 0.1");
	}
}
