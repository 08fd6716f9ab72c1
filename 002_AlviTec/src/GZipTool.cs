/*
 * Decompresses one gzip file into another with SharpZipLib, streaming through a buffer of
 * bufferSize bytes; level is not used.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;

public class GZipTool
{
	/// <summary>
	/// 解压gzip文件srcFile到dstFile; level为压缩等级, 解压时不需要
	/// </summary>
	public static void Decompress(string srcFile, string dstFile, int bufferSize, int level)
	{
		using (var input = new GZipInputStream(File.OpenRead(srcFile)))
		using (var output = File.Create(dstFile))
		{
			StreamUtils.Copy(input, output, new byte[bufferSize]);
		}
	}
}
