/*
 * Runs a dress-up screen where the player swaps clothing sprites on a character built from eight
 * layered sprite objects, and copies each worn sprite into GameData.Instance.tCharacter so that
 * later scenes see the outfit. Each item pick goes through OnItem, which records a closure for it.
 * Undo drops the last closure, restores every layer from tCharacterOrg through ResetToInit, and
 * replays the remaining closures in order. Four category panels (dress, shirt, pant, shoe) toggle
 * in and out, and at most one of their flags is on at a time. Lock overlays mirror the per-item
 * unlock arrays in GameData, and unlocking a category either spends coins, which are saved to
 * PlayerPrefs, or hands off to IAPManager; UpdateData then refreshes the coin label and the
 * overlays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public class Scene_GarbSelect : MonoBehaviour
{
    /// <summary>
    /// Confirmation popup for unlocking a category; OnShowPopup activates it and OnHidePopup
    /// deactivates it.
    /// </summary>
    public GameObject popupUnlock;
    /// <summary>
    /// Category passed to the last OnShowPopup call; OnButtonUnlock switches on it, so if the popup
    /// was never shown it still holds the enum's default value.
    /// </summary>
    ItemData.eTypeItem tmpSelType;
    /// <summary>
    /// Each sp* layer object must carry a UI2DSprite, because ResetToInit, InitCharacter and
    /// ChangeItem fetch that component with GetComponent on every write.
    /// </summary>
    public GameObject spBody;
    public GameObject spDress;
    public GameObject spPant;
    public GameObject spShoe;
    public GameObject spShirt;
    public GameObject spNecklace;
    public GameObject spBag;
    public GameObject spHair;

    /// <summary>
    /// Lock overlays, indexed like GameData's unlock arrays; each array must be at least as long as
    /// its unlock array, or the loops in InitKeyLock and UpdateData throw IndexOutOfRangeException.
    /// </summary>
    public GameObject[] objDressLock;
    public GameObject[] objShirtLock;
    public GameObject[] objPantLock;
    public GameObject[] objShoeLock;


    public GAngui btnFreeCoin;
    public GAngui btnUnlockAll;
    public GAngui btnBack;
    public GAngui btnUndo;
    public GAngui btnCoin;
    public GAngui btnNext;

    /// <summary>
    /// Category buttons whose UIToggle component the Disable_/Enable_ methods switch off and on;
    /// the sv* fields below are the matching panels that the Toggle_ methods move.
    /// </summary>
    public GAngui btnDress;
    public GAngui btnShirt;
    public GAngui btnPant;
    public GAngui btnShoe;
    public GAngui svDress;
    public GAngui svShirt;
    public GAngui svPant;
    public GAngui svShoe;

    public UILabel lblCoin;
    /// <summary>
    /// Open flags for the four panels; opening a panel in a Toggle_ method sets its flag and clears
    /// the other three, so at most one is true.
    /// </summary>
    bool dress_on = false;
    bool shirt_on = false;
    bool pant_on = false;
    bool shoe_on = false;

    public UILabel uiTitle;
    public UILabel uiDetail;
    /// <summary>
    /// Undo history with one closure per OnItem call, each re-running ChangeItem for a single pick;
    /// OnButtonUndo replays them oldest first on top of ResetToInit.
    /// </summary>
    public List<Action> actions = new List<Action>();

    /// <summary>
    /// Checked by the four OnButton_ category handlers; in this class only ResetSV sets it, and it
    /// sets it to true.
    /// </summary>
    public bool canPress = true;

    void Awake()
    {
        // Only when the component starts enabled does it configure the shared GUIAnimSystemNGUI
        // singleton, turning automatic animation off and setting GUI speed to 1; the explicit
        // MoveIn calls in Start then animate the buttons.
        if (this.enabled)
        {
            GUIAnimSystemNGUI.Instance.m_AutoAnimation = false;
            GUIAnimSystemNGUI.Instance.m_GUISpeed = 1;
        }
    }
    
    // Use this for initialization
    void Start()
    {
        // A Unity object's bool test is false for null or destroyed objects, so the extension's
        // Start runs only if that singleton is present.
        if (Cybenix_Extension.Instance)
        {
            Cybenix_Extension.Instance.Start();
        }

        // Slides in the bar buttons and the four category buttons; the sv* panels are not moved
        // here.
        btnFreeCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnUnlockAll.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

        btnBack.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnUndo.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnNext.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

        btnDress.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnShirt.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnPant.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnShoe.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        // UpdateData runs first so any bought category flag has already set its unlock entries to
        // true before InitKeyLock reads them; InitCharacter then draws the outfit saved in
        // tCharacter.
        UpdateData();
        InitKeyLock();
        InitCharacter();
    }

    /// <summary>
    /// Shows each lock overlay whose item is still locked and hides the rest; for example,
    /// dressUnlock = {true, false} hides objDressLock[0] and shows objDressLock[1]. Overlays past
    /// the end of an unlock array keep their scene state.
    /// </summary>
    void InitKeyLock()
    {
        for (int i = 0; i < GameData.Instance.dressUnlock.Length; i++)
        {
            objDressLock[i].SetActive(!GameData.Instance.dressUnlock[i]);
        }
        for (int i = 0; i < GameData.Instance.shirtUnlock.Length; i++)
        {
            objShirtLock[i].SetActive(!GameData.Instance.shirtUnlock[i]);
        }
        for (int i = 0; i < GameData.Instance.pantUnlock.Length; i++)
        {
            objPantLock[i].SetActive(!GameData.Instance.pantUnlock[i]);
        }
        for (int i = 0; i < GameData.Instance.shoeUnlock.Length; i++)
        {
            objShoeLock[i].SetActive(!GameData.Instance.shoeUnlock[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Refreshes the coin label and applies the category unlock flags. If unlockAll is set, it
    /// hides the unlock-all button and popup and calls GameData.UnlockAll. Then, for each category
    /// flag that is true, it sets every entry of that category's unlock array to true and hides its
    /// overlay. Calling it again gives the same result, which is why OnButtonUnlock can call it
    /// after any purchase path.
    /// </summary>
    public void UpdateData()
    {
        lblCoin.text = GameData.Instance.coin.ToString();
        if (GameData.Instance.unlockAll)
        {
            btnUnlockAll.gameObject.SetActive(false);
            OnHidePopup();
            GameData.Instance.UnlockAll();
        }

        if (GameData.Instance.unlockDress)
        {
            for (int i = 0; i < GameData.Instance.dressUnlock.Length; i++)
            {
                GameData.Instance.dressUnlock[i] = true;
                objDressLock[i].SetActive(!GameData.Instance.dressUnlock[i]);
            }
        }
        if (GameData.Instance.unlockShirt)
        {
            for (int i = 0; i < GameData.Instance.shirtUnlock.Length; i++)
            {
                GameData.Instance.shirtUnlock[i] = true;
                objShirtLock[i].SetActive(!GameData.Instance.shirtUnlock[i]);
            }
        }
        if (GameData.Instance.unlockPant)
        {
            for (int i = 0; i < GameData.Instance.pantUnlock.Length; i++)
            {
                GameData.Instance.pantUnlock[i] = true;
                objPantLock[i].SetActive(!GameData.Instance.pantUnlock[i]);
            }
        }
        if (GameData.Instance.unlockShoe)
        {
            for (int i = 0; i < GameData.Instance.shoeUnlock.Length; i++)
            {
                GameData.Instance.shoeUnlock[i] = true;
                objShoeLock[i].SetActive(!GameData.Instance.shoeUnlock[i]);
            }
        }
    }


    /// <summary>
    /// Restores all eight layers to tCharacterOrg by reloading each sprite by name from its
    /// category folder under Resources, then copies the loaded sprite into tCharacter. A slot that
    /// is empty in the original is cleared both on screen and in tCharacter. OnButtonUndo uses this
    /// as the clean base before replaying history.
    /// </summary>
    void ResetToInit()
    {
        if (GameData.Instance.tCharacterOrg.BODY)
        {
            // Resources.Load returns null when no sprite exists at that path, and in that case the
            // next line stores null in tCharacter.BODY as well; the other seven slots follow the
            // same pattern.
            spBody.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/body/" + GameData.Instance.tCharacterOrg.BODY.name);
            GameData.Instance.tCharacter.BODY = spBody.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spBody.GetComponent<UI2DSprite>().sprite2D = null;
            // The inner check only skips writing null over a value that is already null; the end
            // state is the same either way.
            if (GameData.Instance.tCharacter.BODY)
            {
                GameData.Instance.tCharacter.BODY = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.DRESS)
        {
            spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + GameData.Instance.tCharacterOrg.DRESS.name);
            GameData.Instance.tCharacter.DRESS = spDress.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spDress.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.DRESS)
            {
                GameData.Instance.tCharacter.DRESS = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.PANT)
        {
            spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + GameData.Instance.tCharacterOrg.PANT.name);
            GameData.Instance.tCharacter.PANT = spPant.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spPant.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.PANT)
            {
                GameData.Instance.tCharacter.PANT = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.SHOE)
        {
            spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + GameData.Instance.tCharacterOrg.SHOE.name);
            GameData.Instance.tCharacter.SHOE = spShoe.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spShoe.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.SHOE)
            {
                GameData.Instance.tCharacter.SHOE = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.SHIRT)
        {
            spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + GameData.Instance.tCharacterOrg.SHIRT.name);
            GameData.Instance.tCharacter.SHIRT = spShirt.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spShirt.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.SHIRT)
            {
                GameData.Instance.tCharacter.SHIRT = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.NECKLACE)
        {
            spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + GameData.Instance.tCharacterOrg.NECKLACE.name);
            GameData.Instance.tCharacter.NECKLACE = spNecklace.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spNecklace.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.NECKLACE)
            {
                GameData.Instance.tCharacter.NECKLACE = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.BAG)
        {
            spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + GameData.Instance.tCharacterOrg.BAG.name);
            GameData.Instance.tCharacter.BAG = spBag.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spBag.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.BAG)
            {
                GameData.Instance.tCharacter.BAG = null;
            }
        }
        if (GameData.Instance.tCharacterOrg.HAIR)
        {
            spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + GameData.Instance.tCharacterOrg.HAIR.name);
            GameData.Instance.tCharacter.HAIR = spHair.GetComponent<UI2DSprite>().sprite2D;
        }
        else
        {
            spHair.GetComponent<UI2DSprite>().sprite2D = null;
            if (GameData.Instance.tCharacter.HAIR)
            {
                GameData.Instance.tCharacter.HAIR = null;
            }
        }
    }

    /// <summary>
    /// Draws the outfit stored in tCharacter by reloading each sprite by name from its category
    /// folder. Unlike ResetToInit, slots that are empty in tCharacter are left as the scene set
    /// them rather than cleared, and tCharacter itself is not written.
    /// </summary>
    public void InitCharacter()
    {
        if (GameData.Instance.tCharacter.BODY)
        {
            spBody.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/body/" + GameData.Instance.tCharacter.BODY.name);
        }
        if (GameData.Instance.tCharacter.DRESS)
        {
            spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + GameData.Instance.tCharacter.DRESS.name);
        }
        if (GameData.Instance.tCharacter.PANT)
        {
            spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + GameData.Instance.tCharacter.PANT.name);
        }
        if (GameData.Instance.tCharacter.SHOE)
        {
            spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + GameData.Instance.tCharacter.SHOE.name);
        }
        if (GameData.Instance.tCharacter.SHIRT)
        {
            spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + GameData.Instance.tCharacter.SHIRT.name);
        }
        if (GameData.Instance.tCharacter.NECKLACE)
        {
            spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + GameData.Instance.tCharacter.NECKLACE.name);
        }
        if (GameData.Instance.tCharacter.BAG)
        {
            spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + GameData.Instance.tCharacter.BAG.name);
        }
        if (GameData.Instance.tCharacter.HAIR)
        {
            spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + GameData.Instance.tCharacter.HAIR.name);
        }
    }

    /// <summary>
    /// Calls Reset on all four panels and sets canPress back to true; each Toggle_ method calls
    /// this before opening its own panel.
    /// </summary>
    public void ResetSV()
    {
        svDress.Reset();
        svShirt.Reset();
        svPant.Reset();
        svShoe.Reset();
        canPress = true;

    }

    #region="Bottom Bar"
    /// <summary>
    /// Coins are not changed here, so the label shows a new balance only after UpdateData runs
    /// again.
    /// </summary>
    public void OnButtonFreeCoin()
    {
        AdsManager.Instance.PlayAds();
    }

    /// <summary>
    /// Starts the unlock-all purchase through IAPManager; a later UpdateData call that sees
    /// unlockAll set hides this button.
    /// </summary>
    public void OnButtonUnlockAll()
    {
        IAPManager.Instance.BuyUnlockAll();
    }
    #endregion



    #region="Top Bar"
    public void OnButtonBack()
    {
        SceneManager.LoadScene("CharSelect");
    }

    /// <summary>
    /// Clears tOther's background and its three extra lists before loading the accessory scene, so
    /// that scene starts with no earlier extras; tCharacter is kept.
    /// </summary>
    public void OnButtonNext()
    {
        GameData.Instance.tOther.BG = null;
        GameData.Instance.tOther.EXTRA.Clear();
        GameData.Instance.tOther.EXTRA_SP.Clear();
        GameData.Instance.tOther.EXTRA_POS.Clear();
        SceneManager.LoadScene("AcceSelect");
    }
    /// <summary>
    /// Drops the newest pick, rebuilds from the original outfit and replays the rest oldest first.
    /// For example, with picks [dress A, shirt B, dress C], undo removes dress C, resets, and
    /// reapplies dress A then shirt B. With an empty history it does nothing.
    /// </summary>
    public void OnButtonUndo()
    {
        if (actions.Count > 0)
        {
            actions.RemoveAt(actions.Count - 1);
            ResetToInit();
            actions.ForEach(action => action());
        }
    }
    public void OnButtonGetCoin()
    {
        // Saves this scene's name so the home button in Scene_GetCoin can load it again.
        GameData.Instance.prevScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("GetCoin");
    }
    /// <summary>
    /// Remembers the category for OnButtonUnlock and fills the popup from the enum name; for
    /// example, DRESS gives the title "DRESS" and the detail "Unlock DRESS ?".
    /// </summary>
    public void OnShowPopup(ItemData.eTypeItem type)
    {
        popupUnlock.SetActive(true);
        tmpSelType = type;
        uiTitle.text = tmpSelType.ToString();
        uiDetail.text = "Unlock " + tmpSelType.ToString() + " ?";
    }

    public void OnHidePopup()
    {
        popupUnlock.SetActive(false);
    }

    /// <summary>
    /// Handles the four clothing categories. When the balance covers the price, it deducts the
    /// price, saves the new balance and the category's unlock flag to PlayerPrefs, and sets the
    /// matching GameData flag; otherwise it starts that category's in-app purchase. For example,
    /// 500 coins and a price of 300 leave 200; a balance equal to the price counts as enough and
    /// leaves 0. The other categories change nothing.
    /// </summary>
    public void OnButtonUnlock()
    {
        switch (tmpSelType)
        {
            case ItemData.eTypeItem.DRESS:
                if (GameData.Instance.coin >= GameData.Instance.price_Dress)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Dress;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);

                    PlayerPrefs.SetInt("unlockDress", 1);
                    GameData.Instance.unlockDress = true;
                }
                else
                {
                    // On this path nothing changes locally, so UpdateData below shows the unlock
                    // only if the flag was already set.
                    IAPManager.Instance.BuyUnlockDresses();
                }
                break;
            case ItemData.eTypeItem.SHIRT:
                if (GameData.Instance.coin >= GameData.Instance.price_Shirt)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Shirt;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);

                    PlayerPrefs.SetInt("unlockShirt", 1);
                    GameData.Instance.unlockShirt = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockShirts();
                }
                break;
            case ItemData.eTypeItem.PANT:
                if (GameData.Instance.coin >= GameData.Instance.price_Pant)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Pant;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);

                    PlayerPrefs.SetInt("unlockPant", 1);
                    GameData.Instance.unlockPant = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockPants();
                }
                break;
            case ItemData.eTypeItem.SHOE:
                if (GameData.Instance.coin >= GameData.Instance.price_Shoe)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Shoe;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);

                    PlayerPrefs.SetInt("unlockShoe", 1);
                    GameData.Instance.unlockShoe = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockShoes();
                }
                break;
            case ItemData.eTypeItem.HAIR:
                break;
            case ItemData.eTypeItem.BAG:
                break;
            case ItemData.eTypeItem.NECKLACE:
                break;
            case ItemData.eTypeItem.EXTRA:
                break;
            case ItemData.eTypeItem.BG:
                break;
        }
        // UpdateData runs before the popup closes, so the coin label and overlays reflect a coin
        // spend at once; the popup closes on every path.
        UpdateData();
        OnHidePopup();
    }

    public void OnButtonClosePopup()
    {
        OnHidePopup();
    }

    #endregion

    #region="Story Line"
    /// <summary>
    /// Adds the pick to the undo history before applying it, and the closure captures data itself;
    /// a null pick is recorded too and replays as the "No data" log.
    /// </summary>
    public void OnItem(ItemData data)
    {
        actions.Add(() => ChangeItem(data));
        Debug.Log(actions.Count);

        ChangeItem(data);

    }
    /// <summary>
    /// Puts the chosen sprite on the matching layer and copies it into tCharacter. A non-empty
    /// CallItemName loads "Deco/&lt;folder&gt;/&lt;name&gt;", while an empty one puts back the
    /// sprite from tCharacterOrg. EXTRA and BG change nothing, and a BODY item matches no case and
    /// also changes nothing.
    /// </summary>
    void ChangeItem(ItemData data)
    {
        if (data)
        {
            switch (data.typeItem)
            {
                case ItemData.eTypeItem.DRESS:
                    Debug.Log(data.CallItemName);
                    if (data.CallItemName != string.Empty)
                    {
                        spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + data.CallItemName);
                    }
                    else
                    {
                        spDress.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.DRESS;
                    }
                    GameData.Instance.tCharacter.DRESS = spDress.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.SHIRT:
                    if (data.CallItemName != string.Empty)
                    {
                        spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + data.CallItemName);
                    }
                    else
                    {
                        spShirt.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.SHIRT;
                    }
                    GameData.Instance.tCharacter.SHIRT = spShirt.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.PANT:
                    if (data.CallItemName != string.Empty)
                    {
                        spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + data.CallItemName);
                    }
                    else
                    {
                        spPant.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.PANT;
                    }
                    GameData.Instance.tCharacter.PANT = spPant.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.SHOE:
                    if (data.CallItemName != string.Empty)
                    {
                        spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + data.CallItemName);
                    }
                    else
                    {
                        spShoe.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.SHOE;
                    }
                    GameData.Instance.tCharacter.SHOE = spShoe.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.HAIR:
                    if (data.CallItemName != string.Empty)
                    {
                        spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + data.CallItemName);
                    }
                    else
                    {
                        spHair.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.HAIR;
                    }
                    GameData.Instance.tCharacter.HAIR = spHair.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.BAG:
                    if (data.CallItemName != string.Empty)
                    {
                        spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + data.CallItemName);
                    }
                    else
                    {
                        spBag.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.BAG;
                    }
                    GameData.Instance.tCharacter.BAG = spBag.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.NECKLACE:
                    if (data.CallItemName != string.Empty)
                    {
                        spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + data.CallItemName);
                    }
                    else
                    {
                        spNecklace.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.NECKLACE;
                    }
                    GameData.Instance.tCharacter.NECKLACE = spNecklace.GetComponent<UI2DSprite>().sprite2D;
                    break;
                case ItemData.eTypeItem.EXTRA:
                    break;
                case ItemData.eTypeItem.BG:
                    break;
            }
        }
        else
        {
            Debug.Log("No data");
        }
    }
    /// <summary>
    /// Switches off the button on GO through GUIAnimSystemNGUI, waits DisableTime seconds (0.1 by
    /// default) and switches it back on. Each category handler passes its panel's object here.
    /// </summary>
    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
    {
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, true);
    }
    /// <summary>
    /// Ignored while canPress is false; otherwise disables the dress panel's button for 0.1 seconds
    /// and toggles the panel.
    /// </summary>
    public void OnButton_Dress()
    {
        if (canPress)
        {
            StartCoroutine(DisableButtonForSeconds(svDress.gameObject));
            Toggle_Dress();
        }
    }

    /// <summary>
    /// Flips dress_on. When opening, it resets all panels through ResetSV, clears the other three
    /// flags and calls MoveOut on the dress panel; when closing, it calls MoveIn. Two presses
    /// return to the starting state.
    /// </summary>
    public void Toggle_Dress()
    {
        dress_on = !dress_on;
        if (dress_on)
        {
            ResetSV();
            shirt_on = pant_on = shoe_on = false;
            svDress.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);

        }
        else
        {
            svDress.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }
    /// <summary>
    /// Requires a UIToggle on the dress button object, or GetComponent returns null and this line
    /// throws.
    /// </summary>
    public void Disable_Dress()
    {
        btnDress.gameObject.GetComponent<UIToggle>().enabled = false;
    }
    public void Enable_Dress()
    {
        btnDress.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same gate and 0.1-second button disable as OnButton_Dress, applied to the shirt panel.
    /// </summary>
    public void OnButton_Shirt()
    {
        if (canPress)
        {
            StartCoroutine(DisableButtonForSeconds(svShirt.gameObject));
            Toggle_Shirt();
        }
    }
    /// <summary>
    /// Same toggle as Toggle_Dress: opening resets all panels and clears the dress, pant and shoe
    /// flags.
    /// </summary>
    public void Toggle_Shirt()
    {
        shirt_on = !shirt_on;
        if (shirt_on)
        {
            ResetSV();
            dress_on = pant_on = shoe_on = false;
            svShirt.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);

        }
        else
        {
            svShirt.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }
    public void Disable_Shirt()
    {
        btnShirt.gameObject.GetComponent<UIToggle>().enabled = false;
    }
    public void Enable_Shirt()
    {
        btnShirt.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same gate and 0.1-second button disable as OnButton_Dress, applied to the pant panel.
    /// </summary>
    public void OnButton_Pant()
    {
        if (canPress)
        {
            StartCoroutine(DisableButtonForSeconds(svPant.gameObject));
            Toggle_Pant();
        }
    }
    /// <summary>
    /// Same toggle as Toggle_Dress: opening clears the dress, shirt and shoe flags.
    /// </summary>
    public void Toggle_Pant()
    {
        pant_on = !pant_on;
        if (pant_on)
        {
            ResetSV();
            dress_on = shirt_on = shoe_on = false;
            svPant.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);

        }
        else
        {
            svPant.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }
    public void Disable_Pant()
    {
        btnPant.gameObject.GetComponent<UIToggle>().enabled = false;
    }
    public void Enable_Pant()
    {
        btnPant.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same gate and 0.1-second button disable as OnButton_Dress, applied to the shoe panel.
    /// </summary>
    public void OnButton_Shoe()
    {
        if (canPress)
        {
            StartCoroutine(DisableButtonForSeconds(svShoe.gameObject));
            Toggle_Shoe();
        }
    }
    /// <summary>
    /// Same toggle as Toggle_Dress: opening clears the dress, shirt and pant flags.
    /// </summary>
    public void Toggle_Shoe()
    {
        shoe_on = !shoe_on;
        if (shoe_on)
        {
            ResetSV();
            dress_on = shirt_on = pant_on = false;
            svShoe.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            svShoe.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }
    public void Disable_Shoe()
    {
        btnShoe.gameObject.GetComponent<UIToggle>().enabled = false;
    }
    public void Enable_Shoe()
    {
        btnShoe.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    #endregion

    #region="Left Bar"
    public void OnButton_LeftBar()
    {

    }

    void ToggleLeftBar()
    {

    }
    #endregion

    #region="Top Bar"
    public void OnButton_TopBar()
    {

    }

    void ToggleTopBar()
    {

    }
    #endregion

    #region="Bottom Bar"
    public void OnButton_BottomBar()
    {

    }

    void ToggleBottomBar()
    {

    }
    #endregion

    #region="Right Bar"
    public void OnButton_RightBar()
    {

    }

    void ToggleRightBar()
    {

    }
    #endregion
}
