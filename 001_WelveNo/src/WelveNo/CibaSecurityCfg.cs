/*
 * The key and the text of the login auth (UserAPI._MakeAuth). Both are settings of the server INI
 * (Data/Net/Server: Security.MainKey as hex, Security.AuthText), read by Init.
 */
namespace WelveNo
{
	public static class CibaSecurityCfg
	{
		private static byte[] _mainKey;
		public static string authText { get; private set; }

		public static void Init()
		{
			_mainKey = CibaSecurity.HexStringToBytes(CibaServerINI.instance.Get("Security.MainKey", string.Empty));
			authText = CibaServerINI.instance.Get("Security.AuthText", string.Empty);
		}

		public static string EncryptMainKey(string text)
		{
			return CibaSecurity.Encrypt(_mainKey, text);
		}
	}
}
