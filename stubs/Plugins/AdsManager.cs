// Stand-in for the ad and in-app billing plug-in: no ad network or store can be reached, so ads
// only print a line and every purchase answers unpaid.
using System;
using UnityEngine;

/// <summary>
/// Shows ads, asks for ratings and sells products; purchases answer through OnItemPurchased.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    /// <summary>
    /// What the store answers; only a test's own call sets it.
    /// </summary>
    internal static bool paid;

    public event Action<bool, string> OnItemPurchased;

    void Awake()
    {
        Instance = this;
        if (!PlayerPrefs.HasKey("RemoveAds"))
        {
            PlayerPrefs.SetString("RemoveAds", "false");
        }
    }

    public void PurchaseProduct(string productId)
    {
        if (paid && productId == "remove_ads")
        {
            PlayerPrefs.SetString("RemoveAds", "true");
        }
        if (OnItemPurchased != null)
        {
            OnItemPurchased(paid, productId);
        }
    }

    public void HideBanner()
    {
        print("Ads: hide banner");
    }

    public void OnGameFail()
    {
        print("Ads: game fail");
    }

    public void OnGameComplete()
    {
        print("Ads: game complete");
    }

    public void OnHomeButton()
    {
        print("Ads: home button");
    }

    public void OnReplayButton()
    {
        print("Ads: replay button");
    }

    public void OnGamePause()
    {
        print("Ads: game pause");
    }

    /// <summary>
    /// Shows the rate-us pop-up unless the player has already rated.
    /// </summary>
    public void ShowRateUsPopUp()
    {
        if (PlayerPrefs.GetInt("rate_us_status") != 1)
        {
            FindObjectOfType<UIManager>().Rate_us.SetActive(true);
        }
    }
}
