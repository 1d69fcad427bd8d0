/*
 * Exception that carries a SystemResult and uses its logMessage as the exception message.
 */
using System;

public class SystemResultException : Exception
{
    public SystemResult SystemResult { get; private set; }

    public SystemResultException(SystemResult result)
        : base(result.logMessage)
    {
        this.SystemResult = result;
    }
}
