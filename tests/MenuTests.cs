/*
 * Exercises the main menu: the garage's vehicle and colour pickers with their prices and
 * purchases, the energy check before a level loads, the loading bar and the skin store, and then
 * the skin that the level puts on the player. Each test starts a scene, drives it with Play.Run
 * commands and checks shown objects, texts, materials, button states and PlayerPrefs. Purchases
 * are measured by the cash before and after, and the skin store records a sale only once
 * AdsManager.paid is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheGarageArrowsWrapAndColoursPaintTheVehicle()
    {
        Play.Start("Main_Menu");
        // Left from the first vehicle wraps to vehicleList4, a locked one priced 10000 with
        // continue disabled; Right wraps back to the unlocked vehicleList0, shown at 5000.
        Play.Run("click VehicleSelection ArrowBtnClicked Left");
        Assert.True(Play.Shown("vehicleList4") && Play.Shown("StatsList4") && Play.Shown("vehicle_CenterLock") && Play.Shown("buyBtn"));
        Assert.False(Play.Shown("vehicleList0") || Play.Shown("StatsList0"));
        Assert.False(Play.Get<Button>("continueBtn").interactable);
        Assert.Equal("10000", Play.Get<Text>("vehicleBuy_txt").text);
        Assert.True(Play.Shown("vehicle_LowerLockList4"));
        Assert.False(Play.Shown("vehicle_LowerLockList0"));
        Play.Run("click VehicleSelection ArrowBtnClicked Right");
        Assert.True(Play.Shown("vehicleList0"));
        Assert.False(Play.Shown("vehicle_CenterLock") || Play.Shown("buyBtn"));
        Assert.True(Play.Get<Button>("continueBtn").interactable);
        Assert.Equal("5000", Play.Get<Text>("vehicleBuy_txt").text);

        // Colour 2 puts the matching materials on vehicleBodyList0 and MateriaList0 and makes
        // ColorList0 non-interactable.
        Play.Run("click VehicleSelection ColorClicked 2");
        Assert.Equal("vehicleMaterialList2", Play.Get<MeshRenderer>("vehicleBodyList0").material.name);
        Assert.Equal("matList2", Play.Get<MeshRenderer>("MateriaList0").material.name);
        Assert.False(Play.Get<Button>("ColorList0").interactable);
        Assert.True(Play.Shown("ColorBtnList0"));
    }

    [Fact]
    public void BuyingThroughThePurchasingPopUpTakesThePrice()
    {
        Play.Start("Main_Menu", "TotalCash", "7000");
        Play.Run("click VehicleSelection ArrowBtnClicked Right", "click VehicleSelection vehicleBuyBtnClicked", "click purchasingPopUp YesBtnClicked");
        // Vehicle 1 costs 6000: 7000 cash leaves 1000, and Vehicle_1 is stored as 1.
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
        Assert.False(Play.Shown("vehicle_CenterLock") || Play.Shown("vehicle_LowerLockList1") || Play.Shown("purchasingPopUp"));

        Play.Run("click VehicleSelection ColorBuyBtnClicked 1", "click purchasingPopUp YesBtnClicked");
        // Colour 1 takes nothing from the cash, while colour 0 takes the last 1000.
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.False(Play.Get<Button>("ColorList1").interactable);
        Play.Run("click VehicleSelection ColorBuyBtnClicked 0", "click purchasingPopUp YesBtnClicked");
        Assert.Equal(0, Constants.GetTotalCash());
        Assert.True(Play.Get<Button>("ColorList0").interactable);
        Assert.False(Play.Shown("ColorBtnList0"));
    }

    [Fact]
    public void ContinueNeedsEnergyElseOffersAVideo()
    {
        Play.Start("Main_Menu");
        Play.Run("click VehicleSelection ContinueBtnClicked");
        // With no energy, Continue opens the energy pop-up instead of loading.
        Assert.True(Play.Shown("MsgPopUp"));
        Assert.False(Play.Shown("carsPanel") || Play.Shown("loadingPanel"));
        Play.Run("click VehicleSelection WatchVideoGetEnergy");
        Assert.Equal("Video Not Available Check Your Internet Connection!", Play.Get<Text>("EnergyMsg").text);
        Play.Run("click VehicleSelection BackBtnPopUp");
        Assert.False(Play.Shown("MsgPopUp"));
        Assert.True(Play.Shown("carsPanel"));

        Play.Run("pref Energy 1", "click VehicleSelection ContinueBtnClicked");
        // One energy is spent, and the level scene loads within half a second.
        Assert.Equal(0f, PlayerPrefs.GetFloat("Energy"));
        Assert.True(Play.Shown("loadingPanel"));
        Assert.False(Play.Shown("vehicleSelection_UI"));
        Play.Run("wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void UnlimitedEnergyStartsWithAnyEnergyAndTakesNone()
    {
        Play.Start("Main_Menu", "UnlimitedEnergy", "1", "Energy", "0");
        Play.Run("click VehicleSelection ContinueBtnClicked");
        Assert.False(Play.Shown("MsgPopUp"));
        Assert.True(Play.Shown("loadingPanel"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Energy"));
    }

    [Fact]
    public void LoadingFillsItsBarAndReplacesTheScene()
    {
        Play.Start("Main_Menu", "Energy", "1");
        Play.Run("click VehicleSelection ContinueBtnClicked");
        Image bar = Play.Get<Image>("bar");
        var fills = new List<float>();
        // Relies on Object's bool conversion: the loop stops once the bar is destroyed along with
        // the menu scene, stepping frames of 1/30 second.
        while (bar)
        {
            Host.Frame(1f / 30);
            fills.Add(bar.fillAmount);
        }
        // The last value is read in the frame that destroyed the bar, so the check needs at least
        // three frames and a rise from the first value to the second-to-last.
        Assert.True(fills.Count > 2 && fills[fills.Count - 2] > fills[0]);
        Assert.NotNull(Object.FindObjectOfType<LevelManager>());
        Assert.Null(Object.FindObjectOfType<VehicleSelection>());

        Play.Start("Main_Menu");
        Loading loading = Play.Get<Loading>("loadingPanel");
        // An empty scene name and a direct levelName(1) call still start filling the bar.
        loading.SceneName = string.Empty;
        loading.gameObject.SetActive(true);
        loading.levelName(1);
        Play.Run("wait 0.1");
        Assert.True(loading.bar.fillAmount > 0);
    }

    [Fact]
    public void TheSkinStoreSellsSkinsOnlyWhenBillingPays()
    {
        Play.Start("Main_Menu");
        Play.Run("click SkinStoreManger NextBtnClick");
        // Next shows skin 1 with the buy and back buttons; without AdsManager.paid, neither buying
        // nor unlock-all stores anything.
        Assert.True(Play.Shown("rCPopupImg1") && Play.Shown("BuyBtn") && Play.Shown("prvBtn"));
        Assert.False(Play.Shown("rCPopupImg0") || Play.Shown("SelectBtn"));
        Play.Run("click SkinStoreManger OnBuy_Clicked", "click SkinStoreManger UnLockAll");
        Assert.False(PlayerPrefs.HasKey("Turtle_2") || PlayerPrefs.HasKey("unlock_all"));
        Assert.True(Play.Shown("BuyBtn") && Play.Shown("unLockBtn"));

        AdsManager.paid = true;
        Play.Run("click SkinStoreManger OnBuy_Clicked");
        // Skin 1 is stored under Turtle_2, and Owned is set to 1.
        Assert.Equal("Purchased", PlayerPrefs.GetString("Turtle_2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Owned"));
        Assert.True(Play.Shown("SelectBtn"));
        Play.Run("click SkinStoreManger NextBtnClick", "click SkinStoreManger UnLockAll");
        Assert.False(Play.Shown("nextBtn") || Play.Shown("BuyBtn") || Play.Shown("unLockBtn"));
        // Unlock-all on the last skin, stored as Turtle_3, hides the next, buy and unlock buttons.
        Assert.Equal("Purchased", PlayerPrefs.GetString("Turtle_3"));
        Assert.Equal(2, PlayerPrefs.GetInt("Owned"));
        Play.Run("click SkinStoreManger prvBtnClick", "click SkinStoreManger prvBtnClick", "click SkinStoreManger Select_Clicked");
        Assert.False(Play.Shown("prvBtn"));
        // Selecting skin 0 sets Owned to 0, and its price label reads Selected.
        Assert.Equal(0, PlayerPrefs.GetInt("Owned"));
        Assert.Equal("Selected", Play.Get<Text>("price").text);
    }

    [Fact]
    public void SkinChangerDressesThePlayerOnlyInAPurchasedSkin()
    {
        Play.Start("Level", "Turtle_2", "Purchased", "Owned", "1");
        // Owned 1 with Turtle_2 purchased dresses the player in skinMaterial1; Owned 2, with no
        // purchase given for it, keeps playerMaterial.
        Assert.Equal("skinMaterial1", Play.Get<SkinnedMeshRenderer>("Player").material.name);
        Play.Start("Level", "Owned", "2");
        Assert.Equal("playerMaterial", Play.Get<SkinnedMeshRenderer>("Player").material.name);
    }
}
