using UnityEngine;

/// <summary>
/// The mission's way points; LevelFailed hides them.
/// </summary>
public class LevelPoints : MonoBehaviour
{
    public GameObject[] points;
}
