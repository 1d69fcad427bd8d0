/*
 * Static logging front end tagged 0. Its four Log overloads, two of which also take a console
 * index, have empty bodies and are marked Conditional on ENABLE_LOG, so calls to them compile only
 * when that symbol is defined. Warnings and errors go to Core.Debug with 0 as the first argument.
 */
using UnityEngine;

public class DCon 
{
    [System.Diagnostics.Conditional("ENABLE_LOG")]
    public static void Log( string message )
    {
    }

    [System.Diagnostics.Conditional("ENABLE_LOG")]
    public static  void Log( string format, params object[] args)
    {
    }

    [System.Diagnostics.Conditional("ENABLE_LOG")]
    public static void Log(int consoleIndex, string message)
    {
    }

    [System.Diagnostics.Conditional("ENABLE_LOG")]
    public static void Log(int consoleIndex, string format, params object[] args)
    {
    }

    public static  void LogWarning( string message )
    {
        Core.Debug.LogWarning( 0, message );
    }

    public static  void LogWarning( string format, params object[] args)
    {
        Core.Debug.LogWarning( 0, string.Format(format, args) );
    }

    public static  void LogError( string message )
    {       

        Core.Debug.LogError( 0, message ); 
    }

    public static  void LogError( string format, params object[] args)
    {       
        Core.Debug.LogError( 0, string.Format(format, args) ); 
    }
}
