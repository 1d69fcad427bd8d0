/*
 * Resolves named layers to indices once and combines them into layer bit masks. All of the work
 * happens in the static constructor, which runs before the first use of any member, and the
 * results are kept in public static fields. Each mask sets bit n for layer n, so if ground were
 * layer 8, maskForGround would be 1 << 8 = 256.
 */
using UnityEngine;

public static class LayerDef
{
	static LayerDef()
	{
        // LayerMask.NameToLayer returns -1 for a name the project does not define. C# uses only
        // the low five bits of a shift count, so shifting by -1 would set bit 31 for that layer.
        ground = LayerMask.NameToLayer("Ground");
        water = LayerMask.NameToLayer("Water");
        touchable = LayerMask.NameToLayer("Touchable");
        collision_touchable = LayerMask.NameToLayer("Collision_Touchable");

        collision = LayerMask.NameToLayer("Collision");
        stackable = LayerMask.NameToLayer("Stackable");
        mountable = LayerMask.NameToLayer("Mountable");
        mountable_stackable = LayerMask.NameToLayer("Mountable_Stackable");
        stackable_touchable = LayerMask.NameToLayer("Stackable_Touchable");
        mountable_stackable_touchable = LayerMask.NameToLayer("Mountable_Stackable_Touchable");

        place_selected = LayerMask.NameToLayer("Place_Selected");
        overlay = LayerMask.NameToLayer("Overlay");
        overlay_touchable = LayerMask.NameToLayer("Overlay_Touchable");

        

        // The GUI masks call NameToLayer directly because the gui, guiHud and guiOverlay fields
        // are assigned only at the end of this constructor.
        maskForGUI = (1 << LayerMask.NameToLayer("GUI")) | (1 << LayerMask.NameToLayer("GUIPhysics")) | (1 << LayerMask.NameToLayer("GUIHud")) | (1 << LayerMask.NameToLayer("GUIOverlay"));

        maskForTouch = (1 << touchable) | (1 << collision_touchable)
                        | (1 << stackable_touchable) | (1 << mountable_stackable_touchable)
                        | (1 << place_selected) | (1 << overlay_touchable);
        maskForHUD = 1 << LayerMask.NameToLayer("GUIHud");
        // maskForProp must be built before the masks below that include it. Moving those lines
        // above this one would fold in a zero mask.
        maskForProp = (1 << collision) | (1 << mountable) | (1 << stackable) | (1 << mountable_stackable)
                        | (1 << collision_touchable) | (1 << stackable_touchable) | (1 << mountable_stackable_touchable);
        maskForWater = 1 << water;
        maskForGround = 1 << ground;
        // maskForGroundHeight and maskForAllCollision are built from the same layers (ground,
        // water and every prop layer), so the two hold equal values.
        maskForGroundHeight = (1 << ground) | (1 << water) | maskForProp;
        maskForTouchMove = (1 << ground) | (1 << water) | (1 << mountable) | (1 << mountable_stackable) | (1 << stackable_touchable) | (1 << mountable_stackable_touchable);
        maskForMoveCollision = (1 << ground) | maskForProp;
        maskForMovePathCollision = (1 << ground) | (1 << collision) | (1 << collision_touchable);
        // maskForAllPathCollision reuses this mask, so it covers ground, water and the three
        // mountable layers.
        maskForMountableCollision = (1 << ground ) | (1 << mountable) | (1 << mountable_stackable) | (1 << mountable_stackable_touchable);
        maskForAllCollision = (1 << ground) | (1 << water) | maskForProp;
        maskForAllPathCollision = (1 << ground ) | (1 << water) | maskForMountableCollision;
        maskForPlaceHang = (1 << ground) | (1 << collision);
        maskForPlace = (1 << ground);

		character = LayerMask.NameToLayer("Character");
		gui = LayerMask.NameToLayer("GUI");
		guiHud = LayerMask.NameToLayer("GUIHud");
		gui3D = LayerMask.NameToLayer("GUI3D");
		guiOverlay = LayerMask.NameToLayer("GUIOverlay");
	}

	public static int ground;
	public static int water;
	public static int touchable;
	public static int collision_touchable;

	public static int collision;
	public static int mountable;
	public static int stackable;
	public static int mountable_stackable;
	public static int stackable_touchable;
	public static int mountable_stackable_touchable;

	public static int place_selected;
	public static int overlay;
	public static int overlay_touchable;

	public static int character;
	public static int gui;
	public static int guiHud;
	public static int gui3D;
	public static int guiOverlay;

	/// <summary>
	/// The constructor never assigns maskForNone, so it keeps the 0 from this initializer.
	/// </summary>
	public static int maskForNone = 0;
	public static int maskForGUI;
	public static int maskForTouch;

	public static int maskForHUD;
	public static int maskForProp;
	public static int maskForWater;
	public static int maskForGround;
	public static int maskForGroundHeight;
	public static int maskForTouchMove;
	public static int maskForMoveCollision;
	public static int maskForMovePathCollision;
	public static int maskForMountableCollision;
	public static int maskForAllCollision;
	public static int maskForAllPathCollision;
	public static int maskForPlaceHang;
	public static int maskForPlace;
}
