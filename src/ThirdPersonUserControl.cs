using UnityEngine;

/// <summary>
/// The player's movement input; LevelComplete clears it.
/// </summary>
public class ThirdPersonUserControl : MonoBehaviour
{
    public float h, v;
}
