public class AlralioServerINI
{
	private static AlralioINIFile	_instance = null;
	public static AlralioINIFile instance
	{
		get {
			if (_instance == null) {
				_instance = new AlralioINIFile();
				_instance.LoadResource("Data/Net/Server");
			}
			return _instance;
		}
	}
}
