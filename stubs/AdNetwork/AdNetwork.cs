// Stands in for the ad network: the component on the AdInitializer object that receives the ad
// messages of AdInitializerJS and GamePlayController. It prints which ad was asked for and shows none.
using UnityEngine;

public class AdNetwork : MonoBehaviour
{
	static void Asked (string ad)
	{
		Debug.Log ("Ad network stand-in: " + ad + " asked for; no ad shown");
	}

	public void ShowStartButtonPressAddNonStatic ()
	{
		Asked ("ShowStartButtonPressAddNonStatic");
	}

	public void ShowGamePlayStartAddNonStatic ()
	{
		Asked ("ShowGamePlayStartAddNonStatic");
	}

	public void ShowGamePausedAddNonStatic ()
	{
		Asked ("ShowGamePausedAddNonStatic");
	}

	public void ShowGameCompleteScreenAddNonStatic ()
	{
		Asked ("ShowGameCompleteScreenAddNonStatic");
	}

	public void ShowGameFaillScreenAddNonStatic ()
	{
		Asked ("ShowGameFaillScreenAddNonStatic");
	}

	public void ShowBackToMainMenuScreenAddNonStatic ()
	{
		Asked ("ShowBackToMainMenuScreenAddNonStatic");
	}

	public void ShowSelectionScreenEntredAdNonStatic ()
	{
		Asked ("ShowSelectionScreenEntredAdNonStatic");
	}

	public void ShowGameStartedAddNonStatic ()
	{
		Asked ("ShowGameStartedAddNonStatic");
	}
}
