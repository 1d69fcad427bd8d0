/*
 * Defines result objects that pair a SystemResultCode with an optional log message. The subclasses
 * add a user message, a caught exception, or a status code, message and URL from the hub service.
 * Callers inspect resultCode and then read whatever extra fields the concrete type carries.
 */
using System;
using UnityEngine.Networking;

public class SystemResult
{
    public SystemResult(SystemResultCode resultCode)
    {
        this.resultCode = resultCode;
    }
    public SystemResult(SystemResultCode resultCode, string logMessage)
    {
        this.resultCode = resultCode;
        this.logMessage = logMessage;
    }

    public SystemResultCode resultCode;
    public string logMessage;

    /// <summary>
    /// A single shared instance; any change to its fields is seen by every holder.
    /// </summary>
    public static SystemResult Success = new SystemResult(SystemResultCode.Success);
}

public class SystemResultWithMessage : SystemResult
{
    /// <summary>
    /// The message goes into its own field and does not reach the base logMessage.
    /// </summary>
    public SystemResultWithMessage(SystemResultCode resultCode, string message) : base(resultCode)
    {
        this.message = message;
    }
    public string message;
}

public class SystemResultWithException : SystemResult
{
    public SystemResultWithException(SystemResultCode resultCode, System.Exception e) : base(resultCode)
    {
        this.exception = e;
    }
    /// <summary>
    /// This overload keeps both the exception and a logMessage on the base.
    /// </summary>
    public SystemResultWithException(SystemResultCode resultCode, System.Exception e, string logMessage) : base(resultCode, logMessage)
    {
        this.exception = e;
    }

    public System.Exception exception;
}

public class SystemResultOnCylarixHub: SystemResult
{
    /// <summary>
    /// Without the url argument, url stays null and logMessage is not set.
    /// </summary>
    public SystemResultOnCylarixHub(SystemResultCode resultCode, int statusCode, string message) : base(resultCode)
    {
        this.statusCode = statusCode;
        this.message = message;
    }
    public SystemResultOnCylarixHub(SystemResultCode resultCode, int statusCode, string message, string url) : base(resultCode)
    {
        this.statusCode = statusCode;
        this.message = message;
        this.url = url;
    }

    public int statusCode;
    public string message;
    public string url;
}
