// Stands in for NGUI's UISlider: a progress bar that can be dragged.
public class UISlider : UIProgressBar
{
}
