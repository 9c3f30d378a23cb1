/*
 * Drains a fuel amount on timers and shows it rounded to whole units in FuelText. The normal and
 * heavy drains are separate repeating invokes that can run together, and an empty tank calls
 * OutOfFuel on gController each tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelConsumption : MonoBehaviour {
    public GamePlayController gController;
    public Text FuelText;
    public float Fuel;

    public void Start()
    {
        FuelText.text = Fuel.ToString("0");
    }

    public void StartComsumption() {
        InvokeRepeating("FuelComsumption", 0, 1f);
    }

    public void StopComsumption(){
        CancelInvoke("FuelComsumption");
    }

    public void FuelComsumption(){
		// Fuel is only checked before subtracting, so 0.005 becomes -0.005 and is clamped to 0 on
		// the following tick.
		if(Fuel>0)
		Fuel -=.01f;
		else{
			Fuel =0;
			gController.OutOfFuel();
		}
        FuelText.text =  Fuel.ToString("0");
    }

    public void StartHeavyComsumption(){
        InvokeRepeating("HeavyFuelComsumption", 0, 1f);
        Debug.Log("HeavyConsumption " + gameObject.name);
    }

    public void StopHeavyComsumption(){
        CancelInvoke("HeavyFuelComsumption");
    }

    public void HeavyFuelComsumption(){
		if(Fuel>0)
		Fuel-=.05f;
		else{
			Fuel =0;
			gController.OutOfFuel();
		}
        FuelText.text = Fuel.ToString("0");
    }

    public void FixedUpdate(){ 
    }

    public void GetNeedleAngle(){

    }

    public void GetFuelPercentage(){
        
    }
    public void Main()
    {
    }
}
