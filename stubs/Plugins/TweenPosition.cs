// Stand-in for the UI tween plug-in's position tween: moves the object between two local
// positions.
using System;
using UnityEngine;

/// <summary>
/// PlayForward moves transform.localPosition from "from" to "to" over duration seconds;
/// PlayReverse moves it back.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1f;
    float factor;
    int direction;

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    void Update()
    {
        factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}
