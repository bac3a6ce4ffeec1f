using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Adapts the screens to the 750x1334 design size. ScreenXScale is the design aspect ratio divided
/// by the screen's: above 1 on a taller (narrower) screen, below 1 on a wider one.
/// </summary>
public class ScreenManager
{
    private static ScreenManager _instance;

    public static ScreenManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScreenManager();
            }
            return _instance;
        }
    }

    public float PlanScreenWidth = 750;
    public float PlanScreenHeight = 1334;

    public float ScreenXScale = 1;

    public void CheckScale()
    {
        ScreenXScale = (PlanScreenWidth / PlanScreenHeight) / ((float)Screen.width / Screen.height);
    }

    /// <summary>
    /// A wider screen keeps the design height and a taller one the design width, so the design
    /// area always fits on the screen.
    /// </summary>
    public void SetupCanvasScaler(CanvasScaler canvasScaler)
    {
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(PlanScreenWidth, PlanScreenHeight);
        canvasScaler.matchWidthOrHeight = ScreenXScale <= 1 ? 1 : 0;
    }

    /// <summary>
    /// True while the touch is over UI; a tap there must not move the ball.
    /// </summary>
    public bool UICheck()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }

    /// <summary>
    /// On a taller screen, stretches the object's height by how much taller the screen is.
    /// </summary>
    public void ScaleCon_Height(GameObject go)
    {
        if (ScreenXScale > 1)
        {
            Vector3 scale = go.transform.localScale;
            scale.y *= ScreenXScale;
            go.transform.localScale = scale;
        }
    }

    /// <summary>
    /// On a wider screen, stretches the object's width by how much wider the screen is.
    /// </summary>
    public void ScaleCon_x(GameObject go)
    {
        if (ScreenXScale < 1)
        {
            Vector3 scale = go.transform.localScale;
            scale.x /= ScreenXScale;
            go.transform.localScale = scale;
        }
    }

    /// <summary>
    /// On a taller screen, moves the object's height by how much taller the screen is, so it keeps
    /// its place relative to the top and bottom.
    /// </summary>
    public void CheckX_Height(GameObject go)
    {
        if (ScreenXScale > 1)
        {
            Vector3 position = go.transform.localPosition;
            position.y *= ScreenXScale;
            go.transform.localPosition = position;
        }
    }
}
