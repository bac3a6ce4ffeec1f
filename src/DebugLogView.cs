/*
 * Provides an in-game log console drawn with immediate-mode GUI, plus a logger that timestamps
 * messages. DServerLogger prefixes each message with the time and forwards it to Unity's Debug log
 * at the matching level. DebugLogView subscribes to Unity's threaded log callback and keeps the
 * last MaxMessage entries as LogItems under a lock. OnGUI draws those entries in a scroll view,
 * filtered by level toggles, beside a command field whose text goes to GmCommandReceived
 * subscribers. The static Instance, Initialize and ShowLog members find or create the component on
 * Engine/Logger and keep the static ShowLog in step with the instance's IsShowLog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One captured log entry; height caches the measured box height, where 0 means it has not been
/// measured yet.
/// </summary>
internal class LogItem
{
    public string logString;
    public string stackTrace;
    public LogType logType;
    public float height;
}

/// <summary>
/// 自定义日志打印
/// </summary>
internal class DServerLogger
{
    public static void Info(params string[] msg)
    {
        // Parts are joined with "|", so Info("a", "b") logs "a|b", and an empty call logs only the
        // timestamp.
        LogMessage(LogType.Log, string.Join("|", msg));
    }

    public static void Info(object msg)
    {
        // A null message logs the text "null" instead of throwing.
        LogMessage(LogType.Log, msg != null ? msg.ToString() : "null");
    }

    public static void Warn(params string[] msg)
    {
        LogMessage(LogType.Warning, string.Join("|", msg));
    }

    public static void Warn(object msg)
    {
        LogMessage(LogType.Warning, msg != null ? msg.ToString() : "null");
    }

    public static void Error(params string[] msg)
    {
        LogMessage(LogType.Error, string.Join("|", msg));
    }

    public static void Error(object msg)
    {
        LogMessage(LogType.Error, msg != null ? msg.ToString() : "null");
    }

    private static void LogMessage(LogType logType, string Message)
    {
        // The H format gives 24-hour time with no leading zero on the hour, for example "[9:05:07]
        // text".
        Message = $"[{DateTime.Now:H:mm:ss}] {Message}";
        // LogType.Assert matches no case, so such a message is dropped without being logged.
        switch (logType)
        {
            case LogType.Log:
                Debug.Log(Message);
                break;
            case LogType.Warning:
                Debug.LogWarning(Message);
                break;
            case LogType.Error:
            case LogType.Exception:
                Debug.LogError(Message);
                break;
        }
    }
}

public class DebugLogView : MonoBehaviour
{
    private const float WindowWidth = 450f;
    public bool FollowNewLine;
    /// <summary>
    /// Each add beyond this count drops the oldest entry, so the list holds at most this many.
    /// </summary>
    public int MaxMessage = 50;

    private Rect logWindow;
    private string gmCode;
    /// <summary>
    /// Shown as the command field's starting text and compared against to decide when to clear it.
    /// </summary>
    private readonly string gmPlaceholder = "Enter GM Code";
    private List<LogItem> allMessages = new List<LogItem>();


    //显示隐藏按钮
    private bool isPanelOpen;
    /// <summary>
    /// When false, OnGUI draws nothing and HandleLog discards incoming messages, so nothing logged
    /// meanwhile can be shown later.
    /// </summary>
    public bool IsShowLog = true;


    //控制信息面板
    private bool isLogInfo = true;

    private bool isLogException = true;

    private bool isLogWarn = true;

    //控制错误面板
    private bool isLogError = true;

    //滚动像素
    private Vector2 logScroll;
    private GUIStyle logTextStyle;
    private GUIStyle buttonStyle;
    private GUIStyle toggleStyle;
    private GUIStyle textFieldStyle;
    /// <summary>
    /// Total height of the entries drawn in the last pass; it sizes the scroll content and is the
    /// target when following new lines.
    /// </summary>
    private float logInfoHeight;
    
    public DebugLogView()
    {
        gmCode = gmPlaceholder;
    }

    private void Awake()
    {
        // 设置日志窗口大小
        logWindow = new Rect(10, 30, WindowWidth, Screen.height - 40);
        // The starting scroll offset comes from the window origin, giving (15, 105) for a window
        // at (10, 30).
        logScroll = new Vector2(logWindow.x + 5f, logWindow.y + 75);
        
        // The threaded callback can run off the main thread, so HandleLog and OnGUI take
        // allMessages' lock.
        Application.logMessageReceivedThreaded += HandleLog;
        // Awake runs inside AddComponent, before Initialize assigns the new ShowLog, and that
        // setter then pushes the new value to IsShowLog.
        IsShowLog = ShowLog;
    }

    private void OnDestroy()
    {
        // Removes the handler so the destroyed component no longer receives log callbacks.
        Application.logMessageReceivedThreaded -= HandleLog;
    }
    
    private void OnGUI()
    {
        if (!IsShowLog) return;

        #region 1按钮样式

        // Styles copy GUI.skin, which is only usable inside OnGUI, so they are built on the first
        // draw; toggleStyle being set stands for all three.
        if (toggleStyle == null)
        {
            toggleStyle = new GUIStyle(GUI.skin.toggle);
            toggleStyle.fontSize = 18;

            buttonStyle = new GUIStyle(GUI.skin.button);
            buttonStyle.fontSize = 18;

            textFieldStyle = new GUIStyle(GUI.skin.textField);
            textFieldStyle.fontSize = 18;
            textFieldStyle.normal.textColor = Color.green;
            textFieldStyle.hover.textColor = Color.green;
            textFieldStyle.focused.textColor = Color.green;
        }

        #endregion

        // The ShowLog toggle sits in the 30 pixels above the window and is drawn even while the
        // panel is closed, so the panel can be reopened.
        GUI.Box(new Rect(logWindow.x, logWindow.y - 30, 95, 30), "");
        isPanelOpen = GUI.Toggle(new Rect(logWindow.x + 2, logWindow.y - 30, 95, 30), isPanelOpen, "ShowLog", toggleStyle);
        if (!isPanelOpen)
            return;
        
        // 设置日志样式
        if (logTextStyle == null)
        {
            logTextStyle = new GUIStyle(GUI.skin.box);
            logTextStyle.fontSize = 18;
            logTextStyle.wordWrap = true;
            logTextStyle.alignment = TextAnchor.MiddleLeft;
        }

        // 画一条线分割Log信息界面
        GUI.Box(new Rect(logWindow.x, logWindow.y, logWindow.width, logWindow.height), "");
        // 画出顶部分割线和按钮
        GUI.Box(new Rect(logWindow.x + 5, logWindow.y + 5, logWindow.width - 10, 30), "");
        // Turning a level off only skips drawing those entries; they stay in the list and reappear
        // when it is turned back on.
        isLogInfo = GUI.Toggle(new Rect(logWindow.x + 30, logWindow.y + 10, 95, 30), isLogInfo, "Info", toggleStyle);
        isLogWarn = GUI.Toggle(new Rect(logWindow.x + 130, logWindow.y + 10, 95, 30), isLogWarn, "Warn", toggleStyle);
        isLogError = GUI.Toggle(new Rect(logWindow.x + 230, logWindow.y + 10, 95, 30), isLogError, "Error", toggleStyle);
        isLogException = GUI.Toggle(new Rect(logWindow.x + 330, logWindow.y + 10, 95, 30), isLogException, "Exception", toggleStyle);

        // A non-empty field is sent to subscribers, including the placeholder text if it was never
        // cleared.
        if (GUI.Button(new Rect(logWindow.x + 355, logWindow.y + 40, 90, 30), "Send", buttonStyle))
        {
            if (!string.IsNullOrEmpty(gmCode))
            {
                OnGmCommandCallback(gmCode);
            }
        }
        
        // 25 is the most characters the field accepts.
        gmCode = GUI.TextField(new Rect(logWindow.x + 5, logWindow.y + 40, logWindow.width - 110 , 30), gmCode, 25, textFieldStyle);

        // A left press in this frame, wherever it lands, clears the placeholder so typing starts
        // from an empty field.
        if (Input.GetMouseButtonDown(0) && gmCode.Equals(gmPlaceholder))
        {
            gmCode = ""; 
        }

        // 开始一个滚动视图
        logScroll = GUI.BeginScrollView(
            new Rect(logWindow.x + 5, logWindow.y + 75, logWindow.width - 10, logWindow.height - 80), logScroll,
            new Rect(logWindow.x + 5, logWindow.y + 75, logWindow.width - 28, logInfoHeight), false, false);
        // The scroll view was just sized with the previous pass's total; the total is rebuilt here
        // as each visible entry is drawn.
        logInfoHeight = 0; // 累计内容高度
        // The lock spans the whole drawing loop, so a logging thread waits until the loop ends
        // before adding or dropping entries.
        lock (allMessages)
        for (int i = 0; i < allMessages.Count; ++i)
        {
            // 判断是否显示Info信息
            if (allMessages[i].logType == LogType.Log && !isLogInfo) continue;
            else if (allMessages[i].logType == LogType.Warning && !isLogWarn) continue;
            else if (allMessages[i].logType == LogType.Error && !isLogError) continue;
            else if (allMessages[i].logType == LogType.Exception && !isLogException) continue;

            // The one shared style is recoloured per entry: exceptions red, errors blue, warnings
            // yellow, everything else white. Assert entries match no filter and always draw white.
            logTextStyle.normal.textColor = Color.white;
            float mheight = allMessages[i].height;
            string logString = allMessages[i].logString;

            if (allMessages[i].logType == LogType.Exception)
            {
                logTextStyle.normal.textColor = Color.red;
            }
            else if (allMessages[i].logType == LogType.Error)
            {
                logTextStyle.normal.textColor = Color.blue;
            }
            else if (allMessages[i].logType == LogType.Warning)
            {
                logTextStyle.normal.textColor = Color.yellow;
            }

            // Measured once at the full window width and cached on the item, so later passes skip
            // CalcHeight.
            if (mheight == 0)
            {
                // 计算高度
                mheight = logTextStyle.CalcHeight(new GUIContent(logString), logWindow.width);
                allMessages[i].height = mheight;
            }

            // 先画一个box 在绘制Log
            GUI.Box(new Rect(logWindow.x, logWindow.y + 80 + logInfoHeight, logWindow.width, mheight), logString,
                logTextStyle);
            // Entries 2 pixels apart: heights 40 and 60 give a total of 104.
            logInfoHeight += mheight + 2f;
        }

        GUI.EndScrollView();
    }
    
    public delegate void GmCommandCallback(string gmCode);
    /// <summary>
    /// Static, so handlers subscribe without an instance and receive commands sent from any
    /// DebugLogView.
    /// </summary>
    public static event GmCommandCallback GmCommandReceived;
    
    
    private static void OnGmCommandCallback(string gmCode)
    {
        // The event is copied to a local before the null check, so a handler removed in between
        // cannot leave a null to invoke.
        GmCommandCallback callback = GmCommandReceived;
        if (callback == null) return;
        callback(gmCode);
    }

    /// <summary>
    /// 收到日志的回调。
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="stackTrace"></param>
    /// <param name="logType"></param>
    private void HandleLog(string condition, string stackTrace, LogType logType)
    {
        // Checked on the logging thread; entries arriving while hidden are not buffered.
        if (IsShowLog)
        {
            LogItem lm = new LogItem();
            lm.logString = condition;
            lm.stackTrace = stackTrace;
            lm.logType = logType;
            // Only exceptions get a timestamp and their stack trace in the shown text; for other
            // types the trace is stored but not displayed.
            if (lm.logType == LogType.Exception)
            {
                lm.logString = "[" + DateTime.Now.ToLongTimeString() + "]" + condition;
                lm.logString += ("\n" + lm.stackTrace);
            }

            lock (allMessages)
            {
                allMessages.Add(lm);
                // One oldest entry goes per add, so with MaxMessage 50 the 51st message removes
                // the first.
                if (allMessages.Count > MaxMessage)
                {
                    allMessages.RemoveAt(0);
                }
            }

            if (FollowNewLine)
            {
                // Scrolls to the content height measured at the last draw, which brings the newest
                // entries into view on the next OnGUI.
                logScroll = new Vector2(0, logInfoHeight);
            }
        }
    }
    
    
    static DebugLogView mInstance;
    public static DebugLogView Instance
    {
        get
        {
            // Caches the first component found; while no Engine/Logger object exists it returns
            // null and searches again on the next call.
            if (mInstance == null)
            {
                var logger = GameObject.Find("Engine/Logger");
                if (logger != null) mInstance = logger.GetComponent<DebugLogView>();
            }
            return mInstance;
        }
    }

    public static void Initialize(bool showLog)
    {
        // Reuses an existing Engine/Logger or creates Logger under an object named Engine, which
        // must then exist.
        var logger = GameObject.Find("Engine/Logger");
        if (logger == null)
        {
            var engine = GameObject.Find("Engine");
            logger = new GameObject("Logger");
            mInstance = logger.AddComponent<DebugLogView>();
            logger.transform.SetParent(engine.transform);
        }
        else
        {
            mInstance = logger.GetComponent<DebugLogView>();
        }
        ShowLog = showLog;
    }

    /// <summary>
    /// Static, so a value set before any instance exists is kept, and the setter forwards it to the
    /// current instance.
    /// </summary>
    private static bool _showLog = true;
    public static bool ShowLog
    {
        get => _showLog;
        set
        {
            _showLog = value;
            if (mInstance != null) mInstance.IsShowLog = value;
        }
    }
}
