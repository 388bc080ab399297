// Stand-in for the Unity engine (WWW and WWWForm, doing real HTTP)
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
	}

	// GET, or POST form-urlencoded with a form; done in the background
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task task;
		byte[] data;
		string err;
		Texture2D tex;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) { task = Fetch(url, form); }

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				using (HttpResponseMessage r = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields)))
				{
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; data = new byte[0]; }
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return isDone ? tex ?? (tex = new Texture2D { data = data }) : null; } }
		// Unity's asset bundles cannot be read here
		public AssetBundle assetBundle { get { return null; } }
		/// <summary>
		/// Does nothing here; in Unity, disposing a WWW aborts an unfinished download and frees its
		/// data.
		/// </summary>
		public void Dispose() { }
	}
}
