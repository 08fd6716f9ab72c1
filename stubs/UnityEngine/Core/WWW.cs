// Stand-in for Unity's legacy UnityEngine.WWW: a GET request made at construction (through the
// UnityWebRequest stand-in); yielding it waits until it is done.
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest m_request;

		public WWW(string url)
		{
			m_request = UnityWebRequest.Get(url);
			m_request.SendWebRequest();
		}

		public string url
		{
			get { return m_request.url; }
		}

		public bool isDone
		{
			get { return m_request.isDone; }
		}

		public override bool keepWaiting
		{
			get { return !m_request.isDone; }
		}

		/// <summary>Null when the request succeeded (or is still running).</summary>
		public string error
		{
			get
			{
				if (!m_request.isDone)
					return null;
				if (m_request.isNetworkError || m_request.isHttpError)
					return m_request.error;
				return null;
			}
		}

		public string text
		{
			get { return m_request.isDone ? m_request.downloadHandler.text ?? string.Empty : string.Empty; }
		}

		public byte[] bytes
		{
			get { return m_request.isDone ? m_request.downloadHandler.data ?? new byte[0] : new byte[0]; }
		}

		public void Dispose()
		{
			m_request.Dispose();
		}
	}
}
