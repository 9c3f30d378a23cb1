/*
 * Manages one-time help panels. Start hides every panel, and each button handler hides its own
 * panel. RaceButton also opens the objective menu on gPController through
 * FirstTimeShowObjectiveHelp, which uses the FirstTime player preference as a flag.
 */
using UnityEngine;

public class HelpController : MonoBehaviour
{

    public GameObject RaceHelp;
    public GameObject ExcavatorModeSwitchHelp;
    public GameObject ExGearBoxHelp;
    public GameObject TruckGearBoxHelp;
    public GameObject AboutDirtHelp;
    public GamePlayController gPController;
    public void Start()
    {
        RaceHelp.SetActive(false);
        ExcavatorModeSwitchHelp.SetActive(false);
        ExGearBoxHelp.SetActive(false);
        TruckGearBoxHelp.SetActive(false);
        AboutDirtHelp.SetActive(false);

    }


    /// <summary>
    /// Shows the objective the first time only; GameConstants.ResetAll brings it back.
    /// </summary>
    public void FirstTimeShowObjectiveHelp()
    {
        // Setting the flag to 1 right after showing the menu means later race-button presses leave
        // the objective menu closed.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            gPController.ObjectiveMenu.SetActive(true);
            PlayerPrefs.SetInt("FirstTime", 1);
        }
    }

    public void RaceButton()
    {
       
        // Runs before the race help is hidden, so the objective menu appears in the same click.
        FirstTimeShowObjectiveHelp();
        RaceHelp.SetActive(false);
    }

    public void ExcavatorModeSwitchButton()
    {
        ExcavatorModeSwitchHelp.SetActive(false);
    }

    public void ExGearBoxButton()
    {
        ExGearBoxHelp.SetActive(false);
    }

    public void TruckGearBoxButton()
    {
        TruckGearBoxHelp.SetActive(false);
    }

    public void AboutDirtButton()
    {
        AboutDirtHelp.SetActive(false);
    }


    public void Main()
    {
    }
}
