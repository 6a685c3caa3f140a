/*
 * Loads a saved look when a gallery entry is tapped. It rebuilds GameData's working character from
 * the sprites shown beside the tapped object, sets a fixed background, passes the entry's id to
 * GameData.LoadData and then tells Scene_Gallery the selection is made. Unlike the character
 * select handler, it checks no unlock flag, so every entry can be opened.
 */
using UnityEngine;

/// <summary>
/// Item for Gallery
/// </summary>
public class ItemDataShow : MonoBehaviour
{
    private Scene_Gallery scene_Gallery;

    void Start()
    {
        scene_Gallery = FindObjectOfType<Scene_Gallery>();
    }

    void Update()
    {

    }

    public void SendObject(TempID tempid)
    {
        // Reset first so that no sprite from an earlier selection remains where this entry's
        // children have none.
        GameData.Instance.tCharacter = new Character();
        GameData.Instance.tCharacterOrg = new Character();
        GameData.Instance.tOther = new Other();
        GameData.Instance.InitExtra();
        
        // Walks every child of this object's parent, so this object's siblings supply the parts.
        Transform t = gameObject.transform.parent.transform;

        // Matching works as in the character select handler: exact child names, both characters
        // filled, and unset sprites skipped.
        foreach (Transform child in t)
        {
            if (child.name == "spBody" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.BODY = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.BODY = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spDress" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.DRESS = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.DRESS = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spPant" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.PANT = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.PANT = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spShoe" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.SHOE = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.SHOE = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spShirt" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.SHIRT = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.SHIRT = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spNecklace" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.NECKLACE = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.NECKLACE = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spBag" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.BAG = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.BAG = child.GetComponent<UI2DSprite>().sprite2D;
            }
            if (child.name == "spHair" && child.GetComponent<UI2DSprite>().sprite2D)
            {
                GameData.Instance.tCharacter.HAIR = child.GetComponent<UI2DSprite>().sprite2D;
                GameData.Instance.tCharacterOrg.HAIR = child.GetComponent<UI2DSprite>().sprite2D;
            }
        }

        // The background is set before LoadData runs. If the resource is missing, Resources.Load
        // returns null and BG stays null.
        GameData.Instance.tOther.BG = Resources.Load<Sprite>("Deco/bg/bk1");

        // tempid.id is handed to LoadData unchanged, and the scene is notified only after loading
        // returns.
        GameData.Instance.LoadData(tempid.id);
        scene_Gallery.OnButtonSelect();
    }

}
