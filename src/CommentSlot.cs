/*
 * Shows a comment bubble. Start applies the configured depth and text, then UpdateLayout sizes the
 * background to the printed text plus margins, places it at random unless staticPos is set, and
 * fits the click collider to the same size.
 */
using UnityEngine;
using Core;

public class CommentSlot : WidgetBase {

	/// <summary>
	/// Bounds for the bubble's horizontal extent; its centre is chosen so that the whole width
	/// stays inside them.
	/// </summary>
	private const int	LeftMin		= -270;
	private const int	RightMin	= 430;
	private const float	MarginX		= 20f;
	private const float	MarginY		= 40f;

	public string	strComment;
	public int		depth;
	public long		avatarId;
	public bool		staticPos;

	private UISprite	commentBG;
	private UILabel		labelComment;

	protected override void Start() {
		base.Start();

		commentBG			= transform.Find("BG").GetComponent<UISprite>();
		labelComment		= transform.Find("BG/Comment").GetComponent<UILabel>();

		commentBG.depth		= depth;
		// One level above the background so the text draws on top.
		labelComment.depth	= depth + 1;
		labelComment.text	= strComment;

		UpdateLayout();
	}

	private void UpdateLayout() {
		Vector2 printedSize	= labelComment.printedSize;
		Vector2 bgSize		= new Vector2(printedSize.x + MarginX, printedSize.y + MarginY);

		commentBG.width		= (int)bgSize.x;
		commentBG.height	= (int)bgSize.y;

		if(!staticPos) {
			// Integer Random.Range excludes its maximum. For a width of 200, x falls in -170 to
			// 329 and y in -30 to 169.
			int x = Random.Range(commentBG.width / 2 + LeftMin, RightMin - commentBG.width / 2);
			int y = Random.Range(-30, 170);
			transform.localPosition = new Vector3(x, y, 0f);
		}

		BoxCollider2D boxCollider = transform.Find("BG").GetComponent<BoxCollider2D>();
		boxCollider.size = bgSize;
	}

	public void OnClickInfo() {
		// An id of 0 or the player's own avatar opens nothing.
		if(avatarId != 0 && ManagerBase<DataManager>.Instance.GetMyAvatarID() != avatarId) {
			ManagerBase<UIManager>.Instance.ShowAvatarInfo(avatarId);
		}
	}

}
