// Stand-in for Unity's UnityEngine.Networking namespace (UnityWebRequest, UnityWebRequestAsyncOperation,
// DownloadHandler, DownloadHandlerBuffer, DownloadHandlerAssetBundle, CertificateHandler,
// UnityWebRequestAssetBundle): requests run on System.Net.Http.HttpClient in the background and are
// seen as done by the loop; file:// URLs (and plain absolute paths) read local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
		Task m_task;
		CancellationTokenSource m_cancel;
		volatile bool m_finished;
		string m_error;
		bool m_networkError;
		long m_responseCode;
		long m_downloaded;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
		}

		public string url { get; set; }

		public string method { get; set; }

		/// <summary>Seconds before the request is abandoned; 0 waits for ever.</summary>
		public int timeout { get; set; }

		public DownloadHandler downloadHandler { get; set; }

		public CertificateHandler certificateHandler { get; set; }

		public void SetRequestHeader(string name, string value)
		{
			m_headers[name] = value;
		}

		public bool isDone
		{
			get { return m_finished; }
		}

		public bool isNetworkError
		{
			get { return m_finished && m_networkError; }
		}

		public bool isHttpError
		{
			get { return m_finished && !m_networkError && m_responseCode >= 400; }
		}

		public string error
		{
			get { return m_finished ? m_error : null; }
		}

		public long responseCode
		{
			get { return m_responseCode; }
		}

		public ulong downloadedBytes
		{
			get { return (ulong)Interlocked.Read(ref m_downloaded); }
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_task != null)
				throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be reused.");
			m_cancel = new CancellationTokenSource();
			m_task = Task.Run(Run);
			return new UnityWebRequestAsyncOperation(this);
		}

		async Task Run()
		{
			try
			{
				Uri uri = new Uri(url, UriKind.Absolute);
				byte[] body;
				if (uri.IsFile)
				{
					if (!File.Exists(uri.LocalPath))
					{
						Fail("Cannot connect to destination host");
						return;
					}
					body = File.ReadAllBytes(uri.LocalPath);
					m_responseCode = 200;
				}
				else
				{
					using (HttpClientHandler handler = new HttpClientHandler())
					{
						CertificateHandler certificates = certificateHandler;
						handler.ServerCertificateCustomValidationCallback = (msg, cert, chain, errors) =>
							certificates != null ? cert != null && certificates.Validate(cert.GetRawCertData()) : errors == SslPolicyErrors.None;
						using (HttpClient client = new HttpClient(handler))
						{
							client.Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan;
							using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), uri))
							{
								foreach (KeyValuePair<string, string> h in m_headers)
									request.Headers.TryAddWithoutValidation(h.Key, h.Value);
								using (HttpResponseMessage response = await client.SendAsync(request, m_cancel.Token).ConfigureAwait(false))
								{
									m_responseCode = (long)response.StatusCode;
									body = await response.Content.ReadAsByteArrayAsync(m_cancel.Token).ConfigureAwait(false);
									if (m_responseCode >= 400)
										m_error = "HTTP/1.1 " + m_responseCode + " " + response.ReasonPhrase;
								}
							}
						}
					}
				}
				Interlocked.Exchange(ref m_downloaded, body.LongLength);
				if (downloadHandler != null)
					downloadHandler.Receive(body);
				m_finished = true;
			}
			catch (UriFormatException)
			{
				Fail("Cannot resolve destination host");
			}
			catch (HttpRequestException e) when (e.InnerException is SocketException se && se.SocketErrorCode == SocketError.HostNotFound)
			{
				Fail("Cannot resolve destination host");
			}
			catch (TaskCanceledException)
			{
				Fail(m_cancel.IsCancellationRequested ? "Request aborted" : "Request timeout");
			}
			catch (Exception)
			{
				Fail("Cannot connect to destination host");
			}
		}

		void Fail(string message)
		{
			m_networkError = true;
			m_error = message;
			m_finished = true;
		}

		public void Dispose()
		{
			if (m_cancel != null && !m_finished)
				m_cancel.Cancel();
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest request)
		{
			webRequest = request;
			UnityPlayerLoop.AddAsync(this);
		}

		public UnityWebRequest webRequest { get; }

		internal override bool IsFinished()
		{
			return webRequest.isDone;
		}
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle() };
		}
	}

	public class DownloadHandler : IDisposable
	{
		byte[] m_data;

		internal virtual void Receive(byte[] data)
		{
			m_data = data;
		}

		public virtual byte[] data
		{
			get { return m_data; }
		}

		/// <summary>The data as UTF-8, without a byte order mark.</summary>
		public virtual string text
		{
			get
			{
				byte[] d = m_data;
				if (d == null)
					return null;
				int skip = d.Length >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(d, skip, d.Length - skip);
			}
		}

		public void Dispose()
		{
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	/// <summary>Keeps the downloaded bundle; like Unity, it gives no raw access to the bytes.</summary>
	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		byte[] m_bundleBytes;
		AssetBundle m_bundle;

		internal override void Receive(byte[] data)
		{
			m_bundleBytes = data;
		}

		public override byte[] data
		{
			get { throw new NotSupportedException("Raw data access is not supported for asset bundles"); }
		}

		public override string text
		{
			get { throw new NotSupportedException("String access is not supported for asset bundles"); }
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && m_bundleBytes != null)
					m_bundle = AssetBundle.LoadFromMemory(m_bundleBytes);
				return m_bundle;
			}
		}

		public static AssetBundle GetContent(UnityWebRequest www)
		{
			return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
		}
	}

	/// <summary>Decides whether a server certificate is accepted; by default none is.</summary>
	public class CertificateHandler : IDisposable
	{
		protected virtual bool ValidateCertificate(byte[] certificateData)
		{
			return false;
		}

		internal bool Validate(byte[] certificateData)
		{
			return ValidateCertificate(certificateData);
		}

		public void Dispose()
		{
		}
	}
}
