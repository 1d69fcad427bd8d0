/*
 * Keeps every TreeController for the loaded town, keyed by tree ID, and listens for world events.
 * Key 0 holds a controller without an ID yet; CreateController reuses it and moves it to the real
 * key. Unloading the town despawns and drops all controllers, and a scene change back into the
 * same town resets their physics.
 */
using UnityEngine;
public class TreeManager : ManagerBase<TreeManager>, EventListener {
    private KVList<long, TreeController> trees;

    public TreeManager() {}

    public override void Awake() {
        this.trees = new KVList<long, TreeController>();
        WorldEventManager.Instance.AddEventListener(this);
    }

    public override void UnloadTown() {
        this.ClearAll();
    }

    /// <summary>
    /// If a controller is stored under key 0, it is reused rather than a new one being built: for
    /// example, a sprout registered under 0 gets ID 42, its data and position are updated, and its
    /// entry moves from key 0 to key 42.
    /// </summary>
    public TreeController CreateController(TreeData lData) {
        var ctrl = this.FindController(0);
        if (ctrl == null) {
            ctrl = new TreeController(lData);
            this.trees.Add(lData.ID, ctrl);
        } else {
            ctrl.SetInstanceID(lData.ID);
            ctrl.SetData(lData);
            ctrl.Relocate(lData.GridPos);
            this.trees.Remove(0);
            this.trees.Add(lData.ID, ctrl);
        }
        return ctrl;
    }

    public void DestroyController(long id) {
        var ctrl = this.FindController(id);
        if (ctrl != null) {
            ctrl.Despawn();
            this.trees.Remove(id);
        }
    }

    /// <summary>
    /// Despawns each controller before clearing the list so no scene objects are left behind.
    /// </summary>
    void ClearAll() {
        for (int idx = 0; idx < this.trees.Count; idx++) {
            this.trees[idx].Value.Despawn();
        }
        this.trees.Clear();
    }

    public TreeController FindController(long id) {
        TreeController val = null;
        if (this.trees.TryGetValue(id, out val)) {
            return val;
        }
        return null;
    }

    public TreeController FindController(InstanceID instanceID) {
        if (instanceID.idType == IdentifierType.Tree) {
            return this.FindController(instanceID.id);
        }
        return null;
    }

    /// <summary>
    /// Returns the first controller, in list order, whose tree reference has that ID.
    /// </summary>
    public TreeController FindControllerByRefID(int refID) {
        foreach (var pair in this.trees) {
            if (pair.Value.GetData().TreeRef.ID == refID) {
                return pair.Value;
            }
        }
        return null;
    }

    public TreeController FindController(Core.Func<TreeController, bool> cond) {
        foreach (var pair in this.trees) {
            if (cond(pair.Value)) {
                return pair.Value;
            }
        }
        return null;
    }

    private void OnResetWorldPosition() {
        for (var i = 0; i < this.trees.Count; i++) {
            this.trees[i].Value.ResetPhysics();
        }
    }

    /// <summary>
    /// Resets physics only when the scene being prepared comes from the current town; the method
    /// always returns false.
    /// </summary>
    public bool OnMessage(EventBase msg) {
        if (msg is WorldEvent) {
            var eventType = (E_WORLD_EVENT) msg.MsgType;
            switch (eventType) {
                case E_WORLD_EVENT.SCENE_PREPARING:
                    var args = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                    if (args != null && args.prevTownID == DataManager.Instance.GetTown().ID) {
                        this.OnResetWorldPosition();
                    }
                    break;
            }
        }
        return false;
    }
}
