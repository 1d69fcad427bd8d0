/*
 * Holds per-tab data for the FAQ tab strip and binds it to a reusable scroll cell that shows
 * either its On child or its Off child, each labelled with the tab name.
 */
using UnityEngine;

// 도움말 탭 그룹 데이터
public class FAQTabCellData : IReuseCellData
{
    public int Index { get; set; }
    public int ID { get; set; }
    public string Name { get; set; }
    public bool Activated { get; set; }
}

// 도움말 탭 슬롯
public class FAQTabSlot : UIReuseScrollViewCell
{
    public FAQTabCellData data;

    // 슬롯을 갱신하다.
    public override void UpdateData(IReuseCellData cellData)
    {
        data = cellData as FAQTabCellData;

        transform.Find("On/Label").GetComponent<UILabel>().text = data.Name;
        transform.Find("Off/Label").GetComponent<UILabel>().text = data.Name;
        transform.Find("On").gameObject.SetActive(data.Activated);
        transform.Find("Off").gameObject.SetActive(!data.Activated);
    }

    // 비활성화된 탭을 클릭했을 때 호출되는 함수
    public void OnClickOffTab()
    {
        // Clicks reach the enclosing FAQWidget by the tab's grid Index, not by its group ID.
        var faqWidget = GetComponentInParent<FAQWidget>();

        if (faqWidget != null)
            faqWidget.OnClickTab(data.Index);
    }
}
