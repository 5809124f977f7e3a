/*
 * Drives the program end to end against a local Python Twitter server, which TwitterServer starts
 * once for the class; it also sets the API, update-check and config-folder environment variables,
 * and every later child process inherits them. Each test gets a new instance, whose constructor
 * marks the terms as agreed and deletes any stored login. Form tests run Form1 in this process and
 * press buttons by control name while a timer closes any other window. Command tests run the built
 * executable under Mono and poll for its response.json. All tests share these files, variables and
 * the server, so parallel runs are turned off.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AdysTech.CredentialManager;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VaNiiTweetHelper.Tests
{
	// Starts stubs/twitter_server.py on a free loopback port and points the program, and the commands it starts, at it.
	public class TwitterServer : IDisposable
	{
		public readonly string Url = "http://127.0.0.1:" + FreePort();
		public string LastAuthorizeUri;
		private readonly Process server;

		public TwitterServer()
		{
			server = Process.Start(new ProcessStartInfo("python3", "../../../../stubs/twitter_server.py " + Url.Split(':')[2]) { UseShellExecute = false, RedirectStandardOutput = true });
			// Each output line replaces the value with its text from the first "http" onward. The
			// null that marks the end of output keeps the old value.
			server.OutputDataReceived += (sender, e) => LastAuthorizeUri = e.Data == null ? LastAuthorizeUri : e.Data.Substring(e.Data.IndexOf("http"));
			server.BeginOutputReadLine();
			Environment.SetEnvironmentVariable("TWITTER_API_URL", Url);
			Environment.SetEnvironmentVariable("VANIITWEETHELPER_UPDATE_INFO_URI", Url + "/api/vaniitweethelper/update.json");
			// On Mono, ApplicationData follows XDG_CONFIG_HOME, so the stored credential ends up
			// under ./appdata, which forgetLogin deletes.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.GetFullPath("appdata"));
			// Waits for the server to answer, retrying every 100 ms. After 50 failed retries
			// (about five seconds) the next WebException is not caught, and the fixture fails.
			for (int i = 0; ; i++)
			{
				try
				{
					new WebClient().DownloadString(Url + "/api/vaniitweethelper/update.json");
					return;
				}
				catch (WebException) when (i < 50)
				{
					Thread.Sleep(100);
				}
			}
		}

		/// <summary>
		/// Binding port 0 lets the system choose a free port. Stopping the listener releases it for
		/// the caller; the version test uses this to get a port where nothing listens.
		/// </summary>
		public static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			server.Kill();
		}
	}

	public class VaNiiTweetHelperTests : IClassFixture<TwitterServer>
	{
		private readonly TwitterServer server;

		/// <summary>
		/// xUnit builds a new instance for every test, so each test begins with the terms agreed
		/// and no credential, while the server fixture is shared.
		/// </summary>
		public VaNiiTweetHelperTests(TwitterServer server)
		{
			this.server = server;
			File.WriteAllText("config.json", "{\"isTermAgree_v0_02\":true}");
			forgetLogin();
		}

		// A new user profile: no credential stored.
		private static void forgetLogin()
		{
			if (Directory.Exists("appdata"))
			{
				Directory.Delete("appdata", true);
			}
		}

		// Answers every dialog but the form under test while the action runs, as a person would.
		private static void answerDialogs(Form form, Action action)
		{
			// A WinForms timer ticks only while a message loop runs, and a modal dialog runs its
			// own loop. So a dialog opened during the action gets closed, and the action can
			// return. The ToList copy is needed because closing a form changes OpenForms.
			var timer = new System.Windows.Forms.Timer { Interval = 300 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form other in Application.OpenForms.Cast<Form>().ToList())
				{
					if (other != form)
					{
						other.Close();
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Disposing stops the timer so it cannot close forms after the action ends.
				timer.Dispose();
			}
		}

		private static Form1 start()
		{
			var form = new Form1();
			answerDialogs(form, form.Show);
			return form;
		}

		private static void click(Form form, string button)
		{
			// The Controls indexer finds only direct children by Name and gives null when none
			// matches.
			answerDialogs(form, ((Button)form.Controls[button]).PerformClick);
		}

		private static string text(Form form, string control)
		{
			return form.Controls[control].Text;
		}

		// Login, then the PIN that the authorize page shows for the session, given the screen name.
		private string pinFor(Form1 form, string name)
		{
			try
			{
				click(form, "LoginButton");
			}
			catch (Win32Exception)
			{
				// Mono cannot open the browser; the session is made before that.
			}
			// Gives the server time to print the authorize URL that sets LastAuthorizeUri.
			Thread.Sleep(500);
			string page = new WebClient().DownloadString(server.LastAuthorizeUri + "&screen_name=" + name);
			// When the page has no PIN, Groups[1].Value is the empty string, so an empty PIN is
			// returned.
			return Regex.Match(page, @"PIN: <b>(\d+)</b>").Groups[1].Value;
		}

		private Form1 login(string name)
		{
			Form1 form = start();
			form.Controls["PINinputbox"].Text = pinFor(form, name);
			click(form, "PINEnterButton");
			return form;
		}

		// Writes command.json (none for null), runs `VaNiiTweetHelper.exe command` and reads response.json.
		private static JObject run(string command, out Process process)
		{
			// Removing the old files keeps a previous response from being read. File.Delete does
			// not throw when the file is absent.
			File.Delete("response.json");
			File.Delete("command.json");
			if (command != null)
			{
				File.WriteAllText("command.json", command);
			}
			process = Process.Start(new ProcessStartInfo("mono", "VaNiiTweetHelper.exe command") { UseShellExecute = false });
			// Polls every 100 ms and retries any failure, including a file that is only partly
			// written. After 300 retries (about 30 seconds) the exception escapes.
			for (int i = 0; ; i++)
			{
				try
				{
					return JObject.Parse(File.ReadAllText("response.json"));
				}
				catch (Exception) when (i < 300)
				{
					Thread.Sleep(100);
				}
			}
		}

		private static JObject run(string command)
		{
			Process process;
			JObject response = run(command, out process);
			// Fails the test if the process has not exited within 30 seconds.
			Assert.True(process.WaitForExit(30000));
			return response;
		}

		/// <summary>
		/// A successful update is expected to leave the process running; it is checked after one
		/// second and then killed so it does not linger.
		/// </summary>
		private static void assertStaysOnForm3(Process process)
		{
			Thread.Sleep(1000);
			Assert.False(process.HasExited);
			process.Kill();
		}

		[Fact]
		public void TermsDialogAgreeAndDisagreeSetTheFlag()
		{
			// Each click rewrites config.json at once, so the file is read right after it. The
			// true case runs last.
			foreach (bool agree in new bool[] { false, true })
			{
				var form2 = new Form2();
				form2.Show();
				((Button)form2.Controls[agree ? "AgreeButton" : "DisagreeButton"]).PerformClick();
				Assert.Equal(agree, (bool)JObject.Parse(File.ReadAllText("config.json"))["isTermAgree_v0_02"]);
			}
		}

		[Fact]
		public void LoginByPinAndOnlyByTheRightPin()
		{
			Form1 form = start();
			string pin = pinFor(form, "alice");
			// Appending a digit makes a wrong PIN, for example "1234" becomes "12340", and the
			// status must stay Logout.
			form.Controls["PINinputbox"].Text = pin + "0";
			click(form, "PINEnterButton");
			Assert.Equal("Status: Logout", text(form, "StatusLabel"));
			form.Controls["PINinputbox"].Text = pin;
			click(form, "PINEnterButton");
			Assert.Equal("Status: Login OK", text(form, "StatusLabel"));
			Assert.Equal("ID: @alice", text(form, "ScreenNameLabel"));
			form.Close();
		}

		[Fact]
		public void LoginIsKeptAcrossStartsUntilLogout()
		{
			// Closing the first form and starting a new one checks that the login is read back
			// from the credential store.
			login("carol").Close();
			Form1 form = start();
			Assert.Equal("Status: Login OK", text(form, "StatusLabel"));
			Assert.Equal("ID: @carol", text(form, "ScreenNameLabel"));
			click(form, "RemoveButton");
			Assert.Equal("Status: Logout", text(form, "StatusLabel"));
			form.Close();
			form = start();
			Assert.Equal("Status: Logout", text(form, "StatusLabel"));
			form.Close();
		}

		[Fact]
		public void CommandModeEchoesAndAnswersErrors()
		{
			login("dave").Close();
			JObject echo = run("{\"command\":\"echo\",\"status\":\"hi\",\"imagePath\":\"a.png\",\"sequence\":7}");
			Assert.Equal("{\"successed\":true,\"text\":[\"hi\"],\"exception\":\"a.png\",\"sequence\":7}", echo.ToString(Newtonsoft.Json.Formatting.None));
			Assert.Equal("Command Error", (string)run("{\"command\":\"nope\"}")["text"][0]);
			Assert.Equal("File not found", (string)run(null)["exception"]);
			Assert.Equal("Command json parse error", (string)run("not json")["exception"]);
			// The next test's constructor writes the agreed flag again.
			File.WriteAllText("config.json", "{\"isTermAgree_v0_02\":false}");
			Assert.Equal("Not Agree", (string)run("{\"command\":\"echo\"}")["exception"]);
		}

		[Fact]
		public void CommandModeTweetsWithAndWithoutImageAndReadsTimelines()
		{
			login("erin").Close();
			Process process;
			Assert.Equal("OK", (string)run("{\"command\":\"update\",\"status\":\"first\"}", out process)["text"][0]);
			assertStaysOnForm3(process);
			File.WriteAllBytes("image.png", new byte[] { 137, 80, 78, 71 });
			Assert.Equal("OK", (string)run("{\"command\":\"updateWithImage\",\"status\":\"second @erin\",\"imagePath\":\"image.png\"}", out process)["text"][0]);
			assertStaysOnForm3(process);

			var client = new WebClient();
			// Sends the user name stored under the program's credential target as the OAuth token,
			// then reads the home timeline straight from the server.
			client.Headers["Authorization"] = "OAuth oauth_token=\"" + CredentialManager.GetCredentials("VaNiiTweetHelperCredential").UserName + "\"";
			// Index 0 is expected to hold the later post.
			JToken posted = JArray.Parse(client.DownloadString(server.Url + "/1.1/statuses/home_timeline.json"))[0];
			Assert.Equal("second @erin", (string)posted["text"]);
			Assert.NotEmpty(posted["media_ids"]);

			string[] home = run("{\"command\":\"home\"}")["text"].ToObject<string[]>();
			Assert.Equal(2, home.Length);
			// Each line is the screen name, the time as yyyy/MM/dd HH:mm:ss, a newline, and then
			// the tweet text.
			Assert.Matches(@"^erin \d{4}/\d\d/\d\d \d\d:\d\d:\d\d\nsecond @erin$", home[0]);
			Assert.EndsWith("\nfirst", home[1]);
			// Only the post that mentions @erin is expected among the replies.
			Assert.Equal(new string[] { home[0] }, run("{\"command\":\"reply\"}")["text"].ToObject<string[]>());

			JObject missing = run("{\"command\":\"updateWithImage\",\"status\":\"third\",\"imagePath\":\"missing.png\"}");
			Assert.False((bool)missing["successed"]);
			Assert.Contains("missing.png", (string)missing["exception"]);
			// Deleting appdata removes the stored credential, so the next update answers Logout.
			forgetLogin();
			Assert.Equal("Logout", (string)run("{\"command\":\"update\",\"status\":\"third\"}")["exception"]);
		}

		[Fact]
		public void VersionCommandAnswersTheServedVersionsOrTheDownloadError()
		{
			JObject served = JObject.Parse(File.ReadAllText("../../../../stubs/update.json"));
			JObject version = run("{\"command\":\"version\"}");
			Assert.True((bool)version["successed"]);
			Assert.Equal(new string[] { (string)served["VaNiiMenu"], (string)served["current"], "v0.02" }, version["text"].ToObject<string[]>());

			string uri = Environment.GetEnvironmentVariable("VANIITWEETHELPER_UPDATE_INFO_URI");
			// Nothing listens on a port FreePort returns, so the download is refused.
			Environment.SetEnvironmentVariable("VANIITWEETHELPER_UPDATE_INFO_URI", "http://127.0.0.1:" + TwitterServer.FreePort() + "/update.json");
			JObject failed = run("{\"command\":\"version\"}");
			// The URI is restored before the asserts, so a failing assert does not leave later
			// tests with the wrong URI.
			Environment.SetEnvironmentVariable("VANIITWEETHELPER_UPDATE_INFO_URI", uri);
			Assert.False((bool)failed["successed"]);
			Assert.Equal("Exception", (string)failed["text"][0]);
			Assert.Contains("refused", (string)failed["exception"]);
		}
	}
}
