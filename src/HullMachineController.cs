/*
 * Lets a tractor attach a hull machine, lower it and work a field, tracking progress on a status
 * bar. Trigger contact with a TAttacher object offers the attach button. Attaching parents the
 * machine to HullAttacher, freezes its physics and raises it, and detaching drops it back under
 * gravity. On hull levels, FixedUpdate adds the tractor's travel distance each step while the
 * Cultivate component on the Cultivator-tagged object reports cultivating, and passing the level's
 * MinHullTime queues ShowGameComplete. Level numbers 1 and 9 get their own objective text, map
 * point and guide arrows on attach.
 */
using UnityEngine;
using UnityEngine.UI;

public class HullMachineController : MonoBehaviour
{
    private bool isHullAttach;
    public bool isHullDown;
    public GameObject HullMachine;
    public GameObject HullAttacher;
    public GameObject close;
    public GameObject open;
    public GameObject Tractor;
    public GameObject Machines;
    public GameObject hullAttachBtn;
    public GameObject hullUpDownBtn;
    public GameObject HullConnector;
    public GamePlayController gController;
    public TracterHandler TrHandler;
    public GameObject statusBar;
    public GameObject statusBarControll;
    public Sprite cultivatedImage;
    /// <summary>
    /// Whole-number copy of the accumulated distance, taken before each step's addition and used to
    /// draw the bar.
    /// </summary>
    int CurrentFarmStatus;
    /// <summary>
    /// Sum of distances driven while cultivating, compared against the level's MinHullTime.
    /// </summary>
    float TimeSpendOnTractorizing;
    float MaxFarmStatus;

