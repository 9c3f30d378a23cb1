using UnityEngine;

/// <summary>
/// Level timer; GamePlayController and HullMachineController hold a reference to it.
/// </summary>
public class Timer : MonoBehaviour
{
}
