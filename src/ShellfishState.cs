/// <summary>
/// Names the shellfish jobs use for the states of ShellfishData.ShellfishState: a shellfish that
/// is still buried (created in the future) is UNEARTH.
/// </summary>
public static class ShellfishState
{
    public const ShellfishData.ShellfishState UNEARTH = ShellfishData.ShellfishState.NotYet;
}
