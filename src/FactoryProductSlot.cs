using UnityEngine;

public class FactoryProductSlot : MonoBehaviour
{
	// 만드는중인 제품 슬롯을 눌렀을 때 호출
	public void OnClickExpandSlot()
	{
		// The click is forwarded to the factory widget, and nothing happens if that widget is
		// missing.
		var widget = ManagerBase<WidgetManager>.Instance.GetWidget<FactoryWidget> ("Factory Widget");

		if (widget != null)
			widget.OnClickExpandSlot ();
	}
}
