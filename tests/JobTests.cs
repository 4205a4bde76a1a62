/*
 * Drives the RSExplorer main window end to end against an in-process report server loaded from
 * catalog.xml beside the test binaries, reaching private fields and protected event methods by
 * reflection. Each test opens a MainForm with Open, usually refreshes the catalog through the
 * Tools menu, then finds menus and tree nodes by caption with Menu and Node. A modal window blocks
 * the calling code, so Answer must be armed before the call that opens one; its timer answers the
 * dialog from inside the modal loop and records what it said for reading afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using RSExplorer;
using Xunit;

namespace RSExplorer.Tests
{
	// One test a job of the program, through MainForm shown under Xvfb, against the report server stand-in.
	public class JobTests
	{
		/// <summary>
		/// A static initializer runs once, so every test shares this server and catalog; a test
		/// needing another catalog starts its own with StartServer.
		/// </summary>
		private static readonly string Address = StartServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.xml"));

		private static int FreePort()
		{
			// Port 0 lets the system choose a free port; the listener is stopped before returning
			// so the server can bind it, and nothing listens there afterwards unless a server is
			// started on it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static string StartServer(string catalog)
		{
			// The server listens at the host root; the returned address adds /ReportServer, to
			// which the form appends ReportService.asmx itself.
			int port = FreePort();
			ReportServer.Program.Start("http://localhost:" + port + "/", catalog);
			return "http://localhost:" + port + "/ReportServer";
		}

		private static T Get<T>(object owner, string field)
		{
			// A misspelled field name yields a null FieldInfo and a NullReferenceException, so the
			// test fails instead of reading a default.
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Raise(Control control, string method, EventArgs e)
		{
			// Calls the protected On... method declared on Control, so handlers run synchronously
			// as if the event came from input.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		// The main window as Main opens it, its Address bar pointed at the address.
		private static MainForm Open(string address)
		{
			MainForm form = new MainForm();
			form.Show();
			// Pumps pending messages so load and layout work finishes before any field is read.
			Application.DoEvents();
			if (address != null)
				Get<DevExpress.XtraBars.BarEditItem>(form, "barItemURL").EditValue = address;
			return form;
		}

		private static ToolStripMenuItem Menu(MainForm form, params string[] captions)
		{
			// Single throws when a caption is missing or repeated at any level, so Menu(form,
			// "Tools", "Export", "PDF") fails loudly if the menu changes.
			ToolStripItemCollection items = Get<Control>(form, "barDockControlTop").Controls.OfType<MenuStrip>().Single().Items;
			ToolStripMenuItem item = null;
			foreach (string caption in captions)
			{
				item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == caption);
				items = item.DropDownItems;
			}
			return item;
		}

		private static TreeView Tree(MainForm form)
		{
			return Get<TreeView>(form, "treeList");
		}

		private static TreeNode Node(MainForm form, params string[] names)
		{
			TreeNodeCollection nodes = Tree(form).Nodes;
			TreeNode node = null;
			foreach (string name in names)
			{
				// Walks one tree level per name; called with no names it returns null.
				node = nodes.Cast<TreeNode>().Single(n => n.Text == name);
				nodes = node.Nodes;
			}
			return node;
		}

		private static void Click(MainForm form, TreeNode node)
		{
			// EnsureVisible scrolls the node into view so its Bounds lie in the client area, and
			// the point 2 pixels inside them hit-tests onto that node.
			node.EnsureVisible();
			Raise(Tree(form), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
		}

		private static void DoubleClick(MainForm form, TreeNode node)
		{
			// The mouse down selects the node first, so the double-click handler acts on it.
			Click(form, node);
			Raise(Tree(form), "OnDoubleClick", EventArgs.Empty);
		}

		// Answers the next modal window (message box, file or parameter dialog) from a timer, as a user
		// would, and gives back its caption and message.
		private static Func<string> Answer(Action<Form> answer)
		{
			string said = null;
			// A Windows Forms timer ticks on the UI thread, also inside a dialog's modal loop,
			// which is what lets it reach the dialog blocking the test.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Ticks before any modal form exists return and keep polling every 100 ms.
				Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (modal == null)
					return;
				// Disposed before answering, so one Answer handles one dialog; a nested dialog
				// needs its own Answer.
				timer.Dispose();
				FieldInfo text = modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				// Caption, ": ", then the msgbox_text field when the form has one; a dialog with
				// an empty caption gives ": " followed by its message.
				said = modal.Text + ": " + (text == null ? "" : text.GetValue(modal));
				answer(modal);
			};
			timer.Start();
			// Read after the blocking call returns; null if no modal window appeared.
			return () => said;
		}

		private static void Close(Form modal)
		{
			// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
			modal.DialogResult = DialogResult.OK;
		}

		private static void SetParameter(MainForm form, string value, string button)
		{
			Answer(dialog =>
			{
				dialog.Controls.OfType<TextBox>().Single().Text = value;
				// The button is picked by caption, so "OK" or "Cancel" chooses whether the value
				// is kept.
				dialog.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
			});
			// Double-clicking the Year parameter node opens the dialog that the armed Answer
			// fills.
			DoubleClick(form, Node(form, "Sales", "Orders", "Year"));
		}

		private static string Preview(MainForm form)
		{
			DoubleClick(form, Node(form, "Sales", "Orders"));
			// The rendered page is read from the browser control's first child.
			return Get<Control>(form, "webBrowser").Controls[0].Text;
		}

		// Exports the focused report as PDF to the file through the save dialog, and gives back what the
		// program said then.
		private static string ExportPdf(MainForm form, string file)
		{
			Func<string> said = null;
			Answer(dialog =>
			{
				// The file name box is the one editable combo, told apart from drop-down-list
				// combos by its style.
				dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
				// Armed before Save is clicked, because the confirmation box opens modally from
				// within that click.
				said = Answer(Close);
				dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
			});
			Menu(form, "Tools", "Export", "PDF").PerformClick();
			// said is assigned only once the save dialog was answered, which happens before
			// PerformClick returns.
			return said();
		}

		private static string Url(MainForm form)
		{
			return Get<SoapHttpClientProtocol>(form, "rs").Url;
		}

		[Fact]
		public void StartOpensTheMainWindowWithItsMenusAddressBarAndPanels()
		{
			using (MainForm form = Open(null))
			{
				Assert.Equal("RS Explorer™", form.Text);
				Assert.Equal(new[] { "Refresh", "Export" }, Menu(form, "Tools").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Equal(7, Menu(form, "Tools", "Export").DropDownItems.Count);
				Assert.NotNull(Menu(form, "File", "Exit"));
				// The toolbar text box shows the default address before any is set.
				Assert.Contains(Get<Control>(form, "barDockControlTop").Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripTextBox>()), b => b.Text == "http://localhost/ReportServer");
				Assert.Equal(DockStyle.Left, Get<Control>(form, "dockPanelReports").Dock);
				Assert.True(Tree(form).Visible && Get<Control>(form, "webBrowser").Visible);
				Assert.Equal("http://localhost/ReportServer/ReportService.asmx", Url(form));
			}
		}

		[Fact]
		public void AnAddressRepointsTheClientAndAMalformedOneIsRefused()
		{
			using (MainForm form = Open("http://reports.example/ReportServer/"))
			{
				Assert.Equal("http://reports.example/ReportServer/ReportService.asmx", Url(form));
				Func<string> said = Answer(Close);
				// An unparsable address brings up an error box and leaves the client URL
				// unchanged.
				Get<DevExpress.XtraBars.BarEditItem>(form, "barItemURL").EditValue = "not an address";
				Assert.StartsWith("Ошибка парсинга URL", said());
				Assert.Equal("http://reports.example/ReportServer/ReportService.asmx", Url(form));
			}
		}

		[Fact]
		public void RefreshListsTheCatalogWithItsParameters()
		{
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				Assert.Equal(new[] { "Data Sources", "Sales" }, Tree(form).Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Equal(new[] { "Orders", "Archive", "Orders Link", "Logo" }, Node(form, "Sales").Nodes.Cast<TreeNode>().Select(n => n.Text));
				// Both reports, Orders and Summary, get image 2; the Region parameter gets 6.
				Assert.Equal(new[] { 0, 1, 2, 3, 4, 2, 6 }, new[] { Node(form, "Data Sources", "Sales DB"), Node(form, "Sales"), Node(form, "Sales", "Orders"), Node(form, "Sales", "Orders Link"),
					Node(form, "Sales", "Logo"), Node(form, "Sales", "Archive", "Summary"), Node(form, "Sales", "Orders", "Region") }.Select(n => n.ImageIndex));
				Tree(form).SelectedNode = Node(form, "Sales", "Orders", "Region");
				// Region carries a current value from the catalog, Year has none.
				Assert.Equal("Current value: West", form.GetCurrentRow().Description);
				Tree(form).SelectedNode = Node(form, "Sales", "Orders", "Year");
				Assert.Equal("No default value", form.GetCurrentRow().Description);
			}
		}

		[Fact]
		public void AnUnreachableServerOrAFaultIsShownAndTheTreeStays()
		{
			string broken = Path.GetTempFileName();
			File.WriteAllText(broken, "<catalog><item type='Report' /></catalog>");
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				int count = Tree(form).GetNodeCount(true);
				// First an address with nothing listening, then a server whose catalog makes it
				// answer with a fault.
				foreach (string address in new[] { "http://localhost:" + FreePort() + "/ReportServer", StartServer(broken) })
				{
					Get<DevExpress.XtraBars.BarEditItem>(form, "barItemURL").EditValue = address;
					Func<string> said = Answer(Close);
					Menu(form, "Tools", "Refresh").PerformClick();
					// ": ." requires some message text after the separator.
					Assert.Matches(": .", said());
					// A failed refresh keeps the earlier tree, so the node count is unchanged.
					Assert.Equal(count, Tree(form).GetNodeCount(true));
				}
			}
		}

		[Fact]
		public void AFocusedNodeShowsItsDescription()
		{
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				Control memo = Get<Control>(form, "memoDescription");
				Click(form, Node(form, "Sales"));
				memo.Select();
				Tree(form).Select();
				Click(form, Node(form, "Data Sources"));
				Assert.Equal("Shared data sources", memo.Text);
				// The Down key moves focus from Data Sources to the next root node, Sales.
				Raise(Tree(form), "OnKeyDown", new KeyEventArgs(Keys.Down));
				Assert.Equal("Sales reports", memo.Text);
				Click(form, Node(form, "Sales", "Archive"));
				// Archive has no description, so the memo empties.
				Assert.Equal("", memo.Text);
			}
		}

		[Fact]
		public void DoubleClickingAReportPreviewsIt()
		{
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				// Region takes its current value West; Year has none, so it is sent empty.
				Assert.Equal("<html><body><pre>Report: /Sales/Orders\r\nFormat: HTML4.0\r\nRegion = West\r\nYear = \r\n</pre></body></html>", Preview(form));
			}
		}

		[Fact]
		public void ASetParameterIsStoredForPreviewsAndCancelChangesNothing()
		{
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				SetParameter(form, "2004", "OK");
				Assert.Equal("Current value: 2004", Get<Control>(form, "memoDescription").Text);
				SetParameter(form, "1999", "Cancel");
				// After Cancel the row still holds the earlier 2004.
				Assert.Equal("2004", form.GetCurrentRow().Path);
				Assert.Contains("Year = 2004", Preview(form));
				// Summary has no parameters, so only report and format reach the server.
				DoubleClick(form, Node(form, "Sales", "Archive", "Summary"));
				Assert.Equal("<html><body><pre>Report: /Sales/Archive/Summary\r\nFormat: HTML4.0\r\n</pre></body></html>", Get<Control>(form, "webBrowser").Controls[0].Text);
			}
		}

		[Fact]
		public void AnEmptiedParameterIsDropped()
		{
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				SetParameter(form, "2004", "OK");
				SetParameter(form, "", "OK");
				Assert.Equal("No default value", form.GetCurrentRow().Description);
				// An emptied value is removed from the built URL, not sent as Year= with nothing.
				Assert.DoesNotContain("Year=", form.BuildUrlString());
			}
		}

		[Fact]
		public void ExportWritesTheRenderedReportToAFile()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf"), other = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
			using (MainForm form = Open(Address))
			{
				Menu(form, "Tools", "Refresh").PerformClick();
				SetParameter(form, "2004", "OK");
				// SetParameter left the Year parameter focused, and a parameter node keeps Export
				// disabled.
				Assert.False(Menu(form, "Tools", "Export").Enabled);
				Click(form, Node(form, "Sales", "Orders"));
				Assert.True(Menu(form, "Tools", "Export").Enabled);
				Assert.Equal(": File written to: " + file, ExportPdf(form, file));
				Assert.Equal("Report: /Sales/Orders\r\nFormat: PDF\r\nRegion = West\r\nYear = 2004\r\n", File.ReadAllText(file));
				// A right click near the tree's bottom edge lands below the nodes, where the
				// context menu's Export is disabled.
				Raise(Tree(form), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, Tree(form).Height - 2, 0));
				Assert.False(Tree(form).ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Export").Enabled);
				// Another report gets only its own parameters; a folder, or a refreshed tree, disables Export.
				Click(form, Node(form, "Sales", "Archive", "Summary"));
				ExportPdf(form, other);
				Assert.Equal("Report: /Sales/Archive/Summary\r\nFormat: PDF\r\n", File.ReadAllText(other));
				Click(form, Node(form, "Sales"));
				Assert.False(Menu(form, "Tools", "Export").Enabled);
				Click(form, Node(form, "Sales", "Orders"));
				// Refresh disables Export even though a report was focused before it.
				Menu(form, "Tools", "Refresh").PerformClick();
				Assert.False(Menu(form, "Tools", "Export").Enabled);
			}
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			MainForm form = Open(null);
			Menu(form, "File", "Exit").PerformClick();
			// Exit disposes the form, so no using block is needed here.
			Assert.True(form.IsDisposed);
		}
	}
}
