/*
 * Runs a timed stop zone for the tractor-trailer. While an object tagged TractorTralli stays
 * inside the trigger, WaitForStop fills a bar every 0.05 seconds, and leaving the trigger cancels
 * and resets it. When the bar fills, the zone hides itself, shows the blackout and the goods, and
 * sets the sell objective on gController. Egg levels then play a two-part load animation through
 * chained Invoke calls, and wheat levels move the tractor and trailer to set poses.
 */
using UnityEngine;
using UnityEngine.UI ;

public class AssetsController : MonoBehaviour
{
    public GameObject stopImageObj;
    public GameObject parking;
    public bool isVehicleStop = false;
    public float parkingScale = 0;
    public GamePlayController gController;
    public Transform TTralliPos;
    public Transform TralliPos;

    public GameObject HensFarm;

 


    public void Start()
    {
        parking.SetActive(false);
        stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);

    }


    public void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("TractorTralli"))
        {

            parkingScale = 0;
            isVehicleStop = true;
            // Each tick adds 0.01, so about 100 ticks (roughly five seconds) of staying in the
            // zone fill the bar.
            InvokeRepeating("WaitForStop", .05f, .05f);
        }
    
    }


    public void WaitForStop()
    {
        parkingScale += 0.01f;
        if (parkingScale >= 1f)
        {

            parkingScale = 0;
            parking.SetActive(false);
            // Clearing isVehicleStop here means the bar-drawing block at the end is skipped on the
            // completing tick.
            isVehicleStop = false;
            CancelInvoke("WaitForStop");
           if (gController.SelectedLevelInfo.assetsTransport)
           {
               gameObject.SetActive(false);
               gController.BlackOut.SetActive(true);

               Invoke("EggLoadAnimationPart1", 0.1f);
           }
           
            if (gController.SelectedLevelInfo.wheatTransport)
            {
                gController.TractorTralli.transform.position = TTralliPos.transform.position;
                gController.TractorTralli.transform.rotation = TTralliPos.transform.rotation;

                gController.Tralli.transform.position = TralliPos.transform.position;
                gController.Tralli.transform.rotation = TralliPos.transform.rotation;
           
            }
            gameObject.SetActive(false);
            gController.BlackOut.SetActive(true);
            Invoke("AssetsLoadAnimation", 0.1f);
            

            // If a level sets both transport flags, the wheat objective text is written last and
            // is the one shown.
            if (gController.SelectedLevelInfo.assetsTransport)
            {
                gController.isEggsSell = true;
                gController.ObjectiveText.text = "Sell Eggs to the City Market";
            }
            if (gController.SelectedLevelInfo.wheatTransport)
            {
                gController.isWheatSell = true;
                gController.ObjectiveText.text = "Sell Wheat to the City Market";
            }
        }
        if (isVehicleStop)
        {

            parking.SetActive(true);
            // The bar width follows progress, for example 0.5 after 50 ticks.
            stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
        }
    }

    /// <summary>
    /// Shows the loaded goods and, on a wheat-transport level, the place to sell them.
    /// </summary>
    public void AssetsLoadAnimation()
    {
        gController.truckAssets.SetActive(true);
        if (gController.SelectedLevelInfo.wheatTransport)
            gController.SellCityPlaceWheat.SetActive(true);
    }

    public void EggLoadAnimationPart1()
    {
        HensFarm.SetActive(false);
        gController.EggsAnimPart1.SetActive(true);
        gController.Van.SetActive(false);
        gController.RccMainCanvas.SetActive(false);
        gController.GameControlCanvas.SetActive(false);
        gController.MapCameraRef.SetActive(false);
        // Part two starts 5.9 seconds after part one, and DeactiveEggLoadAnim follows 4.5 seconds
        // later. That gives about ten seconds with the farm, van, control canvases and map camera
        // hidden.
        Invoke("EggLoadAnimationPart2", 5.9f);

    }

    public void EggLoadAnimationPart2()
    {
        HensFarm.SetActive(false);
        gController.RccMainCanvas.SetActive(false);
        gController.GameControlCanvas.SetActive(false);
        gController.MapCameraRef.SetActive(false);
        gController.EggsAnimPart1.SetActive(false);
        gController.EggsAnimPart2.SetActive(true);
        gController.Van.SetActive(false);
        Invoke("DeactiveEggLoadAnim", 4.5f);
    }
    public void DeactiveEggLoadAnim()
    {
        HensFarm.SetActive(true);
        gController.EggsAnimPart2.SetActive(false);
        gController.Van.SetActive(true);
        gController.RccMainCanvas.SetActive(true);
        gController.GameControlCanvas.SetActive(true);
        gController.MapCameraRef.SetActive(true);
        // Restores the objects hidden by the two animation parts and reveals the egg sell place.
        gController.SellCityPlaceEggs.SetActive(true);
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("TractorTralli"))
        {
            // Leaving before the bar fills throws away the progress, so the next entry starts from
            // zero.
            parking.SetActive(false);
            isVehicleStop = false;
            parkingScale = 0;
            CancelInvoke("WaitForStop");

        }
    }

    public void Main()
    {
    }
}
