/*
 * Builds the cover-shoot scene in a fresh temporary data folder, plays it through Host taps, back
 * presses and time steps, and checks the outcome in four places: the active scene name, lines
 * captured from the console, PNG files under the folder's cache and persistent subfolders, and
 * object state found by name. The constructor redirects the console before the first build, so
 * every log line of a test lands in one buffer. Shoot is the shared path to the result popup: pick
 * the second cover, then wait fifteen seconds.
 */
using System;
using System.IO;
using System.Linq;
using strange.extensions.injector;
using TabTale.Zenmenia;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test builds the example's scene and plays it with taps, the back key and game time.
public class CoverShootTests
{
	/// <summary>
	/// A new folder per test instance keeps each test's saved and cached shots apart.
	/// </summary>
	private readonly string m_Data = Directory.CreateTempSubdirectory ().FullName;
	private readonly StringWriter m_Log = new StringWriter ();

	public CoverShootTests ()
	{
		// This must come before Open, because the stub Debug.Log writes to the console and the
		// Flurry and Button_Complete lines are checked in this buffer.
		Console.SetOut (m_Log);
		Open ();
	}

	private void Open ()
	{
		CoverShootScene.Build (m_Data);
		// Three seconds is enough for taps to register; the test that steps only one second
		// expects a tap to be ignored.
		Host.Step (3f);
	}

	private static void Shoot ()
	{
		Host.Tap ("Item_2");
		// Fifteen seconds is enough for all three shots; the restart test reaches the same point
		// with one plus fourteen.
		Host.Step (15f);
	}

	private static GameObject Child (string parent, string name)
	{
		return GameObject.Find (parent).transform.Find (name).gameObject;
	}

	private void AssertEntered (string scene, string report)
	{
		Assert.Equal (scene, SceneManager.GetActiveScene ().name);
		Assert.Contains ("Flurry: Scene_Entry " + report, m_Log.ToString ());
	}

	[Fact]
	public void PickedCoverIsLaidOnTheBackgroundOnce ()
	{
		// The three choices must show distinct sprites, so the check against covers[1] below can
		// only match the second one.
		string[] covers = new[] { "Item_1", "Item_2", "Item_3" }.Select (item => Child (item, "Image").GetComponent<Image> ().sprite.name).ToArray ();
		Assert.Equal (3, covers.Distinct ().Count ());
		Host.Tap ("Item_2");
		Host.Tap ("Item_2");
		Host.Tap ("Item_3");
		// Splitting on the marker and skipping the first piece counts its occurrences; exactly one
		// means the repeated tap and the later tap were ignored.
		Assert.Single (m_Log.ToString ().Split ("Button_Complete").Skip (1));
		Assert.Equal (covers [1], Child ("Background", "Cover").GetComponent<Image> ().sprite.name);
		Host.Step (0.5f);
		// 768 equals the stub Screen.height, so half a second after the pick this item sits one
		// screen height up.
		Assert.Equal (768f, Child ("CoverBG_1", "Item_1").transform.localPosition.y);
		Host.Step (1f);
		Assert.Null (GameObject.Find ("CSStartPopup"));
	}

	[Fact]
	public void TapsAreIgnoredWhileThePopupAppears ()
	{
		CoverShootScene.Build (m_Data);
		Host.Step (1f);
		Host.Tap ("Item_1");
		Assert.False (Child ("Item_1", "Selected").activeSelf);
	}

