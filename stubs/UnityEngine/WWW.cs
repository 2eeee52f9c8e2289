// Stand-in for the game engine's UnityEngine API (WWW, WWWForm): a real HTTP request with HttpClient, started at once;
// a GET for WWW(url), a form url-encoded POST for WWW(url, form). Coroutines yielding it wait until isDone; while one
// is under way, each frame waits for it up to its own length in real time (Engine.Frame).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static int sUnderWay;
		internal static bool UnderWay { get { return System.Threading.Volatile.Read(ref sUnderWay) > 0; } }
		volatile bool mDone;
		string mText = "", mError;
		byte[] mBytes = new byte[0];
		public readonly string url;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			System.Threading.Interlocked.Increment(ref sUnderWay);
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					mBytes = await r.Content.ReadAsByteArrayAsync();
					mText = System.Text.Encoding.UTF8.GetString(mBytes);
					if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e)
				{
					mError = e.Message;
				}
				mDone = true;
				System.Threading.Interlocked.Decrement(ref sUnderWay);
			});
		}

		public bool isDone { get { return mDone; } }
		public string error { get { return mDone ? mError : null; } }
		public string text { get { return mDone ? mText : ""; } }
		public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }
		public float progress { get { return mDone ? 1f : 0f; } }
		public void Dispose() { }
	}
}
