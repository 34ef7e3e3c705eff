using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScratchpadCalculator
{
	/// <summary>
	/// Summary description for FormChild.
	/// </summary>
	public class FormChild : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemUndo;
		private System.Windows.Forms.MenuItem menuItemRedo;
		private System.Windows.Forms.MenuItem menuItemSelectAll;
		private System.Windows.Forms.MenuItem menuItemCut;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;
		private System.Windows.Forms.MenuItem menuItemSciDisplay;
		private System.Windows.Forms.MenuItem menuItemEngDisplay;
		private System.Windows.Forms.MenuItem menuItemFixDisplay;
		private System.Windows.Forms.MenuItem menuItemDegrees;
		private System.Windows.Forms.MenuItem menuItemRadians;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemMath;
		private System.Windows.Forms.MenuItem menuItemSin;
		private System.Windows.Forms.MenuItem menuItemOptions;
		private System.Windows.Forms.MenuItem menuItemEvaluate;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemPrint;
		private System.Windows.Forms.MenuItem menuItemPageSetup;
		private System.Windows.Forms.MenuItem menuItemPrintPreview;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ToolTip toolTipChild;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItemSquare;
		private System.Windows.Forms.MenuItem menuItemSquareRoot;
		private System.Windows.Forms.MenuItem menuItemExponent;
		private System.Windows.Forms.MenuItem menuItemNatLog;
		private System.Windows.Forms.MenuItem menuItemLog10;
		private System.Windows.Forms.MenuItem menuItemNatConst;
		private System.Windows.Forms.MenuItem menuItemLogAnyBase;
		private System.Windows.Forms.MenuItem menuItemCos;
		private System.Windows.Forms.MenuItem menuItemTan;
		private System.Windows.Forms.MenuItem menuItemPiConst;
		private System.Windows.Forms.MenuItem menuItemArcSin;
		private System.Windows.Forms.MenuItem menuItemArcCos;
		private System.Windows.Forms.MenuItem menuItemArcTan;
		private System.Windows.Forms.MenuItem menuItemSum;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Drawing.Printing.PrintDocument printDocument1;
		public RichTextBoxPrintCtrl.RichTextBoxPrintCtrl rTBInput;
		private System.Windows.Forms.HelpProvider helpProviderChild;
		private System.Windows.Forms.FontDialog fontDialog;
		private System.Windows.Forms.MenuItem menuItemFormat;
		private System.Windows.Forms.MenuItem menuItemFont;
		private System.Windows.Forms.MenuItem menuItemFactorial;
		private System.Windows.Forms.MenuItem menuItemDegRad;
		private System.Windows.Forms.MenuItem menuItemRadDeg;
		private System.ComponentModel.IContainer components;

		[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint="BitBlt")]
		private static extern bool BitBlt( IntPtr hdcDest, int nXDest, int nYDest, 
			int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop ); 
		/// <summary>
		/// Null until a non-empty path is set through filePath.
		/// </summary>
		private string lastFilePath = null;
		/// <summary>
		/// Set by every text change and cleared only through textModified.
		/// </summary>
		private bool modified = false;
		/// <summary>
		/// Character index where the next printed page starts; BeginPrint resets it to 0.
		/// </summary>
		private int checkPrint = 0;

		public FormChild()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChild));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemPrint = new System.Windows.Forms.MenuItem();
            this.menuItemPageSetup = new System.Windows.Forms.MenuItem();
            this.menuItemPrintPreview = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemEdit = new System.Windows.Forms.MenuItem();
            this.menuItemUndo = new System.Windows.Forms.MenuItem();
            this.menuItemRedo = new System.Windows.Forms.MenuItem();
            this.menuItemSelectAll = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemCut = new System.Windows.Forms.MenuItem();
            this.menuItemCopy = new System.Windows.Forms.MenuItem();
            this.menuItemPaste = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItemSciDisplay = new System.Windows.Forms.MenuItem();
            this.menuItemEngDisplay = new System.Windows.Forms.MenuItem();
            this.menuItemFixDisplay = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItemDegrees = new System.Windows.Forms.MenuItem();
            this.menuItemRadians = new System.Windows.Forms.MenuItem();
            this.menuItemMath = new System.Windows.Forms.MenuItem();
            this.menuItemSquare = new System.Windows.Forms.MenuItem();
            this.menuItemSquareRoot = new System.Windows.Forms.MenuItem();
            this.menuItemExponent = new System.Windows.Forms.MenuItem();
            this.menuItemNatLog = new System.Windows.Forms.MenuItem();
            this.menuItemNatConst = new System.Windows.Forms.MenuItem();
            this.menuItemLog10 = new System.Windows.Forms.MenuItem();
            this.menuItemLogAnyBase = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItemPiConst = new System.Windows.Forms.MenuItem();
            this.menuItemSin = new System.Windows.Forms.MenuItem();
            this.menuItemCos = new System.Windows.Forms.MenuItem();
            this.menuItemTan = new System.Windows.Forms.MenuItem();
            this.menuItemArcSin = new System.Windows.Forms.MenuItem();
            this.menuItemArcCos = new System.Windows.Forms.MenuItem();
            this.menuItemArcTan = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.menuItemSum = new System.Windows.Forms.MenuItem();
            this.menuItemFactorial = new System.Windows.Forms.MenuItem();
            this.menuItemDegRad = new System.Windows.Forms.MenuItem();
            this.menuItemRadDeg = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.menuItemOptions = new System.Windows.Forms.MenuItem();
            this.menuItemEvaluate = new System.Windows.Forms.MenuItem();
            this.menuItemFormat = new System.Windows.Forms.MenuItem();
            this.menuItemFont = new System.Windows.Forms.MenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.toolTipChild = new System.Windows.Forms.ToolTip(this.components);
            this.rTBInput = new RichTextBoxPrintCtrl.RichTextBoxPrintCtrl();
            this.helpProviderChild = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemView,
            this.menuItemMath,
            this.menuItemFormat});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPrint,
            this.menuItemPageSetup,
            this.menuItemPrintPreview,
            this.menuItem1});
            this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemFile.Text = "&File";
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.Index = 0;
            this.menuItemPrint.MergeOrder = 7;
            this.menuItemPrint.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuItemPrint.Text = "&Print";
            this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
            // 
            // menuItemPageSetup
            // 
            this.menuItemPageSetup.Index = 1;
            this.menuItemPageSetup.MergeOrder = 8;
            this.menuItemPageSetup.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemPageSetup.Text = "Page Set&up";
            this.menuItemPageSetup.Click += new System.EventHandler(this.menuItemPageSetup_Click);
            // 
            // menuItemPrintPreview
            // 
            this.menuItemPrintPreview.Index = 2;
            this.menuItemPrintPreview.MergeOrder = 9;
            this.menuItemPrintPreview.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemPrintPreview.Text = "Print Pre&view";
            this.menuItemPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.MergeOrder = 10;
            this.menuItem1.Text = "-";
            // 
            // menuItemEdit
            // 
            this.menuItemEdit.Index = 1;
            this.menuItemEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemUndo,
            this.menuItemRedo,
            this.menuItemSelectAll,
            this.menuItem5,
            this.menuItemCut,
            this.menuItemCopy,
            this.menuItemPaste});
            this.menuItemEdit.MergeOrder = 11;
            this.menuItemEdit.Text = "&Edit";
            this.menuItemEdit.Popup += new System.EventHandler(this.menuItemEdit_Popup);
            // 
            // menuItemUndo
            // 
            this.menuItemUndo.Index = 0;
            this.menuItemUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.menuItemUndo.Text = "&Undo";
            this.menuItemUndo.Click += new System.EventHandler(this.menuItemUndo_Click);
            // 
            // menuItemRedo
            // 
            this.menuItemRedo.Index = 1;
            this.menuItemRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.menuItemRedo.Text = "&Redo";
            this.menuItemRedo.Click += new System.EventHandler(this.menuItemRedo_Click);
            // 
            // menuItemSelectAll
            // 
            this.menuItemSelectAll.Index = 2;
            this.menuItemSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.menuItemSelectAll.Text = "Select &All";
            this.menuItemSelectAll.Click += new System.EventHandler(this.menuItemSelectAll_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            // 
            // menuItemCut
            // 
            this.menuItemCut.Enabled = false;
            this.menuItemCut.Index = 4;
            this.menuItemCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.menuItemCut.Text = "Cu&t";
            this.menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Index = 5;
            this.menuItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemCopy.Text = "&Copy";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Index = 6;
            this.menuItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuItemPaste.Text = "&Paste";
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 2;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem12,
            this.menuItemSciDisplay,
            this.menuItemEngDisplay,
            this.menuItemFixDisplay,
            this.menuItem16,
            this.menuItemDegrees,
            this.menuItemRadians});
            this.menuItemView.MergeOrder = 12;
            this.menuItemView.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemView.Text = "&View";
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 0;
            this.menuItem12.Text = "-";
            this.menuItem12.Visible = false;
            // 
            // menuItemSciDisplay
            // 
            this.menuItemSciDisplay.Index = 1;
            this.menuItemSciDisplay.RadioCheck = true;
            this.menuItemSciDisplay.Text = "Scientific Display";
            this.menuItemSciDisplay.Visible = false;
            // 
            // menuItemEngDisplay
            // 
            this.menuItemEngDisplay.Index = 2;
            this.menuItemEngDisplay.Text = "Engineering Display";
            this.menuItemEngDisplay.Visible = false;
            // 
            // menuItemFixDisplay
            // 
            this.menuItemFixDisplay.Index = 3;
            this.menuItemFixDisplay.Text = "Fixed Display";
            this.menuItemFixDisplay.Visible = false;
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 4;
            this.menuItem16.Text = "-";
            this.menuItem16.Visible = false;
            // 
            // menuItemDegrees
            // 
            this.menuItemDegrees.Index = 5;
            this.menuItemDegrees.RadioCheck = true;
            this.menuItemDegrees.Text = "Degrees";
            this.menuItemDegrees.Visible = false;
            // 
            // menuItemRadians
            // 
            this.menuItemRadians.Index = 6;
            this.menuItemRadians.Text = "Radians";
            this.menuItemRadians.Visible = false;
            // 
            // menuItemMath
            // 
            this.menuItemMath.Index = 3;
            this.menuItemMath.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSquare,
            this.menuItemSquareRoot,
            this.menuItemExponent,
            this.menuItemNatLog,
            this.menuItemNatConst,
            this.menuItemLog10,
            this.menuItemLogAnyBase,
            this.menuItem13,
            this.menuItemPiConst,
            this.menuItemSin,
            this.menuItemCos,
            this.menuItemTan,
            this.menuItemArcSin,
            this.menuItemArcCos,
            this.menuItemArcTan,
            this.menuItem19,
            this.menuItemSum,
            this.menuItemFactorial,
            this.menuItemDegRad,
            this.menuItemRadDeg,
            this.menuItem21,
            this.menuItemOptions,
            this.menuItemEvaluate});
            this.menuItemMath.MergeOrder = 12;
            this.menuItemMath.Text = "&Math";
            // 
            // menuItemSquare
            // 
            this.menuItemSquare.Index = 0;
            this.menuItemSquare.Text = "S&quare";
            this.menuItemSquare.Click += new System.EventHandler(this.menuItemSquare_Click);
            // 
            // menuItemSquareRoot
            // 
            this.menuItemSquareRoot.Index = 1;
            this.menuItemSquareRoot.Text = "Square &Root";
            this.menuItemSquareRoot.Click += new System.EventHandler(this.menuItemSquareRoot_Click);
            // 
            // menuItemExponent
            // 
            this.menuItemExponent.Index = 2;
            this.menuItemExponent.Text = "E&xponent";
            this.menuItemExponent.Click += new System.EventHandler(this.menuItemExponent_Click);
            // 
            // menuItemNatLog
            // 
            this.menuItemNatLog.Index = 3;
            this.menuItemNatLog.Text = "&Natural Logarithm";
            this.menuItemNatLog.Click += new System.EventHandler(this.menuItemNatLog_Click);
            // 
            // menuItemNatConst
            // 
            this.menuItemNatConst.Index = 4;
            this.menuItemNatConst.Text = "Natu&ral Constant";
            this.menuItemNatConst.Click += new System.EventHandler(this.menuItemNatConst_Click);
            // 
            // menuItemLog10
            // 
            this.menuItemLog10.Index = 5;
            this.menuItemLog10.Text = "L&ogarithm Base 10";
            this.menuItemLog10.Click += new System.EventHandler(this.menuItemLog10_Click);
            // 
            // menuItemLogAnyBase
            // 
            this.menuItemLogAnyBase.Index = 6;
            this.menuItemLogAnyBase.Text = "&Logarithm Any Base";
            this.menuItemLogAnyBase.Click += new System.EventHandler(this.menuItemLogAnyBase_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 7;
            this.menuItem13.Text = "-";
            // 
            // menuItemPiConst
            // 
            this.menuItemPiConst.Index = 8;
            this.menuItemPiConst.Text = "&Pi Constant";
            this.menuItemPiConst.Click += new System.EventHandler(this.menuItemPiConst_Click);
            // 
            // menuItemSin
            // 
            this.menuItemSin.Index = 9;
            this.menuItemSin.Text = "&Sin";
            this.menuItemSin.Click += new System.EventHandler(this.menuItemSin_Click);
            // 
            // menuItemCos
            // 
            this.menuItemCos.Index = 10;
            this.menuItemCos.Text = "&Cos";
            this.menuItemCos.Click += new System.EventHandler(this.menuItemCos_Click);
            // 
            // menuItemTan
            // 
            this.menuItemTan.Index = 11;
            this.menuItemTan.Text = "&Tan";
            this.menuItemTan.Click += new System.EventHandler(this.menuItemTan_Click);
            // 
            // menuItemArcSin
            // 
            this.menuItemArcSin.Index = 12;
            this.menuItemArcSin.Text = "Arc S&in";
            this.menuItemArcSin.Click += new System.EventHandler(this.menuItemArcSin_Click);
            // 
            // menuItemArcCos
            // 
            this.menuItemArcCos.Index = 13;
            this.menuItemArcCos.Text = "Arc C&os";
            this.menuItemArcCos.Click += new System.EventHandler(this.menuItemArcCos_Click);
            // 
            // menuItemArcTan
            // 
            this.menuItemArcTan.Index = 14;
            this.menuItemArcTan.Text = "Arc Ta&n";
            this.menuItemArcTan.Click += new System.EventHandler(this.menuItemArcTan_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 15;
            this.menuItem19.Text = "-";
            // 
            // menuItemSum
            // 
            this.menuItemSum.Index = 16;
            this.menuItemSum.Text = "S&ummation";
            this.menuItemSum.Click += new System.EventHandler(this.menuItemSum_Click);
            // 
            // menuItemFactorial
            // 
            this.menuItemFactorial.Index = 17;
            this.menuItemFactorial.Text = "F&actorial";
            this.menuItemFactorial.Click += new System.EventHandler(this.menuItemFactorial_Click);
            // 
            // menuItemDegRad
            // 
            this.menuItemDegRad.Index = 18;
            this.menuItemDegRad.Text = "&Degrees to Radians";
            this.menuItemDegRad.Click += new System.EventHandler(this.menuItemDegRad_Click);
            // 
            // menuItemRadDeg
            // 
            this.menuItemRadDeg.Index = 19;
            this.menuItemRadDeg.Text = "Radians to De&grees";
            this.menuItemRadDeg.Click += new System.EventHandler(this.menuItemRadDeg_Click);
            // 
            // menuItem21
            // 
            this.menuItem21.Index = 20;
            this.menuItem21.Text = "-";
            // 
            // menuItemOptions
            // 
            this.menuItemOptions.Index = 21;
            this.menuItemOptions.Text = "Options...";
            this.menuItemOptions.Visible = false;
            // 
            // menuItemEvaluate
            // 
            this.menuItemEvaluate.Index = 22;
            this.menuItemEvaluate.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.menuItemEvaluate.Text = "E&valuate All";
            this.menuItemEvaluate.Click += new System.EventHandler(this.menuItemEvaluate_Click);
            // 
            // menuItemFormat
            // 
            this.menuItemFormat.Index = 4;
            this.menuItemFormat.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFont});
            this.menuItemFormat.MergeOrder = 13;
            this.menuItemFormat.Text = "F&ormat";
            // 
            // menuItemFont
            // 
            this.menuItemFont.Index = 0;
            this.menuItemFont.Text = "&Font...";
            this.menuItemFont.Click += new System.EventHandler(this.menuItemFont_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Location = new System.Drawing.Point(132, 53);
            this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
            this.printPreviewDialog1.Visible = false;
            // 
            // printDocument1
            // 
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.AllowSomePages = true;
            this.printDialog1.Document = this.printDocument1;
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            // 
            // fontDialog
            // 
            this.fontDialog.ShowColor = true;
            this.fontDialog.ShowHelp = true;
            // 
            // rTBInput
            // 
            this.rTBInput.ContextMenu = this.contextMenu1;
            this.rTBInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProviderChild.SetHelpKeyword(this.rTBInput, "");
            this.helpProviderChild.SetHelpNavigator(this.rTBInput, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.helpProviderChild.SetHelpString(this.rTBInput, "");
            this.rTBInput.Location = new System.Drawing.Point(0, 0);
            this.rTBInput.Name = "rTBInput";
            this.helpProviderChild.SetShowHelp(this.rTBInput, true);
            this.rTBInput.Size = new System.Drawing.Size(424, 353);
            this.rTBInput.TabIndex = 2;
            this.rTBInput.Text = "//Type equations in this window; press Ctrl-R to evaluate";
            this.toolTipChild.SetToolTip(this.rTBInput, "Type in equations here");
            this.rTBInput.TextChanged += new System.EventHandler(this.rTBInput_TextChanged);
            this.rTBInput.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rTBInput_LinkClicked);
            // 
            // helpProviderChild
            // 
            this.helpProviderChild.HelpNamespace = "help\\ScratchpadHelp.chm";
            // 
            // FormChild
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(424, 353);
            this.Controls.Add(this.rTBInput);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "FormChild";
            this.Text = "New Algebrapad";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormChild_Closing);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormChild_MouseUp);
            this.Closed += new System.EventHandler(this.FormChild_Closed);
            this.ResumeLayout(false);

        }
		#endregion

		#region Evaluate Code
		/// <summary>
		/// Runs the whole pad. It collects var and funct definitions and resolves their values. It
		/// then walks the lines in four passes: substituting values, expanding function calls,
		/// applying ":=" reassignments, and evaluating each remaining line with its result written
		/// into the editor. A duplicate variable or function name stops the run before any line is
		/// written.
		/// </summary>
		public void menuItemEvaluate_Click(object sender, System.EventArgs e)
		{
			// rTBInput.Lines returns a new array. Rewriting rtbLines therefore leaves the editor
			// alone, and only outputText writes back to it.
			String [] rtbLines = rTBInput.Lines;								//the lines of the editor (a string for each line)

			//For Variables-- This section creates an array of variables defined by the user.
			//The array is then used to substitute variable names with values in equations.
			int MAXSIZE_USERVARS = 50;											//maximum number of User-defined variables and functions are both set as 50.
			
			UserDefVar [] UserVarList = new UserDefVar [MAXSIZE_USERVARS];		//user variables will be held here
			int numberUserVars = 0;												//the actual size of the user variables array is MAXSIZE, but this is the number of actual variables
			//find 'var' user variables in the text and create an array with their ValueStorage
			int MAXSIZE_USERFUNCTS = 50;										//maximum number of user-defined variables and user-defined functions is 50 each
			UserDefVar [] UserFunctList = new UserDefVar [MAXSIZE_USERFUNCTS];	//user functions (defined with the 'funct' keyword) will be held here
			int numberUserFuncts = 0;											//the actual size of the user functions array is MAXSIZE, but this is the number of actual functions
			
			// Fills both lists and their counts. Names keep the spaces around them, and every
			// comparison trims them.
			findVariableDefinitions(rtbLines, ref UserVarList, ref numberUserVars, ref UserFunctList, ref numberUserFuncts);

			//To Find Errors - This section uses methods to reassign variables, substitute variables, and reparse expressions in the editor.
			if (detectDuplicate(UserVarList, numberUserVars))					//if there is a duplicate of any variables
				return;															//exit out of evaluate

			//order the user-defined variables and user-defined functions from largest name to smallest name
			largestToSmallest(ref UserVarList, numberUserVars);
			
			// Resolves each variable whose definition calls a user function. At the start of every
			// pass the function bodies are re-expanded n - 1 times for n functions (not at all
			// when there is only one), so calls nested in other functions are filled in before a
			// body is copied into a variable.
			for (int i = 0; i <= numberUserVars - 1; i++)						//cycle through all of the variables
			{
				//cycle through all of the user-defined function definitions and substitute other functions inside them
				for (int a = 0; a < numberUserFuncts - 1; a++)
					reparseFunctDefinition(ref UserFunctList, numberUserFuncts, UserVarList, numberUserVars);

				//user-functions in variable definitions-- this means that the defined variable is identified as a userfunct
				int whichUserFunct = 0;															//inout value for findUserFunct
				// Only a null definition skips this block; the length test holds for every
				// non-null string.
				if (UserVarList[i].Definition != null && UserVarList[i].Definition.Length >= 0)
				{
					UserDefVar definedAsUserFunct = findUserFunct(UserVarList[i].Definition, numberUserFuncts, UserFunctList, ref whichUserFunct);
					// Each pass replaces one call with its parenthesised body and then looks
					// again. A definition calling several functions is therefore expanded one call
					// at a time.
					while (definedAsUserFunct != null)													//there is a user funct in the definition of the current user variable
					{
						if (definedAsUserFunct != null)
						{
							//Before parsing a userFunct into a variable, we must check if the variable gets assigned within the function.
							//An assignmentOperator in the userFunct's definition will translate to an accidental, but desired, assignment to the variable, unless the variable already has the value as the userFunct.
							//This is a solution for userFunct iteration as well, because an iteration changes the variables.

							//create a comment protection variable
							int commentValue = definedAsUserFunct.Definition.Length;
								// Sets commentValue to the first "//" or the body's length. It is
								// then the count for the ":=" search, so a ":=" inside a trailing
								// comment is not found.
								findCommentAtEnd(definedAsUserFunct.Definition, ref commentValue);

							//find an assignment in the userFunct
							int equalsInUserFunct = definedAsUserFunct.Definition.IndexOf(":=", 0, commentValue);
							if (equalsInUserFunct >= 0)
							{
								//create the object to search for (the function)
								string oneAssignOp = definedAsUserFunct.Definition.Substring(0, equalsInUserFunct);
									//now see if this function is one of the user-defined functions
									int whichVar = -1;										//inout value for findUserFunct
									// The left side of the body's ":=" is looked up among the
									// variables. When it is not one, the null entry placed in
									// testFunct below is skipped by replaceNameWithValue, and
									// nothing is substituted.
									UserDefVar equalsInUserFunctDefined = findUserFunct(oneAssignOp, numberUserVars, UserVarList, ref whichVar);

								//find also the next time the specific userFunct is assigned, because this function will interfere with the variable we are now reassigning
								int nextAssignVar = findNextAssignToVar(equalsInUserFunctDefined, UserVarList, numberUserVars, rtbLines, 0, rtbLines.Length);
								if (nextAssignVar < 0)
									nextAssignVar = rtbLines.Length;

								// This helper returns rtbLines.Length when no call is found, never
								// a negative number.
								int nextAssignFunct = findNextFunctWithAssign(equalsInUserFunctDefined, UserFunctList, numberUserFuncts, UserVarList, numberUserVars, rtbLines, 0);
								int nextAssign = nextAssignVar < nextAssignFunct ? nextAssignVar : nextAssignFunct;
								if (nextAssign < 0)
									nextAssign = rtbLines.Length;

								//create and just one-element array to hold the variable assigned by the function
								UserDefVar [] testFunct = new UserDefVar[1];
								testFunct[0] = equalsInUserFunctDefined;
								//substitute this specific variable in all of the following lines
								for (int j = 0; j < nextAssign ; j++)
									replaceNameWithValue(ref rtbLines[j], testFunct, 1);
							}

							//change the definedAsUserFunct to acceptable source code now that it does not modify the variables anymore
							userFunctToParseable(ref UserVarList[i].Definition, definedAsUserFunct, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);

							//Now that we have removed the assignments from the userFunct, the values parse correctly
							int commentInFunct = definedAsUserFunct.Definition.Length;			//create a comment protection variable
								findCommentAtEnd(definedAsUserFunct.Definition, ref commentInFunct);

							// The body is searched again after the rewrite. A remaining ":=" means
							// the function still assigns a variable, and that variable is then
							// substituted only from the current variable's own definition line on.
							int equalsInFunct = definedAsUserFunct.Definition.IndexOf(":=", 0, commentInFunct);	//find an assignment in the userFunct
							if (equalsInFunct >= 0)							 //then there is an assignment operator in the user function still
							{
								//create the object to search for (the function)
								string oneAssignOp = definedAsUserFunct.Definition.Substring(0, equalsInFunct);
									//now see if this function is one of the user-defined functions
									int whichVar = -1;										//inout value for findUserFunct
									UserDefVar equalsInUserFunctDefined = findUserFunct(oneAssignOp, numberUserVars, UserVarList, ref whichVar);

								//beginning of region to parse
								int lineStart = UserVarList[i].definedOnLine;
								if (lineStart < 0)
									lineStart = 0;

								//find also the next time the specific userFunct is assigned, because this function will interfere with the variable we are now reassigning
								int nextAssignVar = findNextAssignToVar(equalsInUserFunctDefined, UserVarList, numberUserVars, rtbLines, lineStart + 1, rtbLines.Length);
								if (nextAssignVar < 0)
									nextAssignVar = rtbLines.Length;

								int nextAssignFunct = findNextFunctWithAssign(equalsInUserFunctDefined, UserFunctList, numberUserFuncts, UserVarList, numberUserVars, rtbLines, lineStart + 1);
								int nextAssign = nextAssignVar < nextAssignFunct ? nextAssignVar : nextAssignFunct;
								if (nextAssign < 0)
									nextAssign = rtbLines.Length;

								//create and just one-element array to hold the variable assigned by the function
								UserDefVar [] testFunct = new UserDefVar[1];
								testFunct[0] = equalsInUserFunctDefined;
								//substitute this specific variable in all of the following lines
								for (int j = lineStart; j < nextAssign ; j++)
									replaceNameWithValue(ref rtbLines[j], testFunct, 1);
							}
						}
						whichUserFunct = 0;													//inout value for findUserFunct
						definedAsUserFunct = findUserFunct(UserVarList[i].Definition, numberUserFuncts, UserFunctList, ref whichUserFunct);					//is there still another userFunct?
					}
					// Runs once per outer pass. A variable defined from another one that only got
					// its value during this pass is picked up on a later pass.
					reparseDefinition(ref UserVarList, numberUserVars);
				}
			} //end of all the for's 
			
			//Clone the variables from the "working" definitions up to this point to the "used later" array UserVarList2
			UserDefVar [] UserVarList2 = new UserDefVar [numberUserVars];
			int numberUserVars2 = numberUserVars;
			
			// The form must be an MDI child of FormParent, which supplies the array copy helpers.
			FormParent parForm = (FormParent) this.MdiParent;									//get this form's MDI parent
				parForm.copyUserDefVarArray(UserVarList, 0, ref UserVarList2, 0, numberUserVars);

			UserDefVar assignedVar = new UserDefVar();		//a new variable for this operation
			int whichAssignedVar = -1;						//inout value for findUserFunct
			// First pass. Lines with neither ":=" nor "while " get every value still in
			// UserVarList2. When a line reassigns a variable, that variable leaves UserVarList2.
			// From then on, plain lines keep its name for the reassignment pass further down.
			for (int i = 0 ; i < rtbLines.Length ; i++)		//cycle through all of the lines in the editor
			{
				// Only the first "//" counts. Everything from it on is excluded from the keyword
				// searches.
				int comment = rtbLines[i].IndexOf("//", 0);		//create a comment protection variable
				if (comment < 0)
					comment = rtbLines[i].Length;
				//Crucial if statements for variable resubstitution and splitting variables and functions
				int whileInLine = rtbLines[i].IndexOf("while ", 0, comment);			//create a protection from the while key word
				int equalsInLine = rtbLines[i].IndexOf(":=", 0, comment);				//create a protection from the assignment operator
				if (equalsInLine < 0)													//if there is no assignment operator on the line
				{
					if (whileInLine < 0)												//...and there is no while keyword on the line
						replaceNameWithValue(ref rtbLines[i], UserVarList2, numberUserVars2);	//Do it! Replace the names with the values
				}
				else      //there is an assignment operator
				{
					string varInLine = rtbLines[i].Substring(0, equalsInLine);			//turn the left side of the assignment operator into a variable to test its status
					int varKeyword = varInLine.IndexOf("funct ", 0);					//to see if there is a funct keyword
					// findUserFunct returns null for any text holding "funct ", so the keyword is
					// cut off first. 5 is the length of "funct", and the space left in front of
					// the name is a boundary character there.
					if (varKeyword >= 0)                                         //cut out the funct keyword from the "string" object
						varInLine = varInLine.Substring(varKeyword + 5);

					assignedVar = findUserFunct(varInLine, numberUserVars2, UserVarList2, ref whichAssignedVar);	//is the left side also a userdefined var? whichAssignedVar will not be changed by this function
					if (assignedVar != null)												//yes, left side is a user def var
					{
						findAndRemoveFromList(assignedVar, ref UserVarList2, ref numberUserVars2);		//Remove the assignedVar from the list of current defs
						int funct = rtbLines[i].IndexOf("funct ", 0, comment);
						// When a line both assigns the variable and holds "funct ", the variable's
						// value is substituted only into the following lines, up to its next
						// reassignment.
						if (funct >= 0)													//if there is a funct keyword on this line...
						{
							//find next time the user-defined function might assign a different value ( we don't want to change this assignment value as well... )
							int nextAssignVar = findNextAssignToVar(assignedVar, UserVarList, numberUserVars, rtbLines, i + 1, rtbLines.Length);
							if (nextAssignVar < 0)
								nextAssignVar = rtbLines.Length;

							int nextAssignFunct = findNextFunctWithAssign(assignedVar, UserFunctList, numberUserFuncts, UserVarList, numberUserVars, rtbLines, i + 1);
							int nextAssign = nextAssignVar < nextAssignFunct ? nextAssignVar : nextAssignFunct;
							if (nextAssign < 0)
								nextAssign = rtbLines.Length;

							UserDefVar [] varTestArr = new UserDefVar[1];
							varTestArr[0] = assignedVar;
							for (int j = i + 1; j < nextAssign ; j++)					//cycle through lines and sub in only this value, not any other values
							replaceNameWithValue(ref rtbLines[j], varTestArr, 1);		//replace the single assignedVar in the new UserVarList2
						}
					}
				}
			} //end of first outer for loop

			//Identify Any New Funcs Defined.
			if (detectDuplicate(UserFunctList, numberUserFuncts))	//if there is a duplicate of any user defined functions
				return;												//exit out of evaluate

			//call reparseFunctDefinition again on UserFunctList to set inner functions within the defined
			for (int a = numberUserFuncts -1; a >= 0; a--)
				reparseFunctDefinition(ref UserFunctList, numberUserFuncts, UserVarList, numberUserVars);
			

			//recall parseUserFunctDefs on rtbLines to set inner functions and delete outer funcs now defined
			for (int i = 0; i < rtbLines.Length; i++)
			{
				// Second pass. Each line gets the function listed earliest among those it calls
				// expanded into its body. Definition lines are passed over, because findUserFunct
				// returns null for text with "funct ". userFunctToParseable rewrites only the text
				// before the line's first '=', so a call to the right of ":=" is left for the
				// reassignment pass, which expands the right side on its own.
				int whichUserFunct = -1;													//inout value
				UserDefVar definedAsUserFunct = findUserFunct(rtbLines[i], numberUserFuncts, UserFunctList, ref whichUserFunct);
				if (definedAsUserFunct != null)
				{
					//change the definedAsUserFunct to acceptable source code now that it does not modify the variables anymore
					userFunctToParseable(ref rtbLines[i], definedAsUserFunct, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);

					//Now that we have removed the assignments from the userFunct, the values parse correctly
					int commentInFunct = definedAsUserFunct.Definition.Length;			//create a comment protection variable
						findCommentAtEnd(definedAsUserFunct.Definition, ref commentInFunct);

					int equalsInFunct = definedAsUserFunct.Definition.IndexOf(":=", 0, commentInFunct);	//find an assignment in the userFunct
					if (equalsInFunct >= 0)							 //then there is an assignment operator in the user function still
					{
						//create the object to search for (the function)
						string oneAssignOp = definedAsUserFunct.Definition.Substring(0, equalsInFunct);
							//now see if this function is one of the user-defined functions
							int whichVar = -1;										//inout value for findUserFunct
							UserDefVar equalsInUserFunctDefined = findUserFunct(oneAssignOp, numberUserVars, UserVarList, ref whichVar);

						//find also the next time the specific userFunct is assigned, because this function will interfere with the variable we are now reassigning
						int nextAssignVar = findNextAssignToVar(equalsInUserFunctDefined, UserVarList, numberUserVars, rtbLines, i + 1, rtbLines.Length);
						if (nextAssignVar < 0)
							nextAssignVar = rtbLines.Length;

						int nextAssignFunct = findNextFunctWithAssign(equalsInUserFunctDefined, UserFunctList, numberUserFuncts, UserVarList, numberUserVars, rtbLines, i + 1);
						int nextAssign = nextAssignVar < nextAssignFunct ? nextAssignVar : nextAssignFunct;
						if (nextAssign < 0)
							nextAssign = rtbLines.Length;

						//create and just one-element array to hold the variable assigned by the function
						UserDefVar [] testFunct = new UserDefVar[1];
						testFunct[0] = equalsInUserFunctDefined;
						//substitute this specific variable in all of the following lines
						for (int j = i + 1; j < nextAssign ; j++)
							replaceNameWithValue(ref rtbLines[j], testFunct, 1);
					}
				}
			} //end the loop defined after the below evaluation of inner functs


			//Following this is the next section of functions which evaluates the expressions on each line, updates the
			//editor's window, and repeats the process until the end of the program.
			for (int i = 0; i < rtbLines.Length ; i++)		//cycle through all of the lines in the editor
			{
				// Third pass, for reassignments. A line qualifies when it has ":=" before its
				// comment, no "while ", "var " or "funct", and a known variable on the left. Its
				// right side is evaluated and the variable takes the new value. The following
				// lines, up to that variable's next reassignment, receive the value.
				int comment = -1;							//protection holds the last acceptable position before a comment                
				findCommentAtEnd(rtbLines[i], ref comment);	//find out if there is a comment and/or where

				int equalsInLine = rtbLines[i].IndexOf(":=", 0, comment);			//assignment protection
				UserDefVar varTest = null;											//variable to determine whether there is a varibale before the assignment
				int whichVar = -1;													//for findUserFunct, the side effect of the returnPosition we want to ignore
	
				int whileInLine = rtbLines[i].IndexOf("while ", 0, comment);		//keyword protection for input values containing the value "while"
				if (whileInLine < 0)												//if there is no 'while' keyword on this line
				{
					int varKeyword = rtbLines[i].IndexOf("var ", 0, comment);		//the var keyword
					// Unlike most scans here, this looks for "funct" without the trailing space.
					int funct = rtbLines[i].IndexOf("funct", 0, comment);			//the funct keyword				
						
					if (equalsInLine >= 0 && varKeyword < 0 && funct < 0)			//there is an equals sign and no var or funct keywords
					{
						varTest = findUserFunct(rtbLines[i].Substring(0, equalsInLine), numberUserVars, UserVarList, ref whichVar);		//is the left side also a userdefined var? whichVar will not be changed by this function
						if (varTest != null)															//if there was a userdef variable on the left side of the statement
						{
							//Assignment Operator Computations. Any equation containing the ':='assignment operator and a previously user-defined variable name on the left will reassign the value of the variable to the right side of the equals sign.
							//save right hand of expression in a temporary string
							string expression = rtbLines[i].Substring(equalsInLine + 2, comment - (equalsInLine + 2));				//store the equation on the right side of the equals sign
							// The right side runs from just after ":=" to the comment. Example: in
							// "x := 3+4 // c" it is " 3+4 " (start 4, length 5).
							if (expression != null && expression.Length > 0)			//as long as the expression has contents
							{ 
								replaceNameWithValue(ref expression, UserVarList, numberUserVars);						//this brings forward all of the confirmed uservar or userfunct inputs, including the UserDefVar varTest, so we must not replace variable assignments inside user-defined functions

								//See if the expression contains a user-defined function on the right, if it does, assemble its definition in the correct order
								int whichUserFunct = -1;													//for findUserFunct
								// Only the first user function found on the right side is
								// expanded.
								UserDefVar expandOneSingleAssignment = findUserFunct(expression, numberUserFuncts, UserFunctList, ref whichUserFunct);
								if (expandOneSingleAssignment != null)
								{
									userFunctToParseable(ref expression, expandOneSingleAssignment, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);

									int commentInFunct = expandOneSingleAssignment.Definition.Length;		//comment protection for the function's definition
										findCommentAtEnd(expandOneSingleAssignment.Definition, ref commentInFunct);

									int equalsInFunct = expandOneSingleAssignment.Definition.IndexOf(":=", 0, commentInFunct);
									// When the called body also contains ":=", varTest's value at
									// this point goes into the following lines up to its next
									// reassignment. This happens before assignmentOperator below
									// changes that value.
									if (equalsInFunct >= 0)										//the function assigns as well, so substitute the variable up to its next assignment
									{
										int nextVarInFunct = findNextAssignToVar(varTest, UserVarList, numberUserVars, rtbLines, i + 1, rtbLines.Length);
										if (nextVarInFunct < 0)
											nextVarInFunct = rtbLines.Length;

										int nextFunctInFunct = findNextFunctWithAssign(varTest, UserFunctList, numberUserFuncts, UserVarList, numberUserVars, rtbLines, i + 1);
										int nextAssignInFunct = nextVarInFunct < nextFunctInFunct ? nextVarInFunct : nextFunctInFunct;
										if (nextAssignInFunct < 0)
											nextAssignInFunct = rtbLines.Length;

										UserDefVar [] varTestArr = new UserDefVar[1];
										varTestArr[0] = varTest;
										for (int k = i + 1; k < nextAssignInFunct ; k++)
											replaceNameWithValue(ref rtbLines[k], varTestArr, 1);
									}
								}
								
								// On success this stores the new value, clears Definition and
								// resets definedOnLine to 0. On a parse error it shows a message
								// and leaves the variable as it was.
								assignmentOperator(ref varTest, expression);		//create and evaluate an object with type Eval3.opCode from expression
									// Matched by name, so the slot is found even if the entry is a
									// different object with the same name.
									int findVarUserVars = findInList(varTest, UserVarList, numberUserVars);
									if (findVarUserVars >= 0)									//if the same variable is still in the list UserVarList
										UserVarList[findVarUserVars] = varTest;					//update the value, but don't parse definitions again

									//find next time the user-defined variable might assign a different value ( we don't want to change this assignment value as well... )
									int nextAssignVar = findNextAssignToVar(varTest, UserVarList, numberUserVars, rtbLines, i + 1, rtbLines.Length);
									if (nextAssignVar < 0)
										nextAssignVar = rtbLines.Length;

									int nextAssignFunct = findNextFunctWithAssign(varTest, UserFunctList, numberUserFuncts, UserVarList, numberUserVars, rtbLines, i + 1);
									int nextAssign = nextAssignVar < nextAssignFunct ? nextAssignVar : nextAssignFunct;
									if (nextAssign < 0)
										nextAssign = rtbLines.Length;

								// Lines after this one, up to the next reassignment, receive the
								// new value. A name already replaced in them is no longer there to
								// match.
								for (int j = i + 1; j < nextAssign ; j++)			//cycle through lines and sub in new definition but not in this value
									replaceNameWithValue(ref rtbLines[j], new UserDefVar [] { varTest }, 1);	//only the assigned variable, as the other assignments do
							}
						} //else nothing
					}
				}
			}

			//Numerical output in which code is read, Eval3.Evaluator.Parses the expression, updates the Editor, and Repeats
			for (int i = 0; i < rtbLines.Length ; i++)	//parse through the lines of the editor
			{
				// Final pass. Each line is evaluated and its result written into the editor. A
				// line whose result has nowhere to go stops the pass.
				object res = null;
				parseNumerical(ref res, rtbLines, i, UserVarList, numberUserVars, numberUserFuncts, UserFunctList);

				if (res != null)							//if there was output to the expression being evaluated
				{
					bool outputSuccess = true;
					outputText(res, ref rtbLines, i, ref outputSuccess);
					if (outputSuccess == false)
						return;
				}
			}
		}
		#endregion

		#region Variable Specific Code
		/// <summary>
		/// Orders the first size entries by name length, longest first, in place. Each outer pass
		/// leaves the shortest name of slots 0 to outerLoop in slot outerLoop, and equal lengths
		/// are never swapped. Names are not trimmed, so surrounding spaces count. Example: a, abc,
		/// ab becomes abc, ab, a. Size 0 runs no pass.
		/// </summary>
		private void largestToSmallest(ref UserDefVar [] array, int size)
		{
			if (size == 1) 	//array of size 1 is unnecessary and may cause problems
				return;						//return unchanged array

			for (int outerLoop = size - 1; outerLoop >= 0 ; outerLoop--)			//start the search for duplicates from smallest index to move
			{
				for (int innerLoop = 0; innerLoop < outerLoop ; innerLoop++)	//start at low index and seek the smaller object to move it towards the earlier end of the index
				{
					if (array[innerLoop].Name.Length < array[outerLoop].Name.Length)	//if the inner is smaller, move 
					{
						UserDefVar temp = array [innerLoop];
						array[innerLoop] = array[outerLoop];
						array[outerLoop] = temp;
					}
				}
			}
			return;
		}

		/// <summary>
		/// Reports the first pair among the first size entries whose trimmed names are equal,
		/// compared case-sensitively, and returns true after one message. Sizes 0 and 1 return
		/// false.
		/// </summary>
		private bool detectDuplicate(UserDefVar [] array, int size)			//Check for duplicate named variables
		{
			for (int outerLoop = size - 1; outerLoop >= 0 ; outerLoop--)			//start the search for duplicates from smallest index to move
				for (int innerLoop = 0; innerLoop < outerLoop ; innerLoop++)
				{
					//are both userdefined variables exactly the same?
					string objectOut = array[outerLoop].Name.Trim();
					string objectIn = array[innerLoop].Name.Trim();
					if (objectOut == objectIn)	//the definition of this object (lines array) is naturally equal the name of the object since it is just the object name
					{
						string error = "Variables " + objectOut + " and " + objectIn + " have the same name.\n Please change one name and execute Evaluate All (Ctl-R) again.";
						scratchpadError(error);		//message box
						return true;
					}
				}
			return false;
		}

		/// <summary>
		/// Rewrites some evaluator messages into advice before showing them. The checks run in
		/// order and a later match replaces an earlier one, so a message holding
		/// "close_parenthesis" always ends with the parenthesis advice. The decimal-point advice
		/// drops the original text.
		/// </summary>
		private void scratchpadError(string message)
		{
			string messageAppend = message;

			if (message.IndexOf("Unexpected dot") >= 0 )
			{
				string msg = "When entering decimal points, please enter 0. instead of .";
				messageAppend = msg;
			}
			if (message.IndexOf("Variable or method  was not found") >= 0)
			{
				string msg = "Some of your variable names may duplicate each other or functions of the program.\nTry changing your variable names slightly.\nFor example, the variable name acos interferes with the acos() function. Change acos to a name like myACos by changing its definition to var myACos\nThe specific error message is:\n" + message;
				messageAppend = msg;
			}
			if (message.IndexOf("close_parenthesis") >= 0)
			{
				string msg = "Please close all of your parentheses.\n\nThe specific error message is:\n" + message;
				messageAppend = msg;
			}

			MessageBox.Show(messageAppend, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// For each variable still without a value, substitutes the values already known into its
		/// definition and tries to evaluate it. Any failure is ignored, and the variable stays
		/// without a value for a later call. The list is walked from the last slot to the first. A
		/// definition holding " while " gets a message but is still tried.
		/// </summary>
		private void reparseDefinition(ref UserDefVar [] array, int size)
		{
			//now act on the array of variables and their definitions to make sure all of them are fully evaluated
			//start at the bottom of the array and continue substituting it into the above until the entire thing is just a value
			for(int loop = size - 1; loop >= 0 ; loop--)
			{ 
				if (array[loop].Value == null)							//if there is just no value yet for the variable, subst into the line below.
				{
					int comment = - 1;											//comment protection variable
						findCommentAtEnd(array[loop].Definition, ref comment);

					//if there is an iteration operator, there isn't going to be a proper definition for this variable
					int whileInLine = array[loop].Definition.IndexOf(" while ", 0, comment);
					if (whileInLine >= 0) {
						scratchpadError("Iteration is not allowed in a variable definition. Please change the definition of variable " + array[loop].Name + " defined on line " + array[loop].definedOnLine);
					}

					string value = array[loop].Definition;						//temporary string to test the value by substituting into one string value
					replaceNameWithValue(ref value, array, size);				//substitute into the definition from all of the lines below

					Eval3.opCode opCodeBuilder = null;							//test parse to see if it evaluates in a numerical result
					try
					{
						opCodeBuilder = parseExpression(value);								//define and call the Eval3.Evaluator.parser. Eval3.Evaluator.Parse the expression for a numerical result			
						object numericValue = opCodeBuilder.value;							//value of the statement being numerically evaluated. For a command eval, such as var or funct, the value is null
						if (numericValue != null)
							array[loop].Value = Eval3.Evaluator.ConvertToString(numericValue);		//setter for the equations that evaluate numerically
					}
					catch (Exception) {}
				}
			}
			return;
		}

		/// <summary>
		/// Replaces each standalone occurrence of a listed name in replacee with that entry's
		/// Value. The list is walked in index order and only the first size entries are read.
		/// Entries that are null or have no Value are skipped. An occurrence counts only when the
		/// name, together with at most one character on each side, trims down to exactly the name
		/// using the boundary set below. Example: with x = 5, "2*x+1" becomes "2*5+1". The x inside
		/// "max" is left alone because its window "ax" trims to "ax", not "x".
		/// </summary>
		private void replaceNameWithValue(ref string replacee, UserDefVar [] array, int size)
		{
			//cycle through the entire array replacing all instances of the variable name with its value, if it has one.
			for (int loopArray = 0; loopArray < size ; loopArray++)						//cycle through the array and replace every instance of the variable being caution-asserted with its value
			{
				if (array[loopArray] != null && array[loopArray].Value != null)			// if this is not an empty slot in the array, and the variable has a value to put in
				{
					string objectName = array[loopArray].Name.Trim();	//cast the name of the character into a string
					string objectSubValue = array[loopArray].Value;		//get the value to be substituted in

					//exception cases that the array has an extra comma in the value
					if (array[loopArray].Value != null)
					{
						// Commas are removed from the value before it is inserted, e.g. 1,234.5
						// goes in as 1234.5.
						if (array[loopArray].Value.IndexOf(",") >= 0)
						{
							objectSubValue = objectSubValue.Replace(",", "");
						}
					}

					// Only these characters act as boundaries. ':' is not among them, unlike the
					// set in findUserFunct, so a name written directly against ":=" is not
					// substituted. In "x:=5" the window "x:" stays "x:" after trimming.
					string removable = "+-*/=<>#()'' ,";					//characters to remove from the string during each step
					string stringCompareAcceptable = "";												//holds the position that is adjacent to the variable name

					//FIND-FIRST-INSTANCE //this is like is in IndexOf except it is case sensitive and returns -1 if there is no match
					int whereBegin = replacee.IndexOf(objectName, 0);

					//skip this loop if the string isn't there in the definition
					while (whereBegin >= 0)
					{
						// Past index 0 the window starts one character before the name and takes
						// one character after it when the text is long enough. At index 0 there is
						// nothing in front, so only the character after is taken.
						if (whereBegin != 0)														//if this is not the start of the string, then there is some minimum length forward we can accept without exceeding
						{
							if (whereBegin - 1 + (objectName.Length + 2) <= replacee.Length) 		//if +1 in front (-1 begin) and +2 beyond
								stringCompareAcceptable = replacee.Substring(whereBegin - 1, objectName.Length + 2);
							else if (whereBegin - 1 + (objectName.Length + 1) <= replacee.Length)	//if +1 in front and +1 beyond
								stringCompareAcceptable = replacee.Substring(whereBegin - 1, objectName.Length + 1);
							else																	//if +1 in front
								stringCompareAcceptable = replacee.Substring(whereBegin - 1, objectName.Length);
						}
						else																		//if this is the start of the string, no points in front or behind, or only +2 behind			
						{
							if (whereBegin + (objectName.Length + 1) <= replacee.Length)			//if +1 beyond
								stringCompareAcceptable = replacee.Substring(whereBegin, objectName.Length + 1);
							else if (objectName.Length > 0 && replacee.Length > 0)					//if no space beyond
								stringCompareAcceptable = replacee.Substring(whereBegin, objectName.Length);
						}
						stringCompareAcceptable = stringCompareAcceptable.Trim(removable.ToCharArray());		//remove any opertors before and after the variable, so that it can later be substituted in

						//now compare and contrast the variable within two adjacent characters and the name of the variable to be substituted in
						int compare = stringCompareAcceptable.CompareTo(objectName);
						if (compare == 0)											//if they are equal, do the insertion and pass the FIND-FIRST-INSTANCE
						{
							string firstPart = replacee.Substring(0, whereBegin);						//get the first part as a string for substitution
							string secondPart = replacee.Substring(whereBegin + objectName.Length, replacee.Length - (whereBegin + objectName.Length));	//get the end part as a string for substitution
							// After the trim the window equals the name, so this yields exactly
							// the value. The boundary characters themselves stay in firstPart and
							// secondPart.
							stringCompareAcceptable = stringCompareAcceptable.Replace(objectName, objectSubValue);	//substitute the object's value for its name
							replacee = firstPart + stringCompareAcceptable + secondPart;			//put the three strings back together, with the variable's definition "(objectValue)" at this position

							// Searching resumes one character after where the name began, which is
							// now inside the inserted value.
							if (whereBegin < replacee.Length)
								whereBegin = replacee.IndexOf(objectName, whereBegin + 1);
						}
						else																		//this is not a variable, as the characters where objectName is located are not matching acceptable operators.
						{
							// Not a standalone name, so search again from the next character, or
							// stop at the end of the text.
							if (replacee.Length > 0 && replacee.Length > whereBegin + 1)
								whereBegin = replacee.IndexOf(objectName, whereBegin + 1);
							else
								break;
						}
					} //end while
				}  //end if array[loopArray] != null
			} //end for loop to replace variable name with value in array
			return;
		}
		
		/// <summary>
		/// Collects "var name = expr" and "funct name(params) = body" lines, looking only at text
		/// before the first "//". Example: "var rate = 0.5 // note" gives the name "rate " and the
		/// definition " 0.5 ". A definition that evaluates on its own gets its value now. One that
		/// raises a parserException, such as one naming another variable, is kept without a value.
		/// Any other exception shows its message and drops the line.
		/// </summary>
		private void findVariableDefinitions(string [] rtbLines, ref UserDefVar [] UserVarList, ref int numberUserVars, ref UserDefVar [] UserFunctList, ref int numberUserFuncts)
		{
			for (int i = 0; i < rtbLines.Length ; i++)
			{
				int comment = rtbLines[i].IndexOf("//", 0, rtbLines[i].Length);
				if (comment < 0)
					comment = rtbLines[i].Length;			//set their to the length of the string if there is no comment

				int varKeyword = rtbLines[i].IndexOf("var ", 0, comment);	//identify the start of the value
				if (varKeyword >= 0) {
					int equalsAt = rtbLines[i].IndexOf("=", 0, comment);	//identify the variable assignment
					if (equalsAt >= 0)
					{
						UserDefVar thisVar = new UserDefVar();
							thisVar.definedOnLine = i;										//save the line number of the first declaration of the variable with its line number

						// 4 is the length of "var ", so the name runs from after the space up to
						// the '='.
						int start = varKeyword + 4;	//where the textValue starts
						string textValue = rtbLines[i].Substring(start, equalsAt - start);
						if (textValue.Trim() == "var") {
							string msg = "Variables cannot be named \"var\".\nThe variable named \"var\" on line " + (i + 1) + " is being ignored";
							scratchpadError(msg);
							continue;
						}
						thisVar.Name = textValue;

						thisVar.Definition = rtbLines[i].Substring(equalsAt + 1, comment - (equalsAt + 1));
						int equals = thisVar.Definition.IndexOf("=");											//identify the variable assignment
						// The '=' found above is the first one, so any further '=' lands in the
						// definition and rejects the line.
						if (equals >= 0) {
							string msg = "Variables cannot have two equals signs in their definition. The variable named " + thisVar.Name + " on line " + (i + 1) + " is being ignored.";
							scratchpadError(msg);
							continue;
						}
						// Rejects two separate values such as "3 4"; see extraValueAfterSpace.
						if (extraValueAfterSpace(thisVar.Definition)) {
							string msg = "Variables cannot have two values in their definition. The variable named " + thisVar.Name + " on line " + (i + 1) + " is being ignored.";
							scratchpadError(msg);
							continue;
						}

						//evaluate, and place the value into the variable
						try
						{
							Eval3.opCode opCodeBuilder = parseExpression(thisVar.Definition);	//parse the expression with the built-in parser for simple numerical values
							object numericValue = opCodeBuilder.value;				//add this value to the holder of this variable
							if (numericValue != null)
								thisVar.Value = Eval3.Evaluator.ConvertToString(numericValue);	//setter function for the equation

							// Once the list is full, each further variable shows a message and is
							// not stored. Scanning continues.
							if (numberUserVars < UserVarList.Length)				//if the array of userDef variables can store more variables
							{
								UserVarList[numberUserVars] = thisVar;				//save this variable in the array
								numberUserVars++;
							}
							else
							{
								string msg = "There are more than " + UserVarList.Length + " user-defined variables in use.\nPlease reduce the number of user-defined variables to " + UserVarList.Length + " or less.";
								scratchpadError(msg);
							}
						}
						catch (Eval3.Evaluator.parserException)			//it has gone through the variable routine
						{
							if (numberUserVars < UserVarList.Length)				//if the array of userDef variables can store more variables
							{
								UserVarList[numberUserVars] = thisVar;						//save this variable in the array
								numberUserVars++;
							}
							else
							{
								String msg = "There are more than " + UserVarList.Length + " user-defined variables in use.\nPlease reduce the number of user-defined variables to " + UserVarList.Length + " or less.";
								scratchpadError(msg);
							}
						}
						catch (Exception exce)
						{
							scratchpadError(exce.Message);
							continue;
						}
					}
				}


				//find user-made functions, which divide the line where the funct keyword was found into two origin and definition
				int whichFunct = rtbLines[i].IndexOf("funct ", 0, comment);
				// Example: "funct f(a,b,c) = a+b+c" gives the name " f", the parameters a, b and
				// c, and the body " a+b+c".
				if (whichFunct >= 0)
				{
					int equalsInFunct = rtbLines[i].IndexOf("=", 0, comment);
					int openParInLine = rtbLines[i].IndexOf("(", 0, comment);			//find the parenthesis to know how many characters follow funct
					int openOpenParInLine = 0;
					// Stays 0 when there is no '(' in the name part, which skips the balancing
					// loop below.
					if (openParInLine > 0)
					openOpenParInLine = rtbLines[i].IndexOf("(", openParInLine + 1, comment - (openParInLine + 1));	//find the secondary open parenthesis which may affect the balance of the intiial outher ones
					int closeParInLine = openParInLine < 0 ? -1 : rtbLines[i].IndexOf(")", openParInLine, comment - openParInLine);		//the initial close parenthesis define the input value
					if (closeParInLine <= 0) {
						scratchpadError("The user-defined function doesn't have a proper initial parentheses.");
					}
					// Each inner '(' that comes before both the current ')' and the '=' moves the
					// close to the next ')'. So "funct g(h(x)) = ..." closes at its second ')'.
					while (openOpenParInLine > 0)
					{
						if (openOpenParInLine > closeParInLine || openOpenParInLine > equalsInFunct)
							break;

						closeParInLine = rtbLines[i].IndexOf(")", closeParInLine + 1, comment - (closeParInLine + 1));
						if (closeParInLine <= 0) {
							scratchpadError("The user-defined function doesn't have a proper initial parentheses.");
						}
						openOpenParInLine = rtbLines[i].IndexOf("(", openOpenParInLine + 1, comment - (openOpenParInLine + 1));	//the next open parenthesis, balanced by the next close one
					}
					if (closeParInLine <= 0)
						continue;														//without its parentheses the line defines no function

					UserDefVar thisFunct = new UserDefVar();							//create a new function
						thisFunct.definedOnLine = i;									//the definedOnLine is not robust, but cannot parse a function otherwise and doesn't matter for the definition of a function, only for the variables inside.

					int numInterior = 0;									//number of the variables inside the funct the user inputs with the funct
					// Commas are looked for only between the parameter parentheses.
					int commaInLine = rtbLines[i].IndexOf(",", openParInLine + 1, closeParInLine - (openParInLine + 1));	//if there is more than one comma they have to be found 
					int start = openParInLine + 1;
					if (commaInLine >= 0)
					{
						string[] interiorNames = new string[UserVarList.Length];	//possible interior vars in lines [i]
						// Each pass stores the name before the current comma. When no comma
						// follows, the text up to ')' is stored as the last name. Example: with
						// '(' at 7, commas at 9 and 11 and ')' at 13, the names are the single
						// characters at 8, 10 and 12.
						while (commaInLine >= 0)
						{
							int commaInLine2;										//outer layers of separate () parentheses contend for commas
							if (rtbLines[i].Length > commaInLine + 1 && closeParInLine > commaInLine + 1)
								commaInLine2 = rtbLines[i].IndexOf(",", commaInLine + 1, closeParInLine - (commaInLine + 1));
							else
								commaInLine2 = -1;

							interiorNames[numInterior] = rtbLines[i].Substring(start, commaInLine - start);		//the name before this comma
							start = commaInLine + 1;
							if (commaInLine2 < 0) {
								numInterior++;
								interiorNames[numInterior] = rtbLines[i].Substring(start, closeParInLine - start);	//the last name, before the close parenthesis
							}
							commaInLine = commaInLine2;
							numInterior++;
						}
						FormParent parForm = (FormParent) this.MdiParent;							//get this form's MDI parent
						thisFunct.InteriorVar = new string[numInterior];
						parForm.copyStringArray(interiorNames, 0, ref thisFunct.InteriorVar, 0, numInterior);
					}
					else
					{
						numInterior = 1;
						thisFunct.InteriorVar = new string[numInterior];
						thisFunct.InteriorVar[0] = rtbLines[i].Substring(openParInLine + 1, closeParInLine - (openParInLine + 1));		//copy out into uservardef funct "interior" variable name
					}

					thisFunct.Definition = rtbLines[i].Substring(equalsInFunct + 1, comment - (equalsInFunct + 1));
					// 5 is the length of "funct", so the name keeps the space in front of it.
					// Names are trimmed wherever they are compared.
					thisFunct.Name = rtbLines[i].Substring(whichFunct + 5, openParInLine - (whichFunct + 5));				//copy out the definition
					if (numberUserFuncts < UserFunctList.Length)							//if the array of userDef variables can store more variables
					{
						UserFunctList[numberUserFuncts] = thisFunct;						//save this variable in the array
						numberUserFuncts++;
					}
				}
			} //end for identifying variable definitions'
			return;
		}

		/// <summary>
		/// Evaluates one plain line and returns its value in res. res stays null for empty lines
		/// and for lines containing "var ", "funct ", ":=" or "while ". These keyword checks search
		/// the whole line, comment included. A "while " line runs its loop through iteration, which
		/// updates variables but produces no res. Values are substituted into rtbLines[i] itself.
		/// </summary>
		private void parseNumerical(ref object res, string [] rtbLines, int i, UserDefVar [] UserVarList, int numberUserVars, int numberUserFuncts, UserDefVar [] UserFunctList) //to update FormChild during 
		{				
			//check for "var " in the line, and break the function; I do not have an elegant way of identifying non-entertainable code, so I must double parse it
			bool foundVar = false;
			int varFinder = rtbLines[i].IndexOf("var ", 0);
			if (varFinder >= 0) {
				foundVar = true;
				return;
			}

			//check for "funct " in the line, and break the function; I do not have an elegant way of identifying non-entertainable code, so I must double parse it
			int funct = rtbLines[i].IndexOf("funct ", 0);
			if (funct >=0)
				return;

			int whileInLine = rtbLines[i].IndexOf("while ", 0);
			if (whileInLine >= 0) {
				iteration(whileInLine, rtbLines[i], numberUserVars, UserVarList, numberUserFuncts, UserFunctList);
				return;
			}

			int equalsInLine = rtbLines[i].IndexOf(":=", 0);			//otherwise the first expression on this line
			if (equalsInLine >= 0)										//then there is an assignment operator that changes a variable
				return;													//and it has already been Eval3.Evaluator.parsed in the previous function

			//identify an empty new line parse, break out
			if (rtbLines[i] == "")
				return;

			//User-defined variable substitutions in the line above to be parsed
			replaceNameWithValue(ref rtbLines[i], UserVarList, numberUserVars);		//substitute defined variable names by value in the line above the current one to be parsed

			//Eval3.Evaluator.Parse each line for defined statements //we must create seperate parser for each unique statement
			Eval3.opCode opCodeBuilder = null;										//opCodeBuilder holds the result of parsing the current expression
			if (!foundVar)															//if we didn't find a var on the line, because var doesn't evaluate as an error, parse it straight up
			{
				int comment = rtbLines[i].IndexOf("//", 0, rtbLines[i].Length);		//crticial!! comment protection is where the evaluator statement ends
				if (comment < 0)
					comment = rtbLines[i].Length;

				//assignment operator logic corrective code follows]
				int commentProtectedLength = rtbLines[i].Substring(0, comment).Length;
				int equalsAt = rtbLines[i].IndexOf("=", 0, comment);
					// The expression stops before the first '=' that is not part of "<=" or ">=".
					// So "3+4 = 7" evaluates "3+4 ", while "a<=b" is evaluated whole.
					noMistakeEqualsForGEandLE(ref commentProtectedLength, ref equalsAt, rtbLines[i], comment);

				string evaluatorExp = rtbLines[i].Substring(0, comment).Substring(0, commentProtectedLength);			//our Eval3.Evaluator.parser doesn't deal with comments no matter what, and so we have set the comment var to protect us here.
				try{
					if (evaluatorExp.Length > 0)
						opCodeBuilder = parseExpression(evaluatorExp);							//defines an object of type Eval3.opCode
				}															//tries to get the object from the Eval3.opCode parse
				catch (Eval3.Evaluator.parserException parse)					//if the Eval3.Evaluator has an exception thrown, things are not evaluatable
				{
					string message = parse.Message;
					scratchpadError(message);						//message box
				}
				catch (System.InvalidCastException cast)					//this is the current implementation of UDF
				{
					string message = cast.Message;
					scratchpadError(message);
				}
				catch (System.Exception exce)
				{
					string message = exce.Message;
					scratchpadError(message);
				}
			}
			else														//if we did find a var on the line, parse after all of the var's are no longer around, parsing routine 
			{
				return;
			}

			try
			{
				if (opCodeBuilder != null)													//avoids a null reference assignment in the above function when an output is found
					if (opCodeBuilder.value != null)
						res = opCodeBuilder.value;											//the value shall not be set 
			}
			catch (System.Exception exce)
			{        
				scratchpadError(exce.Message);
			}
			return;
		}

		private Eval3.opCode parseExpression(string expression)
		{
			#region
			// A new evaluator is built for every expression, using Excel syntax and the functions
			// of TestCSharp.EvalFunctions.
			Eval3.Evaluator evaluatorObj = new Eval3.Evaluator(Eval3.eParserSyntax.Excel, false);		//create a parser object for easy access

			evaluatorObj.AddEnvironmentFunctions(new TestCSharp.EvalFunctions());			//load the Eval3.Evaluator with currently unbuilt functions
			#endregion
	
			// Callers catch the exceptions this can throw.
			Eval3.opCode opCodeObj = evaluatorObj.Parse(expression);		//get the opcode for the expression

			return opCodeObj;												//return the parsing object
		}

		/// <summary>
		/// Writes "= result" into two copies of line i. rtbLines holds the substituted text; the
		/// editor's own lines keep the user's names. In each, everything from the first plain '='
		/// (not part of "&lt;=" or "&gt;=") is replaced by the result. Without such an '=', the
		/// result goes after the text before the comment, behind five spaces. The editor copy keeps
		/// its comment. Example: "2*x = 1 // note" with result 10 becomes "2*x = 10// note", and
		/// "2*x // note" becomes "2*x      = 10// note".
		/// </summary>
		private void outputText(object res, ref string [] rtbLines, int i, ref bool outputSuccess)
		{
			if (res == null)				//argument exception for the crikey Eval3.Evaluator
			{
				// Without a result, "Result=" overwrites the next line. On the last line this
				// fails instead.
				if (i + 1 < rtbLines.Length)
				{
					rtbLines[i + 1] = "Result=";
					rTBInput.Lines = rtbLines;					//this appends a lines array to the editor
				}
				else 
				{
					MessageBox.Show("The program has run out of lines, so it can't output the answer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					outputSuccess = false;
				}
				return;
			}

			string fromParse = "= " + Eval3.Evaluator.ConvertToString(res);							//since each is an object

			int comment = rtbLines[i].IndexOf("//", 0, rtbLines[i].Length);		//crticial!! comment protection is where the evaluator statement ends
			if (comment < 0)
				comment = rtbLines[i].Length;

			// Stays at the line's length unless noMistakeEqualsForGEandLE finds a plain '='.
			int equalsAt = rtbLines[i].Length;										//default: to length of line, we ignore an equals sign
			int next = rtbLines[i].IndexOf("=", 0, comment);
				noMistakeEqualsForGEandLE(ref equalsAt, ref next, rtbLines[i], comment);

			if (next < 0)							//if there is no assignment operator, we want the result on the far right of the page
			{
				equalsAt = comment;
				fromParse = fromParse.Insert(0, "     ");			//and six spaces for styling
			}

			string part1 = rtbLines[i].Substring(0, equalsAt);		//get first part of the line up to the equals sign only. use var equalsAt=length of string if there is no assignment operator

			string part2 = fromParse;								//insert the result to the end of the string
			rtbLines[i] = part1 + part2;

			// Read again from the control because the user's text differs from rtbLines after
			// substitution. Line i must exist in both.
			string [] editorLines = rTBInput.Lines;

			int lengthOfO = editorLines[i].Length;									//when there is no result, we will append the equals sign to distinguish this output
			comment = editorLines[i].IndexOf("//", 0, editorLines[i].Length);	//crticial!! comment protection is where the evaluator statement ends
			if (comment < 0)
				comment = editorLines[i].Length;

			fromParse = fromParse.Trim();

			next = editorLines[i].IndexOf("=", 0, comment);
				noMistakeEqualsForGEandLE(ref lengthOfO, ref next, editorLines[i], comment);

			if (next < 0)
			{
				lengthOfO = comment;
				fromParse = fromParse.Insert(0, "     ");
			}

			string p1 = editorLines[i].Substring(0, lengthOfO);	//get first part of the line up to the equals sign only

			string p2 = fromParse;									//holds the second part of the line that will be appended

			// Text past the cut point is replaced, except for the comment, which is added back.
			if (editorLines[i].Length > lengthOfO)
			{
				string p3 = editorLines[i].Substring(comment, editorLines[i].Length - comment);	//get the comment if the program assigned a result to lines[i]
				editorLines[i] = p1 + p2 + p3;
			}
			else
			{
				editorLines[i] = p1 + p2;
			}

			// Setting Lines replaces the whole text and raises TextChanged, so an evaluation marks
			// the pad as modified.
			rTBInput.Lines = editorLines;												//push the new array of lines into the editor
			rTBInput.SelectionLength = 0;												//disable the text selection
			// Puts the caret past the end of the text with nothing selected.
			rTBInput.SelectionStart = rTBInput.TextLength + 1;							//place the cursor static at a position after the text and take up no space
			rTBInput.ScrollToCaret();													//move to this position
		}
		#endregion

		#region Algebra Function Code and Scientific Functions
		/// <summary>
		/// These items insert a function name with its opening parenthesis at the caret, replacing
		/// any selection. The user types the argument and the closing ')'.
		/// </summary>
		public void menuItemSquare_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "square(";
		}

		public void menuItemSquareRoot_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "sqrt(";
		}

		public void menuItemExponent_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "pow(";
		}

		public void menuItemNatLog_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "ln(";
		}

		/// <summary>
		/// Constants are inserted without a parenthesis.
		/// </summary>
		public void menuItemNatConst_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "e";
		}

		public void menuItemLog10_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "log(";
		}

		/// <summary>
		/// Inserts the same text as the base-10 item.
		/// </summary>
		public void menuItemLogAnyBase_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "log(";
		}

		public void menuItemPiConst_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "pi";
		}

		public void menuItemSin_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "sin(";
		}

		public void menuItemCos_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "cos(";
		}

		public void menuItemTan_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "tan(";
		}

		public void menuItemArcSin_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "asin(";
		}

		public void menuItemArcCos_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "acos(";
		}

		public void menuItemArcTan_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "atan(";
		}

		public void menuItemSum_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectedText = "sum(";
		}
		#endregion Algebra Specific Code and Scientific Functions

		#region Account for Saving and Exiting
		/// <summary>
		/// Null or empty assignments are ignored, so once set the path keeps its last non-empty
		/// value.
		/// </summary>
		public string filePath
		{
			get 
			{
				return lastFilePath;
			}

			set
			{
				if (value != null && value != "")
				{	
					lastFilePath = value;
				}
			}
		}

		public bool textModified
		{
			get 
			{
				return modified;
			}

			set
			{
				modified = value;
			}
		}	

		/// <summary>
		/// Keeps the Undo and Redo menu items and the parent's toolbar buttons in step with the
		/// editor. Any text change sets modified, including the result writes from Evaluate All.
		/// </summary>
		private void rTBInput_TextChanged(object sender, System.EventArgs e)
		{
			modified = true;

			// The form must be an MDI child of FormParent.
			FormParent formParent = (FormParent) this.MdiParent;
			if (rTBInput.CanUndo)
			{
				menuItemUndo.Enabled = true;
				formParent.toolBarButtonUndo.Enabled = true;
			}
			else
			{
				menuItemUndo.Enabled = false;
				formParent.toolBarButtonUndo.Enabled = false;
			}

			if (rTBInput.CanRedo)
			{
				menuItemRedo.Enabled = true;
				formParent.toolBarButtonRedo.Enabled = true;
			}
			else
			{
				menuItemRedo.Enabled = false;
				formParent.toolBarButtonRedo.Enabled = false;
			}
		}

		/// <summary>
		/// Yes runs the parent's save. The close goes ahead only if textModified is false once that
		/// returns, so a save that does not complete keeps the window open. Cancel keeps it open;
		/// No closes without saving.
		/// </summary>
		private void FormChild_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FormParent formParent = (FormParent) this.MdiParent;
			bool cancelBool = false;
			if (textModified)
			{
				string buttonString = this.Text + " has been changed. Do you want to save it before closing?";
				DialogResult result1 = MessageBox.Show( buttonString,"Algebrapad", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

				if (result1 == System.Windows.Forms.DialogResult.Yes)
				{
					formParent.menuItemSave_Click(sender, e);

					if (textModified)
						cancelBool = true;
				}
				else if (result1 == System.Windows.Forms.DialogResult.Cancel)
				{
					cancelBool = true;
				}
			}
			e.Cancel = cancelBool;
		}
		#endregion

		#region Edit Menu
		public void menuItemUndo_Click(object sender, System.EventArgs e)
		{
			if(rTBInput.CanUndo)
				rTBInput.Undo();
		}

		public void menuItemRedo_Click(object sender, System.EventArgs e)
		{
			if(rTBInput.CanRedo)
				rTBInput.Redo();
		}

		private void menuItemSelectAll_Click(object sender, System.EventArgs e)
		{
			rTBInput.SelectAll();
		}

		/// <summary>
		/// With more than one child in the parent's list, the shared menu and toolbar items are
		/// enabled; otherwise they are disabled.
		/// </summary>
		private void FormChild_Closed(object sender, System.EventArgs e)
		{
			FormParent formParent = (FormParent) this.MdiParent;
			Form [] children = formParent.MdiChildren;
			if (children.Length > 1)
			{
				formParent.enableMenuAndToolbarItems();									//reverses actions of the function below
			}
			else
			{
				formParent.disableMenuAndToolbarItems();									//disables menu and toolbar items, when the only window is closed. c.f. fileOpen and fileNew
			}
		}

		private void FormChild_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void rTBInput_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Does nothing without a selection.
		/// </summary>
		private void menuItemCut_Click(object sender, System.EventArgs e)
		{
			if (rTBInput.SelectionLength > 0)
				rTBInput.Cut();
		}

		private void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			if (rTBInput.SelectionLength > 0)
				rTBInput.Copy();
		}

		/// <summary>
		/// Formats are tried in this order: bitmap, RTF, plain text, each allowing conversion.
		/// Anything else is refused with the list of formats present. Errors are shown in a message
		/// box rather than thrown.
		/// </summary>
		private void menuItemPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				IDataObject iData = Clipboard.GetDataObject();
				if (iData.GetDataPresent(DataFormats.Bitmap, true))
				{
					DataFormats.Format adfBitmap = DataFormats.GetFormat(DataFormats.Bitmap);
					rTBInput.Paste(adfBitmap);
				}
				else if (iData.GetDataPresent(DataFormats.Rtf, true))
				{
					DataFormats.Format adfRtf = DataFormats.GetFormat(DataFormats.Rtf);
					rTBInput.Paste(adfRtf);
				}
				else if (iData.GetDataPresent(DataFormats.Text, true))
				{
					DataFormats.Format adfText = DataFormats.GetFormat(DataFormats.Text);
					rTBInput.Paste(adfText);
				}
				else
				{
					string message = "Algebrapad cannot accept the " + string.Join(", ", iData.GetFormats(false)) +" data from the clipboard. The Paste operation cannot proceed.";
					MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

			}
			catch (System.Exception exce)
			{
				MessageBox.Show (exce.Message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Printing Options
		private void menuItemPageSetup_Click(object sender, System.EventArgs e)
		{
			pageSetupDialog1.ShowDialog();			//displays the printer's page setup properties
		}

		public void menuItemPrint_Click(object sender, System.EventArgs e)
		{
			if(printDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					printDocument1.PrintController = new StandardPrintController();		//Mono's print preview leaves its own controller on the document
					printDocument1.Print();		//the print button calls the printPagePrint event handler associated with print()
				}
				catch (System.Exception exce)
				{
					MessageBox.Show (exce.Message);
				}
			}
		}

		/// <summary>
		/// checkPrint is the character index where the next page starts. rTBInput.Print renders
		/// from it, and its result becomes the next start. Pages continue while that index is below
		/// TextLength.
		/// </summary>
		private void printDocument1_PrintPage( object sender, System.Drawing.Printing.PrintPageEventArgs e )
		{
			checkPrint = rTBInput.Print(checkPrint, rTBInput.TextLength, e);
			if ( checkPrint < rTBInput.TextLength )
			{
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;
			}
		}

		/// <summary>
		/// The preview uses printDocument1, so BeginPrint and PrintPage run for it as well.
		/// </summary>
		public void menuItemPrintPreview_Click(object sender, System.EventArgs e)
		{
			printDocument1.PrintController = new StandardPrintController();		//Mono's print preview leaves its own controller on the document
			printPreviewDialog1.ShowDialog();
		}
		#endregion

		#region Right-Click Context Menu
		/// <summary>
		/// Rebuilds the menu on every opening from fresh clones of the Edit items, so visibility
		/// follows the current selection and clipboard. Cut and Copy show only with a selection.
		/// Paste shows whenever the clipboard returns a data object, whatever its format.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			MenuItem itemCut = this.menuItemCut.CloneMenu();
			MenuItem itemCopy = this.menuItemCopy.CloneMenu();
			MenuItem itemPaste = this.menuItemPaste.CloneMenu();
			MenuItem itemSelectAll = this.menuItemSelectAll.CloneMenu();
			// The separator is cloned again further down, because each place in the menu needs its
			// own item.
			MenuItem itemSep5 = this.menuItem5.CloneMenu();
			MenuItem itemPrint = this.menuItemPrint.CloneMenu();
			MenuItem itemSep52 = this.menuItem5.CloneMenu();
			MenuItem itemEvaluate = this.menuItemEvaluate.CloneMenu();
			MenuItem itemSep13 = this.menuItem13.CloneMenu();
			
			// Set up the delegates for the Click event.
			EventHandler callHelp = new EventHandler(this.menuItemContextHelp_Click);
			// F1 here opens help for the word near the caret through menuItemContextHelp_Click.
			MenuItem itemHelp = new MenuItem("&Help", callHelp, Shortcut.F1);

			// First remove the existing menu items.

			this.contextMenu1.MenuItems.Clear();
			
			//enable cutting and copying if there is a selection
			if (rTBInput.SelectionLength > 0)
			{
				itemCut.Enabled = true;
				itemCopy.Enabled = true;
				itemCut.Visible = true;
				itemCopy.Visible = true;
			}
			else
			{
				itemCut.Visible = false;
				itemCopy.Visible = false;
			}

			IDataObject iDataPopup = Clipboard.GetDataObject();
			if (iDataPopup != null)
			{
				itemPaste.Visible = true;
			}
			else
			{
				itemPaste.Visible = false;
			}

			// Add the new menu items to the context menu.
			this.contextMenu1.MenuItems.Add(itemCut);
			this.contextMenu1.MenuItems.Add(itemCopy);
			this.contextMenu1.MenuItems.Add(itemPaste);
			this.contextMenu1.MenuItems.Add(itemSelectAll);
			this.contextMenu1.MenuItems.Add(itemSep5);
			this.contextMenu1.MenuItems.Add(itemPrint);
			this.contextMenu1.MenuItems.Add(itemSep52);
			this.contextMenu1.MenuItems.Add(itemEvaluate);
			this.contextMenu1.MenuItems.Add(itemSep13);
			this.contextMenu1.MenuItems.Add(itemHelp);
		}
		#endregion Right-Click Context Menu

		#region Edit Menu
		/// <summary>
		/// Refreshes the enabled states each time the Edit menu opens, including the parent's
		/// toolbar Undo and Redo buttons.
		/// </summary>
		private void menuItemEdit_Popup(object sender, System.EventArgs e)
		{
			//enable cutting and copying if there is a selection
			if (rTBInput.SelectionLength > 0)
			{
				menuItemCut.Enabled = true;
				menuItemCopy.Enabled = true;
			}
			else
			{
				menuItemCut.Enabled = false;
				menuItemCopy.Enabled = false;
			}


			FormParent formParent = (FormParent) this.MdiParent;
			if ( Clipboard.GetDataObject() != null)
			{
				menuItemPaste.Enabled = true;
			}
			else
			{
				menuItemPaste.Enabled = false;
			}

			if (rTBInput.CanUndo)
			{
				menuItemUndo.Enabled = true;
				formParent.toolBarButtonUndo.Enabled = true;
			}
			else
			{
				menuItemUndo.Enabled = false;
				formParent.toolBarButtonUndo.Enabled = false;
			}

			if (rTBInput.CanRedo)
			{
				menuItemRedo.Enabled = true;
				formParent.toolBarButtonRedo.Enabled = true;
			}
			else
			{
				menuItemRedo.Enabled = false;
				formParent.toolBarButtonRedo.Enabled = false;
			}
		}
		#endregion

		/// <summary>
		/// Restarts at the first character for every print and preview run; otherwise a second run
		/// would begin where the last one stopped.
		/// </summary>
		private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			checkPrint = 0;
		}

		#region hyperlink activation in RTF
		private void rTBInput_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// Determine whether the user has clicked on a link.
			// If the user has clicked on a link, retreive the text associated 
			// with the link by using e.LinkText, which contains the text of the link.
			// Send the text to the default browser when it is a web or mail address.
			try 
			{
				string link = e.LinkText;
				if (link != null && link.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
					link = "http://" + link;

				Uri linkUri;
				if (Uri.TryCreate(link, UriKind.Absolute, out linkUri)
					&& (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps || linkUri.Scheme == Uri.UriSchemeMailto))
					System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
			}
			catch (System.Exception exce)
			{
				string message = "Your default browser was unable to visit the link.";
				string error = message + exce.ToString();
				MessageBox.Show(error, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// Applies the chosen font and color to the current selection only.
		/// </summary>
		private void menuItemFont_Click(object sender, System.EventArgs e)
		{
			fontDialog.Color = rTBInput.SelectionColor;
			fontDialog.Font = rTBInput.SelectionFont;
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				rTBInput.SelectionColor = fontDialog.Color;
				rTBInput.SelectionFont = fontDialog.Font;
			}
		}
		/// <summary>
		/// True when the definition holds two letter-or-digit runs separated only by white space,
		/// with no punctuation or symbol seen before the second run. "3 4" gives true; "3 + 4",
		/// "34" and " 3" give false. After any punctuation or symbol, later gaps are no longer
		/// checked, so "3+4 5" gives false.
		/// </summary>
		private bool extraValueAfterSpace(string definition) {
			bool foundNonSpace = false;
			bool foundSpace = false;
			bool foundPunctSinceFirstNS = false;
			bool foundSpaceAfterSinceFirstNS = false;

			for (int i = 0; i < definition.Length; i++) {
				if (Char.IsLetterOrDigit(definition, i)) {
					// The continue statements also skip the flag updates at the bottom of the loop
					// for this character.
					if (foundNonSpace) {
						//perform error check, was the previous one a space
						if (foundPunctSinceFirstNS)
							continue; //skip this one since the definition has a functional variable (combined with an operator)
						else if (foundSpaceAfterSinceFirstNS) {
							foundSpace = true;
							break;
						}
						else
							continue; //skip this one since the space is before non-space
							
					}
					else {
						foundNonSpace = true; //we have a non-space to check backwards
					}
				}

				if (Char.IsPunctuation(definition, i) || Char.IsSymbol(definition, i))
					foundPunctSinceFirstNS = true;

				if (Char.IsWhiteSpace(definition, i))
					foundSpaceAfterSinceFirstNS = true;
				else
					foundSpaceAfterSinceFirstNS = false;
			}
			return foundSpace;
		}
		/// <summary>
		/// Replaces a call of thisFunct with "(" + body + ")", where the body's first parameter is
		/// replaced by the whole argument text. Only the text before the line's first '=' is
		/// rewritten, and every identical call text there is replaced; from the '=' on, the line is
		/// kept as it was. Lines holding "var " or "while " before their comment come back
		/// unchanged, as do calls with an empty argument list. Example: with funct f(a) = a*2,
		/// "f(3)+1" becomes "( 3*2)+1".
		/// </summary>
		private void userFunctToParseable(ref string functLine, UserDefVar thisFunct, int numberUserVars, UserDefVar [] UserVarList, int numberUserFuncts, UserDefVar [] UserFunctList)
		{
			int comment = functLine.IndexOf("//", 0, functLine.Length);
			if (comment < 0)
				comment = functLine.Length;

			int varKeyword = functLine.IndexOf("var ", 0, comment);
			if (varKeyword >= 0)
				return;

			int whileKeyword = functLine.IndexOf("while ", 0, comment);
			if (whileKeyword >= 0)
				return;

			int equalsInLine = functLine.IndexOf("=", 0, comment);
			if (equalsInLine < 0)
				equalsInLine = comment;

			int callAt = 0;																		//where the call of this function starts on the line
			// Finds where the call starts; callAt stays 0 when thisFunct's name is not found.
			findUserFunct(functLine, 1, new UserDefVar [] { thisFunct }, ref callAt);
			string functCall = functLine.Substring(callAt);										//the call and what follows it

			int openParInLine = -1, nextOpenParInLine = 0, closeParInLine = -1;
			// comment - callAt turns the comment position into a count from the start of
			// functCall.
			bool foundParentheses = findParenthesesBeginAndEnd(functCall, comment - callAt, ref openParInLine, ref nextOpenParInLine, ref closeParInLine);
			if (!foundParentheses)
			{
				scratchpadError("The user-defined function doesn't have a proper initial parentheses.");
				return;
			}

			if (closeParInLine - (openParInLine + 1) <= 0)
				return;
 
			string functInput = functCall.Substring(openParInLine + 1, closeParInLine - (openParInLine + 1));
			UserDefVar newVariable = new UserDefVar();
				newVariable.Name = thisFunct.InteriorVar[0];		//the funct variable has one interior var, which is defined as being the newVariable.
				//remember that the variable that has been determined as a user function, and value of the input (other than 1) is not loaded yet. it's in functLine still.
				newVariable.Value = functInput;
			
			// Only slot 0 is filled. The other slots stay null, and replaceNameWithValue skips
			// them.
			UserDefVar [] trialArray = new UserDefVar [thisFunct.numInteriorVars];		//array of the newly input defined userFunc input variables
				trialArray[0] = newVariable;											//only one input can be defined

			string textLine = functLine.Substring(equalsInLine, functLine.Length - equalsInLine);
			string textDef = thisFunct.Definition;
				replaceNameWithValue(ref textDef, trialArray, thisFunct.numInteriorVars);

				string textWhileTest = textDef;
				int whileInDef = textWhileTest.IndexOf("while ", 0);
				// A body holding "while " runs through iteration and is replaced by the loop's
				// final value. A null or empty result keeps the body text.
				if (whileInDef >= 0) {
					textWhileTest = iteration(whileInDef, textWhileTest, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);
				}
				if (textWhileTest != null && textWhileTest.Length > 0)
					textDef = textWhileTest;

			
			string textFunct = functLine.Substring(0, equalsInLine);
			// The call, up to its matching ')', gives way to the parenthesised body.
			string textCombined_Function_and_Definition = textFunct.Replace(functCall.Substring(0, closeParInLine + 1), "(" + textDef + ")");	//the call gives way to its definition

			functLine = textCombined_Function_and_Definition + textLine;
		}

		/// <summary>
		/// Returns the first entry, in list order, whose trimmed name stands as a whole token in
		/// replacee before any "//". It also sets returnStartPosition to where that name begins,
		/// and leaves it untouched when nothing matches. When several names occur, the one earlier
		/// in the list is returned, not the one earlier in the text. Any text holding "funct "
		/// before its comment returns null, so definition lines are never read as calls.
		/// </summary>
		private UserDefVar findUserFunct(string replacee, int numberFuncts, UserDefVar [] array, ref int returnStartPosition)
		{
			int commentValue = replacee.IndexOf("//", 0, replacee.Length);
			if (commentValue < 0)
				commentValue = replacee.Length;

			//stop at funct
			int functKeyword = replacee.IndexOf("funct ", 0, commentValue);
			if (functKeyword >= 0)
				return null;	//no user defined function on this line;

			for (int loop = 0; loop < numberFuncts; loop++)	//cycle through the userdef vars
			{
				if (array[loop] != null)						// if this is not an empty slot in the array
				{
					string objectName = array[loop].Name.Trim();	//cast the name of the character into a string

					// Unlike replaceNameWithValue, ':' counts as a boundary here. So "x:=5" finds
					// x, because the window "x:" trims to "x".
					string removable = "+-*/=:<>#()'' ,";					//characters to remove from the string during each step
					string stringCompareAcceptable = "";												//holds the position that is adjacent to the variable name
					int whereBegin = replacee.IndexOf(objectName, 0, commentValue);					//FIND-FIRST-INSTANCE //this is like is in IndexOf except it is case sensitive and returns -1 if there is no match

					//skip this loop if the string isn't there in the definition
					while (whereBegin >= 0)
					{
						if (whereBegin != 0)														//if this is not the start of the string, then there is some minimum length forward we can accept without exceeding
						{
							if (whereBegin - 1 + (objectName.Length + 2) <= replacee.Length) 		//if +1 in front (-1 begin) and +2 beyond
								stringCompareAcceptable = replacee.Substring(whereBegin - 1, objectName.Length + 2);
							else if (whereBegin - 1 + (objectName.Length + 1) <= replacee.Length)	//if +1 in front and +1 beyond
								stringCompareAcceptable = replacee.Substring(whereBegin - 1, objectName.Length + 1);
							else																	//if +1 in front
								stringCompareAcceptable = replacee.Substring(whereBegin - 1, objectName.Length);
						}
						else																		//if this is the start of the string, no points in front or behind, or only +2 behind			
						{
							if (whereBegin + (objectName.Length + 1) <= replacee.Length)			//if +1 beyond
								stringCompareAcceptable = replacee.Substring(whereBegin, objectName.Length + 1);
							else if (objectName.Length > 0 && replacee.Length > 0)					//if no space beyond
								stringCompareAcceptable = replacee.Substring(whereBegin, objectName.Length);
						}
						stringCompareAcceptable = stringCompareAcceptable.Trim(removable.ToCharArray());		//remove any opertors before and after the variable, so that it can later be substituted in

						//now compare and contrast the variable within two adjacent characters and the name of the variable to be substituted in
						int compare = stringCompareAcceptable.CompareTo(objectName);
						if (compare == 0)											//if they are equal, do the insertion and pass the FIND-FIRST-INSTANCE
						{
							returnStartPosition = whereBegin;
							return array[loop];
						}
						else														//this is not a variable, as the characters where objectName is located are not matching acceptable operators.
						{
							// The retry searches only up to the comment. A failed match at the
							// last character before the comment ends the loop.
							if (replacee.Length > 0 && replacee.Length > whereBegin + 1 && whereBegin + 1 < commentValue) //Note: the whereBegin + 1 is required to continue, comment prevents commented (not //) searches
								whereBegin = replacee.IndexOf(objectName, whereBegin + 1, commentValue - (whereBegin + 1));
							else
								break;
						}
					} //end while
				}  //end if
			} //end for
			return null;
		}

		/// <summary>
		/// Fills each function body with known variable values, except variables named like one of
		/// that function's parameters, which must stay as names until a call binds them. Then it
		/// expands the first inner user-function call in the body. Bodies holding " while " are
		/// skipped. The list is walked from last to first, and each result is written back to
		/// Definition. An inner call that cannot be delimited shows a message and stops the
		/// remaining functions.
		/// </summary>
		private void reparseFunctDefinition(ref UserDefVar [] array, int size, UserDefVar [] varArray, int varArraySize)
		{
			//now act on the array of user-defined functions and their definitions to fill them in with inner functions and variables
			//start at the bottom of the array and continue substituting it into the above until the entire thing is just a value
			for(int loop = size - 1; loop >= 0 ; loop--)
			{ 
				if (array[loop].Definition != null)							//a function can't have a null definition
				{
					//for userdefined functions, we have to respect the interior defined var's by not substituting them into their own funct
					//I don't have an efficient or clean way to do this, so I'm going to reparse every possible definition that has an interior defined var
					//to cross-reference with the definition of a variable with a defined interior

					//first identify whether the desired definition has an interior variable defined
					int comment = - 1;											//comment protection variable
						findCommentAtEnd(array[loop].Definition, ref comment);

					//if there is an iteration operator, there isn't going to be a proper definition for this variable
					int whileInLine = array[loop].Definition.IndexOf(" while ", 0, comment);
					if (whileInLine >= 0)
						continue;

					//reparse every variable that does not have an interior variable defined
					UserDefVar [] trialArray = new UserDefVar [varArraySize];
					for (int r = 0; r < varArraySize ; r++)
					{
						//assume that this is not a dual var
						bool interiorNameEquals = false;						//if it is: (2 cases) [1] it is an interior variable defined in max 2 user funct or [2] it is interior defined to one, but another matching definition is either not in a funct or isn't defined
																				//whether it is declared in the variable
						for (int loop2 = 0; loop2 < array[loop].numInteriorVars; loop2++)		//cycle through how many interior vars this function has. but we don't need to send this definition function back
						{	//compare its replacement with this variable
							if (varArray[r] != null && varArray[r].Name != null && varArray[r].Name != "")				//if it is filled in, not a blank line
							{
								string overallArray = varArray[r].Name.Trim();
								string functArray = array[loop].InteriorVar[loop2].Trim();

								if (functArray.CompareTo(overallArray) == 0)	//string name comparison
									interiorNameEquals = true;
							}
						}

						//an exception: user-defined functions defined or defining a defined variable is ruled out by the lines array.
						if (!interiorNameEquals)									//safe point for replaceNameWithValue
							trialArray[r] = varArray[r];
					}

					string value = array[loop].Definition;						//temporary string to test the value by substituting into one string value
					replaceNameWithValue(ref value, trialArray, varArraySize);		//substitute into the definition from all of the lines below

					//find any inner userfuncts and ask the outer definition (where there is no parameter definition) to parse them
					int whichUserFunct = -1;														//for findUserFunct
					UserDefVar expandOneUserFunct = findUserFunct(value, size, array, ref whichUserFunct);
					if (expandOneUserFunct != null && whichUserFunct >= 0 && value.Length - whichUserFunct >= 0)
					{
						//remove the outer expression
						string firstPart = value.Substring(0, whichUserFunct);
						string secondPart = value.Substring(whichUserFunct, value.Length - whichUserFunct);
						string secondPartUpdated;

						//check to see if the parameters are entered child to this function
						int lastLength = 0;
						int oneOpenPar = -1, nextOpenPar = -1, nextClosedPar = -1;
						findCommentAtEnd(secondPart, ref lastLength);
						findParenthesesBeginAndEnd(secondPart, lastLength, ref oneOpenPar, ref nextOpenPar, ref nextClosedPar);
						// The inner call is cut at its matching ')', and the rest of the body is
						// kept in secondPartUpdated.
						if (secondPart.Length >= nextClosedPar)
						{
							secondPart = secondPart.Substring(0, nextClosedPar + 1);
							secondPartUpdated = value.Substring(whichUserFunct + nextClosedPar + 1, value.Length - (whichUserFunct + nextClosedPar + 1));
						}												//note: because the search method for defined uservars in a user-defined function is conservative, that is that the preceding character does not contain a ( or a "funct", the last closing parentheses is an acceptable specifier
						else if (secondPart.Length >= expandOneUserFunct.Name.Length)
						{
							secondPart = secondPart.Substring(0, expandOneUserFunct.Name.Length + 1);
							secondPartUpdated = value.Substring(whichUserFunct + expandOneUserFunct.Name.Length, value.Length - (whichUserFunct + expandOneUserFunct.Name.Length));
						}					//if parsing is conclusive, and there is not a parentheses in the first slot, then use the conservative first number of defined characters
						else
						{
							string error = "The definition for " + array[loop].Name + " contains an unidentified function " + expandOneUserFunct.Name + ".";
							scratchpadError(error);
							return;
						}

						// The expanded call is put back between the text before and after it.
						userFunctToParseable(ref secondPart, expandOneUserFunct, varArraySize, varArray, size, array); //change secondPart to a an inner function's defined variable in the outer function
						value = firstPart + secondPart + secondPartUpdated;			//reset the value to what would have resulted from the search
					}
					array[loop].Definition = value;								//reset the class's replaced definition
				}
			}
		}

		/// <summary>
		/// Sets comment to the index of the first "//", or to the line's length when there is none;
		/// the value passed in is ignored. Callers use it as the IndexOf count so their searches
		/// stop at the comment.
		/// </summary>
		private void findCommentAtEnd(string line, ref int comment)
		{
			comment = line.IndexOf("//", 0, line.Length);
			if (comment >= 0)
				return;
				
			comment = line.Length;
			return;
		}

		/// <summary>
		/// Finds the first '(' within the first comment characters and the ')' that closes it. Each
		/// further '(' met before the current ')' moves the close on to the next ')'. Returns false
		/// when there is no '(' or no closing ')'. firstOpenPar is set before either check.
		/// Example: in "f((a)+(b))" the open is 1, and the close passes 4 and 8 to end at 9.
		/// comment is a count from index 0.
		/// </summary>
		private bool findParenthesesBeginAndEnd(string functLine, int comment, ref int firstOpenPar, ref int nextOpenPar, ref int nextClosedPar)
		{
			firstOpenPar = functLine.IndexOf("(", 0, comment);			//find the parenthesis to know how many characters follow funct
			if (firstOpenPar < 0)
				return false;
			// 0 stands for "no second '('". It also stays 0 when the first '(' is the last
			// character searched, which skips the loop below.
			nextOpenPar = 0;											//a trap for the while loop below
			if (firstOpenPar >= 0 && functLine.Length > firstOpenPar + 1 && comment - (firstOpenPar + 1) > 0)
				nextOpenPar = functLine.IndexOf("(", firstOpenPar + 1, comment - (firstOpenPar + 1));	//find the secondary open parenthesis which may affect the balance of the forward outher ones

			nextClosedPar = functLine.IndexOf(")", firstOpenPar, comment - firstOpenPar);		//the first close parenthesis after the opening parentheses
			if (nextClosedPar <= 0) {
				return false;
			}
			
			while (nextOpenPar > 0)
			{
				// An inner '(' that comes after the current ')' lies outside this group, so the
				// current ')' closes it.
				if (nextOpenPar > nextClosedPar)				//push this out the parentheses
					return true;

				nextClosedPar = functLine.IndexOf(")", nextClosedPar + 1, comment - (nextClosedPar + 1));	//open parentheses are balanced; look for the next closed parentheses
				if (nextClosedPar <= 0) {
					return false;
				}
				else
					nextOpenPar = functLine.IndexOf("(", nextOpenPar + 1, comment - (nextOpenPar + 1));		//the next open parentheses may now be valid to restart the cycle
			}
			return true;				//this is the standard exit point, with the nextClosedPar (above) being the terminating parentheses.
		}

		/// <summary>
		/// Looks for the first '=' from tempEqualsAt on that is not the second character of "&lt;="
		/// or "&gt;=". When one is found, equalsAt is set to it. When none is found, equalsAt keeps
		/// its value and tempEqualsAt ends at -1, which callers test. An '=' at index 0 is taken as
		/// it is. Example: in "a&lt;=b = 1" the '=' at 2 is passed over and equalsAt becomes 5.
		/// </summary>
		private void noMistakeEqualsForGEandLE(ref int equalsAt, ref int tempEqualsAt, string line, int comment)
		{
			//assignment operator logic corrective code
			while (tempEqualsAt >= 0)																		//while there is currently what we think is the assignment operator
			{
				string less = "<";																	//the two cases for logical comparators we don't care about
				string greater = ">";
				if (tempEqualsAt > 0)																//if this is not the first character of the pre-comment parsable, parse evaluatorExp
				{
					string preEqualsToken = line.Substring(tempEqualsAt - 1, 1);
					if (preEqualsToken.CompareTo(less) != 0 && preEqualsToken.CompareTo(greater) != 0) {	//bail out after we find just one equals sign not in front of one of the other comparators
						equalsAt = tempEqualsAt;													//we have to check the forward sign of the equals also, but unclear exactly how to catch that;
						break;
					}

					if (line.Length >= tempEqualsAt + 1 + (comment - (tempEqualsAt + 1)))
						tempEqualsAt = line.IndexOf("=", tempEqualsAt + 1, comment - (tempEqualsAt + 1));			//continue the for loop so no this is the equals sign
					else
						tempEqualsAt = -1;
				}
				else																				//if the statement starts with ">=" or an equals, it isn't going to be parsed anyway, but it is used
				{
					equalsAt = tempEqualsAt;
					break;
				}
			}
		}

		/// <summary>
		/// Runs "(body) while condition". The body is the first parenthesised group before "while
		/// ", and the condition is the text after it up to the comment. The condition is evaluated
		/// first. While its converted text is exactly "True", the body runs and the condition is
		/// rebuilt from the line so the variables' new values are substituted. Returns the body's
		/// last value as text, the conversion of 0 when the body never produced an opcode, or null
		/// when the keyword is inside the comment, the parentheses are not closed, or the condition
		/// gives nothing.
		/// </summary>
		private string iteration(int whilePosition, string line, int numberUserVars, UserDefVar [] UserVarList, int numberUserFuncts, UserDefVar [] UserFunctList)
		{
			int newCommentValue = line.IndexOf("//", 0, line.Length);
			if (newCommentValue < 0)
				newCommentValue = line.Length;

			if (whilePosition > newCommentValue)
				return null;

			//find the expression between the parentheses of the while() loop
			int openPar = -1, openOpenPar = -1, closePar = -1;
			// whilePosition serves as the count, so only the text before "while " is searched for
			// the body.
			bool foundParentheses = findParenthesesBeginAndEnd(line, whilePosition, ref openPar, ref openOpenPar, ref closePar);
			if (!foundParentheses)
			{
				scratchpadError("The parentheses before the while statement were not correctly closed in this line:\n" + line);
				return null;
			}

			//replace user-defined variables tand functions with their definitions
			string whileExpression = line.Substring(whilePosition + 6, newCommentValue - (whilePosition + 6));
			int whichUserVarTester = -1;
				UserDefVar wasDefinedAsUserVarTester = findUserFunct(whileExpression, numberUserVars, UserVarList, ref whichUserVarTester); //find the userdef variables for the while exp
				if (wasDefinedAsUserVarTester != null)
					replaceNameWithValue(ref whileExpression, UserVarList, numberUserVars);

			int whichUserFunctTester = -1;																				//throw away index
				UserDefVar wasDefinedAsUserFunctTester = findUserFunct(whileExpression, numberUserFuncts, UserFunctList, ref whichUserFunctTester); //find the userdef fucnts for the while exp
				if (wasDefinedAsUserFunctTester != null)
					userFunctToParseable(ref whileExpression, wasDefinedAsUserFunctTester, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);

			//call the parsing engine and parse it for evaluation
			Eval3.opCode opCodeTemp = null;
			try
			{
				if (whileExpression.Length > 0)
					opCodeTemp = parseExpression(whileExpression);
			}
			catch (System.Exception parse)						//if the Eval3.Evaluator has an exception thrown, things are not evaluatable
			{
				scratchpadError(parse.Message);
			}
			if (opCodeTemp == null)								//no condition to iterate on
				return null;

			//find the user-defined userfunct at the body of the while(){}
			string whileBody = line.Substring(openPar, (closePar + 1) - openPar);

			int whichUserFunctTester2 = -1;																				//throw away index
				UserDefVar wasDefinedAsUserFunctTester2 = findUserFunct(whileBody, numberUserFuncts, UserFunctList, ref whichUserFunctTester2); //find the userdef fucnts for the while exp
			string functInWhile;

			if (wasDefinedAsUserFunctTester2 != null)
			{
				functInWhile = whileBody.Substring(whichUserFunctTester2);						//find the location of the user func definition
				
				//get all the parameters inside (often including parentheses within their input) from the end of the line and convert the string to a Eval3.Evaluator-parseable iteration condition
				int outLength = -1, newOpenPar = -1, newClosedPar = -1;
				findParenthesesBeginAndEnd(functInWhile, functInWhile.Length, ref outLength, ref newOpenPar, ref newClosedPar);
				string functPars = functInWhile.Substring(newClosedPar + 1);
				functInWhile = functInWhile.Substring(0, newClosedPar + 1);					//the call alone; what follows it goes back after it below
					
				string functAssign = whileBody.Substring(0, whichUserFunctTester2);		//isolate whether there is an assignment operator before the userdef function
				userFunctToParseable(ref functInWhile, wasDefinedAsUserFunctTester2, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);
				whileBody = functAssign + functInWhile + functPars;
			}
			
			int whichUserVarTester2 = -1;
				UserDefVar wasDefinedAsUserVarTester2 = findUserFunct(whileBody, numberUserVars, UserVarList, ref whichUserVarTester2); //find the userdef variables for the while exp

			Eval3.opCode whileBodyOpCode = null;														//get this value in case the body expression body parses standalone and is a loaded variable assignment operator
			int equalsInWhile = -1;																	//for the userdef Variable and the assignment operator, which is tested below
			string whileIterationExpression = whileBody;
			if (wasDefinedAsUserVarTester2 != null)
			{
				equalsInWhile = whileBody.IndexOf(":=", whichUserVarTester2);							//get the location of the assignment operator
				if (equalsInWhile >= 0)															//if the variable was assigned to
				{
					// Takes the text after ":=" and drops the last character, which is the body's
					// closing ')'. Example: in "(x := x+1)" it is " x+1" (start 5, length 4).
					whileIterationExpression = whileBody.Substring(equalsInWhile + 2, whileBody.Length - 1 -(equalsInWhile + 2));
					replaceNameWithValue(ref whileIterationExpression, UserVarList, numberUserVars);	//get the userDef Variables in the line below the assignment operator
				}
				else
					replaceNameWithValue(ref whileBody, UserVarList, numberUserVars);					//get the userDef variables in the body expression itself
			}

			//get the current value of the condition, start the iteration and do not exceed more than 5000 iterations, exit if the iteration is not closeable
			string currentCondition = Eval3.Evaluator.ConvertToString(opCodeTemp.value);						//get the value of the expression conditional
			int maxIteration = 0;
			// 5000 is the limit on passes. A condition that stays true ends the loop there without
			// a message.
			while (currentCondition.CompareTo("True") == 0 && maxIteration < 5000)			//assignment operator
			{
				maxIteration++;
				try 
				{
					//assignment operator to parse
					if(equalsInWhile >= 0)
					{
						whileIterationExpression = whileBody.Substring(equalsInWhile + 2, whileBody.Length - 1 -(equalsInWhile + 2));
						whichUserFunctTester2 = -1;																			//throw away index
							wasDefinedAsUserFunctTester2 = findUserFunct(whileBody, numberUserFuncts, UserFunctList, ref whichUserFunctTester2); //find the userdef fucnts for the while exp
						if (wasDefinedAsUserFunctTester2 != null)
							userFunctToParseable(ref whileBody, wasDefinedAsUserFunctTester2, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);

						replaceNameWithValue(ref whileIterationExpression, UserVarList, numberUserVars);			//get the userDef Variables in the body expression after the assignment operator

						// The variable comes from findUserFunct over UserVarList, so it is the
						// list's own entry. The new Value is what the condition rebuilt below
						// reads.
						whileBodyOpCode = assignmentOperator(ref wasDefinedAsUserVarTester2, whileIterationExpression);

					//no assignment operator to parse
					}
					else if (whileBody.Length > 0)
						whileBodyOpCode = parseExpression(whileBody);
				}
				catch (System.Exception parse)						//if the Eval3.Evaluator has an exception thrown, things are not evaluatable
				{
					scratchpadError(parse.Message);
				}

				try
				{
					// 6 is the length of "while ". The condition is re-read from the original line
					// each pass, so substitution picks up values changed by the body.
					whileExpression = line.Substring(whilePosition + 6, newCommentValue - (whilePosition + 6));

					whichUserVarTester = -1;
					wasDefinedAsUserVarTester = findUserFunct(whileExpression, numberUserVars, UserVarList, ref whichUserVarTester); 		//find the userdef variables for the while exp
					if (wasDefinedAsUserVarTester != null)
						replaceNameWithValue(ref whileExpression, UserVarList, numberUserVars);

					whichUserFunctTester = -1;																				//throw away index
						wasDefinedAsUserFunctTester = findUserFunct(whileExpression, numberUserFuncts, UserFunctList, ref whichUserFunctTester); //find the userdef fucnts for the while exp
					if (wasDefinedAsUserFunctTester != null)
						userFunctToParseable(ref whileExpression, wasDefinedAsUserFunctTester, numberUserVars, UserVarList, numberUserFuncts, UserFunctList);

					if (whileExpression.Length > 0)
						opCodeTemp = parseExpression(whileExpression);
				}
				catch (System.Exception parse)						//if the Eval3.Evaluator has an exception thrown, things are not evaluatable
				{
					scratchpadError(parse.Message);
				}
				currentCondition = Eval3.Evaluator.ConvertToString(opCodeTemp.value);
			}

			//the while statement has been evaluated/iterated, set the result to the returning function
			if (whileBodyOpCode == null)
				whileBodyOpCode = parseExpression("0");						//set it to zero if there is none

			return Eval3.Evaluator.ConvertToString(whileBodyOpCode.value);			//set the resulting outer function to this result
		}

		/// <summary>
		/// Evaluates expression and, when it yields a value, stores it in the variable, clears
		/// Definition and resets definedOnLine to 0. A parse error shows a message, returns null
		/// and leaves the variable unchanged.
		/// </summary>
		private Eval3.opCode assignmentOperator(ref UserDefVar variable, string expression)
		{
			Eval3.opCode opCodeBuilder = null;
			try
			{
				if (expression.Length > 0)
					opCodeBuilder = parseExpression(expression);							//define and call the Eval3.Evaluator.parser. Eval3.Evaluator.Parse the expression for a numerical result
			}
			catch (System.Exception exce)
			{
				scratchpadError(exce.Message);
				return opCodeBuilder;
			}
			if (opCodeBuilder.value != null)											//reset the Defintion to null when just one number is defined as its value
			{
				variable.Value = Eval3.Evaluator.ConvertToString(opCodeBuilder.value);
				variable.Definition = null;
				variable.definedOnLine = 0;
			}
			return opCodeBuilder;															//return the parsed object for use in the native molds (numerical lines and iteration)
		}

		/// <summary>
		/// Removes entries whose name matches userVar's as a whole token, which for plain names
		/// means equal trimmed names. Later entries shift up one slot and numVars drops. The last
		/// slot is set to null only when the match is itself the last entry.
		/// </summary>
		private void findAndRemoveFromList(UserDefVar userVar, ref UserDefVar [] varList, ref int numVars)
		{
			int returnPosition = -1;										//return value to be ignored
			int dual = 1;													//one-length dual
			int start = 0;

			for (int i = 0;i < numVars;i++)									//cycle through the uservars to switch one to another
			{
				UserDefVar [] DualDef = new UserDefVar [dual];					//make a one-length dual with the 
				DualDef[start] = varList[i];

				UserDefVar twoUserVar = findUserFunct(userVar.Name, dual, DualDef, ref returnPosition);
				if (twoUserVar != null)									//return the first pair of double userVar's returned
				{
					if (i + 1 >= numVars)								//if the found variable is at the end of the varList array
						varList[i] = null;								//set the last set value to null
					else
					{
						//this is the indirect statement that deletes from the list
						for (int j = i + 1;j < numVars;j++)			    //this is how the code deletes from the list: move everything up the array [exception case where variable is at the end of the list]
						{
							varList[j - 1] = varList[j];
						}
					}
					numVars--;
				} // otherwise don't do anything
			}
		}

		/// <summary>
		/// Index of the first entry among numVars whose name matches userVar's as a whole token, or
		/// -1.
		/// </summary>
		private int findInList(UserDefVar userVar, UserDefVar [] varList, int numVars)
		{
			int returnPosition = -1;									//return value to be ignored
			int dual = 1;												//one-length dual
			int start = 0;
			for (int i = 0;i < numVars;i++)								//cycle through the uservars to switch one to another
			{
				UserDefVar [] DualDef = new UserDefVar [dual];			//make a one-length dual with the 
				DualDef[start] = varList[i];
				UserDefVar twoUserVar = findUserFunct(userVar.Name, dual, DualDef, ref returnPosition);
				if (twoUserVar != null)									//return the first pair of double userVar's returned
				{
					return i;
				} //else no match
			}
			return -1;													//return outside the array, where it will do no harm
		}

		/// <summary>
		/// Index of the first line in [startLine, stopLine) that reassigns findVar with ":=", or
		/// -1. A line counts when the text left of ":=" resolves through findUserFunct to the same
		/// object as findVar. Lines with "var " or "funct" are skipped, and a line with "while "
		/// counts only when its ":=" comes first. A negative bound, stopLine below startLine, or
		/// stopLine below lines.Length returns -2. Callers pass lines.Length and treat any negative
		/// result as none.
		/// </summary>
		private int findNextAssignToVar(UserDefVar findVar, UserDefVar [] list, int listLength, string [] lines, int startLine, int stopLine)
		{
			//bad input
			if (startLine < 0 || stopLine < 0)
				return -2;
			if (stopLine < startLine)
				return -2;
			if (stopLine < lines.Length)
				return -2;

			for (int i = startLine; i < stopLine; i++)
			{
				int newCommentValue = -1;											//comment protection variable
					findCommentAtEnd(lines[i], ref newCommentValue);

				//Crucial if statements for variable resubstitution and splitting variables and functions
				int equalsInLine = lines[i].IndexOf(":=", 0, newCommentValue);				//create a protection from the assignment operator
				UserDefVar varTest = null;														//variable to determine whether there is a varibale before the assignment
				int whichVar = -1;																//for findUserFunct

				int whileInLine = lines[i].IndexOf("while ", 0, newCommentValue);					//create a protection from the while key word
				if (whileInLine < 0 || equalsInLine < whileInLine)									//if there is no while keyword on this line, or the loop's body assigns
				{
					int varKeyword = lines[i].IndexOf("var ", 0, newCommentValue);				//create a keyword protection for the var key word
					int funct = lines[i].IndexOf("funct", 0, newCommentValue);					//create a keyword protection for the funct key word				
						
					if (equalsInLine >= 0 && varKeyword < 0 && funct < 0)						//there is an equals sign and no var or funct keywords
					{
						varTest = findUserFunct(lines[i].Substring(0, equalsInLine), listLength, list, ref whichVar);		//is the left side also a userdefined var? whichVar will not be changed by this function
						if (varTest == findVar)													//yes, left side is a user def var equivalent
							return i;															//return the index of the line with assignment. A first-come-first-serve model.
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// First line from lineStart on that calls a function whose body assigns findVar with ":=".
		/// Returns lines.Length when there is none, so the result is never negative. Lines holding
		/// "funct " are skipped, and on a "var " line only the text after its '=' is searched.
		/// </summary>
		private int findNextFunctWithAssign(UserDefVar findVar, UserDefVar [] functList, int functListLength, UserDefVar [] varList, int varListLength, string [] lines, int lineStart)
		{
			//create a test list of all of the userfuncts with an assignment operator
			UserDefVar [] tempList = new UserDefVar [functListLength];
			int tempLength = 0;
			for (int i = 0; i < functListLength; i++)
			{
				int commentValue = 0;
				findCommentAtEnd(functList[i].Definition, ref commentValue);

				int equalsInDef = functList[i].Definition.IndexOf(":=", 0, commentValue);
				if (equalsInDef >= 0)
				{
					string firstPartDef = functList[i].Definition.Substring(0, equalsInDef);
					int throwAway = -1;
					UserDefVar functAssignsUserVar = findUserFunct(firstPartDef, varListLength, varList, ref throwAway);
					if (functAssignsUserVar == findVar)									//the .Function on the left is a userdef variable
					{
						tempList[tempLength] = functList[i];							//save this function to a temporary array
						tempLength++;
					}
				}
			}

			//now to find the next userFunct on one of the lines of text
			int lengthOfLines = lines.Length;
			for (int j = lineStart; j < lines.Length ; j++)
			{
				for (int i = 0; i < tempLength ; i++)
				{
					int newCommentValue = 0;
					string equalsDef = functList[i].Definition;
						findCommentAtEnd(equalsDef, ref newCommentValue);

					//Crucial if statements for variable resubstitution and splitting variables and functions
					int newCommentValueb = 0;
					string equalsLine = lines[j];
						findCommentAtEnd(lines[j], ref newCommentValueb);

					int functKeyword = lines[j].IndexOf("funct ", 0, newCommentValueb);
					if (functKeyword < 0)																	//if there is no funct keyword on this line
					{
						int varKeyword = lines[j].IndexOf("var ", 0, newCommentValueb);				//create a keyword protection for the var key wor
						if (varKeyword >= 0)
						{
							int equalsInLinePrevar = equalsLine.IndexOf("=", varKeyword, newCommentValueb - varKeyword);
							if (equalsInLinePrevar >= 0)
								equalsLine = equalsLine.Substring(equalsInLinePrevar + 1);
							else
								equalsLine = equalsLine.Substring(varKeyword + 4);	//typically i wouldn't have variable equal to not an equals!! Only a problem if there is no assignment operator in the var declaration.
						}

						UserDefVar [] temp = new UserDefVar[1];
						temp[0] = tempList[i];
						int throwAway = -1;
						int findMinUserAssignLine = j;											//if we don't break inside the loops because our value isn't our userDef var, we want to retain this index
							UserDefVar equalsUserVar = findUserFunct(equalsLine, 1, temp, ref throwAway);
						if (equalsUserVar != null && findMinUserAssignLine < lengthOfLines)		//this is the searched userDef function
							lengthOfLines =	findMinUserAssignLine;								//smallest number wins
					} //else do nothing
				}
			}

			return lengthOfLines;
		}
        
		public void menuItemFactorial_Click(object sender, System.EventArgs e)
        {
            rTBInput.SelectedText = "factorial(";
        }

        public void menuItemDegRad_Click(object sender, System.EventArgs e)
        {
            rTBInput.SelectedText = "degreestoradians(";
        }

        public void menuItemRadDeg_Click(object sender, System.EventArgs e)
        {
            rTBInput.SelectedText = "radianstodegrees(";
        }

		// Call help on the following terms: degrees to radians, radians to degrees, 
		// factorial, square, funct, square root, pow, log variants, trig functions, sum, var, 
		// ln, pi, e
		//
		public void menuItemContextHelp_Click(object sender, System.EventArgs e)
		{
			//Handle the help attached to this selection with this code.
			//indexOfNextWhitespace works except that it may stop at the first character of the command preceding this help, or carry on but to another command
			System.String helpFile = helpProviderChild.HelpNamespace;
			// Opens the help file at the index entry for the word near the caret, or at its start
			// page when no word is recognised.
			System.String helpKeyword = findWordInProximity(rTBInput.Text, rTBInput.SelectionStart);
			if (helpKeyword != "" && helpKeyword != null)
				if (helpKeyword.Length > 0)
					Help.ShowHelp(this, helpFile, HelpNavigator.KeywordIndex, helpKeyword);
				else
					Help.ShowHelp(this, helpFile);
			else
				Help.ShowHelp(this, helpFile);
		}

		/// <summary>
		/// Maps the text around position to a help index keyword, or returns null. The window
		/// starts at the last white space within 16 characters before position, else 16 characters
		/// back, or 0. It ends at the first white space from position on, else 16 characters past
		/// position or the end of the text. The checks run in order and the first hit wins. Longer
		/// names are tested before names they contain (asin before sin, acos before cos), and "e"
		/// comes last because most words contain it. The forms missing their first letter still
		/// match a window that begins one character into the word.
		/// </summary>
		public string findWordInProximity(string characters, int position)
		{
			int whereIAmReading = 0;								//static //var to hold the starting value
			string allOfEmMightBeHere;								//the steadily decreasing string
			string thisOneIsIt = null;								//matched key value

			if (position < 0)										//if position is a wrong value return null
				return null;

			if (characters == "" || characters == null)
				return null;
			if (characters.Length <= 0)
				return null;

			// 2 * 8 gives 16 characters on each side of position.
			int reserveBeforePosition = 8;							//the number of characters to search before and after the position for the title of a new page; it would be 15 for one long command, but we just search within a close proximity
			int nextWhitespace = -1;
			int previousWhitespace = -1;

			//a string begins before the character selected
			if (position > 0)
			{
				if (position < 2 * reserveBeforePosition)
				{
					previousWhitespace = findPreviousWhitespaceInLine(characters, position - 1, whereIAmReading);
					if (previousWhitespace >= 0)
						whereIAmReading = previousWhitespace;
					else
						whereIAmReading = 0;								//keep reading from zero index
				}
				else
				{
					whereIAmReading = position - (2 * reserveBeforePosition);		//start right before the position
					previousWhitespace = findPreviousWhitespaceInLine(characters, position - 1, whereIAmReading);
					if (previousWhitespace >= 0)
						whereIAmReading = previousWhitespace;
				}
			}

			//I always want to add the proximity characters so the statement extends past this point before or after the selection point
			if ((characters.Length - position) < (2 * reserveBeforePosition))
			{
				allOfEmMightBeHere = characters.Substring(whereIAmReading);			//get a forward range
				nextWhitespace = findNextWhitespaceInLine(characters, position, characters.Length);		//look for over run and trim the string if there is one

				if (nextWhitespace >= 0)											//if the command ended before the end of the string, then set the end of the search that position
					allOfEmMightBeHere = characters.Substring(whereIAmReading, nextWhitespace - whereIAmReading);
			}
			else
			{
				allOfEmMightBeHere = characters.Substring(whereIAmReading, position + (2 * reserveBeforePosition) - whereIAmReading);
				nextWhitespace = findNextWhitespaceInLine(characters, position, characters.Length);	//look for over run and trim the string if there is one

				if (nextWhitespace >= 0)											//if the command ended before the end of the string, then set the end of the search that position
					allOfEmMightBeHere = characters.Substring(whereIAmReading, nextWhitespace - whereIAmReading);
			}

			if (allOfEmMightBeHere.IndexOf("degreestoradians") >= 0 || allOfEmMightBeHere.IndexOf("egreestoradians") >= 0)
				return "degrees to radians";
			if (allOfEmMightBeHere.IndexOf("radianstodegrees") >= 0 || allOfEmMightBeHere.IndexOf("adianstodegrees") >= 0)
				return "radians to degrees";
			if (allOfEmMightBeHere.IndexOf("factorial") >= 0 || allOfEmMightBeHere.IndexOf("actorial") >= 0)
				return "Factorial (menu item)";

			if (allOfEmMightBeHere.IndexOf("square") >= 0 || allOfEmMightBeHere.IndexOf("quare") >= 0)
				return "square (squaring or second power)";
			if (allOfEmMightBeHere.IndexOf("funct") >= 0)
				return "function (user defined function)";
			if (allOfEmMightBeHere.IndexOf("sqrt") >= 0 || allOfEmMightBeHere.IndexOf("qrt") >= 0)
				return "square root";
			if (allOfEmMightBeHere.IndexOf("acos") >= 0)
				return "arccosine";
			if (allOfEmMightBeHere.IndexOf("asin") >= 0)
				return "arcsine";
			if (allOfEmMightBeHere.IndexOf("atan") >= 0)
				return "arctangent";
			if (allOfEmMightBeHere.IndexOf("pow") >= 0)
				return "Raising to a Power";
			if (allOfEmMightBeHere.IndexOf("log") >= 0)
				return "logarithm";
			if (allOfEmMightBeHere.IndexOf("sin") >= 0)
				return "sine";
			if (allOfEmMightBeHere.IndexOf("cos") >= 0)
				return "cosine";
			if (allOfEmMightBeHere.IndexOf("tan") >= 0)
				return "tangent";
			if (allOfEmMightBeHere.IndexOf("sum") >= 0)
				return "summation";
			if (allOfEmMightBeHere.IndexOf("var") >= 0)
				return "variable (user defined variable)";
			if (allOfEmMightBeHere.IndexOf("ln") >= 0)
				return "natural logarithm";
			if (allOfEmMightBeHere.IndexOf("pi") >= 0)
				return "pi";
			if (allOfEmMightBeHere.IndexOf("e") >= 0)
				return "natural constant (e)";

			return thisOneIsIt;
		}

		/// <summary>
		/// Index of the first white space in [start, end), or -1 when there is none. Returns -2 for
		/// a null or empty line, end beyond the line, or an empty or negative range.
		/// </summary>
		public int findNextWhitespaceInLine(string line, int start, int end)
		{
			if (line == "" || line == null)
				return -2;
			if (line.Length <= 0 || end > line.Length)
				return -2;
			if (start < 0 || end <= 0 || end <= start)
				return -2;

			for (int loop = start; loop < end ; loop++)
				if (Char.IsWhiteSpace(line, loop))
					return loop;

			return -1;
		}

		/// <summary>
		/// Index of the last white space from initial down to, but not including, end, or -1 when
		/// there is none. Returns -2 for a null or empty line, initial at or past the line's end,
		/// initial of 0 or less, or initial not above end.
		/// </summary>
		public int findPreviousWhitespaceInLine(string line, int initial, int end)
		{
			if (line == "" || line == null)
				return -2;
			if (line.Length <= 0 || initial >= line.Length)
				return -2;
			if (end < 0 || initial <= 0 || initial <= end)
				return -2;

			for (int loop = initial; loop > end ; loop--)
				if (Char.IsWhiteSpace(line, loop))
					return loop;

			return -1;
		}
    }
}
