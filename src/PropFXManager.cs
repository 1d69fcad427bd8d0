/*
 * Keeps prop effects grouped by their coordination key and, while not paused and outdoors, makes
 * sure each group with registered members has one playing. Effects register with JoinCoordination
 * and leave with UnjoinCoordination. Every ten seconds Update picks one random candidate for each
 * group that has none active, marks it active and plays it. Pause stops and forgets all active
 * effects until Resume, which Start calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropFXManager : ManagerBase<PropFXManager>, IUpdatable {
    bool paused;
    /// <summary>
    /// Every registered effect per key, whether playing or not; actives holds only those this
    /// manager has started.
    /// </summary>
    Dictionary<string, List<TraitPropFX>> candidates = new Dictionary<string, List<TraitPropFX>>();
    Dictionary<string, List<TraitPropFX>> actives = new Dictionary<string, List<TraitPropFX>>();
    /// <summary>
    /// Time of the last coordination pass; it starts at zero, so the first pass runs once
    /// RealTime.time exceeds ten.
    /// </summary>
    float checkAt;

    public override void Start() {
        Resume();
    }

    public override void UnloadTown() {
        candidates.Clear();
        actives.Clear();
    }

    public void JoinCoordination(TraitPropFX traitPropFX) {
        string coordKey = traitPropFX.coordKey;
        if (string.IsNullOrEmpty(coordKey)) {
            DCon.LogError("CoordKey is empty: " + traitPropFX.name);
            return;
        }
        List<TraitPropFX> propFXs;
        if (!candidates.TryGetValue(coordKey, out propFXs)) {
            propFXs = new List<TraitPropFX>();
            candidates.Add(coordKey, propFXs);
        }
        propFXs.Add(traitPropFX);
    }

    public void UnjoinCoordination(TraitPropFX traitPropFX) {
        string coordKey = traitPropFX.coordKey;
        if (string.IsNullOrEmpty(coordKey)) {
            DCon.LogError("CoordKey is empty: " + traitPropFX.name);
            return;
        }
        // Dropping the effect from actives first lets its group pick a new member on the next
        // pass.
        SetInactive(traitPropFX);

        List<TraitPropFX> propFXs;
        if (!candidates.TryGetValue(coordKey, out propFXs)) {
            propFXs = new List<TraitPropFX>();
            candidates.Add(coordKey, propFXs);
        }
        propFXs.Remove(traitPropFX);
    }

    public void SetActive(TraitPropFX traitPropFX) {
        string coordKey = traitPropFX.coordKey;
        List<TraitPropFX> propFXs;
        if (!actives.TryGetValue(coordKey, out propFXs)) {
            propFXs = new List<TraitPropFX>();
            actives.Add(coordKey, propFXs);
        }
        propFXs.Add(traitPropFX);
    }

    public void SetInactive(TraitPropFX traitPropFX) {
        string coordKey = traitPropFX.coordKey;
        List<TraitPropFX> propFXs;
        if (actives.TryGetValue(coordKey, out propFXs)) {
            propFXs.Remove(traitPropFX);
        }
    }

    public void Pause() {
        paused = true;
        foreach (var keyValue in actives) {
            for (int i = 0; i < keyValue.Value.Count; ++i) {
                keyValue.Value[i].Stop();
            }
        }
        // After Resume, every group with candidates counts as idle and gets a fresh pick.
        actives.Clear();
    }

    public void Resume() {
        paused = false;
    }

    void CoordinateCandidates() {
        foreach (var keyValue in candidates) {
            string coordKey = keyValue.Key;
            if (keyValue.Value.Count > 0) {
                List<TraitPropFX> actives;
                // A group counts as idle with no list or an empty one; with three candidates, the
                // integer Random.Range(0, 3) yields 0, 1 or 2.
                if (!this.actives.TryGetValue(coordKey, out actives) || actives.Count == 0) {
                    int index = Random.Range(0, keyValue.Value.Count);
                    TraitPropFX candidate = keyValue.Value[index];
                    SetActive(candidate);
                    candidate.Play();
                }
            }
        }
    }

    public void Update() {
        if (paused) return;
        if (!DataManager.Instance.IsOutdoor()) return;
        // With checkAt at 5 and the time at 15.5, the gap of 10.5 triggers a pass.
        if (RealTime.time - checkAt > 10f) {
            CoordinateCandidates();
            checkAt = RealTime.time;
        }
    }
}
