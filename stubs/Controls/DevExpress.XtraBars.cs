// Stand-in for the DevExpress XtraBars menus, bars and docking panels, which can't be had here.
// Written from RSExplorer's calls on plain Windows Forms strips and panels: the look is plain.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public enum BarDockStyle { Top = (int)System.Windows.Forms.DockStyle.Top }
	public enum BarLinkUserDefines { Width }
	public enum BarItemPaintStyle { CaptionInMenu }

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
	}

	public class BarShortcut
	{
		internal readonly Keys Key;

		public BarShortcut(Keys key)
		{
			Key = key;
		}
	}

	public class BarManagerCategory
	{
		/// <summary>
		/// The name and guid are dropped in this stub, while a DevExpress category keeps them as
		/// Name and Guid.
		/// </summary>
		public BarManagerCategory(string name, Guid guid)
		{
		}
	}

	public class LinkPersistInfo
	{
		internal readonly BarItem Item;
		internal readonly bool BeginGroup;
		internal readonly int Width = 100;

		public LinkPersistInfo(BarItem item) : this(item, false)
		{
		}

		public LinkPersistInfo(BarItem item, bool beginGroup)
		{
			Item = item;
			BeginGroup = beginGroup;
		}

		/// <summary>
		/// The caption, visible and showCaption arguments are ignored in this stub; DevExpress
		/// applies them to the link.
		/// </summary>
		public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool visible, bool showCaption, int width) : this(item, beginGroup)
		{
			Width = width;
		}
	}

	public class BarOptions
	{
		public bool MultiLine, UseWholeRow;
	}

	public class Bar
	{
		public string BarName, Text;
		public int DockCol, DockRow;
		public BarDockStyle DockStyle;
		public readonly BarOptions OptionsBar = new BarOptions();
		public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();
	}

	public class BarItem
	{
		private bool enabled = true;
		protected readonly List<ToolStripItem> Shown = new List<ToolStripItem>();
		public string Caption, Name;
		public Guid CategoryGuid;
		public int Id;
		public BarShortcut ItemShortcut;
		public event ItemClickEventHandler ItemClick;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				foreach (ToolStripItem shown in Shown)
					shown.Enabled = value;
			}
		}

		internal void OnItemClick()
		{
			if (enabled && ItemClick != null)
				ItemClick(this, new ItemClickEventArgs());
		}

		// Every link gets its own menu item, so the item shows in the main menu and in popups alike.
		internal virtual void AddTo(ToolStripItemCollection items, int width)
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
			if (ItemShortcut != null)
				menuItem.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(ItemShortcut.Key);
			menuItem.Click += delegate { OnItemClick(); };
			items.Add(Track(menuItem));
		}

		protected ToolStripItem Track(ToolStripItem shown)
		{
			shown.Enabled = enabled;
			Shown.Add(shown);
			return shown;
		}
	}

	public class BarButtonItem : BarItem
	{
	}

	public class BarSubItem : BarItem
	{
		public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();

		internal override void AddTo(ToolStripItemCollection items, int width)
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
			BarManager.Fill(menuItem.DropDownItems, LinksPersistInfo);
			items.Add(Track(menuItem));
		}
	}

	public class BarEditItem : BarItem
	{
		private object editValue;
		public bool AutoFillWidth;
		public RepositoryItem Edit;
		public BarItemPaintStyle PaintStyle;
		public event EventHandler EditValueChanged;

		public object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value))
					return;
				editValue = value;
				foreach (ToolStripItem shown in Shown)
					shown.Text = Convert.ToString(value);
				if (EditValueChanged != null)
					EditValueChanged(this, EventArgs.Empty);
			}
		}

		// The caption and a text box; Enter in the box, or leaving it, takes its text.
		internal override void AddTo(ToolStripItemCollection items, int width)
		{
			ToolStripTextBox box = new ToolStripTextBox();
			box.Text = Convert.ToString(editValue);
			box.Width = width;
			box.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) EditValue = box.Text; };
			box.Leave += delegate { EditValue = box.Text; };
			items.Add(new ToolStripLabel(Caption));
			items.Add(Track(box));
			if (AutoFillWidth)
				box.Owner.Layout += delegate { box.Width = Math.Max(width, box.Owner.Width - box.Bounds.Left - 12); };
		}
	}

	public class BarDockControl : Panel
	{
	}

	public class PopupMenu : Component, ISupportInitialize
	{
		public readonly List<LinkPersistInfo> LinksPersistInfo = new List<LinkPersistInfo>();
		public BarManager Manager;
		public string Name;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class BarManager : Component, ISupportInitialize
	{
		private readonly Dictionary<Control, PopupMenu> popups = new Dictionary<Control, PopupMenu>();
		public readonly List<Bar> Bars = new List<Bar>();
		public readonly List<BarManagerCategory> Categories = new List<BarManagerCategory>();
		public readonly List<BarDockControl> DockControls = new List<BarDockControl>();
		public readonly List<BarItem> Items = new List<BarItem>();
		public readonly List<RepositoryItem> RepositoryItems = new List<RepositoryItem>();
		public Docking.DockManager DockManager;
		public Form Form;
		public Bar MainMenu;
		public int MaxItemId;

		/// <summary>
		/// In this stub a popup only takes effect if it is registered before EndInit builds the
		/// context menu strips; DevExpress shows a popup set at any time.
		/// </summary>
		public void SetPopupContextMenu(Control control, PopupMenu menu)
		{
			popups[control] = menu;
		}

		public void BeginInit()
		{
		}

		// Everything is set by now: each bar goes into the dock control of its side, one strip a row.
		public void EndInit()
		{
			// Strips are built only once, here, so bars or links added later never show, whereas
			// DevExpress bars follow such changes.
			foreach (BarDockControl dock in DockControls)
			{
				foreach (Bar bar in Bars.Where(b => (int)b.DockStyle == (int)dock.Dock).OrderByDescending(b => b.DockRow))
				{
					ToolStrip strip = (bar == MainMenu) ? new MenuStrip() : new ToolStrip();
					strip.Dock = DockStyle.Top;
					dock.Controls.Add(strip);
					Fill(strip.Items, bar.LinksPersistInfo);
				}
				if (dock.Controls.Count > 0)
					dock.Height = dock.Controls.Cast<Control>().Sum(c => c.Height);
			}
			foreach (KeyValuePair<Control, PopupMenu> popup in popups)
			{
				popup.Key.ContextMenuStrip = new ContextMenuStrip();
				Fill(popup.Key.ContextMenuStrip.Items, popup.Value.LinksPersistInfo);
			}
			Form.KeyPreview = true;
			Form.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				foreach (BarItem item in Items.Where(i => i.ItemShortcut != null && i.ItemShortcut.Key == e.KeyData))
				{
					item.OnItemClick();
					e.Handled = true;
				}
			};
		}

		internal static void Fill(ToolStripItemCollection items, List<LinkPersistInfo> links)
		{
			foreach (LinkPersistInfo link in links)
			{
				if (link.BeginGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				link.Item.AddTo(items, link.Width);
			}
		}
	}
}

namespace DevExpress.XtraBars.Docking
{
	public enum DockingStyle { Left = (int)DockStyle.Left }

	public class DockManager : Component, ISupportInitialize
	{
		public Form Form;
		public readonly List<DockPanel> RootPanels = new List<DockPanel>();
		public readonly List<string> TopZIndexControls = new List<string>();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	// A panel docked on one side of the form, its Text as a caption over its content.
	public class DockPanel : Panel
	{
		private readonly Label caption = new Label();
		public Guid ID;

		public DockPanel()
		{
			caption.Dock = DockStyle.Top;
			caption.BackColor = System.Drawing.SystemColors.ActiveCaption;
			caption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			Controls.Add(caption);
		}

		public new DockingStyle Dock
		{
			get { return (DockingStyle)base.Dock; }
			set { base.Dock = (DockStyle)value; }
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = caption.Text = value; }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != caption)
			{
				e.Control.Dock = DockStyle.Fill;
				e.Control.BringToFront();
			}
		}
	}

	public class ControlContainer : Panel
	{
	}
}
