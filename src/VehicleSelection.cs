/*
 * Runs the vehicle and colour selection screen. Counter picks which vehicle object is shown, and
 * every change saves it as SelectedVehicle and refreshes the stats, the lock overlay and the
 * colour buttons. Ownership is stored in PlayerPrefs as Vehicle_n and Color_n set to 1, and prices
 * come from two fixed tables indexed by vehicle and by colour. Buy buttons only open a shared
 * PurchasingPopUp, telling it whether the cash is enough and whether a vehicle or a colour is
 * being bought. PurchaseActiveVehicle or PurchaseActiveColor then records ownership and takes the
 * cash. Continue spends one energy unless unlimited energy is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class VehicleSelection : MonoBehaviour
{
    enum AdsType
    {
        /// <summary>
        /// nul marks that no video ad was ready when the screen was last enabled.
        /// </summary>
        heyzap, unityAds, nul
    }

    public GameObject[] vehicleList;
    public GameObject[] vehicleBodyList;
    public Material[] vehicleMaterialList;
    [HideInInspector]
    public int Counter;
    [HideInInspector]
    public int ColorCounter;


    SoundController soundController;

    public GameObject loadingPanel, vehicleSelection_UI, MsgPopUp, carsPanel, mainCam;

    public Text EnergyMsg;

    public GameObject[] vehicle_LowerLockList;

    public GameObject[] ColorBtnList;
    public GameObject[] ColorList;

    public GameObject vehicle_CenterLock, buyBtn, continueBtn;
    public Text vehicleBuy_txt;
    public GameObject[] StatsList;

    public GameObject purchasingPopUp;

    AdsType video_Via;

    /// <summary>
    /// Prices by vehicle index and by colour index. They are compared against
    /// Constants.GetTotalCash and taken with ConsumeTotalCash.
    /// </summary>
    int[] vehiclePriceList = new int[] { 5000, 6000, 7000, 8000, 10000 };
    int[] colorPriceList = new int[] { 1000, 1500, 2000, 2500, 3000 };
    void OnEnable()
    {
        // OnDisable cancels this repeat, so enabling the screen again does not start a second one.
        InvokeRepeating("HideBanner", 1f, 3f);
        IsVideoAdsAvailable();
        EnergyMsg.text = "You Don't have enough energy to play \n watch video to get energy";

        // Reapplies the saved colour to the current vehicle body each time the screen opens. With
        // nothing saved, material 0 is used.
        int savedColor = PlayerPrefs.GetInt("SelectedVehicleColor", 0);
        vehicleBodyList[Counter].GetComponent<MeshRenderer>().material = vehicleMaterialList[savedColor];
    }

    void OnDisable()
    {
        CancelInvoke("HideBanner");
    }

    void HideBanner()
    {
        Debug.Log("In hide banner vehicle");
    }

    void Awake()
    {
        // Awake runs before Start, so on a first launch the CenterLock call here reads Vehicle_0
        // before it exists and shows vehicle 0 locked. Start repeats it after InitVehicleLock.
        ShowVehicle();
        CenterLock();
        ColorEnable();
        StatsShow();

        soundController = FindObjectOfType<SoundController>();
    }

    void Start()
    {
        InitVehicleLock();
        VehicleLowerLocksEnable();
        CenterLock();
        ColorEnable();
    }

    void InitVehicleLock()
    {
        // Runs only when Vehicle_0 was never saved. Vehicle 0 is unlocked, and every other vehicle
        // counted by the lower lock list is locked.
        if (!PlayerPrefs.HasKey("Vehicle_0"))
        {
            for (int i = 0; i < vehicle_LowerLockList.Length; i++)
            {
                if (i == 0)
                {
                    PlayerPrefs.SetInt("Vehicle_" + i, 1);
                }
                else
                {
                    PlayerPrefs.SetInt("Vehicle_" + i, 0);
                }
            }
        }
    }

    void VehicleLowerLocksEnable()
    {
        for (int i = 0; i < vehicle_LowerLockList.Length; i++)
        {
            // A missing key reads as 0, so a vehicle with no saved value shows its lock.
            if (PlayerPrefs.GetInt("Vehicle_" + i) == 0)
            {
                vehicle_LowerLockList[i].SetActive(true);
            }
            else
            {
                vehicle_LowerLockList[i].SetActive(false);
            }
        }
    }

    public void ArrowBtnClicked(string arrowName)
    {
        // Any name other than Left moves right, and both directions wrap. With five vehicles, Left
        // from 0 sets Counter to 5 and then 4, and right from 4 sets it to -1 and then 0.
        if (arrowName.Equals("Left"))
        {
            if (Counter == 0)
            {
                Counter = vehicleList.Length;
            }
            Counter--;
            ShowVehicle();

        }
        else
        {
            if (Counter == vehicleList.Length - 1)
            {
                Counter = -1;
            }
            Counter++;
            ShowVehicle();
        }

        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    void ShowVehicle()
    {
        for (int i = 0; i < vehicleList.Length; i++)
        {
            vehicleList[i].SetActive(false);
        }
        // Only the chosen vehicle stays active. The selection is saved immediately, before any
        // ownership check.
        vehicleList[Counter].SetActive(true);

        SetSelectedVehicle(Counter);
        StatsShow();
        CenterLock();

        ColorEnable();

    }

    public void ColorClicked(int index)
    {
        // The material is applied and saved before the Material_changer call. An index above 4
        // still changes the material and the saved colour, but calls no texture change.
        vehicleBodyList[Counter].GetComponent<MeshRenderer>().material = vehicleMaterialList[index];

        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        SetSelectedVehicleColor(index);


        if (index == 0)
        {
            vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(0);
        }
        else if (index == 1)
        {
            vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(1);
        }
        else if (index == 2)
        {

            vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(2);
        }
        else if (index == 3)
        {

            vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(3);
        }
        else if (index == 4)
        {

            vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(4);
        }
    }

    public void DirectVehicleShow(int index)
    {
        // Jumps straight to a vehicle. The index must be valid for vehicleList, because
        // ShowVehicle uses it as is.
        Counter = index;
        ShowVehicle();
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    void StatsShow()
    {
        for (int i = 0; i < StatsList.Length; i++)
        {
            StatsList[i].SetActive(false);
        }
        // Shows only the stats panel that matches the current vehicle.
        StatsList[Counter].SetActive(true);
    }

    /// <summary>
    /// Starting a level costs one energy. With UnlimitedEnergy set, any energy will do and none is
    /// taken.
    /// </summary>
    public void ContinueBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        // For example, Energy 1 passes and is saved as 0, while Energy 0 fails and opens the
        // energy message instead of loading.
        int energyValue = 0;

        if (PlayerPrefs.GetInt("UnlimitedEnergy") == 1)
        {
            energyValue = int.MinValue;
        }

        if (PlayerPrefs.GetFloat("Energy") > energyValue)
        {
            if (PlayerPrefs.GetInt("UnlimitedEnergy") != 1)
            {
                PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") - 1);
            }
            loadingPanel.SetActive(true);
            vehicleSelection_UI.SetActive(false);
        }
        else
        {
            carsPanel.SetActive(false);
            MsgPopUp.SetActive(true);
        }

        print("CurrEnergy Reduce Time "+PlayerPrefs.GetFloat("Energy"));

    }

    public void WatchVideoGetEnergy()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        // Availability is checked only in OnEnable, so this reflects whether an ad was ready when
        // the screen opened.
        if (video_Via == AdsType.nul)
        {
            EnergyMsg.text = "Video Not Available Check Your Internet Connection!";
        }

        print("video_Via " + video_Via);
    }

    public void BackBtnPopUp()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        MsgPopUp.SetActive(false);
        carsPanel.SetActive(true);
    }

    public void BackBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        vehicleSelection_UI.SetActive(false);
        mainCam.SetActive(true);
    }


    public void ColorBuyBtnClicked(int index)
    {
        ColorCounter = index;
        // ColorCounter is stored first, so PurchaseActiveColor later charges for and unlocks the
        // colour that was clicked. The popup only learns whether the cash is enough.
        if (Constants.GetTotalCash() >= colorPriceList[index])
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
            print("buy success");
        }
        else
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;

            print("not buy");
        }
        purchasingPopUp.SetActive(true);
        // false tells the popup that a colour is being bought. vehicleBuyBtnClicked passes true.
        purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = false;


    }

    public void vehicleBuyBtnClicked()
    {
        // Affordability uses the price of the shown vehicle, which is the same entry
        // PurchaseActiveVehicle later deducts.
        if (Constants.GetTotalCash() >= vehiclePriceList[Counter])
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
        }
        else
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
        }

        purchasingPopUp.SetActive(true);
        purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = true;
    }

    public void UnlimitedEnergyClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }


    public void SetSelectedVehicle(int index)
    {
        PlayerPrefs.SetInt("SelectedVehicle", index);
    }

    public void SetSelectedVehicleColor(int index)
    {
        PlayerPrefs.SetInt("SelectedVehicleColor", index);
    }

    public void MaterialTexturesChange(int index)
    {
        PlayerPrefs.SetInt("MaterialTexturesChange", index);
    }

    public void PurchaseActiveVehicle()
    {
        // Marks the shown vehicle as owned, takes its price, and then refreshes the centre lock
        // and the lower lock list.
        PlayerPrefs.SetInt("Vehicle_" + Counter, 1);

        Constants.ConsumeTotalCash(vehiclePriceList[Counter]);

        CenterLock();
        VehicleLowerLocksEnable();
    }

    public void PurchaseActiveColor()
    {
        // Unlocks and charges for the colour remembered in ColorCounter, not an index passed in.
        PlayerPrefs.SetInt("Color_" + ColorCounter, 1);
        Constants.ConsumeTotalCash(colorPriceList[ColorCounter]);
        ColorEnable();
    }

    void ColorEnable()
    {
        for (int i = 0; i < ColorBtnList.Length; i++)
        {
            // An unbought colour shows its lock button and disables its swatch. A bought one hides
            // the lock and enables the swatch.
            if (PlayerPrefs.GetInt("Color_" + i) == 0)
            {
                ColorBtnList[i].SetActive(true);
                ColorList[i].GetComponent<Button>().interactable = false;
            }
            else
            {
                ColorBtnList[i].SetActive(false);
                ColorList[i].GetComponent<Button>().interactable = true;
            }
        }
    }

    void CenterLock()
    {
        // A locked vehicle shows the lock and the buy button and disables Continue. The price text
        // is updated either way.
        if (PlayerPrefs.GetInt("Vehicle_" + Counter) == 0)
        {
            vehicle_CenterLock.SetActive(true);
            buyBtn.SetActive(true);
            continueBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            vehicle_CenterLock.SetActive(false);
            buyBtn.SetActive(false);
            continueBtn.GetComponent<Button>().interactable = true;
        }

        vehicleBuy_txt.text = vehiclePriceList[Counter].ToString();
    }

    void VideoResultComplete()
    {
        loadingPanel.SetActive(true);
        vehicleSelection_UI.SetActive(false);
    }

    void IsVideoAdsAvailable()
    {
        // Unity Ads readiness decides the video source. If no ad is ready, the source is nul.
        video_Via = Advertisement.IsReady() ? AdsType.unityAds : AdsType.nul;
    }
}
