using UnityEngine;

/// <summary>
/// Found by type; holds no logic of its own here.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
