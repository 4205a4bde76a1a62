// Stand-in for the DevExpress XtraEditors panels, memo and repository items, which can't be had here.
// Written from RSExplorer's calls on plain Windows Forms controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
	public enum TextEditStyles { Standard }
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public bool AutoHeight;
		public string Name;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class RepositoryItemHyperLinkEdit : RepositoryItem
	{
		public TextEditStyles TextEditStyle;
	}

	public class RepositoryItemButtonEdit : RepositoryItem
	{
	}
}

namespace DevExpress.XtraEditors
{
	public class PanelControl : Panel, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	// A multi-line text box whose EditValue shows as its text.
	public class MemoEdit : TextBox
	{
		private readonly RepositoryItem properties = new RepositoryItem();

		public MemoEdit()
		{
			Multiline = true;
			ScrollBars = ScrollBars.Vertical;
		}

		public RepositoryItem Properties
		{
			get { return properties; }
		}

		public object EditValue
		{
			get { return Text; }
			set { Text = Convert.ToString(value); }
		}
	}
}
