using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using Tower;

public class TopUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// 金币数量文本对象
    /// </summary>
    GameObject coinTxObj;

    /// <summary>
    /// 金币图片对象
    /// </summary>
    GameObject coinImgObj;

    /// <summary>
    /// 移动的特效Fabs
    /// </summary>
    GameObject FlyMoveFabs;

    /// <summary>
    /// 飞特效的父物体
    /// </summary>
    GameObject FlyCon;

    /// <summary>
    /// 左上角头像对象
    /// </summary>
    GameObject HeadObj;


    /// <summary>
    /// TopUI View 的 Unity初始化
    /// </summary>
    internal void Init()
    {

        //右上角金币文本对象
        coinTxObj = gameObject.transform.Find("ScreenAdaption_TopUI_RightUp").Find("CoinCon").Find("CoinConText").gameObject;
      
        //金币图片
        coinImgObj = gameObject.transform.Find("ScreenAdaption_TopUI_RightUp").Find("CoinCon").Find("CoinConText").gameObject;
       
        //飞特效的父物体对象.
        FlyCon = gameObject.transform.Find("ScreenAdaption_TopUI_Center").Find("FlyCon").gameObject;
        //加载飞特效预制体.
        FlyMoveFabs = Util.GetObjPrefabs("FlyMoveFabs", "MyPrefabs/Effect/FlyMoveFabs");


    }//Init end

    /// <summary>
    /// 设置显示金币数值
    /// </summary>
    /// <param name="Num"></param>
    internal void SetCoinNum(int Num)
    {

        coinTxObj.GetComponent<Text>().text = Num.ToString();


    }//func end

    /// <param name="Num">多少个特效图片</param>
    /// <param name="StartPos">特效的初始位置</param>
    /// <param name="StartPosType">初始位置的类型 有: 坐标,屏幕坐标</param>
    /// <param name="PosY">X和Y两轴区分大小，防止图片重叠一块</param>
    /// <param name="LoadImgName">ResourceLoad 读取的图片名称</param>
    /// <param name="LoadPath">ResourceLoad 读取的图片路径</param>
    /// <param name="Scale">缩放比例</param>     
    internal void DoFly(int Num,Vector3 StartPos, string StartPosType = "coin", float PosY = 100f, string LoadImgName = "",string LoadPath = "", float Scale = 1f)
    {
        // An empty name keeps whatever sprite the shared prefab already has, including one set by
        // an earlier call, because the prefab asset itself is changed here, not the spawned copy.
        if (LoadImgName != "")
        {
            FlyMoveFabs.GetComponent<Image>().sprite = Util.GetSpritePrefabs(LoadImgName, LoadPath);
        }

        // Caps the spawned icons at 10, so a reward of 500 coins still flies only 10 icons; zero
        // or a negative count spawns none.
        if (Num > 10)
        {
            Num = 10;
        }

        for (int i = 0; i < Num; i++)
        {
            GameObject fly = GameObject.Instantiate(FlyMoveFabs);
            fly.transform.SetParent(FlyCon.gameObject.transform);

            // Only x and y come from StartPos; z keeps the value from the new instance, so
            // StartPosType and PosY have no effect in this body.
            Vector3 pos = fly.transform.position;
            pos.x = StartPos.x;
            pos.y = StartPos.y;

            fly.transform.position = pos;

            fly.transform.localScale = new Vector3(Scale, Scale, Scale);


            fly.AddComponent<curve>();
           
            // Every icon flies to the coin image's world position with the same 0.5 argument.
            fly.GetComponent<curve>().StartMove(fly.transform.position, coinImgObj.transform.position,false,0.5f);
        }

    }//func end

 
}//Class End
