/*
 * Tab and 3D cue enums; UITabs.Max equals the nine tabs before it.
 */
using UnityEngine;

public enum UITabs { Storage, Props, FieldProps, ArtifactShop, Social, Furniture, RoadShopSell, Chat, MyInfo, Max }

public enum UI3D { ActionCue, QuestCue, }
