/// <summary>
/// Values shared by the save data: stored flags and the languages chosen at first start.
/// </summary>
public class GlobalValues {

	public enum intvalue
	{
		INT0,
		INT1
	}

	public enum Language
	{
		Korean,
		Japanese,
		English
	}
}
