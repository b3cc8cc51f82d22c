using UnityEngine;

/// <summary>
/// IsReached tells that the drive mission's goal is reached.
/// </summary>
public class DriveVehicle : MonoBehaviour
{
    public bool IsReached;
}
