// Stands in for NGUI's UILabel: a widget showing text, holding its text, colours and effect.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	Effect mEffectStyle = Effect.None;
	Color mEffectColor = Color.black;
	Vector2 mEffectDistance = Vector2.one;
	[SerializeField] int mMaxLineCount = 0;
	int mFontSize = 16;
	NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	Overflow mOverflow = Overflow.ShrinkContent;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

	/// <summary>
	/// Size of the printed text, estimated from the font size: no glyphs are measured.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string[] lines = NGUIText.StripSymbols(mText).Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
			// Each character counts as half the font size wide and each line as one font size
			// tall, so "abcd" at size 16 gives 32 x 16; NGUI's label measures the text through its
			// font instead.
			return new Vector2(longest * mFontSize * 0.5f, lines.Length * mFontSize);
		}
	}

	public override void MakePixelPerfect()
	{
		Vector2 size = printedSize;
		SetDimensions(Mathf.Max(minWidth, Mathf.CeilToInt(size.x)), Mathf.Max(minHeight, Mathf.CeilToInt(size.y)));
	}
}
