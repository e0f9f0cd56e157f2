// Stand-in for the Unity engine's web requests (UnityEngine.Networking, WWW) and asset bundles: real HTTP; a stand-in
// bundle is a zip file whose entries are its assets by name. WebHosts.Map sends a host's requests to another address.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	// The setting that points hosts named in the scripts at local stand-ins: host -> "127.0.0.1:port".
	public static class WebHosts
	{
		/// <summary>
		/// A body is read whole on a worker and only then replayed, chunk by chunk with its end,
		/// through the main-thread queue, and Await blocks the frame on requests in flight, so
		/// unlike the engine no partial data or progress shows before a download ends; the host map
		/// is read once from UNITY_HOST_MAP as semicolon-separated host=target pairs.
		/// </summary>
		public static readonly Dictionary<string, string> Map = Parse(Environment.GetEnvironmentVariable("UNITY_HOST_MAP"));
		static Dictionary<string, string> Parse(string s)
		{
			var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string pair in (s ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				if (kv.Length == 2) map[kv[0].Trim()] = kv[1].Trim();
			}
			return map;
		}
		internal static string Resolve(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u) || !Map.TryGetValue(u.Host, out string target)) return url;
			return u.Scheme + "://" + target + u.PathAndQuery;
		}

		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static readonly List<Task> pending = new List<Task>();

		// Fetches on a worker; the body's chunks and the end are handed to the main thread, in order.
		internal static void Fetch(string url, int chunk, Action<byte[], int> onData, Action<long, string> onDone)
		{
			Task t = Task.Run(async () =>
			{
				long code = 0; string error = null;
				var chunks = new List<(byte[], int)>();
				try
				{
					using HttpResponseMessage r = await client.GetAsync(Resolve(url), HttpCompletionOption.ResponseHeadersRead);
					code = (long)r.StatusCode;
					using Stream s = await r.Content.ReadAsStreamAsync();
					while (true)
					{
						byte[] buf = new byte[chunk];
						int n = await s.ReadAsync(buf, 0, chunk);
						if (n <= 0) break;
						chunks.Add((buf, n));
					}
				}
				catch (Exception e) { error = "Cannot connect to destination host: " + e.Message; }
				lock (Engine.mainThread) Engine.mainThread.Add(() =>
				{
					foreach (var (b, n) in chunks) onData(b, n);
					onDone(code, error);
				});
			});
			lock (pending) pending.Add(t);
		}

		// The frame waits for requests in flight, so a download completes within a frame of game time.
		internal static void Await()
		{
			Task[] tasks;
			lock (pending) { tasks = pending.ToArray(); pending.Clear(); }
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(30));
		}
	}

	public class DownloadHandler : IDisposable
	{
		protected readonly MemoryStream received = new MemoryStream();
		public bool isDone { get; internal set; }
		public byte[] data => received.ToArray();
		internal virtual bool Receive(byte[] d, int n) { received.Write(d, 0, n); return true; }
		internal virtual void Complete() { isDone = true; }
		public virtual void Dispose() { }
	}

	public class DownloadHandlerBuffer : DownloadHandler { }

	public class DownloadHandlerScript : DownloadHandler
	{
		internal readonly int bufferSize;
		/// <summary>
		/// Unlike the engine, which refills the preallocated buffer and stops the download when
		/// ReceiveData returns false, this stub only takes the buffer's length, hands each chunk in
		/// a fresh array and ignores ReceiveData's result.
		/// </summary>
		public DownloadHandlerScript(byte[] preallocatedBuffer) { bufferSize = preallocatedBuffer.Length; }
		protected virtual bool ReceiveData(byte[] data, int dataLength) => true;
		protected virtual void CompleteContent() { }
		internal override bool Receive(byte[] d, int n) => ReceiveData(d, n);
		internal override void Complete() { CompleteContent(); isDone = true; }
	}

	public class DownloadHandlerAssetBundle : DownloadHandler
	{
		/// <summary>
		/// The url and crc are ignored and the bytes are kept as by a buffer handler; the engine's
		/// handler builds the bundle and exposes it as assetBundle, which is missing here.
		/// </summary>
		public DownloadHandlerAssetBundle(string url, uint crc) { }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public string url;
		public DownloadHandler downloadHandler;
		public bool isDone { get; private set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError => error != null && responseCode == 0;
		public bool isHttpError => responseCode >= 400;
		public ulong downloadedBytes { get; private set; }
		bool aborted;
		UnityWebRequestAsyncOperation op;
		public UnityWebRequest(string url) { this.url = url; }
		public static UnityWebRequest Get(string url) => new UnityWebRequest(url) { downloadHandler = new DownloadHandlerBuffer() };

		public UnityWebRequestAsyncOperation Send() => SendWebRequest();
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			op = new UnityWebRequestAsyncOperation { webRequest = this };
			DownloadHandler h = downloadHandler ?? (downloadHandler = new DownloadHandlerBuffer());
			int chunk = h is DownloadHandlerScript s ? s.bufferSize : 65536;
			WebHosts.Fetch(url, chunk, (d, n) => { if (!aborted) { downloadedBytes += (ulong)n; h.Receive(d, n); } }, (code, err) =>
			{
				if (aborted) return;
				responseCode = code;
				error = err ?? (code >= 400 ? "HTTP/1.1 " + code : null);
				h.Complete();
				isDone = true;
				op.Complete();
			});
			return op;
		}
		// As the engine's: a request in flight ends at once with an error; its handler gets no more data.
		public void Abort() { if (isDone) return; aborted = true; error = "Request aborted"; isDone = true; op?.Complete(); }
		public void Dispose() => downloadHandler?.Dispose();
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerAssetBundle(uri, 0) };
	}
}

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Networking.UnityWebRequest request;
		public WWW(string url) { this.url = url; request = Networking.UnityWebRequest.Get(url); request.SendWebRequest(); }
		public string url { get; }
		public override bool keepWaiting => !request.isDone;
		public byte[] bytes => request.downloadHandler.data;
		public string error => request.error;
		public void Dispose() => request.Dispose();
	}

	public class AssetBundle : Object
	{
		readonly List<Object> assets = new List<Object>();

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return LoadFromMemory(File.ReadAllBytes(path));
		}
		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			try
			{
				using var zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read);
				var b = new AssetBundle();
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					using var ms = new MemoryStream();
					using (Stream s = e.Open()) s.CopyTo(ms);
					b.assets.Add(MakeAsset(e.Name, ms.ToArray()));
				}
				return b;
			}
			catch (InvalidDataException) { Debug.LogError("Failed to decompress data for the AssetBundle"); return null; }
		}

		// An image entry loads as a Texture2D named by the entry; any other entry as a TextAsset.
		static Object MakeAsset(string entry, byte[] data)
		{
			string name = Path.GetFileNameWithoutExtension(entry);
			string ext = Path.GetExtension(entry).ToLowerInvariant();
			if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
			{
				int w = 8, h = 8;
				if (data.Length > 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				{
					w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
					h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				}
				return new Texture2D(w, h) { name = name };
			}
			return new TextAsset(System.Text.Encoding.UTF8.GetString(data)) { name = name };
		}

		public Object[] LoadAllAssets() => assets.ToArray();
		public T[] LoadAllAssets<T>() where T : Object => assets.OfType<T>().ToArray();
		public T LoadAsset<T>(string name) where T : Object => assets.OfType<T>().FirstOrDefault(a => string.Equals(a.name, Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase));
		public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects) foreach (Object a in assets) a.m_Destroyed = true; assets.Clear(); m_Destroyed = true; }
	}
}
