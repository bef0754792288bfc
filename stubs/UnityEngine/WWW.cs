// Stand-in for UnityEngine's WWW (Unity 4): http(s) through HttpClient and file:// from disk, in the background; reading isDone (or yielding it) waits until the answer is in, so runs are repeatable.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Texture2D m_Texture;

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, byte[] postData)
		{
			m_Task = Task.Run(() => Fetch(url, postData));
		}

		/// <summary>
		/// The version is ignored and nothing is cached here, unlike Unity.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		async Task Fetch(string url, byte[] postData)
		{
			try
			{
				Uri uri;
				if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) { m_Error = "Malformed URL: " + url; return; }
				if (uri.IsFile)
				{
					if (File.Exists(uri.LocalPath)) m_Bytes = File.ReadAllBytes(uri.LocalPath);
					else m_Error = "Couldn't open file " + uri.LocalPath;
					return;
				}
				if (uri.Scheme != "http" && uri.Scheme != "https") { m_Error = "Unsupported URL: " + url; return; }
				HttpResponseMessage res;
				if (postData != null)
				{
					var content = new ByteArrayContent(postData);
					content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					res = await s_Client.PostAsync(uri, content).ConfigureAwait(false);
				}
				else res = await s_Client.GetAsync(uri).ConfigureAwait(false);
				m_Bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		internal void WaitDone() { try { m_Task.Wait(); } catch (AggregateException) { } }

		/// <summary>
		/// isDone blocks until the download ends and then gives true, where Unity returns false
		/// while loading.
		/// </summary>
		public bool isDone { get { WaitDone(); return true; } }
		public string error { get { WaitDone(); return m_Error; } }
		public byte[] bytes { get { WaitDone(); return m_Bytes; } }

		public string text
		{
			get
			{
				WaitDone();
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public Texture2D texture
		{
			get
			{
				WaitDone();
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(64, 64);
					if (m_Error == null) m_Texture.LoadImage(m_Bytes);
				}
				return m_Texture;
			}
		}

		public AssetBundle assetBundle { get { WaitDone(); return m_Error == null ? new AssetBundle() : null; } }

		public void Dispose() { }
	}
}
