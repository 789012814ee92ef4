// Stand-in for the web helper: a real form POST that returns the answer's text.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

public static class Web
{
	static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	public static string GetPost(string url, string[] nameValuePairs)
	{
		var form = new List<KeyValuePair<string, string>>();
		for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
			form.Add(new KeyValuePair<string, string>(nameValuePairs[i], nameValuePairs[i + 1]));
		try
		{
			return http.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
		}
		catch (AggregateException e)
		{
			Debug.Log("ERROR: " + e.InnerException.Message);
			return null;
		}
	}
}
