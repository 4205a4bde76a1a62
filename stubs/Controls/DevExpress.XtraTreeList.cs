// Stand-in for the DevExpress XtraTreeList tree bound to a DataTable, which can't be had here.
// Written from RSExplorer's calls on a Windows Forms TreeView: one node a row, under the row whose ID
// is its ParentID, the first visible column's field as its text and ImageIndex as its image.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.Utils
{
	public class AppearanceOptions
	{
		public bool UseBackColor, UseForeColor, UseBorderColor, UseFont;
	}

	public class AppearanceObject
	{
		public Color BackColor, BackColor2, ForeColor, BorderColor;
		public Font Font;
		public LinearGradientMode GradientMode;
		public readonly AppearanceOptions Options = new AppearanceOptions();
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListColumn
	{
		public string Caption, FieldName, Name;
		public int VisibleIndex = -1, Width;
	}
}

namespace DevExpress.XtraTreeList
{
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

	/// <summary>
	/// These args carry no node in this stub, unlike DevExpress, whose FocusedNodeChangedEventArgs
	/// give Node and OldNode.
	/// </summary>
	public class FocusedNodeChangedEventArgs : EventArgs
	{
	}

	public class TreeListNode : TreeNode
	{
	}

	public class TreeListHitInfo
	{
		public TreeListNode Node;
		public TreeListColumn Column;
	}

	public class TreeListAppearance
	{
		public readonly AppearanceObject Empty = new AppearanceObject(), EvenRow = new AppearanceObject(), FocusedCell = new AppearanceObject(),
			FocusedRow = new AppearanceObject(), FooterPanel = new AppearanceObject(), GroupButton = new AppearanceObject(),
			GroupFooter = new AppearanceObject(), HeaderPanel = new AppearanceObject(), HideSelectionRow = new AppearanceObject(),
			HorzLine = new AppearanceObject(), OddRow = new AppearanceObject(), Preview = new AppearanceObject(), Row = new AppearanceObject(),
			SelectedRow = new AppearanceObject(), TreeLine = new AppearanceObject(), VertLine = new AppearanceObject();
	}

	public class TreeListOptionsBehavior
	{
		public bool Editable = true;
	}

	public class TreeListOptionsView
	{
		public bool EnableAppearanceEvenRow, EnableAppearanceOddRow, ShowColumns = true, ShowIndicator = true;
	}

	public class TreeList : TreeView, ISupportInitialize
	{
		private DataView view;
		private List<TreeListNode> all = new List<TreeListNode>();
		private bool building;
		public readonly TreeListAppearance Appearance = new TreeListAppearance();
		public readonly List<TreeListColumn> Columns = new List<TreeListColumn>();
		public readonly TreeListOptionsBehavior OptionsBehavior = new TreeListOptionsBehavior();
		public readonly TreeListOptionsView OptionsView = new TreeListOptionsView();
		public TreeListColumn FocusedColumn;
		public event FocusedNodeChangedEventHandler FocusedNodeChanged;

		public TreeList()
		{
			HideSelection = false;
		}

		public object DataSource
		{
			get { return view.Table; }
			set
			{
				view = ((DataTable)value).DefaultView;
				view.ListChanged += delegate { Rebuild(); };
				Rebuild();
			}
		}

		public ImageList SelectImageList
		{
			get { return ImageList; }
			set { ImageList = value; }
		}

		/// <summary>
		/// Normal, selected and state images all share one ImageList in this stub, while DevExpress
		/// keeps a separate state image list.
		/// </summary>
		public new ImageList StateImageList
		{
			get { return ImageList; }
			set { ImageList = value; }
		}

		public TreeListNode FocusedNode
		{
			get { return (TreeListNode)SelectedNode; }
			set { SelectedNode = value; }
		}

		private TreeListColumn FirstColumn
		{
			get { return Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).FirstOrDefault(); }
		}

		public TreeListHitInfo CalcHitInfo(Point point)
		{
			TreeListHitInfo hitInfo = new TreeListHitInfo();
			hitInfo.Node = (TreeListNode)GetNodeAt(point);
			// In this stub any point inside the control gives the first visible column, while
			// DevExpress gives the column under the point.
			hitInfo.Column = ClientRectangle.Contains(point) ? FirstColumn : null;
			return hitInfo;
		}

		public object GetDataRecordByNode(TreeListNode node)
		{
			return node.Tag;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			BackColor = Appearance.Row.BackColor;
			ForeColor = Appearance.Row.ForeColor;
			LabelEdit = OptionsBehavior.Editable;
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (!building && FocusedNodeChanged != null)
				FocusedNodeChanged(this, new FocusedNodeChangedEventArgs());
		}

		private static DataRow RowOf(TreeNode node)
		{
			return (node == null) ? null : ((DataRowView)node.Tag).Row;
		}

		// The nodes follow the table: built anew on every change, keeping the focused row and the open nodes.
		private void Rebuild()
		{
			DataRow focused = RowOf(SelectedNode);
			HashSet<DataRow> expanded = new HashSet<DataRow>(all.Where(n => n.IsExpanded).Select(n => RowOf(n)));
			Dictionary<object, TreeListNode> byID = new Dictionary<object, TreeListNode>();
			TreeListColumn column = FirstColumn;
			building = true;
			BeginUpdate();
			Nodes.Clear();
			all = new List<TreeListNode>();
			// The key, parent and image fields are fixed as ID, ParentID and ImageIndex in this
			// stub, while DevExpress reads them from KeyFieldName, ParentFieldName and
			// ImageIndexFieldName.
			foreach (DataRowView row in view)
			{
				TreeListNode node = new TreeListNode();
				node.Tag = row;
				node.Text = (column == null) ? "" : Convert.ToString(row[column.FieldName]);
				node.ImageIndex = node.SelectedImageIndex = (row["ImageIndex"] as int?) ?? -1;
				all.Add(node);
				if (!byID.ContainsKey(row["ID"]))
					byID[row["ID"]] = node;
			}
			foreach (TreeListNode node in all)
			{
				TreeListNode parent;
				if (byID.TryGetValue(((DataRowView)node.Tag)["ParentID"], out parent) && parent != node)
					parent.Nodes.Add(node);
				else
					Nodes.Add(node);
			}
			foreach (TreeListNode node in all.Where(n => expanded.Contains(RowOf(n))))
				node.Expand();
			SelectedNode = all.FirstOrDefault(n => RowOf(n) == focused);
			EndUpdate();
			building = false;
			if (focused != null && FocusedNodeChanged != null)
				FocusedNodeChanged(this, new FocusedNodeChangedEventArgs());
		}
	}
}
