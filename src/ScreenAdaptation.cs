/*
 * On Start, hands the assigned CanvasScaler to ScreenManager.Instance.SetupCanvasScaler for
 * configuration.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenAdaptation : MonoBehaviour
{
    public GameObject[] ScaleXObjects;
    public GameObject[] ScaleYObjects;
    public GameObject[] ScaleObjects;

    public CanvasScaler CanvasScaler;
    
    void Start()
    {
        ScreenManager.Instance.SetupCanvasScaler(CanvasScaler);
    }
}
