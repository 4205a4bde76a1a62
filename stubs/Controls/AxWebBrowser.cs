// Stand-in for the Internet Explorer ActiveX browser (AxSHDocVw.AxWebBrowser), which needs COM and Windows.
// It fetches the address over HTTP and shows what came back as text: it renders no HTML.
using System;
using System.ComponentModel;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private readonly TextBox page = new TextBox();

		public AxWebBrowser()
		{
			page.Multiline = true;
			page.ReadOnly = true;
			page.ScrollBars = ScrollBars.Both;
			page.Dock = DockStyle.Fill;
			Controls.Add(page);
		}

		public AxHost.State OcxState { get; set; }

		public void Navigate(string url, ref object flags, ref object targetFrameName, ref object postData, ref object headers)
		{
			try
			{
				using (WebClient client = new WebClient())
				{
					client.UseDefaultCredentials = true;
					client.Encoding = Encoding.UTF8;
					page.Text = client.DownloadString(url);
				}
			}
			catch (Exception ex)
			{
				page.Text = ex.Message;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
