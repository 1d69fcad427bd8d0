// Stands in for NGUI's UISpriteData: the rectangle, borders and paddings of one sprite of an atlas.
public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}
