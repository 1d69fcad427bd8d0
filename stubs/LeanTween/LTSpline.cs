// Stands in for the LeanTween library: a spline path type; the game only names it.
public class LTSpline
{
}
