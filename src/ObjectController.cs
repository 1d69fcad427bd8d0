/*
 * Controllers for placed objects carry an ID and Loaded and Locked flags. The grid layer adds
 * position data and occupancy hooks that act only when loaded, and the outdoor layer loads,
 * places, frees and moves objects depending on whether the object's outdoor flag matches the
 * current scene.
 */
using Core;
using QuavaRix.Blueprint;

public class ObjectController
{
  protected InstanceID instanceID;
  public InstanceID ID {
    get { return instanceID; }
  }

  // 로드되지 않은 애완동물, 가축이 update 실행을 못 하도록 하고, 비용 절감하기
  bool locked;
  public bool Locked {
    get {return locked;}
    set {locked = value;}
  }

  bool        loaded;
  public bool Loaded {
    get {return loaded;}
    set {loaded = value;}
  }

  public virtual void ResetPhysics() {}
}

public class GridObjectController : ObjectController
{
  public const float FloatingHeight = 0.5f;

  protected PosLogicData pData;

  public PosLogicData GetPosData() {
    return pData;
  }

  bool placed = false;
  public bool Placed {
    get {
      return placed;
    }
    set {
      placed = value;
    }
  }

  public virtual void UpdatePhysics(bool floatingInPlaceMode) {}

  protected virtual void OnSetGridOccupant() {}
  protected virtual void OnUnsetGridOccupant() {}

  /// <summary>
  /// Occupancy is registered or cleared only for loaded objects; unloaded ones are skipped.
  /// </summary>
  public void SetGridOccupant() {
    if (Loaded)
      OnSetGridOccupant();
  }

  public void UnsetGridOccupant() {
    if (Loaded)
      OnUnsetGridOccupant();
  }

  public void SetOverlayRenderMode(bool on) {
    OnChangeOverlayRenderMode(on);
  }
  protected virtual void OnChangeOverlayRenderMode(bool enabled)
  {
  }
}

public class OutdoorGridObjectController : GridObjectController {
  public const float MinimumHeight = -1f;

  protected virtual void OnLoad()  {}
  protected virtual void OnFree()  {}
  protected virtual void OnPlace() {}
  protected virtual void OnUnplace() {}

  /// <summary>
  /// Loads and places only when not yet loaded and the object belongs to the current indoor or
  /// outdoor scene; otherwise it does nothing.
  /// </summary>
  public void Spawn() {
    // 스폰여부를 모델이 가지고 있다.
    if (!Loaded &&
        ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor) {
      OnLoad();
      OnPlace();
    }
  }

  /// <summary>
  /// Unplaces before freeing, the reverse of Spawn's order.
  /// </summary>
  public void Despawn() {
    // 메모리에서 없앤다.
    if (Loaded) {
      OnUnplace();
      OnFree();
    }
  }

  /// <summary>
  /// Unplaces at the old position first; after the move, an object whose outdoor flag no longer
  /// matches the scene is freed instead of placed.
  /// </summary>
  public void Relocate(GridPos localGridPos) {
    OnUnplace();

    pData.SetGridPos(localGridPos);

    if (ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor)
      OnPlace();
    else
      OnFree();
  }

  public void Relocate(GridPos localGridPos, Direction direction) {
    OnUnplace();

    pData.SetGridPos(localGridPos);
    pData.SetDirection(direction);

    if (ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor)
      OnPlace();
    else
      OnFree();
  }

  /// <summary>
  /// Same condition and steps as Spawn.
  /// </summary>
  public override void ResetPhysics() {
    if (!Loaded &&
        ManagerBase<DataManager>.Instance.IsOutdoor() == pData.IsOutdoor) {
      OnLoad();
      OnPlace();
    }
  }
}
