/*
 * Drives one gameplay scene. Start reads the sound setting, level number and user name from
 * PlayerPrefs, resets the UI and pick-up points, shows the chosen level's field and picks the
 * wheat or rice texture. LevelInfo flags decide the objective text and which map points and arrows
 * guide the player: InitStartingHelp does this first, then SelectingVehicleHelp each time a
 * vehicle is taken. Map points and arrows follow one rule: the Enable methods remember the last
 * index, and the HideLast methods turn only that one off. End states show a panel, request an ad
 * through the object named AdInitializer and nearly freeze time; the button handlers restore time
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlayController : MonoBehaviour
{
	public int LevelNo;
	/// <summary>
	/// Working copy of the PlayerPrefs key "lockFrom", read and raised by FinalGameComplete.
	/// </summary>
	private int lockFrom;
	/// <summary>
	/// Indexed by LevelNo. InitLevels reads Levels[LevelNo] without a range check, so the array
	/// must cover every saved level number.
	/// </summary>
	public LevelInfo[] Levels;
	public GameObject SelectedCar;
	public LevelInfo SelectedLevelInfo;
	public GameObject GameCompleteController;
	public GameObject GameOverController;
	public Text ObjectiveText;
	public GameObject PausedController;
	public GameObject OutOfFuelController;
	public Timer TimerController;
	public GameObject Tralli;
	public GameObject TractorTralli;
	public GameObject Tractor;
	public GameObject Threshor;
	public GameObject Van;
	public CarMain VehiclesController;
	public bool isTruckDriveModeEnabled;
	public Transform ThreshorPositionForWheat;
	public Transform CutterPositionForWheat;
	public GameObject ShadePositionForWheat;
	public GameObject MapCameraRef;
	public GameObject RccMainCanvas;
	public GameObject GameControlCanvas;
	public GameObject Cutter;
	public GameObject BlackOut;
	public GameObject AnimalsAnimPart1;
	public GameObject AnimalsAnimPart2;
	public GameObject EggsAnimPart1;
	public GameObject EggsAnimPart2;
	public GameObject AnimalsPickPlace;
	public GameObject WheatStorePlace;
	public GameObject SellCityPlaceAnimals;
	public GameObject SellCityPlaceWheat;
	public GameObject SellCityPlaceEggs;
	public GameObject truckAssets;
	public GameObject HayStockAnimation;
	public GameObject EggsSaleAnimation;
	public GameObject AssetsPickPlace;
	public GameObject tralliParticle;
	public GameObject WheatBagsPickPlace;
	public TextMesh UserNameText;
	public AudioListener aListener;
	public SoundController GameSounds;
	public GameObject loading;
	public GameObject HarvestMenu;
	public GameObject HarvestStat;
	public GameObject []MapPoints;
	/// <summary>
	/// Index last shown by EnableMapPointWithIndex, which HideLastSelectedMapPoint turns off. It
	/// starts at its inspector value, 0 by default.
	/// </summary>
	public int LastSelectedMapPoint;
	public GameObject []Arrows;
	public int LastSelectedArrowPoint;	
	public Material[] CropMaterials;
	public Texture WheatTexture;
	public Texture RiceTexture;

	/// <summary>
	/// Set when a transport run reaches its selling stage; AnimalsController sets isAnimalsSell.
	/// Start clears all three.
	/// </summary>
	public bool isAnimalsSell;
	public bool isWheatSell;
	public bool isEggsSell;

	public GameObject Manual;
	public GameObject ObjectiveMenu;
	public GameObject rccMainCamera;

	public virtual void Start ()
	{
		isAnimalsSell = false;
		isWheatSell = false;
		isEggsSell = false;
		
		// Hides every map point and arrow so only the ones the level's guidance enables are
		// visible; null entries are skipped.
		if(MapPoints!=null)
		{
			for(int i=0;i<MapPoints.Length;i++)
			{
				if(MapPoints[i]!=null)
				{
					MapPoints[i].SetActive(false);
				}
			}
		}
		
		if(Arrows!=null)
		{
			for(int i=0;i<Arrows.Length;i++)
			{
				if(Arrows[i]!=null)
				{
					Arrows[i].SetActive(false);
				}
			}
		}
		
		
		// A stored GameSounds of 0, which is also the result when the key is missing, means sound
		// on; any other value disables the listener.
		if(PlayerPrefs.GetInt("GameSounds")==0)
		{
			aListener.enabled=true;
		}
		else
		{
			aListener.enabled=false;
		}	
		
		loading.SetActive(false);	
		// A missing key gives level 0.
		LevelNo=PlayerPrefs.GetInt("LevelNo") ;
		Debug.Log("GamePlay Level "+LevelNo);
		ObjectiveMenu.SetActive(true);
		string playerName=PlayerPrefs.GetString("UserName");
		UserNameText.text=playerName+"";
		
		// InitValues must run before InitLevels, because InitLevels turns back on the pick-up
		// places and shade that InitValues has just hidden.
		InitValues ();
		InitLevels ();
		for(int i=0;i<CropMaterials.Length;i++)
		{
			// Reads the saved level, which equals LevelNo here. For example, level 9 gets the
			// wheat texture and level 10 gets rice.
			if(PlayerPrefs.GetInt("LevelNo")<10)
			{				
				Debug.Log("Setting wheat texture");
				CropMaterials[i].mainTexture=WheatTexture;
			}
			else
			{		
				CropMaterials[i].mainTexture=RiceTexture;	
				Debug.Log("Setting rice texture");			
			}
		}
	}	
	
	/// <summary>
	/// Swaps the objective menu for the manual panel.
	/// </summary>
	public virtual void yesClick()
	{
		ObjectiveMenu.SetActive(false);
		Manual.SetActive(true);		
	}

	public virtual void ComeInScene ()
	{
		ObjectiveMenu.SetActive(false);
	}


	/// <summary>
	/// Taking a vehicle cancels the hold that DisSelectingVehicle started, then updates the
	/// guidance for the vehicle index.
	/// </summary>
	public virtual void SelectingVehicle (int index)
	{
		CancelInvoke ("Stoppingehicle");
		SelectingVehicleHelp (index);
	}

	/// <summary>
	/// Every matching block runs in order, so if a level sets several flags, the last matching text
	/// and map point win. For example, a cultivateAndStore level with index 2 hides point 0 and the
	/// last point, shows point 4 and opens the harvest menu and stats.
	/// </summary>
	public virtual void SelectingVehicleHelp (int index)
	{
		if (SelectedLevelInfo.doesCultivates && index == 2) {
			ObjectiveText.text = "Attach Cutter with Harvester";
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (4);
			
			HideLastSelectedArrowPoint ();
			EnableArrowWithIndex (0);
		}

		if (SelectedLevelInfo.doesHull && index == 3) {
			
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (7);
			
			HideLastSelectedArrowPoint ();
			EnableArrowWithIndex (4);				
			ObjectiveText.text = "Attach Blade on the back of Tractor";
		}

		if (SelectedLevelInfo.dropWheatStorageHouse && index == 0) {
			ObjectiveText.text = "Find Red Spot and go under the Harvest Pipe to Fill Your Trolly with Wheat";
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (19);
		}

		if (SelectedLevelInfo.doesDrill && index == 3) {
			ObjectiveText.text = "Attach Drill Machine on the back of Tractor";
			
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (6);
			
			HideLastSelectedArrowPoint ();
			EnableArrowWithIndex (3);
		}

		if (SelectedLevelInfo.animalsTransport && index == 1) {
			ObjectiveText.text = "Find Red Spot and Load Animals in Pickup Van";

			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (18);
		}

		if (SelectedLevelInfo.doesWater && index == 3) {
			ObjectiveText.text = "Attach Water Tank on the back of Tractor";
			
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (8);
			
			HideLastSelectedArrowPoint ();
			EnableArrowWithIndex (2);
		}

		if (SelectedLevelInfo.doesSpray && index == 3) {
			ObjectiveText.text = "Attach Chemical Spray Machine on the back of Tractor";
			
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (5);
			
			HideLastSelectedArrowPoint ();
			EnableArrowWithIndex (1);
		}

		if (SelectedLevelInfo.assetsTransport && index == 1) {
			ObjectiveText.text = "Find Red Spot and Load Eggs in Pickup Van";
			
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (22);
		}

		if (SelectedLevelInfo.cultivateAndStore && index == 2) {
			ObjectiveText.text = "Attach Cutter with Harvest";
			// Hides point 0 directly as well as the last selected point, since the two can differ.
			DisableMapPointWithIndex (0);
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (4);
			
			HarvestMenu.SetActive (true);
			HarvestStat.SetActive (true);
		}

		// With index 0, this only changes the text and hides the harvest UI; no map point moves.
		if (SelectedLevelInfo.cultivateAndStore && index == 0) {
			ObjectiveText.text = "Drive Tractor Trolly to Wheat Store House to store your Wheat";
			
			HarvestMenu.SetActive (false);
			HarvestStat.SetActive (false);
		}

		if (SelectedLevelInfo.wheatTransport && index == 0) {
			ObjectiveText.text = "Find Red Spot and Load Wheat Bags in Trolly";
			HideLastSelectedMapPoint ();
			EnableMapPointWithIndex (23);
		}		
	}

	public virtual void DisSelectingVehicle ()
	{
		// Repeats every 0.1 s, holding the vehicle at full reverse input, until SelectingVehicle
		// takes a vehicle again.
		InvokeRepeating ("Stoppingehicle", 0.1f, 0.1f);
	}

	public virtual void Stoppingehicle ()
	{
		VehiclesController.SetVerticalInput (-10);
	}

	/// <summary>
	/// Hides every end-state panel and every pick-up, sell and store point, and clears truck drive
	/// mode, so each level starts from the same state.
	/// </summary>
	public virtual void InitValues ()
	{
		WheatBagsPickPlace.SetActive (false);
		tralliParticle.SetActive (false);
		AssetsPickPlace.SetActive (false);
		SellCityPlaceAnimals.SetActive (false);
		SellCityPlaceWheat.SetActive (false);
		SellCityPlaceEggs.SetActive (false);
		WheatStorePlace.SetActive (false);
		truckAssets.SetActive (false);		
		AnimalsPickPlace.SetActive (false);
		ShadePositionForWheat.SetActive (false);
		OutOfFuelController.SetActive (false);
		GameOverController.SetActive (false);		
		GameCompleteController.SetActive (false);
		PausedController.SetActive (false);
		isTruckDriveModeEnabled = false;
	}

	/// <summary>
	/// There is no bounds check, so an index beyond MapPoints throws. The index is stored even for
	/// a null entry, so the next HideLastSelectedMapPoint targets it.
	/// </summary>
	public virtual void EnableMapPointWithIndex (int ind)
	{
		if(MapPoints[ind]!=null)
		{
			MapPoints[ind].SetActive(true);
		}		
		LastSelectedMapPoint=ind;
	}

	/// <summary>
	/// Leaves LastSelectedMapPoint unchanged, so HideLastSelectedMapPoint still aims at its old
	/// index.
	/// </summary>
	public virtual void DisableMapPointWithIndex (int ind)
	{
		if(MapPoints[ind]!=null)
		{
			MapPoints[ind].SetActive(false);
		}
	}

	/// <summary>
	/// Only one point is tracked, so a point shown before the last Enable call stays visible unless
	/// it is disabled by index.
	/// </summary>
	public virtual void HideLastSelectedMapPoint ()
	{
		if(MapPoints[LastSelectedMapPoint]!=null)
		{
			MapPoints[LastSelectedMapPoint].SetActive(false);
		}
	}

	/// <summary>
	/// Follows the same rule as map points: ind is remembered for HideLastSelectedArrowPoint.
	/// </summary>
	public virtual void EnableArrowWithIndex (int ind)
	{
		if(Arrows[ind]!=null)
		{
			Arrows[ind].SetActive(true);
		}
		LastSelectedArrowPoint=ind;
	}

	public virtual void DisableArrowsWithIndex (int ind)
	{
		if(Arrows[ind]!=null)
		{
			Arrows[ind].SetActive(false);
		}
	}

	public virtual void HideLastSelectedArrowPoint ()
	{
		if(Arrows[LastSelectedArrowPoint]!=null)
		{
			Arrows[LastSelectedArrowPoint].SetActive(false);
		}
	}

	/// <summary>
	/// Blocks run in order, and each may overwrite the objective text that InitLevels set. A
	/// cultivateAndStore level hides point 1, and a wheatTransport level shows it.
	/// </summary>
	public virtual void InitStartingHelp ()
	{
		if (SelectedLevelInfo.doesCultivates) {
			ObjectiveText.text = "Go and Drive Harvester";
			EnableMapPointWithIndex (0);
		}

		if (SelectedLevelInfo.doesHull) {
			EnableMapPointWithIndex (2);
			ObjectiveText.text = "Go and Drive Tractor";
		}

		if (SelectedLevelInfo.dropWheatStorageHouse) {
			ObjectiveText.text = "Go and Drive Tractor Trolly";
			EnableMapPointWithIndex (1);
			Debug.Log("Tractor Trallu Also");
		}

		if (SelectedLevelInfo.doesDrill) {
			ObjectiveText.text = "Go and Drive Tractor";
			EnableMapPointWithIndex (2);
		}

		if (SelectedLevelInfo.animalsTransport) {
			ObjectiveText.text = "Go and Drive Pickup Van";
			EnableMapPointWithIndex (3);
		}

		if (SelectedLevelInfo.doesWater) {
			EnableMapPointWithIndex (2);
			ObjectiveText.text = "Go and Drive Tractor";
		}

		if (SelectedLevelInfo.doesSpray) {
			EnableMapPointWithIndex (2);
			ObjectiveText.text = "Go and Drive Tractor";
		}

		if (SelectedLevelInfo.assetsTransport) {
			EnableMapPointWithIndex (3);
			ObjectiveText.text = "Go and Drive Pickup Van";
		}

		if (SelectedLevelInfo.cultivateAndStore) {
			ObjectiveText.text = "Go and Drive Harvester";
			DisableMapPointWithIndex (1);
		}

		if (SelectedLevelInfo.wheatTransport) {
			EnableMapPointWithIndex (1);
			ObjectiveText.text = "Go and Drive Tractor Trolly";
		}
	}

	/// <summary>
	/// Shows only the selected level's field. Other fields are skipped when null, but the selected
	/// level's Field must be set. For example, LevelNo 2 with 5 levels hides fields 0, 1, 3 and 4.
	/// </summary>
	public virtual void InitLevels ()
	{
		Debug.Log("Level No is "+LevelNo);
		for (int i=0; i<Levels.Length; i++) {
			LevelInfo level = Levels [i];
			if (i != LevelNo) {
				if (level.Field != null) {
					level.Field.SetActive (false);
				}
					
			} else {
				Debug.Log("Level field name "+level.Field);
				level.Field.SetActive (true);
			}
		}
		SelectedLevelInfo = Levels [LevelNo];
		ObjectiveText.text = SelectedLevelInfo.LevelText;
		InitStartingHelp ();

		// Levels that drop wheat at the store house without cultivating move the thresher and
		// cutter to their wheat poses and show the shade.
		if (SelectedLevelInfo.dropWheatStorageHouse && (!SelectedLevelInfo.cultivateAndStore)) {
			Threshor.transform.position = ThreshorPositionForWheat.position;
			Threshor.transform.rotation = ThreshorPositionForWheat.rotation;

			Cutter.transform.position = CutterPositionForWheat.position;
			Cutter.transform.rotation = CutterPositionForWheat.rotation;
			ShadePositionForWheat.SetActive (true);
		}

		// Records whether any transport flag is set, while showing the matching pick-up place.
		bool isTruckDriveEnable = false;

		if (SelectedLevelInfo.animalsTransport) {
			isTruckDriveEnable = true;
			AnimalsPickPlace.SetActive (true);
		}

		if (SelectedLevelInfo.assetsTransport) {
			isTruckDriveEnable = true;
			AssetsPickPlace.SetActive (true);
		}

		if (SelectedLevelInfo.wheatTransport) {
			isTruckDriveEnable = true;
			WheatBagsPickPlace.SetActive (true);
		}

		if (isTruckDriveEnable && SelectedLevelInfo.TransportPosition) 
		{
		}
	}
		
	/// <summary>
	/// Copies the level's spawn pose onto the player; the level's playerPosition must be set.
	/// </summary>
	public virtual void initPlayerPosition (GameObject player)
	{
		if (SelectedLevelInfo != null && player) {
			player.transform.position = SelectedLevelInfo.playerPosition.position;
			player.transform.rotation = SelectedLevelInfo.playerPosition.rotation;
		}
	}

	public virtual void ShowGameComplete ()
	{
		// Invoke runs on scaled time, so the 1 s delay stretches if timeScale is lowered first.
		Invoke ("FinalGameComplete", 1f);
	}

	public virtual void FinalGameComplete ()
	{
		// Unlocks one more level only when the finished level is at or past lockFrom and is not
		// the last. For example, with TotalLevels 10 and lockFrom 3, LevelNo 3 raises lockFrom to
		// 4, while LevelNo 9 changes nothing.
		lockFrom=PlayerPrefs.GetInt("lockFrom");
		if(lockFrom<=LevelNo && LevelNo<(PlayerPrefs.GetInt("TotalLevels")-1))
		{
			lockFrom++;
			PlayerPrefs.SetInt("lockFrom",lockFrom);	
		}

		GameCompleteController.SetActive (true);
		// Needs an active object named AdInitializer in the scene; its component is asked for the
		// completion-screen ad.
		GameObject.Find("AdInitializer").SendMessage("ShowGameCompleteScreenAddNonStatic");
		// A near-zero timeScale all but stops physics and scaled timers; Next, Restart and Home
		// set it back to 1 before loading.
		Time.timeScale = 0.000001f;
	}

	public virtual void GameOver ()
	{
		GameOverController.SetActive (true);
		// A lost level ends as running out of fuel does: nothing is unlocked.
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001f;
	}

	public virtual void OutOfFuel ()
	{
		OutOfFuelController.SetActive (true);
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001f;
	}

	public virtual void TimesUp ()
	{
	}

	public virtual void PausedClick ()
	{
		GameSounds.ButtonAudioSource.Play ();
		// Pause uses 0.0001, and ResumedClick restores 1.
		Time.timeScale = 0.0001f;
		PausedController.SetActive (true);
		GameObject.Find("AdInitializer").SendMessage("ShowGamePausedAddNonStatic");
	}

	public virtual void ResumedClick ()
	{
		GameSounds.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		PausedController.SetActive (false);
	}

    public virtual void RestartClick ()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		// Reloads GamePlay with the same saved LevelNo, so Start rebuilds the level.
		Application.LoadLevel("GamePlay");
	}

	public virtual void NextClick ()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		LevelNo++;
		// Clamps to the last level index. For example, with TotalLevels 10 and LevelNo 9, the
		// incremented 10 becomes 9, replaying the last level.
		if (LevelNo > (PlayerPrefs.GetInt("TotalLevels")-1))
		{
			LevelNo = (PlayerPrefs.GetInt("TotalLevels")-1);
		}
		Debug.Log ("Starting Level No "+LevelNo+" On Next Button Click");
		PlayerPrefs.SetInt("LevelNo",LevelNo);
		Application.LoadLevel("GamePlay");
	}

	public virtual void HomeClick ()
	{
		loading.SetActive(true);
		GameSounds.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		Application.LoadLevel ("LevelSelection");
		GameObject.Find("AdInitializer").SendMessage("ShowBackToMainMenuScreenAddNonStatic");
	}

	/// <summary>
	/// Stores the vehicle that RacePressed, RaceUnPressed and TgleGear message; those throw while
	/// it is null.
	/// </summary>
	public virtual void selectedVehicle (GameObject  obj) 
	{
		Debug.Log ("Selecting vehicle for gameplay controller");
		SelectedCar = obj;
	}

	public virtual void RacePressed ()
	{
		SelectedCar.SendMessage ("RaceDidPressed");
	}

	public virtual void RaceUnPressed ()
	{
		SelectedCar.SendMessage ("RaceDidUnPressed");
	}

	public virtual void TgleGear ()
	{
		SelectedCar.SendMessage ("ToggleGear");
	}

	public virtual void Main ()
	{
	}
}
