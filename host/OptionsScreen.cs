using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Opt = DirtyOptionsButtonManager.Options;

/// <summary>
/// The options screen: OPTIONS (GUIScenes[11]) holds the options camera and the 3-D toggles
/// (GenericButton + GuiButtonOptions on a UI-layer collider, under DirtyOptionsButtonManager), set
/// apart from the game world; OPTIONS_GUI (GUIScenes[12]) holds back, home and the button that
/// folds the recording sub-options in and out; the start screen gets the button that leads here.
/// </summary>
public static class OptionsScreen
{
	/// <summary>Where the screen sits in the world, away from the game; a grid cell is 16 units (270 px at 1920x1080).</summary>
	public static readonly Vector3 Origin = new Vector3(1000f, 0f, 0f);
	const float Cell = 16f;
	const int UiLayer = 5;

	public static GameObject Build(Transform p)
	{
		GameObject root = Make.Obj("OPTIONS", p);
		root.transform.position = Origin;
		GameObject camGo = Make.Obj("OptionsCamera", root.transform);
		camGo.transform.localPosition = new Vector3(0f, 0f, -10f);
		Camera cam = ProgressScene.Camera(camGo);
		cam.orthographic = true;
		camGo.Add<OptionsCamera>();

		Transform buttons = Make.Obj("OptionsButtons", root.transform, typeof(DirtyOptionsButtonManager)).transform;
		Toggle(buttons, cam, "Sound", Opt.sound, -1, 1, "options_sound");
		Toggle(buttons, cam, "Music", Opt.music, 1, 1, "options_music", Opt.sound);
		Toggle(buttons, cam, "Shadows", Opt.shadows, -1, 0, "options_shadows");
		Toggle(buttons, cam, "Blood", Opt.blood, 1, 0, "options_blood");
		Toggle(buttons, cam, "Tips", Opt.tips, -1, -1, "options_tips");
		Toggle(buttons, cam, "Notifications", Opt.presentNotifications, 1, -1, "options_notification");
		// The recording sub-options: full-run capture and face cam only work while recording is on.
		Toggle(buttons, cam, "Record", Opt.everyplay, 3, 1, null);
		Toggle(buttons, cam, "FullRunCapture", Opt.fullRunCapture, 3, 0, null, Opt.everyplay);
		Toggle(buttons, cam, "FaceCam", Opt.faceCam, 3, -1, null, Opt.everyplay);
		return root;
	}

	/// <summary>A toggle at grid cell (x, y): the collider the GenericButton raycast hits, the part that
	/// flattens when on, the plate that greys out, and the label.</summary>
	static void Toggle(Transform parent, Camera cam, string name, Opt option, int x, int y, string labelKey, Opt deactivateIf = Opt.none)
	{
		GameObject go = Make.Obj(name, parent);
		go.layer = UiLayer;
		go.transform.localPosition = new Vector3(x * Cell, y * Cell, 0f);
		go.Add<BoxCollider>().size = new Vector3(12f, 12f, 2f);
		GenericButton generic = go.Add<GenericButton>();
		generic.cam = cam;
		generic.activeButton = true;
		generic.receiverGameObject = string.Empty;
		generic.functionToCall = string.Empty;
		generic.arguments = string.Empty;

		GameObject button = Make.Obj("button", go.transform);
		GameObject plate = Make.Obj("plate", button.transform);
		plate.Add<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "optionPlate" };
		GameObject text = Make.Obj("text", go.transform);
		text.Add<TextMeshPro>();
		if (labelKey != null)
			text.Add<TranslatedText>().translationId = labelKey;

		GuiButtonOptions options = go.Add<GuiButtonOptions>();
		options.option = option;
		options.deactivateIf = deactivateIf;
		options.scaleButton = button.transform;
		options.plate = plate.transform;
	}

	/// <summary>The start screen's entry to the options (the game GUI root's STARTSCREEN_GROUP).</summary>
	public static void StartButton(ScenesManager sm)
	{
		Transform start = sm.GUIScenes[(int)ScenesManager.GScenes.gameGui].transform.Find("STARTSCREEN_GROUP");
		Make.Ui("OptionsButton", start, typeof(Image)).Add<Button>().onClick.AddListener(sm.ToOptions);
	}

	public static GameObject BuildGui(Transform c, GameObject optionsRoot)
	{
		GameObject root = Make.Ui("OPTIONS_GUI", c);
		Transform r = root.transform;
		Make.Ui("OptionsBackButton", r, typeof(Image), typeof(GUI_GlobalBack));

		GameObject home = Make.Ui("HomeButton", r, typeof(Image), typeof(ToStartScreen));
		home.Add<Button>().onClick.AddListener(home.GetComponent<ToStartScreen>().GoHome);

		GameObject more = Make.Ui("RecordingButton", r, typeof(Image));
		GUI_SubOptions sub = more.Add<GUI_SubOptions>();
		sub.normalColor = Color.white;
		sub.pressedColor = Color.grey;
		Transform buttons = optionsRoot.transform.Find("OptionsButtons");
		sub.subOptionsButtons = new[] { buttons.Find("Record").gameObject, buttons.Find("FullRunCapture").gameObject, buttons.Find("FaceCam").gameObject };
		Button fold = more.Add<Button>();
		fold.onClick.AddListener(sub.ClickSubOptions);
		fold.onClick.AddListener(buttons.GetComponent<DirtyOptionsButtonManager>().RefreshButtons);
		Make.Text("Label", more.transform).gameObject.Add<TranslatedText>().translationId = "modalWindow_everyplay_title";
		return root;
	}
}
