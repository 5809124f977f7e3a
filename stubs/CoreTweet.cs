// Stand-in for CoreTweet, the Twitter library that the NuGet registry here does not serve: only the members that
// Form1 calls. Each call is an HTTP request to the API server at TWITTER_API_URL (else https://api.twitter.com)
// carrying the consumer key and the token it holds; the server's JSON answer is read with Newtonsoft.Json, and its
// refusal comes out as an exception with the server's message. stubs/twitter_server.py serves that API here.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CoreTweet
{
	public static class OAuth
	{
		public class OAuthSession
		{
			public string ConsumerKey;
			public string ConsumerSecret;
			public string RequestToken;
			public Uri AuthorizeUri;
		}

		private static string urlOf(string path)
		{
			return (Environment.GetEnvironmentVariable("TWITTER_API_URL") ?? "https://api.twitter.com") + "/" + path;
		}

		/// <summary>
		/// In this stub the Authorization header carries only the consumer key and token, with no
		/// signature; CoreTweet signs each OAuth 1.0a request with HMAC-SHA1 using the consumer and
		/// token secrets.
		/// </summary>
		internal static JToken Send(string consumerKey, string token, string path, NameValueCollection form)
		{
			string url = urlOf(path);
			var client = new WebClient();
			client.Encoding = new UTF8Encoding(false);
			client.Headers[HttpRequestHeader.Authorization] = "OAuth oauth_consumer_key=\"" + Uri.EscapeDataString(consumerKey) + "\", oauth_token=\"" + Uri.EscapeDataString(token ?? "") + "\"";
			try
			{
				return JToken.Parse(form == null ? client.DownloadString(url) : client.Encoding.GetString(client.UploadValues(url, form)));
			}
			catch (WebException e) when (e.Response != null)
			{
				string answer = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
				// In this stub a refused request comes out as a WebException whose message is the
				// server's first error; CoreTweet throws its own TwitterException instead.
				throw new WebException((string)JToken.Parse(answer)["errors"][0]["message"], e);
			}
		}

		/// <summary>
		/// This stub ignores the proxy argument, while CoreTweet sends its request through the
		/// given proxy.
		/// </summary>
		public static OAuthSession Authorize(string consumerKey, string consumerSecret, string oauthCallback, IWebProxy proxy)
		{
			var session = new OAuthSession();
			session.ConsumerKey = consumerKey;
			session.ConsumerSecret = consumerSecret;
			session.RequestToken = (string)Send(consumerKey, null, "oauth/request_token", new NameValueCollection { { "oauth_callback", oauthCallback } })["oauth_token"];
			session.AuthorizeUri = new Uri(urlOf("oauth/authorize?oauth_token=" + session.RequestToken));
			return session;
		}

		public static Tokens GetTokens(OAuthSession session, string pin)
		{
			var answer = Send(session.ConsumerKey, session.RequestToken, "oauth/access_token", new NameValueCollection { { "oauth_verifier", pin } });
			return Tokens.Create(session.ConsumerKey, session.ConsumerSecret, (string)answer["oauth_token"], (string)answer["oauth_token_secret"]);
		}
	}

	public static class OAuth2
	{
		public static OAuth2Token GetToken(string consumerKey, string consumerSecret)
		{
			var token = new OAuth2Token();
			token.BearerToken = (string)OAuth.Send(consumerKey, null, "oauth2/token", new NameValueCollection { { "grant_type", "client_credentials" } })["access_token"];
			return token;
		}
	}

	public class OAuth2Token
	{
		public string BearerToken;
	}

	public class Tokens
	{
		public string ConsumerKey;
		public string ConsumerSecret;
		public string AccessToken;
		public string AccessTokenSecret;
		public AccountApi Account;
		public StatusesApi Statuses;
		public MediaApi Media;

		public static Tokens Create(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
		{
			var tokens = new Tokens();
			tokens.ConsumerKey = consumerKey;
			tokens.ConsumerSecret = consumerSecret;
			tokens.AccessToken = accessToken;
			tokens.AccessTokenSecret = accessTokenSecret;
			tokens.Account = new AccountApi { Tokens = tokens };
			tokens.Statuses = new StatusesApi { Tokens = tokens };
			tokens.Media = new MediaApi { Tokens = tokens };
			return tokens;
		}
	}

	public abstract class ApiProviderBase
	{
		internal Tokens Tokens;

		internal JToken Send(string path, NameValueCollection form)
		{
			return OAuth.Send(Tokens.ConsumerKey, Tokens.AccessToken, path, form);
		}
	}

	public class AccountApi : ApiProviderBase
	{
		public User VerifyCredentials()
		{
			return Send("1.1/account/verify_credentials.json", null).ToObject<User>();
		}
	}

	public class StatusesApi : ApiProviderBase
	{
		public Status Update(string status, long[] media_ids = null)
		{
			var form = new NameValueCollection { { "status", status } };
			if (media_ids != null)
			{
				form.Add("media_ids", string.Join(",", media_ids));
			}
			return Send("1.1/statuses/update.json", form).ToObject<Status>();
		}

		public Status[] HomeTimeline()
		{
			return Send("1.1/statuses/home_timeline.json", null).ToObject<Status[]>();
		}

		public Status[] MentionsTimeline()
		{
			return Send("1.1/statuses/mentions_timeline.json", null).ToObject<Status[]>();
		}
	}

	public class MediaApi : ApiProviderBase
	{
		public MediaUploadResult Upload(FileInfo media)
		{
			var form = new NameValueCollection { { "media_data", Convert.ToBase64String(File.ReadAllBytes(media.FullName)) } };
			return Send("1.1/media/upload.json", form).ToObject<MediaUploadResult>();
		}
	}

	public class User
	{
		[JsonProperty("screen_name")]
		public string ScreenName;
	}

	public class Status
	{
		public User User;
		[JsonProperty("created_at")]
		public DateTimeOffset CreatedAt;
		public string Text;
	}

	public class MediaUploadResult
	{
		[JsonProperty("media_id")]
		public long MediaId;
	}
}
