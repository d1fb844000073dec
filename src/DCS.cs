/*
 * Turns Unity objects, plain values and call stacks into LogElement and StackTraceElement records
 * for diagnostic logging. The CreateLogElement overloads map one object to one entry, or an array
 * to a list that opens with a length entry, then one entry per element, then any extra entries.
 * IsContain appends its own two entries to a list the caller passes in. Two private formatters
 * flatten records into single strings in which fields and records share the same '*' separator.
 */
using DrasaZa.GameObjectSystem;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;
public static class DCS
{
    /// <summary>
    /// 获取堆栈信息
    /// </summary>
    /// <returns></returns>
    public static List<StackTraceElement> GetStackTraceDatas()
    {
        StackTrace stackTrace = new StackTrace(1, true);
        List<StackTraceElement> datas = new List<StackTraceElement>();
        int frameCount = stackTrace.FrameCount;
        var stackFrames = stackTrace.GetFrames();
        for (int i = 0; i < stackFrames.Length; i++)
        {
            System.Reflection.MethodBase method = stackFrames[i].GetMethod();
            StackTraceElement stackTraceElement = new StackTraceElement(method.ReflectedType.Name, method.Name, stackFrames[i].GetFileLineNumber().ToString());
            datas.Add(stackTraceElement);
        }
        return datas;
    }
    //扩展方法，简易记录
    public static void PostLog(this object my, params LogElement[] logElements)
    {
    }

    //扩展方法，简易记录 必须在try catch模块下使用
    public static void PostError(this object my, System.Exception error, params LogElement[] logElements)
    {
    }

    //输出Stack

    private static string GetStackTraceDebugtring(StackTraceElement[] stackTraceElement)
    {
        string str = "Stack:{";
        if (stackTraceElement != null)
        {
            // The reverse walk prints the oldest frame first, and fields and records share '*':
            // records (Foo, Bar, 12) then (Main, Run, 3) give "Stack:{Main*Run*3*Foo*Bar*12}". A
            // null array gives "Stack:{}" and a null record prints "Null".
            for (int i = stackTraceElement.Length - 1; i >= 0; i--)
            {
                string stackTraceStr = null;
                if (stackTraceElement[i] == null)
                {
                    stackTraceStr = "Null";
                }
                else
                {
                    stackTraceStr = stackTraceElement[i].whereClass + "*" + stackTraceElement[i].whereMethod + "*" + stackTraceElement[i].whereLine;
                }
                if (str == "Stack:{")
                {
                    str = "Stack:{" + stackTraceStr;
                }
                else
                {
                    str = str + "*" + stackTraceStr;
                }
            }
        }
        str = str + "}";
        return str;
    }
    //输出Log
    private static string GetLogElementDebugtring(LogElement[] logElements)
    {
        string str = "LOGS:{";
        if (logElements != null)
        {
            for (int i = 0; i < logElements.Length; i++)
            {
                string stackTraceStr = null;
                if (logElements[i] == null)
                {
                    stackTraceStr = "Null";
                }
                else
                {
                    // Array order is kept and isSuccess prints as True or False, so ("a","1",true)
                    // then ("b","2",false) give "LOGS:{a*1*True*b*2*False}".
                    stackTraceStr = logElements[i].key + "*" + logElements[i].value + "*" + logElements[i].isSuccess.ToString();
                }
                if (str == "LOGS:{")
                {
                    str = "LOGS:{" + stackTraceStr;
                }
                else
                {
                    str = str + "*" + stackTraceStr;
                }
            }
        }
        str = str + "}";
        return str;
    }

    /// <summary>
    /// 嵌入式日志
    /// </summary>
    /// <param name="my"></param>
    /// <param name="where"></param>
    /// <param name="type"></param>
    /// <param name="logElements"></param>
    public static void PostDC(this object my, string where, LEType type, params LogElement[] logElements)
    {
    }

    /// <summary>
    /// Takes a UnityEngine.Object, whose != null check also treats destroyed objects as null. Such
    /// an argument gives key "Type.Name", value "." and isSuccess false; otherwise the value is the
    /// type name, a dot and the object name, e.g. "Camera.Main Camera".
    /// </summary>
    public static LogElement CreateLogElement(Object obj)
    {
        bool isNotNull = obj != null;
        string searchPath = null;
        if (isNotNull) { searchPath = obj.GetType().Name; }
        string objName = null;
        if (isNotNull) { objName = obj.name; }
        LogElement logElement = new LogElement("Type.Name", searchPath + '.' + objName, isNotNull);
        return logElement;
    }

    /// <summary>
    /// The list always starts with an "objs length" entry (value "0" and isSuccess false for a null
    /// array), then one entry per element, then the extra logElements; two objects plus one extra
    /// make four entries.
    /// </summary>
    public static List<LogElement> CreateLogElement(Object[] objs, params LogElement[] logElements)
    {
        bool isNotNull = objs != null;
        int length = 0;
        if (isNotNull) { length = objs.Length; }
        LogElement dataLength = new LogElement("objs length", length.ToString(), isNotNull);
        List<LogElement> logElementsList = new List<LogElement>() { dataLength };
        if (isNotNull)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                logElementsList.Add(CreateLogElement(objs[i]));
            }
        }
        if (logElements != null)
        {
            for (int i = 0; i < logElements.Length; i++)
            {
                logElementsList.Add(logElements[i]);
            }
        }
        return logElementsList;
    }

    public static LogElement CreateLogElement(object obj)
    {
        bool isNotNull = obj != null;
        string objsname = null;
        if (isNotNull) { objsname = obj.ToString(); }
        LogElement logElement = new LogElement("obj value", objsname, isNotNull);
        return logElement;
    }
    public static List<LogElement> CreateLogElement(object[] objs, params LogElement[] logElements)
    {
        bool isNotNull = objs != null;
        int length = 0;
        if (isNotNull) { length = objs.Length; }
        LogElement dataLength = new LogElement("objs length", length.ToString(), isNotNull);
        List<LogElement> logElementsList = new List<LogElement>() { dataLength };
        if (isNotNull)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                // objs[i] is typed object here, so the object overload runs even for Unity objects
                // and records ToString() text rather than type and name.
                logElementsList.Add(CreateLogElement(objs[i]));
            }
        }
        if (logElements != null)
        {
            for (int i = 0; i < logElements.Length; i++)
            {
                logElementsList.Add(logElements[i]);
            }
        }

        return logElementsList;

    }

    /// <summary>
    /// Appends two entries to logs, which must already exist: the array length under
    /// "isHaveAudioClips" and the index under "isHaveIndex". The result is playIndex &lt; length,
    /// so index 2 with three objects is true, index 3 is false, and a null array gives length "0"
    /// and false.
    /// </summary>
    public static bool IsContain(int playIndex, object[] objs, ref List<LogElement> logs)
    {
        bool isNotNull = objs != null;
        int length = 0;
        bool isCheck = false;
        if (isNotNull)
        {
            length = objs.Length;
            isCheck = playIndex < objs.Length;
        }
        LogElement dataLength = new LogElement("isHaveAudioClips", length.ToString(), isNotNull);
        LogElement index = new LogElement("isHaveIndex", playIndex.ToString(), isCheck);
        logs.Add(dataLength);
        logs.Add(index);
        return isCheck;
    }
}
