/*
 * Lets a tractor attach a drill machine and sow crops, tracking progress on a status bar. Trigger
 * contact with an object tagged TAttacher offers the attach button. Attaching parents the drill to
 * DrillAttacher, freezes its physics and plays the raise animation, and detaching drops it back
 * under gravity. With the drill lowered, each DrillCrop trigger calls DrillCrops, which advances
 * cropDrillCount and redraws the bar; when the count reaches the level's MinCropsToDrill,
 * ShowGameComplete is queued on gController. Level numbers 10 and 110 get their own objective text
 * and map-point changes on attach.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrillMachineController : MonoBehaviour
{
    private bool isDrillAttach;
    private bool isDrillDown;
    public GameObject DrillMachine;
    public GameObject DrillAttacher;
    public GameObject close;
    public GameObject open;
    public GameObject Machines;
    public GameObject drillAttachBtn;
    public GameObject drillUpDownBtn;
    public GameObject DrillConnector;
    public GamePlayController gController;
    public int CurrentFarmStatus;
    public float MaxFarmStatus;
    public GameObject statusBar;
    public GameObject statusControll;

    /// <summary>
    /// Counts crops sown. DrillCropStatus reads it before incrementing, so the displayed status
    /// trails the count by one.
    /// </summary>
    public int cropDrillCount;
    public DrillMachineController()
    {
        // Default until Start or DrillCropStatus sets it to the level's MinCropsToDrill.
        MaxFarmStatus = 100;
    }


    public void Start()
    {
        isDrillAttach = false;
        isDrillDown = false;
        drillAttachBtn.SetActive(false);
        drillUpDownBtn.SetActive(false);
        statusControll.SetActive(false);
        close.SetActive(false);
        open.SetActive(false);
        gController.SelectedLevelInfo.EmptyCrops.SetActive(false);
        if (gController.SelectedLevelInfo.doesDrill)
        {
            gController.SelectedLevelInfo.EmptyCrops.SetActive(true);
            statusBar.GetComponent<Image>().color = new Color(1f, 1f, 0, 1f);
            CurrentFarmStatus = cropDrillCount;
            MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToDrill;
            statusBar.transform.localScale = new Vector3(0, 1f, 1f);
        }
        DrillConnector.SetActive(false);
        // The drill falls under gravity for half a second before DrillTankReset freezes it,
        // letting it settle on the ground.
        DrillMachine.GetComponent<Rigidbody>().isKinematic = false;
        DrillMachine.GetComponent<Rigidbody>().useGravity = true;
        Invoke("DrillTankReset", 0.5f);

    }


    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerStay(Collider other)
    {
        Debug.Log("OnTriggerStay");
        if (!(isDrillAttach) && other.gameObject.CompareTag("TAttacher"))
        {
            drillAttachBtn.SetActive(true);
            close.SetActive(true);
            open.SetActive(false);
            
            if(gController.SelectedLevelInfo.doesDrill)
                statusControll.SetActive(true);
        }
        // Sowing happens only with the drill lowered. It activates the crop's first child and
        // destroys the touching collider component, so that crop no longer raises trigger events
        // and is counted once.
        if (other.gameObject.CompareTag("DrillCrop") && isDrillDown)
        {
            DrillCrops(other.gameObject);
            other.transform.GetChild(0).gameObject.SetActive(true);
            Destroy(other);
        }
    }

    public void DrillCrops(GameObject DCrop)
    {
        DrillCropStatus();
    }
    public void OnTriggerExit(Collider other)
    {
        // While the drill is attached the button stays visible, since only an unattached drill
        // reacts to the attacher leaving.
        if (!(isDrillAttach) && other.gameObject.CompareTag("TAttacher"))
        {
            drillAttachBtn.SetActive(false);
            if (gController.SelectedLevelInfo.doesDrill)
                statusControll.SetActive(false);
        }
    }

    public void DrillAttachBtnClick()
    {
        if (!isDrillAttach)
        {
            isDrillAttach = true;
            // Parenting the drill, snapping it to DrillConnector's pose, then making the body
            // kinematic keeps it fixed to the tractor instead of simulated separately.
            DrillMachine.transform.parent = DrillAttacher.transform;
            DrillMachine.transform.position = DrillConnector.transform.position;
            DrillMachine.transform.rotation = DrillConnector.transform.rotation;
            DrillAttacher.GetComponent<Animation>().Play("DrillUpAnim");
            drillUpDownBtn.SetActive(true);
            DrillConnector.SetActive(true);
            DrillMachine.GetComponent<Rigidbody>().isKinematic = true;
            DrillMachine.GetComponent<Rigidbody>().useGravity = false;
            close.SetActive(false);
            open.SetActive(true);
            if (gController.SelectedLevelInfo.doesDrill)
            {
                if (PlayerPrefs.GetInt("LevelNo") == 110)
                {
                    gController.ObjectiveText.text = "Now Start Sowing Your Field";
                    gController.HideLastSelectedMapPoint();
                    gController.EnableMapPointWithIndex(10);
                    gController.DisableArrowsWithIndex(3);
                }
                if (PlayerPrefs.GetInt("LevelNo") == 10)
                {
                     gController.HideLastSelectedMapPoint();
                     gController.ObjectiveText.text = "Plant Corn Seeds In Both Lands With Drill Machine";
                     gController.DisableArrowsWithIndex(3);
                }
            }
        }
        else
        {
            // Any running raise or lower clip is stopped before the drill is released, and
            // isDrillDown is cleared so no more crops are sown.
            gController.DisableArrowsWithIndex(3);
            if (DrillAttacher.GetComponent<Animation>().IsPlaying("DrillUpAnim") ||
                DrillAttacher.GetComponent<Animation>().IsPlaying("DrillDownAnim"))
                DrillAttacher.GetComponent<Animation>().Stop();
            isDrillAttach = false;
            DrillMachine.transform.parent = Machines.transform;
            drillUpDownBtn.SetActive(false);
            isDrillDown = false;
            DrillConnector.SetActive(false);
            DrillMachine.GetComponent<Rigidbody>().isKinematic = false;
            DrillMachine.GetComponent<Rigidbody>().useGravity = true;
            Invoke("DrillTankReset", 0.5f);
            close.SetActive(true);
            open.SetActive(false);
        }
    }

    /// <summary>
    /// Makes the drill kinematic again after the settling delay and re-enables DrillAttacher.
    /// </summary>
    void DrillTankReset()
    {
        DrillMachine.GetComponent<Rigidbody>().isKinematic = true;
        DrillMachine.GetComponent<Rigidbody>().useGravity = false;
        DrillAttacher.SetActive(true);
    }

    public void DrillUpDownClick()
    {
        // Clicks are ignored while either clip plays. isDrillDown changes as soon as the clip
        // starts, so sowing can begin before the lowering finishes.
        if (!(isDrillDown))
        {
            if (!(DrillAttacher.GetComponent<Animation>().IsPlaying("DrillDownAnim")) &&
                !(DrillAttacher.GetComponent<Animation>().IsPlaying("DrillUpAnim")))
            {
                DrillAttacher.GetComponent<Animation>().Play("DrillDownAnim");
                isDrillDown = true;
            }
        }
        else
        {
            if (!(DrillAttacher.GetComponent<Animation>().IsPlaying("DrillDownAnim")) &&
                !(DrillAttacher.GetComponent<Animation>().IsPlaying("DrillUpAnim")))
            {
                DrillAttacher.GetComponent<Animation>().Play("DrillUpAnim");
                isDrillDown = false;
            }
        }
    }

    public void DrillCropStatus()
    {
        // With MinCropsToDrill 5, the call where cropDrillCount is 5 sees 5 >= 5 and 4 < 5, so it
        // queues completion. The next call sees 6 and 5, fails the second test, and queues
        // nothing.
        CurrentFarmStatus = cropDrillCount;
        MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToDrill;
        FarmStatus();
        Debug.Log("CropsCultivated " + CurrentFarmStatus + " min crops to Cultivate " + MaxFarmStatus);
        // Only the first crop at or past the threshold queues the completion call.
        if (CurrentFarmStatus >= MaxFarmStatus && CurrentFarmStatus - 1 < MaxFarmStatus)
        {
            gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
            Invoke("DrillGameCompleted", 1f);
        }
        cropDrillCount++;
    }

    public void DrillGameCompleted()
    {
        gController.ShowGameComplete(); 
    }


    public void FarmStatus()
    {
        Debug.Log("CropsCultivated " + CurrentFarmStatus + " MaxFarmStatus " + MaxFarmStatus);
        if (CurrentFarmStatus <= MaxFarmStatus)
        {
            // MaxFarmStatus is a float, so this divides in floating point: 3 of 5 crops gives a
            // bar width of 0.6. Past the maximum, the bar is left unchanged.
            float percentage = CurrentFarmStatus / MaxFarmStatus;
            if (statusBar)
                statusBar.transform.localScale = new Vector3(percentage, 1f, 1f);
            if (CurrentFarmStatus >= MaxFarmStatus)
                statusBar.transform.localScale = new Vector3(1f, 1f, 1f);
            Debug.Log("percentage " + percentage);
        }
    }
    public void Main()
    {
    }
}
