namespace QuavaRix.Blueprint
{
  /// <summary>
  /// The order as an event quest reads it: the item asked for (the order's ID) and how many (its
  /// lower quantity).
  /// </summary>
  public partial class NpcOrder
  {
    public int ItemRef
    {
      get { return ID; }
    }

    public short Count
    {
      get { return LowerCount; }
    }
  }
}
