/*
 * Popup for choosing the vehicle control scheme. ControlSelection saves the choice through
 * Constants, plays a button sound when a SoundController exists, and then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSettings : MonoBehaviour
{
    SoundController soundController;
    VehicleCamera vehicleCamera;

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();
    }

    public void ControlSelection(string val)
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // Only the exact string tilt selects tilt. Any other value saves buttons.
        if (val == "tilt")
        {
            Constants.SetVehicleControl("tilt");
        }
        else
        {
            Constants.SetVehicleControl("buttons");
        }

        vehicleCamera = FindObjectOfType<VehicleCamera>();
        if (vehicleCamera != null)
        {
        }

        gameObject.SetActive(false);
    }
}
