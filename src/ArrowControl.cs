/*
 * Turns an on-screen arrow button into a horizontal input value and sends it to InputController
 * through SetHorizontalInput. While the arrow is pressed, FixedUpdate moves value toward
 * DestinValue. After release it eases value back to zero and passes it to TheOtherArrow through
 * SyncValue, so the opposite arrow resumes from the same point.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour
{
    public GameObject InputController;
    public float value;
    public float DestinValue;
    public bool Pressed;
    public bool RecentReleased;
    public GameObject TheOtherArrow;

    public void Start()
    {
    }
    public  void DisableAll()
    {
        Pressed = false;
        RecentReleased = false;
    }

    public void ButtonPressed()
    {
        Pressed = true;
        RecentReleased = false;
        // Clears the opposite arrow's pressed and returning state, so only this arrow drives the
        // input.
        TheOtherArrow.SendMessage("DisableAll");
    }

    public void SyncValue(float v)
    {
        value = v;
    }


    public  void ButtonReleased()
    {

        RecentReleased = true;
        Pressed = false;
    }
    public void FixedUpdate()
    {
        if (Pressed == true)
        {
            // Value moves one unit per second toward DestinValue and is clamped there. With
            // DestinValue 0 neither branch runs, and the current value is still sent.
            if (DestinValue < 0)
            {
                value -= Time.deltaTime;
                if (value < DestinValue) value = DestinValue;
            }
            if (DestinValue > 0)
            {
                value += Time.deltaTime;
                if (value > DestinValue) value = DestinValue;
            }
            InputController.SendMessage("SetHorizontalInput", value); 
        }
        else
        {
            if (RecentReleased == true)
            {
                // Rounds to two decimals before the dead-zone test. For example, 0.054 becomes
                // 0.05, which is not above 0.05, so value snaps to 0 and the return ends.
                float rounded = value * 100;
                rounded = Mathf.Round(rounded) / 100;



                if (rounded > 0.05f || rounded < -0.05f)
                {
                    if (rounded > 0.05f) value -= Time.deltaTime;
                    if (rounded < -0.05f) value += Time.deltaTime;
                }
                else
                {
                    value = 0;
                    RecentReleased = false;
                }
                TheOtherArrow.SendMessage("SyncValue", value);
                InputController.SendMessage("SetHorizontalInput", value);
            }
        }
    }

    public void Main()
    {
    }
}
