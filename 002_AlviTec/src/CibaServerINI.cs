/// <summary>
/// Lazily creates one shared INI reader and loads the resource "Data/Net/Server" into it on first
/// access.
/// </summary>
public class CibaServerINI
{
	private static CibaINIFile	_instance = null;
	public static CibaINIFile instance
	{
		get {
			if (_instance == null) {
				_instance = new CibaINIFile();
				_instance.LoadResource("Data/Net/Server");
			}
			return _instance;
		}
	}
}
