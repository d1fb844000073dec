using System;
using System.Collections.Generic;
using DrasaZa;
using DrasaZa.MonoSingleton;
using DrasaZa.TalkingData;
using UnityEngine;

/// <summary>
/// Serializable so Unity can store and show the list in the inspector.
/// </summary>
[Serializable]
public class LogsData
{
    //是否打印到控制栏
    public bool isDebug = true;
    //Log的集合,如果你想更准确的调试的方式
    public List<string> logs = new List<string>();
}

/// <summary>
/// ---------------------------------------
/// Log
/// ---------------------------------------
/// </summary>
public class Log : MonoSingletonDontDestroy<Log>
{
    ///主Log 如果想要有分块管理的话，可以直接LOG[“ ”],但是最后你应该加上个Json类用于区分
    public List<LogsData> logs;

    /// <summary>
    /// 轨迹LOG的下标(logs的序号)，传给PostDebug(int, params string[])
    /// </summary>
    public static class ELo
    {
        public const int Mj_Log = 0;
        public const int MH_NThrowHttp = 1;
    }

    /// <summary>
    /// 调试信息的轨迹LOG下标
    /// </summary>
    public static class DebugLevel
    {
        public const int Info = 2;
    }

    /// <summary>
    /// 记录错误信息
    /// </summary>
    public LogType currentLogType;//当前错误类型

    /// <summary>
    /// 记录错误信息
    /// </summary>
    public string currentOutput;//当前错误内容

    /// <summary>
    /// 记录错误信息
    /// </summary>
    public string currentStack;//当前错误堆栈

    /// <summary>
    /// Sets up the stuff for the log
    /// </summary>
    void OnEnable()
    {
        // The handler is subscribed only while enabled. OnDisable removes the same handler, so a
        // disabled Log receives nothing.
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    /// <summary>
    /// Called when a log messages is received
    /// Used to send the log to the analytics service.
    /// </summary>
    /// <param name="logString"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        //Tracks
        currentOutput = logString;//Gets the outut log
        currentStack = stackTrace;//Gets the stack trace
        currentLogType = type;

        // Every LogType is forwarded, not only errors, so plain Debug.Log calls also produce
        // analytics events.
        Dictionary<string, object> tempDictionary = new Dictionary<string, object>();
        tempDictionary.Add("日志", logString);
        tempDictionary.Add("堆栈", stackTrace);
        tempDictionary.Add("错误类型", type.ToString());

        //Sets the event that the information is sent to
        TalkingDataPlugin.TrackEventWithParameters("Debug", MonoSingletonDontDestroy<GDM>.My.myUUID, tempDictionary);
    }

    /// <summary>
    /// 用于Debug的函数
    /// </summary>
    /// <param name="objs"></param>
    public void PostDebug(params object[] objs)
    {
        string result = GetObjectsDebugString(objs);
    }

    /// <summary>
    /// 用于Debug的函数，轨迹记录LOG
    /// </summary>
    /// <param name="objs"></param>
    public void PostDebug(int index, params string[] objs)
    {
        // Appends to the trail at index, growing the list first so that index is valid.
        string result = GetObjectsDebugString(objs);
        //记录信息
        //此处主要进行数组个数判断
        if (logs.Count <= index)
        {
            // Example: with 2 entries and index 4, count is 3, so three empty LogsData are added
            // and logs[4] exists.
            int count = (index - logs.Count) + 1;
            for (int i = 0; i < count; i++)
            {
                LogsData temp = new LogsData();
                logs.Add(temp);
            }
        }
        logs[index].logs.Add(result);
    }

    /// <summary>
    /// 获取以Debug形式的字符串
    /// </summary>
    /// <param name="objects"></param>
    /// <returns></returns>
    private string GetObjectsDebugString(string[] objects)
    {
        // The format is "Debug:{a*b*c}": items are joined by '*', null shows as "Null", and a null
        // or empty array gives "Debug:{}".
        string result = "Debug:{";
        if (objects != null)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                string str;
                if (objects[i] == null)
                    str = "Null";
                else
                    str = objects[i];
                // The first item is detected by the result still equalling the bare prefix.
                if (result == "Debug:{")
                {
                    result = "Debug:{" + str;
                }
                else
                {
                    result += "*" + str;
                }
            }
        }
        result += "}";
        return result;
    }

    /// <summary>
    /// 获取以Debug形式的字符串
    /// </summary>
    /// <param name="objects"></param>
    /// <returns></returns>
    private string GetObjectsDebugString(object[] objects)
    {
        // Same format as the string overload, with ToString() called on each non-null item.
        string result = "Debug:{";
        if (objects != null)
        {
            for (int i = 0; i < objects.Length; i++)
            {
                string str;
                if (objects[i] == null)
                    str = "Null";
                else
                    str = objects[i].ToString();
                if (result == "Debug:{")
                {
                    result = "Debug:{" + str;
                }
                else
                {
                    result += "*" + str;
                }
            }
        }
        result += "}";
        return result;
    }
}
