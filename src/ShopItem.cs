/*
 * Shows one shop entry holding either a ball skin record or a background skin record, and lets the
 * player pick it. ResetState draws the entry from its record's unlock flag and marks it with a
 * border when its ID matches the current skin ID on the ShopUIMediator found under the "CanvasUI"
 * tag. Clicks reach OnItemClick through a Button added in Start, and are passed to the mediator
 * only for unlocked skins that are not already current. Every method checks ballData before
 * bgdata, so if both are set the entry acts as a ball skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem:MonoBehaviour
{
    public ShopItem()
    {
    }
    public BuyBgSkinData bgdata;
    public BuyBallSkinData ballData;
    void Start ()
    {
        Button btn = gameObject.AddComponent<Button>();
        btn.onClick.AddListener (OnItemClick);
    }

    public void SetBallData (BuyBallSkinData a)
    {
        ballData = a;
    }

    public void SetBgData (BuyBgSkinData a)
    {
        bgdata = a;
    }

    public void ResetState ()
    {
        // When neither record is set, nothing in the entry's visuals changes.
        if (ballData != null) {
            if (ballData.ifUnlock.Equals (true)) {
                //图标
                string path_r = "Sprite/Sprite/" + ballData.SkinDef.ShowImage;
                // The icon is loaded from SkinDef.ShowImage, while GetShowImg returns
                // SkinDef.Image for ball skins.
                gameObject.transform.Find ("ShopSkinItemIcon").GetComponent<Image> ().sprite = Util.GetSpritePrefabs (ballData.SkinDef.ShowImage, path_r);
                //消除锁子
                gameObject.transform.Find ("ShopSkinItemLock").gameObject.SetActive (false);
                //显示背景
                gameObject.transform.Find ("ShopSkinItemIcon").gameObject.SetActive (true);
                //border=show
                if (ballData.ID == GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().curBallSkinID) {
                    // The border is shown or hidden through its scale, never by deactivating it:
                    // borderScale 1 gives (1,1,1), and any other item gets Vector3.zero.
                    gameObject.transform.Find ("ShopSkinItemBg1").transform.localScale = new Vector3 (borderScale, borderScale, borderScale);  
                } else {
                    gameObject.transform.Find ("ShopSkinItemBg1").transform.localScale = Vector3.zero;  
                }
                
            } else {
                // A locked item only has its border hidden; the lock overlay and icon are left as
                // they already are.
                gameObject.transform.Find ("ShopSkinItemBg1").transform.localScale = Vector3.zero;
            }
        } else if (bgdata != null) {
            if (bgdata.ifUnlock.Equals (true)) {
                //第二个背景
                string path_r = "MyImg/UI/ShopUI/ShopShowBg/" + bgdata.SkinDef.Image;
                // Background skins show their preview inside the ShowBackground child rather than
                // the icon used for ball skins.
                gameObject.transform.Find ("ShopSkinItemShowBg").Find ("ShowBackground").GetComponent<Image> ().sprite = Util.GetSpritePrefabs (bgdata.SkinDef.Image, path_r);
                //消除锁子
                gameObject.transform.Find ("ShopSkinItemLock").gameObject.SetActive (false);

                gameObject.transform.Find("ShopSkinItemShowBg").gameObject.SetActive(true);
                // When unlocked, ShopSkinItemBg2 is hidden and the ShowBg panel is shown in its
                // place.
                gameObject.transform.Find("ShopSkinItemBg2").gameObject.SetActive(false);
                //显示背景
                gameObject.transform.Find ("ShopSkinItemShowBg").gameObject.SetActive (true);
                gameObject.transform.Find ("ShopSkinItemShowBg").GetComponent<Image> ().enabled = true;
                //border=show
                if (bgdata.ID == GameObject.FindGameObjectWithTag ("CanvasUI").transform.Find ("ShopUI").GetComponent<ShopUIMediator> ().curBgSkinID) {
                    gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = new Vector3(borderScale,borderScale,borderScale);  
                } else {
                    gameObject.transform.Find ("ShopSkinItemBg1").transform.localScale = Vector3.zero;  
                }
                
            } else {
                gameObject.transform.Find ("ShopSkinItemBg1").transform.localScale = Vector3.zero;  
            }
        }
    }

    /// <summary>
    /// This is the full border size used by both ResetState and ChangeBorder.
    /// </summary>
    private float borderScale =1.0f;

    private void OnItemClick()
    {
        Debug.Log ("点击测试");
        if (ballData != null) {
            // A click does nothing if the skin is locked or is already the current one, so picking
            // the current skin again sends no call to the mediator.
            if (ballData.ifUnlock.Equals (true) && ballData.ID != GameObject.FindGameObjectWithTag ("CanvasUI").transform.Find ("ShopUI").GetComponent<ShopUIMediator> ().curBallSkinID) {
                Debug.Log ("选择的新的_球_皮肤ID" + ballData.ID);
                GameObject.FindGameObjectWithTag ("CanvasUI").transform.Find ("ShopUI").GetComponent<ShopUIMediator> ().ChoiceNewBallSkin(this.gameObject,true);
            }
        } else if (bgdata != null) {
            if (bgdata.ifUnlock.Equals (true) && bgdata.ID != GameObject.FindGameObjectWithTag ("CanvasUI").transform.Find ("ShopUI").GetComponent<ShopUIMediator> ().curBgSkinID) {
                Debug.Log ("选择的新的_背景_皮肤ID" + bgdata.ID);
                GameObject.FindGameObjectWithTag ("CanvasUI").transform.Find ("ShopUI").GetComponent<ShopUIMediator> ().ChoiceNewBgSkin (this.gameObject,true);
            }
         
        }
    }

    public bool GetLockInfo ()
    {
        if (ballData != null) {
            return ballData.ifUnlock;
        } else if (bgdata != null) {
            return bgdata.ifUnlock;
        } else {
            // An entry with no record reports itself as locked.
            return false;
        }
    }

    public void SetLockInfo (bool a)
    {
        if (ballData != null) {
            // This only changes the data object. Call ResetState afterwards to update the visuals.
            ballData.ifUnlock = a;
        } else if (bgdata != null) {
            bgdata.ifUnlock = a;
        }
    }

    public int GetInfoID ()
    {
        if (ballData != null) {
            return ballData.ID;
        } else if (bgdata != null) {
            return bgdata.ID;
        } else {
            // An entry with no record returns 1001, so callers cannot tell it apart from a skin
            // whose ID is 1001.
            return 1001;
        }
    }

    public void ChangeBorder (bool a)
    {
        float b;
        // For example, ChangeBorder(true) sets the scale to (1,1,1) from borderScale, and
        // ChangeBorder(false) sets it to zero.
        if (a) {
            b = borderScale;
        } else {
            b = 0;
        }
        gameObject.transform.Find ("ShopSkinItemBg1").transform.localScale = new Vector3 (b,b,b);
    }

    public string GetShowImg ()
    {
        if (ballData != null) {
            return ballData.SkinDef.Image;
        } else if (bgdata != null) {
            return bgdata.SkinDef.Image;
        } else {
            // An entry with no record returns an empty image name.
            return "";
        }
    }
}
