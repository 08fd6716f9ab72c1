/*
 * Queues HTTP downloads and runs at most concurrency of them at a time, advancing them from
 * Unity's per-frame Update. A caller calls Init, adds tasks, then polls IsDone and IsError, while
 * DownloadedSize adds the bytes of finished files to the bytes received so far by running
 * requests. Each finished request is written to its local path. The first failure records an error
 * and stops all further progress until Free or Init clears the state.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 用UnityWebRequest下载, 同时最多concurrency个请求; 在Update中推进
/// </summary>
public class CibaUnityDownloader : MonoBehaviour, ICibaHttpDownloader
{
	class Task
	{
		public string url;
		public string localFilePath;
		public UnityWebRequest request;
	}

	int concurrency = 1;
	Queue<Task> waiting = new Queue<Task>();
	List<Task> running = new List<Task>();
	long finishedSize;
	string error;

	public void Init(int concurrency)
	{
		Free();
		this.concurrency = Mathf.Max(1, concurrency);
	}

	public void AddTask(string url, string localFilePath)
	{
		waiting.Enqueue(new Task { url = url, localFilePath = localFilePath });
	}

	public bool IsDone()
	{
		return error == null && waiting.Count == 0 && running.Count == 0;
	}

	public bool IsError()
	{
		return error != null;
	}

	public string GetError()
	{
		return error;
	}

	public long DownloadedSize()
	{
		long size = finishedSize;
		foreach (var t in running)
		{
			size += (long)t.request.downloadedBytes;
		}
		return size;
	}

	public void Free()
	{
		waiting.Clear();
		running.Clear();
		finishedSize = 0;
		error = null;
	}

	void Update()
	{
		if (error != null)
			return;

		// Walks backwards so that RemoveAt does not skip the entry after a removed one.
		for (int i = running.Count - 1; i >= 0; i--)
		{
			var t = running[i];
			if (!t.request.isDone)
				continue;
			if (t.request.isHttpError || t.request.isNetworkError)
			{
				error = t.url + " : " + t.request.error;
				return;
			}
			var data = t.request.downloadHandler.data;
			File.WriteAllBytes(t.localFilePath, data);
			finishedSize += data.Length;
			running.RemoveAt(i);
		}

		while (running.Count < concurrency && waiting.Count > 0)
		{
			var t = waiting.Dequeue();
			t.request = UnityWebRequest.Get(t.url);
			t.request.certificateHandler = URCertificateHandler.instance;
			t.request.SendWebRequest();
			running.Add(t);
		}
	}
}
