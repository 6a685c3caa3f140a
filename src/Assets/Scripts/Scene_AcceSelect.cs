/*
 * Runs the screen where accessories, stickers and the background are picked for a dressed
 * character, with an undo stack and coin or purchase unlocks. Start rebuilds the screen from
 * GameData.Instance in this order: UpdateData applies bought unlock flags, InitKeyLock shows lock
 * icons, InitOther restores the background and draggable extras, and InitCharacter redraws the
 * clothing layers from tCharacter. OnItem first pushes a closure that restores the slot's current
 * sprite onto actions, then ChangeItem draws the new sprite and writes it back into GameData, so
 * what is drawn and what is stored match; OnButtonUndo pops and runs the newest closure. The
 * category toggles share five open flags, of which at most one stays set. OnButtonNext saves extra
 * positions before leaving, and OnButtonBack throws away this screen's edits by restoring
 * tCharacterOrg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_AcceSelect : MonoBehaviour
{
    /// <summary>
    /// Set at the end of every ChangeItem call to the type of the item just applied.
    /// </summary>
    private ItemData.eTypeItem typeUndo;

    public GameObject popupUnlock;
    /// <summary>
    /// Set by OnShowPopup and read by OnButtonUnlock, so a popup must have been shown for a type
    /// before its unlock button acts on it. Until then it holds the enum's default value.
    /// </summary>
    private ItemData.eTypeItem tmpSelType;

    /// <summary>
    /// Each sp* object carries a UI2DSprite whose sprite2D is the drawn layer for one slot. The
    /// methods below change a slot by assigning sprite2D on that component.
    /// </summary>
    public GameObject spBody;
    public GameObject spDress;
    public GameObject spPant;
    public GameObject spShoe;
    public GameObject spShirt;
    public GameObject spNecklace;
    public GameObject spBag;
    public GameObject spHair;
    public GameObject spBG;
    /// <summary>
    /// Cloned under anchorCenter once per extra. It must have both a UI2DSprite and a UIDragObject,
    /// because AddExtra and InitOther fetch both with GetComponent.
    /// </summary>
    public GameObject pfExtra;
    public GameObject anchorCenter;
    /// <summary>
    /// Lock icons indexed in parallel with GameData's hairUnlock, bagUnlock and necklaceUnlock
    /// arrays, and objExtras with extraUnlock. Each needs at least as many entries as its flag
    /// array, because InitKeyLock and UpdateData loop over the flag array's length.
    /// </summary>
    public GameObject[] objHairLock;
    public GameObject[] objBagLock;
    public GameObject[] objNecklaceLock;
    public GameObject[] objExtras;
    public GAngui btnFreeCoin;
    public GAngui btnUnlockAll;
    public GAngui btnBack;
    public GAngui btnUndo;
    public GAngui btnCoin;
    public GAngui btnNext;
   public GAngui btnHair;
    public GAngui btnBag;
    public GAngui btnNecklace;
    public GAngui btnExtra;
    public GAngui btnBG;
    /// <summary>
    /// The five panels moved by the Toggle_* methods and reset together by ResetSV.
    /// </summary>
    public GAngui svHair;
    public GAngui svBag;
    public GAngui svNecklace;
    public GAngui svExtra;
    public GAngui svBG;

    /// <summary>
    /// Undo stack. OnItem appends exactly one closure per pick and OnButtonUndo runs and removes
    /// the last one, so undos replay picks in reverse order.
    /// </summary>
    public List<Action> actions = new List<Action>();

    public UILabel lblCoin;

    /// <summary>
    /// Open flags for the five panels. A Toggle_* method that sets its own flag clears the other
    /// four.
    /// </summary>
    private bool Hair_on;
    private bool Bag_on;
    private bool Necklace_on;
    private bool Extra_on;
    private bool BG_on;
    public UILabel uiTitle;
    public UILabel uiDetail;

    /// <summary>
    /// Unity runs this before any Start. It switches the shared GUIAnimSystemNGUI to non-automatic
    /// mode at speed 1.0, and Start then triggers each button's MoveIn itself.
    /// </summary>
    void Awake()
    {
        if (enabled == true)
        {
            GUIAnimSystemNGUI.Instance.m_AutoAnimation = false;
            GUIAnimSystemNGUI.Instance.m_GUISpeed = 1.0f;
        }
    }

    void Start()
    {
        // The extension singleton is started only when its instance exists; the music controller
        // is called without such a test.
        if (Cybenix_Extension.Instance)
        {
            Cybenix_Extension.Instance.Start();
        }
        Cybenix_MusicControl.Instance.PlayMainMusic();
        btnFreeCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnUnlockAll.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnBack.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnUndo.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnCoin.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnNext.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnHair.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnBag.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnNecklace.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnExtra.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        btnBG.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

        // Order matters. UpdateData first marks whole categories unlocked in GameData for bought
        // flags, then InitKeyLock syncs every lock icon to those arrays; InitOther and
        // InitCharacter then draw the saved background, extras and clothing.
        UpdateData();
        InitKeyLock();
        InitOther();
        InitCharacter();
    }

    /// <summary>
    /// Activates a lock icon for each entry whose unlock flag is false and hides it otherwise. For
    /// example, hairUnlock {true, false} leaves only objHairLock[1] visible.
    /// </summary>
    void InitKeyLock()
    {
        for (int i = 0; i < GameData.Instance.hairUnlock.Length; i++)
        {
            objHairLock[i].SetActive(GameData.Instance.hairUnlock[i] == false);
        }

        for (int i = 0; i < GameData.Instance.bagUnlock.Length; i++)
        {
            objBagLock[i].SetActive(GameData.Instance.bagUnlock[i] == false);
        }

        for (int i = 0; i < GameData.Instance.necklaceUnlock.Length; i++)
        {
            objNecklaceLock[i].SetActive(GameData.Instance.necklaceUnlock[i] == false);
        }

        for (int i = 0; i < GameData.Instance.extraUnlock.Length; i++)
        {
            objExtras[i].SetActive(GameData.Instance.extraUnlock[i] == false);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Refreshes the coin label and applies category purchase flags. Start and OnButtonUnlock both
    /// call it, so it must stay repeatable: every block below only sets things to unlocked.
    /// </summary>
    public void UpdateData()
    {
        lblCoin.text = GameData.Instance.coin.ToString();

        // With unlockAll set, the purchase button is hidden, the unlock popup is closed and
        // GameData.UnlockAll is called. This happens again on every call while the flag stays set.
        if (GameData.Instance.unlockAll)
        {
            btnUnlockAll.gameObject.SetActive(false);
            OnHidePopup();
            GameData.Instance.UnlockAll();
        }

        // A set unlockHair flag turns every hairUnlock entry true and hides its icon in the same
        // pass. The bag, necklace and extra blocks below repeat this with their own arrays and
        // icons.
        if (GameData.Instance.unlockHair)
        {
            for (int i = 0; i < GameData.Instance.hairUnlock.Length; i++)
            {
                GameData.Instance.hairUnlock[i] = true;
                objHairLock[i].SetActive(GameData.Instance.hairUnlock[i] == false);
            }
        }

        if (GameData.Instance.unlockBag)
        {
            for (int i = 0; i < GameData.Instance.bagUnlock.Length; i++)
            {
                GameData.Instance.bagUnlock[i] = true;
                objBagLock[i].SetActive(GameData.Instance.bagUnlock[i] == false);
            }
        }

        if (GameData.Instance.unlockNecklace)
        {
            for (int i = 0; i < GameData.Instance.necklaceUnlock.Length; i++)
            {
                GameData.Instance.necklaceUnlock[i] = true;
                objNecklaceLock[i].SetActive(GameData.Instance.necklaceUnlock[i] == false);
            }
        }

        if (GameData.Instance.unlockExtra)
        {
            for (int i = 0; i < GameData.Instance.extraUnlock.Length; i++)
            {
                GameData.Instance.extraUnlock[i] = true;
                objExtras[i].SetActive(GameData.Instance.extraUnlock[i] == false);
            }
        }
    }

    /// <summary>
    /// Restores sprite layers from the original character tCharacterOrg. Any clothing type redraws
    /// all eight clothing layers, not just the one named, and slots with no original sprite are
    /// cleared to null. Only the drawn sprites change for clothing; tCharacter is left as it is.
    /// </summary>
    void ResetToInit(ItemData.eTypeItem type)
    {
        Debug.Log(type);

        switch (type)
        {
            case ItemData.eTypeItem.DRESS:
            {
                if (GameData.Instance.tCharacterOrg.BODY)
                {
                    // Sprites are reloaded from Resources by the stored sprite's name under a
                    // per-slot folder. For example, a body sprite named "b2" loads "Deco/body/b2".
                    spBody.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/body/" + GameData.Instance.tCharacterOrg.BODY.name);
                }
                else
                {
                    spBody.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.DRESS)
                {
                    spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + GameData.Instance.tCharacterOrg.DRESS.name);
                }
                else
                {
                    spDress.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.PANT)
                {
                    spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + GameData.Instance.tCharacterOrg.PANT.name);
                }
                else
                {
                    spPant.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.SHOE)
                {
                    spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + GameData.Instance.tCharacterOrg.SHOE.name);
                }
                else
                {
                    spShoe.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.SHIRT)
                {
                    spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + GameData.Instance.tCharacterOrg.SHIRT.name);
                }
                else
                {
                    spShirt.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.NECKLACE)
                {
                    spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + GameData.Instance.tCharacterOrg.NECKLACE.name);
                }
                else
                {
                    spNecklace.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.BAG)
                {
                    spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + GameData.Instance.tCharacterOrg.BAG.name);
                }
                else
                {
                    spBag.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.HAIR)
                {
                    spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + GameData.Instance.tCharacterOrg.HAIR.name);
                }
                else
                {
                    spHair.GetComponent<UI2DSprite>().sprite2D = null;
                }

                break;
            }
            // The other six clothing types run the same eight restoring steps as DRESS.
            case ItemData.eTypeItem.SHIRT:
            case ItemData.eTypeItem.PANT:
            case ItemData.eTypeItem.SHOE:
            case ItemData.eTypeItem.HAIR:
            case ItemData.eTypeItem.BAG:
            case ItemData.eTypeItem.NECKLACE:
            {
                if (GameData.Instance.tCharacterOrg.BODY)
                {
                    spBody.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/body/" + GameData.Instance.tCharacterOrg.BODY.name);
                }
                else
                {
                    spBody.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.DRESS)
                {
                    spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + GameData.Instance.tCharacterOrg.DRESS.name);
                }
                else
                {
                    spDress.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.PANT)
                {
                    spPant.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/pants/" + GameData.Instance.tCharacterOrg.PANT.name);
                }
                else
                {
                    spPant.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.SHOE)
                {
                    spShoe.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shoes/" + GameData.Instance.tCharacterOrg.SHOE.name);
                }
                else
                {
                    spShoe.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.SHIRT)
                {
                    spShirt.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/shirts/" + GameData.Instance.tCharacterOrg.SHIRT.name);
                }
                else
                {
                    spShirt.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.NECKLACE)
                {
                    spNecklace.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/necklace/" + GameData.Instance.tCharacterOrg.NECKLACE.name);
                }
                else
                {
                    spNecklace.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.BAG)
                {
                    spBag.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bags/" + GameData.Instance.tCharacterOrg.BAG.name);
                }
                else
                {
                    spBag.GetComponent<UI2DSprite>().sprite2D = null;
                }

                if (GameData.Instance.tCharacterOrg.HAIR)
                {
                    spHair.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/hairs/" + GameData.Instance.tCharacterOrg.HAIR.name);
                }
                else
                {
                    spHair.GetComponent<UI2DSprite>().sprite2D = null;
                }
                break;
            }

            case ItemData.eTypeItem.EXTRA:
            {
                // Extras are a stack of objects, so resetting them removes the newest one.
                RemoveExtra();
                break;
            }

            case ItemData.eTypeItem.BG:
            {
                // The background goes back to "Deco/bg/bk1", and that sprite is also stored in
                // tOther.BG.
                spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/bk1");
                GameData.Instance.tOther.BG = spBG.GetComponent<UI2DSprite>().sprite2D;
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the background and extras from GameData.Instance.tOther. A missing BG falls back to
    /// "Deco/bg/bk1", and that sprite is stored back so later reads find a background.
    /// </summary>
    public void InitOther()
    {
        if (GameData.Instance.tOther.BG)
        {
            spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/" + GameData.Instance.tOther.BG.name);
        }
        else
        {
            spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/bk1");
            GameData.Instance.tOther.BG = spBG.GetComponent<UI2DSprite>().sprite2D;
        }

        // EXTRA holds live scene objects, which don't outlast a scene load, so it is emptied and
        // refilled with one pfExtra clone per saved sprite. EXTRA_SP and EXTRA_POS are the lasting
        // record and are read by the same index i, so EXTRA_POS needs at least as many entries as
        // EXTRA_SP.
        GameData.Instance.tOther.EXTRA.Clear();
        if (GameData.Instance.tOther.EXTRA_SP.Count > 0)
        {
            for (int i = 0; i < GameData.Instance.tOther.EXTRA_SP.Count; i++)
            {
                GameObject extra = Instantiate(pfExtra, anchorCenter.transform, false);
                extra.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tOther.EXTRA_SP[i];
                // This is the world position, the same kind that OnButtonNext saves, so an extra
                // reappears where it was left.
                extra.transform.position = GameData.Instance.tOther.EXTRA_POS[i];
            // Points the drag component at the clone itself, so dragging moves the extra.
            extra.GetComponent<UIDragObject>().target = extra.transform;
                GameData.Instance.tOther.EXTRA.Add(extra);

            }
        }
    }

    /// <summary>
    /// Redraws only the slots whose tCharacter value is set. Empty slots keep whatever sprite the
    /// scene already shows, whereas ResetToInit clears them to null.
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

    public void ResetSV()
    {
        // Resets all five panels, including the one about to open; each Toggle_* calls this before
        // moving its own panel.
        svHair.Reset();
        svBag.Reset();
        svNecklace.Reset();
        svExtra.Reset();
        svBG.Reset();
    }

    public void OnButtonFreeCoin()
    {
        // Only asks AdsManager to play an ad; this method changes no coin value or label itself.
        AdsManager.Instance.PlayAds();
    }

    public void OnButtonUnlockAll()
    {
        IAPManager.Instance.BuyUnlockAll();
    }

    /// <summary>
    /// Discards everything chosen here: the background and all three extra lists are emptied and
    /// tCharacter becomes a copy of tCharacterOrg before "GarbSelect" loads. Clearing EXTRA drops
    /// only references; the extra objects go away with this scene.
    /// </summary>
    public void OnButtonBack()
    {
        GameData.Instance.tOther.BG = null;
        GameData.Instance.tOther.EXTRA.Clear();
        GameData.Instance.tOther.EXTRA_SP.Clear();
        GameData.Instance.tOther.EXTRA_POS.Clear();

        GameData.Instance.tCharacter = GameData.Instance.tCharacterOrg.Copy();
        SceneManager.LoadScene("GarbSelect");
    }

    /// <summary>
    /// Extras may have been dragged since they were added, and AddExtra stored Vector3.zero for
    /// each, so current world positions are copied into EXTRA_POS before "Completed" loads and the
    /// objects are destroyed. EXTRA needs as many entries as EXTRA_POS, which AddExtra and
    /// RemoveExtra keep by changing all three lists together.
    /// </summary>
    public void OnButtonNext()
    {
        for (int i = 0; i < GameData.Instance.tOther.EXTRA_POS.Count; i++)
        {
            GameData.Instance.tOther.EXTRA_POS[i] = GameData.Instance.tOther.EXTRA[i].transform.position;
        }
        SceneManager.LoadScene("Completed");
    }

    /// <summary>
    /// An empty stack does nothing. The closures don't touch actions, so running one before
    /// removing it gives the same result as the reverse order. An undo pushes nothing new, so it
    /// can't itself be undone.
    /// </summary>
    public void OnButtonUndo()
    {
        if (actions.Count > 0)
        {
            actions[actions.Count - 1].Invoke();
            actions.RemoveAt(actions.Count - 1);
        }

        Debug.Log(actions.Count);
    }

    public void OnButtonGetCoin()
    {
        // Records the current scene name in GameData.prevScene, then loads "GetCoin".
        GameData.Instance.prevScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("GetCoin");
    }

    /// <summary>
    /// Stores the type for OnButtonUnlock and builds both texts from the enum name. For example,
    /// HAIR gives the title "HAIR" and the detail "Unlock HAIR ?".
    /// </summary>
    public void OnShowPopup(ItemData.eTypeItem type)
    {
        popupUnlock.SetActive(true);
        tmpSelType = type;
        uiTitle.text = tmpSelType.ToString();
        uiDetail.text = "Unlock " + tmpSelType + " ?";
    }

    public void OnHidePopup()
    {
        popupUnlock.SetActive(false);
    }

    /// <summary>
    /// For HAIR, BAG, NECKLACE and EXTRA, coins pay when they cover the price, otherwise IAPManager
    /// starts a purchase. DRESS, SHIRT, PANT, SHOE and BG do nothing here but still reach
    /// UpdateData and close the popup.
    /// </summary>
    public void OnButtonUnlock()
    {
        switch (tmpSelType)
        {
            case ItemData.eTypeItem.DRESS:
                {
                    break;
                }
            case ItemData.eTypeItem.SHIRT:
                {
                    break;
                }
            case ItemData.eTypeItem.PANT:
                {
                    break;
                }
            case ItemData.eTypeItem.SHOE:
                {
                    break;
                }
            case ItemData.eTypeItem.HAIR:
            {
                // Example: with coin 500 and price_Hair 300 the test passes, leaving 200. Both
                // coin and "unlockHair" = 1 are written to PlayerPrefs and the flag is set, so
                // UpdateData below unlocks every hair entry. Equal coin and price also pass, since
                // the test is >=.
                if (GameData.Instance.coin >= GameData.Instance.price_Hair)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Hair;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);
                    PlayerPrefs.SetInt("unlockHair", 1);
                    GameData.Instance.unlockHair = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockHair();
                }

                break;
            }

            case ItemData.eTypeItem.BAG:
            {
                // Same steps as HAIR, using price_Bag, the "unlockBag" key and BuyUnlockBags when
                // coins fall short.
                if (GameData.Instance.coin >= GameData.Instance.price_Bag)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Bag;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);
                    PlayerPrefs.SetInt("unlockBag", 1);
                    GameData.Instance.unlockBag = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockBags();
                }

                break;
            }

            case ItemData.eTypeItem.NECKLACE:
            {
                // Same steps as HAIR, using price_Necklace, the "unlockNecklace" key and
                // BuyUnlockNecklaces.
                if (GameData.Instance.coin >= GameData.Instance.price_Necklace)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Necklace;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);
                    PlayerPrefs.SetInt("unlockNecklace", 1);
                    GameData.Instance.unlockNecklace = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockNecklaces();
                }

                break;
            }

            case ItemData.eTypeItem.EXTRA:
            {
                // Same steps as HAIR, using price_Extra, the "unlockExtra" key and
                // BuyUnlockExtras.
                if (GameData.Instance.coin >= GameData.Instance.price_Extra)
                {
                    GameData.Instance.coin -= GameData.Instance.price_Extra;
                    PlayerPrefs.SetInt("coin", GameData.Instance.coin);
                    PlayerPrefs.SetInt("unlockExtra", 1);
                    GameData.Instance.unlockExtra = true;
                }
                else
                {
                    IAPManager.Instance.BuyUnlockExtras();
                }

                break;
            }

            case ItemData.eTypeItem.BG:
            {
                break;
            }
        }
        // Runs for every type, including right after an IAP request, and refreshes the label and
        // locks from whatever flags are set at this moment.
        UpdateData();
        OnHidePopup();
    }

    public void OnButtonClosePopup()
    {
        OnHidePopup();
    }

    /// <summary>
    /// Each case reads the slot's current sprite before ChangeItem replaces it. The closure
    /// captures that local, so undo restores both the layer and the matching GameData field through
    /// one chained assignment. Example: dress A is shown and B then C are picked, so the stack
    /// holds "restore A", "restore B", and one undo shows B again.
    /// </summary>
    public void OnItem(ItemData data)
    {
        switch (data.typeItem)
        {
            case ItemData.eTypeItem.DRESS:
            {
                Sprite dress = spDress.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    // The chained assignment runs right to left: tCharacter.DRESS receives the
                    // saved sprite first, then the layer shows it.
                    spDress.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.DRESS = dress;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.SHIRT:
            {
                Sprite shirt = spShirt.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    spShirt.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.SHIRT = shirt;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.PANT:
            {
                Sprite pant = spPant.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    spPant.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.PANT = pant;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.SHOE:
            {
                Sprite shoe = spShoe.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    spShoe.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.SHOE = shoe;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.HAIR:
            {
                Sprite hair = spHair.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    spHair.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.HAIR = hair;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.BAG:
            {
                Sprite bag = spBag.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    spBag.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.BAG = bag;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.NECKLACE:
            {
                Sprite necklace = spNecklace.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    spNecklace.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacter.NECKLACE = necklace;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.EXTRA:
            {
                // Each extra pick adds an object instead of replacing one, so its undo removes the
                // newest extra rather than restoring a sprite.
                actions.Add(() => {
                    RemoveExtra();
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

            case ItemData.eTypeItem.BG:
            {
                Sprite bg = spBG.GetComponent<UI2DSprite>().sprite2D;
                actions.Add(() => {
                    // Background undo restores tOther.BG, where the background is kept, not a
                    // tCharacter field.
                    spBG.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tOther.BG = bg;
                });

                ChangeItem(data);
                Debug.Log(actions.Count);
                break;
            }

        }
    }

    /// <summary>
    /// Applies one pick. A non-empty CallItemName loads "Deco/&lt;folder&gt;/&lt;name&gt;". An
    /// empty one reverts: clothing returns to tCharacterOrg's sprite, BG to "bk1", and EXTRA
    /// removes the newest extra. Clothing and BG results are read back from the layer into
    /// GameData, so stored state equals what is drawn.
    /// </summary>
    void ChangeItem(ItemData data)
    {
        if (data)
        {
            switch (data.typeItem)
            {
                case ItemData.eTypeItem.DRESS:
                {
                    if (data.CallItemName != string.Empty)
                    {
                        // Resources.Load returns null when no asset matches the path, and the line
                        // after the if/else then stores that null in tCharacter as well.
                        spDress.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/dresses/" + data.CallItemName);
                    }
                    else
                    {
                        // The original sprite object is assigned directly here, while ResetToInit
                        // and InitCharacter reload by name from Resources.
                        spDress.GetComponent<UI2DSprite>().sprite2D = GameData.Instance.tCharacterOrg.DRESS;
                    }

                    GameData.Instance.tCharacter.DRESS = spDress.GetComponent<UI2DSprite>().sprite2D;

                    break;
                }

                case ItemData.eTypeItem.SHIRT:
                {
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
                }

                case ItemData.eTypeItem.PANT:
                {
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
                }

                case ItemData.eTypeItem.SHOE:
                {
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
                }

                case ItemData.eTypeItem.HAIR:
                {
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
                }

                case ItemData.eTypeItem.BAG:
                {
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
                }

                case ItemData.eTypeItem.NECKLACE:
                {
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
                }

                case ItemData.eTypeItem.EXTRA:
                {
                    if (data.CallItemName != string.Empty)
                    {
                        // Each call adds a new object, so picking the same extra twice adds two
                        // copies.
                        AddExtra(data.CallItemName);
                    }
                    else
                    {
                        Debug.Log("Remove");
                        RemoveExtra();
                    }

                    break;
                }

                case ItemData.eTypeItem.BG:
                {
                    if (data.CallItemName != string.Empty)
                    {
                        // An empty name falls back to the same "bk1" default used by InitOther and
                        // ResetToInit.
                        spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/" + data.CallItemName);
                    }
                    else
                    {
                        spBG.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/bg/bk1");
                    }

                    GameData.Instance.tOther.BG = spBG.GetComponent<UI2DSprite>().sprite2D;

                    break;
                }
            }
        }
        else
        {
            Debug.Log("No data");
        }

        // Runs after the if/else, for any data passed in.
        typeUndo = data.typeItem;
    }

    /// <summary>
    /// Clones pfExtra under anchorCenter with instantiateInWorldSpace false, so the prefab's local
    /// transform is kept relative to the anchor. The sprite loads from "Deco/extrass/". All three
    /// lists grow at the same index, and the Vector3.zero entry stands until OnButtonNext
    /// overwrites it with the real position.
    /// </summary>
    void AddExtra(string strData)
    {
        GameObject extra = Instantiate(pfExtra, anchorCenter.transform, false);
        extra.GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Deco/extrass/" + strData);
        extra.GetComponent<UIDragObject>().target = extra.transform;
        GameData.Instance.tOther.EXTRA.Add(extra);
        GameData.Instance.tOther.EXTRA_SP.Add(extra.GetComponent<UI2DSprite>().sprite2D);
        GameData.Instance.tOther.EXTRA_POS.Add(Vector3.zero);
    }

    void RemoveExtra()
    {
        // Does nothing when there are no extras. FindLast(obj => obj) selects the last entry whose
        // object still exists under Unity's bool conversion. The three lists then each drop their
        // last entry, keeping their counts equal.
        if (GameData.Instance.tOther.EXTRA.Count > 0)
        {
            GameObject extra = GameData.Instance.tOther.EXTRA.FindLast(obj => obj);
            DestroyObject(extra);
            GameData.Instance.tOther.EXTRA.RemoveAt(GameData.Instance.tOther.EXTRA.Count - 1);
            GameData.Instance.tOther.EXTRA_SP.RemoveAt(GameData.Instance.tOther.EXTRA_SP.Count - 1);
            GameData.Instance.tOther.EXTRA_POS.RemoveAt(GameData.Instance.tOther.EXTRA_POS.Count - 1);
        }
    }

    /// <summary>
    /// Turns off the button input for GO, waits DisableTime seconds in a coroutine, then turns it
    /// back on. The OnButton_* handlers pass 0.0f, so input is off only until the coroutine
    /// resumes.
    /// </summary>
    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
    {
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, true);
    }

    /// <summary>
    /// Briefly blocks input on the hair panel, then flips it open or closed.
    /// </summary>
    public void OnButton_Hair()
    {
        StartCoroutine(DisableButtonForSeconds(svHair.gameObject, 0.0f));
        Toggle_Hair();
    }

    /// <summary>
    /// Flips the flag. Opening resets every panel, clears the other four flags and calls MoveOut on
    /// this panel; closing calls MoveIn. Example: with Hair open, pressing Bag sets Bag_on, clears
    /// Hair_on and resets all panels, but no MoveIn call is made on the hair panel here.
    /// </summary>
    public void Toggle_Hair()
    {
        Hair_on = !Hair_on;
        if (Hair_on)
        {
            ResetSV();
            Bag_on = Necklace_on = Extra_on = BG_on = false;
            svHair.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            svHair.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }

    /// <summary>
    /// Disables only the UIToggle component on the hair button, leaving its GameObject active;
    /// Enable_Hair switches it back on.
    /// </summary>
    public void Disable_Hair()
    {
        this.btnHair.gameObject.GetComponent<UIToggle>().enabled = false;
    }

    public void Enable_Hair()
    {
        this.btnHair.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same pattern as OnButton_Hair, for the bag panel.
    /// </summary>
    public void OnButton_Bag()
    {
        StartCoroutine(DisableButtonForSeconds(svBag.gameObject, 0.0f));
        Toggle_Bag();
    }

    /// <summary>
    /// Same flag logic as Toggle_Hair: opening bags clears the other four flags and resets all
    /// panels first.
    /// </summary>
    public void Toggle_Bag()
    {
        Bag_on = !Bag_on;
        if (Bag_on)
        {
            ResetSV();
            Hair_on = Necklace_on = Extra_on = BG_on = false;
            svBag.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            svBag.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }

    /// <summary>
    /// Same as Disable_Hair, for the bag button's UIToggle.
    /// </summary>
    public void Disable_Bag()
    {
        this.btnBag.gameObject.GetComponent<UIToggle>().enabled = false;
    }

    public void Enable_Bag()
    {
        this.btnBag.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same pattern as OnButton_Hair, for the necklace panel.
    /// </summary>
    public void OnButton_Necklace()
    {
        StartCoroutine(DisableButtonForSeconds(svNecklace.gameObject, 0.0f));
        Toggle_Necklace();
    }

    /// <summary>
    /// Same flag logic as Toggle_Hair, with Necklace_on as the flag that is kept.
    /// </summary>
    public void Toggle_Necklace()
    {
        Necklace_on = !Necklace_on;
        if (Necklace_on)
        {
            ResetSV();
            Hair_on = Bag_on = Extra_on = BG_on = false;
            svNecklace.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            svNecklace.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }

    /// <summary>
    /// Same as Disable_Hair, for the necklace button's UIToggle.
    /// </summary>
    public void Disable_Necklace()
    {
        this.btnNecklace.gameObject.GetComponent<UIToggle>().enabled = false;
    }

    public void Enable_Necklace()
    {
        this.btnNecklace.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same pattern as OnButton_Hair, for the extras panel.
    /// </summary>
    public void OnButton_Extra()
    {
        StartCoroutine(DisableButtonForSeconds(svExtra.gameObject, 0.0f));
        Toggle_Extra();
    }

    /// <summary>
    /// Same flag logic as Toggle_Hair, with Extra_on as the flag that is kept.
    /// </summary>
    public void Toggle_Extra()
    {
        Extra_on = !Extra_on;
        if (Extra_on)
        {
            ResetSV();
            Hair_on = Bag_on = Necklace_on = BG_on = false;
            svExtra.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            svExtra.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }
    /// <summary>
    /// Same as Disable_Hair, for the extras button's UIToggle.
    /// </summary>
    public void Disable_Extra()
    {
        this.btnExtra.gameObject.GetComponent<UIToggle>().enabled = false;
    }

    public void Enable_Extra()
    {
        this.btnExtra.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    /// <summary>
    /// Same pattern as OnButton_Hair, for the background panel.
    /// </summary>
    public void OnButton_BG()
    {
        StartCoroutine(DisableButtonForSeconds(svBG.gameObject, 0.0f));
        Toggle_BG();
    }

    /// <summary>
    /// Same flag logic as Toggle_Hair, with BG_on as the flag that is kept; opening resets all five
    /// panels first.
    /// </summary>
    public void Toggle_BG()
    {
        BG_on = !BG_on;
        if (BG_on)
        {
            ResetSV();
            Hair_on = Bag_on = Necklace_on = Extra_on = false;
            svBG.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            svBG.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }

    /// <summary>
    /// Same as Disable_Hair, for the background button's UIToggle; Enable_BG reverses it.
    /// </summary>
    public void Disable_BG()
    {
        this.btnBG.gameObject.GetComponent<UIToggle>().enabled = false;
    }

    public void Enable_BG()
    {
        this.btnBG.gameObject.GetComponent<UIToggle>().enabled = true;
    }

    public void OnButton_LeftBar()
    {
    }
    void ToggleLeftBar()
    {
    }
    public void OnButton_TopBar()
    {
    }

    void ToggleTopBar()
    {
    }


    public void OnButton_BottomBar()
    {
    }

    void ToggleBottomBar()
    {
    }

    public void OnButton_RightBar()
    {
    }

    void ToggleRightBar()
    {
    }

}
