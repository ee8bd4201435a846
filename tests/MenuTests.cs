/*
 * Checks the menu scene and the GameManager save that it reads and writes. Checks cover the
 * default save and language on first start, the fade camera, chapter buttons and their popups, the
 * path through Loading into Play, language switching, sound settings and stage unlocking. Calling
 * Game.Start with fresh set to false keeps the previous save, which is how the tests prove that
 * values persist across a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static GameManager Manager { get { return GameManager.Instance; } }

	[Fact]
	public void FirstStartWritesTheDefaultSaveAndASecondStartKeepsIt()
	{
		Game.Start(true, "ko-KR");
		// Stages 1, 7, 13 and so on, six apart, are the first stage of each chapter; chapter 2
		// later starts at (2 - 1) * 6 + 1 = 7.
		foreach (int stage in new[] { 1, 7, 13, 19, 25, 31 }) Assert.True(Manager.Load_IsOpenStage(stage.ToString()));
		Assert.False(Manager.Load_IsOpenStage("2"));
		Assert.True(Manager.IsSfx() && Manager.IsBgm());
		Assert.Equal("Korean", Manager.LoadLanguage());
		Assert.True(Manager.IsActiveChapter("3"));
		Assert.False(Manager.IsActiveChapter("4"));
		Assert.Equal(1, Manager.Load_PlayChapter());

		Manager.Set_Language("French");
		Manager.Unlock_Chapter("4");
		// Restarting under a Japanese culture keeps the stored French, so the machine language
		// only matters while no save exists.
		Game.Start(false, "ja-JP");
		Assert.Equal("French", Manager.LoadLanguage());
		Assert.True(Manager.IsActiveChapter("4"));
	}

	[Theory]
	[InlineData("ja-JP", "Japanese")]
	[InlineData("de-DE", "English")]
	public void FirstStartTakesTheMachineLanguageElseEnglish(string culture, string stored)
	{
		Game.Start(true, culture);
		Assert.Equal(stored, Manager.LoadLanguage());
	}

	[Fact]
	public void TheScreenFadesInAtStartAndFadeOnMakesItBlack()
	{
		Game.Start();
		GameObject fade = Game.Find("Manager_Game/FadeCamera");
		Assert.True(fade.activeSelf);
		// The fade camera starts almost opaque and, after 1.1 seconds, is hidden with alpha 0.
		Assert.True(fade.renderer.material.color.a > 0.9f);
		Game.Run("wait 1.1");
		Assert.False(fade.activeSelf);
		Assert.Equal(0, fade.renderer.material.color.a);

		// FadeOn turns the screen black at once, without waiting a frame.
		FadeCameraManager.instance.FadeOn();
		Assert.True(fade.activeSelf);
		Assert.Equal(1, fade.renderer.material.color.a);

		bool done = false;
		FadeCamera camera = fade.GetComponent<FadeCamera>();
		// FadeOut must call its callback within 0.6 seconds and leave the screen fully opaque.
		camera.FadeOut(0.5f, () => done = true);
		Game.Run("wait 0.6");
		Assert.True(done);
		Assert.Equal(1, fade.renderer.material.color.a);
	}

	[Fact]
	public void OpenChaptersShowTheirCubeAndLockedOnesTheirLock()
	{
		Game.Start();
		Menu_ChapterButton open = Game.Get<Menu_ChapterButton>("Chapter3"), locked = Game.Get<Menu_ChapterButton>("Chapter4");
		Assert.Equal("cube_chapter_3", open.cube.renderer.material.mainTexture.name);
		Assert.True(open.chapterActive.activeSelf && !open.chapterLock.activeSelf);
		Assert.True(open.cube.GetComponent<Animation>().isPlaying);
		// An open chapter's cube is lowered to y -0.05 while it animates; CubeAni_Off stops it and
		// puts it back at zero.
		Assert.Equal(new Vector3(0, -0.05f, 0), open.cube.transform.localPosition);
		Assert.True(locked.chapterLock.activeSelf && !locked.chapterActive.activeSelf);
		Assert.False(locked.cube.GetComponent<Animation>().isPlaying);

		open.CubeAni_Off();
		Assert.False(open.cube.GetComponent<Animation>().isPlaying);
		Assert.Equal(Vector3.zero, open.cube.transform.localPosition);
	}

	[Fact]
	public void TappingAChapterOpensItsPopupOrShakesItsLock()
	{
		Game.Start();
		// The language is changed after start, so the popup texts must be read at the moment it
		// opens.
		Manager.Set_Language("German");
		Game.Run("click Menu_Manager TouchChapter 2");
		Assert.True(Game.Find("Popup_Chapter").activeSelf);
		Assert.Equal("Kapitel 2 starten?", Game.Text("Popup_Chapter/Text"));
		Assert.Equal("Ja", Game.Text("Popup_Chapter/Yes"));
		Assert.Equal("btn_whoosh", Game.Effects.lastPlayed.name);
		// Tapping an open chapter also starts a colour tween on that chapter's cube.
		Assert.NotNull(Game.Find("Chapter2/2/Cube").GetComponents<iTween>().FirstOrDefault(t => t.kind == "color"));

		// Tapping locked chapter 5 must not reopen the closed popup and instead plays the lock
		// shake.
		Game.Run("close Popup_Chapter", "click Menu_Manager TouchChapter 5");
		Assert.False(Game.Find("Popup_Chapter").activeSelf);
		Assert.Equal("lock_shake", Game.Get<Animation>("Chapter5/Lock/LockObj").playing);
	}

	[Fact]
	public void YesStartsTheChaptersFirstStageThroughLoading()
	{
		Game.Start();
		Game.Run("click Menu_Manager TouchChapter 2", "click Menu_Manager Popup_ChapterYes");
		Assert.Equal("Loading", Application.loadedLevelName);
		// The Loading label reads 0% at 0.02 seconds and 100% with a full slider by 0.08 seconds,
		// and Play follows by 0.18 seconds.
		Game.Run("wait 0.02");
		Assert.Equal("0%", Game.Text("Loading/Label"));
		Game.Run("wait 0.06");
		Assert.Equal("100%", Game.Text("Loading/Label"));
		Assert.Equal(1, Game.Get<UISprite>("Loading/Slider").fillAmount);
		Game.Run("wait 0.1");
		Assert.Equal("Play", Application.loadedLevelName);
		// Stage 7 is chapter 2's first stage, and the chapter is stored as the one being played.
		Assert.Equal(7, Manager.myStage);
		Assert.Equal(2, Manager.Load_PlayChapter());
		Assert.Equal(1, Game.Data.playerRoomId);
	}

	[Fact]
	public void TheExitPopupSpeaksTheStoredLanguage()
	{
		Game.Start(true, "ko-KR");
		Game.Run("open Popup_Exit");
		// The texts come from the language stored at first start, which here follows the Korean
		// culture.
		Assert.Equal("게임을 종료할까요?", Game.Text("Popup_Exit/Text"));
		Assert.Equal("예", Game.Text("Popup_Exit/Yes"));
	}

	[Fact]
	public void EachLanguageButtonStoresItsLanguageAndRedrawsTheLabels()
	{
		Game.Start();
		Game.Run("open Popup_Lang");
		foreach (string language in Scenes.Languages)
		{
			// Each language click must play exactly one effect, highlight only its own label in
			// cyan, and redraw the exit popup.
			int plays = Game.Effects.plays;
			Game.Run("click Popup_Lang " + language);
			Assert.Equal(language, Manager.LoadLanguage());
			Assert.Equal(plays + 1, Game.Effects.plays);
			foreach (string other in Scenes.Languages)
				Assert.Equal(other == language ? Color.cyan : Color.gray, Game.Get<UILabel>("Popup_Lang/" + other).color);
			Assert.Equal(Text_Localize.instance.Btn_Yes(), Game.Text("Popup_Exit/Yes"));
		}
		// The last two clicks pin the chapter popup's exact Yes label for Chinese and for
		// Indonesian.
		Game.Run("click Popup_Lang Chinese");
		Assert.Equal("Yes", Game.Text("Popup_Chapter/Yes"));
		Game.Run("click Popup_Lang Indonesian");
		Assert.Equal("Ya", Game.Text("Popup_Chapter/Yes"));
	}

	[Fact]
	public void SoundSettingsAreStoredAndSwitchAtOnce()
	{
		Game.Start();
		SoundManager sound = SoundManager.Instance;
		Manager.Set_Sfx(false);
		Manager.Set_Bgm(false);
		Assert.False(Manager.IsSfx() || Manager.IsBgm());
		Assert.True(sound.effectSource.mute && sound.bgmSource.mute);
		int plays = sound.effectSource.plays;
		// While effects are muted, the button sound adds no play.
		sound.Sfx_BtnNomal();
		Assert.Equal(plays, sound.effectSource.plays);

		// The muted music setting survives a restart, and switching effects back on unmutes their
		// source at once.
		Game.Start(false);
		Assert.True(SoundManager.Instance.bgmSource.mute);
		Manager.Set_Sfx(true);
		Assert.False(SoundManager.Instance.effectSource.mute);
		// A stored value of 2 does not count as music on.
		PlayerPrefs.SetInt("bgm", 2);
		Assert.False(Manager.IsBgm());
	}

	[Fact]
	public void OpenStageOpensTheNextAndKeepsTheBestTrophy()
	{
		Game.Start();
		// With myStage at 1, OpenStage opens only stage 2, whatever number it is given.
		Manager.myStage = 1;
		Manager.OpenStage(3);
		Assert.True(Manager.Load_IsOpenStage("2"));
		Assert.False(Manager.Load_IsOpenStage("3"));
		// After 3, then 2, then 4, stage 1 keeps 2, the lowest value passed.
		Manager.OpenStage(2);
		Manager.OpenStage(4);
		Assert.Equal(2, Manager.LoadTrophy(1));
		// Writing 2 straight into the stage3 key does not make stage 3 open.
		PlayerPrefs.SetInt("stage3", 2);
		Assert.False(Manager.Load_IsOpenStage("3"));

		Assert.False(Manager.IsActiveChapter("5"));
		Manager.Unlock_Chapter("5");
		Assert.True(Manager.IsActiveChapter("5"));
		Manager.Save_PlayChapter(3);
		Assert.Equal(3, Manager.Load_PlayChapter());
	}
}
