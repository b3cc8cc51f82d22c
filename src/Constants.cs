using UnityEngine;

/// <summary>
/// The saved cash balance and vehicle control choice.
/// </summary>
public static class Constants
{
    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash");
    }

    /// <summary>
    /// Adds amount to the balance.
    /// </summary>
    public static void SetTotalCash(int amount)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() + amount);
    }

    /// <summary>
    /// Takes amount off the balance.
    /// </summary>
    public static void ConsumeTotalCash(int amount)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() - amount);
    }

    public static void SetVehicleControl(string val)
    {
        PlayerPrefs.SetString("VehicleControl", val);
    }
}
