using UnityEngine;

/// <summary>
/// Tractor handle that HullMachineController holds a reference to.
/// </summary>
public class TracterHandler : MonoBehaviour
{
}
