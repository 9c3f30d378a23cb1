using UnityEngine;

/// <summary>
/// Vehicle input: keeps the vertical and horizontal input and the gear, and drives the vehicle's
/// Rigidbody along its forward direction; wheel physics is the engine's.
/// </summary>
public class CarMain : MonoBehaviour
{
    public float VerticalInput;
    public float HorizontalInput;
    public bool isReverseGear;
    public float TopSpeed = 10f;

    public void SetVerticalInput(float value)
    {
        VerticalInput = value;
    }

    public void SetHorizontalInput(float value)
    {
        HorizontalInput = value;
    }

    public void RaceDidPressed()
    {
        VerticalInput = 1f;
    }

    public void RaceDidUnPressed()
    {
        VerticalInput = 0f;
    }

    public void ToggleGear()
    {
        isReverseGear = !isReverseGear;
    }

    /// <summary>
    /// A positive input, up to 1, drives at that part of TopSpeed, backward in reverse gear; zero
    /// or less holds the vehicle still.
    /// </summary>
    public void FixedUpdate()
    {
        float speed = VerticalInput > 0 ? System.Math.Min(VerticalInput, 1f) * TopSpeed : 0f;
        if (isReverseGear)
            speed = -speed;
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }
}
