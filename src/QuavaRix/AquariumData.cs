/*
 * Extends building data with the aquarium's blueprint row, build time, build state and interior
 * data. Set builds the aquarium and interior IDs from the group and ref numbers and hands them to
 * the base Set. SetAquariumRefID then loads the blueprint row and copies its BGM.
 */
using QuavaRix.Blueprint;
using UnityEngine;

namespace QuavaRix {
    public class AquariumData : BuildingData {

        public Blueprint.Aquarium AquariumRef { get; private set; }
        public System.DateTime BuildAt { get; private set; }
        public AquariumState BuildingState { get; private set; }    //현재 건설상태.

        public AquariumInteriorData InteriorData { get; private set; }

        /// <summary> 건설중인 상태 </summary>
        public bool IsWaitForBuild() {
            // While the state is Build, exactly one of this and IsWaitForBuildComplete holds: a
            // BuildAt still in the server's future means waiting, and a BuildAt at or before Now
            // means ready to complete.
            return BuildingState == AquariumState.Build && BuildAt > ManagerBase<NetworkManager>.Instance.Now;
        }
        /// <summary> 건설 완료된 상태 </summary>
        public bool IsWaitForBuildComplete() {
            return BuildingState == AquariumState.Build && BuildAt <= ManagerBase<NetworkManager>.Instance.Now;
        }

        public AquariumData Set( int buildingGroupID, int buildingRefID, GrPos pos, Blueprint.Direction direction ) {
            Set( new InstanceID( IdentifierType.Aquarium, buildingGroupID ), new InstanceID( IdentifierType.AquariumInterior, buildingRefID ), pos, direction );

            SetAquariumRefID( buildingRefID );

            return this;
        }
        public void SetAquariumRefID(int buildingRefID) {
            SetInteriorId( buildingRefID );
            AquariumRef = BlueprintStorage.Instance.Tables.Aquarium[buildingRefID];
            BGM = AquariumRef.BGM;
        }
        public void SetBuildingState(System.DateTime buildAt, AquariumState state ) {
            BuildAt = buildAt;
            BuildingState = state;
        }
        public void SetInteriorData( AquariumInteriorData interiorData ) {
            InteriorData = interiorData;
        }
    }
}
