// Stand-in for Unity's WWW and WWWForm: WWW makes a real HTTP GET with System.Net.Http in the background;
// a coroutine that yields it waits until isDone. WWWForm keeps its fields for HTTP.Request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient ms_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await ms_client.GetAsync(url);
					m_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e)
				{
					m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				m_done = true;
			});
		}

		public bool isDone { get { return m_done; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// A new texture holding the downloaded image each time, as Unity does.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}
	}

	public class WWWForm
	{
		// The fields in the order added.
		public readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		// The fields url-encoded, as posted.
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var kv in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value ?? ""));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
