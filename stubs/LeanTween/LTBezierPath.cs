// Stands in for the LeanTween library: a bezier path type; the game only names it.
public class LTBezierPath
{
}
