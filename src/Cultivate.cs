using UnityEngine;

/// <summary>
/// Cultivator under the plough; it cultivates while the plough is down inside a field.
/// </summary>
public class Cultivate : MonoBehaviour
{
    public bool isCultivating;
    public HullMachineController Hull;

    public void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("rawMaterial"))
            isCultivating = Hull.isHullDown;
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("rawMaterial"))
            isCultivating = false;
    }
}
