/*
 * Shows floating tips over the whole screen. Init loads the tip prefab and finds the container
 * under the center node. ScreenTips then spawns a white tip there, plays its Animation and moves
 * it to (0, 1, 0) over 1.2 s with iTween. iTween's completion callback then calls TipsOver by name
 * on this view's object, which destroys the tip.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.pool.impl;
/// <summary>
/// 提示UI View 层
/// </summary>
public class TipsUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// 飘动tipsfabs模型
    /// </summary>
    GameObject TipsFabs;

    /// <summary>
    /// 飘动tipsfabs父物体
    /// </summary>
    GameObject TipsCon;


    /// <summary>
    /// Unitywe初始化
    /// </summary>
    internal void Init()
    {

        TipsFabs = Util.GetObjPrefabs("TipsText", "MyPrefabs/TopUI/TipsText");
 
        TipsCon = gameObject.transform.Find("ScreenAdaption_TipsUI_Center").Find("TipsCon").gameObject;

    }//Init


    internal void ScreenTips(string value)
    {
        GameObject TipsObj = GameObject.Instantiate(TipsFabs);
        // The text is forced to white here; the panel tips in BoxTxUIView keep the prefab's color.
        TipsObj.GetComponent<Text>().color = Color.white;
        TipsObj.GetComponent<I18nedText>().SetMessage(value);
        TipsObj.transform.SetParent(TipsCon.transform);
        TipsObj.transform.localScale = Vector3.one;
        TipsObj.transform.localPosition = Vector3.zero;
        iTween.MoveTo(TipsObj,iTween.Hash("position",new Vector3(0f,1f,0f),"easetype",iTween.EaseType.easeInQuad,"time",1.2f,"oncomplete","TipsOver","oncompleteparams",TipsObj,"oncompletetarget",gameObject));
         
        TipsObj.GetComponent<Animation>().Play();
    }

    //设定个位移到0f,1.0f,0f的 移动时间为1.2秒的 移动消失动画（渐现渐隐）
    private void TipsOver(GameObject g)
    {
        GameObject.Destroy(g);
    }


}//class end
