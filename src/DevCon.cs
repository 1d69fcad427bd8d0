/*
 * Static logging front end tagged 10, which the command executor reports through. Its Log
 * overloads have empty bodies and no Conditional mark, so calls to them compile but do nothing;
 * warnings and errors reach Core.Debug with 10.
 */
using UnityEngine;

public class DevCon
{
    public static void Log( string message )
    {
    }

    public static  void Log( string format, params object[] args)
    {
    }

    public static  void LogWarning( string message )
    {
        Core.Debug.LogWarning( 10, message );
    }

    public static  void LogWarning( string format, params object[] args)
    {
        Core.Debug.LogWarning( 10, string.Format(format, args) );
    }

    public static  void LogError( string message )
    {       

        Core.Debug.LogError( 10, message ); 
    }

    public static  void LogError( string format, params object[] args)
    {       
        Core.Debug.LogError( 10, string.Format(format, args) ); 
    }
}
