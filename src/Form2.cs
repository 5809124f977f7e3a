/*
 * Shows the terms dialog. Either button writes the choice to config.json beside the executable and
 * closes the form.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace VaNiiTweetHelper
{
	public partial class Form2 : Form
	{
		public Form2()
		{
			InitializeComponent();
		}

		private void saveAgree(bool agree)
		{
			var data = new Form1.JsonConfig();
			data.isTermAgree_v0_02 = agree;
			// The config object is new, so the whole file is replaced by one holding just this
			// flag, written as UTF-8 without a byte-order mark.
			File.WriteAllText(Application.StartupPath + "\\config.json",
				JsonConvert.SerializeObject(data),
				new UTF8Encoding(false)
			);
			Close();
		}

		private void AgreeButton_Click(object sender, EventArgs e)
		{
			saveAgree(true);
		}

		private void DisagreeButton_Click(object sender, EventArgs e)
		{
			saveAgree(false);
		}
	}
}
