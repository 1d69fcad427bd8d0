/*
 * Holds one tree's table row, grid position, next fruit time and remaining fruit count, all set
 * through the Set methods. The stored state is only ever Growing or Dead. State turns Growing into
 * HasFruit once FruitAt reaches NetworkManager's Now, so ripening needs no further call.
 */
using System;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public class TreeData
{
	public enum TreeState
	{
		Growing,				// 자라는 중
		HasFruit,				// 열매 열림
		Dead					// 시듬
	}

	public TreeData()
    {
    }

    public int ID
    {
        get;
        private set;
    }

    public Blueprint.Tree TreeRef
    {
        get;
        private set;
    }

    public GridPos GridPos
    {
        get;
        private set;
    }

    public DateTime FruitAt
    {
        get;
        private set;
    }

    public short RemainCount
    {
        get;
        private set;
    }

	TreeState state;
    public TreeState State
    {
        get
		{
			switch(state)
			{
			// A FruitAt equal to Now already counts as ripe.
			case TreeState.Growing:
				if (FruitAt <= ManagerBase<NetworkManager>.Instance.Now)
					return TreeState.HasFruit;
				else
					return TreeState.Growing;
			}

            return state;
		}
    }

	/// <summary>
	/// 나무 기본 정보를 설정한다.
	/// </summary>
    public void Set(int treeNo, int treeRefId)
    {
		ID = treeNo;
		TreeRef = BlueprintStorage.Instance.Tables.Tree[treeRefId];
    }
    
	/// <summary>
	/// 타일 상에서의 위치
	/// </summary>
    public void SetGridPos(GrPos pos)
    {
        this.GridPos = new GridPos
        {
            gridX = pos.X,
			gridY= pos.Y
        };
    }

	/// <summary>
	/// 나무의 상태 설정
	/// </summary>
	/// <param name="fruitAt">다음 열매가 열릴 시간</param>
	/// <param name="remainCount">남은 열매 수</param>
    public void SetTreeState(QuavaRix.TreeState state, DateTime fruitAt, short remainCount)
    {
        switch (state)
        {
            case QuavaRix.TreeState.Growing:
                this.state = TreeData.TreeState.Growing;
                break;
            case QuavaRix.TreeState.Dead:
                this.state = TreeData.TreeState.Dead;
                break;
            // Any other server state leaves the stored state as it was, while FruitAt and
            // RemainCount are still overwritten.
            default:
                break;
        }
        this.FruitAt = fruitAt;
        this.RemainCount = remainCount;
    }

    public bool IsWilted()
    {
        // Reads State, so only a stored Dead tree counts as wilted.
        switch (State)
        {
            case TreeState.Dead:
                return true;
        }

        return false;
    }
}
