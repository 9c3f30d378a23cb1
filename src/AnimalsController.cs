/*
 * Runs the animal pickup point. While an object tagged TractorTralli stays in the trigger, a bar
 * (stopImageObj scaled along X) fills by 0.01 every 0.05 s, and leaving the trigger resets it.
 * When the bar is full, the point hides itself and shows BlackOut. If the level transports
 * animals, it also sets the sell objective on GamePlayController. A chain of Invoke calls then
 * plays two animation parts, 5.9 s and 4.5 s apart, before restoring vehicles, cameras and UI and
 * showing the city sell point.
 */
using UnityEngine;

public class AnimalsController : MonoBehaviour {

	public GameObject stopImageObj;
	public GameObject parking;
	public bool isVehicleStop;
	public float parkingScale;
	public GamePlayController gController;
	public Transform TTralliPos;
	public Transform TralliPos;
	public GameObject HensFarm;
	
	public virtual void Start ()
	{
		parking.SetActive (false);
		// Only this line checks stopImageObj for null; WaitForStop scales it without a check.
		if (stopImageObj)
			stopImageObj.transform.localScale = new Vector3 (parkingScale, 1, 1);
	}

	public virtual void Update ()
	{
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		Debug.Log ("name "+other.name);
		if (other.CompareTag ("TractorTralli")) {			
			parkingScale = 0;
			isVehicleStop = true;
			// About 100 steps of 0.01 at 0.05 s each, so the bar fills in roughly 5 s of scaled
			// time.
			InvokeRepeating ("WaitForStop", 0.05f, 0.05f);
		}
	}

	public virtual void WaitForStop ()
	{
		parkingScale += 0.01f;
		// Completion clears the flag and cancels the repeat before this object deactivates, so
		// later ticks do not run this branch again.
		if(parkingScale >= 1)	{
			parkingScale = 0;
			parking.SetActive(false);
			isVehicleStop = false;	
			CancelInvoke("WaitForStop");
			gameObject.SetActive(false);
			gController.BlackOut.SetActive(true);

			Invoke("ANimalLoadAnimation",0.1f);

			if(gController.SelectedLevelInfo.animalsTransport)
			{
				gController.ObjectiveText.text="Sell Your Animals to the City Market";
				gController.isAnimalsSell=true;
				gController.EnableMapPointWithIndex(11);
			}
		}
		
		// This also runs after the completion branch, but isVehicleStop was cleared there, so a
		// finished bar is not shown again.
		if (isVehicleStop == true) {
			parking.SetActive (true);
			stopImageObj.transform.localScale = new Vector3 (parkingScale, 1, 1);
		}
	}

	/// <summary>
	/// First stage: hides the farm, van, driving UI and map camera, then schedules part 2 after 5.9
	/// s.
	/// </summary>
	public virtual void ANimalLoadAnimation ()
	{
		HensFarm.SetActive(false);
		gController.Van.SetActive(false);	
		gController.RccMainCanvas.SetActive(false);
		gController.GameControlCanvas.SetActive(false);
		gController.MapCameraRef.SetActive(false);
		gController.AnimalsAnimPart1.SetActive (true);
		Invoke ("AnimalLoadAnimationPart2", 5.9f);
	}

	public virtual void AnimalLoadAnimationPart2 ()
	{
		HensFarm.SetActive(false);
		gController.Van.SetActive(false);	
		gController.RccMainCanvas.SetActive(false);
		gController.GameControlCanvas.SetActive(false);
		gController.MapCameraRef.SetActive(false);
		gController.AnimalsAnimPart1.SetActive (false);
		gController.AnimalsAnimPart2.SetActive (true);
		Invoke("DeactiveAnims",4.5f);
	}

	/// <summary>
	/// Restores what the first two stages hid and shows the city sell point for the animals.
	/// </summary>
	public virtual void DeactiveAnims ()
	{
		HensFarm.SetActive(true);
		gController.AnimalsAnimPart2.SetActive (false);
		gController.RccMainCanvas.SetActive(true);
		gController.GameControlCanvas.SetActive(true);
		gController.MapCameraRef.SetActive(true);
		gController.Van.SetActive(true);	
		gController.SellCityPlaceAnimals.SetActive (true);	
	}

	public virtual void OnTriggerExit (Collider other)
	{
		// Leaving before the bar fills cancels the fill and resets it to zero, so re-entering
		// starts over.
		if(other.CompareTag("TractorTralli"))
		{
			parking.SetActive(false);
			isVehicleStop=false;
			parkingScale=0;
			CancelInvoke("WaitForStop");
		}
	}

	public virtual void Main ()
	{
	}
}
