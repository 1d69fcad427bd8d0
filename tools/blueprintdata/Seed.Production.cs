// Table records of the production jobs: crops and their seeds (silo items), factory recipes and their
// products (barn items), the silo and barn grades, skills and the skill ticket exchange, ranches, livestock and
// their feed and products, fruit trees and their fruit, specialty makers and their products, the laboratory,
// facilities.
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedProduction(BlueprintTables t)
    {
        // Crops: a crop's ID is its seed's stuff ID, and the harvest gives the same stuff (Crop.Name is its model).
        foreach (var c in new (int id, string name, string text, int coin, short fruit, short lev)[] {
            (1101, "Crop_Wheat", "Wheat", 5, 2, 1), (1102, "Crop_Corn", "Corn", 10, 2, 1), (1103, "Crop_Carrot", "Carrot", 20, 2, 9) })
        {
            t.Crop.Records[c.id] = new Crop { ID = c.id, Name = c.name, CoolTime = 2, Coin = c.coin, FruitQty = c.fruit };
            t.Stuff.Records[c.id] = new Stuff { ID = c.id, Name = c.name, Type = StuffType.Silo, Exp = 1, LevLimit = c.lev, Price = c.coin, Desc = c.text };
            t.L10N.Crop.Records[c.id] = new L10N.Crop { ID = c.id, ExtName = c.text };
            t.L10N.Stuff.Records[c.id] = new L10N.Stuff { ID = c.id, ExtName = c.text, Desc = c.text };
        }

        // Factory recipes: a recipe's ID is its product's stuff ID (a barn item), made of silo crops.
        foreach (var r in new (int id, FactoryType type, string name, string text, int crop, short count)[] {
            (2101, FactoryType.Juicer, "CornJuice", "Corn Juice", 1102, 2), (2102, FactoryType.Juicer, "WheatJuice", "Wheat Juice", 1101, 2),
            (2103, FactoryType.Grill, "GrilledCorn", "Grilled Corn", 1102, 1), (2104, FactoryType.Grill, "Toast", "Toast", 1101, 1) })
        {
            t.FactoryRecipe.Records[r.id] = new FactoryRecipe { ID = r.id, Type = r.type, LevLimit = 1, ProcessTime = 1, Quantity = 1,
                Material1 = new QuavaRix.MaterialItem { ItemRef = r.crop, Count = r.count } };
            t.Stuff.Records[r.id] = new Stuff { ID = r.id, Name = r.name, Type = StuffType.Barn, Exp = 2, LevLimit = 1, Price = 30, Desc = r.text };
            t.L10N.Stuff.Records[r.id] = new L10N.Stuff { ID = r.id, ExtName = r.text, Desc = r.text };
        }

        // Silo and barn grades: the first is what a new town has, the next what an expansion gives.
        foreach (var w in new (int id, StuffType type, short grade, short capacity, string text, int material)[] {
            (3101, StuffType.Silo, 1, 50, "Silo", 0), (3102, StuffType.Silo, 2, 75, "Silo", 2103),
            (3201, StuffType.Barn, 1, 50, "Barn", 0), (3202, StuffType.Barn, 2, 75, "Barn", 2104) })
        {
            t.WareHouse.Records[w.id] = new WareHouse { ID = w.id, Type = w.type, Grade = w.grade, Capacity = w.capacity, Exterior = w.text, Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, BundleNumber = -1,
                // An unused material is an empty one (ItemRef 0), as the storage widgets read all three.
                Material1 = new QuavaRix.MaterialItem { ItemRef = w.material, Count = (short)(w.material == 0 ? 0 : 1) },
                Material2 = new QuavaRix.MaterialItem(), Material3 = new QuavaRix.MaterialItem() };
            t.L10N.WareHouse.Records[w.id] = new L10N.WareHouse { ID = w.id, ExtName = w.text };
        }

        // Skills: each of the four at levels 1 to 3; a level's Exp is what it takes to reach the next (0 at the top), and
        // the second level's takes two skill tickets too.
        foreach (SkillType type in new[] { SkillType.Farm, SkillType.Factory, SkillType.Ranch, SkillType.Tree })
            for (short lv = 1; lv <= 3; lv++)
                t.Skill.Records[4000 + (int)type * 10 + lv] = new Skill { SkillType = type, SkillLevel = lv, Exp = lv < 3 ? 10 * lv : 0, CostCoin = 100 * lv, ExpBoostPml = 50 * (lv - 1), TimeBoostPml = 50 * (lv - 1),
                    CostTicket = lv == 2 ? new QuavaRix.MaterialItem { ItemRef = 4901, Count = 2 } : null };

        // A ranch of each kind that holds livestock, and its animals (their models are Livestock_<name>), with their
        // feed and product (barn goods).
        foreach (var r in new (int id, RanchType type, string name, string text, int feed, int product, string productText)[] {
            (5101, RanchType.Milk, "Cow", "Cow", 20122, 2201, "Milk"), (5102, RanchType.Egg, "Sheep", "Sheep", 20119, 2202, "Wool") })
        {
            t.Ranch.Records[r.id] = new Ranch { ID = r.id, Type = r.type, MaxLivestockQty = 3, Exterior = "Ranch_" + r.name, Area = new QuavaRix.GrSize { Width = 6, Height = 6 }, PivotOffset = new QuavaRix.Vector2f(), LevLimit1 = 1, Price1 = 100, BundleNumber = -1 };
            t.L10N.Ranch.Records[r.id] = new L10N.Ranch { ID = r.id, ExtName = r.text + " ranch" };
            t.Livestock.Records[r.id + 100] = new Livestock { ID = r.id + 100, Name = "Livestock_" + r.name, Type = r.type, LevLimit = 1, Feed = r.feed,
                Product = new QuavaRix.MaterialItem { ItemRef = r.product, Count = 1 }, Price1 = 50, BoneName = r.name.ToLowerInvariant(), WalkSpeed = 1f, RunSpeed = 2f, BundleNumber = -1 };
            t.L10N.Livestock.Records[r.id + 100] = new L10N.Livestock { ID = r.id + 100, ExtName = r.text };
            t.Stuff.Records[r.product] = new Stuff { ID = r.product, Name = r.productText, Type = StuffType.Barn, Exp = 2, LevLimit = 1, Price = 40, Desc = r.productText };
            t.L10N.Stuff.Records[r.product] = new L10N.Stuff { ID = r.product, ExtName = r.productText, Desc = r.productText };
            // The feed is the barn item RanchActionFeed asks for by the ranch's type.
            t.Stuff.Records[r.feed] = new Stuff { ID = r.feed, Name = r.name + "Feed", Type = StuffType.Barn, Exp = 1, LevLimit = 1, Price = 10, Desc = r.text + " feed" };
            t.L10N.Stuff.Records[r.feed] = new L10N.Stuff { ID = r.feed, ExtName = r.text + " feed", Desc = r.text + " feed" };
        }
            // The glove the player wears to shake a tree (CharacterStateShakeTree asks for it by its ID).
        t.Equipment.Records[21014] = new Equipment { ID = 21014, Name = "tool_treeglove", Socket = Socket.RightHand, Gender = Gender.Both, Grade = EquipmentGrade.C, AnimSet = "tool", LevLimit = 1, BundleNumber = -1 };
        // Fruit trees: each bears its fruit (a silo item, whose Name is the fruit's model) several times.
        foreach (var f in new (int id, string name, string text, int fruit, string fruitName, string fruitText)[] {
            (6101, "Tree_Apple", "Apple tree", 6201, "Fruit_Apple", "Apple"), (6102, "Tree_Orange", "Orange tree", 6202, "Fruit_Orange", "Orange") })
        {
            t.Tree.Records[f.id] = new Tree { ID = f.id, Name = f.name, Area = new QuavaRix.GrSize { Width = 2, Height = 2 }, PivotOffset = new QuavaRix.Vector2f(),
                LevLimit = 1, Price = 100, CoolTime = 1, Quantity = 1, Life = 3, QuantityMax = 3, FruitID = f.fruit, BundleNumber = -1 };
            t.L10N.Tree.Records[f.id] = new L10N.Tree { ID = f.id, ExtName = f.text };
            t.Stuff.Records[f.fruit] = new Stuff { ID = f.fruit, Name = f.fruitName, Type = StuffType.Silo, Exp = 1, LevLimit = 1, Price = 20, Desc = f.fruitText };
            t.L10N.Stuff.Records[f.fruit] = new L10N.Stuff { ID = f.fruit, ExtName = f.fruitText, Desc = f.fruitText };
        }

        // Specialty makers: two groups of two grades; each makes its product (a barn item, named Stuff_Specialty_* as the
        // storage tooltip finds its maker by), and the next grade takes one of it.
        foreach (var m in new (int group, string name, string text, int product, string productName, string productText)[] {
            (71, "Specialty_JamMaker", "Jam maker", 2301, "Stuff_Specialty_Jam", "Jam"), (72, "Specialty_HoneyMaker", "Honey maker", 2302, "Stuff_Specialty_Honey", "Honey") })
        {
            for (short grade = 1; grade <= 2; grade++)
            {
                int id = m.group * 100 + grade;
                t.Specialty.Records[id] = new Specialty { ID = id, Exterior = m.name, Area = new QuavaRix.GrSize { Width = 2, Height = 2 }, PivotOffset = new QuavaRix.Vector2f(),
                    LevLimit = 1, Shop = true, PriceCoin = 500, ProcessTime = 60 / grade, Stuff = new QuavaRix.MaterialItem { ItemRef = m.product, Count = 1 }, BundleNumber = -1,
                    GroupID = m.group, Grade = grade, Material1 = new QuavaRix.MaterialItem { ItemRef = grade == 1 ? 0 : m.product, Count = (short)(grade == 1 ? 0 : 1) },
                    Material2 = new QuavaRix.MaterialItem(), Material3 = new QuavaRix.MaterialItem() };
                t.L10N.Specialty.Records[id] = new L10N.Specialty { ID = id, ExtName = m.text, Desc = m.text };
            }
            t.Stuff.Records[m.product] = new Stuff { ID = m.product, Name = m.productName, Type = StuffType.Barn, Exp = 3, LevLimit = 1, Price = 60, CrystalCost = 5, Desc = m.productText };
            t.L10N.Stuff.Records[m.product] = new L10N.Stuff { ID = m.product, ExtName = m.productText, Desc = m.productText };
        }

        // The laboratory, where the skills are learnt (its first grade's ID is its group's, as the props list looks it
        // up by group); its skill tickets, and two barn goods the exchange takes for them.
        t.Laboratory.Records[1] = new Laboratory { ID = 1, GroupID = 1, Grade = 1, Exterior = "Laboratory_01", Area = new QuavaRix.GrSize { Width = 4, Height = 4 },
            PivotOffset = new QuavaRix.Vector2f(), LevLimit = 1, Price = 1000, BundleNumber = -1 };
        t.L10N.Laboratory.Records[1] = new L10N.Laboratory { ID = 1, ExtName = "Laboratory" };
        t.Ticket.Records[4901] = new Ticket { ID = 4901, Type = TicketType.Skill, Name = "Ticket_Skill", LevLimit = 1, Crystal = 5, Grade = TicketGrade.B };
        t.L10N.Ticket.Records[4901] = new L10N.Ticket { ID = 4901, ExtName = "Skill Ticket", Desc = "Skill Ticket" };
        foreach (var (stuff, tickets) in new (int, short)[] { (2103, 1), (2104, 2) })
            t.SkillTicketExchange.Records[stuff] = new SkillTicketExchange { StuffID = stuff, Ticket = new QuavaRix.RewardItem { ItemRef = 4901, Count = tickets } };

        // Facilities: a fence (of no field points) and a well.
        t.Facility.Records[9101] = new Facility { ID = 9101, Exterior = "Facility_Fence", Area = new QuavaRix.GrSize { Width = 2, Height = 2 }, PivotOffset = new QuavaRix.Vector2f(),
            LevLimit = 1, MaxQty = 5, PriceCoin = 100, SortingOrder = 1, BundleNumber = -1, FieldPoint = 0, Material1 = new QuavaRix.MaterialItem { ItemRef = 2103, Count = 1 } };
        t.Facility.Records[9102] = new Facility { ID = 9102, Exterior = "Facility_Well", Area = new QuavaRix.GrSize { Width = 2, Height = 2 }, PivotOffset = new QuavaRix.Vector2f(),
            LevLimit = 1, MaxQty = 5, PriceCoin = 200, SortingOrder = 2, BundleNumber = -1, FieldPoint = 2, Material1 = new QuavaRix.MaterialItem { ItemRef = 2104, Count = 1 },
            Material2 = new QuavaRix.MaterialItem { ItemRef = 20122, Count = 2 } };
        t.L10N.Facility.Records[9101] = new L10N.Facility { ID = 9101, ExtName = "Fence" };
        t.L10N.Facility.Records[9102] = new L10N.Facility { ID = 9102, ExtName = "Well" };

        // The time costs: the crystals that skipping a timer takes, by the minutes left, up to each row's (ascending) minutes.
        foreach (var (id, minutes, crystal) in new (int, int, int)[] { (1, 1, 1), (2, 5, 2), (3, 30, 5), (4, 60, 10), (5, 240, 20), (6, 1440, 50), (7, 10080, 100) })
            t.TimeCost.Records[id] = new TimeCost { Crystal = crystal, ProductionTime = minutes, BuildTime = minutes, BoardOrderWaitingTime = (short)minutes, LetterTime = minutes,
                RandomBoxTime = minutes, PondFishingTokenTime = minutes, SpecialtyMakerHandCoolTime = minutes, DwellerOrderTime = minutes };
}
}
