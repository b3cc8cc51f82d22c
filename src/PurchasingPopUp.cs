using UnityEngine;

/// <summary>
/// Confirms a garage purchase: PurchasingType true buys the shown vehicle, false the chosen colour;
/// isPurchase says whether the cash is enough.
/// </summary>
public class PurchasingPopUp : MonoBehaviour
{
    public bool isPurchase;
    public bool PurchasingType;

    VehicleSelection vehicleSelection;

    void Awake()
    {
        vehicleSelection = FindObjectOfType<VehicleSelection>();
    }

    public void YesBtnClicked()
    {
        if (isPurchase)
        {
            if (PurchasingType)
            {
                vehicleSelection.PurchaseActiveVehicle();
            }
            else
            {
                vehicleSelection.PurchaseActiveColor();
            }
        }
        gameObject.SetActive(false);
    }
}
