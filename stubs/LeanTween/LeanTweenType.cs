// Stands in for the LeanTween library: the easing curves the game names.
public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeOutQuart,
    easeInSine, easeOutSine, easeInExpo, easeOutExpo, easeOutBounce, easeInBack, easeOutBack, easeInOutBack,
    animationCurve
}
