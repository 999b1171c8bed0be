// Stand-in for NGUI's UISlider (asset store): a progress bar the player can move.
public class UISlider : UIProgressBar
{
}
