using System;
using DrasaZa;
using DrasaZa.MonoSingleton;

/// <summary>
/// 日志元素类
/// </summary>
[Serializable]
public class LogElement
{
    /// <summary>
    /// 鍵
    /// </summary>
    public string key;

    /// <summary>
    /// 値
    /// </summary>
    public string value;

    /// <summary>
    /// 是否成功
    /// </summary>
    public bool isSuccess;

    /// <summary>
    /// 初始化日志的内容
    /// </summary>
    /// <param name="key">键值</param>
    /// <param name="value">实例化的值</param>
    public LogElement(string key, string value, bool isSuccess)
    {
        this.key = key;
        this.value = value;
        this.isSuccess = isSuccess;
    }
}

/// <summary>
/// 堆栈跟踪元素类
/// </summary>
[Serializable]
public class StackTraceElement
{
    /// <summary>
    /// 日志在那一个类里
    /// </summary>
    public string whereClass;

    /// <summary>
    /// 日志在那一个方法里
    /// </summary>
    public string whereMethod;

    /// <summary>
    /// 日志在那一行
    /// </summary>
    public string whereLine;

    /// <summary>
    /// 构建在那个地方的日志
    /// </summary>
    /// <param name="whereClass">这个日志方法是那个类的</param>
    /// <param name="whereMethod">这个日志方法是那个方法的</param>
    /// <param name="whereLine">这个日志方法是那行的</param>
    public StackTraceElement(string whereClass, string whereMethod, string whereLine)
    {
        this.whereClass = whereClass;
        this.whereMethod = whereMethod;
        this.whereLine = whereLine;
    }
}

/// <summary>
/// 堆栈跟踪元素的排列
/// </summary>
[Serializable]
public class StackTraceElements
{
    /// <summary>
    /// 去掉了Log方法的其他的堆栈跟踪
    /// </summary>
    public StackTraceElement[] list;

    /// <summary>
    /// 堆栈跟踪数据的排列
    /// </summary>
    /// <param name="stackTraceDatas">堆栈跟踪数据集</param>
    public StackTraceElements(params StackTraceElement[] stackTraceDatas)
    {
        // The params array is stored as given, with no copy.
        list = stackTraceDatas;
    }
}

/// <summary>
/// 用户元素
/// </summary>
[Serializable]
public class UserElement
{
    /// <summary>
    /// 用户标识符
    /// </summary>
    public string guid;

    /// <summary>
    /// 用户
    /// </summary>
    public UserElement()
    {
        // Reads the GUID from the GDM singleton, which is only filled by InitGlobal, so records
        // made before that carry a null guid.
        guid = GDM.My.myGUID;
    }
}

/// <summary>
/// 发布
/// </summary>
[Serializable]
public class PostElement
{
    /// <summary>
    /// 发布类型
    /// </summary>
    public LEType type;

    /// <summary>
    /// 发布时间
    /// </summary>
    public DateTime dateTime;

    /// <summary>
    /// 初始化发布
    /// </summary>
    /// <param name="type">类型</param>
    public PostElement(LEType type)
    {
        // Local time, not UTC, so the timestamp depends on the device's time zone.
        dateTime = DateTime.Now;
        this.type = type;
    }
}

/// <summary>
/// log的元素集合
/// </summary>
[Serializable]
public class LogElements
{
    /// <summary>
    /// 日志的元素
    /// </summary>
    public LogElement[] logs;

    public LogElements(LogElement[] logs)
    {
        this.logs = logs;
    }
}

/// <summary>
/// debug打印元素类
/// </summary>
[Serializable]
public class DebugElement
{
    /// <summary>
    /// 将Debug.Log里面的内容用string类型打印出来
    /// </summary>
    public object[] objects;

    /// <summary>
    /// 初始化debug内容
    /// </summary>
    /// <param name="objects">debug打印出来的内容的数组</param>
    public DebugElement(object[] objects)
    {
        this.objects = objects;
    }
}

/// <summary>
/// 错误的内容元素
/// </summary>
[Serializable]
public class ErrorElement
{
    /// <summary>
    /// 错误提示信息
    /// </summary>
    public string error;

    /// <summary>
    /// 错误内容元素
    /// </summary>
    /// <param name="error">错误</param>
    public ErrorElement(Exception error)
    {
        // Keeps only the message text. The exception type and stack trace are dropped, and a null
        // exception throws here.
        this.error = error.Message;
    }
}

/// <summary>
/// 日志数据类
/// </summary>
public class LogData
{
    /// <summary>
    /// 日志产生的堆栈
    /// </summary>
    public StackTraceElements stackTraceElements;

    /// <summary>
    /// 日志用户
    /// </summary>
    public UserElement userElement;

    /// <summary>
    /// 日志发布类型
    /// </summary>
    public PostElement postElement;

    /// <summary>
    /// log的元素集合
    /// </summary>
    public LogElements logElements;

    /// <summary>
    /// 初始化日志的数据
    /// </summary>
    /// <param name="type">日志的类型</param>
    /// <param name="logs">日志元素类的数组</param>
    /// <param name="stackTraceDatas">日志堆栈数据</param>
    public LogData(LEType type, LogElement[] logs, params StackTraceElement[] stackTraceDatas)
    {
        // User, time, elements and stack are all captured when the record is built, not when it is
        // sent.
        userElement = new UserElement();
        postElement = new PostElement(type);
        logElements = new LogElements(logs);
        stackTraceElements = new StackTraceElements(stackTraceDatas);
    }
}

/// <summary>
/// 错误日志数据类
/// </summary>
public class ErrorData : LogData
{
    /// <summary>
    /// 错误内容元素
    /// </summary>
    public ErrorElement errorElement;

    /// <summary>
    /// 日志数据类
    /// </summary>
    /// <param name="error">错误</param>
    /// <param name="logs">日志元素类的数组</param>
    /// <param name="stackTraceDatas">堆栈跟踪的数组</param>
    public ErrorData(Exception error, LogElement[] logs, params StackTraceElement[] stackTraceDatas) : base(LEType.Error, logs, stackTraceDatas)
    {
        // The base constructor runs first and already fixes the type as Error.
        errorElement = new ErrorElement(error);
    }
}

/// <summary>
/// debug日志数据类
/// </summary>
public class DebugData
{
    /// <summary>
    /// 日志产生的堆栈
    /// </summary>
    public StackTraceElements stackTraceElements;

    /// <summary>
    /// 日志用户
    /// </summary>
    public UserElement userElement;

    /// <summary>
    /// 日志发布类型
    /// </summary>
    public PostElement postElement;

    /// <summary>
    /// 打印在控制台的信息
    /// </summary>
    public DebugElement DebugElement;

    /// <summary>
    /// debug数据类
    /// </summary>
    /// <param name="objects">debug的输出数组</param>
    /// <param name="stackTraceDatas">debug的堆栈跟踪数据</param>
    public DebugData(object[] objects, params StackTraceElement[] stackTraceDatas)
    {
        // Same layout as LogData, but the payload is raw objects, not key/value elements.
        userElement = new UserElement();
        postElement = new PostElement(LEType.Debug);
        this.DebugElement = new DebugElement(objects);
        stackTraceElements = new StackTraceElements(stackTraceDatas);
    }
}
