/*
 * Sets Unity's target frame rate once at Start and counts frames and elapsed time on every Update.
 * When isShowFPS is 1, it turns that count into an average frame rate once per fpsMeasuringDelta
 * seconds and OnGUI draws the result. Pressing Escape only sets the private isExit flag.
 */
using UnityEngine;

public class FPSManager : MonoBehaviour
{
    [HideInInspector]
    public float fpsMeasuringDelta = 2.0f;  

    private float timePassed;  
    private int m_FrameCounter = 0;  
    private float m_FPS = 0;

    public int FPSFrameRate=120;//锁帧
    public int isShowFPS;
    private bool isExit ;

     void Start()
    {
        timePassed = 0.0f;
        Application.targetFrameRate = FPSFrameRate;//修改游戏帧率

        isExit = false;
    }
      void Update()
    {
        m_FrameCounter++;
        timePassed += Time.deltaTime;
        if (timePassed > fpsMeasuringDelta )
        {
          // The counters are reset only in this branch, so while isShowFPS is not 1 they keep
          // growing. The first average after turning the display on therefore covers the whole
          // time since the last reset. For example, 240 frames over 2.01 s gives about 119.4.
          if(isShowFPS==1)
          {
             m_FPS = m_FrameCounter / timePassed;
             timePassed = 0.0f;
             m_FrameCounter = 0;
          }

        }
                
        //监听返回键
        if (Input.GetKey(KeyCode.Escape))
        {
            isExit = true;
        }


    }
    void OnGUI()
    {
         if (isShowFPS == 1)
        {
            GUIStyle style = new GUIStyle();
            style.normal.background = null;    //这是设置背景填充的  
            style.normal.textColor = new Color(1.0f, 0.5f, 0.0f);   //设置字体颜色的  
            style.fontSize = 40;       //当然，这是字体大小  
            // On a screen 1080 pixels wide, the label's left edge is at 1080/2 - 120 = 420.
            GUI.Label(new Rect(Screen.width/2-120, 200, 200, 200), "FPS: " + m_FPS , style);
        }
    }
}
