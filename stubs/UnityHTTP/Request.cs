// Stand-in for UnityHTTP: a real POST of a WWWForm's fields (form-urlencoded) through System.Net.Http, in the
// background. Send() starts it once and returns an IEnumerator that yields null until it is done, so a coroutine
// doing `yield return request.Send();` waits for it. When done: on a 2xx answer exception is null and
// response.Text holds the body; on any other status exception holds an HttpRequestException (and response.Text the
// body); on a network failure exception holds the failure and response.Text is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
	public class Request
	{
		static readonly HttpClient ms_client = new HttpClient();

		readonly string m_url;
		readonly List<KeyValuePair<string, string>> m_fields;
		bool m_sent;
		volatile bool m_done;

		public Request(string url, UnityEngine.WWWForm form)
		{
			m_url = url;
			m_fields = new List<KeyValuePair<string, string>>(form.fields);
		}

		public bool isDone => m_done;
		public Exception exception { get; private set; }
		public Response response { get; private set; }

		public IEnumerator Send()
		{
			if (!m_sent)
			{
				m_sent = true;
				Task.Run(post);
			}
			return wait();
		}

		IEnumerator wait()
		{
			while (!m_done)
			{
				yield return null;
			}
		}

		async Task post()
		{
			try
			{
				using (HttpResponseMessage answer = await ms_client.PostAsync(m_url, new FormUrlEncodedContent(m_fields)))
				{
					response = new Response(await answer.Content.ReadAsStringAsync());
					if (!answer.IsSuccessStatusCode)
					{
						exception = new HttpRequestException("HTTP " + (int)answer.StatusCode + " " + answer.ReasonPhrase, null, answer.StatusCode);
					}
				}
			}
			catch (Exception e)
			{
				response = new Response(null);
				exception = e;
			}
			m_done = true;
		}
	}

	public class Response
	{
		public Response(string text)
		{
			Text = text;
		}

		public string Text { get; }
	}
}
