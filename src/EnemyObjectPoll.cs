/*
 * Declares an empty Unity component with no fields, methods or behavior.
 */
using UnityEngine;

public class EnemyObjectPoll : MonoBehaviour
{
}
