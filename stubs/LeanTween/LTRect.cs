// Stands in for the LeanTween library: a tweened GUI rectangle type; the game only names it.
public class LTRect
{
}
