// Stand-in for the Unity engine (not Unity's code): WWW, a real HTTP GET of its URL on a background task.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		string _text = "", _error;
		byte[] _bytes = new byte[0];

		public WWW(string url) {
			this.url = url;
			Task.Run(async () => {
				try {
					// A URL without a scheme is not an HTTP URL: it fails as a malformed one.
					if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https")) throw new ArgumentException("malformed URL: " + url);
					using HttpResponseMessage r = await client.GetAsync(uri);
					_bytes = await r.Content.ReadAsByteArrayAsync();
					_text = System.Text.Encoding.UTF8.GetString(_bytes);
					if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
				} catch (Exception e) { _error = e.InnerException?.Message ?? e.Message; }
				done = true;
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string text { get { return done ? _text : ""; } }
		public byte[] bytes { get { return done ? _bytes : new byte[0]; } }
		public string error { get { return done ? _error : null; } }

		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}
}
