/*
 * In-game character shop. SetShop reads ownership, the selected character, the highest unlocked
 * index and the star balance from UserRecord, and restyles every slot in shopItem accordingly. The
 * slot states are selected ("TAKEN"), owned ("PICK ME"), next to buy (price shown, enabled only
 * when affordable) and locked. BtnBuy either switches to an owned character and restarts through
 * GameEvent, or deducts the price and unlocks the character, then redraws. Whether a slot's button
 * is interactable is the only thing that keeps unaffordable or out-of-order slots from reaching
 * BtnBuy. BtnBack closes the shop by swapping the shop and game-over panel animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null until this component's Start has run.
    /// </summary>
    public static Shop instance;
    public Sprite[] spriteUnlockChar;
    public Sprite[] spriteBtn;
    public Text titleStar;
    public GameObject[] shopItem;
    public GameObject tempContent;
    /// <summary>
    /// Stays true when no "next to buy" slot exists, which happens only when the highest owned
    /// index is MAX_CHAR - 1.
    /// </summary>
    private bool noItem = false;
    /// <summary>
    /// Keeps the content scroll at the second page from being forced more than once per component
    /// lifetime.
    /// </summary>
    private bool isShift = false;
    /// <summary>
    /// Allows the scroll from the post-loop check only on the first SetShop call, made from Start.
    /// </summary>
    private bool isFirst = false;
    /// <summary>
    /// Set by BtnBuy so that the redraw after a tap leaves the scroll position alone; SetShop
    /// clears it at the end.
    /// </summary>
    private bool isBtn = false;
    // Use this for initialization
    void Start()
    {
        instance = this;
        isFirst = true;
        SetShop();
    }

    // BUY MANAGERR
    internal void SetStar()
    {
        // Pads to four digits: 42 stars shows "0042".
        titleStar.text = UserRecord.GetStar().ToString("0000");
    }

    internal void SetShop()
    {
        noItem = true;
        titleStar.text = UserRecord.GetStar().ToString("0000");
        GameObject tempObj = null;
        // Slot children are used by position: child 0 is the price text, child 1 is the label
        // text, and child 2 is the character image, whose child 0 is the overlay shown when the
        // price can't be paid.
        for (int i = 0; i < Constant.MAX_CHAR; i++)
        {
            tempObj = shopItem[i];
            // Ownership is tested first, so an owned slot never falls into the price branches.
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
                // GetLastUnlock returns the highest owned index, so only the slot right after it
                // can be bought. For example, with 0, 1 and 4 owned, slot 5 is offered and slots 2
                // and 3 stay locked.
                if (i == UserRecord.GetLastUnlock() + 1)
                {
                    noItem = false;
                    // A next slot at index 8 or beyond is not on the first page, so the content is
                    // moved to x = -558 once, and only when no button triggered this redraw.
                    if(i >= 8 && !isShift && !isBtn)
                    {
                        isShift = true;
                        tempContent.transform.position = new Vector3(-558f, tempContent.transform.position.y, tempContent.transform.position.z);
                    }
                    // NEXT BUY
                    int price = Constant.PRICE[i];
                    tempObj.GetComponent<Image>().sprite = spriteBtn[1];
                    tempObj.transform.GetChild(0).gameObject.SetActive(true);
                    tempObj.transform.GetChild(1).gameObject.SetActive(false);
                    // Price is padded to three digits: 5 shows "005".
                    tempObj.transform.GetChild(0).GetComponent<Text>().text = price.ToString("000");

                    // Affordability is checked only here. When it fails, the button is disabled
                    // and the overlay shown, which keeps BtnBuy from spending stars that aren't
                    // there.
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

        // Reached when every character is owned and the selected one is not on the first page.
        // Here GetLastUnlock equals MAX_CHAR - 1, so the "< 15" test holds only if MAX_CHAR is
        // below 16; otherwise only isFirst lets the scroll happen.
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
        // Cleared last so that both scroll checks above see a flag set by a tap in the same call.
        isBtn = false;
    }

    public void BtnBuy(int index)
    {
        // CHECK PLAYER BEFORE BUY
        // IF ALREADY DON'T BUY
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        isBtn = true;
        // Tapping an owned character only selects it and restarts the run through
        // GameEvent.BtnRetry; nothing is charged.
        if (UserRecord.GetPlayer(index) == 1)
        {
            UserRecord.SetPlayerCrt(index);
            SetShop();
            GameEvent.instance.BtnRetry();
        }
        else
        {
            int price = Constant.PRICE[index];
            // No balance check is made here. It relies on SetShop having disabled the buttons of
            // unaffordable and locked slots.
            UserRecord.SetStar(UserRecord.GetStar() - price);
            UserRecord.SetPlayer(index, 1);
            UserRecord.SetPlayerCrt(index);
            SetShop();
        }
    }

    public void BtnBack()
    {
        // CHECK PLAYER
        SoundManager.instance.PlaySFX(SoundManager.instance.BTN_TAP);
        // Clears the open flag before the panels swap, so other scripts reading SHOP_OPEN treat
        // the shop as closed at once.
        Constant.SHOP_OPEN = false;
        GameEvent.instance.SetStarLogic();
        // Each panel's first child holds the Animator that drives its show and hide states.
        GameEvent.instance.tempGameOver.transform.GetChild(0).GetComponent<Animator>().SetTrigger("SHOW");
        GameEvent.instance.tempShop.transform.GetChild(0).GetComponent<Animator>().SetTrigger("HIDE");
    }
}
