using UnityEngine;

/// <summary>
/// IsPickup tells that the pickup of objective 3 is collected.
/// </summary>
public class GameControl : MonoBehaviour
{
    public bool IsPickup;
}
