// Table records of the businesses: the advert paper of the road shops, the beauty shop and its grades.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedBusinesses(BlueprintTables t)
    {
        // The advert paper opens from level 1 and shows up to eight advertised items (two pages).
        t.ActionPermit.Records[(int)PermitActionType.RoadShopAdvertPaper] = new ActionPermit { No = (int)PermitActionType.RoadShopAdvertPaper, Action = PermitActionType.RoadShopAdvertPaper, Level = 1 };
        t.Constant.Records[ConstantType.RoadShopAdvertPaperItemCount] = new Constant { ID = ConstantType.RoadShopAdvertPaperItemCount, Value = "8" };
    }
}
