/*
 * Dialog that says the tweet was sent; OK or Enter closes it.
 */
using System.Windows.Forms;

namespace VaNiiTweetHelper
{
	public partial class Form3 : Form
	{
		public Form3()
		{
			InitializeComponent();
		}
	}
}
