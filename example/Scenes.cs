// The scenes' part of the host: for each scene, the objects it holds and the fields wired as the
// scene would wire them. The engine calls a builder when its scene loads.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// One UILabel per name is made under Popup_Lang, in this order, each named after its language.
	/// </summary>
	public static readonly string[] Languages = { "Korean", "Japanese", "English", "German", "Chinese", "French", "Spanish", "Portuguese", "Indonesian", "Arabic" };

	public static void Register()
	{
		EngineHost.RegisterScene("Menu", BuildMenu);
		EngineHost.RegisterScene("Loading", BuildLoading);
		EngineHost.RegisterScene("Play", BuildPlay);
		EngineHost.RegisterScene("Detail", BuildDetail);
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are relative to the parent: a child at
	/// (0, 1, -2) under an object at (0, 0, 5) lands at (0, 1, 3) in the world.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Make<T>(string name, GameObject parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static GameObject Drawn(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// A bare asset that carries only a name; it is not a GameObject, so it never joins the scene's
	/// object list.
	/// </summary>
	static T Asset<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	static GameObject MainCamera(float x, float y, float z)
	{
		GameObject camera = Make("Main Camera", null, x, y, z);
		// Camera.main looks for the MainCamera tag, and the host's touch command goes through
		// Camera.main.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>Manager_Game is made once and then kept across scenes.</summary>
	static void ManagerGame()
	{
		// GameObject.Find sees only active objects; when an active Manager_Game is still found on
		// a later visit to Menu, nothing more is made, so no second set of managers appears.
		if (GameObject.Find("Manager_Game")) return;
		GameObject manager = Make("Manager_Game");
		manager.AddComponent<GameManager>();
		SoundManager sound = manager.AddComponent<SoundManager>();
		// Effects and music get separate sources, so SoundManager can mute one without the other.
		sound.effectSource = manager.AddComponent<AudioSource>();
		sound.bgmSource = manager.AddComponent<AudioSource>();
		sound.bgmSource.clip = Asset<AudioClip>("bgm_main");
		sound.bgmSource.loop = true;
		sound.btnWhoosh = Asset<AudioClip>("btn_whoosh");
		sound.btnNomal = Asset<AudioClip>("btn_normal");
		sound.unlockDoor = Asset<AudioClip>("unlock_door");
		// The FadeCamera is a child of Manager_Game, so it is kept or destroyed together with that
		// root object.
		manager.AddComponent<FadeCameraManager>().fadeCamera = Drawn("FadeCamera", manager).AddComponent<FadeCamera>();
		manager.AddComponent<Text_Localize>();
	}

	static void BuildMenu()
	{
		ManagerGame();
		MainCamera(0, 1, -10);
		Menu_Manager menu = Make<Menu_Manager>("Menu_Manager");
		menu.chapterButtons = new Menu_ChapterButton[10];
		for (int n = 1; n <= 10; n++)
		{
			// Chapter n sits at x = (n - 1) * 3, so Chapter1 is at 0 and Chapter10 at 27. It is
			// stored at index n - 1, which is the index Menu_Manager.TouchChapter reads.
			Menu_ChapterButton button = Make("Chapter" + n, null, (n - 1) * 3).AddComponent<Menu_ChapterButton>();
			button.chapterActive = Hidden(Make("Active", button.gameObject));
			button.chapterLock = Make("Lock", button.gameObject);
			button.lockObj = Make("LockObj", button.chapterLock);
			button.lockObj.AddComponent<Animation>().clip = Asset<AnimationClip>("lock_shake");
			// The cube hangs under a child named by the chapter number, so its path reads like
			// "Chapter3/3/Cube".
			button.cube = Drawn("Cube", Make(n.ToString(), button.gameObject));
			button.cube.AddComponent<Animation>().clip = Asset<AnimationClip>("cube_rotate");
			button.effect_select = Make<ParticleSystem>("Effect_Select", button.gameObject);
			menu.chapterButtons[n - 1] = button;
		}

		Menu_PopupCtrl chapter = Make<Menu_PopupCtrl>("Popup_Chapter");
		chapter.popupText = Make<UILabel>("Text", chapter.gameObject);
		chapter.lbl_yes = Make<UILabel>("Yes", chapter.gameObject);
		// The chapter popup starts hidden; TouchChapter shows it for an unlocked chapter.
		menu.popupChapter = Hidden(chapter.gameObject);

		Menu_PopupCtrl exit = Make<Menu_PopupCtrl>("Popup_Exit");
		exit.pupupTextExit = Make<UILabel>("Text", exit.gameObject);
		exit.lbl_yes = Make<UILabel>("Yes", exit.gameObject);
		Hidden(exit.gameObject);
		// The exit popup is reached here only through its Yes label; RefleshButtonLabel sets both
		// labels, chapter first.
		menu.yesLabels = new[] { chapter.lbl_yes, exit.lbl_yes };

		Menu_PopupLang lang = Make<Menu_PopupLang>("Popup_Lang");
		lang.langs = Languages.Select(name => Make<UILabel>(name, lang.gameObject)).ToArray();
		Hidden(lang.gameObject);
	}

	static void BuildLoading()
	{
		MainCamera(0, 1, -10);
		Loading loading = Make<Loading>("Loading");
		loading.label = Make<UILabel>("Label", loading.gameObject);
		loading.slider = Make<UISprite>("Slider", loading.gameObject);
		loading.slider.fillAmount = 0;
	}

	static GameObject Door(string tag, float x, float z)
	{
		// The door's name and tag are the same string. PlayManager.MoveRoom reads the tag to pick
		// the grid step, and TouchCtrl reads it to pick the camera direction.
		GameObject door = Make(tag, null, x, 1, z);
		door.tag = tag;
		door.AddComponent<BoxCollider>();
		DoorCtrl ctrl = door.AddComponent<DoorCtrl>();
		ctrl.doorBg = Drawn("DoorBg", door);
		ctrl.doorLockBg = Drawn("LockBg", door);
		ctrl.doorLockSimbol = Drawn("LockSymbol", door);
		ctrl.doorClear = Drawn("Clear", door);
		ctrl.effectPass = Make("EffectPass", door);
		ctrl.effectUnlock = Make("EffectUnlock", door);
		// effectUnlock is wired as a GameObject that carries a ParticleSystem, while effectMove
		// below is the ParticleSystem itself.
		ctrl.effectUnlock.AddComponent<ParticleSystem>();
		ctrl.effectMove = Make<ParticleSystem>("EffectMove", door);
		return door;
	}

	static void BuildPlay()
	{
		GameObject camera = MainCamera(0, 1.5f, 0);
		CameraEffect effect = camera.AddComponent<CameraEffect>();
		effect.overlay = camera.AddComponent<ScreenOverlay>();
		// Both image effects start disabled.
		effect.overlay.enabled = false;
		effect.vignetting = camera.AddComponent<Vignetting>();
		effect.vignetting.enabled = false;
		effect.effect_clear = Asset<Texture2D>("effect_clear");
		effect.effect_failed = Asset<Texture2D>("effect_failed");
		effect.effectBlack = Asset<Texture2D>("effect_black");
		TouchCtrl touch = effect.touchCtrl = camera.AddComponent<TouchCtrl>();

		GameObject dataObject = Make("PlayData");
		dataObject.AddComponent<sqlitekitDBLoad>();
		PlayData data = touch.data = dataObject.AddComponent<PlayData>();
		data.roomObjectParent = Make("Rooms").transform;
		data.cubeRoom = Drawn("CubeRoom", null);
		// Doors sit two units from the room centre around the camera: north at z = 2, south at z =
		// -2, east at x = 2, west at x = -2.
		data.doorN = Door("DoorNorth", 0, 2);
		data.doorS = Door("DoorSouth", 0, -2);
		data.doorE = Door("DoorEast", 2, 0);
		data.doorW = Door("DoorWest", -2, 0);
		data.warpTower = Make("WarpTower");
		DeviceWarpCtrl warp = data.warpTower.AddComponent<DeviceWarpCtrl>();
		warp.touchEffect = Make<ParticleSystem>("Effect", data.warpTower);
		warp.touchSfx = Asset<AudioClip>("warp_touch");
		data.controlTower = Make("ControlTower");
		DeviceControlCtrl control = data.controlTower.AddComponent<DeviceControlCtrl>();
		control.controlDevice = Make("ControlDevice", data.controlTower, 0, 1, 0);
		control.touchEffect = Make<ParticleSystem>("Effect", data.controlTower);
		control.touchSfx = Asset<AudioClip>("control_touch");

		// PlayManager, ObjectSetCollider, PlayEvent and DialogCtrl all get the same PlayData, so
		// they read and change one set of room state.
		Make<PlayManager>("PlayManager").data = data;
		UI_Manager ui = Make<UI_Manager>("UI_Manager");
		ui.itemDetailButton = Make("ItemDetailButton", ui.gameObject);
		Make<ObjectSetCollider>("ObjectSetCollider").data = data;
		PlayEvent playEvent = touch.playEvent = Make<PlayEvent>("PlayEvent");
		playEvent.data = data;

		DialogCtrl dialog = playEvent.dialog = Make<DialogCtrl>("Dialog");
		dialog.data = data;
		dialog.effect = effect;
		dialog.dialogLabel = Make<UILabel>("DialogLabel", dialog.gameObject);
		dialog.tempLabel = Make<UILabel>("TempLabel", dialog.gameObject);
		Hidden(dialog.tempLabel.gameObject);
		dialog.nameLabel = Make<UILabel>("NameLabel", dialog.gameObject);
		dialog.mySprite = Make<UISprite>("Portrait", dialog.gameObject);
		// The atlas is its own root object rather than a child of the dialog, so hiding the dialog
		// does not deactivate it.
		dialog.mySprite.atlas = Make<UIAtlas>("Atlas");
		dialog.ta_enter = Make<TweenAlpha>("Enter", dialog.gameObject);
		dialog.tp_enter = dialog.ta_enter.gameObject.AddComponent<TweenPosition>();
		// The dialog is hidden last, after every child is wired; PlayEvent shows it when a dialog
		// event runs.
		Hidden(dialog.gameObject);
	}

	static void BuildDetail()
	{
		MainCamera(0, 0, -10);
		Make("cameraPos", Make("laptop", null, 0, 0, 5), 0, 1, -2);
		GameObject detail = Make("DetailCamera", null, 0, 3, -6);
		detail.AddComponent<Camera>();
		detail.AddComponent<DetailView>();
		GameObject orbit = Make("OrbitCamera", null, 0, 0, -5);
		orbit.AddComponent<Camera>();
		orbit.AddComponent<CameraOrbit>().target = Make("OrbitTarget").transform;
		Make<AnimationCtrl>("Prop");
		UIViewport viewport = Make<Camera>("ViewportCamera").gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Make("TopLeft", null, -2, 1.5f, 0).transform;
		// The two corners span a 4 by 3 area centred on the origin, from (-2, 1.5) to (2, -1.5).
		viewport.bottomRight = Make("BottomRight", null, 2, -1.5f, 0).transform;
	}
}
