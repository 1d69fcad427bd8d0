/// <summary>
/// The state of GridVariable that its other half reads.
/// </summary>
public partial class GridVariable
{
    private Grid grid;
}
