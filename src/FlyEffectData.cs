using UnityEngine;

/// <summary>
/// 播放飞行动效时，需要的数据
/// </summary>
public class FlyEffectData
{
    /// <summary>
    /// 事件类型（coin,gem,人物位置）
    /// </summary>
    public int Num;

    /// <summary>
    /// startpostype为self，startpos为数据
    /// </summary>
    public Vector3 StartPos;

    /// <summary>
    /// 开始位置类型 存在格式 None plane Var
    /// </summary>
    public string StartPosType = "coin";

    /// <summary>
    /// pos的Y坐标
    /// </summary>
    public float PosY = 100;

    /// <summary>
    /// img的显示名字，空则按照事件类型来显示
    /// </summary>
    public string LoadImgName = "";

    /// <summary>
    /// img的路径 文件夹/文件名
    /// </summary>
    public string LoadPath = "";

    public float Scale = 1;

    /// <summary>
    /// The image fields keep their empty defaults here; call SetImg afterwards to override them.
    /// </summary>
    public FlyEffectData(int num,Vector3 startPos, string startPosType = "coin", float posY = 100,float scale = 1)
    {
        Num = num;
        StartPosType = startPosType;
        PosY = posY;
        StartPos = startPos;
        Scale = scale;
    }

    /// <summary>
    /// 设置图片路径，文件夹名 + 文件名 
    /// </summary>
    /// <param name="imgName">替换展示的名称</param>
    /// <param name="loadPath">空为没有 文件夹/文件名  例如 Bullets/0gjbzp   文件夹上面需要添加</param>
    public void SetImg(string imgName,string loadPath)
    {
        // An empty image name leaves the display to be chosen from the event type.
        LoadImgName = imgName;
        // The path is a folder and file name joined with a slash.
        LoadPath = loadPath;
    }
}
