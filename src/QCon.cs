/*
 * Static logging front end tagged 12. Both Log overloads have empty bodies, and because they are
 * marked Conditional on ENABLE_LOG, calls to them compile only when that symbol is defined.
 * Warnings and errors, formatted first when arguments are given, go to Core.Debug with 12.
 */
using UnityEngine;

public class QCon 
{
    [System.Diagnostics.Conditional("ENABLE_LOG")]
    public static void Log(string message )
    {
    }

    [System.Diagnostics.Conditional("ENABLE_LOG")]
    public static  void Log( string format, params object[] args)
    {
    }

    public static  void LogWarning( string message )
    {
        Core.Debug.LogWarning( 12, message );
    }

    public static  void LogWarning( string format, params object[] args)
    {
        Core.Debug.LogWarning( 12, string.Format(format, args) );
    }

    public static  void LogError( string message )
    {
        Core.Debug.LogError( 12, message ); 
    }

    public static  void LogError( string format, params object[] args)
    {       
        Core.Debug.LogError( 12, string.Format(format, args) ); 
    }
}
