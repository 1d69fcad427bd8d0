using UnityEngine;

/// <summary>
/// 헤어 뷰에서 쓰이는 아이콘 슬롯
/// </summary>
public class HairIconSlot : MonoBehaviour
{

}
