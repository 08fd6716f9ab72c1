/*
 * Wraps CibaSecurity encryption of byte arrays behind a flag. The key is computed on first use
 * from the MD5 of the device identifier, turned into bytes. Encode and Decode follow their own
 * argument, not the static field.
 */
using UnityEngine;

/// <summary>
/// 本地文件的加密开关; 密钥由本机设备号生成, 加密文件只在本机可读
/// </summary>
public class CibaFile
{
	public static bool encryption = false;

	static byte[] _key;
	static byte[] key
	{
		get {
			if (_key == null) {
				_key = CibaSecurity.HexStringToBytes(CibaSecurity.MD5(SystemInfo.deviceUniqueIdentifier));
			}
			return _key;
		}
	}

	public static byte[] Encode(byte[] data, bool encryption)
	{
		return encryption ? CibaSecurity.Encrypt(key, data) : data;
	}

	public static byte[] Decode(byte[] data, bool encryption)
	{
		return encryption ? CibaSecurity.Decrypt(key, data) : data;
	}
}
