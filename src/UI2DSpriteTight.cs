/*
 * Draws an NGUI widget from a Unity sprite's own triangle mesh rather than a rectangle, so tightly
 * packed sprites render only their outlined shape. OnFill scales the sprite's unit-space vertices
 * to the widget size, applies flip signs from FlipScalar and the optional fixed aspect, then
 * shifts them by the pivot, while the type property keeps the widget Simple.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/NGUI Unity2D Sprite (Tight)")]
public class UI2DSpriteTight : UI2DSprite {
    
	/// <summary>
	/// Logs a warning but keeps running when the sprite is not tightly packed.
	/// </summary>
	protected override void Awake(){
		base.Awake ();
		if (this.sprite2D != null) {
			if (!this.sprite2D.packed || this.sprite2D.packingMode != SpritePackingMode.Tight) {
				Debug.LogWarning (this.GetType () + " should generally only be used on tightly packed sprites!");
			}
		}
		if (this.type != Type.Simple) {
			this.type = Type.Simple;
			Debug.LogWarning (this.GetType() + " does not support complex sprite types! Forcing simple type.");
		}
	}
	
	public override void OnFill(List<Vector3> verts, List<Vector2> uvs, List<Color> cols) {
		Sprite s = this.sprite2D;
		if (s == null) {
			return;
		}

		Color colorOverlay = this.drawingColor;
		Vector2[] spriteUVs = s.uv;
		Vector2[] spriteVertices = s.vertices;
		ushort[] spriteTriangles = s.triangles;
		Vector2 uiBounds = new Vector2 (mWidth, mHeight);
		Vector2 spriteSize = FlipScalar;
		Rect spriteRect = s.rect;
		// Sprite vertices are in units, so multiplying by pixelsPerUnit gives pixels; with width
		// 200, rect width 100 and 100 pixels per unit, a vertex at x 0.5 maps to 100.
		Vector3 scale = (new Vector2 (uiBounds.x / spriteRect.width * spriteSize.x, uiBounds.y / spriteRect.height * spriteSize.y)) * s.pixelsPerUnit;
		// With a centre pivot (0.5, 0.5) the offset is zero; with (0, 0) it is minus half the
		// bounds, which moves the vertices up and right.
		Vector2 offset = (-uiBounds / 2f) + Vector2.Scale(uiBounds, pivotOffset);

		if (this.FixedAspect) {
			// Uses the smaller scale magnitude on both axes, then reapplies each axis's flip sign.
			float minScale = Mathf.Min (Mathf.Abs (scale.x), Mathf.Abs (scale.y));
			scale.x = minScale * spriteSize.x;
			scale.y = minScale * spriteSize.y;
		}

		for (int i = 0; i < spriteTriangles.Length; ++i) {
			ushort triangleIdx = spriteTriangles [i];
			Vector2 vertexPosition = Vector2.Scale(spriteVertices[triangleIdx], scale);
			Vector2 position = vertexPosition - offset;	// vertices of spite relative to sprite pivot position
			Vector2 vertexUV = spriteUVs[triangleIdx];
			Color vertexColor = mApplyGradient ? NGUITools.GammaToLinearSpace( Color.Lerp(mGradientBottom, mGradientTop, (vertexPosition.y + uiBounds.y * 0.5f) / uiBounds.y) * color ) : colorOverlay;
			
			verts.Add(position);
			uvs.Add(vertexUV);
			cols.Add(vertexColor);

			// The first vertex of each triangle is added twice, so each triangle yields four
			// vertices.
			if (i % 3 == 0){
				verts.Add(position);
				uvs.Add(vertexUV);
				cols.Add(vertexColor);
			}
		}

		if (onPostFill != null) 
		{
			onPostFill(this, verts.Count, verts, uvs, cols);
		}
	}

	private Vector2 FlipScalar {
		get {
			switch(mFlip) {
				case Flip.Horizontally: {
					return new Vector2(-1f, 1f);
				}
				case Flip.Vertically: {
					return new Vector2(1f, -1f);
				}
				case Flip.Both: {
					return new Vector2(-1f, -1f);
				}
				default: {
					return Vector2.one;
				} 
			}
		}
	}
	
	public override Type type {
		get {
			return Type.Simple;
		}
		set {
			if (base.type != Type.Simple) {
				base.type = Type.Simple;
			}
		}
	}
	
	private Nullable<bool> fixedAspect;
	protected bool FixedAspect {
		get {
			if (!fixedAspect.HasValue) {
				// Read once from the base class's private field through reflection, then cached.
				FieldInfo fi = this.GetType().BaseType.GetField("mFixedAspect", BindingFlags.Instance | BindingFlags.NonPublic);
				object value = fi.GetValue(this) as bool?;
	 			fixedAspect = (value == null) ? false : value as bool?;
			}
			return fixedAspect.Value;
		}
	}
}
