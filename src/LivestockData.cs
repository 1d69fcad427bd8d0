/*
 * Holds one ranch animal's number, ranch, blueprint row, grid position and next production time,
 * with ProduceAt driving the hungry and product checks.
 */
#pragma warning disable 0108

using System;
using QuavaRix;
using QuavaRix.Blueprint;

public class LivestockData
{
	// 야외 여부
	public bool IsOutdoor { get; private set; }

    // 목장 번호
    public int RanchNo { get; private set; }
    // 축사동물 번호
    public short AnimalNo { get; private set; }

    // 축사 정보
	public QuavaRix.Blueprint.Livestock LivestockRef { get; private set; }
    // 배치 그리드 정보
	public GridPos GridPos { get; private set; }

    // 생산 가능 시간
    public DateTime ProduceAt { get; private set; }

    public void Set(short animalNo, int animalRef, int ranchNo, DateTime produceAt)
    {
        IsOutdoor = true;
        AnimalNo = animalNo;

        RanchNo = ranchNo;
        LivestockRef = BlueprintStorage.Instance.Tables.Livestock[animalRef];

        ProduceAt = produceAt;
    }

    public void SetPos(QuavaRix.GrPos pos)
    {
        GridPos = pos.ToGridPos();
    }

    public void SetProduceAt(DateTime produceAt)
    {
        this.ProduceAt = produceAt;
    }

    public bool IsHungry()
    {
        // DateTime.MinValue marks an animal with no production scheduled, which counts as hungry.
        return ProduceAt == DateTime.MinValue;
    }

    public bool HasProduct()
    {
        // Needs a scheduled time strictly before the network clock; at exactly Now the animal is
        // neither hungry nor holding a product.
        return ProduceAt != DateTime.MinValue && ProduceAt < NetworkManager.Instance.Now;
    }
}
