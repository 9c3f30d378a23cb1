/*
 * Holds per-level settings edited in the inspector. GamePlayController checks its flags to choose
 * objectives, guidance and pick-up points; it also holds the field, spawn pose, fuel and starting
 * text.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
	public GameObject Crops;
	public bool doesCultivates = false;
	public float MinCropsToCultivate;
	public GameObject Field;	

	public bool doesHull = false;
	public float MinHullTime;
	public bool dropWheatStorageHouse = false;
	public GameObject EmptyCrops;
	
	public bool doesDrill = false;
	public float MinCropsToDrill;
	public bool animalsTransport = false;
	public GameObject MudGreenCrops;
	
	public bool doesWater = false;
	public float MinCropsToWater;
	public GameObject GreenCrops;
	
	public bool doesSpray = false;
	public float MinCropsToSpray;	  
	public bool assetsTransport = false;

	public bool cultivateAndStore = false;	

	public bool wheatTransport = false;

	public Transform playerPosition;
	public float LevelFuel;
	/// <summary>
	/// Shown at level start, then overwritten by InitStartingHelp wherever a flag matches.
	/// </summary>
	public string LevelText;	
	public Transform TransportPosition;
}
