/*
 * Handles a tap on one garment, accessory or background item in a selection screen. SendObject
 * checks the item's unlock flag in GameData, then either hands the item to the active scene's
 * OnItem or asks that scene to show a popup for the locked category. Start caches both possible
 * scene controllers, and the active scene's name decides which one is called, so only the
 * controller found in the current scene is ever used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemData : MonoBehaviour
{
    /// <summary>
    /// Set by DataToSend just before the scene is notified: the item sprite's name minus its first
    /// character, or empty for the cancel sprite.
    /// </summary>
    public string CallItemName;


    /// <summary>
    /// Both are looked up in Start. The one missing from the current scene stays null and is never
    /// reached, because every caller matches the scene name first.
    /// </summary>
    private Scene_GarbSelect scene_GarbSelect;
    private Scene_AcceSelect scene_AcceSelect;

    /// <summary>
    /// Position of this item within its category's unlock array in GameData. For example, a SHIRT
    /// item with index 3 reads shirtUnlock[3].
    /// </summary>
    [HideInInspector]
    public int index;

    public enum eTypeItem
    {
        DRESS = 0,
        SHIRT,
        PANT,
        SHOE,
        HAIR,
        BAG,
        NECKLACE,
        EXTRA,
        BG
    }
    [HideInInspector]
    public eTypeItem typeItem;

    void Start()
    {
        scene_GarbSelect = FindObjectOfType<Scene_GarbSelect>();
        scene_AcceSelect = FindObjectOfType<Scene_AcceSelect>();
    }

    void Update()
    {
        
    }


    public void SendObject()
    {
        // Every category except BG is gated by its own unlock array, while BG items always go
        // straight to DataToSend.
        switch (typeItem)
        {
            case eTypeItem.DRESS:
                if (GameData.Instance.dressUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    // A locked item passes only its category and not its index, so the scene
                    // learns which category was tapped but not which item.
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.SHIRT:
                if (GameData.Instance.shirtUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.PANT:
                if (GameData.Instance.pantUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.SHOE:
                if (GameData.Instance.shoeUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.HAIR:
                if (GameData.Instance.hairUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.BAG:
                if (GameData.Instance.bagUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.NECKLACE:
                if (GameData.Instance.necklaceUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.EXTRA:
                if (GameData.Instance.extraUnlock[index])
                {
                    DataToSend(SceneManager.GetActiveScene().name);
                }
                else
                {
                    ShowPopup(SceneManager.GetActiveScene().name, typeItem);
                }
                break;
            case eTypeItem.BG:
                DataToSend(SceneManager.GetActiveScene().name);
                break;
            default:
                break;
        }
    }


    private void ShowPopup(string sceneName, eTypeItem type)
    {
        // Any other active scene name does nothing here, and the same holds in DataToSend.
        if (sceneName == "GarbSelect")
        {
            scene_GarbSelect.OnShowPopup(type);
        }
        else if (sceneName == "AcceSelect")
        {
            scene_AcceSelect.OnShowPopup(type);
        }
    }

    private void DataToSend(string sceneName)
    {
        // The sprite named cancel maps to an empty name, and any other name drops its first
        // character, so a sprite named x12 yields 12. Remove(0,1) needs the name to have at least
        // one character.
        if (gameObject.GetComponent<UI2DSprite>().sprite2D.name != "cancel")
        {
            CallItemName = gameObject.GetComponent<UI2DSprite>().sprite2D.name.Remove(0,1);
        }
        else
        {
            CallItemName = string.Empty;
        }


        if (sceneName == "GarbSelect")
        {
            scene_GarbSelect.OnItem(this);
        }
        else if (sceneName == "AcceSelect")
        {
            scene_AcceSelect.OnItem(this);
        }
    }

}
