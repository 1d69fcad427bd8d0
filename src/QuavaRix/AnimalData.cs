/*
 * Wraps a server Animal record with its blueprint row and derives whether the animal is ready.
 * State reads NotYet while its spawn time is still ahead of the server clock or the resident's
 * level is below the blueprint's LevLimit, and Normal otherwise. For example, with a LevLimit of
 * 5, a level 4 resident sees NotYet even for an animal created long ago. State is recomputed on
 * every read.
 */
using System;

namespace QuavaRix
{
    public class AnimalData
    {
        public enum AnimalState
        {
            NotYet = 0,
            Normal,
        }

        public AnimalData(QuavaRix.Animal animal)
        {
            this.InstanceID = new InstanceID(IdentifierType.Animal, animal.AnimalNo);
            AnimalRef = BlueprintStorage.Instance.Tables.Animal[animal.AnimalRef];
            CreatedAt = animal.CreatedAt;
        }

        public InstanceID InstanceID { get; private set; }
        public Blueprint.Animal AnimalRef { get; private set; }
        public InstanceID HabitatID { get; set; }
        public GridPos GridPos { get; set; }
        public DateTime CreatedAt { get; set; }

        public AnimalState State { get
            {
                if (CreatedAt > ManagerBase<NetworkManager>.Instance.Now  //스포닝한 시간.
                    || ManagerBase<DataManager>.Instance.GetResident().Level < AnimalRef.LevLimit)
                    return AnimalState.NotYet;
                return AnimalState.Normal;
            }
        }
    }
}
