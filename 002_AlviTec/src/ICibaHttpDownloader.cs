/// <summary>
/// 批量下载: Init后AddTask(url, 本地路径), 之后轮询IsDone/IsError, 用完Free
/// </summary>
public interface ICibaHttpDownloader
{
	void Init(int concurrency);
	void AddTask(string url, string localFilePath);
	bool IsDone();
	bool IsError();
	string GetError();
	long DownloadedSize();
	void Free();
}
