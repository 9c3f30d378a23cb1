/*
 * Builds the GamePlay scene in code. Host.LoadScene calls Build through SceneBuilder with its
 * building flag set, and afterwards wakes the components on active objects, so every reference set
 * here is in place before any Awake or Start runs. Small helpers make bare, hidden, colliding,
 * marker, vehicle and animated objects and the asset pick places. Build wires these into
 * GamePlayController, the plough and seed-drill controllers, the levels, and the help, arrow, fuel
 * and ad objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the GamePlay scene in code, as the engine loads it: every object that the scripts
/// reference, each script on its object and every reference set. Art is blank: plain objects.
/// </summary>
public static class GamePlayScene
{
	/// <summary>
	/// Each level's task by its number: the LevelInfo flag that the level sets.
	/// </summary>
	public static readonly string[] LevelTasks = {
		"doesCultivates", "doesHull", "dropWheatStorageHouse", "animalsTransport", "doesWater", "doesSpray",
		"assetsTransport", "cultivateAndStore", "wheatTransport", "doesHull", "doesDrill"
	};

	/// <summary>
	/// Makes a named, tagged object. The parent test uses Unity's object truth, so a null parent
	/// leaves the object at the scene root.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject obj = new GameObject (name);
		obj.tag = tag;
		if (parent)
			obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// The object is inactive from the start, and Host.LoadScene wakes only components that are
	/// active in the hierarchy, so any component on it stays unwoken at load.
	/// </summary>
	static GameObject Hidden (string name, GameObject parent = null)
	{
		GameObject obj = Make (name, parent);
		obj.SetActive (false);
		return obj;
	}

	// A trigger, or what touches one.
	static GameObject Touching (string name, GameObject parent = null, string tag = "Untagged")
	{
		// Program's enter and exit events fetch the Collider added here, so only objects made
		// through this method or Vehicle can take part in a contact.
		GameObject obj = Make (name, parent, tag);
		obj.AddComponent<Collider> ();
		return obj;
	}

	static Transform At (string name, float x, float z)
	{
		// A bare marker whose only content is its ground position: At ("ThreshorPositionForWheat",
		// 40, 20) stands at (40, 0, 20).
		Transform place = Make (name).transform;
		place.position = new Vector3 (x, 0, z);
		return place;
	}

	static GameObject Vehicle (string name, string tag)
	{
		// CarMain.FixedUpdate sets the velocity of GetComponent<Rigidbody> every frame, so the
		// Rigidbody has to be on the object.
		GameObject vehicle = Touching (name, null, tag);
		vehicle.AddComponent<Rigidbody> ();
		vehicle.AddComponent<CarMain> ();
		return vehicle;
	}

	// The first clip is the default one.
	static Animation Animated (GameObject obj, float length, params string[] clipNames)
	{
		Animation animation = obj.AddComponent<Animation> ();
		// Host.Wake plays a clip at load only when playAutomatically is set, so these clips wait
		// for a Play call.
		animation.playAutomatically = false;
		// Clips are added from last to first, and each one becomes animation.clip in turn, so the
		// first name's clip is left as the default. With "HullUpAnim", "HullDownAnim", the Down
		// clip is added first and Up ends as the clip. All the clips share one length.
		for (int i = clipNames.Length - 1; i >= 0; i--) {
			animation.clip = new AnimationClip { length = length };
			animation.AddClip (animation.clip, clipNames [i]);
		}
		return animation;
	}

	static AssetsController AssetsPlace (string name, GamePlayController game, GameObject hensFarm, Transform tractorTralliPos, Transform tralliPos)
	{
		// A trigger with an AssetsController, a parking child and a stop image under the parking.
		// The farm and both load positions passed in are shared with the other pick places.
		AssetsController place = Touching (name).AddComponent<AssetsController> ();
		place.gController = game;
		place.parking = Make (name + "Parking", place.gameObject);
		place.stopImageObj = Make (name + "StopImage", place.parking);
		place.TTralliPos = tractorTralliPos;
		place.TralliPos = tralliPos;
		place.HensFarm = hensFarm;
		return place;
	}

	/// <summary>
	/// Builds the named scene's objects; GamePlay is the only scene of this code.
	/// </summary>
	public static void Build (string sceneName)
	{
		// Any other name builds nothing, and Program ends its run once the loaded scene is not
		// GamePlay.
		if (sceneName != "GamePlay")
			return;
		// Added first, so that its Start sets SelectedLevelInfo before the machines' Start reads it.
		GamePlayController game = Make ("GamePlay").AddComponent<GamePlayController> ();
		game.GameCompleteController = Make ("GameComplete");
		game.GameOverController = Make ("GameOver");
		game.PausedController = Make ("Paused");
		game.OutOfFuelController = Make ("OutOfFuel");
		game.ObjectiveText = Make ("ObjectiveText").AddComponent<Text> ();
		game.TimerController = Make ("Timer").AddComponent<Timer> ();
		game.Tractor = Vehicle ("Tractor", "Untagged");
		game.VehiclesController = game.Tractor.GetComponent<CarMain> ();
		game.TractorTralli = Vehicle ("TractorTralli", "TractorTralli");
		game.Tralli = Make ("Tralli", game.TractorTralli);
		game.Van = Vehicle ("Van", "TractorTralli");
		game.Threshor = Make ("Threshor");
		game.Cutter = Make ("Cutter");
		game.ThreshorPositionForWheat = At ("ThreshorPositionForWheat", 40, 20);
		game.CutterPositionForWheat = At ("CutterPositionForWheat", 40, 26);
		game.ShadePositionForWheat = Make ("ShadePositionForWheat");
		game.MapCameraRef = Make ("MapCamera");
		game.RccMainCanvas = Make ("RccMainCanvas");
		game.GameControlCanvas = Make ("GameControlCanvas");
		game.BlackOut = Make ("BlackOut");
		game.BlackOut.AddComponent<BlackOutControll> ();
		Animation fade = Animated (game.BlackOut, 1f, "BlackOutFade");
		// Unlike the other animated objects, this one plays at load: Host.Wake plays
		// animation.clip, which here is BlackOutFade, the only clip.
		fade.playAutomatically = true;
		// The event sits at the clip's end. On the Advance where elapsed first reaches 1, about 50
		// frames of Step 0.02 at timeScale 1, hide is sent to BlackOut's components, and the clip
		// stops in that same call.
		fade.clip.AddEvent (new AnimationEvent { time = 1f, functionName = "hide" });
		game.AnimalsAnimPart1 = Hidden ("AnimalsAnimPart1");
		game.AnimalsAnimPart2 = Hidden ("AnimalsAnimPart2");
		game.EggsAnimPart1 = Hidden ("EggsAnimPart1");
		game.EggsAnimPart2 = Hidden ("EggsAnimPart2");
		game.WheatStorePlace = Make ("WheatStorePlace");
		game.SellCityPlaceAnimals = Make ("SellCityPlaceAnimals");
		game.SellCityPlaceWheat = Make ("SellCityPlaceWheat");
		game.SellCityPlaceEggs = Make ("SellCityPlaceEggs");
		game.truckAssets = Make ("TruckAssets");
		game.HayStockAnimation = Make ("HayStockAnimation");
		game.EggsSaleAnimation = Make ("EggsSaleAnimation");
		game.tralliParticle = Make ("TralliParticle");
		game.UserNameText = Make ("UserName").AddComponent<TextMesh> ();
		game.rccMainCamera = Make ("RccMainCamera");
		game.aListener = game.rccMainCamera.AddComponent<AudioListener> ();
		game.GameSounds = Make ("Sounds").AddComponent<SoundController> ();
		// The clip is set while the scene is being built, so SoundController.Awake finds it when
		// it runs at wake and makes the button source.
		game.GameSounds.ButtonAudioClip = new AudioClip ();
		game.loading = Make ("Loading");
		game.HarvestMenu = Make ("HarvestMenu");
		game.HarvestStat = Make ("HarvestStat");
		game.Manual = Make ("Manual");
		game.ObjectiveMenu = Make ("ObjectiveMenu");
		// The points are named MapPoint0 to MapPoint23 and the arrows Arrow0 to Arrow7. Host.Named
		// returns the first object with a given name, so a repeated name reaches only the first.
		game.MapPoints = new GameObject[24];
		for (int i = 0; i < game.MapPoints.Length; i++)
			game.MapPoints [i] = Make ("MapPoint" + i);
		game.Arrows = new GameObject[8];
		for (int i = 0; i < game.Arrows.Length; i++)
			game.Arrows [i] = Make ("Arrow" + i);
		game.CropMaterials = new[] { new Material (), new Material () };
		game.WheatTexture = new Texture { name = "Wheat" };
		game.RiceTexture = new Texture { name = "Rice" };

		// The pick places: the trolley or the van parks inside.
		GameObject hensFarm = Make ("HensFarm");
		// The animal place and both asset places share the farm and these two positions. The
		// trolley-tractor position is also each level's TransportPosition.
		Transform tractorTralliPos = At ("TractorTralliLoadPosition", 30, 30);
		Transform tralliPos = At ("TralliLoadPosition", 30, 26);
		game.AnimalsPickPlace = Touching ("AnimalsPickPlace");
		AnimalsController animals = game.AnimalsPickPlace.AddComponent<AnimalsController> ();
		animals.gController = game;
		animals.parking = Make ("AnimalsPickPlaceParking", game.AnimalsPickPlace);
		animals.stopImageObj = Make ("AnimalsPickPlaceStopImage", animals.parking);
		animals.TTralliPos = tractorTralliPos;
		animals.TralliPos = tralliPos;
		animals.HensFarm = hensFarm;
		game.AssetsPickPlace = AssetsPlace ("AssetsPickPlace", game, hensFarm, tractorTralliPos, tralliPos).gameObject;
		game.WheatBagsPickPlace = AssetsPlace ("WheatBagsPickPlace", game, hensFarm, tractorTralliPos, tralliPos).gameObject;

		// The tractor's machines: each hangs on an attacher at the back of the tractor.
		GameObject attacher = Touching ("TractorAttacher", game.Tractor, "TAttacher");
		// The plough and the seed drill sit under Machines. Their attachers and connectors are
		// children of the tractor's TAttacher object.
		GameObject machines = Make ("Machines");
		GameObject plough = Touching ("Plough", machines);
		plough.AddComponent<Rigidbody> ();
		HullMachineController hull = plough.AddComponent<HullMachineController> ();
		hull.HullMachine = plough;
		hull.HullAttacher = Make ("HullAttacher", attacher);
		Animated (hull.HullAttacher, 0.8f, "HullUpAnim", "HullDownAnim");
		hull.HullConnector = Make ("HullConnector", attacher);
		hull.close = Make ("HullClose");
		hull.open = Make ("HullOpen");
		hull.Tractor = game.Tractor;
		hull.Machines = machines;
		hull.hullAttachBtn = Make ("HullAttachBtn");
		hull.hullUpDownBtn = Make ("HullUpDownBtn");
		hull.gController = game;
		hull.TrHandler = game.Tractor.AddComponent<TracterHandler> ();
		hull.statusBarControll = Make ("HullStatus");
		hull.statusBar = Make ("HullStatusBar", hull.statusBarControll);
		hull.cultivatedImage = new Sprite ();
		hull.TimerController = game.TimerController;
		hull.DestroyParticl = Make ("DestroyParticle", plough);
		// Cultivate gets OnTriggerStay while it touches a field tagged rawMaterial and copies
		// Hull.isHullDown into isCultivating. After the event "enter Cultivator Field0", it stays
		// true on each frame that the plough is down.
		Touching ("Cultivator", plough, "Cultivator").AddComponent<Cultivate> ().Hull = hull;

		GameObject seedDrill = Touching ("SeedDrill", machines);
		seedDrill.AddComponent<Rigidbody> ();
		DrillMachineController drill = seedDrill.AddComponent<DrillMachineController> ();
		drill.DrillMachine = seedDrill;
		drill.DrillAttacher = Make ("DrillAttacher", attacher);
		Animated (drill.DrillAttacher, 0.8f, "DrillUpAnim", "DrillDownAnim");
		drill.DrillConnector = Make ("DrillConnector", attacher);
		drill.close = Make ("DrillClose");
		drill.open = Make ("DrillOpen");
		drill.Machines = machines;
		drill.drillAttachBtn = Make ("DrillAttachBtn");
		drill.drillUpDownBtn = Make ("DrillUpDownBtn");
		drill.gController = game;
		drill.statusControll = Make ("DrillStatus");
		drill.statusBar = Make ("DrillStatusBar", drill.statusControll);
		drill.statusBar.AddComponent<Image> ();
		// Crops to sow, each with its seedling hidden until the drill passes.
		GameObject emptyCrops = Make ("EmptyCrops");
		// Four crops tagged DrillCrop, each with an inactive child seedling; Crop0 holds
		// Crop0Seedling. Every level shares this EmptyCrops.
		for (int i = 0; i < 4; i++)
			Hidden ("Crop" + i + "Seedling", Touching ("Crop" + i, emptyCrops, "DrillCrop"));

		Transform playerPosition = At ("PlayerPosition", 0, 5);
		// One level per LevelTasks entry, eleven in all, which matches the TotalLevels that
		// Program stores. Each level gets its own Field tagged rawMaterial.
		game.Levels = new LevelInfo[LevelTasks.Length];
		for (int i = 0; i < LevelTasks.Length; i++) {
			game.Levels [i] = new LevelInfo {
				Field = Touching ("Field" + i, null, "rawMaterial"), EmptyCrops = emptyCrops, MinHullTime = 5,
				MinCropsToDrill = 2, playerPosition = playerPosition, TransportPosition = tractorTralliPos,
				LevelFuel = 1, LevelText = "Level " + i
			};
			// Reflection sets the LevelInfo field named by the task to true: level 1 gets
			// doesHull, and so does level 9. For a name with no public field, GetField returns
			// null and SetValue throws, which ends the build.
			typeof(LevelInfo).GetField (LevelTasks [i]).SetValue (game.Levels [i], true);
		}

		FuelConsumption fuel = Make ("Fuel").AddComponent<FuelConsumption> ();
		fuel.gController = game;
		fuel.FuelText = Make ("FuelText").AddComponent<Text> ();
		fuel.Fuel = 1;

		GPHelpController gpHelp = Make ("GPHelp").AddComponent<GPHelpController> ();
		gpHelp.HelpMenu = Make ("HelpMenu");
		Animated (gpHelp.HelpMenu, 0.5f, "DialogAnimShow", "DialogAnimHide");
		gpHelp.HelpBtn = Make ("HelpBtn");
		gpHelp.CloseBtn = Make ("CloseBtn");

		HelpController help = Make ("Help").AddComponent<HelpController> ();
		help.RaceHelp = Make ("RaceHelp");
		help.ExcavatorModeSwitchHelp = Make ("ExcavatorModeSwitchHelp");
		help.ExGearBoxHelp = Make ("ExGearBoxHelp");
		help.TruckGearBoxHelp = Make ("TruckGearBoxHelp");
		help.AboutDirtHelp = Make ("AboutDirtHelp");
		help.gPController = game;

		ArrowControl left = Make ("LeftArrow").AddComponent<ArrowControl> ();
		ArrowControl right = Make ("RightArrow").AddComponent<ArrowControl> ();
		// The left arrow carries -1 and the right carries 1. Each holds the other's object, and
		// both drive the tractor.
		left.DestinValue = -1;
		right.DestinValue = 1;
		left.TheOtherArrow = right.gameObject;
		right.TheOtherArrow = left.gameObject;
		left.InputController = right.InputController = game.Tractor;

		Make ("Skidmarks").AddComponent<Skidmarks> ();

		GameObject ads = Make ("AdInitializer");
		// Host.Message calls the named method on every component that has it, so ad messages sent
		// to this object reach AdNetwork.
		ads.AddComponent<AdInitializerJS> ();
		ads.AddComponent<AdCallingTestJS> ();
		ads.AddComponent<AdNetwork> ();
	}
}
