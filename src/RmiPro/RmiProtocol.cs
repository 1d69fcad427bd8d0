/*
 * Declares twenty RmiID constants numbered 1001 to 1020, grouped as emotion, position, sit, lie,
 * play, dice, fishing and state actions, and collects them in one array; the Marshaler subclass
 * adds only an empty constructor.
 */
using Nettention.Proud;
using Core.Utility;


namespace RmiPro
{
	using QuavaRix;

	// message stub
	public class Marshaler : Nettention.Proud.Marshaler
	{
		/// <summary>
		/// Nothing else is declared here, so all marshaling behaviour is inherited from the base
		/// class.
		/// </summary>
		public Marshaler(){     }
	}
		
    // Rmi id 
    internal class Common
    {
        /// <summary>
        /// Ids run consecutively from 1001 with no gaps; a new id takes the next free number and
        /// must also be added to RmiIDList by hand.
        /// </summary>
        public const RmiID Emotion = (RmiID)1001;
        public const RmiID PositionSpawn = (RmiID)1002;
        public const RmiID PositionMove = (RmiID)1003;

        public const RmiID FurnitureSit = (RmiID)1004;
        public const RmiID FieldDecoSit = (RmiID)1005;
        public const RmiID FacilitySit = (RmiID)1006;
        public const RmiID Unsit = (RmiID)1007;

        public const RmiID FurnitureLie = (RmiID)1008;
        public const RmiID FieldDecoLie = (RmiID)1009;
        public const RmiID FacilityLie = (RmiID)1010;
        public const RmiID Unlie = (RmiID)1011;

        public const RmiID FurniturePlay = (RmiID)1012;
        public const RmiID FieldDecoPlay = (RmiID)1013;
        public const RmiID FacilityPlay = (RmiID)1014;
        public const RmiID Unplay = (RmiID)1015;

        public const RmiID FurnitureDice = (RmiID)1016;
        public const RmiID FieldDecoDice = (RmiID)1017;
        public const RmiID FacilityDice = (RmiID)1018;

        public const RmiID PondFishing = (RmiID)1019;

        public const RmiID UpdateState = (RmiID)1020;

		/// <summary>
		/// Lists every constant above once, in ascending id order.
		/// </summary>
		public static RmiID[] RmiIDList = new RmiID[]
		{
			Emotion,
			PositionSpawn,
			PositionMove,
			FurnitureSit,
			FieldDecoSit,
			FacilitySit,
			Unsit,
			FurnitureLie,
			FieldDecoLie,
			FacilityLie,
			Unlie,
			FurniturePlay,
			FieldDecoPlay,
			FacilityPlay,
			Unplay,
			FurnitureDice,
			FieldDecoDice,
			FacilityDice,
			PondFishing,
			UpdateState
		};
    }
}
