/*
 * Gives static access to ad requests. Start stores this component's GameObject in a static field.
 * Each static Show method then sends that object a message named after itself plus "NonStatic",
 * and some component on that object must handle it.
 */
using UnityEngine;

public class AdInitializerJS : MonoBehaviour {

	/// <summary>
	/// Static, so the last AdInitializerJS to run Start decides the target. It stays null until
	/// then, and every Show method dereferences it.
	/// </summary>
	[System.NonSerialized]
	public static GameObject CurrentgameObject ;
	
	public virtual void Start ()
	{
		CurrentgameObject = gameObject;	
	}
	

	public virtual void Update ()
	{
	}
	
	public static void ShowStartButtonPressAdd ()
	{
		// SendMessage requires a receiver by default, so this logs an error if no component on the
		// object defines ShowStartButtonPressAddNonStatic.
		CurrentgameObject.SendMessage ("ShowStartButtonPressAddNonStatic");
	}

	public static void ShowGamePlayStartAdd ()
	{
		CurrentgameObject.SendMessage ("ShowGamePlayStartAddNonStatic");
	}

	public static void ShowGamePausedAdd ()
	{
		CurrentgameObject.SendMessage ("ShowGamePausedAddNonStatic");
	}

	public static void ShowGameCompleteScreenAdd ()
	{
		CurrentgameObject.SendMessage ("ShowGameCompleteScreenAddNonStatic");
	}

	public static void ShowGameFaillScreenAdd ()
	{
		CurrentgameObject.SendMessage ("ShowGameFaillScreenAddNonStatic");
	}

	public static void ShowBackToMainMenuScreenAdd ()
	{
		CurrentgameObject.SendMessage ("ShowBackToMainMenuScreenAddNonStatic");
	}

	public static void ShowSelectionScreenEntredAd ()
	{
		CurrentgameObject.SendMessage ("ShowSelectionScreenEntredAdNonStatic");
	}

	public static void ShowGameStartedAdd ()
	{
		CurrentgameObject.SendMessage ("ShowGameStartedAddNonStatic");
	}

	public virtual void Main ()
	{
	}
}
