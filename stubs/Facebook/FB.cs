// Stand-in for the Facebook SDK: a Facebook where nobody is signed in. Init succeeds (isFBExist), Login answers
// "cancelled", and API and AppRequest answer with an error. Every answer comes on the next frame.
// Only tests sign a user in:
//   FB.test_sign_in(user_id, first_name, last_name, params FB.test_friend[] friends) signs that user in at once
//     (IsLoggedIn true, as a session kept from an earlier run); Login then succeeds as that user, Logout signs out
//     until the next Login, and Graph calls answer from this data:
//     "/me?fields=..." (or the user's id, or a friend's id) gives id, first_name, last_name, name and
//     friends {data: [{id, first_name, last_name, name, installed (only when true), picture {data {is_silhouette}}}]},
//     the fields limited to those named at the top level of the query;
//   AppRequest answers {request: <new id>, to: [ids]};
//   FB.test_sign_out() forgets the user: nobody is signed in again.
using System;
using System.Collections.Generic;
using System.Text.Json;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Error { get; }
	public string Text { get; }
}

public static class FB
{
	// A friend of the signed-in test user.
	public class test_friend
	{
		public string id, first_name, last_name;
		public bool installed, is_silhouette;

		public test_friend(string id, string first_name, string last_name, bool installed, bool is_silhouette = false)
		{
			this.id = id;
			this.first_name = first_name;
			this.last_name = last_name;
			this.installed = installed;
			this.is_silhouette = is_silhouette;
		}
	}

	static string ms_user_id, ms_first_name, ms_last_name;
	static test_friend[] ms_friends = new test_friend[0];
	static bool ms_logged_in;
	static int ms_request_count;

	public static bool isFBExist { get; private set; }
	public static bool IsLoggedIn => ms_logged_in;
	public static string UserId => ms_logged_in ? ms_user_id : "";
	public static string AccessToken => ms_logged_in ? "token-" + ms_user_id : "";

	public static void Init(InitDelegate on_init)
	{
		isFBExist = true;
		if (on_init != null)
		{
			NextFrame.Call(() => on_init());
		}
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		FBResult result;
		if (ms_user_id != null)
		{
			ms_logged_in = true;
			result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { ["user_id"] = ms_user_id, ["access_token"] = AccessToken }), null);
		}
		else
		{
			result = new FBResult(null, "Login cancelled by the user");
		}
		answer(callback, result);
	}

	public static void Logout()
	{
		ms_logged_in = false;
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		FBResult result = new FBResult(null, "Not signed in");
		if (ms_logged_in)
		{
			int q = query.IndexOf('?');
			string path = (q < 0 ? query : query.Substring(0, q)).Trim('/');
			string fields = q < 0 ? "" : query.Substring(q + 1);
			fields = fields.StartsWith("fields=") ? fields.Substring(7) : "";
			Dictionary<string, object> node = null;
			if (path == "me" || path == ms_user_id)
			{
				node = person(ms_user_id, ms_first_name, ms_last_name);
				List<object> friends = new List<object>();
				foreach (test_friend f in ms_friends)
				{
					friends.Add(friend(f));
				}
				node["friends"] = new Dictionary<string, object> { ["data"] = friends };
			}
			else
			{
				foreach (test_friend f in ms_friends)
				{
					if (f.id == path)
					{
						node = friend(f);
					}
				}
			}
			if (node == null)
			{
				result = new FBResult(null, "Unknown object " + path);
			}
			else
			{
				if (fields != "")
				{
					List<string> wanted = top_level_fields(fields);
					foreach (string key in new List<string>(node.Keys))
					{
						if (!wanted.Contains(key))
						{
							node.Remove(key);
						}
					}
				}
				result = new FBResult(JsonSerializer.Serialize(node), null);
			}
		}
		answer(callback, result);
	}

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		FBResult result = new FBResult(null, "Not signed in");
		if (ms_logged_in)
		{
			ms_request_count++;
			result = new FBResult(JsonSerializer.Serialize(new Dictionary<string, object>
			{
				["request"] = "request_" + ms_request_count,
				["to"] = to ?? new string[0],
			}), null);
		}
		answer(callback, result);
	}

	// Tests only: signs this user in, with these friends.
	public static void test_sign_in(string user_id, string first_name, string last_name, params test_friend[] friends)
	{
		ms_user_id = user_id;
		ms_first_name = first_name;
		ms_last_name = last_name;
		ms_friends = friends ?? new test_friend[0];
		ms_logged_in = true;
	}

	// Tests only: nobody is signed in any more.
	public static void test_sign_out()
	{
		ms_user_id = ms_first_name = ms_last_name = null;
		ms_friends = new test_friend[0];
		ms_logged_in = false;
	}

	static void answer(FacebookDelegate callback, FBResult result)
	{
		if (callback != null)
		{
			NextFrame.Call(() => callback(result));
		}
	}

	static Dictionary<string, object> person(string id, string first_name, string last_name)
	{
		return new Dictionary<string, object>
		{
			["id"] = id,
			["first_name"] = first_name,
			["last_name"] = last_name,
			["name"] = first_name + " " + last_name,
		};
	}

	static Dictionary<string, object> friend(test_friend f)
	{
		Dictionary<string, object> node = person(f.id, f.first_name, f.last_name);
		if (f.installed)
		{
			node["installed"] = true;
		}
		node["picture"] = new Dictionary<string, object> { ["data"] = new Dictionary<string, object> { ["is_silhouette"] = f.is_silhouette } };
		return node;
	}

	// "id,name,friends.fields(a,b)" -> id, name, friends
	static List<string> top_level_fields(string fields)
	{
		List<string> names = new List<string>();
		int depth = 0, start = 0;
		for (int i = 0; i <= fields.Length; i++)
		{
			if (i == fields.Length || (fields[i] == ',' && depth == 0))
			{
				string field = fields.Substring(start, i - start);
				int end = field.IndexOfAny(new[] { '.', '(', '{' });
				names.Add((end < 0 ? field : field.Substring(0, end)).Trim());
				start = i + 1;
			}
			else if (fields[i] == '(' || fields[i] == '{')
			{
				depth++;
			}
			else if (fields[i] == ')' || fields[i] == '}')
			{
				depth--;
			}
		}
		return names;
	}
}

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}
}
