// Stand-in for the Unity 4 engine (UnityEngine): WWW, a real download (HTTP from this machine only, 127.0.0.1 or
// localhost, or a file:// path) with progress, error and done; LoadFromCacheOrDownload keeps what it fetched for
// that address and version (in the data folder's Cache/) and answers from there next time. AssetBundle holds the
// downloaded bytes.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		internal byte[] bytes;
	}

	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient();
		static int pacedFrame = -1;
		readonly Task<byte[]> task;
		long received, total;
		AssetBundle bundle;

		internal WWW(string url) : this(url, null) { }
		WWW(string url, string cacheFile)
		{
			Uri uri;
			if (cacheFile != null && File.Exists(cacheFile)) task = Task.FromResult(File.ReadAllBytes(cacheFile));
			else if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) task = Task.FromException<byte[]>(new ArgumentException("Invalid URL " + url));
			else if (uri.IsFile) task = File.ReadAllBytesAsync(uri.LocalPath);
			else if (uri.IsLoopback) task = Fetch(uri, cacheFile);
			else task = Task.FromException<byte[]>(new InvalidOperationException("Could not resolve host: " + uri.Host));
		}

		async Task<byte[]> Fetch(Uri uri, string cacheFile)
		{
			using (HttpResponseMessage response = await http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead))
			{
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				total = response.Content.Headers.ContentLength ?? 0;
				var data = new MemoryStream();
				using (Stream s = await response.Content.ReadAsStreamAsync())
				{
					var buffer = new byte[65536];
					int n;
					while ((n = await s.ReadAsync(buffer, 0, buffer.Length)) > 0) { data.Write(buffer, 0, n); Interlocked.Add(ref received, n); }
				}
				byte[] bytes = data.ToArray();
				if (cacheFile != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, bytes);
				}
				return bytes;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, Path.Combine(Application.dataDir, "Cache", Uri.EscapeDataString(url) + "@" + version));
		}

		/// <summary>While a download is in flight a frame lasts as long as a real one: the first look at an
		/// unfinished download in a frame waits up to one frame step for it.</summary>
		public bool isDone
		{
			get
			{
				if (!task.IsCompleted && pacedFrame != Runtime.frame)
				{
					pacedFrame = Runtime.frame;
					((IAsyncResult)task).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Runtime.Step));
				}
				return task.IsCompleted;
			}
		}
		public float progress
		{
			get { return task.IsCompleted ? 1f : total > 0 ? (float)Interlocked.Read(ref received) / total : 0f; }
		}
		public string error
		{
			get { return task.IsFaulted ? (task.Exception.InnerException ?? task.Exception).Message : task.IsCanceled ? "canceled" : null; }
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && task.IsCompletedSuccessfully) bundle = new AssetBundle { name = "bundle", bytes = task.Result };
				return bundle;
			}
		}
	}
}
