using UnityEngine;

/// <summary>
/// Counts the returns to the main menu.
/// </summary>
public class MainMenuScript : MonoBehaviour
{
    public static int removeAdsPopupCheck;
}
