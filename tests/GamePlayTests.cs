/*
 * Drives the GamePlay scene end to end through Host, the same way the example does. Each test
 * first calls Play, which resets the time scale, stores the level and settings in PlayerPrefs,
 * builds the scene and runs its first frame. It then raises events with Send (SendMessage by
 * object name) or Touch and EndContact (trigger contacts), advances time with Host.Run or
 * Host.RunFrame, and checks active objects, objective text, physics values and captured console
 * output. The helpers look objects up by name on each call, so after a scene reload they find the
 * new instances rather than the destroyed ones.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state (time, saved settings, the scene) is one for the whole run.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays each job through GamePlayScene as the example does: the host runs the scripts' frames,
/// events come as SendMessage and trigger contacts.
/// </summary>
public class GamePlayTests
{
	const string Congratulations = "Congratulations . . . Level Upgraded ";

	static void Play (int level, int sounds = 0)
	{
		// Pause and level end drop the time scale close to zero, and engine state carries over
		// between tests, so each play starts from normal speed again.
		Time.timeScale = 1;
		// The settings are stored before the scene loads so that the scripts see them on its first
		// frame, for example LevelNo 2 turning on Field2 and its objective.
		PlayerPrefs.SetInt ("LevelNo", level);
		PlayerPrefs.SetInt ("TotalLevels", GamePlayScene.LevelTasks.Length);
		PlayerPrefs.SetInt ("GameSounds", sounds);
		PlayerPrefs.SetString ("UserName", "Tester");
		Host.SceneBuilder = GamePlayScene.Build;
		Host.LoadScene ("GamePlay");
		// One frame runs here so that scripts have started before the test looks at the scene.
		Host.RunFrame ();
	}

	static GameObject Named (string name) => Host.Named (name);

	/// <summary>
	/// activeInHierarchy is used rather than activeSelf, so an object under an inactive parent
	/// counts as hidden.
	/// </summary>
	static bool Active (string name) => Named (name).activeInHierarchy;

	static string Objective => Named ("ObjectiveText").GetComponent<Text> ().text;

	/// <summary>
	/// The lookup runs again on every use, so after RestartClick or NextClick it returns the
	/// controller of the newly loaded scene.
	/// </summary>
	static GamePlayController Game => Named ("GamePlay").GetComponent<GamePlayController> ();

	// As the example sends an event: a scene that it loads is loaded, and its first frame run.
	static void Send (string name, string method, object value = null)
	{
		// A null value picks the overload without an argument, so null itself can never be sent as
		// a message value.
		if (value == null)
			Named (name).SendMessage (method);
		else
			Named (name).SendMessage (method, value);
		// A handler that loads a scene only queues it; running one frame completes the load so the
		// next assertion sees the new scene.
		if (Host.LoadPending ())
			Host.RunFrame ();
	}

	static void Touch (string trigger, string other) =>
		Host.BeginContact (Named (trigger).GetComponent<Collider> (), Named (other).GetComponent<Collider> ());

	/// <summary>
	/// Console output is captured because ad requests show up there as "...NonStatic asked for"
	/// lines.
	/// </summary>
	static string Output (Action action)
	{
		StringWriter writer = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (writer);
		try {
			action ();
		} finally {
			// The original writer is restored in finally, so a failing action cannot leave later
			// tests writing into this StringWriter.
			Console.SetOut (console);
		}
		return writer.ToString ();
	}

	[Fact]
	public void LevelStartShowsTheStoredLevel ()
	{
		Play (2);
		Assert.True (Active ("Field2"));
		Assert.False (Active ("Field1"));
		Assert.Equal ("Go and Drive Tractor Trolly", Objective);
		Assert.True (Active ("MapPoint1"));
		Assert.True (Active ("ObjectiveMenu"));
		Assert.True (Named ("RccMainCamera").GetComponent<AudioListener> ().enabled);
		Assert.Equal ("Tester", Named ("UserName").GetComponent<TextMesh> ().text);
		Assert.Equal ("Wheat", Game.CropMaterials [1].mainTexture.name);
		Assert.Equal (Named ("ThreshorPositionForWheat").transform.position, Named ("Threshor").transform.position);
		Assert.False (Active ("AnimalsPickPlace"));

		// GameSounds 1 turns the camera's AudioListener off. Level 10 uses the rice texture and
		// leaves the threshor at the origin, while on level 2 it is moved to the wheat position.
		Play (10, sounds: 1);
		Assert.Equal ("Rice", Game.CropMaterials [1].mainTexture.name);
		Assert.False (Named ("RccMainCamera").GetComponent<AudioListener> ().enabled);
		Assert.Equal (Vector3.zero, Named ("Threshor").transform.position);

		Play (3);
		Assert.True (Active ("AnimalsPickPlace"));
		Assert.Equal ("Go and Drive Pickup Van", Objective);
	}

	[Fact]
	public void SelectingVehicleGuidesToTheNextStep ()
	{
		Play (10);
		// Vehicle 3 is the tractor; on level 10 it leads to the drill step, with MapPoint6 and
		// Arrow3 shown.
		Send ("GamePlay", "SelectingVehicle", 3);
		Assert.Equal ("Attach Drill Machine on the back of Tractor", Objective);
		Assert.False (Active ("MapPoint2"));
		Assert.True (Active ("MapPoint6"));
		Assert.True (Active ("Arrow3"));
		// The van has no step on a drill level.
		Send ("GamePlay", "SelectingVehicle", 1);
		Assert.Equal ("Attach Drill Machine on the back of Tractor", Objective);
	}

	[Fact]
	public void PauseFreezesPlayAndResumeGoesOn ()
	{
		Play (0);
		string output = Output (() => Send ("GamePlay", "PausedClick"));
		Assert.True (Active ("Paused"));
		// Pausing slows time to 0.0001 rather than stopping it completely, and it also requests
		// the pause ad.
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.Contains ("ShowGamePausedAddNonStatic asked for", output);
		Send ("GamePlay", "ResumedClick");
		Assert.False (Active ("Paused"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartNextAndHomeLoadTheirScenes ()
	{
		Play (3);
		GameObject first = Named ("GamePlay");
		Send ("GamePlay", "RestartClick");
		// The implicit bool conversion treats a destroyed object as null, so this shows that the
		// reload destroyed the old GamePlay object.
		Assert.False (first);
		Assert.Equal (3, Game.LevelNo);
		Send ("GamePlay", "NextClick");
		Assert.Equal (4, Game.LevelNo);
		Assert.True (Active ("Field4"));

		Play (10);
		Send ("GamePlay", "NextClick");
		// NextClick on level 10 keeps LevelNo at 10 instead of moving beyond it.
		Assert.Equal (10, Game.LevelNo);

		string output = Output (() => Send ("GamePlay", "HomeClick"));
		Assert.Equal ("LevelSelection", Host.SceneName);
		Assert.Contains ("ShowBackToMainMenuScreenAddNonStatic asked for", output);
	}

	[Fact]
	public void LevelCompleteUnlocksTheNextLevel ()
	{
		Play (3);
		PlayerPrefs.SetInt ("lockFrom", 3);
		string output = Output (() => {
			Send ("GamePlay", "ShowGameComplete");
			// The complete screen appears only after a delay, so 1.1 seconds are run before
			// checking it.
			Host.Run (1.1f);
		});
		Assert.True (Active ("GameComplete"));
		Assert.Contains ("ShowGameCompleteScreenAddNonStatic asked for", output);
		Assert.Equal (0.000001f, Time.timeScale);
		// Completing level 3 while lockFrom is 3 moves lockFrom to 4.
		Assert.Equal (4, PlayerPrefs.GetInt ("lockFrom"));
	}

	[Theory]
	[InlineData (5, 3)] // a level before the lock point
	[InlineData (10, 10)] // the last level
	public void LevelCompleteUnlocksNothingElse (int lockFrom, int level)
	{
		Play (level);
		PlayerPrefs.SetInt ("lockFrom", lockFrom);
		Send ("GamePlay", "FinalGameComplete");
		// lockFrom stays unchanged both when the level played lies below it (3 under 5) and on
		// level 10.
		Assert.Equal (lockFrom, PlayerPrefs.GetInt ("lockFrom"));
	}

	[Fact]
	public void GameOverEndsTheLevelWithoutUnlocking ()
	{
		Play (3);
		PlayerPrefs.SetInt ("lockFrom", 3);
		string output = Output (() => {
			Send ("GamePlay", "GameOver");
			Host.Run (2);
		});
		Assert.True (Active ("GameOver"));
		Assert.False (Active ("GameComplete"));
		Assert.Contains ("ShowGameFaillScreenAddNonStatic asked for", output);
		Assert.Equal (0.000001f, Time.timeScale);
		// A lost level freezes time like a won one (0.000001) but leaves lockFrom at 3.
		Assert.Equal (3, PlayerPrefs.GetInt ("lockFrom"));
	}

	[Fact]
	public void DrivingReachesTheVehicle ()
	{
		Play (1);
		Rigidbody tractor = Named ("Tractor").GetComponent<Rigidbody> ();
		Send ("GamePlay", "selectedVehicle", Named ("Tractor"));
		Send ("GamePlay", "initPlayerPosition", Named ("Tractor"));
		Assert.Equal (Named ("PlayerPosition").transform.position, tractor.transform.position);
		Send ("GamePlay", "RacePressed");
		Host.RunFrame ();
		// With the accelerator held, one frame gives 10 m/s forward; toggling the gear flips it to
		// -10, and releasing the accelerator stops the tractor.
		Assert.Equal (10, tractor.velocity.z, 3);
		Send ("GamePlay", "TgleGear");
		Host.RunFrame ();
		Assert.Equal (-10, tractor.velocity.z, 3);
		Send ("GamePlay", "RaceUnPressed");
		Host.RunFrame ();
		Assert.Equal (0, tractor.velocity.magnitude);
		Send ("GamePlay", "RacePressed");
		// Leaving the vehicle stops it even while the accelerator is still held; 0.2 seconds of
		// frames confirm it stays at rest.
		Send ("GamePlay", "DisSelectingVehicle");
		Host.Run (0.2f);
		Assert.Equal (0, tractor.velocity.magnitude);
	}

	[Fact]
	public void VehicleLeftAndTakenAgainDrives ()
	{
		Play (1);
		Send ("GamePlay", "selectedVehicle", Named ("Tractor"));
		Send ("GamePlay", "DisSelectingVehicle");
		Host.Run (0.2f);
		Send ("GamePlay", "SelectingVehicle", 3);
		Send ("GamePlay", "RacePressed");
		Host.Run (0.5f);
		// After the vehicle is left and taken again, 0.5 seconds of holding the accelerator bring
		// it back to 10 m/s.
		Assert.Equal (10, Named ("Tractor").GetComponent<Rigidbody> ().velocity.magnitude, 3);
	}

	[Fact]
	public void SteeringArrowsEaseTheInput ()
	{
		Play (1);
		CarMain tractor = Named ("Tractor").GetComponent<CarMain> ();
		Send ("RightArrow", "ButtonPressed");
		Host.Run (0.5f);
		// The input eases at one unit per second: 0.5 after half a second, then capped at 1 after
		// 1.5 seconds.
		Assert.Equal (0.5f, tractor.HorizontalInput, 2);
		Host.Run (1);
		Assert.Equal (1, tractor.HorizontalInput);
		Send ("RightArrow", "ButtonReleased");
		Host.Run (0.5f);
		Assert.Equal (0.5f, tractor.HorizontalInput, 2);
		// Both arrows report the same shared value, which is why the left arrow reads what the
		// right one drove.
		Assert.Equal (tractor.HorizontalInput, Named ("LeftArrow").GetComponent<ArrowControl> ().value);
		Host.Run (1);
		Assert.Equal (0, tractor.HorizontalInput);
		Send ("RightArrow", "ButtonPressed");
		Send ("LeftArrow", "ButtonPressed");
		Host.Run (0.2f);
		Assert.False (Named ("RightArrow").GetComponent<ArrowControl> ().Pressed);
		// Pressing the left arrow releases the right one, so the input starts at 0 and moves
		// towards -1, reaching -0.2 after 0.2 seconds.
		Assert.Equal (-0.2f, tractor.HorizontalInput, 2);
	}

	[Fact]
	public void AnimalsLoadAtThePickPlace ()
	{
		Play (3);
		AnimalsController place = Named ("AnimalsPickPlace").GetComponent<AnimalsController> ();
		Send ("GamePlay", "SelectingVehicle", 1);
		Assert.Equal ("Find Red Spot and Load Animals in Pickup Van", Objective);
		Touch ("AnimalsPickPlace", "Van");
		// Two seconds into the contact, the parking indicator shows that loading has started.
		Host.Run (2);
		Assert.True (Active ("AnimalsPickPlaceParking"));
		// Leaving before the bar is full starts it over.
		Host.EndContact (place.GetComponent<Collider> (), Named ("Van").GetComponent<Collider> ());
		Host.Run (4);
		Assert.False (Active ("AnimalsPickPlaceParking"));
		// Four seconds after the van leaves, the indicator is hidden and parkingScale is back to
		// 0.
		Assert.Equal (0, place.parkingScale);
		Touch ("AnimalsPickPlace", "Van");
		// With the contact kept, 5.2 seconds finish loading: the pick place is hidden and the
		// objective changes to selling.
		Host.Run (5.2f);
		Assert.False (Active ("AnimalsPickPlace"));
		Assert.Equal ("Sell Your Animals to the City Market", Objective);
		Assert.True (Game.isAnimalsSell);
		Assert.True (Active ("MapPoint11"));
		Host.Run (0.2f);
		Assert.True (Active ("AnimalsAnimPart1"));
		Assert.False (Active ("Van"));
		// The load animation hides the van while it plays. About 10.5 seconds later the van
		// returns and the city sell place for animals is shown.
		Host.Run (10.5f);
		Assert.False (Active ("AnimalsAnimPart2"));
		Assert.True (Active ("Van"));
		Assert.True (Active ("SellCityPlaceAnimals"));
	}

	[Fact]
	public void EggsLoadAtTheAssetsPickPlace ()
	{
		Play (6);
		Touch ("AssetsPickPlace", "Van");
		Host.Run (5.2f);
		Assert.False (Active ("AssetsPickPlace"));
		Assert.Equal ("Sell Eggs to the City Market", Objective);
		Assert.True (Game.isEggsSell);
		Host.Run (0.2f);
		Assert.True (Active ("EggsAnimPart1"));
		Assert.True (Active ("TruckAssets"));
		Host.Run (10.5f);
		Assert.False (Active ("EggsAnimPart2"));
		Assert.True (Active ("SellCityPlaceEggs"));
		// Only the sell place matching the loaded goods is shown; here that is eggs and not wheat.
		Assert.False (Active ("SellCityPlaceWheat"));
	}

	[Fact]
	public void WheatBagsLoadAndShowTheirSellPlace ()
	{
		Play (8);
		Send ("GamePlay", "SelectingVehicle", 0);
		Assert.Equal ("Find Red Spot and Load Wheat Bags in Trolly", Objective);
		Touch ("WheatBagsPickPlace", "TractorTralli");
		Host.Run (5.4f);
		// Once loaded, the trolley has been moved to its load position.
		Assert.Equal (Named ("TractorTralliLoadPosition").transform.position, Named ("TractorTralli").transform.position);
		Assert.Equal ("Sell Wheat to the City Market", Objective);
		Assert.True (Game.isWheatSell);
		Assert.True (Active ("TruckAssets"));
		Assert.True (Active ("SellCityPlaceWheat"));
	}

	[Fact]
	public void SeedDrillSowsTheField ()
	{
		Play (10);
		Touch ("SeedDrill", "TractorAttacher");
		Host.RunFrame ();
		Assert.True (Active ("DrillAttachBtn"));
		Assert.True (Active ("DrillStatus"));
		Send ("SeedDrill", "DrillAttachBtnClick");
		Assert.Equal ("Plant Corn Seeds In Both Lands With Drill Machine", Objective);
		// Attaching the drill moves it under DrillAttacher; detaching it at the end moves it back
		// under Machines.
		Assert.Same (Named ("DrillAttacher").transform, Named ("SeedDrill").transform.parent);
		// Ignored while the drill is raised.
		Send ("SeedDrill", "DrillUpDownClick");
		Host.Run (1);
		Send ("SeedDrill", "DrillUpDownClick");
		Transform bar = Named ("DrillStatusBar").transform;
		Touch ("SeedDrill", "Crop0");
		Host.RunFrame ();
		Assert.True (Active ("Crop0Seedling"));
		// A sown crop destroys its collider, so the bool conversion reads false and the same crop
		// cannot be sown twice.
		Assert.False (Named ("Crop0").GetComponent<Collider> ());
		Touch ("SeedDrill", "Crop1");
		Host.RunFrame ();
		Assert.Equal (0.5f, bar.localScale.x);
		// The bar reaches 1, and the congratulations text appears, only with the third crop.
		Assert.NotEqual (Congratulations, Objective);
		Touch ("SeedDrill", "Crop2");
		Host.RunFrame ();
		Assert.Equal (1, bar.localScale.x);
		Assert.Equal (Congratulations, Objective);
		Send ("SeedDrill", "DrillAttachBtnClick");
		Assert.Same (Named ("Machines").transform, Named ("SeedDrill").transform.parent);
		Host.Run (2.1f);
		// The complete screen follows about 2 seconds after the last crop.
		Assert.True (Active ("GameComplete"));
	}

	[Fact]
	public void PloughWorksTheField ()
	{
		Play (1);
		HullMachineController plough = Named ("Plough").GetComponent<HullMachineController> ();
		Touch ("Plough", "TractorAttacher");
		Host.RunFrame ();
		Assert.True (Active ("HullAttachBtn"));
		Assert.True (Active ("HullStatus"));
		Send ("Plough", "HullAttachBtnClick");
		Assert.Equal ("Now Plough Your Field", Objective);
		Assert.True (Active ("Arrow5"));
		Host.Run (1);
		Send ("Plough", "HullUpDownClick");
		Host.Run (1);
		Touch ("Cultivator", "Field1");
		Send ("GamePlay", "selectedVehicle", Named ("Tractor"));
		Send ("GamePlay", "RacePressed");
		// 14 cultivating steps at 10 m/s; the bar shows the whole metres before the last step.
		Host.Run (0.3f);
		// 0.3 seconds at 10 m/s covers 3 metres of cultivating.
		Assert.Equal (0.4f, Named ("HullStatusBar").transform.localScale.x);
		Assert.False (Active ("Arrow5"));
		// Off the field, nothing is ploughed.
		Host.EndContact (Named ("Cultivator").GetComponent<Collider> (), Named ("Field1").GetComponent<Collider> ());
		Host.Run (1);
		// With the contact ended, a further second of driving leaves the bar at 0.4.
		Assert.Equal (0.4f, Named ("HullStatusBar").transform.localScale.x);
		Touch ("Cultivator", "Field1");
		// Steps past the minimum, and time going on after it, still complete the level once.
		string output = Output (() => {
			Host.Run (0.3f);
			Assert.Equal (Congratulations, Objective);
			Send ("Plough", "HullAttachBtnClick");
			Assert.Same (Named ("Machines").transform, plough.transform.parent);
			// Detaching the plough also raises it.
			Assert.False (plough.isHullDown);
			Host.Run (2.1f);
			Assert.True (Active ("GameComplete"));
			Send ("GamePlay", "PausedClick");
			Send ("GamePlay", "ResumedClick");
			Host.Run (0.5f);
		});
		// Splitting on the ad text and skipping the first piece leaves one piece per occurrence,
		// so exactly one complete-screen ad was requested, even with the extra ploughing, the
		// pause and resume, and the time that followed.
		Assert.Single (output.Split ("ShowGameCompleteScreenAddNonStatic asked for").Skip (1));
	}

	[Fact]
	public void FuelDrainsAndRunsOut ()
	{
		Play (4);
		FuelConsumption fuel = Named ("Fuel").GetComponent<FuelConsumption> ();
		// A tick at once, then one a second.
		Send ("Fuel", "StartComsumption");
		Host.Run (1.5f);
		// 1.5 seconds give two ticks, at 0 and at 1 second, which takes fuel from 1 to 0.98, or
		// 0.01 per tick.
		Assert.Equal (0.98f, fuel.Fuel, 4);
		Send ("Fuel", "StopComsumption");
		Host.Run (2);
		Assert.Equal (0.98f, fuel.Fuel, 4);
		string output = Output (() => {
			Send ("Fuel", "StartHeavyComsumption");
			Host.Run (21);
		});
		// Heavy consumption empties the rest within 21 seconds; fuel stops at 0, the text reads
		// "0", and the out-of-fuel failure freezes time.
		Assert.Equal (0, fuel.Fuel);
		Assert.Equal ("0", Named ("FuelText").GetComponent<Text> ().text);
		Assert.True (Active ("OutOfFuel"));
		Assert.Contains ("ShowGameFaillScreenAddNonStatic asked for", output);
		Assert.Equal (0.000001f, Time.timeScale);
	}

	[Fact]
	public void HelpDialogOpensAndToggles ()
	{
		Play (0);
		Animation dialog = Named ("HelpMenu").GetComponent<Animation> ();
		// The help dialog opens on its own when play starts, showing the close button and hiding
		// the help button.
		Assert.True (dialog.IsPlaying ("DialogAnimShow"));
		Assert.True (Active ("CloseBtn"));
		Assert.False (Active ("HelpBtn"));
		Host.Run (0.6f);
		Send ("GPHelp", "HelpClick");
		Assert.True (dialog.IsPlaying ("DialogAnimHide"));
		// Ignored while the dialog moves.
		Send ("GPHelp", "HelpClick");
		Host.Run (0.6f);
		// The second click was ignored, so after the hide animation the dialog is closed rather
		// than opened again.
		Assert.True (Active ("HelpBtn"));
		Assert.False (Active ("CloseBtn"));
		Send ("GPHelp", "HelpClick");
		Assert.True (dialog.IsPlaying ("DialogAnimShow"));
		Host.Run (0.6f);
		Assert.True (Active ("CloseBtn"));
		Assert.False (Active ("HelpBtn"));
	}

	[Fact]
	public void HelpPanelsCloseEachItsOwn ()
	{
		Play (0);
		string[] panels = { "RaceHelp", "ExcavatorModeSwitchHelp", "ExGearBoxHelp", "TruckGearBoxHelp", "AboutDirtHelp" };
		string[] buttons = { "RaceButton", "ExcavatorModeSwitchButton", "ExGearBoxButton", "TruckGearBoxButton", "AboutDirtButton" };
		Assert.All (panels, panel => Assert.False (Active (panel)));
		for (int i = 0; i < buttons.Length; i++) {
			// Every panel is turned on again before each button, so each round checks that a
			// button hides only its own panel.
			foreach (string panel in panels)
				Named (panel).SetActive (true);
			Send ("Help", buttons [i]);
			for (int j = 0; j < panels.Length; j++)
				Assert.Equal (i != j, Active (panels [j]));
		}
	}

	[Fact]
	public void ObjectiveHelpShowsOnceAfterReset ()
	{
		Play (0);
		// ResetAll clears whatever records that the objective help has been shown, so it appears
		// after the first race-help close and not after the second.
		new GameConstants ().ResetAll ();
		Send ("GamePlay", "ComeInScene");
		Send ("Help", "RaceButton");
		Assert.True (Active ("ObjectiveMenu"));
		Send ("GamePlay", "ComeInScene");
		Send ("Help", "RaceButton");
		Assert.False (Active ("ObjectiveMenu"));
	}

	[Fact]
	public void BlackOutFadesAway ()
	{
		Play (0);
		Assert.True (Active ("BlackOut"));
		Host.Run (1);
		Assert.False (Active ("BlackOut"));
		// Shown again, as the pick places show it for loading.
		Named ("BlackOut").SetActive (true);
		Host.Run (0.5f);
		// Turning the overlay on again restarts its fade: it is still shown at 0.5 seconds and
		// gone by 1.1.
		Assert.True (Active ("BlackOut"));
		Host.Run (0.6f);
		Assert.False (Active ("BlackOut"));
	}

	[Fact]
	public void AdsReachTheAdNetwork ()
	{
		Play (0);
		string[] ads = {
			"ShowStartButtonPressAdd", "ShowGamePlayStartAdd", "ShowGamePausedAdd", "ShowGameCompleteScreenAdd",
			"ShowGameFaillScreenAdd", "ShowBackToMainMenuScreenAdd", "ShowSelectionScreenEntredAd", "ShowGameStartedAdd"
		};
		foreach (string ad in ads)
			Assert.Contains (ad + "NonStatic asked for", Output (() => Send ("AdInitializer", ad)));
	}

	[Fact]
	public void SkidmarksBuildAFadingMeshInARing ()
	{
		Play (0);
		Skidmarks skidmarks = Named ("Skidmarks").GetComponent<Skidmarks> ();
		Mesh mesh = Named ("Skidmarks").GetComponent<MeshFilter> ().mesh;
		Vector3 up = new Vector3 (0, 1, 0);
		// An intensity below zero adds no mark and returns -1.
		Assert.Equal (-1, skidmarks.AddSkidMark (Vector3.zero, up, -1, 0.5f, -1));
		int last = -1;
		for (int i = 0; i < 1100; i++) {
			last = skidmarks.AddSkidMark (new Vector3 (0, 0, i * 0.1f), up, 2, 0.5f, last);
			if (i == 2) {
				Host.RunFrame ();
				// The first mark has no earlier mark to join, so three marks make two segments: 2
				// × 4 = 8 vertices and 2 × 6 = 12 triangle indices.
				Assert.Equal (8, mesh.vertices.Length);
				Assert.Equal (12, mesh.triangles.Length);
				Assert.All (mesh.colors, color => Assert.Equal (1, color.a));
			}
		}
		Host.RunFrame ();
		// The returned index keeps counting up to 1099 even though older marks are overwritten.
		Assert.Equal (1099, last);
		// Marks 0 to 75 are overwritten; the segment from mark 76 is dropped too.
		Assert.Equal (1022 * 4, mesh.vertices.Length);
		// The oldest segment still drawn starts at mark 77, at z = 77 × 0.1 = 7.7. Marks 77 to
		// 1099 form 1022 segments of 4 vertices each.
		Assert.Equal (7.7f, mesh.vertices.Min (v => v.z), 3);
		// Alpha fades with age, from near 0 on the oldest mark to 1 on the newest.
		Assert.InRange (mesh.colors.Min (c => c.a), 0, 0.01f);
		Assert.Equal (1, mesh.colors.Max (c => c.a));
	}
}
