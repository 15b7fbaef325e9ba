/*
 * Character shop on the home screen, with the same four slot states and purchase rules as Shop.
 * SetShop refreshes the star label, then restyles each slot from UserRecord ownership, the
 * selection, the highest unlocked index and the balance. BtnBuy unlocks a character by deducting
 * its price and redraws, or, for a character already owned, selects it and loads the "Main" scene
 * in main game mode. The interactable state that SetShop sets on each button is the only gate on
 * which slots can be bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHome : MonoBehaviour 
{
    /// <summary>
    /// Set in Start, so it is null until this component has started.
    /// </summary>
    public static ShopHome instance;
    public Sprite[] spriteUnlockChar;
    public Sprite[] spriteBtn;
    public Text textStar;
    public GameObject[] shopItem;
    public GameObject tempContent;
    /// <summary>
    /// True after the loop only when the last slot is owned, because GetLastUnlock + 1 then points
    /// past every slot.
    /// </summary>
    private bool noItem = false;
    /// <summary>
    /// Limits the automatic scroll toward slots 8 and up to once for this component.
    /// </summary>
    private bool isShift = false;
    /// <summary>
    /// Lets the final scroll check act only during the first SetShop, the one called from Start.
    /// </summary>
    private bool isFirst = false;
    /// <summary>
    /// True only for the redraw triggered by a BtnBuy tap, so a purchase does not move the list;
    /// reset at the end of SetShop.
    /// </summary>
    private bool isBtn = false;
	// Use this for initialization
	void Start () {
        instance = this;
        isFirst = true;
        SetShop();
	}

    // BUY MANAGERR
    internal void SetShop()
    {
        // The star label is refreshed before the slots, so it matches the balance the
        // affordability checks below use.
        SetStar();
        noItem = true;
        GameObject tempObj = null;
        // Uses child 0 for the price, child 1 for the label and child 2 for the character image;
        // child 0 of child 2 is the overlay shown when the slot can't be paid for.
        for (int i = 0; i < Constant.MAX_CHAR; i++)
        {
            tempObj = shopItem[i];
            if (UserRecord.GetPlayer(i) == 1)
            {
                // AVAILABLE
                if (i == UserRecord.GetPlayerCrt())
                {
                    tempObj.GetComponent<Image>().sprite = spriteBtn[3];
                    tempObj.transform.GetChild(0).gameObject.SetActive(false);
                    tempObj.transform.GetChild(1).gameObject.SetActive(true);
                    tempObj.transform.GetChild(1).GetComponent<Text>().text = "TAKEN";
                    tempObj.transform.GetChild(2).GetComponent<Image>().sprite = spriteUnlockChar[i];
                    tempObj.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    tempObj.GetComponent<Button>().interactable = true;
                }
                else
                {
                    tempObj.GetComponent<Image>().sprite = spriteBtn[2];
                    tempObj.transform.GetChild(0).gameObject.SetActive(false);
                    tempObj.transform.GetChild(1).gameObject.SetActive(true);
                    tempObj.transform.GetChild(1).GetComponent<Text>().text = "PICK ME";
                    tempObj.transform.GetChild(2).GetComponent<Image>().sprite = spriteUnlockChar[i];
                    tempObj.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    tempObj.GetComponent<Button>().interactable = true;
                }
            }
            else
            {
                // Only the slot after the highest owned index is offered. With 0 to 9 owned, slot
                // 10 shows its price and every later slot stays locked.
                if (i == UserRecord.GetLastUnlock() + 1)
                {
                    noItem = false;
                    // The offered slot lies beyond the first page from index 8, so the content
                    // moves to x = -558, once and never after a tap.
                    if (i >= 8 && !isShift && !isBtn)
                    {
                        isShift = true;
                        tempContent.transform.position = new Vector3(-558f, tempContent.transform.position.y, tempContent.transform.position.z);
                    }
                    // NEXT BUY
                    int price = Constant.PRICE[i];
                    tempObj.GetComponent<Image>().sprite = spriteBtn[1];
                    tempObj.transform.GetChild(0).gameObject.SetActive(true);
                    tempObj.transform.GetChild(1).gameObject.SetActive(false);
                    tempObj.transform.GetChild(0).GetComponent<Text>().text = price.ToString("000");
                    
                    // The balance is compared with the price here; an unaffordable slot gets a
                    // disabled button and a visible overlay.
                    if (UserRecord.GetStar() >= price)
                    {
                        tempObj.GetComponent<Button>().interactable = true;
                        tempObj.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        tempObj.GetComponent<Button>().interactable = false;
                        tempObj.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
                    }
                }
                else
                {
                    // NOT AVAILABLE
                    int price = Constant.PRICE[i];
                    tempObj.GetComponent<Image>().sprite = spriteBtn[0];
                    tempObj.transform.GetChild(0).gameObject.SetActive(true);
                    tempObj.transform.GetChild(1).gameObject.SetActive(false);
                    tempObj.transform.GetChild(0).GetComponent<Text>().text = price.ToString("000");
                    tempObj.GetComponent<Button>().interactable = false;
                }
            }
        }

        // When every character is owned, GetLastUnlock is MAX_CHAR - 1, so the "< 15" test passes
        // only for MAX_CHAR below 16; otherwise isFirst alone permits the scroll.
        if (noItem && UserRecord.GetPlayerCrt() >= 8)
        {
            if (UserRecord.GetLastUnlock() < 15 || isFirst)
            {
                if (!isBtn)
                {
                    isFirst = false;
                    tempContent.transform.position = new Vector3(-558f, tempContent.transform.position.y, tempContent.transform.position.z);
                }
            }
        }

        isBtn = false;
    }

    private void SetStar()
    {
        // Four-digit padding: 7 stars displays "0007".
        textStar.text = UserRecord.GetStar().ToString("0000");
    }

    public void BtnBuy(int index)
    {
        // CHECK PLAYER BEFORE BUY
        // IF ALREADY DON'T BUY
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        isBtn = true;
        // Picking an owned character starts a game with it. GAME_MODE and HELP_TUTO are set before
        // LoadLevel so that the "Main" scene reads them on load.
        if (UserRecord.GetPlayer(index) == 1)
        {
            UserRecord.SetPlayerCrt(index);
            Constant.SHOP_OPEN = false;
            Constant.GAME_MODE = Constant.GAME_MAIN;
            Constant.HELP_TUTO = true;
            Application.LoadLevel("Main");
        }
        else
        {
            // The price is deducted without a balance check; SetShop's disabling of unaffordable
            // buttons is what prevents overspending.
            int price = Constant.PRICE[index];
            UserRecord.SetStar(UserRecord.GetStar() - price);
            UserRecord.SetPlayer(index, 1);
            UserRecord.SetPlayerCrt(index);
            SetShop();
        }
    }
}
