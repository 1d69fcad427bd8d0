/*
 * Holds a placed artifact's ID, blueprint row and grid placement; NamePlateData adds a description
 * string on top.
 */
using QuavaRix.Blueprint;
using UnityEngine;

namespace QuavaRix {
    public class ArtifactData {

        public long ArtifactID { get; private set; }
        public Artifact ArtifactRef { get; private set; }
        public GridPos GridPos { get; private set; }
        public Blueprint.Direction Direction { get; private set; }

        public void Set(long artifactID, int decoRefID) {
            ArtifactID = artifactID;
            ArtifactRef = BlueprintStorage.Instance.Tables.Artifact[decoRefID];
        }
        public void SetPos( GrPos pos, Blueprint.Direction direction ) {
            // Both coordinates of the GrPos go through an int cast to form the GridPos, so any
            // fractional part is dropped.
            GridPos = new GridPos( (int)pos.X, (int)pos.Y );
            Direction = direction;
        }
    }

    /// <summary> 팻말 </summary>
    public class NamePlateData : ArtifactData {

        public string NamePlateDesc { get; private set; }

        public void SetNamePlateDesc( string desc ) {
            NamePlateDesc = desc;
        }
    }
}
