/*
 * Main window of a Twitter client helper that signs in with the OAuth PIN flow and keeps the
 * resulting access token in Windows Credential Manager. On load it shows the logged-out state and
 * then tries to sign in from the stored credential. If it was started with the argument "command",
 * it runs one request from command.json beside the executable, writes response.json and closes.
 * Otherwise it shows the terms dialog when needed and checks for updates. The fields session,
 * token and login carry state between these steps. Nearly every network path first reads the
 * agreement flag through AgreeCheck.
 */
using AdysTech.CredentialManager;
using CoreTweet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace VaNiiTweetHelper
{
	public partial class Form1 : Form
	{

		/// <summary>
		/// Target name of the stored credential: startupLogin reads it, PINEnterButton writes it
		/// and RemoveButton deletes it.
		/// </summary>
		private const string CREDENTIAL_ID = "VaNiiTweetHelperCredential";

		// もうちょい安全な方法がありそう
		private readonly UInt32[] key1 =
		{
			0x00000000U
		};

		/// <summary>
		/// Decoded by keyload and passed as the second key argument of every OAuth call; key1 is
		/// always the first.
		/// </summary>
		private readonly UInt32[] key2 =
		{
			0x00000000U
		};

		/// <summary>
		/// The environment variable, when set, replaces the built-in address used by
		/// getVersionInfo.
		/// </summary>
		static readonly string UPDATE_INFO_URI = Environment.GetEnvironmentVariable("VANIITWEETHELPER_UPDATE_INFO_URI") ?? "https://updates.example/api/vaniitweethelper/update.json";

		/// <summary>
		/// Shape of command.json as read by Json.NET; sequence is copied into the response so the
		/// caller can pair the two.
		/// </summary>
		private struct CommandStruct
		{
			public string command;
			public string status;
			public string imagePath;
			public int sequence;
		}

		/// <summary>
		/// Serialized as response.json; text holds one string, or one string per timeline entry.
		/// </summary>
		private struct ResponseStruct
		{
			public bool successed;
			public string[] text;
			public string exception;
			public int sequence;
		}

		private Form2 form2;
		private Form3 form3;

		private OAuth.OAuthSession session;
		private Tokens token;
		private OAuth2Token app_token;

		/// <summary>
		/// Filled from the update JSON; valid stays false unless that document sets it true, so
		/// absent data counts as a failed check.
		/// </summary>
		private struct VersionInfoStruct
		{
			public bool valid;
			public string current;
			public string VaNiiMenu;
			public string exception;
		}

		/// <summary>
		/// Set only through loginState; processCommand rejects account commands while it is false.
		/// </summary>
		private bool login;

		/// <summary>
		/// Persisted as config.json; the flag defaults to false, so a freshly created file means
		/// not agreed.
		/// </summary>
		public class JsonConfig
		{
			public bool isTermAgree_v0_02;
		}


		/// <summary>
		/// Each uint yields one ASCII character: XOR with a fixed mask, XOR with the previous
		/// encoded value (0 for the first), an extra mask at indexes divisible by 3 and another at
		/// even indexes, then bits 7 to 14 are kept. Index 0 gets both extra masks, 1 none, 2 only
		/// the even one, 3 only the other, 6 both. Because of the chaining, reordering elements
		/// changes every following character.
		/// </summary>
		private string keyload(uint[] key)
		{
			string r = "";
			uint last = 0;
			uint count = 0;
			foreach (uint encoded in key)
			{
				uint decoded = encoded;

				decoded ^= 0x94B35520;
				decoded ^= last;
				if (count % 3 == 0)
				{
					decoded ^= 0x23490214;
				}
				if (count % 2 == 0)
				{
					decoded ^= 0xA55A5A5A;
				}
				decoded >>= 7;
				decoded &= 255;
				last = encoded;
				count++;
				r += Encoding.ASCII.GetString(new Byte[] { (Byte)decoded });
			}
			return r;
		}

		/// <summary>
		/// Only logout is enabled while logged in, and only login and PIN entry while logged out.
		/// The logged-out branch clears the screen name; callers set it themselves before passing
		/// true.
		/// </summary>
		private void loginState(bool ok)
		{
			if (ok)
			{
				login = true;
				RemoveButton.Enabled = true;
				LoginButton.Enabled = false;
				PINinputbox.Enabled = false;
				PINEnterButton.Enabled = false;
				StatusLabel.Text = "Status: Login OK";
				StatusLabel.ForeColor = Color.DarkGreen;
				return;
			}
			login = false;
			RemoveButton.Enabled = false;
			LoginButton.Enabled = true;
			PINinputbox.Enabled = true;
			PINEnterButton.Enabled = true;
			ScreenNameLabel.Text = "";
			StatusLabel.Text = "Status: Logout";
			StatusLabel.ForeColor = Color.Red;
		}

		private void startupLogin()
		{
			if (!AgreeCheck())
			{
				return;
			}

			try
			{
				// If the session or app token cannot be built, the stored credential is not tried
				// at all.
				session = OAuth.Authorize(keyload(key1), keyload(key2), "oob", null);
				app_token = OAuth2.GetToken(keyload(key1), keyload(key2));
			}
			catch (Exception)
			{
				loginState(false);
				return;
			}

			try
			{
				// UserName holds the access token and Password the secret, as PINEnterButton saves
				// them. VerifyCredentials proves they still work; any exception, including a
				// missing credential, ends in the logged-out state.
				NetworkCredential credential = CredentialManager.GetCredentials(CREDENTIAL_ID);
				token = CoreTweet.Tokens.Create(
					keyload(key1), keyload(key2),
					credential.UserName,
					credential.Password
				);
				var account_info = token.Account.VerifyCredentials();
				ScreenNameLabel.Text = "ID: @" + account_info.ScreenName;
				loginState(true);
			}
			catch (Exception)
			{
				loginState(false);
			}
		}

		private void makeResponse(CommandStruct cmd, bool successed, string text, string exception)
		{
			// Overwrites response.json on each call, as UTF-8 without BOM; wrapping text in an
			// array gives single and multi-line replies the same shape.
			string path = Application.StartupPath + "\\response.json";
			ResponseStruct response;
			response = new ResponseStruct();
			response.successed = successed;
			response.text = new string[] { text };
			response.exception = exception;
			response.sequence = cmd.sequence;

			File.WriteAllText(path,
				JsonConvert.SerializeObject(response),
				new UTF8Encoding(false)
			);
		}
		private void makeResponseArray(CommandStruct cmd, bool successed, string[] text, string exception)
		{
			string path = Application.StartupPath + "\\response.json";
			ResponseStruct response = new ResponseStruct();
			response.successed = successed;
			response.text = text;
			response.exception = exception;
			response.sequence = cmd.sequence;

			File.WriteAllText(path,
				JsonConvert.SerializeObject(response),
				new UTF8Encoding(false)
			);
		}


		/// <summary>
		/// Returns valid false with a message when not agreed or when download or parsing fails;
		/// otherwise every field comes from the downloaded JSON.
		/// </summary>
		private VersionInfoStruct getVersionInfo()
		{
			var info = new VersionInfoStruct();
			info.valid = false;
			info.current = "";
			info.VaNiiMenu = "";
			info.exception = "";

			if (!AgreeCheck())
			{
				info.exception = "Not Agree";
				return info;
			}

			try
			{
				byte[] jsonencoded;
				var webClient = new WebClient();
				webClient.Encoding = new UTF8Encoding(false);
				jsonencoded = webClient.DownloadData(UPDATE_INFO_URI);
				info = JsonConvert.DeserializeObject<VersionInfoStruct>(new UTF8Encoding(false).GetString(jsonencoded));
			}
			catch (Exception c)
			{
				info.exception = c.Message;
				return info;
			}
			return info;
		}

		private bool processCommand()
		{
			string path = Application.StartupPath + "\\command.json";
			// Batch mode needs the first argument after the program path to be "command";
			// returning false lets Form1_Load go on with interactive startup.
			if (Environment.GetCommandLineArgs().Length < 2)
			{
				return false;
			}
			if (Environment.GetCommandLineArgs()[1] != "command")
			{
				return false;
			}
			if (!File.Exists(path))
			{
				// With no command read, the default struct is used, so the response carries
				// sequence 0.
				makeResponse(new CommandStruct(), false, "Exception", "File not found");
				Close();
				return true;
			}

			// Pre-filled so a parse failure can still report a response with sequence 0.
			CommandStruct c;
			c = new CommandStruct();
			c.command = null;
			c.imagePath = null;
			c.sequence = 0;
			c.status = "";
			try
			{
				c = JsonConvert.DeserializeObject<CommandStruct>(
					File.ReadAllText(path, new UTF8Encoding(false))
				);
			}
			catch (Exception e)
			{
				makeResponse(c, false, e.Message, "Command json parse error");
				Close();
				return true;
			}
			if (!AgreeCheck())
			{
				makeResponse(c, false, "Exception", "Not Agree");
				Close();
				return true;
			}
			// Checked before the login test so it works while logged out; the array order is
			// VaNiiMenu, current, then this build's label.
			if (c.command == "version")
			{
				var v = getVersionInfo();
				if (v.valid)
				{
					makeResponseArray(c, true, new string[] { v.VaNiiMenu, v.current, VersionLabel.Text }, "");
				}
				else
				{
					makeResponse(c, false, "Exception", v.exception);
				}
				Close();
				return true;
			}
			// login was decided by startupLogin earlier in Form1_Load, so account commands rely on
			// the stored credential.
			if (!login)
			{
				makeResponse(c, false, "Exception", "Logout");
				Close();
				return true;
			}
			switch (c.command)
			{
				case "update":
					try
					{
						token.Statuses.Update(c.status);
					}
					catch (Exception e)
					{
						makeResponse(c, false, "Exception", e.Message);
						break;
					}
					makeResponse(c, true, "OK", "");
						
					// ShowDialog blocks, so Close below runs only after this window is dismissed;
					// response.json is already written by then.
					form3 = new Form3();
					form3.ShowDialog();
					break;
				case "updateWithImage":
					try
					{
						// The file is uploaded first and its MediaId attached to the status; a bad
						// path throws and is reported as an exception.
						var media = token.Media.Upload(new FileInfo(c.imagePath));
						token.Statuses.Update(c.status, media_ids: new long[] { media.MediaId });
					}
					catch (Exception e)
					{
						makeResponse(c, false, "Exception", e.Message);
						break;
					}
					makeResponse(c, true, "OK", "");
					form3 = new Form3();
					form3.ShowDialog();
					break;
				case "home":
					var list_home = new List<String>();
					try
					{
						foreach (Status s in token.Statuses.HomeTimeline())
						{
							// Each entry is screen name, a space, creation time in local time, a
							// newline, then the text.
							String text = s.User.ScreenName + " " + String.Format("{0:yyyy/MM/dd HH:mm:ss}", s.CreatedAt.ToLocalTime()) + "\n" + s.Text ?? "";
							list_home.Add(text);
						}
					}
					catch (Exception e)
					{
						makeResponse(c, false, "Exception", e.Message);
						break;
					}
					makeResponseArray(c, true, list_home.ToArray(), "");
					break;
				case "reply":
					var list_reply = new List<String>();
					try
					{
						foreach (Status s in token.Statuses.MentionsTimeline())
						{
							String text = s.User.ScreenName + " " + String.Format("{0:yyyy/MM/dd HH:mm:ss}", s.CreatedAt.ToLocalTime()) + "\n" + s.Text ?? "";
							list_reply.Add(text);
						}
					}
					catch (Exception e)
					{
						makeResponse(c, false, "Exception", e.Message);
						break;
					}
					makeResponseArray(c, true, list_reply.ToArray(), "");
					break;
				case "echo":
					// Returns status as text and imagePath as exception without calling the API.
					makeResponse(c, true, c.status, c.imagePath);
					break;
				// Also reached when command is missing from the JSON and stays null.
				default:
					makeResponse(c, false, "Command Error", "");
					break;
			}
			Close();
			return true;
		}

		/// <summary>
		/// Creates config.json with the default false flag when absent, then reads it back. The
		/// file is reread on every call, so an agreement written later takes effect without a
		/// restart.
		/// </summary>
		private bool AgreeCheck()
		{
			JsonConfig data = null;
			string path = Application.StartupPath + "\\config.json";
			if (!File.Exists(path))
			{
				data = new JsonConfig();
				File.WriteAllText(path,
					JsonConvert.SerializeObject(data),
					new UTF8Encoding(false)
				);
			}
			data = JsonConvert.DeserializeObject<JsonConfig>(
				File.ReadAllText(path, new UTF8Encoding(false))
			);
			return data.isTermAgree_v0_02;
		}
		public Form1()
		{
			InitializeComponent();
		}

		private void LoginButton_Click(object sender, EventArgs e)
		{
			if (!AgreeCheck())
			{
				MessageBox.Show("You did not agree.\r\nあなたは同意していません", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				// "oob" selects PIN mode; the authorize page opens in the default browser and the
				// user types the shown PIN into PINinputbox.
				session = OAuth.Authorize(keyload(key1), keyload(key2), "oob", null);
			}
			catch (Exception ee)
			{
				MessageBox.Show("Network error.\r\nネットワークエラー" + "\r\n\r\n" + ee.Message, "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			session = OAuth.Authorize(keyload(key1), keyload(key2), "oob", null);
			Process.Start(session.AuthorizeUri.ToString());
		}

		private void PINEnterButton_Click(object sender, EventArgs e)
		{
			if (!AgreeCheck())
			{
				MessageBox.Show("You did not agree.\r\nあなたは同意していません", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// session comes from startupLogin or LoginButton_Click; it stays null only if both
			// failed to build it.
			if (session == null)
			{
				MessageBox.Show("Session invalid.\r\nセッションが無効です。\r\n", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				// The credential is saved only after the token passes VerifyCredentials; on any
				// failure the current login state is left unchanged.
				token = OAuth.GetTokens(session, PINinputbox.Text);
				var account_info = token.Account.VerifyCredentials();
				ScreenNameLabel.Text = "ID: @" + account_info.ScreenName;

				NetworkCredential credential = new NetworkCredential(token.AccessToken, token.AccessTokenSecret);

				CredentialManager.SaveCredentials(CREDENTIAL_ID, credential);

				loginState(true);
				MessageBox.Show("Login succeeded.\r\nログインに成功しました。", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ee)
			{
				MessageBox.Show("Login failed.\r\nログインに失敗しました。\r\n\r\n" + ee.Message, "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// Order matters: reset the controls, try the stored login, then run command mode, which
		/// needs that result. The terms dialog and update check happen only in interactive mode.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			// form1 load
			loginState(false);
			startupLogin();
			if (processCommand())
			{
				return;
			}
			if (!AgreeCheck())
			{
				form2 = new Form2();
				form2.ShowDialog();
			}

			VersionInfoStruct info = getVersionInfo();
			if (info.valid)
			{
				// Any difference from the label text counts as an update; versions are not
				// compared by order.
				if (info.current != VersionLabel.Text)
				{
					MessageBox.Show("Update available.\r\nアップデートがあります。\r\n\r\n" + "Version: " + info.current.ToString(), "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show("Update check failed.\r\nアップデートチェックに失敗\r\n\r\n" + info.exception, "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void RemoveButton_Click(object sender, EventArgs e)
		{
			CredentialManager.RemoveCredentials(CREDENTIAL_ID);
			token = null;
			loginState(false);
			MessageBox.Show("Logout.\r\nログアウトしました。", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Opens Form2 again whatever the current agreement state is.
		/// </summary>
		private void TermButton_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Please read and agree once more.\r\n再度読み同意してください。", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.None);
			form2 = new Form2();
			form2.ShowDialog();
		}
	}
}
