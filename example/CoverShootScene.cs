using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The host's part: builds the Cover Shoot scene as the engine would load it, registers its
// popups' prefabs, then passes the player's typed commands in.
public static class CoverShootScene
{
	public static void Main (string[] args)
	{
		// Without an argument the data goes to a CoverShoot folder under the system temp path,
		// which every run shares.
		string dataFolder = args.Length > 0 ? args [0] : Path.Combine (Path.GetTempPath (), "CoverShoot");
		Build (dataFolder);
		Console.WriteLine ("Data folder: " + dataFolder + "; commands: wait S, tap NAME, back, look");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Splits only at the first space, so a name such as "Main Camera" reaches tap whole; a
			// bare word gets an empty argument.
			string[] words = line.Trim ().Split (' ', 2);
			string argument = words.Length > 1 ? words [1] : "";
			float seconds;
			// Parsed with the invariant culture so "0.5" means half a second under any locale; a
			// wait with no valid number does nothing.
			if (words [0] == "wait" && float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Host.Step (seconds);
			} else if (words [0] == "tap" && !Host.Tap (argument)) {
				Console.WriteLine ("Nothing named '" + argument + "' is on the screen.");
			} else if (words [0] == "back") {
				Host.Back ();
			} else if (words [0] == "look") {
				Console.Write (Host.Look ());
			}
		}
	}

	public static void Build (string dataFolder)
	{
		// Opened before any object or prefab below is made.
		Host.Open ("CoverShoot", dataFolder);
		// Ten covers, Cover_01 to Cover_10: the "00" format pads 1 to "01".
		Sprite[] covers = Enumerable.Range (1, 10).Select (i => NewSprite ("Cover_" + i.ToString ("00"))).ToArray ();
		BuildStartPopup (covers);
		BuildResultPopup ();

		Transform scene = new GameObject ("CoverShoot").transform;
		// The root stays inactive while Host.Set fills the fields, so no component wakes with them
		// empty; it is switched on last.
		scene.gameObject.SetActive (false);
		GameObject camera = Add (scene, "Main Camera");
		camera.transform.position = new Vector3 (0f, 1.5f, -4f);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CSCameraMoveTag> ();
		CSCameraControl cameraControl = camera.AddComponent<CSCameraControl> ();
		// Positions and angles pair by index, so both hold three; entry 0 is where the camera
		// starts.
		Host.Set (cameraControl, "m_CameraPos", new[] { camera.transform.position, new Vector3 (0.8f, 1.6f, -3f), new Vector3 (-0.6f, 1.7f, -2.5f) });
		Host.Set (cameraControl, "m_CameraAngel", new[] { new Vector3 (10f, 0f, 0f), new Vector3 (12f, -15f, 0f), new Vector3 (15f, 12f, 0f) });
		GameMainController.UICamera = Add (scene, "UI Camera").AddComponent<Camera> ();
		Add (scene, "EventSystem").AddComponent<EventSystem> ();
		GameObject model = Add (scene, "Model");
		model.AddComponent<Animator> ();

		CSCoverControl coverControl = Add (scene, "Background").AddComponent<CSCoverControl> ();
		Host.Set (coverControl, "m_PhotoCoverArray", covers);
		Host.Set (coverControl, "m_Nomal_Bg", Image (coverControl.transform, "Normal Background", NewSprite ("Studio")));
		Host.Set (coverControl, "m_SelectedCover", Image (coverControl.transform, "Cover", null, false).GetComponent<Image> ());

		Transform canvas = Add (scene, "Canvas").transform;
		// Integer halves of the screen: 1024 by 768 puts the canvas at (512, 384, 0).
		canvas.position = new Vector3 (Screen.width / 2, Screen.height / 2, 0f);
		CoverShootPhotoView[] frames = new CoverShootPhotoView[3];
		for (int i = 0; i < 3; i++) {
			GameObject frame = Add (canvas, "Frame_" + (i + 1));
			// Frames sit 300 apart, at x -300, 0 and 300, and 250 below the canvas centre.
			frame.transform.localPosition = new Vector3 (300f * (i - 1), -250f, 0f);
			frames [i] = frame.AddComponent<CoverShootPhotoView> ();
			// Frame i carries photo ID i, the same ID as the result item of that index.
			Host.Set (frames [i], "m_PhotoID", (CoverPhotoID)i);
			Host.Set (frames [i], "m_Selected", Add (frame.transform, "Selected", false));
			Host.Set (frames [i], "m_Photo", Image (frame.transform, "Photo", null, false).GetComponent<Image> ());
			Add (frame.transform, "Particles").AddComponent<ParticleSystem> ();
		}

		GameCoverShootSceneManager manager = Add (scene, "SceneManager").AddComponent<GameCoverShootSceneManager> ();
		Host.Set (manager, "m_Character", model.AddComponent<CCCharacter> ());
		Host.Set (manager, "m_CameraControl", cameraControl);
		Host.Set (manager, "m_PhotoViews", frames);
		Host.Set (manager, "m_PopupRoot", canvas);
		scene.gameObject.SetActive (true);
	}

	// Three cover backgrounds, each holding an item Item_1..3, and a back button.
	private static void BuildStartPopup (Sprite[] covers)
	{
		GameObject prefab = Host.Prefab ("CSStartPopup");
		CSStartPopup popup = prefab.AddComponent<CSStartPopup> ();
		for (int i = 1; i <= 3; i++) {
			GameObject background = Add (prefab.transform, "CoverBG_" + i, false);
			// Fields m_CoverBG_01 to m_CoverBG_03; the name is built by appending i, so it holds
			// only for single digits.
			Host.Set (popup, "m_CoverBG_0" + i, background);
			GameObject item = Add (background.transform, "Item_" + i);
			Image (item.transform, "Image", null);
			Host.Set (item.AddComponent<CSStartItem> (), "selectImage", Add (item.transform, "Selected", false));
			Add (item.transform, "Particles").AddComponent<ParticleSystem> ();
		}
		Host.Set (popup, "m_Character", Add (prefab.transform, "Character"));
		Host.Set (popup, "m_Talk", Add (prefab.transform, "Talk"));
		Host.Set (popup, "m_Bottom", Add (prefab.transform, "Bottom", false));
		Host.Set (popup, "back_Button", Button<CCButton> (prefab.transform, "Back", GameButtonID.Scene_Back));
		Host.Set (popup, "m_PhotoCoverArray", covers);
	}

	// The photos CS_Cover_01..03 under the low root, and the buttons OK, Save, Close, Back, Next.
	private static void BuildResultPopup ()
	{
		GameObject prefab = Host.Prefab ("CSResultPopup");
		CSResultPopup popup = prefab.AddComponent<CSResultPopup> ();
		Transform low = Add (prefab.transform, "Low").transform;
		Host.Set (popup, "m_Root_Low", low);
		Host.Set (popup, "m_Root_High", Add (prefab.transform, "High").transform);
		for (int i = 0; i < 3; i++) {
			// The object is named after the photo ID, CS_Cover_01 to CS_Cover_03, and a tap uses
			// that name.
			CSResultItem item = Add (low, ((CoverPhotoID)i).ToString ()).AddComponent<CSResultItem> ();
			Host.Set (item, "m_PhotoID", (CoverPhotoID)i);
			item.m_Image = Image (item.transform, "Image", null);
			Host.Set (item, "m_Selected", Add (item.transform, "Selected", false));
			item.mask = Add (item.transform, "Mask", false);
			Add (item.transform, "Particles").AddComponent<ParticleSystem> ();
		}
		popup.m_Character = Add (prefab.transform, "Character", false);
		popup.mPeopleTalk = Add (prefab.transform, "Talk");
		popup.mBtnOk = Button<SceneNextButton> (prefab.transform, "OK", GameButtonID.CS_Result_OK).GetComponent<SceneNextButton> ();
		popup.mBtnSave = Button<CCButton> (prefab.transform, "Save", GameButtonID.CS_Result_Save);
		Host.Set (popup, "m_BtnClose", Button<CCButton> (prefab.transform, "Close", GameButtonID.CS_Result_Close));
		Host.Set (popup, "backButton", Button<CCButton> (prefab.transform, "Back", GameButtonID.Scene_Back));
		// Next is set in no popup field; it carries only its button ID.
		Button<CCButton> (prefab.transform, "Next", GameButtonID.Go_Next);
	}

	private static GameObject Add (Transform parent, string name, bool active = true)
	{
		GameObject go = new GameObject (name);
		// Not keeping world position leaves the new object at its parent's origin.
		go.transform.SetParent (parent, false);
		go.SetActive (active);
		return go;
	}

	private static GameObject Image (Transform parent, string name, Sprite sprite, bool active = true)
	{
		GameObject go = Add (parent, name, active);
		go.AddComponent<Image> ().sprite = sprite;
		return go;
	}

	// The back buttons' images start hidden: the popups show them as they appear.
	private static GameObject Button<T> (Transform parent, string name, GameButtonID ID) where T : CCButton, new()
	{
		GameObject button = Image (parent, name, NewSprite ("Button_" + name));
		button.GetComponent<Image> ().enabled = ID != GameButtonID.Scene_Back;
		// T needs new() because AddComponent does.
		Host.Set (button.AddComponent<T> (), "m_ButtonID", ID);
		return button;
	}

	private static Sprite NewSprite (string name)
	{
		// A blank 1x1 texture, so these sprites differ only in name.
		Sprite sprite = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}
}
