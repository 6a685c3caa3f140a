/*
 * Fills the gallery grid at Start. For each of GameData.Instance.numOfHero saved heroes, it clones
 * pfChar under uiGrid and fills eight layer sprites from PlayerPrefs. Each key is the slot name
 * plus a 1-based hero number, such as "BODY1", and each sprite is loaded from Resources by that
 * name. The body sprite becomes a button that passes its ItemDataShow and TempID to
 * ItemDataShow.SendObject. The grid is laid out once, after all cells exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Gallery : MonoBehaviour
{
    public GAngui btnHome;

    public GAngui spBG;

    public Transform uiGrid;

    public GameObject pfChar;

    void Awake()
    {
        // Awake runs even when this component is disabled on an active object, so the check keeps
        // a disabled copy from changing the shared animation settings.
        if (this.enabled == true)
        {
            GUIAnimSystemNGUI.Instance.m_AutoAnimation = false;

            GUIAnimSystemNGUI.Instance.m_GUISpeed = 1f;
        }
    }

    // Use this for initialization
    void Start() {
        btnHome.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);

        for (int i = 0; i < GameData.Instance.numOfHero; i++)
        {
            GameObject go = Instantiate(pfChar, uiGrid, false);

            go.name = "Character";

            // PlayerPrefs keys are 1-based but TempID.id is 0-based: loop index 0 reads "BODY1"
            // and sets id 0.
            int tmpId = i + 1;

            string tmpName = PlayerPrefs.GetString("BODY" + tmpId);

            UI2DSprite tmpSprite = go.transform.Find("spBody").GetComponent<UI2DSprite>();

            // GetString returns an empty string for a missing key, so that layer keeps the prefab
            // sprite. A hero with no body gets no click handler.
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/body/" + tmpName);

                tmpSprite.GetComponent<TempID>().id = tmpId - 1;

                ItemDataShow io = tmpSprite.GetComponent<ItemDataShow>();

                TempID tempID = tmpSprite.GetComponent<TempID>();

                UIButton uiBtn = tmpSprite.GetComponent<UIButton>();

                // io and tempID are declared inside the loop body, so each cell's delegate refers
                // to that cell's own components.
                EventDelegate.Set(uiBtn.onClick, delegate { SendObject(io, tempID); });
            }

            // The remaining layers follow the same pattern, each with its own key prefix, child
            // object and Resources folder.
            tmpName = PlayerPrefs.GetString("DRESS" + tmpId);
            tmpSprite = go.transform.Find("spDress").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/dresses/" + tmpName);
            }

            tmpName = PlayerPrefs.GetString("PANT" + tmpId);
            tmpSprite = go.transform.Find("spPant").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/pants/" + tmpName);
            }

            tmpName = PlayerPrefs.GetString("SHOE" + tmpId);
            tmpSprite = go.transform.Find("spShoe").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/shoes/" + tmpName);
            }

            tmpName = PlayerPrefs.GetString("SHIRT" + tmpId);
            tmpSprite = go.transform.Find("spShirt").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/shirts/" + tmpName);
            }

            tmpName = PlayerPrefs.GetString("NECKLACE" + tmpId);
            tmpSprite = go.transform.Find("spNecklace").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/necklace/" + tmpName);
            }

            tmpName = PlayerPrefs.GetString("BAG" + tmpId);
            tmpSprite = go.transform.Find("spBag").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/bags/" + tmpName);
            }

            tmpName = PlayerPrefs.GetString("HAIR" + tmpId);
            tmpSprite = go.transform.Find("spHair").GetComponent<UI2DSprite>();
            if (tmpName != string.Empty)
            {
                tmpSprite.sprite2D = Resources.Load<Sprite>("Deco/hairs/" + tmpName);
            }
        }

        // Set once after the loop, so UIGrid lays out every cell together.
        uiGrid.gameObject.GetComponent<UIGrid>().repositionNow = true;
    }

    // Update is called once per frame
    void Update() {

    }

    void SendObject(ItemDataShow item, TempID id)
    {
        // Hands the clicked cell's TempID to its ItemDataShow.
        item.SendObject(id);
    }

    public void OnButtonHome()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void OnButtonSelect()
    {
        SceneManager.LoadScene("ShowHero");
    }

    IEnumerator DisableButtonForSeconds(GameObject GO, float DisableTime = 0.1f)
    {
        // Disables the object's button, waits DisableTime seconds, then enables it again.
        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, false);

        yield return new WaitForSeconds(DisableTime);

        GUIAnimSystemNGUI.Instance.EnableButton(GO.transform, true);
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
