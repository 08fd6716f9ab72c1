/// <summary>
/// Button sound ids as ints, taken from the AlviTecSoundPlayer.UISoundType click and error values.
/// </summary>
public class AlviTecSoundLib
{
	/// <summary>
	/// 界面音效的id(AlviTecSoundPlayer.SetUISound设定)
	/// </summary>
	public class SoundType
	{
		public const int BUTTON_CLICK_1 = (int)AlviTecSoundPlayer.UISoundType.ButtonClick;
		public const int BUTTON_ERROR_1 = (int)AlviTecSoundPlayer.UISoundType.Error;
	}
}
