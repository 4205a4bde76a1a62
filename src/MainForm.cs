/*
 * A Windows Forms explorer for a report server, reached through the ReportingService web service
 * proxy. On load the form creates the service client from the address bar. Refresh calls
 * BuildTree, which fills ds.Reports with one row per catalog item and one child row per report
 * parameter; the tree and the description memo are bound to that table. Double-clicking a report
 * shows it in the embedded browser, and double-clicking a parameter stores a value in _properties,
 * which both the browser URL and the export render call read. A row's ImageIndex also marks its
 * kind: 2 is a report and 6 is a parameter.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.Utils;

using RSExplorer.RServ;
using RSExplorer.Data;

namespace RSExplorer
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Service client created in FormMain_Load; its Url follows the address bar.
		/// </summary>
		private ReportingService rs;
		private RServDS ds;
		private BarManager barManager;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private DockManager dockManager;
		private DockPanel dockPanelReports;
		private ControlContainer dockPanel1_Container;
		private BarButtonItem barItemExit;
		private PanelControl panelControlMain;
		private BarSubItem barItemFile;
		private BarSubItem barItemTools;
		private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
		private RepositoryItemButtonEdit repositoryItemButtonEdit1;
		private BarEditItem barItemURL;
		private RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit2;
		private TreeList treeList;
		private PopupMenu popupMenu;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
		private System.Windows.Forms.ImageList imageList;
		private BarButtonItem barItemRefresh;
		private PanelControl panelControl1;
		private Splitter splitter;
		private PanelControl panelControl2;
		private DevExpress.XtraEditors.MemoEdit memoDescription;
		private AxSHDocVw.AxWebBrowser webBrowser;
		private Bar barMain;
		private Bar barAddress;
		private BarSubItem itemExport;
		private BarButtonItem itemExcel;
		private BarButtonItem itemHTML32;
		private BarButtonItem itemHTML40;
		private BarButtonItem itemXML;
		private BarButtonItem itemCSV;
		private BarButtonItem itemPDF;
		private BarButtonItem itemImage;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Parameter values set in this session, keyed by parameter name alone. Reports that share
		/// a parameter name share one entry, and GetReportProperties filters it down to the focused
		/// report.
		/// </summary>
		private Hashtable _properties = new Hashtable();

		public MainForm()
		{			
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Export starts disabled and is switched by focus changes and clicks. The address bar
		/// value is the server root that every service and render URL is built from. The popup menu
		/// reuses the Refresh and Export items.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.barManager = new DevExpress.XtraBars.BarManager();
			this.barMain = new DevExpress.XtraBars.Bar();
			this.barItemFile = new DevExpress.XtraBars.BarSubItem();
			this.barItemExit = new DevExpress.XtraBars.BarButtonItem();
			this.barItemTools = new DevExpress.XtraBars.BarSubItem();
			this.barItemRefresh = new DevExpress.XtraBars.BarButtonItem();
			this.itemExport = new DevExpress.XtraBars.BarSubItem();
			this.itemExcel = new DevExpress.XtraBars.BarButtonItem();
			this.itemHTML32 = new DevExpress.XtraBars.BarButtonItem();
			this.itemHTML40 = new DevExpress.XtraBars.BarButtonItem();
			this.itemXML = new DevExpress.XtraBars.BarButtonItem();
			this.itemCSV = new DevExpress.XtraBars.BarButtonItem();
			this.itemPDF = new DevExpress.XtraBars.BarButtonItem();
			this.itemImage = new DevExpress.XtraBars.BarButtonItem();
			this.barAddress = new DevExpress.XtraBars.Bar();
			this.barItemURL = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemHyperLinkEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.dockManager = new DevExpress.XtraBars.Docking.DockManager();
			this.dockPanelReports = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.treeList = new DevExpress.XtraTreeList.TreeList();
			this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.ds = new RSExplorer.Data.RServDS();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.splitter = new System.Windows.Forms.Splitter();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.memoDescription = new DevExpress.XtraEditors.MemoEdit();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
			this.popupMenu = new DevExpress.XtraBars.PopupMenu();
			this.webBrowser = new AxSHDocVw.AxWebBrowser();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
			this.dockPanelReports.SuspendLayout();
			this.dockPanel1_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
			this.panelControlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ds)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.webBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// barManager
			// 
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																			this.barMain,
																			this.barAddress});
			this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
																								 new DevExpress.XtraBars.BarManagerCategory("File", new System.Guid("49aec6d6-b030-4962-80b8-1906fb5750d1")),
																								 new DevExpress.XtraBars.BarManagerCategory("Tools", new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd")),
																								 new DevExpress.XtraBars.BarManagerCategory("AddressBar", new System.Guid("d970424b-844c-453e-b947-6019015da357"))});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.DockManager = this.dockManager;
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																				 this.barItemFile,
																				 this.barItemExit,
																				 this.barItemTools,
																				 this.barItemURL,
																				 this.barItemRefresh,
																				 this.itemExport,
																				 this.itemExcel,
																				 this.itemHTML32,
																				 this.itemHTML40,
																				 this.itemXML,
																				 this.itemCSV,
																				 this.itemPDF,
																				 this.itemImage});
			this.barManager.MainMenu = this.barMain;
			this.barManager.MaxItemId = 19;
			this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																											   this.repositoryItemButtonEdit1,
																											   this.repositoryItemHyperLinkEdit1,
																											   this.repositoryItemHyperLinkEdit2});
			// 
			// barMain
			// 
			this.barMain.BarName = "Main";
			this.barMain.DockCol = 0;
			this.barMain.DockRow = 1;
			this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barItemFile),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barItemTools)});
			this.barMain.OptionsBar.MultiLine = true;
			this.barMain.OptionsBar.UseWholeRow = true;
			this.barMain.Text = "Main";
			// 
			// barItemFile
			// 
			this.barItemFile.Caption = "File";
			this.barItemFile.CategoryGuid = new System.Guid("49aec6d6-b030-4962-80b8-1906fb5750d1");
			this.barItemFile.Id = 2;
			this.barItemFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									 new DevExpress.XtraBars.LinkPersistInfo(this.barItemExit, true)});
			this.barItemFile.Name = "barItemFile";
			// 
			// barItemExit
			// 
			this.barItemExit.Caption = "Exit";
			this.barItemExit.CategoryGuid = new System.Guid("49aec6d6-b030-4962-80b8-1906fb5750d1");
			this.barItemExit.Id = 4;
			this.barItemExit.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X))));
			this.barItemExit.Name = "barItemExit";
			this.barItemExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barItemExit_ItemClick);
			// 
			// barItemTools
			// 
			this.barItemTools.Caption = "Tools";
			this.barItemTools.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.barItemTools.Id = 6;
			this.barItemTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									  new DevExpress.XtraBars.LinkPersistInfo(this.barItemRefresh),
																									  new DevExpress.XtraBars.LinkPersistInfo(this.itemExport)});
			this.barItemTools.Name = "barItemTools";
			// 
			// barItemRefresh
			// 
			this.barItemRefresh.Caption = "Refresh";
			this.barItemRefresh.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.barItemRefresh.Id = 10;
			this.barItemRefresh.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F5)));
			this.barItemRefresh.Name = "barItemRefresh";
			this.barItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barItemRefresh_ItemClick);
			// 
			// itemExport
			// 
			this.itemExport.Caption = "Export";
			this.itemExport.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemExport.Enabled = false;
			this.itemExport.Id = 11;
			this.itemExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemExcel),
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemHTML32),
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemHTML40),
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemXML),
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemCSV),
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemPDF),
																									new DevExpress.XtraBars.LinkPersistInfo(this.itemImage)});
			this.itemExport.Name = "itemExport";
			// 
			// itemExcel
			// 
			this.itemExcel.Caption = "Excel";
			this.itemExcel.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemExcel.Id = 12;
			this.itemExcel.Name = "itemExcel";
			this.itemExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemExcel_ItemClick);
			// 
			// itemHTML32
			// 
			this.itemHTML32.Caption = "HTML 3.2";
			this.itemHTML32.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemHTML32.Id = 13;
			this.itemHTML32.Name = "itemHTML32";
			this.itemHTML32.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemHTML32_ItemClick);
			// 
			// itemHTML40
			// 
			this.itemHTML40.Caption = "HTML 4.0";
			this.itemHTML40.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemHTML40.Id = 14;
			this.itemHTML40.Name = "itemHTML40";
			this.itemHTML40.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemHTML40_ItemClick);
			// 
			// itemXML
			// 
			this.itemXML.Caption = "XML";
			this.itemXML.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemXML.Id = 15;
			this.itemXML.Name = "itemXML";
			this.itemXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemXML_ItemClick);
			// 
			// itemCSV
			// 
			this.itemCSV.Caption = "CSV";
			this.itemCSV.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemCSV.Id = 16;
			this.itemCSV.Name = "itemCSV";
			this.itemCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemCSV_ItemClick);
			// 
			// itemPDF
			// 
			this.itemPDF.Caption = "PDF";
			this.itemPDF.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemPDF.Id = 17;
			this.itemPDF.Name = "itemPDF";
			this.itemPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemPDF_ItemClick);
			// 
			// itemImage
			// 
			this.itemImage.Caption = "Image";
			this.itemImage.CategoryGuid = new System.Guid("b142b25c-b9d9-4fab-b0d2-335bb21ddafd");
			this.itemImage.Id = 18;
			this.itemImage.Name = "itemImage";
			this.itemImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.itemImage_ItemClick);
			// 
			// barAddress
			// 
			this.barAddress.BarName = "Address";
			this.barAddress.DockCol = 0;
			this.barAddress.DockRow = 2;
			this.barAddress.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barAddress.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																									new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barItemURL, "", false, true, true, 185)});
			this.barAddress.Text = "Address";
			// 
			// barItemURL
			// 
			this.barItemURL.AutoFillWidth = true;
			this.barItemURL.Caption = "Address:";
			this.barItemURL.CategoryGuid = new System.Guid("d970424b-844c-453e-b947-6019015da357");
			this.barItemURL.Edit = this.repositoryItemHyperLinkEdit2;
			this.barItemURL.EditValue = "http://localhost/ReportServer";
			this.barItemURL.Id = 9;
			this.barItemURL.Name = "barItemURL";
			this.barItemURL.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			this.barItemURL.EditValueChanged += new System.EventHandler(this.barItemURL_EditValueChanged);
			// 
			// repositoryItemHyperLinkEdit2
			// 
			this.repositoryItemHyperLinkEdit2.AutoHeight = false;
			this.repositoryItemHyperLinkEdit2.Name = "repositoryItemHyperLinkEdit2";
			this.repositoryItemHyperLinkEdit2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(747, 45);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 536);
			this.barDockControlBottom.Size = new System.Drawing.Size(747, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 45);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 491);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(747, 45);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 491);
			// 
			// dockManager
			// 
			this.dockManager.Form = this;
			this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
																								 this.dockPanelReports});
			this.dockManager.TopZIndexControls.AddRange(new string[] {
																		 "DevExpress.XtraBars.BarDockControl",
																		 "System.Windows.Forms.StatusBar"});
			// 
			// dockPanelReports
			// 
			this.dockPanelReports.Controls.Add(this.dockPanel1_Container);
			this.dockPanelReports.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
			this.dockPanelReports.ID = new System.Guid("4c8fe66f-2346-4d9a-a155-339a9f15a969");
			this.dockPanelReports.Location = new System.Drawing.Point(0, 45);
			this.dockPanelReports.Name = "dockPanelReports";
			this.dockPanelReports.Size = new System.Drawing.Size(257, 491);
			this.dockPanelReports.Text = "Reports";
			// 
			// dockPanel1_Container
			// 
			this.dockPanel1_Container.Controls.Add(this.panelControlMain);
			this.dockPanel1_Container.Location = new System.Drawing.Point(3, 20);
			this.dockPanel1_Container.Name = "dockPanel1_Container";
			this.dockPanel1_Container.Size = new System.Drawing.Size(251, 468);
			this.dockPanel1_Container.TabIndex = 0;
			// 
			// panelControlMain
			// 
			this.panelControlMain.Controls.Add(this.panelControl2);
			this.panelControlMain.Controls.Add(this.splitter);
			this.panelControlMain.Controls.Add(this.panelControl1);
			this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControlMain.Location = new System.Drawing.Point(0, 0);
			this.panelControlMain.Name = "panelControlMain";
			this.panelControlMain.Size = new System.Drawing.Size(251, 468);
			this.panelControlMain.TabIndex = 4;
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.treeList);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl2.Location = new System.Drawing.Point(4, 4);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(243, 292);
			this.panelControl2.TabIndex = 2;
			this.panelControl2.Text = "panelControl2";
			// 
			// treeList
			// 
			this.treeList.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
			this.treeList.Appearance.Empty.Options.UseBackColor = true;
			this.treeList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.treeList.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
			this.treeList.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.treeList.Appearance.EvenRow.Options.UseBackColor = true;
			this.treeList.Appearance.EvenRow.Options.UseForeColor = true;
			this.treeList.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(255, 255, 225);
			this.treeList.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.FocusedCell.Options.UseBackColor = true;
			this.treeList.Appearance.FocusedCell.Options.UseForeColor = true;
			this.treeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
			this.treeList.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(50, 50, 178);
			this.treeList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
			this.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
			this.treeList.Appearance.FocusedRow.Options.UseForeColor = true;
			this.treeList.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.FooterPanel.Options.UseBackColor = true;
			this.treeList.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.treeList.Appearance.FooterPanel.Options.UseForeColor = true;
			this.treeList.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.GroupButton.Options.UseBackColor = true;
			this.treeList.Appearance.GroupButton.Options.UseBorderColor = true;
			this.treeList.Appearance.GroupButton.Options.UseForeColor = true;
			this.treeList.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(202, 202, 202);
			this.treeList.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(202, 202, 202);
			this.treeList.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.GroupFooter.Options.UseBackColor = true;
			this.treeList.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.treeList.Appearance.GroupFooter.Options.UseForeColor = true;
			this.treeList.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.treeList.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.treeList.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.treeList.Appearance.HeaderPanel.Options.UseFont = true;
			this.treeList.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.treeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
			this.treeList.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(212, 208, 200);
			this.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.treeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.treeList.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.HorzLine.Options.UseBackColor = true;
			this.treeList.Appearance.OddRow.BackColor = System.Drawing.Color.White;
			this.treeList.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
			this.treeList.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
			this.treeList.Appearance.OddRow.Options.UseBackColor = true;
			this.treeList.Appearance.OddRow.Options.UseForeColor = true;
			this.treeList.Appearance.Preview.BackColor = System.Drawing.Color.White;
			this.treeList.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
			this.treeList.Appearance.Preview.Options.UseBackColor = true;
			this.treeList.Appearance.Preview.Options.UseForeColor = true;
			this.treeList.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.treeList.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.treeList.Appearance.Row.Options.UseBackColor = true;
			this.treeList.Appearance.Row.Options.UseForeColor = true;
			this.treeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(10, 10, 138);
			this.treeList.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.treeList.Appearance.SelectedRow.Options.UseBackColor = true;
			this.treeList.Appearance.SelectedRow.Options.UseForeColor = true;
			this.treeList.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(58, 58, 58);
			this.treeList.Appearance.TreeLine.Options.UseBackColor = true;
			this.treeList.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
			this.treeList.Appearance.VertLine.Options.UseBackColor = true;
			this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
																									this.colName});
			this.treeList.DataSource = this.ds.Reports;
			this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeList.Location = new System.Drawing.Point(4, 4);
			this.treeList.Name = "treeList";
			this.treeList.OptionsBehavior.Editable = false;
			this.treeList.OptionsView.EnableAppearanceEvenRow = true;
			this.treeList.OptionsView.EnableAppearanceOddRow = true;
			this.treeList.OptionsView.ShowColumns = false;
			this.treeList.OptionsView.ShowIndicator = false;
			this.barManager.SetPopupContextMenu(this.treeList, this.popupMenu);
			this.treeList.SelectImageList = this.imageList;
			this.treeList.Size = new System.Drawing.Size(235, 284);
			this.treeList.StateImageList = this.imageList;
			this.treeList.TabIndex = 0;
			this.treeList.DoubleClick += new System.EventHandler(this.treeList_DoubleClick);
			this.treeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList_MouseDown);
			// 
			// colName
			// 
			this.colName.Caption = "Name";
			this.colName.FieldName = "Name";
			this.colName.Name = "colName";
			this.colName.VisibleIndex = 0;
			this.colName.Width = 98;
			// 
			// ds
			// 
			this.ds.DataSetName = "RServDS";
			this.ds.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter.Location = new System.Drawing.Point(4, 296);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(243, 3);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.memoDescription);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(4, 299);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(243, 165);
			this.panelControl1.TabIndex = 0;
			this.panelControl1.Text = "panelControl1";
			// 
			// memoDescription
			// 
			this.memoDescription.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.ds, "Reports.Description", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.memoDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memoDescription.EditValue = "";
			this.memoDescription.Location = new System.Drawing.Point(4, 4);
			this.memoDescription.Name = "memoDescription";
			this.memoDescription.Size = new System.Drawing.Size(235, 157);
			this.memoDescription.TabIndex = 0;
			// 
			// repositoryItemButtonEdit1
			// 
			this.repositoryItemButtonEdit1.AutoHeight = false;
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			// 
			// repositoryItemHyperLinkEdit1
			// 
			this.repositoryItemHyperLinkEdit1.AutoHeight = false;
			this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
			// 
			// popupMenu
			// 
			this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								   new DevExpress.XtraBars.LinkPersistInfo(this.barItemRefresh),
																								   new DevExpress.XtraBars.LinkPersistInfo(this.itemExport)});
			this.popupMenu.Manager = this.barManager;
			this.popupMenu.Name = "popupMenu";
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Enabled = true;
			this.webBrowser.Location = new System.Drawing.Point(257, 45);
			this.webBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("webBrowser.OcxState")));
			this.webBrowser.Size = new System.Drawing.Size(490, 491);
			this.webBrowser.TabIndex = 5;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(747, 536);
			this.Controls.Add(this.webBrowser);
			this.Controls.Add(this.dockPanelReports);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "MainForm";
			this.Text = "RS Explorer™";
			this.Load += new System.EventHandler(this.FormMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
			this.dockPanelReports.ResumeLayout(false);
			this.dockPanel1_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
			this.panelControlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ds)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.webBrowser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			if(!DesignMode)
			{
				treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(treeList_FocusedNodeChanged);

				rs = new ReportingService();
				rs.Credentials = System.Net.CredentialCache.DefaultCredentials;
				rs.Url = barItemURL.EditValue + "/ReportService.asmx";
			}
		}

		private void treeList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
	
			// Focus follows a press of any mouse button, so the context menu attached to the tree
			// acts on the node under the cursor.
			DevExpress.XtraTreeList.TreeListHitInfo hInfo = treeList.CalcHitInfo(new Point(e.X,e.Y));

			if(hInfo.Node != null)
			{
				treeList.FocusedNode = hInfo.Node;
				// Export is enabled only when a report row (image 2) is clicked. Focusing any
				// other node disables it in treeList_FocusedNodeChanged.
				if(GetCurrentRow().ImageIndex == 2)
					itemExport.Enabled = true;
			}
			else
				itemExport.Enabled = false;

			if(hInfo.Column != null)
				treeList.FocusedColumn = hInfo.Column;
		}

		private void treeList_DoubleClick(object sender, EventArgs e)
		{
			if(GetCurrentRow() != null)
			{
				switch (GetCurrentRow().ImageIndex)
				{
					case 2:
						// The ActiveX Navigate takes four optional by-ref arguments; one null
						// variable fills all of them.
						object dummy = null;
						webBrowser.Navigate(BuildUrlString(),ref dummy, ref dummy, ref dummy, ref dummy);
						break;
					case 6:
							// On a parameter row, Path holds the current value, which the dialog
							// receives. An empty value on OK removes the stored entry and shows
							// "No default value".
							ParametersForm frm = new ParametersForm(GetCurrentRow().Path);
							if(frm.ShowDialog() == DialogResult.OK)
							{
								SetParameter(GetCurrentRow().Name, frm.Value.ToString());
								GetCurrentRow().Path = frm.Value.ToString();
								GetCurrentRow().Description = (Convert.ToString(frm.Value) != "") ? "Current value: " + frm.Value.ToString() : "No default value";
							}
						break;
				}
			}
		}

		private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			try
			{
				// The memo is also data-bound, but it is set here so that a missing description
				// shows as empty text.
				memoDescription.EditValue = (GetCurrentRow() != null && !GetCurrentRow().IsDescriptionNull()) ? GetCurrentRow().Description : string.Empty;
				itemExport.Enabled = (GetCurrentRow() != null && GetCurrentRow().ImageIndex == 2);
  			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка!!!");
			}
		}

		private void barItemURL_EditValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				string url = barItemURL.EditValue.ToString();

				string urlRoot, urlServer;
				System.EnterpriseServices.Internal.Publish.ParseUrl(url, out urlRoot, out urlServer);
				rs.Url = (url.Substring(url.Length - 1) == "/") ? barItemURL.EditValue + "ReportService.asmx" : barItemURL.EditValue + "/ReportService.asmx";
			}
				catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка парсинга URL");
			}
		}

		private void barItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			BuildTree();
		}

		private void barItemExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Close();
		}

		private void itemExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Each export item passes the focused report's path, a render format name and a
			// one-entry file filter. They rely on Export being enabled only while a report row has
			// focus.
			SaveFile(GetCurrentRow().Path, "Excel", "Excel files (*.xls)|*.xls");
		}

		private void itemHTML32_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile(GetCurrentRow().Path, "HTML3.2", "HTML 3.2 files (*.html)|*.html");
		}

		private void itemHTML40_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile(GetCurrentRow().Path, "HTML4.0", "HTML 4.0 files (*.html)|*.html");
		}

		private void itemXML_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile(GetCurrentRow().Path, "XML", "XML files (*.xml)|*.xml");
		}

		private void itemCSV_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile(GetCurrentRow().Path, "CSV", "CSV files (*.csv)|*.csv");
		}

		private void itemPDF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile(GetCurrentRow().Path, "PDF", "PDF files (*.pdf)|*.pdf");
		}

		private void itemImage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			SaveFile(GetCurrentRow().Path, "IMAGE", "Image files (*.tif)|*.tif");
		}

		/// <summary>
		/// Maps the focused node back to its typed row through the DataRowView the tree binds to.
		/// It returns null when nothing is focused, and also after showing a message if the cast
		/// fails.
		/// </summary>
		public RServDS.ReportsRow GetCurrentRow()
		{
			try
			{
				if (treeList.FocusedNode != null)
					return (RServDS.ReportsRow)((DataRowView)treeList.GetDataRecordByNode(treeList.FocusedNode)).Row;
				else
					return null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Ошибка!!!");
				return null;
			}
		}

		public void BuildTree()
		{
			this.Cursor = Cursors.WaitCursor;
			
			CatalogItem[] items;
			ReportParameter[] parameters = null;

			try
			{
				// Lists the whole catalog recursively from the root in one call. The table is
				// cleared only after that call succeeds, but a failure later in the loop leaves a
				// partly built tree.
				items = rs.ListChildren("/", true);
				ds.Reports.Clear();

				RServDS.ReportsRow drNew;

				foreach (CatalogItem item in items)
				{
					// Reset for each item so that only reports get parameter child rows.
					parameters = null;
					drNew = ds.Reports.NewReportsRow();
					drNew.ID = item.Name;
					// The parent is the last folder name in the path. For "/Sales/Q1", parentEnd
					// is 6 and parentStart is "/Sales".LastIndexOf('/') + 1 = 1, giving "Sales".
					// "/Sales" has its slash at 0, so it gets a null parent and sits at the top.
					// IDs are plain names, so parents are matched by name, not by full path.
					if (item.Path.LastIndexOf('/') > 0)
					{
						int parentEnd = item.Path.LastIndexOf('/');
						int parentStart = item.Path.Substring(0, parentEnd).LastIndexOf('/') + 1;
						drNew.ParentID = item.Path.Substring(parentStart, parentEnd - parentStart);
					}
					else
						drNew.SetParentIDNull();

					switch (item.Type)
					{
						case ItemTypeEnum.DataSource :
							drNew.ImageIndex = 0;
							break;
						case ItemTypeEnum.Folder :
							drNew.ImageIndex = 1;
							break;
						case ItemTypeEnum.Report :
							// Costs one extra service call per report.
							parameters = GetListParameters(item.Path);
							drNew.ImageIndex = 2;
							break;
						case ItemTypeEnum.LinkedReport :
							drNew.ImageIndex = 3;
							break;
						case ItemTypeEnum.Resource :
							drNew.ImageIndex = 4;
							break;
						case ItemTypeEnum.Unknown :
							drNew.ImageIndex = 5;
							break;
					}

					drNew.Description = item.Description;
					drNew.Name = item.Name;
					drNew.Path = item.Path;

					ds.Reports.AddReportsRow(drNew);

					// Runs after the report row is added, so each parameter row can point at it
					// through its ID.
					AddParametrToParent(parameters, drNew);
				}
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				MessageBox.Show(ex.Message);
			}
			this.Cursor = Cursors.Default;
		}
	
		private void SetParameter(string name, string value)
		{
			try
			{
				// A null or empty value removes the entry, so the parameter is left out of both
				// the browser URL and the render call.
				if(value == null | value == string.Empty)
					_properties.Remove(name);
				else
					if (_properties.ContainsKey(name))
						_properties[name] = value;
					else
						_properties.Add(name, value);

				// The built string is discarded; this call still requires a focused row.
				BuildUrlString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public ReportParameter[] GetListParameters(string sReport)
		{		
			// Asks for the parameter definitions with their defaults: no history snapshot, not for
			// rendering, and no values or credentials.
			return rs.GetReportParameters(sReport, null, false, null, null);
		}

		private ParameterValue[] GetParametersValue(Hashtable properties)
		{
			// The array is sized to the hashtable and filled in its enumeration order. An empty
			// table gives an empty array.
			ParameterValue[] parameters = new ParameterValue[properties.Count];

			int i = 0;
			System.Collections.IDictionaryEnumerator propertiesEnumerator = properties.GetEnumerator();
			while(propertiesEnumerator.MoveNext()) 
			{
				parameters[i] = new ParameterValue();
				parameters[i].Name = propertiesEnumerator.Key.ToString();
				parameters[i].Value = propertiesEnumerator.Value.ToString();
				i++;
			}

			return parameters;
		}

		private void AddParametrToParent(ReportParameter[] parameters, RServDS.ReportsRow drNew)
		{
			if(parameters != null && parameters.Length > 0)
			{
				RServDS.ReportsRow drRow;
				foreach (ReportParameter parametr in parameters)
				{
					drRow = ds.Reports.NewReportsRow();
					drRow.ID = parametr.Name;
					drRow.ParentID = drNew.ID;
					drRow.ImageIndex = 6;
					drRow.Name = parametr.Name;
					// Only the first default value is kept, stored in Path as the parameter's
					// current value. With no defaults, Path is empty.
					drRow.Path = (parametr.DefaultValues != null && parametr.DefaultValues.Length > 0) ? parametr.DefaultValues[0] : string.Empty;
					drRow.Description = (parametr.DefaultValues != null && parametr.DefaultValues.Length > 0) ? "Current value: " + parametr.DefaultValues[0] : "No default value";
					ds.Reports.AddReportsRow(drRow);
				}
			}
		}

		// The stored values of the focused report's own parameters, the image 6 rows under it.
		private Hashtable GetReportProperties()
		{
			Hashtable properties = new Hashtable();
			// Calls GetCurrentRow for each row, so a focused row is required. Matching uses the
			// report's ID, which is its name.
			foreach (RServDS.ReportsRow row in ds.Reports.Rows)
				if (row.ImageIndex == 6 && row.ParentID == GetCurrentRow().ID && _properties.ContainsKey(row.Name))
					properties[row.Name] = _properties[row.Name];
			return properties;
		}

		private string EnumProperties(Hashtable properties)
		{
			string sParam = string.Empty;

			System.Collections.IDictionaryEnumerator paramEnumerator = properties.GetEnumerator();
			while(paramEnumerator.MoveNext()) 
			{
				// Every pair gets a leading "&", and the value is escaped while the key is not. An
				// empty table gives an empty string.
				sParam = sParam + "&" + paramEnumerator.Key + "=" + Uri.EscapeDataString(paramEnumerator.Value.ToString());
			}
			return sParam;
		}

		public string BuildUrlString()
		{
			// The report path follows "?" with spaces turned into "+". Each stored parameter of this
			// report is appended as "&name=value", the value escaped, in hashtable order, so the
			// order is not fixed. For example, "/Sales/Q1 Report" with Year=2004 gives
			// ".../ReportServer?/Sales/Q1+Report&rs:Command=Render&Year=2004".
			return barItemURL.EditValue + "?" + GetCurrentRow().Path.Replace(' ', '+') + "&rs:Command=Render" + EnumProperties(GetReportProperties());
		}

		public void SaveFile(string sReport, string sFormat, string sFilter) 
		{
			// FilterIndex 1 selects the single filter entry passed in.
			saveFileDialog.Filter = sFilter;
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.RestoreDirectory = true;

			if(saveFileDialog.ShowDialog() == DialogResult.OK) 
			{
				Stream stream;
				if ((stream = saveFileDialog.OpenFile()) != null) 
				{
					string encoding, mimeType;
					Warning[] warnings;
					string[] streamIDs;
					ParameterValue[] parametersUsed;
					// The finally closes the stream even when Render throws. The exception then
					// reaches the caller, the file OpenFile created stays empty, and the success
					// message is skipped.
					try
					{
						// Rendering uses the parameter values set in this session for this report's
						// own parameters.
						byte[] reportBytes = rs.Render(
							sReport, 
							sFormat, 
							null, 
							null,
							GetParametersValue(GetReportProperties()), 
							null, 
							null, 
							out encoding, 
							out mimeType,
							out parametersUsed,
							out warnings, out streamIDs);

						BinaryWriter w = new BinaryWriter(stream);
						// The whole rendered output is written in a single call.
						w.Write(reportBytes, 0, reportBytes.Length);
					}
					finally
					{
						stream.Close();
					}
					MessageBox.Show("File written to: " + saveFileDialog.FileName);						
				}
			}
		}
	}
}
