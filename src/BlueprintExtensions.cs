/*
 * Extension methods that turn a gameplay record from QuavaRix.Blueprint into the matching
 * localized record from QuavaRix.Blueprint.L10N. Each overload indexes one per-type table under
 * BlueprintStorage.Instance.Tables.L10N with a single key taken from the record, so
 * BlueprintStorage.Instance and its L10N tables must already be in place before any call. Most
 * overloads use ID as the key, while BingoMission, ChanceShop and LevelChanceShop use their own
 * key fields. The only state the overloads share is that storage singleton.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using QuavaRix.Blueprint.L10N;

/// <summary>
/// The static type of the receiver picks the overload, so each record type needs its own method,
/// and a record type without an overload here has no L10N() call.
/// </summary>
public static class BlueprintExtensions {
	/// <summary>
	/// A null record still reaches the body of an extension method, and reading record.ID then
	/// throws NullReferenceException before any table is touched.
	/// </summary>
	public static QuavaRix.Blueprint.L10N.Achievement L10N (this QuavaRix.Blueprint.Achievement record) {
		// The storage is reached through Instance on every call, and this class keeps no copy of
		// the tables. For tables built like those in l10n_blueprints.cs, an ID with no entry gives
		// null rather than throwing, and the caller has to test for it. A table whose Records was
		// never read or assigned fails inside its indexer.
		return BlueprintStorage.Instance.Tables.L10N.Achievement[record.ID];
	}

	/// <summary>
	/// Both namespaces are imported, so a short name like Animal would be ambiguous. The fully
	/// qualified names keep the returned L10N type apart from the record type of the same name.
	/// </summary>
	public static QuavaRix.Blueprint.L10N.Animal L10N (this QuavaRix.Blueprint.Animal record) {
		return BlueprintStorage.Instance.Tables.L10N.Animal[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Aquarium L10N (this QuavaRix.Blueprint.Aquarium record) {
		return BlueprintStorage.Instance.Tables.L10N.Aquarium[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Artifact L10N (this QuavaRix.Blueprint.Artifact record) {
		return BlueprintStorage.Instance.Tables.L10N.Artifact[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.BeautyShop L10N (this QuavaRix.Blueprint.BeautyShop record) {
		return BlueprintStorage.Instance.Tables.L10N.BeautyShop[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.BingoMission L10N (this QuavaRix.Blueprint.BingoMission record) {
		// The key here is record.No: with No = 12 the lookup is L10N.BingoMission[12], and no
		// other field of the record affects which entry is returned.
		return BlueprintStorage.Instance.Tables.L10N.BingoMission[record.No];
	}

	public static QuavaRix.Blueprint.L10N.ChanceShop L10N (this QuavaRix.Blueprint.ChanceShop record) {
		// ChanceShop records are matched through ChanceShopID, so the localized table's keys must
		// line up with that field's values.
		return BlueprintStorage.Instance.Tables.L10N.ChanceShop[record.ChanceShopID];
	}

	public static QuavaRix.Blueprint.L10N.ChatChannel L10N (this QuavaRix.Blueprint.ChatChannel record) {
		return BlueprintStorage.Instance.Tables.L10N.ChatChannel[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.ClothCollection L10N (this QuavaRix.Blueprint.ClothCollection record) {
		return BlueprintStorage.Instance.Tables.L10N.ClothCollection[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Crop L10N (this QuavaRix.Blueprint.Crop record) {
		return BlueprintStorage.Instance.Tables.L10N.Crop[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Dweller L10N (this QuavaRix.Blueprint.Dweller record) {
		return BlueprintStorage.Instance.Tables.L10N.Dweller[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Emotion L10N (this QuavaRix.Blueprint.Emotion record) {
		return BlueprintStorage.Instance.Tables.L10N.Emotion[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Equipment L10N (this QuavaRix.Blueprint.Equipment record) {
		return BlueprintStorage.Instance.Tables.L10N.Equipment[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.FacebookFriendReward L10N (this QuavaRix.Blueprint.FacebookFriendReward record) {
		return BlueprintStorage.Instance.Tables.L10N.FacebookFriendReward[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Facility L10N (this QuavaRix.Blueprint.Facility record) {
		return BlueprintStorage.Instance.Tables.L10N.Facility[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Factory L10N (this QuavaRix.Blueprint.Factory record) {
		return BlueprintStorage.Instance.Tables.L10N.Factory[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Fame L10N (this QuavaRix.Blueprint.Fame record) {
		return BlueprintStorage.Instance.Tables.L10N.Fame[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.FAQ L10N (this QuavaRix.Blueprint.FAQ record) {
		return BlueprintStorage.Instance.Tables.L10N.FAQ[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Farm L10N (this QuavaRix.Blueprint.Farm record) {
		return BlueprintStorage.Instance.Tables.L10N.Farm[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Fish L10N (this QuavaRix.Blueprint.Fish record) {
		return BlueprintStorage.Instance.Tables.L10N.Fish[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Furniture L10N (this QuavaRix.Blueprint.Furniture record) {
		return BlueprintStorage.Instance.Tables.L10N.Furniture[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.FurnitureCollection L10N (this QuavaRix.Blueprint.FurnitureCollection record) {
		return BlueprintStorage.Instance.Tables.L10N.FurnitureCollection[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.House L10N (this QuavaRix.Blueprint.House record) {
		return BlueprintStorage.Instance.Tables.L10N.House[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Laboratory L10N (this QuavaRix.Blueprint.Laboratory record) {
		return BlueprintStorage.Instance.Tables.L10N.Laboratory[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.LevelChanceShop L10N (this QuavaRix.Blueprint.LevelChanceShop record) {
		// LevelChanceShop is looked up by LevelChanceShopLv, so two records with the same value of
		// that field get the same localized record back.
		return BlueprintStorage.Instance.Tables.L10N.LevelChanceShop[record.LevelChanceShopLv];
	}

	public static QuavaRix.Blueprint.L10N.Livestock L10N (this QuavaRix.Blueprint.Livestock record) {
		return BlueprintStorage.Instance.Tables.L10N.Livestock[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Mail L10N (this QuavaRix.Blueprint.Mail record) {
		return BlueprintStorage.Instance.Tables.L10N.Mail[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Npc L10N (this QuavaRix.Blueprint.Npc record) {
		return BlueprintStorage.Instance.Tables.L10N.Npc[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.QuestGuide L10N (this QuavaRix.Blueprint.QuestGuide record) {
		return BlueprintStorage.Instance.Tables.L10N.QuestGuide[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Posy L10N (this QuavaRix.Blueprint.Posy record) {
		return BlueprintStorage.Instance.Tables.L10N.Posy[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Ranch L10N (this QuavaRix.Blueprint.Ranch record) {
		return BlueprintStorage.Instance.Tables.L10N.Ranch[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.RandomBox L10N (this QuavaRix.Blueprint.RandomBox record) {
		return BlueprintStorage.Instance.Tables.L10N.RandomBox[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Shellfish L10N (this QuavaRix.Blueprint.Shellfish record) {
		return BlueprintStorage.Instance.Tables.L10N.Shellfish[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Shop L10N (this QuavaRix.Blueprint.Shop record) {
		return BlueprintStorage.Instance.Tables.L10N.Shop[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Site L10N (this QuavaRix.Blueprint.Site record) {
		return BlueprintStorage.Instance.Tables.L10N.Site[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.SlotBuilding L10N (this QuavaRix.Blueprint.SlotBuilding record) {
		return BlueprintStorage.Instance.Tables.L10N.SlotBuilding[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Specialty L10N (this QuavaRix.Blueprint.Specialty record) {
		return BlueprintStorage.Instance.Tables.L10N.Specialty[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Stuff L10N (this QuavaRix.Blueprint.Stuff record) {
		return BlueprintStorage.Instance.Tables.L10N.Stuff[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.TargetAction L10N (this QuavaRix.Blueprint.TargetAction record) {
		return BlueprintStorage.Instance.Tables.L10N.TargetAction[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.ThemeShop L10N (this QuavaRix.Blueprint.ThemeShop record) {
		return BlueprintStorage.Instance.Tables.L10N.ThemeShop[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Ticket L10N (this QuavaRix.Blueprint.Ticket record) {
		return BlueprintStorage.Instance.Tables.L10N.Ticket[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.TimeOrder L10N (this QuavaRix.Blueprint.TimeOrder record) {
		return BlueprintStorage.Instance.Tables.L10N.TimeOrder[record.ID];
	}

	public static QuavaRix.Blueprint.L10N.Tree L10N (this QuavaRix.Blueprint.Tree record) {
		return BlueprintStorage.Instance.Tables.L10N.Tree[record.ID];
	}

	/// <summary>
	/// The last overload follows the same ID pattern as the rest. A new record type needs both a
	/// table under Tables.L10N and an overload like this one.
	/// </summary>
	public static QuavaRix.Blueprint.L10N.WareHouse L10N (this QuavaRix.Blueprint.WareHouse record) {
		return BlueprintStorage.Instance.Tables.L10N.WareHouse[record.ID];
	}
}
