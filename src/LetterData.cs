/*
 * Holds a mailbox letter's number, state, removal time and grid position; Set fills the first
 * three and SetPos converts a GrPos into the stored GridPos.
 */
#pragma warning disable 0108

using System;
using QuavaRix;
using QuavaRix.Blueprint;

public class LetterData
{    
	// 편지함 번호
	public long LetterNo { get; private set; }

	// 야외 여부
	public bool IsOutdoor
    {
        // Letters are always treated as outdoor.
        get { return true; }
    }

	// 배치 그리드 정보
	public GridPos GridPos { get; private set; }
	
	// 우편함 유무
	public QuavaRix.LetterState State { get; set; }

    // 사라지는 시간
    public DateTime RemoveAt { get; set; }

    public void Set(long letterNo, LetterState state, DateTime removeAt)
    {
        this.LetterNo = letterNo;
        this.State = state;
        this.RemoveAt = removeAt;
    }

    public void SetPos(QuavaRix.GrPos pos)
    {
        GridPos = pos.ToGridPos();
    }
}