	[Fact]
	public void StartPopupBackEntersMap ()
	{
		Host.Tap ("Back");
		AssertEntered ("Map", "From_Other=Map");
		Open ();
		Host.Back ();
		Assert.Equal ("Map", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void ThreePhotosAreTakenUnderTheCover ()
	{
		string shown = "";
		Injector.GetInstance<CSCoverShowSingal> ().AddListener (show => shown += show + " ");
		Shoot ();
		Assert.Equal (3, Directory.GetFiles (Path.Combine (m_Data, "cache"), "shot_*.png").Length);
		// Three log lines must show a photo at y 156, one per shot.
		Assert.Equal (3, Host.Look ().Split ('\n').Count (line => line.Contains ("Photo sprite=photo at (") && line.Contains (", 156, 0)")));
		// Each shot sends True and then False on the signal, so three shots give three pairs.
		Assert.Equal ("True False True False True False ", shown);
		Assert.False (Child ("Background", "Cover").activeSelf);
		Assert.Contains ("Model pose=", Host.Look ());
	}

	[Fact]
	public void CameraDriftsMovesInAndTheModelFacesIt ()
	{
		Transform camera = GameObject.Find ("Main Camera").transform;
		Assert.Equal (0.09, camera.position.x, 0.001);
		camera.GetComponent<CSCameraControl> ().MoveIn (1);
		camera.GetComponent<CSCameraControl> ().MoveIn (2);
		Host.Step (0.8f);
		// The stub Vector3.ToString formats with 0.##, so trailing zeros drop and -0.6 means -0.60
		// at two decimals.
		Assert.Equal ("(-0.6, 1.7, -2.5) (15, 12, 0)", camera.position + " " + camera.eulerAngles);
		// The model's yaw must match atan2(x, z) of the camera position in degrees, within half a
		// degree.
		Assert.Equal (Math.Atan2 (camera.position.x, camera.position.z) * 180 / Math.PI, GameObject.Find ("Model").transform.eulerAngles.y, 0.5);
		Host.Step (30f);
		Assert.Equal (1.7, camera.position.y, 0.001);
	}

	[Fact]
	public void PosesComeInRoundsNeverTwiceInARow ()
	{
		CSAnimationData poses = new CSAnimationData ();
		string[] played = Enumerable.Range (0, 500).Select (i => poses.GetNextAnimData ().StateName).ToArray ();
		for (int i = 0; i < 500; i++) {
			// i / 5 * 5 is the start of i's block (i = 7 gives 5), so each aligned block of five
			// poses holds five different ones.
			Assert.Equal (5, played.Skip (i / 5 * 5).Take (5).Distinct ().Count ());
			// Neighbours are compared across block edges too, so a round never starts with the
			// pose that ended the last one.
			Assert.True (i == 0 || played [i] != played [i - 1]);
		}
	}

	[Fact]
	public void TapOnTheModelPlaysTouch ()
	{
		Host.Tap ("Model");
		Assert.Contains ("Model pose=Touch", Host.Look ());
	}

	[Fact]
	public void ResultPopupSavesTheChosenPhoto ()
	{
		Shoot ();
		Assert.True (Child ("CS_Cover_03", "Selected").activeSelf);
		Host.Tap ("CS_Cover_01");
		Host.Tap ("OK");
		Host.Step (2f);
		Host.Tap ("CS_Cover_02");
		Assert.False (Child ("CS_Cover_02", "Selected").activeSelf);
		Assert.True (Child ("CS_Cover_01", "Mask").activeSelf);
		Host.Tap ("Save");
		string saved = Directory.GetFiles (Path.Combine (m_Data, "persistent"), "CoverShoot_shot_*.png").Single ();
		Assert.Equal (saved, GameData.CoverShoot_Path);
		// Bytes 16 to 19 of a PNG are the big-endian IHDR width (8 signature + 4 length + 4 type),
		// and 0, 0, 3, 0 is 3 × 256 = 768.
		Assert.Equal (new byte[] { 0, 0, 3, 0 }, File.ReadAllBytes (saved).Skip (16).Take (4));
		Assert.Contains ("Flurry: Contest_Cover_Shoot_Completed", m_Log.ToString ());
		AssertEntered ("Contest", "From_Other=Contest");
	}

	[Fact]
	public void ResultPopupNextAndBackLeaveTheScene ()
	{
		Shoot ();
		Host.Tap ("Next");
		AssertEntered ("Contest", "From_Done_Click=2_Contest");
		Open ();
		Shoot ();
		Host.Tap ("Back");
		AssertEntered ("Map", "From_Other=Map");
		Open ();
		Shoot ();
		Host.Back ();
		Assert.Equal ("Map", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void RestartRetakesThePhotosAndReopensTheResult ()
	{
		Shoot ();
		// The Close button starts inactive, so it is switched on before it can be tapped.
		Child ("CSResultPopup", "Close").SetActive (true);
		Host.Tap ("Close");
		Host.Step (1f);
		Assert.Null (GameObject.Find ("CSResultPopup"));
		Host.Step (14f);
		// Six files means three from the first shoot and three from the retake.
		Assert.Equal (6, Directory.GetFiles (Path.Combine (m_Data, "cache")).Length);
		Assert.NotNull (GameObject.Find ("CSResultPopup"));
	}
}