    public Timer TimerController;
    public GameObject DestroyParticl;
   
              
    public HullMachineController()
    {
        // Default until Start or FixedUpdate sets it to MinHullTime on hull levels.
        MaxFarmStatus = 100;
    }
    public void Start()
    {
        close.SetActive(false);
        open.SetActive(false);
        isHullAttach = false;
        isHullDown = false;
        hullAttachBtn.SetActive(false);
        hullUpDownBtn.SetActive(false);
        HullConnector.SetActive(false);
        HullMachine.GetComponent<Rigidbody>().isKinematic = false;
        HullMachine.GetComponent<Rigidbody>().useGravity = true;
        statusBarControll.SetActive(false);
        // The machine falls under gravity for half a second before HullTankReset freezes it in
        // place.
        Invoke("HullTankReset", 0.5f);
        if (DestroyParticl)
            DestroyParticl.SetActive(false);
        if (gController.SelectedLevelInfo.doesHull)
        {
            Debug.Log("Selected Level doesHull");
            Debug.Log(gController.SelectedLevelInfo.Field + "Field name");
            gController.SelectedLevelInfo.Field.SetActive(true);
            gController.isTruckDriveModeEnabled = true;
            CurrentFarmStatus = 0;
            MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
            statusBar.transform.localScale = new Vector3(CurrentFarmStatus, 1f, 1f);
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (!(isHullAttach) && other.gameObject.CompareTag("TAttacher"))
        {
            hullAttachBtn.SetActive(true);
            close.SetActive(true);
            open.SetActive(false);
            if(gController.SelectedLevelInfo.doesHull)
                statusBarControll.SetActive(true);
        }
        // Moves DestroyParticl under the raw-material object being touched, so it follows that
        // object.
        if (other.CompareTag("rawMaterial"))
        {
            if(DestroyParticl)
                DestroyParticl.transform.parent= other.gameObject.transform;
        }
    }


    public void OnTriggerExit(Collider other)
    {
        // Only an unattached machine hides the attach button when the attacher leaves; an attached
        // one keeps it for detaching.
        if (!(isHullAttach) && other.gameObject.CompareTag("TAttacher"))
        {
            hullAttachBtn.SetActive(false);
             if(gController.SelectedLevelInfo.doesHull)
                statusBarControll.SetActive(false);
        }
    }

    public void HullAttachBtnClick()
    {
        if (!isHullAttach)
        {
            isHullAttach = true;
            HullMachine.transform.parent = HullAttacher.transform;
            HullMachine.transform.position = HullConnector.transform.position;
            HullMachine.transform.rotation = HullConnector.transform.rotation;
            HullAttacher.GetComponent<Animation>().Play("HullUpAnim");
            hullUpDownBtn.SetActive(true);
            HullConnector.SetActive(true);
            // Kinematic and without gravity, the machine stays on HullConnector's pose under
            // HullAttacher instead of falling away.
            HullMachine.GetComponent<Rigidbody>().isKinematic = true;
            HullMachine.GetComponent<Rigidbody>().useGravity = false;
            close.SetActive(false);
            open.SetActive(true);
            if (gController.SelectedLevelInfo.doesHull)
            {
                if (PlayerPrefs.GetInt("LevelNo") == 1)
                {
                    gController.ObjectiveText.text = "Now Plough Your Field";
                    gController.HideLastSelectedMapPoint();
                    gController.EnableMapPointWithIndex(9);
                    gController.DisableArrowsWithIndex(4);
                    gController.EnableArrowWithIndex(5);
                }
                if (PlayerPrefs.GetInt("LevelNo") == 9)
                {
                    gController.ObjectiveText.text = "Congratulations. You Have Acquired Another Land. Now Plough On Both Lands";
                    gController.HideLastSelectedMapPoint();
                    gController.EnableMapPointWithIndex(14);
                    gController.DisableArrowsWithIndex(4);
                    gController.EnableArrowWithIndex(7);
                }
               
            }
        }
        else
        {
            isHullAttach = false;
            gController.DisableArrowsWithIndex(4);
            HullMachine.transform.parent = Machines.transform;
            hullUpDownBtn.SetActive(false);
            isHullDown = false;
            // Any running raise or lower clip is stopped before the machine is released under
            // gravity.
            if (HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim") ||
                HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim"))
                HullAttacher.GetComponent<Animation>().Stop();
            HullConnector.SetActive(false);
            HullMachine.GetComponent<Rigidbody>().isKinematic = false;
            HullMachine.GetComponent<Rigidbody>().useGravity = true;
            Invoke("HullTankReset", 0.5f);
            close.SetActive(true);
            open.SetActive(false);
        }
    }

    public void HullTankReset()
    {
        HullMachine.GetComponent<Rigidbody>().isKinematic = true;
        HullMachine.GetComponent<Rigidbody>().useGravity = false;
        HullAttacher.SetActive(true);
    }

    public void HullUpDownClick()
    {
        if (!(isHullDown))
        {
            // Clicks are ignored while either clip plays. Lowering sets isHullDown through
            // DownCutter after 0.8 seconds, but raising clears it at once.
            if (!(HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim")) &&
                !(HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim")))
            {
                HullAttacher.GetComponent<Animation>().Play("HullDownAnim");
                Invoke("DownCutter", 0.8f);
            }
       }
        else
        {
            if (!(HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim")) &&
                !(HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim")))
            {
                HullAttacher.GetComponent<Animation>().Play("HullUpAnim");
                isHullDown = false;
            }
               
        }
    }

	public void DownCutter(){
		isHullDown = true;      
	}

    public void FixedUpdate()
    {
        if (gController.SelectedLevelInfo.doesHull)
        {
            Debug.Log("Fixed Update hull calling");
            // Speed times the step's time gives the distance moved this step; for example, 5 units
            // per second over 0.02 seconds is 0.1.
            float distance = Tractor.GetComponent<Rigidbody>().velocity.magnitude * Time.deltaTime;
            GameObject cultivator = GameObject.FindGameObjectWithTag("Cultivator");
            Cultivate cult = cultivator.GetComponent(typeof(Cultivate)) as Cultivate;
            // Distance is only added while the cultivator is working, and FarmStatus still runs
            // every step either way.
            if (cult.isCultivating == true)
            {
                if (PlayerPrefs.GetInt("LevelNo") == 1)
                    gController.DisableArrowsWithIndex(5);
                // CurrentFarmStatus is truncated from the total before this step's distance is
                // added, so the bar lags by one step.
                CurrentFarmStatus = (int)TimeSpendOnTractorizing;
                MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
                float spentBefore = TimeSpendOnTractorizing;
                TimeSpendOnTractorizing += distance;
                // Only the step that passes MinHullTime queues the completion call.
                if (spentBefore <= MaxFarmStatus && TimeSpendOnTractorizing > MaxFarmStatus)
                {
                    // With MinHullTime 50, a step from 49.9 to 50.1 passes both tests and queues
                    // completion. Later steps start above 50 and fail the first test.
                    gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
                    Invoke("HullGameCompleted", 1.0f);
                }
            }
            FarmStatus();
        }
    }

    public void HullGameCompleted()
    {
        gController.ShowGameComplete(); 
    }


    public void FarmStatus()
    {
        Debug.Log("Farm status method calling");
        if (CurrentFarmStatus <= MaxFarmStatus)
        {
            Debug.Log("Farm status method calling inside check");
            // MaxFarmStatus is a float, so 25 of 50 gives a width of 0.5. Once the whole-number
            // status exceeds the maximum, the bar is no longer updated.
            float percentage = CurrentFarmStatus/MaxFarmStatus;
            if(statusBar)
                statusBar.transform.localScale = new Vector3(percentage, 1f, 1f);
            if(CurrentFarmStatus>=MaxFarmStatus)
                statusBar.transform.localScale =new Vector3(1f, 1f, 1f);
        }
    }
    public void Main()
    {
    }
}
