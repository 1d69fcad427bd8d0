/*
 * Runs an NPC dialog panel. Text given to SetText has its inline markup stripped, is split into
 * pages of the say label's line count, and is typed out one character at a time from Update, with
 * extra pauses after punctuation. While it types, the recorded style and inline-tag positions fire
 * colour changes, emotions, facial expressions or a name-input step at the matching character.
 * When a page finishes, UpdateButton chooses the buttons from viewType and from whether the page
 * is the last one; a quest or time-order panel can add one extra page after the text. The Set*
 * methods pick the view and its button labels, and the click handlers send world events or network
 * requests, or return the UI to its basic state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class DialogWidget : WidgetBase
{
	/// <summary>
	/// Holds one option button, which SetChooseMode uses when a choice has exactly one label.
	/// </summary>
	private GameObject[] optionButtons = new GameObject[1];
	public GameObject questRewardSlot;
	/// <summary>
	/// Stays None until a Set* method runs. While it is None, Update types nothing and OnTouch and
	/// OnClickEnd ignore input.
	/// </summary>
	private DialogWidget.DialogViewType viewType;
	public string text;
	/// <summary>
	/// Base delay in seconds after each typed character. TypeNextChar adds it to currentInterval,
	/// which Update waits out before typing the next character.
	/// </summary>
	private float typeInterval = 0.025f;
	private string unescapedText;
	private string[] pageTexts;
	private int maxCharLength;
	/// <summary>
	/// Counts typed characters across every page. Style and inline-tag positions are offsets into
	/// the whole stripped text, so they are compared against this counter and not against the
	/// per-page currentCharIndex.
	/// </summary>
	private int currentCharIndexForAllPages;
	private int currentCharIndex;
	private int currentPageIndex;
	private float lastTypedTime;
	/// <summary>
	/// Event values sent by the choice buttons, kept parallel to the labels passed to
	/// SetChooseMode. OnClickEnd acts only while this list is empty, so a pending choice cannot be
	/// skipped with the end button.
	/// </summary>
	private List<int> indexes = new List<int>();
	public int speakerRefID;
	public Identity talker;
	/// <summary>
	/// A typed character found in this set adds periodDelayTime on top of typeInterval. For
	/// example, a '.' waits 0.025 + 0.09 = 0.115 s before the next character.
	/// </summary>
	private string periodChars = ".,!? ";
	private float periodDelayTime = 0.09f;
	public bool enablePeriodDelay = true;
	/// <summary>
	/// Kept in text order by UnescapeText. TypeNextChar walks it with inlineTagIndex, firing at
	/// most one tag per typed character.
	/// </summary>
	private List<DialogWidget.InlineTagBase> inlineTags = new List<DialogWidget.InlineTagBase>();
	/// <summary>
	/// Parallel to styleFlags: entry i gives the stripped-text offset at which styleFlags[i] takes
	/// effect. Both are consumed in order through styleIndex.
	/// </summary>
	private List<int> stylePositions = new List<int>();
	private List<DialogWidget.Style> styleFlags = new List<DialogWidget.Style>();
	/// <summary>
	/// Delay to wait after the last typed character. Update resets it to zero before each
	/// character, and TypeNextChar then adds that character's own delay.
	/// </summary>
	private float currentInterval;
	private UITexture speakerFace;
	private UILabel speakerName;
	private UILabel guiSayText;
	private UILabel guiQuestionText;
	private GameObject yesButton;
	private GameObject noButton;
	private GameObject refreshButton;
	private GameObject questButton;
	private GameObject nextButton;
	private GameObject endButton;
	private GameObject questView;
	private GameObject timeOrderView;
	private QuestData questData;
	private QuavaRix.TimeOrder timeOrder;
	private short timeOrderBoxNo;
	/// <summary>
	/// Set once a time order's box supply has completed. From then on OnClickEnd closes the UI
	/// instead of asking for the next dialog line.
	/// </summary>
	private bool isFinish;
	private bool fastForward;
	/// <summary>
	/// True while the name-input box from an InputName action tag is open. Next and End then
	/// validate and submit the name before they advance.
	/// </summary>
	private bool isInputMode;
	private int shopUpdateCrystal;
	private int inlineTagIndex;
	private int styleIndex;
	private Transform parent;
	private const int moveValue = 130;

	public enum InlineTags
	{
		Emotion,
		FacialExpr,
		Action
	}

	public class InlineTagBase
	{
		public DialogWidget.InlineTags tag;
		public int pos;

		public InlineTagBase(DialogWidget.InlineTags tag)
		{
			this.tag = tag;
		}
	}

	public class InlineTagEmotion : DialogWidget.InlineTagBase
	{
		public EmotionState emotionState;
		public bool listener;

		public InlineTagEmotion() : base(DialogWidget.InlineTags.Emotion)
		{
		}
	}

	public class InlineTagFacialExpr : DialogWidget.InlineTagBase
	{
		public FacialExpressions expr;
		public float duration;
		public bool listener;

		public InlineTagFacialExpr() : base(DialogWidget.InlineTags.FacialExpr)
		{
		}
	}

	public class InlineTagAction : DialogWidget.InlineTagBase
	{
		public string action;
		public bool listener;

		public InlineTagAction() : base(DialogWidget.InlineTags.Action)
		{
		}
	}

	private enum DialogViewType
	{
		None,
		Empty,
		Choose,
		ItemRefrsh,
		Custom,
		Quest
	}

	private enum Style
	{
		Normal,
		Bold,
		Monolog,
		ClearMonolog
	}

	protected override void Awake()
	{
		base.Awake();
		// Every later lookup is relative to "Child", the node that the show and hide tweens move
		// up and down.
		this.parent = base.transform.FindChild("Child");
		this.yesButton = this.parent.FindChild("Buttons/0_Yes").gameObject;
		this.noButton = this.parent.FindChild("Buttons/1_No").gameObject;
		this.refreshButton = this.parent.FindChild("Buttons/0_Refresh").gameObject;
		this.questButton = this.parent.FindChild("Buttons/0_Quest").gameObject;
		this.optionButtons[0] = this.parent.FindChild("Buttons/2_Option0").gameObject;
		this.nextButton = this.parent.FindChild("PageButtons/1_Next").gameObject;
		this.endButton = this.parent.FindChild("PageButtons/2_End").gameObject;
		this.speakerFace = this.parent.Find("Speaker/Face").GetComponent<UITexture>();
		this.speakerName = this.parent.Find("Speaker/Name").GetComponent<UILabel>();
		this.guiSayText = this.parent.Find("Views/Default/Say3").GetComponent<UILabel>();
		this.questView = this.parent.Find("Views/Quest").gameObject;
		this.timeOrderView = this.parent.Find("Views/TimeOrder").gameObject;
		this.guiSayText.text = string.Empty;
		// The name-input box stays hidden until an InputName action tag is typed.
		this.parent.FindChild("Anchor/InputName").gameObject.SetActive(false);
	}

	protected override void Start()
	{
		base.Start();
		// Parses whatever text was assigned before Start, so the first page is ready when Update
		// begins typing.
		this.UnescapeText();
		// Passes the widget's own fields, so the portrait and the talker recorded with
		// DialogManager come from speakerRefID or talker as set before Start.
		this.SetTalker(this.speakerRefID, this.talker);
		// Slides the panel up to local Y 130 over 0.3 s. OnHide moves it back down to -140.
		LeanTween.moveLocalY(this.parent.gameObject, 130, 0.3f).setEase(LeanTweenType.easeInOutQuad);
	}

	protected override void OnShow()
	{
	}

	protected override bool OnHide()
	{
		// Returning false delays the hide until the slide-down tween has finished, and SetIdle
		// then completes it (and clears the busy flag, which would hold back the next hide).
		LeanTween.moveLocalY(this.parent.gameObject, -140, 0.3f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(delegate(object obj)
		{
			this.SetIdle();
		});
		return false;
	}

	/// <summary>
	/// The portrait and name come from one of three sources, in priority order: a non-zero
	/// speakerRefID looks up the Npc table; otherwise an Npc talker uses its table name plus "_"
	/// and the dweller grade when one exists; otherwise a Talktree talker gets a fixed icon and an
	/// empty name. If none of these apply, the empty name is passed to the icon lookup.
	/// </summary>
	public void SetTalker(int speakerRefID, Identity talker)
	{
		string name = string.Empty;
		string text = string.Empty;
		if (speakerRefID != 0)
		{
			Npc npc = BlueprintStorage.Instance.Tables.Npc[speakerRefID];
			if (npc != null)
			{
				name = npc.Name;
				text = npc.L10N().ExtName;
			}
		}
		else if (talker != null && talker.instanceID.idType == IdentifierType.Npc)
		{
			name = BlueprintStorage.Instance.Tables.Npc[talker.refID].Name;
			QuavaRix.Blueprint.Dweller dweller = BlueprintStorage.Instance.Tables.Dweller[talker.refID];
			if (dweller != null)
			{
				name = name + "_" + dweller.Grade.ToString();
			}
			text = talker.GetUIName();
		}
		else if (talker != null && talker.instanceID.idType == IdentifierType.Talktree)
		{
			name = "TalkingTree";
			text = string.Empty;
		}
		this.speakerFace.mainTexture = ResourceHelper.GetNpcIconTexture(name);
		this.speakerName.text = text;
		// Records the talker from the fields, not from the arguments. OnClickQuest later reads
		// this id to resolve the quest talk state.
		ManagerBase<DialogManager>.Instance.DialogTalkerID = this.GetTalker();
	}

	/// <summary>
	/// A non-zero speakerRefID wins and becomes an Npc id. Otherwise the talker's own id is used,
	/// or InvalidID when there is no talker.
	/// </summary>
	private InstanceID GetTalker()
	{
		if (this.speakerRefID != 0)
		{
			return new InstanceID(IdentifierType.Npc, this.speakerRefID);
		}
		return (!(this.talker != null)) ? InstanceID.InvalidID : this.talker.instanceID;
	}

	public void SetText(string text)
	{
		// Null or empty text becomes "..." so that at least one page with visible characters is
		// typed.
		if (string.IsNullOrEmpty(text))
		{
			text = "...";
		}
		this.text = text;
		this.UnescapeText();
		// UnescapeText zeroed lastTypedTime. Moving it into the future delays the first character
		// by at least periodDelayTime.
		this.lastTypedTime = Time.time + this.periodDelayTime;
	}

	/// <summary>
	/// Drops any pending choice indexes and hides every action button, so an End press is accepted
	/// again once the page is typed.
	/// </summary>
	public void SetEmptyView()
	{
		this.viewType = DialogWidget.DialogViewType.Empty;
		this.indexes.Clear();
		this.yesButton.SetActive(false);
		this.noButton.SetActive(false);
		this.refreshButton.SetActive(false);
		this.questButton.SetActive(false);
		for (int i = 0; i < this.optionButtons.Length; i++)
		{
			this.optionButtons[i].SetActive(false);
		}
		this.parent.FindChild("Buttons").GetComponent<UIGrid>().repositionNow = true;
	}

	public void SetRefreshItemView(int spanHours)
	{
		this.viewType = DialogWidget.DialogViewType.ItemRefrsh;
		this.yesButton.SetActive(false);
		this.noButton.SetActive(true);
		this.refreshButton.SetActive(true);
		this.questButton.SetActive(false);
		// The crystal cost scales with the hours to refresh and is never below 1. For example, a
		// constant of 5 with spanHours 3 costs 15, and spanHours 0 still costs 1.
		this.shopUpdateCrystal = Mathf.Max(1, BlueprintStorage.Instance.GetConstantInt(ConstantType.ShopItemUpdateCostCrystal) * spanHours);
		this.refreshButton.transform.FindChild("Text").GetComponent<UILabel>().text = this.shopUpdateCrystal.ToNumberString();
		this.noButton.transform.Find("Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Cancel");
		this.parent.FindChild("Buttons").GetComponent<UIGrid>().repositionNow = true;
		// The double-click handler follows the refresh button's visibility, which was switched on
		// above.
		GOHelper.GetComponent<TDoubleClickButton>(this.refreshButton.gameObject).enabled = this.refreshButton.activeSelf;
	}

	/// <summary>
	/// When no texture is found under that name, the icon is hidden instead of showing a stale
	/// image.
	/// </summary>
	private void UpdateIcon(Transform icon, string iconName)
	{
		Texture itemIconTextureByName = ResourceHelper.GetItemIconTextureByName(iconName);
		if (itemIconTextureByName != null)
		{
			icon.gameObject.SetActive(true);
			icon.GetComponent<UITexture>().mainTexture = itemIconTextureByName;
		}
		else
		{
			icon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// With one label, the single option button is used. With two or more, only the first two
	/// labels appear, on the yes and no buttons; any further labels get no button.
	/// </summary>
	public void SetChooseMode(List<string> labels, List<int> indexes, bool shuffle)
	{
		GameObject[] buttons = this.optionButtons;
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject gameObject = buttons[i];
			gameObject.SetActive(false);
		}
		this.yesButton.SetActive(false);
		this.noButton.SetActive(false);
		this.refreshButton.SetActive(false);
		this.questButton.SetActive(false);
		this.viewType = DialogWidget.DialogViewType.Choose;
		this.indexes.Clear();
		this.indexes.AddRange(indexes);
		// With zero labels, every button stays hidden.
		if (labels.Count == 1)
		{
			this.optionButtons[0].SetActive(true);
			this.optionButtons[0].GetComponentInChildren<UILabel>().text = labels[0];
		}
		else if (labels.Count >= 2)
		{
			List<GameObject> list = new List<GameObject>
			{
				this.yesButton,
				this.noButton
			};
			if (shuffle)
			{
				// Shuffling changes which button shows which label. Each button sends indexes[0]
				// or indexes[1] by its own position, so the two indexes are swapped when the
				// labels are swapped, keeping each label paired with its index.
				list.Shuffle<GameObject>();
				if (list[0] == this.noButton)
				{
					int firstIndex = this.indexes[0];
					this.indexes[0] = this.indexes[1];
					this.indexes[1] = firstIndex;
				}
			}
			list[0].SetActive(true);
			list[0].GetComponentInChildren<UILabel>().text = labels[0];
			list[1].SetActive(true);
			list[1].GetComponentInChildren<UILabel>().text = labels[1];
		}
		this.parent.FindChild("Buttons").GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Prepares the page at currentPageIndex for typing. The extra page after the text, which
	/// exists when the quest needs an item supply or a time order is only Added, shows its panel
	/// and buttons at once instead of typing text.
	/// </summary>
	private void ShowNewPage()
	{
		this.timeOrderView.SetActive(false);
		this.questView.SetActive(false);
		this.fastForward = false;
		// Example: two text pages give index 1. A quest item supply or an Added time order makes
		// it 2, so page 2 becomes the quest or time-order panel.
		int lastPageIndex = this.pageTexts.Length - 1;
		if ((this.questData != null && this.questData.IsOpenable() && this.questData.IsItemSupply(this.questData.currentActionId)) || (this.timeOrder != null && this.timeOrder.TimeOrderState == TimeOrderState.Added))
		{
			lastPageIndex++;
		}
		if (this.questData != null && this.questData.IsOpenable() && this.questData.IsItemSupply(this.questData.currentActionId) && lastPageIndex == this.currentPageIndex)
		{
			this.questView.SetActive(true);
			this.UpdateButton();
		}
		else if (this.timeOrder != null && lastPageIndex == this.currentPageIndex)
		{
			if (this.timeOrder.TimeOrderState == TimeOrderState.Added)
			{
				this.timeOrderView.SetActive(true);
			}
			else
			{
				if (this.pageTexts != null && this.currentPageIndex < this.pageTexts.Length && this.pageTexts[this.currentPageIndex] != null)
				{
					this.maxCharLength = this.pageTexts[this.currentPageIndex].Length;
				}
				else
				{
					this.maxCharLength = 0;
				}
				this.currentCharIndex = 0;
			}
			this.UpdateButton();
		}
		else
		{
			if (this.pageTexts != null && this.currentPageIndex < this.pageTexts.Length && this.pageTexts[this.currentPageIndex] != null)
			{
				this.maxCharLength = this.pageTexts[this.currentPageIndex].Length;
			}
			else
			{
				this.maxCharLength = 0;
			}
			this.currentCharIndex = 0;
			// On ordinary pages the buttons stay hidden until TypeNextChar reaches the end of the
			// page and calls UpdateButton.
			this.ClearButton();
		}
		if (this.guiSayText != null)
		{
			this.guiSayText.text = string.Empty;
		}
	}

	private void ClearButton()
	{
		this.parent.FindChild("Buttons").gameObject.SetActive(false);
		this.parent.FindChild("PageButtons").gameObject.SetActive(false);
	}

	/// <summary>
	/// Uses the same last-page rule as ShowNewPage and must stay in step with it. Choice, refresh
	/// and quest views show their action buttons on the last page, the Custom time-order view shows
	/// no buttons, and every other view shows End. Pages before the last one show Next.
	/// </summary>
	private void UpdateButton()
	{
		int lastPageIndex = this.pageTexts.Length - 1;
		if ((this.questData != null && this.questData.IsOpenable() && this.questData.IsItemSupply(this.questData.currentActionId)) || (this.timeOrder != null && this.timeOrder.TimeOrderState == TimeOrderState.Added))
		{
			lastPageIndex++;
		}
		if (this.currentPageIndex == lastPageIndex)
		{
			if (this.viewType == DialogWidget.DialogViewType.Choose || this.viewType == DialogWidget.DialogViewType.ItemRefrsh || this.viewType == DialogWidget.DialogViewType.Quest)
			{
				this.parent.FindChild("Buttons").gameObject.SetActive(true);
				this.parent.FindChild("PageButtons").gameObject.SetActive(false);
			}
			else if (this.viewType == DialogWidget.DialogViewType.Custom)
			{
				this.parent.FindChild("Buttons").gameObject.SetActive(false);
				this.parent.FindChild("PageButtons").gameObject.SetActive(false);
			}
			else
			{
				this.parent.FindChild("Buttons").gameObject.SetActive(false);
				this.parent.FindChild("PageButtons").gameObject.SetActive(true);
				this.nextButton.SetActive(false);
				this.endButton.SetActive(true);
			}
		}
		else
		{
			if (this.currentPageIndex == 0)
			{
				this.parent.FindChild("Buttons").gameObject.SetActive(false);
				this.parent.FindChild("PageButtons").gameObject.SetActive(true);
			}
			else
			{
				this.parent.FindChild("Buttons").gameObject.SetActive(false);
				this.parent.FindChild("PageButtons").gameObject.SetActive(true);
			}
			this.nextButton.SetActive(true);
		}
	}

	/// <summary>
	/// Resets all typing state, then rebuilds the stripped text, the tag lists and the page array
	/// from text. Because it ends in ShowNewPage, each call restarts the dialog from page 0.
	/// </summary>
	private void UnescapeText()
	{
		StringBuilder stringBuilder = new StringBuilder();
		this.inlineTags.Clear();
		this.stylePositions.Clear();
		this.styleFlags.Clear();
		this.styleIndex = 0;
		this.pageTexts = null;
		this.maxCharLength = 0;
		this.currentCharIndexForAllPages = 0;
		this.currentCharIndex = 0;
		this.currentPageIndex = 0;
		this.lastTypedTime = 0f;
		// The two-character sequence of backslash and 'n' becomes a newline. When it is already
		// followed by a real newline, the pair collapses to one line break; running this
		// replacement first stops that case from producing two breaks.
		this.unescapedText = this.text.Replace("\\n\n", "\n");
		this.unescapedText = this.unescapedText.Replace("\\n", "\n");
		int position = 0;
		for (;;)
		{
			int tagStart = -1;
			int tagEnd = -1;
			int styleTag = -1;
			int emotionTag = -1;
			int facialTag = -1;
			int actionTag = -1;
			int prefixLength = 0;
			// Each pass handles the earliest tag after position, whether it is a style tag "[:"
			// or an emotion, face or action tag.
			tagStart = (styleTag = this.unescapedText.IndexOf("[:", position));
			prefixLength = 2;
			bool listener = false;
			emotionTag = this.unescapedText.IndexOf("[E", position);
			// "[E", "[F" and "[A" count as tags only when followed by ':' or ';'. The ';' form
			// sets listener, which sends the effect to the player character instead of the talker.
			if (emotionTag != -1 && (tagStart == -1 || emotionTag < tagStart) && (this.unescapedText[emotionTag + 2] == ':' || this.unescapedText[emotionTag + 2] == ';'))
			{
				tagStart = emotionTag;
				prefixLength = 3;
				listener = (this.unescapedText[emotionTag + 2] == ';');
				styleTag = -1;
			}
			else
			{
				emotionTag = -1;
			}
			facialTag = this.unescapedText.IndexOf("[F", position);
			if (facialTag != -1 && (tagStart == -1 || facialTag < tagStart) && (this.unescapedText[facialTag + 2] == ':' || this.unescapedText[facialTag + 2] == ';'))
			{
				tagStart = facialTag;
				prefixLength = 3;
				listener = (this.unescapedText[facialTag + 2] == ';');
				styleTag = -1;
				emotionTag = -1;
			}
			else
			{
				facialTag = -1;
			}
			actionTag = this.unescapedText.IndexOf("[A", position);
			if (actionTag != -1 && (tagStart == -1 || actionTag < tagStart) && (this.unescapedText[actionTag + 2] == ':' || this.unescapedText[actionTag + 2] == ';'))
			{
				tagStart = actionTag;
				prefixLength = 3;
				listener = (this.unescapedText[actionTag + 2] == ';');
				styleTag = -1;
				emotionTag = -1;
				facialTag = -1;
			}
			else
			{
				actionTag = -1;
			}
			if (tagStart != -1)
			{
				// Without a closing ']' after the tag, the rest of the text, including the
				// unfinished tag, is kept as plain text and parsing stops.
				tagEnd = this.unescapedText.IndexOf("]", tagStart + prefixLength);
			}
			if (tagEnd == -1)
			{
				stringBuilder.Append(this.unescapedText.Substring(position));
				break;
			}
			if (styleTag != -1)
			{
				stringBuilder.Append(this.unescapedText.Substring(position, tagStart - position));
				string styleCode = this.unescapedText.Substring(tagStart + prefixLength, tagEnd - tagStart - prefixLength);
				// The tag is removed from the text even when its code is not one of the four known
				// ones; an unknown code just adds no style entry.
				switch (styleCode)
				{
				case "B":
					this.styleFlags.Add(DialogWidget.Style.Bold);
					// The offset is the length of the stripped text so far. For example, in "Hi
					// [:B]you", Bold is recorded at 3, right before 'y'.
					this.stylePositions.Add(stringBuilder.Length);
					break;
				case "b":
					this.styleFlags.Add(DialogWidget.Style.Normal);
					this.stylePositions.Add(stringBuilder.Length);
					break;
				case "M":
					this.styleFlags.Add(DialogWidget.Style.Monolog);
					this.stylePositions.Add(stringBuilder.Length);
					break;
				case "m":
					this.styleFlags.Add(DialogWidget.Style.ClearMonolog);
					this.stylePositions.Add(stringBuilder.Length);
					break;
				}
				position = tagEnd + 1;
			}
			else if (emotionTag != -1)
			{
				stringBuilder.Append(this.unescapedText.Substring(position, tagStart - position));
				string tagValue = this.unescapedText.Substring(tagStart + prefixLength, tagEnd - tagStart - prefixLength);
				// The value must exactly match an EmotionState name; Enum.Parse throws on anything
				// else.
				EmotionState emotionState = (EmotionState)Enum.Parse(typeof(EmotionState), tagValue);
				this.inlineTags.Add(new DialogWidget.InlineTagEmotion
				{
					emotionState = emotionState,
					pos = stringBuilder.Length,
					listener = listener
				});
				position = tagEnd + 1;
			}
			else if (facialTag != -1)
			{
				stringBuilder.Append(this.unescapedText.Substring(position, tagStart - position));
				string tagValue = this.unescapedText.Substring(tagStart + prefixLength, tagEnd - tagStart - prefixLength);
				// An optional ",seconds" suffix sets the duration. For example, "Smile,2.5" gives
				// expression Smile with 2.5, and a value with no comma gets 1.
				int commaIndex = tagValue.IndexOf(',');
				float duration = 1f;
				if (commaIndex != -1)
				{
					duration = float.Parse(tagValue.Substring(commaIndex + 1));
					tagValue = tagValue.Substring(0, commaIndex);
				}
				FacialExpressions expr = (FacialExpressions)Enum.Parse(typeof(FacialExpressions), tagValue);
				this.inlineTags.Add(new DialogWidget.InlineTagFacialExpr
				{
					expr = expr,
					pos = stringBuilder.Length,
					listener = listener,
					duration = duration
				});
				position = tagEnd + 1;
			}
			else if (actionTag != -1)
			{
				stringBuilder.Append(this.unescapedText.Substring(position, tagStart - position));
				string action = this.unescapedText.Substring(tagStart + prefixLength, tagEnd - tagStart - prefixLength);
				// The action text is stored as written; TypeNextChar acts only on "InputName".
				this.inlineTags.Add(new DialogWidget.InlineTagAction
				{
					action = action,
					pos = stringBuilder.Length,
					listener = listener
				});
				position = tagEnd + 1;
			}
		}
		this.unescapedText = stringBuilder.ToString();
		this.inlineTagIndex = 0;
		string[] lines = this.unescapedText.Split(new char[]
		{
			'\n'
		});
		// Example: 7 lines with maxLineCount 3 make ceil(7/3) = 3 pages holding 3, 3 and 1 lines.
		int pageCount = (int)Math.Ceiling((double)lines.Length / (double)this.guiSayText.maxLineCount);
		this.pageTexts = new string[pageCount];
		int lineIndex = 0;
		int lineInPage = 0;
		int pageIndex = 0;
		while (lineIndex < lines.Length)
		{
			if (lineInPage == this.guiSayText.maxLineCount)
			{
				lineInPage = 0;
				pageIndex++;
				this.pageTexts[pageIndex] = string.Empty;
			}
			// Page 0 starts as null, which C# string concatenation treats as empty. Every line
			// gets its '\n' back, so page offsets line up with the stripped text; the only
			// addition is one trailing newline at the very end.
			this.pageTexts[pageIndex] += lines[lineIndex];
			this.pageTexts[pageIndex] += "\n";
			lineIndex++;
			lineInPage++;
		}
		this.ShowNewPage();
	}

	/// <summary>
	/// Appends the next character of the current page to the label, plays its talk sound and adds
	/// its delay. It then fires at most one style change and one inline tag whose positions have
	/// been reached. At the last character it closes the colour and shows the page's buttons.
	/// </summary>
	private char TypeNextChar()
	{
		UILabel uILabel = this.guiSayText;
		char c = this.pageTexts[this.currentPageIndex][this.currentCharIndex];
		ManagerBase<SoundManager>.Instance.PlayTalk(c, 0.5f);
		if (this.currentCharIndex == 0)
		{
			this.PlayMurmurFacialExpr();
			// Each page opens with an NGUI colour code, closed by the "[-]" added after the page's
			// last character.
			uILabel.text += "[5F3214]";
		}
		// The style check runs before the character is appended, so markup recorded at offset p
		// goes in directly ahead of character p. A second style at the same offset waits until the
		// next character.
		if (this.stylePositions.Count > 0 && this.styleIndex < this.stylePositions.Count && this.currentCharIndexForAllPages >= this.stylePositions[this.styleIndex])
		{
			switch (this.styleFlags[this.styleIndex])
			{
			case DialogWidget.Style.Bold:
				uILabel.text += "[5F3214]";
				break;
			case DialogWidget.Style.Normal:
				uILabel.text += "[-]";
				break;
			case DialogWidget.Style.Monolog:
				uILabel.text += "'";
				break;
			case DialogWidget.Style.ClearMonolog:
				uILabel.text += "'";
				break;
			}
			this.styleIndex++;
		}
		uILabel.text += c;
		this.currentCharIndex++;
		this.currentCharIndexForAllPages++;
		// Accumulates the delay; Update zeroed it just before this call.
		this.currentInterval += this.typeInterval;
		if (this.enablePeriodDelay && this.periodChars.IndexOf(c) != -1)
		{
			this.currentInterval += this.periodDelayTime;
		}
		if (this.inlineTags.Count > 0 && this.inlineTagIndex < this.inlineTags.Count)
		{
			DialogWidget.InlineTagBase inlineTagBase = this.inlineTags[this.inlineTagIndex];
			// The check runs after the counter increments, so a tag at offset p fires once the
			// character before it is shown. A tag at offset 0 fires after the first character.
			if (this.currentCharIndexForAllPages >= inlineTagBase.pos)
			{
				if (inlineTagBase.tag == DialogWidget.InlineTags.Emotion)
				{
					DialogWidget.InlineTagEmotion inlineTagEmotion = inlineTagBase as DialogWidget.InlineTagEmotion;
					// Without the listener flag the talker's character expresses the emotion; with
					// it, the player's character does.
					CharacterBase character = (!inlineTagEmotion.listener) ? this.talker.GetComponent<CharacterBase>() : ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
					CharacterHelper.ExpressEmotion(character, inlineTagEmotion.emotionState.ToString(), false);
					this.inlineTagIndex++;
				}
				else if (inlineTagBase.tag == DialogWidget.InlineTags.FacialExpr)
				{
					DialogWidget.InlineTagFacialExpr inlineTagFacialExpr = inlineTagBase as DialogWidget.InlineTagFacialExpr;
					CharacterBase expressingCharacter = (!inlineTagFacialExpr.listener) ? this.talker.GetComponent<CharacterBase>() : ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
					expressingCharacter.ChangeFacialExpression(inlineTagFacialExpr.expr);
					this.inlineTagIndex++;
				}
				else if (inlineTagBase.tag == DialogWidget.InlineTags.Action)
				{
					DialogWidget.InlineTagAction inlineTagAction = inlineTagBase as DialogWidget.InlineTagAction;
					// Opens the name-input box while the rest of the page keeps typing.
					if ("InputName".Equals(inlineTagAction.action))
					{
						this.InputName();
					}
					this.inlineTagIndex++;
				}
			}
		}
		// Reaching maxCharLength ends the page. Update stops calling this, and OnTouch now treats
		// a tap as Next or End.
		if (this.currentCharIndex == this.maxCharLength)
		{
			uILabel.text += "[-]";
			this.StopMurmurFacialExpr();
			this.UpdateButton();
		}
		return c;
	}

	/// <summary>
	/// Switches the talker's face to the "Murmur" expression at the start of each page. It does
	/// nothing when there is no talker or face component; StopMurmurFacialExpr restores "Idle" at
	/// the page end.
	/// </summary>
	private void PlayMurmurFacialExpr()
	{
		if (this.talker == null)
		{
			return;
		}
		CharacterFace component = this.talker.GetComponent<CharacterFace>();
		if (component == null)
		{
			return;
		}
		component.ChangeFacialExpr("Murmur", false, true);
	}

	private void StopMurmurFacialExpr()
	{
		if (this.talker == null)
		{
			return;
		}
		CharacterFace component = this.talker.GetComponent<CharacterFace>();
		if (component == null)
		{
			return;
		}
		component.ChangeFacialExpr("Idle", false, true);
	}

	/// <summary>
	/// A tap during typing only sets fastForward, and Update then types the rest of the page in one
	/// frame. A tap after the page is typed presses whichever of Next or End is visible.
	/// </summary>
	public void OnTouch()
	{
		if (this.viewType == DialogWidget.DialogViewType.None)
		{
			return;
		}
		if (this.currentCharIndex == this.maxCharLength)
		{
			if (this.nextButton.activeInHierarchy)
			{
				this.OnClickNext();
			}
			else if (this.endButton.activeInHierarchy)
			{
				this.OnClickEnd();
			}
		}
		else
		{
			this.fastForward = true;
		}
	}

	/// <summary>
	/// In a choice, sends the index paired with this button, which may have been swapped by
	/// shuffling. In any other view it closes the dialog.
	/// </summary>
	public void OnClickYes()
	{
		if (this.viewType == DialogWidget.DialogViewType.Choose)
		{
			ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_DIALOG_CHOOSE_OPTION_CLICKED, new object[]
			{
				this.indexes[0]
			});
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	public void OnClickNo()
	{
		if (this.viewType == DialogWidget.DialogViewType.Choose)
		{
			ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_DIALOG_CHOOSE_OPTION_CLICKED, new object[]
			{
				this.indexes[1]
			});
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	/// <summary>
	/// Asks the server to refresh the current building's shop for the computed crystal cost. The
	/// callback opens the diamond shop; the dialog closes without waiting for it.
	/// </summary>
	public void OnClickRefesh()
	{
		NetworkHelper.SendShopItemUpdateNow((int)ManagerBase<DataManager>.Instance.GetWorldScene().BuildingID.id, this.shopUpdateCrystal, delegate
		{
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
		});
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	/// <summary>
	/// In name-input mode, the Next press only submits the name. The handler calls OnClickNext
	/// again after the rename succeeds, and by then isInputMode is false, so the page advances.
	/// </summary>
	public void OnClickNext()
	{
		if (this.isInputMode)
		{
			this.OnInputEnd(GOAction.New(base.gameObject).OnLive(delegate
			{
				this.OnClickNext();
			}));
		}
		else
		{
			this.currentCharIndex = 0;
			this.maxCharLength = 0;
			// ShowNewPage sets up the next page. Going past the last page leaves pageTexts out of
			// range there, so maxCharLength becomes 0.
			this.currentPageIndex++;
			this.ShowNewPage();
		}
	}

	public void OnClickEnd()
	{
		if (this.isInputMode)
		{
			this.OnInputEnd(GOAction.New(base.gameObject).OnLive(delegate
			{
				this.OnClickEnd();
			}));
		}
		else if (this.viewType != DialogWidget.DialogViewType.None && this.currentCharIndex == this.maxCharLength && this.indexes.Count == 0)
		{
			if (this.timeOrder == null && !this.isFinish)
			{
				ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_DIALOG_NEXT, new object[0]);
			}
			else
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
		}
	}

	public void OnOption0()
	{
		// With a single choice the option button sends the only index. Otherwise it sends the
		// third entry.
		if (this.indexes.Count == 1)
		{
			ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_DIALOG_CHOOSE_OPTION_CLICKED, new object[]
			{
				this.indexes[0]
			});
		}
		else
		{
			ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.NPC_DIALOG_CHOOSE_OPTION_CLICKED, new object[]
			{
				this.indexes[2]
			});
		}
	}

	/// <summary>
	/// Types one character each time the accumulated delay has passed, or the whole rest of the
	/// page once fastForward is set. Nothing is typed while viewType is None.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (this.viewType != DialogWidget.DialogViewType.None)
		{
			float interval = this.currentInterval;
			if (this.lastTypedTime + interval < Time.time)
			{
				while (this.currentCharIndex < this.maxCharLength)
				{
					this.lastTypedTime = Time.time;
					this.currentInterval = 0f;
					this.TypeNextChar();
					if (!this.fastForward)
					{
						break;
					}
				}
			}
		}
	}

	public void SetFrameStyleOnGui()
	{
		Transform transform = base.transform.FindChild("Child/Frame/SubFrame");
		transform.gameObject.SetActive(true);
		// Shows the sub-frame and raises the panel depth to 301. SetFrameStyleNormal hides the
		// sub-frame but leaves the depth as it is.
		GOHelper.GetComponent<UIPanel>(base.gameObject).depth = 301;
	}

	public void SetFrameStyleNormal()
	{
		Transform transform = base.transform.FindChild("Child/Frame/SubFrame");
		transform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Enters name-input mode: enables the anchor, shows the input with a hint text, hides the
	/// character counter and points the tutorial arrow at the field. The hidden counter also marks
	/// that nothing has been typed yet, which OnInputEnd checks.
	/// </summary>
	public void InputName()
	{
		this.isInputMode = true;
		this.parent.FindChild("Anchor").GetComponent<TAnchor>().enabled = true;
		this.parent.FindChild("Anchor/InputName").gameObject.SetActive(true);
		this.parent.FindChild("Anchor/InputName/Name/Count").gameObject.SetActive(false);
		string uIString = StringUtil.GetUIString("Tutorial_ClickHere");
		UIInput component = this.parent.FindChild("Anchor/InputName/Name").GetComponent<UIInput>();
		component.defaultText = uIString;
		component.selectAllTextOnFocus = false;
		ArrowWidget arrowWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Surface Widget") as ArrowWidget;
		arrowWidget.GetComponent<TFollowTransform>().target = component.transform;
	}

	/// <summary>
	/// Shows the counter as "typed/limit", for example "4/12", and removes the pointing arrow. A
	/// visible counter is one of OnInputEnd's conditions.
	/// </summary>
	public void OnInput()
	{
		UIInput component = this.parent.FindChild("Anchor/InputName/Name").GetComponent<UIInput>();
		this.parent.FindChild("Anchor/InputName/Name/Count").gameObject.SetActive(true);
		this.parent.FindChild("Anchor/InputName/Name/Count").GetComponent<UILabel>().text = component.value.Length + "/" + component.characterLimit.ToString();
		ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
	}

	/// <summary>
	/// Returns false, with an alert, when the name is empty, untouched, shorter than the configured
	/// minimum, still the hint text, outside the allowed character pattern, or caught by the name
	/// filter. Returning true only means the confirmation dialog opened; the handler runs only
	/// after the user says Yes and the server reports success.
	/// </summary>
	public bool OnInputEnd(GOAction handler)
	{
		// Reads the label's shown text; the hint text is compared against it so the placeholder is
		// never submitted.
		string nickname = this.parent.FindChild("Anchor/InputName/Name").GetComponent<UILabel>().text;
		string text = this.parent.FindChild("Anchor/InputName/Name").GetComponent<UIInput>().defaultText;
		if (string.IsNullOrEmpty(nickname) || !this.parent.FindChild("Anchor/InputName/Name/Count").gameObject.activeSelf || (nickname.Length < BlueprintStorage.Instance.GetConstantInt(ConstantType.NicknameLengthMin)) || nickname == text)
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_InputNickname");
			return false;
		}
		// Only digits, Latin letters and the character ranges in the pattern are allowed, with no
		// spaces or symbols.
		if (!System.Text.RegularExpressions.Regex.IsMatch(nickname, "^[0-9a-zA-Zㄱ-ㅎ가-힣一-龥]*$"))
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_NickNamePattern");
			return false;
		}
		List<string> filterList = DataHelper.LoadNameFilter();
		bool canUseName = DataHelper.CanUseName(nickname, filterList);
		if (!canUseName)
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_Filter_Words");
			return false;
		}
		UIInput component = this.parent.FindChild("Anchor/InputName/Name").GetComponent<UIInput>();
		component.isSelected = false;
		QuestionWidget questionWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
		questionWidget.questionText = StringUtil.GetUIString("Question_NameSubmit", nickname, null, null, null);
		questionWidget.questionText2 = StringUtil.GetUIString("Question_NameSubmit2");
		questionWidget.resultCallback = GOAction<QuestionResult>.New(base.gameObject).OnLive(delegate(QuestionResult result)
		{
			if (result == QuestionResult.Yes)
			{
				// Next stays hidden while the request is in flight and comes back only when the
				// rename fails, so the step cannot be advanced twice.
				this.nextButton.SetActive(false);
				NetworkHelper.SendAvatarNicknameChange(nickname, GOAction<NicknameResult>.New(this.gameObject).OnLive(delegate(NicknameResult _nicknameResult)
				{
					if (_nicknameResult == NicknameResult.Success)
					{
						this.parent.FindChild("Anchor/InputName").gameObject.SetActive(false);
						this.isInputMode = false;
						ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
						handler.Do();
					}
					else
					{
						this.nextButton.SetActive(true);
					}
				}));
			}
		});
		return true;
	}

	/// <summary>
	/// Null data is ignored. For an item-supply step, the required item and quantity are shown and
	/// the reward grid is rebuilt. The quest buttons are always set from the talk state for the
	/// current talker.
	/// </summary>
	public void SetQuestData(QuestData data)
	{
		int refid = 0;
		int quantity = 0;
		int exp = 0;
		if (data == null)
		{
			return;
		}
		this.questData = data;
		this.viewType = DialogWidget.DialogViewType.Quest;
		if (data.IsOpenable() && data.IsItemSupply(data.currentActionId))
		{
			string text;
			Transform transform;
			data.GetActionData(data.currentActionId, out text, out refid, out quantity, out exp);
			Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[refid];
			transform = this.questView.transform;
			this.UpdateIcon(transform.Find("Content/Icon"), stuff.Name);
			transform.FindChild("Content/Label").GetComponent<UILabel>().text = stuff.L10N().ExtName + " X" + quantity;
			Transform rewardGrid = transform.Find("Reward/Grid");
			// Earlier reward slots are cleared first so repeated calls do not pile them up.
			// Currency slots are added only for positive amounts, and then one slot per reward
			// item.
			NGUITools.DestroyChildren(rewardGrid);
			if (data.Exp > 0)
			{
				GameObject expSlot = NGUITools.AddChild(rewardGrid.gameObject, this.questRewardSlot);
				expSlot.name = "Exp";
				expSlot.transform.Find("Grade").gameObject.SetActive(false);
				expSlot.transform.Find("Value").GetComponent<UILabel>().text = data.Exp.ToNumberString();
				expSlot.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Exp");
			}
			if (data.Heart > 0)
			{
				GameObject heartSlot = NGUITools.AddChild(rewardGrid.gameObject, this.questRewardSlot);
				heartSlot.name = "Heart";
				heartSlot.transform.Find("Grade").gameObject.SetActive(false);
				heartSlot.transform.Find("Value").GetComponent<UILabel>().text = data.Heart.ToNumberString();
				heartSlot.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
			}
			if (data.Coin > 0)
			{
				GameObject coinSlot = NGUITools.AddChild(rewardGrid.gameObject, this.questRewardSlot);
				coinSlot.name = "Coin";
				coinSlot.transform.Find("Grade").gameObject.SetActive(false);
				coinSlot.transform.Find("Value").GetComponent<UILabel>().text = data.Coin.ToNumberString();
				coinSlot.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
			}
			if (data.Crystal > 0)
			{
				GameObject crystalSlot = NGUITools.AddChild(rewardGrid.gameObject, this.questRewardSlot);
				crystalSlot.name = "Crystal";
				crystalSlot.transform.Find("Grade").gameObject.SetActive(false);
				crystalSlot.transform.Find("Value").GetComponent<UILabel>().text = data.Crystal.ToNumberString();
				crystalSlot.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
			}
			if (data.Fame > 0)
			{
				GameObject fameSlot = NGUITools.AddChild(rewardGrid.gameObject, this.questRewardSlot);
				fameSlot.name = "Fame";
				fameSlot.transform.Find("Grade").gameObject.SetActive(false);
				fameSlot.transform.Find("Value").GetComponent<UILabel>().text = data.Fame.ToNumberString();
				fameSlot.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Fame");
			}
			if (data.ArtifactReward != null)
			{
				using (List<RewardItem>.Enumerator enumerator = data.ArtifactReward.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem reward = enumerator.Current;
						// Each loop declares reward inside its body, so every icon lambda captures
						// its own item; setReward calls the lambda at once anyway.
						this.setReward("FieldDeco", reward.Count, () => ResourceHelper.GetFieldDecoIconTextureById(reward.ItemRef), EquipmentGrade.Undefined);
					}
				}
			}
			if (data.TicketReward != null)
			{
				using (List<RewardItem>.Enumerator enumerator = data.TicketReward.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem reward = enumerator.Current;
						this.setReward("Stuff", reward.Count, () => ResourceHelper.GetTicketIconTextureById(reward.ItemRef), EquipmentGrade.Undefined);
					}
				}
			}
			if (data.FurnitureReward != null)
			{
				using (List<RewardItem>.Enumerator enumerator = data.FurnitureReward.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem reward = enumerator.Current;
						this.setReward("Furniture", reward.Count, () => ResourceHelper.GetFurnitureIconTextureById(reward.ItemRef), EquipmentGrade.Undefined);
					}
				}
			}
			if (data.StuffReward != null)
			{
				using (List<RewardItem>.Enumerator enumerator = data.StuffReward.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem reward = enumerator.Current;
						this.setReward("Stuff", reward.Count, () => ResourceHelper.GetStuffIconTextureById(reward.ItemRef), EquipmentGrade.Undefined);
					}
				}
			}
			if (data.EquipmentReward != null)
			{
				using (List<RewardItem>.Enumerator enumerator = data.EquipmentReward.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						RewardItem reward = enumerator.Current;
						this.setReward("Equip", reward.Count, () => ResourceHelper.GetEquipmentIconTextureById(reward.ItemRef), BlueprintStorage.Instance.Tables.Equipment[reward.ItemRef].Grade);
					}
				}
			}
			rewardGrid.GetComponent<UIGrid>().Reposition();
		}
        QuestTalkState talkState = data.GetTalkState((int)this.GetTalker().id);
        this.UpdateQuestButton(talkState);
	}

	/// <summary>
	/// The no button appears only for ItemSupplyClose. The quest button's text key is built from
	/// the state name, for example "Quest_DialogBtn_Open".
	/// </summary>
	private void UpdateQuestButton(QuestTalkState talkState)
	{
		this.yesButton.SetActive(false);
        this.noButton.SetActive(talkState == QuestTalkState.ItemSupplyClose);
		this.refreshButton.SetActive(false);
		this.questButton.SetActive(true);
		this.questButton.transform.FindChild("Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Quest_DialogBtn_" + talkState.ToString());
		this.noButton.transform.Find("Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Quest_DialogBtn_No");
		this.parent.FindChild("Buttons").GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Adds one reward slot under the quest grid. When the texture lookup returns null, the
	/// prefab's own icon stays.
	/// </summary>
	private void setReward(string name, short count, Core.Func<Texture> getTexture, EquipmentGrade grade = EquipmentGrade.Undefined)
	{
		Transform transform = this.questView.transform.FindChild("Reward/Grid");
		GameObject gameObject = NGUITools.AddChild(transform.gameObject, this.questRewardSlot);
		gameObject.name = name;
		gameObject.transform.Find("Value").GetComponent<UILabel>().text = count.ToNumberString();
		Texture texture = getTexture();
		if (texture != null)
		{
			gameObject.transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;
		}
        GUIUtil.SetEquipmentGrade(gameObject.transform.Find("Grade").GetComponent<UISprite>(), grade);
	}

	/// <summary>
	/// A time order with a box number takes priority over quest data. With neither, the press just
	/// closes the dialog.
	/// </summary>
	public void OnClickQuest()
	{
		if (this.timeOrder != null && this.timeOrderBoxNo > 0)
		{
			this.OnClickTimeOrderSupply();
		}
		else if (this.questData != null)
		{
			int talkerQuestIndex = (int)ManagerBase<DialogManager>.Instance.DialogTalkerID.id;
			QuestTalkState questTalkState = this.questData.GetTalkState(talkerQuestIndex);

			switch (questTalkState)
			{
			case QuestTalkState.Open:
				{
					ManagerBase<QuestManager>.Instance.AcceptQuest(this.questData);
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					break;
				}
			case QuestTalkState.NpcTalk:
				{
					ManagerBase<QuestManager>.Instance.NpcTalk(talkerQuestIndex, this.questData);
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					break;
				}
			// Supplies the items, then shows the Complete text with a quest button if there is
			// one, or closes the dialog when that text is empty. Clearing questData afterwards
			// stops later pages from adding the quest panel again.
			case QuestTalkState.ItemSupplyClose:
				{
					ManagerBase<QuestManager>.Instance.NpcOrderSupply(talkerQuestIndex, this.questData);
					this.SetEmptyView();
					string talkString = this.questData.GetTalkString(QuestTalkState.Complete);
					if (string.IsNullOrEmpty(talkString))
					{
						ManagerBase<UIManager>.Instance.ChangeToBasicState();
					}
					else
					{
						this.viewType = DialogWidget.DialogViewType.Quest;
						this.UpdateQuestButton(QuestTalkState.Complete);
						this.SetText(talkString);
					}
					this.questData = null;
					break;
				}
			default:
				{
                    ManagerBase<UIManager>.Instance.ChangeToBasicState();
					break;
				}
			}
		}
		else
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	/// <summary>
	/// For an Added order, the offer text is typed and the time-order panel follows as an extra
	/// page. For an Accepted order, the text depends on how many boxes are closed. Other states
	/// only store the order.
	/// </summary>
	public void SetTimeOrder(QuavaRix.TimeOrder order, short boxNo = 0)
	{
		this.timeOrder = order;
		this.timeOrderBoxNo = boxNo;
		QuavaRix.Blueprint.TimeOrder tableData = BlueprintStorage.Instance.Tables.TimeOrder[this.timeOrder.TimeOrderRef];
		global::QuavaRix.Blueprint.L10N.TimeOrderString timeOrderString = BlueprintStorage.Instance.Tables.L10N.TimeOrderString[tableData.StringID];
		if (this.timeOrder.TimeOrderState == TimeOrderState.Added)
		{
			this.SetText(timeOrderString.Open);
			this.SetTimeOrderView();
		}
		else if (this.timeOrder.TimeOrderState == TimeOrderState.Accepted)
		{
			this.viewType = DialogWidget.DialogViewType.Quest;
			List<TimeOrderBox> source = this.timeOrder.BoxList.FindAll((TimeOrderBox a) => a.BoxState == TimeOrderBoxState.Closed);
			int count = source.Count;
			// 0 closed boxes pick Action1, 1 picks Action2, 2 picks Action3, and 3 or more pick
			// Action4.
			if (count == 0)
			{
				this.SetText(timeOrderString.Action1);
			}
			else if (count == 1)
			{
				this.SetText(timeOrderString.Action2);
			}
			else if (count == 2)
			{
				this.SetText(timeOrderString.Action3);
			}
			else
			{
				this.SetText(timeOrderString.Action4);
			}
			this.UpdateTimeOrderButton();
		}
	}

	/// <summary>
	/// Runs only for an Accepted order. Closed-box counts 1, 2 and 3 pick Complete1 to Complete3,
	/// and any other count picks Complete4. Clearing timeOrder and setting isFinish then makes End
	/// close the UI.
	/// </summary>
	public void OnTimeOrderBoxSupplyCompleted()
	{
		this.SetEmptyView();
		QuavaRix.Blueprint.TimeOrder tableData = BlueprintStorage.Instance.Tables.TimeOrder[this.timeOrder.TimeOrderRef];
		global::QuavaRix.Blueprint.L10N.TimeOrderString timeOrderString = BlueprintStorage.Instance.Tables.L10N.TimeOrderString[tableData.StringID];
		if (this.timeOrder.TimeOrderState == TimeOrderState.Accepted)
		{
			List<TimeOrderBox> source = this.timeOrder.BoxList.FindAll((TimeOrderBox a) => a.BoxState == TimeOrderBoxState.Closed);
			int count = source.Count;
			if (count == 1)
			{
				this.SetText(timeOrderString.Complete1);
			}
			else if (count == 2)
			{
				this.SetText(timeOrderString.Complete2);
			}
			else if (count == 3)
			{
				this.SetText(timeOrderString.Complete3);
			}
			else
			{
				this.SetText(timeOrderString.Complete4);
			}
			this.timeOrder = null;
			this.isFinish = true;
		}
	}

	/// <summary>
	/// The Custom view shows no buttons on its last page; the panel shows the equipment and
	/// furniture rewards, the fame amount and a countdown to expiry.
	/// </summary>
	private void SetTimeOrderView()
	{
		this.viewType = DialogWidget.DialogViewType.Custom;
        QuavaRix.Blueprint.TimeOrder timeOrder = BlueprintStorage.Instance.Tables.TimeOrder[this.timeOrder.TimeOrderRef];
		Transform transform = this.timeOrderView.transform;
		transform.Find("Reward").GetComponent<TItemView>().SetItem(0, 0, 0, null, timeOrder.EquipmentReward, timeOrder.FurnitureReward, null, null, null);
		transform.Find("Reward/Fame/Label").GetComponent<UILabel>().text = timeOrder.Fame.ToNumberString();
		transform.Find("Timer/Value").GetComponent<TTimer>().StartTimer(this.timeOrder.ExpireAt, false);
	}

	/// <summary>
	/// Sends the accept only when the order data is not locked, but closes the dialog either way.
	/// </summary>
	public void OnClickTimeOrderAccept()
	{
		if (!ManagerBase<QuestManager>.Instance.TimeOrderData.isLock)
		{
			NetworkHelper.SendTimeOrderAccept(ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder.TimeOrderRef);
		}
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public void OnClickTimeOrderSupply()
	{
		if (!ManagerBase<QuestManager>.Instance.TimeOrderData.isLock)
		{
			// Opens the reward widget through the UI job queue; the supply request goes out only
			// when that widget closes. The local completion text below is set right away, without
			// waiting for it.
			JobHelper.PushUI(false, delegate
			{
				ManagerBase<UIManager>.Instance.ChangeToGUIView<QuestRewardWidget>("Quest Reward Widget", GUIViewOption.HUD, delegate(QuestRewardWidget a)
				{
					a.isTimeOrder = true;
					a.timeOrderBoxNo = this.timeOrderBoxNo;
					a.closeHandler = delegate
					{
						NetworkHelper.SendTimeOrderSupply(ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder.TimeOrderRef, this.timeOrderBoxNo);
					};
					a.UpdateView();
				});
			});
			this.OnTimeOrderBoxSupplyCompleted();
		}
	}

	private void UpdateTimeOrderButton()
	{
		this.yesButton.SetActive(false);
		this.noButton.SetActive(true);
		this.refreshButton.SetActive(false);
		this.questButton.SetActive(true);
		this.questButton.transform.FindChild("Text").GetComponent<UILabel>().text = StringUtil.GetUIString("TimeOrder_DialogBtn_Supply");
		this.noButton.transform.Find("Text").GetComponent<UILabel>().text = StringUtil.GetUIString("TimeOrder_DialogBtn_No");
		this.parent.FindChild("Buttons").GetComponent<UIGrid>().repositionNow = true;
	}
}
