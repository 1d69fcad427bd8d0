using UnityEngine;

/// <summary>
/// 크리스탈 사용에 대한 팝업을 보여주는 위젯 (입력 Damping시간 1초 제한)
/// 
/// <remarks>
/// 위젯 열렸을 때 포커스 대상의 depth로 depth 변경하도록 팝업매니저 기본 구조 위에서 한번 처리해줌. (추가 depth 적용)
/// 
/// PopupBaseType* 실행시 OnUpdateView 함수에서 설정하여 사용한다.
/// </remarks>
/// </summary>
public class CrystalUseConfirmWidget : MonoBehaviour
{
	private void Start()
	{
		// Depth is set once at start, based on the next free depth in the enclosing panel, so this
		// widget draws above its siblings.
		var siblingDepth = NGUITools.CalculateNextDepth( NGUITools.FindInParents<UIPanel>( this.gameObject ).gameObject );

		// UIPanel을 시작할 때 1회만 갱신하므로 widget search로 depth 강제 설정해준다
		var widgets = this.GetComponentsInChildren<UIWidget>( true );
		if ( widgets != null )
		{
			for ( var i = 0; i < widgets.Length; i++ )
				widgets[ i ].depth += siblingDepth;
		}

		TweenScale ts = this.transform.FindChild( "Child/Msg" ).GetComponent<TweenScale>();
		ts.ResetToBeginning();
		ts.PlayForward();
	}

	/// <summary>
	/// 온클릭 핸들러 세팅
	/// </summary>
	public void SetOnClickHandler( EventDelegate.Callback onClick )
	{
		// Set replaces any earlier click handlers rather than adding another one.
		EventDelegate.Set( transform.Find( "Child/Msg" ).GetComponent<UIEventTrigger>().onClick, onClick );
	}
}
