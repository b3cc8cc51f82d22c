/*
 * Runs a three-item skin store. The index current moves between 0 and 2 through the next and
 * previous buttons, and each move refreshes the Buy and Select buttons from the Turtle_1 to
 * Turtle_3 purchase keys and shows the matching preview image. Buying goes through
 * AdsManager.PurchaseProduct with a product id. The purchase callback is subscribed just before
 * each request and removed after any result, and on success it writes the Turtle keys and the
 * Owned index. Select writes Owned directly, and SkinChanger reads Turtle_n and Owned to dress the
 * model.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
[System.Serializable]
public class Behave
{
}
public class SkinStoreManger : MonoBehaviour
{
    public Text msg;
    public string[] Selectable_RC;
    public Text price;
    public GameObject[] rCPopupImg;
    public int current;
    public GameObject BuyBtn;
    public GameObject SelectBtn;
    public GameObject unLockBtn;
    public GameObject nextBtn;
    public GameObject prvBtn;
    /// <summary>
    /// Set by CheckItemPurchased. It is true only while the shown skin at index 1 or 2 has not been
    /// bought.
    /// </summary>
    public bool canPurchase = false;

    void Start()
    {
        current = 0;
        // When this check passes, the first skin is recorded as purchased so it can be selected
        // without buying.
        if (!PlayerPrefs.HasKey(PlayerPrefs.GetString("Turtle_1", "Purchased")))
        {
            
            PlayerPrefs.SetString("Turtle_1", "Purchased");
            if (current == 0)
            {

                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);

            }
            else
            {

                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);

            }
        }
        // Starting at index 0 there is nothing before it to go back to.
        prvBtn.SetActive(false);
    }

    /// <summary>
    /// Shows only the preview image at index i and hides the other two. A value outside 0 to 2
    /// leaves all three as they were.
    /// </summary>
    void SelectPlayer(int i)
    {
        if (i == 0)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(true);
            rCPopupImg[2].SetActive(false);
        }
        if (i == 1)
        {
            rCPopupImg[1].SetActive(true);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(false);
        }
        if (i == 2)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(true);
        }


        if (i == 0)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(true);
            rCPopupImg[2].SetActive(false);
        }
        if (i == 1)
        {
            rCPopupImg[1].SetActive(true);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(false);
        }
        if (i == 2)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(true);
        }
    }


    void Update()
    {
    }

    /////////////////////////////////////////////////////////////////////////////////// BUTTON OPERATIONS
    public void NextBtnClick()
    {

        // Each press moves forward one skin, and both branches refresh the buttons before changing
        // the preview. For example, from 1 current becomes 2, next is hidden, and Turtle_3's state
        // decides whether Buy or Select is shown.
        if (current <= rCPopupImg.Length - 1)
        {
            current++;
            if (current == 2)
            {
                nextBtn.SetActive(false);
                CheckItemPurchased(current);
                SelectPlayer(current);
            }
            else
            {
                nextBtn.SetActive(true);
                prvBtn.SetActive(true);
                CheckItemPurchased(current);
                SelectPlayer(current);
            }
        }
    }
    public void prvBtnClick()
    {


        // Stops at 0. Landing on 0 hides the previous button and forces Select on, because the
        // first skin needs no purchase. Any other landing re-enables both arrows.
        if (current > 0)
        {
            current--;
            if (current == 0)
            {
                prvBtn.SetActive(false);
                CheckItemPurchased(current);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);
                SelectPlayer(current);
            }
            else
            {
                prvBtn.SetActive(true);
                nextBtn.SetActive(true);
                CheckItemPurchased(current);
                SelectPlayer(current);
            }
        }
    }

    /// <summary>
    /// Re-reads the purchase keys for the shown skin. The purchase callback calls it so the buttons
    /// change as soon as a purchase is saved.
    /// </summary>
    public void UpdateUI()
    {
        CheckItemPurchased(current);
    }

    public void UnLockAll()
    {
        // With no AdsManager instance the press does nothing and the buttons stay as they were.
        if (AdsManager.Instance)
        {
            // Removed first, so that however often Buy is pressed the handler is added only once.
            AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
            AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;

            AdsManager.Instance.PurchaseProduct("unlock_all");
        }
    }

    /// <summary>
    /// After unlock-all there is nothing left to buy, so both the single-item Buy button and the
    /// unlock button are hidden.
    /// </summary>
    public void HideBuyBtn()
    {

        BuyBtn.SetActive(false);
        unLockBtn.SetActive(false);
    }

    public void OnBuy_Clicked()
    {
        // Only skins 1 and 2 are sold, as t_red and t_green. On index 0 a press does nothing.
        switch (current)
        {
            case 1:
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
                    AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;

                    AdsManager.Instance.PurchaseProduct("t_red");
                }

                break;
            case 2:
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
                    AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;

                    AdsManager.Instance.PurchaseProduct("t_green");
                }
                break;
        }
    }

    /// <summary>
    /// A false _result leaves all keys unchanged. For unlock_all both skins become Purchased, Owned
    /// ends at 2 because the second write replaces the first, and an unlock_all flag of 1 is saved.
    /// </summary>
    private void Instance_OnItemPurchased(bool _result, string _productID)
    {
        if (_result && _productID == "t_red")
        {
            PlayerPrefs.SetString("Turtle_2", "Purchased");
            PlayerPrefs.SetInt("Owned", 1);
            UpdateUI();
        }

        if (_result && _productID == "t_green")
        {
            PlayerPrefs.SetString("Turtle_3", "Purchased");
            PlayerPrefs.SetInt("Owned", 2);
            UpdateUI();
        }

        if (_result && _productID == "unlock_all")
        {
            PlayerPrefs.SetString("Turtle_2", "Purchased");
            PlayerPrefs.SetString("Turtle_3", "Purchased");
            PlayerPrefs.SetInt("Owned", 1);
            PlayerPrefs.SetInt("Owned", 2);
            PlayerPrefs.SetInt("unlock_all", 1);

            HideBuyBtn();
            UpdateUI();
        }

        // The handler unsubscribes after every callback, success or not, so each registration
        // serves a single purchase result.
        AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;

    }

    /// <summary>
    /// Saves the shown index as Owned, which SkinChanger uses on its next Start. The price text
    /// only reports the choice.
    /// </summary>
    public void Select_Clicked()
    {
        switch (current)
        {
            case 0:
                PlayerPrefs.SetInt("Owned", 0);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;
            case 1:
                PlayerPrefs.SetInt("Owned", 1);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;
            case 2:
                PlayerPrefs.SetInt("Owned", 2);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;
        }
    }
    /// <summary>
    /// Case 0 acts only when Turtle_1 is Purchased and has no else branch, so otherwise the buttons
    /// keep their previous state. Cases 1 and 2 show Buy and set canPurchase when their key is not
    /// Purchased.
    /// </summary>
    void CheckItemPurchased(int index)
    {
        switch (index)
        {
            case 0:
                if (PlayerPrefs.GetString("Turtle_1") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }
                break;
            case 1:
                if (PlayerPrefs.GetString("Turtle_2") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }
                else
                {
                    BuyBtn.SetActive(true);
                    SelectBtn.SetActive(false);
                    canPurchase = true;
                }
                break;
            case 2:
                if (PlayerPrefs.GetString("Turtle_3") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }
                else
                {
                    BuyBtn.SetActive(true);
                    SelectBtn.SetActive(false);
                    canPurchase = true;
                }
                break;
        }
    }
}
