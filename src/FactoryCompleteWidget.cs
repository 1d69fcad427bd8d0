/*
 * Shows a strip of finished product sprites from a fixed pool of grid children, and hides it in
 * every LateUpdate while the player is indoors or the Factory Widget is open. ShowCompleteProducts
 * sizes the background and fills the first N children. UpdatePosition repositions the grid
 * whenever the strip becomes visible again.
 */
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;

public class FactoryCompleteWidget : MonoBehaviour
{
	public UIGrid itemsGrid;
	private Transform childView;

	private const int bgWidthDefault = 81;
	private const int bgWidthGap = 65;

	void Awake()
	{
		childView = transform.FindChild("Child");
	}

	public void ShowCompleteProducts(List<int> productRefs)
	{
		// Three or more products get a UIPanel with depth 1 on the child view; with fewer, any
		// such panel is removed.
		if (productRefs.Count >= 3)
		{
			UIPanel panel = GOHelper.GetComponent<UIPanel> (childView.gameObject);

			panel.depth = 1;		// UI조이스틱보다 상위로
		} else
		{
			UIPanel panel = childView.GetComponent<UIPanel> ();

			if (panel != null)
				Destroy (panel);
		}

		// 배경 사이즈 설정
		transform.Find ("Child/BG").GetComponent<UISprite>().width = bgWidthDefault + bgWidthGap * (productRefs.Count - 1);

		// 정돈
		for (int i = 0; i < itemsGrid.transform.childCount; i++)
		{
			itemsGrid.transform.GetChild(i).gameObject.SetActive(false);
		}

		// The background width grows by 65 for each product past the first, so 3 products give 81
		// + 65 × 2 = 211. The grid must have at least as many children as there are products.
		for (int i = 0; i < productRefs.Count; i++)
		{
			Transform itemTran = itemsGrid.transform.GetChild(i);

			itemTran.gameObject.SetActive(true);
			var stuffItem = BlueprintStorage.Instance.Tables.Stuff[productRefs[i]];

			if (stuffItem != null)
				itemTran.GetComponent<UISprite>().spriteName = stuffItem.Name;
		}

		itemsGrid.Reposition();
	}

	void LateUpdate()
	{
		UpdatePosition();
	}

	void UpdatePosition()
	{
		// 실내에 있거나 공장 위젯이 띄워져 있다면 감춘다
		if (!ManagerBase<DataManager>.Instance.IsOutdoor() ||
			ManagerBase<WidgetManager>.Instance.IsWidgetActive("Factory Widget"))
		{
			if (childView.gameObject.activeSelf)
			{
				childView.gameObject.SetActive(false);
			}
		}
		else if (!childView.gameObject.activeSelf)
		{
			childView.gameObject.SetActive(true);
			itemsGrid.Reposition();
		}
	}
}
