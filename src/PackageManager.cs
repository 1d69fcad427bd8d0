/*
 * Owns every package and advert controller for the loaded town. The create methods build a
 * controller, which spawns itself, and register it under its InstanceID. DestroyController
 * despawns and unregisters one controller, and ClearAll does this for all of them when the town
 * unloads. As a world-event listener, the manager resets the physics of all props when the current
 * town's scene is being prepared.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;

public class PackageManager : ManagerBase<PackageManager>, EventListener
{
    /// <summary>
    /// Both lists are keyed by InstanceID. The Find methods look entries up by key, while ClearAll
    /// and OnResetWorldPosition walk them by index.
    /// </summary>
    private KVList<InstanceID, PackageController>       packages = new KVList<InstanceID, PackageController>();
    private KVList<InstanceID, PackageAdvertController> packageAds = new KVList<InstanceID, PackageAdvertController>();

    public override void Awake()
    {
        // Registers for world events so that OnMessage receives SCENE_PREPARING.
        ManagerBase<WorldEventManager>.Instance.AddEventListener( this );
    }

    public override void UnloadTown()
    {
        ClearAll();
    }

    public PackageController CreateController( PackageData pData )
    {
        PackageController controller = new PackageController( pData );

        // The controller has already spawned in its constructor before it is registered here.
        packages.Add( controller.ID, controller );

        return controller;
    }

    public PackageAdvertController CreateAdvertController( GridPos gridPos )
    {
        PackageAdvertController controller = new PackageAdvertController( gridPos );

        packageAds.Add( controller.ID, controller );

        return controller;
    }

    public void DestroyController( InstanceID id )
    {
        // The id's type picks the list. An unknown type, or an id that is not registered, does
        // nothing, so a second call for the same id has no effect.
        if ( id.idType == IdentifierType.Package )
        {
            PackageController selController = FindController( id );
            if ( selController != null )
            {
                selController.Despawn();
                packages.Remove( id );
            }
        }
        else if ( id.idType == IdentifierType.PackageAdvert )
        {
            PackageAdvertController advertController = FindAdvertController( id );
            if ( advertController != null )
            {
                advertController.Despawn();
                packageAds.Remove( id );
            }
        }
    }
    
    private void ClearAll()
    {
        // Each controller is despawned before its list is emptied.
        for ( int i = 0; i < packages.Count; ++i )
        {
            packages[i].Value.Despawn();
        }

        packages.Clear();

        for ( int i = 0; i < packageAds.Count; ++i )
        {
            packageAds[i].Value.Despawn();
        }

        packageAds.Clear();
    }

    public PackageController FindController( InstanceID instanceID )
    {
        // An id of the wrong type returns null without a lookup; for example, an advert id passed
        // here gives null.
        if ( instanceID.idType == IdentifierType.Package )
        {
            PackageController ret = null;
            if ( packages.TryGetValue( instanceID, out ret ) )
                return ret;
        }

        return null;
    }

    public PackageAdvertController FindAdvertController( InstanceID instanceID )
    {
        if ( instanceID.idType == IdentifierType.PackageAdvert )
        {
            PackageAdvertController ret = null;
            if ( packageAds.TryGetValue( instanceID, out ret ) )
                return ret;
        }

        return null;
    }

    /// <summary>
    /// Re-runs physics for every package and advert.
    /// </summary>
    private void OnResetWorldPosition()
    {
        for ( int i = 0; i < packages.Count; ++i )
        {
            packages[i].Value.ResetPhysics();
        }

        for ( int i = 0; i < packageAds.Count; ++i )
        {
            packageAds[i].Value.ResetPhysics();
        }
    }

    public bool OnMessage( EventBase msg )
    {
        if ( msg is WorldEvent )
        {
            switch ( (E_WORLD_EVENT) msg.MsgType )
            {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    OutdoorSceneChangedEventArgs args = msg.GetParam( 0 ) as OutdoorSceneChangedEventArgs;
                    // Resets only when the scene being left belongs to the current town; for
                    // example, prevTownID 3 with town ID 3 resets, but prevTownID 4 does not. A
                    // missing parameter, or one of another type, is ignored.
                    if ( args != null && args.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID )
                    {
                        OnResetWorldPosition();
                    }
                    break;
            }
        }

        // Returns false for every message.
        return false;
    }
}
