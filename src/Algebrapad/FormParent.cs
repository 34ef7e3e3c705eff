/*
 * Runs the main MDI window of a scratchpad calculator. It owns the menus, three toolbars and the
 * file dialogs, creates FormChild documents, and forwards most editing and math commands to the
 * active child. Opening reads .txt and .rtf files straight into the child's rTBInput. HTML files
 * instead go through openHTMLFile, htmlToTextConverter and supToPow, which turn superscript markup
 * back into pow(base,exponent) text. Saving goes through saveAnyFile, which picks the format from
 * the path's extension and, for HTML, uses textToHTMLConverter to turn pow calls into <sup>
 * markup; the HTML preview reuses that converter. Toolbar clicks and the enable/disable methods
 * work by button position, so the Buttons order built in InitializeComponent must stay in step
 * with every switch case and index used below.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;//For file open and save

namespace ScratchpadCalculator
{
	/// <summary>
	/// MDI container: each open document is a FormChild in MdiChildren, and ActiveMdiChild is the
	/// one most commands act on; the casts to FormChild throughout assume no other kind of child is
	/// added.
	/// </summary>
	public class FormParent : System.Windows.Forms.Form
	{
		/// <summary>
		/// Top menu of File, View, Window and Help; the MergeType and MergeOrder values set on its
		/// items only matter when an MDI child brings a menu of its own to merge.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemWindow;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemAbout;
		/// <summary>
		/// Its filter has three entries, text, rich text and HTML, and menuItemOpen_Click reads the
		/// 1-based FilterIndex 1, 2 and 3 as those formats.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// The filter chosen here does not decide the save format; saveAnyFile goes by the
		/// extension of the chosen name.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemViewPalette;
		private System.Windows.Forms.ToolTip toolTipParent;
		/// <summary>
		/// Buttons in order: New, Open, Save, separator, Print preview, Print, separator, Undo,
		/// Redo, separator and four hidden formatting buttons; toolBarNormal_ButtonClick dispatches
		/// on these positions 0 to 13.
		/// </summary>
		private System.Windows.Forms.ToolBar toolBarNormal;
		/// <summary>
		/// Math toolbar; separators sit at positions 1, 9, 10 and 18, so the function buttons are
		/// at 0, 2 to 8, 11 to 17 and 19 to 22.
		/// </summary>
		private System.Windows.Forms.ToolBar toolBarScratchPad;
		private System.Windows.Forms.MenuItem menuItemNormalToolbar;
		private System.Windows.Forms.ImageList imageListParent;
		private System.Windows.Forms.ToolBarButton toolBarButtonNew;
		private System.Windows.Forms.ToolBarButton toolBarButtonOpen;
		private System.Windows.Forms.ToolBarButton toolBarButtonSave;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeparator1;
		private System.Windows.Forms.ToolBarButton toolBarButtonPrintPreview;
		private System.Windows.Forms.ToolBarButton toolBarButtonPrint;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeparator2;
		/// <summary>
		/// Public, unlike the other buttons, so the Undo and Redo buttons can be reached from other
		/// classes.
		/// </summary>
		public System.Windows.Forms.ToolBarButton toolBarButtonUndo;
		public System.Windows.Forms.ToolBarButton toolBarButtonRedo;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeparator3;
		private System.Windows.Forms.ToolBarButton toolBarButtonBold;
		private System.Windows.Forms.ToolBarButton toolBarButtonUnderline;
		private System.Windows.Forms.ToolBarButton toolBarButtonItalic;
		private System.Windows.Forms.ToolBarButton toolBarButtonBullet;
        private System.Windows.Forms.ToolBarButton toolBarButtonSquared;
        private System.Windows.Forms.ToolBarButton toolBarButtonExponent;
        private System.Windows.Forms.ToolBarButton toolBarButtonSquareRoot;
        private System.Windows.Forms.ToolBarButton toolBarButtonNaturalLog;
        private System.Windows.Forms.ToolBarButton toolBarButtonScratchpadSeparator1;
        private System.Windows.Forms.ToolBarButton toolBarButtonScratchpadSeparator2;
		private System.Windows.Forms.ToolBarButton toolBarButtonSum;
		private System.Windows.Forms.ToolBarButton toolBarButtonLog10;
		private System.Windows.Forms.ToolBarButton toolBarButtonLogBase;
		private System.Windows.Forms.ToolBarButton toolBarButtonSin;
		private System.Windows.Forms.ToolBarButton toolBarButtonCos;
		private System.Windows.Forms.ToolBarButton toolBarButtonTan;
		private System.Windows.Forms.ToolBarButton toolBarButtonASin;
		private System.Windows.Forms.ToolBarButton toolBarButtonACos;
		private System.Windows.Forms.ToolBarButton toolBarButtonATan;
		private System.Windows.Forms.ToolBarButton toolBarButtonE;
		private System.Windows.Forms.ToolBarButton toolBarButtonPi;
		/// <summary>
		/// Images shared by toolBarScratchPad and toolBarOperators; the ImageIndex values set in
		/// InitializeComponent point into this one list.
		/// </summary>
		private System.Windows.Forms.ImageList imageListScratchPad;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeparatorExtra;
		/// <summary>
		/// Shares menuItemNew_Click with menuItemNew and carries the same Ctrl+N shortcut.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemNewWindow;
		private System.Windows.Forms.MenuItem menuItemCascade;
		private System.Windows.Forms.MenuItem menuItemTileHoriz;
		private System.Windows.Forms.MenuItem menuItemTileVert;
		private System.Windows.Forms.MenuItem menuItemHTMLPreview;
		private System.Windows.Forms.MenuItem menuItemSaveAs;
        /// <summary>
        /// HelpNamespace is a relative path, so the help file is looked up from the current
        /// directory; menuItemHelp_Click opens its table of contents.
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolBarButton toolBarButtonScratchpadSeparator3;
        private System.Windows.Forms.ToolBarButton toolBarButtonEvaluate;
		private System.Windows.Forms.ToolBarButton toolBarButtonFact;
		/// <summary>
		/// Operator toolbar: Var, separator, Funct, separator, (, ), =, +, -, *, /;
		/// toolBarOperators_ButtonClick inserts text for positions 0, 2 and 4 to 10.
		/// </summary>
		private System.Windows.Forms.ToolBar toolBarOperators;
        private System.Windows.Forms.ToolBarButton toolBarButtonVar;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeparator;
        private System.Windows.Forms.ToolBarButton toolBarButtonFunct;
        private System.Windows.Forms.ToolBarButton toolBarButton2Separator;
        private System.Windows.Forms.ToolBarButton toolBarButtonOpenPar;
        private System.Windows.Forms.ToolBarButton toolBarButtonClosePar;
        private System.Windows.Forms.ToolBarButton toolBarButtonPlus;
        private System.Windows.Forms.ToolBarButton toolBarButtonMinus;
		private System.Windows.Forms.ToolBarButton toolBarButtonMultiply;
        private System.Windows.Forms.ToolBarButton toolBarButtonDivide;
        private System.Windows.Forms.MenuItem menuItemOperatorToolbar;
		private System.Windows.Forms.ToolBarButton toolBarButtonDegRad;
		private System.Windows.Forms.ToolBarButton toolBarButtonRadDeg;
		private System.Windows.Forms.ToolBarButton toolBarButtonEquals;
		/// <summary>
		/// Container that owns the image lists and tooltip, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Opens one blank document at start-up so the user can type at once; the body repeats
		/// menuItemNew_Click.
		/// </summary>
		public FormParent()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
			try
			{
				FormChild child = new FormChild();
				child.MdiParent = this;
				child.Show();
				// A child now exists, so the commands that need one are switched on.
				enableMenuAndToolbarItems();
			}
			catch(FileNotFoundException e)
			{
				string message;
				// When the missing file's name equals RichTextBoxPrintCtrl, the message asks for
				// that dll in the application folder; any other name gets a general message.
				if(e.FileName == "RichTextBoxPrintCtrl")
				{
					message = "You need the file " + e.FileName + ".dll located inside the application's folder" +
						" in order for the program to work.\n Please place the file inside the Algebrapad" +
						" or Algebrapad Beta folder.";
				}
					else
				{
					message = "The system couldn't find the file " + e.FileName + 
						"\nPlease inform the author of this error and the circumstances surrounding it at" +
						" developer@mail.example.";
				}
					
				MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception e)
			{
				// Any other failure only shows the exception text; the main window still opens,
				// without a document.
				MessageBox.Show(e.Message);
			}
		}
			
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true for an explicit Dispose call; only then are the managed components
			// released before the base class cleans up.
			if(disposing)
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
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormParent));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemNew = new System.Windows.Forms.MenuItem();
            this.menuItemOpen = new System.Windows.Forms.MenuItem();
            this.menuItemSave = new System.Windows.Forms.MenuItem();
            this.menuItemSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItemClose = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemNormalToolbar = new System.Windows.Forms.MenuItem();
            this.menuItemViewPalette = new System.Windows.Forms.MenuItem();
            this.menuItemOperatorToolbar = new System.Windows.Forms.MenuItem();
            this.menuItemHTMLPreview = new System.Windows.Forms.MenuItem();
            this.menuItemWindow = new System.Windows.Forms.MenuItem();
            this.menuItemNewWindow = new System.Windows.Forms.MenuItem();
            this.menuItemCascade = new System.Windows.Forms.MenuItem();
            this.menuItemTileHoriz = new System.Windows.Forms.MenuItem();
            this.menuItemTileVert = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolBarNormal = new System.Windows.Forms.ToolBar();
            this.toolBarButtonNew = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonOpen = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSave = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPrintPreview = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPrint = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonUndo = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonRedo = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonBold = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonUnderline = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonItalic = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonBullet = new System.Windows.Forms.ToolBarButton();
            this.imageListParent = new System.Windows.Forms.ImageList(this.components);
            this.toolTipParent = new System.Windows.Forms.ToolTip(this.components);
            this.toolBarScratchPad = new System.Windows.Forms.ToolBar();
            this.toolBarButtonEvaluate = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonScratchpadSeparator3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSquared = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSquareRoot = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonExponent = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonNaturalLog = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonE = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonLog10 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonLogBase = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonScratchpadSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparatorExtra = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPi = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSin = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonCos = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonTan = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonASin = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonACos = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonATan = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonScratchpadSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSum = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonFact = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonDegRad = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonRadDeg = new System.Windows.Forms.ToolBarButton();
            this.imageListScratchPad = new System.Windows.Forms.ImageList(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.toolBarOperators = new System.Windows.Forms.ToolBar();
            this.toolBarButtonVar = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonFunct = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2Separator = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonOpenPar = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonClosePar = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPlus = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonMinus = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonMultiply = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonDivide = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonEquals = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemWindow,
            this.menuItem6});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNew,
            this.menuItemOpen,
            this.menuItemSave,
            this.menuItemSaveAs,
            this.menuItemClose,
            this.menuItem11,
            this.menuItemExit});
            this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemFile.Text = "&File";
            this.menuItemFile.Popup += new System.EventHandler(this.menuItemFile_Popup);
            this.menuItemFile.Click += new System.EventHandler(this.menuItemFile_Click);
            // 
            // menuItemNew
            // 
            this.menuItemNew.Index = 0;
            this.menuItemNew.MergeOrder = 1;
            this.menuItemNew.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuItemNew.Text = "&New";
            this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
            // 
            // menuItemOpen
            // 
            this.menuItemOpen.Index = 1;
            this.menuItemOpen.MergeOrder = 2;
            this.menuItemOpen.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuItemOpen.Text = "&Open";
            this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Index = 2;
            this.menuItemSave.MergeOrder = 3;
            this.menuItemSave.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuItemSave.Text = "&Save";
            this.menuItemSave.Popup += new System.EventHandler(this.menuItemSave_Popup);
            this.menuItemSave.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemSave_DrawItem);
            this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Index = 3;
            this.menuItemSaveAs.MergeOrder = 4;
            this.menuItemSaveAs.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemSaveAs.Text = "Save &As...";
            this.menuItemSaveAs.Click += new System.EventHandler(this.menuItemSaveAs_Click);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Index = 4;
            this.menuItemClose.MergeOrder = 5;
            this.menuItemClose.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemClose.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
            this.menuItemClose.Text = "&Close";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 5;
            this.menuItem11.MergeOrder = 6;
            this.menuItem11.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItem11.Text = "-";
            // 
            // menuItemExit
            // 
            this.menuItemExit.Index = 6;
            this.menuItemExit.MergeOrder = 11;
            this.menuItemExit.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemExit.Text = "E&xit";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNormalToolbar,
            this.menuItemViewPalette,
            this.menuItemOperatorToolbar,
            this.menuItemHTMLPreview});
            this.menuItemView.MergeOrder = 12;
            this.menuItemView.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemView.Text = "&View";
            this.menuItemView.Popup += new System.EventHandler(this.menuItemView_Popup);
            // 
            // menuItemNormalToolbar
            // 
            this.menuItemNormalToolbar.Checked = true;
            this.menuItemNormalToolbar.Index = 0;
            this.menuItemNormalToolbar.Text = "&Normal Toolbar";
            this.menuItemNormalToolbar.Click += new System.EventHandler(this.menuItemNormalToolbar_Click);
            // 
            // menuItemViewPalette
            // 
            this.menuItemViewPalette.Checked = true;
            this.menuItemViewPalette.Index = 1;
            this.menuItemViewPalette.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.menuItemViewPalette.Text = "&Expression Toolbar";
            this.menuItemViewPalette.Click += new System.EventHandler(this.menuItemViewPalette_Click);
            // 
            // menuItemOperatorToolbar
            // 
            this.menuItemOperatorToolbar.Checked = true;
            this.menuItemOperatorToolbar.Index = 2;
            this.menuItemOperatorToolbar.Text = "&Operator Toolbar";
            this.menuItemOperatorToolbar.Click += new System.EventHandler(this.menuItemOperatorToolbar_Click);
            // 
            // menuItemHTMLPreview
            // 
            this.menuItemHTMLPreview.Index = 3;
            this.menuItemHTMLPreview.Text = "&HTML Preview";
            this.menuItemHTMLPreview.Click += new System.EventHandler(this.menuItemHTMLPreview_Click);
            // 
            // menuItemWindow
            // 
            this.menuItemWindow.Index = 2;
            this.menuItemWindow.MdiList = true;
            this.menuItemWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNewWindow,
            this.menuItemCascade,
            this.menuItemTileHoriz,
            this.menuItemTileVert});
            this.menuItemWindow.MergeOrder = 14;
            this.menuItemWindow.Text = "&Window";
            this.menuItemWindow.Popup += new System.EventHandler(this.menuItemWindow_Popup);
            // 
            // menuItemNewWindow
            // 
            this.menuItemNewWindow.Index = 0;
            this.menuItemNewWindow.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuItemNewWindow.Text = "&New Window";
            this.menuItemNewWindow.Click += new System.EventHandler(this.menuItemNew_Click);
            // 
            // menuItemCascade
            // 
            this.menuItemCascade.Index = 1;
            this.menuItemCascade.Text = "&Cascade";
            this.menuItemCascade.Click += new System.EventHandler(this.menuItemArrangeAll_Click);
            // 
            // menuItemTileHoriz
            // 
            this.menuItemTileHoriz.Index = 2;
            this.menuItemTileHoriz.Text = "Tile &Horizontal";
            this.menuItemTileHoriz.Click += new System.EventHandler(this.menuItemTileHoriz_Click);
            // 
            // menuItemTileVert
            // 
            this.menuItemTileVert.Index = 3;
            this.menuItemTileVert.Text = "Tile &Vertical";
            this.menuItemTileVert.Click += new System.EventHandler(this.menuItemTileVert_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 3;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelp,
            this.menuItemAbout});
            this.menuItem6.MergeOrder = 15;
            this.menuItem6.Text = "&Help";
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 0;
            this.menuItemHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.menuItemHelp.Text = "Algebrapad &Help";
            this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Index = 1;
            this.menuItemAbout.Text = "&About Algebrapad";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 345);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(496, 16);
            this.statusBar.TabIndex = 0;
            this.statusBar.Text = "Ready";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Text files (*.txt)|*.txt|Rich Text Files (*.rtf)|*.rtf|HTML Files (*.htm;*.html" +
                ")|*.htm;*.html;\"";
            this.openFileDialog1.Title = "Open File";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Text files (*.txt)|*.txt|Rich Text Files (*.rtf)|*.rtf|HTML Files without imag" +
                "es (*.html)|*.html|HTM Files without images (*.htm)|*.htm;\"";
            this.saveFileDialog1.Title = "Save File";
            // 
            // toolBarNormal
            // 
            this.toolBarNormal.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonNew,
            this.toolBarButtonOpen,
            this.toolBarButtonSave,
            this.toolBarButtonSeparator1,
            this.toolBarButtonPrintPreview,
            this.toolBarButtonPrint,
            this.toolBarButtonSeparator2,
            this.toolBarButtonUndo,
            this.toolBarButtonRedo,
            this.toolBarButtonSeparator3,
            this.toolBarButtonBold,
            this.toolBarButtonUnderline,
            this.toolBarButtonItalic,
            this.toolBarButtonBullet});
            this.toolBarNormal.ButtonSize = new System.Drawing.Size(24, 24);
            this.toolBarNormal.DropDownArrows = true;
            this.helpProvider.SetHelpKeyword(this.toolBarNormal, "");
            this.helpProvider.SetHelpNavigator(this.toolBarNormal, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.toolBarNormal.ImageList = this.imageListParent;
            this.toolBarNormal.Location = new System.Drawing.Point(0, 0);
            this.toolBarNormal.Name = "toolBarNormal";
            this.helpProvider.SetShowHelp(this.toolBarNormal, true);
            this.toolBarNormal.ShowToolTips = true;
            this.toolBarNormal.Size = new System.Drawing.Size(496, 30);
            this.toolBarNormal.TabIndex = 2;
            this.toolBarNormal.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarNormal_ButtonClick);
            // 
            // toolBarButtonNew
            // 
            this.toolBarButtonNew.ImageIndex = 0;
            this.toolBarButtonNew.ToolTipText = "New File";
            // 
            // toolBarButtonOpen
            // 
            this.toolBarButtonOpen.ImageIndex = 4;
            this.toolBarButtonOpen.ToolTipText = "Open file";
            // 
            // toolBarButtonSave
            // 
            this.toolBarButtonSave.Enabled = false;
            this.toolBarButtonSave.ImageIndex = 7;
            this.toolBarButtonSave.ToolTipText = "Save File";
            // 
            // toolBarButtonSeparator1
            // 
            this.toolBarButtonSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonPrintPreview
            // 
            this.toolBarButtonPrintPreview.Enabled = false;
            this.toolBarButtonPrintPreview.ImageIndex = 9;
            this.toolBarButtonPrintPreview.ToolTipText = "Print preview";
            // 
            // toolBarButtonPrint
            // 
            this.toolBarButtonPrint.Enabled = false;
            this.toolBarButtonPrint.ImageIndex = 8;
            this.toolBarButtonPrint.ToolTipText = "Print page";
            // 
            // toolBarButtonSeparator2
            // 
            this.toolBarButtonSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonUndo
            // 
            this.toolBarButtonUndo.Enabled = false;
            this.toolBarButtonUndo.ImageIndex = 10;
            this.toolBarButtonUndo.ToolTipText = "Undo previous action";
            // 
            // toolBarButtonRedo
            // 
            this.toolBarButtonRedo.Enabled = false;
            this.toolBarButtonRedo.ImageIndex = 11;
            this.toolBarButtonRedo.ToolTipText = "Redo previous action";
            // 
            // toolBarButtonSeparator3
            // 
            this.toolBarButtonSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonBold
            // 
            this.toolBarButtonBold.ToolTipText = "Bold text";
            this.toolBarButtonBold.Visible = false;
            // 
            // toolBarButtonUnderline
            // 
            this.toolBarButtonUnderline.ToolTipText = "Underline text";
            this.toolBarButtonUnderline.Visible = false;
            // 
            // toolBarButtonItalic
            // 
            this.toolBarButtonItalic.ToolTipText = "Italicize text";
            this.toolBarButtonItalic.Visible = false;
            // 
            // toolBarButtonBullet
            // 
            this.toolBarButtonBullet.ToolTipText = "Bullet text";
            this.toolBarButtonBullet.Visible = false;
            // 
            // imageListParent
            // 
            this.imageListParent.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListParent.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListParent.ImageStream")));
            this.imageListParent.TransparentColor = System.Drawing.Color.Red;
            // 
            // toolBarScratchPad
            // 
            this.toolBarScratchPad.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonEvaluate,
            this.toolBarButtonScratchpadSeparator3,
            this.toolBarButtonSquared,
            this.toolBarButtonSquareRoot,
            this.toolBarButtonExponent,
            this.toolBarButtonNaturalLog,
            this.toolBarButtonE,
            this.toolBarButtonLog10,
            this.toolBarButtonLogBase,
            this.toolBarButtonScratchpadSeparator1,
            this.toolBarButtonSeparatorExtra,
            this.toolBarButtonPi,
            this.toolBarButtonSin,
            this.toolBarButtonCos,
            this.toolBarButtonTan,
            this.toolBarButtonASin,
            this.toolBarButtonACos,
            this.toolBarButtonATan,
            this.toolBarButtonScratchpadSeparator2,
            this.toolBarButtonSum,
            this.toolBarButtonFact,
            this.toolBarButtonDegRad,
            this.toolBarButtonRadDeg});
            this.toolBarScratchPad.ButtonSize = new System.Drawing.Size(24, 24);
            this.toolBarScratchPad.DropDownArrows = true;
            this.helpProvider.SetHelpNavigator(this.toolBarScratchPad, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.toolBarScratchPad.ImageList = this.imageListScratchPad;
            this.toolBarScratchPad.Location = new System.Drawing.Point(0, 30);
            this.toolBarScratchPad.Name = "toolBarScratchPad";
            this.helpProvider.SetShowHelp(this.toolBarScratchPad, true);
            this.toolBarScratchPad.ShowToolTips = true;
            this.toolBarScratchPad.Size = new System.Drawing.Size(496, 30);
            this.toolBarScratchPad.TabIndex = 4;
            this.toolBarScratchPad.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarScratchPad_ButtonClick);
            // 
            // toolBarButtonEvaluate
            // 
            this.toolBarButtonEvaluate.Enabled = false;
            this.toolBarButtonEvaluate.ImageIndex = 15;
            this.toolBarButtonEvaluate.ToolTipText = "Evaluate everything on page";
            // 
            // toolBarButtonScratchpadSeparator3
            // 
            this.toolBarButtonScratchpadSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonSquared
            // 
            this.toolBarButtonSquared.Enabled = false;
            this.toolBarButtonSquared.ImageIndex = 0;
            this.toolBarButtonSquared.ToolTipText = "Squares the current value";
            // 
            // toolBarButtonSquareRoot
            // 
            this.toolBarButtonSquareRoot.Enabled = false;
            this.toolBarButtonSquareRoot.ImageIndex = 1;
            this.toolBarButtonSquareRoot.ToolTipText = "Insert square root";
            // 
            // toolBarButtonExponent
            // 
            this.toolBarButtonExponent.Enabled = false;
            this.toolBarButtonExponent.ImageIndex = 2;
            this.toolBarButtonExponent.ToolTipText = "Raises the current value to the exponent";
            // 
            // toolBarButtonNaturalLog
            // 
            this.toolBarButtonNaturalLog.Enabled = false;
            this.toolBarButtonNaturalLog.ImageIndex = 3;
            this.toolBarButtonNaturalLog.ToolTipText = "Insert natural log";
            // 
            // toolBarButtonE
            // 
            this.toolBarButtonE.Enabled = false;
            this.toolBarButtonE.ImageIndex = 4;
            this.toolBarButtonE.ToolTipText = "Insert natural constant e";
            // 
            // toolBarButtonLog10
            // 
            this.toolBarButtonLog10.Enabled = false;
            this.toolBarButtonLog10.ImageIndex = 5;
            this.toolBarButtonLog10.ToolTipText = "Insert log base 10";
            // 
            // toolBarButtonLogBase
            // 
            this.toolBarButtonLogBase.Enabled = false;
            this.toolBarButtonLogBase.ImageIndex = 6;
            this.toolBarButtonLogBase.ToolTipText = "Log(Expresson, Base)";
            // 
            // toolBarButtonScratchpadSeparator1
            // 
            this.toolBarButtonScratchpadSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonSeparatorExtra
            // 
            this.toolBarButtonSeparatorExtra.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonPi
            // 
            this.toolBarButtonPi.Enabled = false;
            this.toolBarButtonPi.ImageIndex = 7;
            this.toolBarButtonPi.ToolTipText = "Insert constant pi";
            // 
            // toolBarButtonSin
            // 
            this.toolBarButtonSin.Enabled = false;
            this.toolBarButtonSin.ImageIndex = 8;
            this.toolBarButtonSin.ToolTipText = "Insert sine function";
            // 
            // toolBarButtonCos
            // 
            this.toolBarButtonCos.Enabled = false;
            this.toolBarButtonCos.ImageIndex = 9;
            this.toolBarButtonCos.ToolTipText = "Insert cosine function";
            // 
            // toolBarButtonTan
            // 
            this.toolBarButtonTan.Enabled = false;
            this.toolBarButtonTan.ImageIndex = 10;
            this.toolBarButtonTan.ToolTipText = "Insert tangent function";
            // 
            // toolBarButtonASin
            // 
            this.toolBarButtonASin.Enabled = false;
            this.toolBarButtonASin.ImageIndex = 11;
            this.toolBarButtonASin.ToolTipText = "Insert arcsine [inverse sine]";
            // 
            // toolBarButtonACos
            // 
            this.toolBarButtonACos.Enabled = false;
            this.toolBarButtonACos.ImageIndex = 12;
            this.toolBarButtonACos.ToolTipText = "Insert arccos [inverse cosine]";
            // 
            // toolBarButtonATan
            // 
            this.toolBarButtonATan.Enabled = false;
            this.toolBarButtonATan.ImageIndex = 13;
            this.toolBarButtonATan.ToolTipText = "Insert arctan [inverse tangent]";
            // 
            // toolBarButtonScratchpadSeparator2
            // 
            this.toolBarButtonScratchpadSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonSum
            // 
            this.toolBarButtonSum.Enabled = false;
            this.toolBarButtonSum.ImageIndex = 14;
            this.toolBarButtonSum.ToolTipText = "Sum of expression";
            // 
            // toolBarButtonFact
            // 
            this.toolBarButtonFact.Enabled = false;
            this.toolBarButtonFact.ImageIndex = 16;
            this.toolBarButtonFact.ToolTipText = "Factorial of an integer";
            // 
            // toolBarButtonDegRad
            // 
            this.toolBarButtonDegRad.Enabled = false;
            this.toolBarButtonDegRad.ImageIndex = 25;
            this.toolBarButtonDegRad.ToolTipText = "Convert from degrees to radians";
            // 
            // toolBarButtonRadDeg
            // 
            this.toolBarButtonRadDeg.Enabled = false;
            this.toolBarButtonRadDeg.ImageIndex = 26;
            this.toolBarButtonRadDeg.ToolTipText = "Convert from radians to degrees";
            // 
            // imageListScratchPad
            // 
            this.imageListScratchPad.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListScratchPad.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListScratchPad.ImageStream")));
            this.imageListScratchPad.TransparentColor = System.Drawing.Color.Red;
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "help\\ScratchpadHelp.chm";
            // 
            // toolBarOperators
            // 
            this.toolBarOperators.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonVar,
            this.toolBarButtonSeparator,
            this.toolBarButtonFunct,
            this.toolBarButton2Separator,
            this.toolBarButtonOpenPar,
            this.toolBarButtonClosePar,
            this.toolBarButtonEquals,
            this.toolBarButtonPlus,
            this.toolBarButtonMinus,
            this.toolBarButtonMultiply,
            this.toolBarButtonDivide});
            this.toolBarOperators.ButtonSize = new System.Drawing.Size(24, 24);
            this.toolBarOperators.DropDownArrows = true;
            this.helpProvider.SetHelpNavigator(this.toolBarOperators, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.toolBarOperators.ImageList = this.imageListScratchPad;
            this.toolBarOperators.Location = new System.Drawing.Point(0, 60);
            this.toolBarOperators.Name = "toolBarOperators";
            this.helpProvider.SetShowHelp(this.toolBarOperators, true);
            this.toolBarOperators.ShowToolTips = true;
            this.toolBarOperators.Size = new System.Drawing.Size(496, 30);
            this.toolBarOperators.TabIndex = 6;
            this.toolBarOperators.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarOperators_ButtonClick);
            // 
            // toolBarButtonVar
            // 
            this.toolBarButtonVar.Enabled = false;
            this.toolBarButtonVar.ImageIndex = 17;
            this.toolBarButtonVar.ToolTipText = "Insert variable declaration";
            // 
            // toolBarButtonSeparator
            // 
            this.toolBarButtonSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonFunct
            // 
            this.toolBarButtonFunct.Enabled = false;
            this.toolBarButtonFunct.ImageIndex = 18;
            this.toolBarButtonFunct.ToolTipText = "Insert function declaration";
            // 
            // toolBarButton2Separator
            // 
            this.toolBarButton2Separator.Enabled = false;
            this.toolBarButton2Separator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonOpenPar
            // 
            this.toolBarButtonOpenPar.Enabled = false;
            this.toolBarButtonOpenPar.ImageIndex = 19;
            this.toolBarButtonOpenPar.ToolTipText = "Insert open parentheses";
            // 
            // toolBarButtonClosePar
            // 
            this.toolBarButtonClosePar.Enabled = false;
            this.toolBarButtonClosePar.ImageIndex = 20;
            this.toolBarButtonClosePar.ToolTipText = "Insert closed parentheses";
            // 
            // toolBarButtonPlus
            // 
            this.toolBarButtonPlus.Enabled = false;
            this.toolBarButtonPlus.ImageIndex = 21;
            this.toolBarButtonPlus.ToolTipText = "Insert plus operator";
            // 
            // toolBarButtonMinus
            // 
            this.toolBarButtonMinus.Enabled = false;
            this.toolBarButtonMinus.ImageIndex = 22;
            this.toolBarButtonMinus.ToolTipText = "Insert minus operator";
            // 
            // toolBarButtonMultiply
            // 
            this.toolBarButtonMultiply.Enabled = false;
            this.toolBarButtonMultiply.ImageIndex = 23;
            this.toolBarButtonMultiply.ToolTipText = "Insert multiplication operator";
            // 
            // toolBarButtonDivide
            // 
            this.toolBarButtonDivide.Enabled = false;
            this.toolBarButtonDivide.ImageIndex = 24;
            this.toolBarButtonDivide.ToolTipText = "Insert division operator";
            // 
            // toolBarButtonEquals
            // 
            this.toolBarButtonEquals.Enabled = false;
            this.toolBarButtonEquals.ImageIndex = 27;
            this.toolBarButtonEquals.ToolTipText = "Insert equals sign";
            // 
            // FormParent
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 361);
            this.Controls.Add(this.toolBarOperators);
            this.Controls.Add(this.toolBarScratchPad);
            this.Controls.Add(this.toolBarNormal);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mainMenu1;
            this.Name = "FormParent";
            this.Text = "Algebrapad (Beta Version)";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormParent_Closing);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// An exception that escapes the message loop lands here; after the message box Main
			// returns and the process ends.
			try
			{
				Application.Run(new FormParent());
			}
			catch(Exception e   )
			{
				// Only e.Message is appended, not the stack trace.
				string message = "Algebrapad has just experienced an exception. We apologize for the interruption. Please inform the developer at:\n\n" + 
					"developer@mail.example\n\nPlease include the text below this message, your" + 
					" operating system, as well as the circumstances that led to the exception.\n\n\n" +
					e.Message;
				MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Serves File &gt; New, Window &gt; New Window and toolbar button 0; each call opens one
		/// more blank child.
		/// </summary>
		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				FormChild child = new FormChild();
				child.MdiParent = this;
				child.Show();
				enableMenuAndToolbarItems();
			}
			catch(FileNotFoundException e3)
			{
				string message;
				// Same missing-file handling as the constructor.
				if(e3.FileName == "RichTextBoxPrintCtrl")
				{
					message = "You need the file " + e3.FileName + ".dll located inside the application's folder" +
						" in order for the program to work.\n Please place the file inside the Algebrapad" +
						" or Algebrapad Beta folder.";
				}
				else
				{
					message = "The system couldn't find the file " + e3.FileName + 
						"\nPlease inform the author of this error and the circumstances surrounding it at" +
						" developer@mail.example.";
				}
				
				MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception e2)
			{
				MessageBox.Show(e2.Message);
			}
		}

		/// <summary>
		/// Toggles the math toolbar and keeps the check mark equal to its visibility; both start as
		/// shown and checked.
		/// </summary>
		private void menuItemViewPalette_Click(object sender, System.EventArgs e)
		{
			if(menuItemViewPalette.Checked)
			{
				toolBarScratchPad.Visible = false;
				menuItemViewPalette.Checked = false;
			}
			else
			{
				toolBarScratchPad.Visible = true;
				menuItemViewPalette.Checked = true;
			}
		}

		/// <summary>
		/// Same toggle for the file and edit toolbar.
		/// </summary>
		private void menuItemNormalToolbar_Click(object sender, System.EventArgs e)
		{
			if(menuItemNormalToolbar.Checked)
			{
				toolBarNormal.Visible = false;
				menuItemNormalToolbar.Checked = false;
			}
			else
			{
				toolBarNormal.Visible = true;
				menuItemNormalToolbar.Checked = true;
			}
		}

		/// <summary>
		/// Maps the button's position in toolBarNormal.Buttons to an action: 0 to 2 go to this
		/// form's file handlers, while 4, 5, 7 and 8 go to the active child's print preview, print,
		/// undo and redo; separators and the hidden positions 10 to 13 have no case and do nothing.
		/// </summary>
		private void toolBarNormal_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(toolBarNormal.Buttons.IndexOf(e.Button))
			{
				case 0:
				{
					// ToolBarButtonClickEventArgs derives from EventArgs, so it can be passed
					// straight to the menu handlers.
					menuItemNew_Click(sender, e);
					break;
				}
				case 1:
				{
					menuItemOpen_Click(sender, e);
					break;
				}
				case 2:
				{
					menuItemSave_Click(sender, e);
					break;
				}
				case 4:
				{
					
					// With no active document the click is ignored.
					if(this.ActiveMdiChild != null)
					{
						FormChild activeChild = (FormChild)this.ActiveMdiChild;
						activeChild.menuItemPrintPreview_Click(sender, e);
					}
					break;
				}
				case 5:
				{
					if(this.ActiveMdiChild != null)
					{
						FormChild activeChild = (FormChild)this.ActiveMdiChild;
						activeChild.menuItemPrint_Click(sender, e);
					}
					break;
				}
				case 7:
				{
					if(this.ActiveMdiChild != null)
					{
						FormChild activeChild = (FormChild)this.ActiveMdiChild;
						activeChild.menuItemUndo_Click(sender, e);
					}
					break;
				}
				case 8:
				{
					if(this.ActiveMdiChild != null)
					{
						FormChild activeChild = (FormChild)this.ActiveMdiChild;
						activeChild.menuItemRedo_Click(sender, e);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Opens a file into a new child, choosing the reader by the dialog's filter index rather
		/// than the file's extension; a .txt file picked while the Rich Text filter is selected is
		/// loaded as RTF.
		/// </summary>
		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
					// If that exact path is already open, its window is brought forward instead of
					// opening a second copy; findFileMatch compares paths as exact strings.
					int fileNumber = findFileMatch(this, openFileDialog1.FileName);
					if(fileNumber >= 0)
					{
						MdiChildren[fileNumber].Activate();
						return;
					}

				switch(openFileDialog1.FilterIndex)
				{
					
					// Plain text: the child is shown first, then the file is loaded into its
					// rTBInput.
					case 1:
						try
						{
							FormChild txtChild = new FormChild();
							txtChild.MdiParent = this;
							txtChild.Show();
							txtChild.rTBInput.LoadFile(openFileDialog1.FileName, 
								RichTextBoxStreamType.PlainText);
							string txtTitle = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
							txtChild.Text = txtTitle;
							// filePath ties the window to the file for later saves and for
							// findFileMatch, and textModified is cleared after the load so the
							// fresh file counts as unchanged.
							txtChild.filePath = openFileDialog1.FileName;
							txtChild.textModified = false;
							enableMenuAndToolbarItems();
						}
						catch(Exception openException0)
						{
							string message = "The program was unable to open the file.";
							string s1 = message + openException0.ToString();
							MessageBox.Show(s1, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						break;
					
					// Rich text: the same steps as case 1 with the RTF stream type.
					case 2:
						try
						{
							FormChild rtfChild = new FormChild();
							rtfChild.MdiParent = this;
							rtfChild.Show();
							rtfChild.rTBInput.LoadFile(openFileDialog1.FileName,  
								RichTextBoxStreamType.RichText);
							string nTitle = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
							rtfChild.Text = nTitle;
							rtfChild.filePath = openFileDialog1.FileName;
							rtfChild.textModified = false;
							enableMenuAndToolbarItems();
						}
						catch(Exception openException0)
						{
							string message = "The program was unable to open the file.";
							string sMessage = message + openException0.ToString();
							MessageBox.Show(sMessage, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						break;
				
					// HTML: lines are read into original, which starts with 4000 slots and grows
					// inside openHTMLFile.
					case 3:
						string[] original = new string[4000];
						char[] HTMLChars = new char[8000];
						int LinesUsed = 0;
						try
						{
							LinesUsed = openHTMLFile(ref HTMLChars, ref original, openFileDialog1.FileName);
							// A file with no lines is reported through the same catch and message
							// box as a read error.
							if(LinesUsed <= 0)
							{
								throw (new Exception("The file contains no intelligible lines of data."));
							}
						}
						catch (Exception openException1)
						{
							string message = "The program was unable to open the file.";
							string o1 = message + openException1.ToString();
							MessageBox.Show(o1, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
							// break leaves the switch, so no child is opened when reading fails.
							break;
						}
						// Trimmed to the lines actually read, so htmlToTextConverter sees no
						// trailing null slots.
						string[] orgTextInput = new string[LinesUsed];
						string[] outTextInput = new string[LinesUsed];
						copyStringArray(original, 0, ref orgTextInput, 0, LinesUsed);

						int size = outTextInput.Length;
						// size goes in as the line count and comes back as the number of text
						// lines left once the lines that held only page tags are dropped.
						htmlToTextConverter(orgTextInput, ref outTextInput, ref size);

						string[] textInput = new string[size];
						// Copies just those lines so the editor gets no empty lines at the end.
						copyStringArray(outTextInput, 0, ref textInput, 0, size);
					
						FormChild child = new FormChild();
						child.MdiParent = this;
						child.Show();
						// The converted lines are set directly, so the child holds plain text with
						// pow calls, not HTML.
						child.rTBInput.Lines = textInput;
						string title = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
						child.Text = title;
						child.filePath = openFileDialog1.FileName;
						child.textModified = false;
						enableMenuAndToolbarItems();
						break;
				}

			}
		}
		
		/// <summary>
		/// Bound to the Cascade menu item.
		/// </summary>
		private void menuItemArrangeAll_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.Cascade);
		}

		private void menuItemTileHoriz_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void menuItemTileVert_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileVertical);
		}

		/// <summary>
		/// Forwards each math button to the matching handler on the active child; positions 1, 9,
		/// 10 and 18 are separators and have no case.
		/// </summary>
		private void toolBarScratchPad_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            // Without a document the click is ignored, so the cast below only runs when there is a
            // child.
            if (this.ActiveMdiChild == null) return;
			FormChild activeChild = (FormChild)this.ActiveMdiChild;

			switch(toolBarScratchPad.Buttons.IndexOf(e.Button))
			{
				case 0:
					activeChild.menuItemEvaluate_Click(sender, e);
					break;

				case 2:
					activeChild.menuItemSquare_Click(sender, e);
					break;

				case 3:
					activeChild.menuItemSquareRoot_Click(sender, e);
					break;

				case 4:
					activeChild.menuItemExponent_Click(sender, e);
					break;

				case 5:
					activeChild.menuItemNatLog_Click(sender, e);
					break;

				case 6:
					activeChild.menuItemNatConst_Click(sender, e);
					break;

				case 7:
					activeChild.menuItemLog10_Click(sender, e);
					break;

				case 8:
					activeChild.menuItemLogAnyBase_Click(sender, e);
					break;

				case 11:
					activeChild.menuItemPiConst_Click(sender, e);
					break;

				case 12:
					activeChild.menuItemSin_Click(sender, e);
					break;

				case 13:
					activeChild.menuItemCos_Click(sender, e);
					break;

				case 14:
					activeChild.menuItemTan_Click(sender, e);
					break;

				case 15:
					activeChild.menuItemArcSin_Click(sender, e);
					break;

				case 16:
					activeChild.menuItemArcCos_Click(sender, e);
					break;

				case 17:
					activeChild.menuItemArcTan_Click(sender, e);
					break;

				case 19:
					activeChild.menuItemSum_Click(sender, e);
					break;

				case 20:
					activeChild.menuItemFactorial_Click(sender, e);
					break;

				case 21:
					activeChild.menuItemDegRad_Click(sender, e);
					break;

				case 22:
					activeChild.menuItemRadDeg_Click(sender, e);
					break;
			}
		}

		/// <summary>
		/// Builds an HTML page from the editor lines, appending to HTML rather than replacing it,
		/// so callers pass an empty string. Each pow(base,exponent) becomes
		/// base&lt;sup&gt;exponent&lt;/sup&gt;, pi becomes the &amp;pi; entity, and asin, acos and
		/// atan become sin, cos and tan with a -1 superscript. Every line after the first is
		/// prefixed with a newline and &lt;br&gt; so the page keeps the editor's line breaks.
		/// </summary>
		private void textToHTMLConverter(string[] Text, ref string HTML)
		{
			HTML += "<html>\n<body>\n";

			for(int i = 0; i < Text.Length; i++)
			{
				string tempText = Text[i];
				if(i > 0)
				{
					tempText = tempText.Insert(0,"\n<br>");
				}


				// Each pass converts the first pow( still in the line, until none remain or one is
				// incomplete.
				while(tempText.IndexOf("pow(") >= 0)
				{
					bool hasTwoSups = false;
					bool startsWithManySups = false;

					// The last ')' of the whole line is the first guess for the end of this pow.
					int supPowPos = tempText.IndexOf("pow(");
					int supPowClosedWithSubChar = tempText.LastIndexOf(")");
					int tempPowClosedWithSubChar = supPowClosedWithSubChar;
					// With no comma after pow( or no ')' after it, the loop stops and the
					// remaining pow( text is written out unchanged.
					if(tempText.IndexOf(",", supPowPos) < 0 || supPowClosedWithSubChar < supPowPos)
					{
						break;		// not a whole pow(,): the rest stays as it is
					}

					// While another pow( lies between this one and the guessed end, the end moves
					// back to the previous ')' so the nested call is left for a later pass.
					while(tempText.IndexOf("pow(", (supPowPos + 4), supPowClosedWithSubChar - (supPowPos + 4)) >= 0)
					{
						tempPowClosedWithSubChar = supPowClosedWithSubChar;
						// The start tempPowClosedWithSubChar - 1 with that same count searches
						// every index from just before the old end down to 1.
						supPowClosedWithSubChar = tempText.LastIndexOf(")", tempPowClosedWithSubChar - 1, tempPowClosedWithSubChar - 1);

						// When no earlier ')' follows this pow(, the nesting decides the shape: a
						// comma before the inner pow( puts the nested call in the exponent
						// (startsWithManySups), otherwise it is in the base (hasTwoSups).
						if((supPowClosedWithSubChar < 0) || (supPowClosedWithSubChar < supPowPos))
						{
							supPowClosedWithSubChar = tempPowClosedWithSubChar;
							
							int supPosForNextSup = tempText.IndexOf("pow(", (supPowPos + 4), supPowClosedWithSubChar - (supPowPos + 4));

							if(supPosForNextSup < 0)
							{
								break;
							}

							int commaBeforeNextPow = tempText.IndexOf(",", (supPowPos + 4), 
								(supPosForNextSup - (supPowPos + 4)));
							if(commaBeforeNextPow >= 0) // the second character is the exponential
							{
								startsWithManySups = true;
								break;
							}
							else
							{
								hasTwoSups = true;
								break;
							}
						}
					}

					// Normally all of 'pow(' is removed; with a nested pow in the base only 'pow'
					// goes and the '(' stays to group that base. Example: pow(pow(2,3),4) becomes
					// (pow(2,3),4) here and ends as (2<sup>3</sup>)<sup>4</sup>.
					if(!hasTwoSups)
					{	
						tempText = tempText.Remove(supPowPos, 4);
					}
					else
					{
						tempText = tempText.Remove(supPowPos, 3);
					}
					
					// The first comma from the old pow position separates base and exponent and
					// becomes the opening <sup>.
					int IndexComma = tempText.IndexOf(",", supPowPos);

					if(!startsWithManySups)
					{						
						tempText = tempText.Remove(IndexComma, 1);				
						tempText = tempText.Insert(IndexComma, "<sup>");
					}
					else
					{
						tempText = tempText.Remove(IndexComma, 1);				
						tempText = tempText.Insert(IndexComma, "<sup>");

					}
					// The first ')' after that comma closes the superscript; for pow(2,3) this
					// turns 2<sup>3) into 2<sup>3</sup>.
					int IndexClosedPar = tempText.IndexOf(")", IndexComma);

					// With a grouped base the ')' is kept to close the '(' left above, and </sup>
					// goes just before it.
					if(!hasTwoSups)
					{	
						tempText = tempText.Remove(IndexClosedPar, 1);
					}
					
						tempText = tempText.Insert(IndexClosedPar, "</sup>");

				}
				// These run on the whole line once the pow calls are done, replacing every
				// occurrence of the letters.
				tempText = tempText.Replace("pi", "&pi;");
				tempText = tempText.Replace("asin", "sin<sup>-1</sup>");
				tempText = tempText.Replace("acos", "cos<sup>-1</sup>");
				tempText = tempText.Replace("atan", "tan<sup>-1</sup>");
				HTML += tempText;
			}
			HTML += "\n</body>\n</html>";
		}

		/// <summary>
		/// Reverses textToHTMLConverter line by line: strips the page tags and &lt;br&gt;, turns
		/// &amp;pi; and the inverse-trig superscripts back into names, then has supToPow rebuild
		/// the pow calls. Lines left empty by the tag stripping are dropped, the others are packed
		/// in order into Text, and linesUsed returns how many there are.
		/// </summary>
		private void htmlToTextConverter(string[] HTML, ref string[] Text, ref int linesUsed)
		{
			// Temp refers to the same array as HTML, so the caller's array is changed in place.
			string[] Temp = HTML;

			int i = 0, linesUnused = 0;

			int LinesUsed = HTML.Length;

			for(i = 0; i < Temp.Length; i++)
			{
				// A null entry ends the conversion; entries after it are not converted.
				if(Temp[i] == null)
				{
					break;
				}
				Temp[i] = Temp[i].Replace("<html>", "");
				Temp[i] = Temp[i].Replace("<head>", "");
				Temp[i] = Temp[i].Replace("</head>", "");
				Temp[i] = Temp[i].Replace("<body>", "");
				// A line that held only opening tags counts in linesUnused.
				if(Temp[i] == "")
				{
					Temp[i] = null;		// a blank line is left out
					linesUnused++;
					continue;
				}

				Temp[i] = Temp[i].Replace("</body>", "");
				Temp[i] = Temp[i].Replace("</html>", "");
				// A line that held only closing tags lowers LinesUsed instead; both counts are
				// applied at the end.
				if(Temp[i] == "")
				{
					Temp[i] = null;
					LinesUsed--;
					continue;
				}
				Temp[i] = Temp[i].Replace("&pi;", "pi");

				// These undo the replacements textToHTMLConverter made for asin, acos and atan.
				Temp[i] = Temp[i].Replace("sin<sup>-1</sup>", "asin");
				Temp[i] = Temp[i].Replace("cos<sup>-1</sup>", "acos");
				Temp[i] = Temp[i].Replace("tan<sup>-1</sup>", "atan");
				Temp[i] = Temp[i].Replace("<br>", "");
				// Temp[i] is passed by ref, so supToPow writes the converted line back into the
				// array.
				supToPow(ref Temp[i]);
			}

            // Packs the non-null lines to the front of Text in their original order.
            int used = 0;
            for(i = 0; i < Temp.Length; i++)
            {
                if(Temp[i] != null)
                {
                    Text[used++] = Temp[i];		// the lines that are used, in order
                }
            }
            // Example: the five lines <html>, <body>, 2<sup>3</sup>, </body>, </html> give
            // linesUnused 2 and LinesUsed 3, so linesUsed is 1 and Text[0] is pow(2,3).
            linesUsed = LinesUsed - linesUnused;
		}

		/// <summary>
		/// Handles Save and toolbar button 2; a document that has no path yet goes through Save As
		/// instead.
		/// </summary>
		public void menuItemSave_Click(object sender, System.EventArgs e)
		{
            if (this.ActiveMdiChild == null) return;
			FormChild activeChild = (FormChild)this.ActiveMdiChild;

			if(activeChild.filePath == null || activeChild.filePath == "")
			{
				menuItemSaveAs_Click(sender, e);
				return;
			}

			// saveAnyFile shows its own error messages, so its bool result is not needed here.
			saveAnyFile(ref activeChild);
		}

		/// <summary>
		/// Writes the page text to destination, replacing any file already there; a StreamWriter
		/// opened by path writes UTF-8, and exceptions reach the callers' catch blocks.
		/// </summary>
		private void saveHTMLFile(string HTML, string destination)
		{
			StreamWriter outStream = new StreamWriter(destination);
			outStream.Write(HTML);
			// Close flushes the buffered text to the file.
			outStream.Close();
		}

		/// <summary>
		/// Reads every line of the file into HTML and returns the count; HTML is passed by ref so a
		/// grown array reaches the caller, and only the first count entries are filled.
		/// </summary>
		private int openHTMLFile(ref char[] HTMLChars, ref string[] HTML, string location)
		{
			int linesUsed = 0;
			string text;
			// A StreamReader opened by path reads UTF-8 unless the file starts with a byte-order
			// mark for another encoding.
			StreamReader HTMLlines = new StreamReader(location);

			while((text = HTMLlines.ReadLine()) != null)
			{
				// When full, the array doubles, e.g. from 4000 to 8000 slots on the 4001st line.
				if(linesUsed == HTML.Length)
				{
					Array.Resize(ref HTML, HTML.Length * 2);
				}
				HTML[linesUsed] = text;
				linesUsed++;
			}
			HTMLlines.Close();
			return linesUsed;
		}

		/// <summary>
		/// Appends each character of array to result in turn; result is extended, not replaced, so
		/// callers pass an empty string to get only the characters.
		/// </summary>
		private void charToString(char[] array, ref string result)
		{
			string temp = "";
			for(int i = 0; i < array.Length; i++)
			{
				temp = array[i].ToString();
				result += temp;
			}
		}
		/// <summary>
		/// Copies initial[begin] up to but not including initial[length] into target from begin2
		/// on, so length is an end index and equals the count only when begin is 0. Nothing is
		/// copied unless begin2 is below length. Example: begin 0, begin2 0, length 3 copies
		/// entries 0, 1 and 2.
		/// </summary>
		public void copyStringArray(string[] initial, int begin, ref string[] target, int begin2,int length)
		{
			if(begin2 < length)
			{
				for(int i = begin; i < length; i++)
				{
					target[begin2] = initial[i];
					begin2++;
				}
			}
			
		}

		/// <summary>
		/// Same copy rule as copyStringArray, for UserDefVar arrays.
		/// </summary>
		public void copyUserDefVarArray(UserDefVar[] initial, int begin, 
			ref UserDefVar[] target, int begin2,int length)
		{
			if(begin2 < length)
			{
				for(int i = begin; i < length; i++)
				{
					target[begin2] = initial[i];
					begin2++;
				}
			}
			
		}

		/// <summary>
		/// Converts the active document to HTML, writes it to one fixed file in the temp folder and
		/// opens it with whatever program the system associates with .html files; each preview
		/// overwrites the last.
		/// </summary>
		private void menuItemHTMLPreview_Click(object sender, System.EventArgs e)
		{
            if (this.ActiveMdiChild == null) return;
			FormChild activeChild = (FormChild)this.ActiveMdiChild;
			
			string outText = "";

			// GetTempPath ends with a directory separator, so plain concatenation gives the file
			// path.
			string destination = System.IO.Path.GetTempPath() + "algebrapad.html";

			textToHTMLConverter(activeChild.rTBInput.Lines, ref outText);

			try
			{
				saveHTMLFile(outText, destination);
			}
			catch(Exception e3)
			{
				string message = "The program was unable to save the file.";
				string originalMessage = message + e3.ToString();
				MessageBox.Show(originalMessage, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// No browser is started when the file could not be written.
				return;
			}

			try
			{
				// Process.Start on a file path opens it through the shell's file association.
				System.Diagnostics.Process.Start(destination);
			}
			catch(Exception e4)
			{
				string message = "Your default browser was unable to open the file.";
				string originalMessage = message + e4.ToString();
				MessageBox.Show(originalMessage, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Rewrites superscript markup in one line into pow calls, e.g. 2&lt;sup&gt;3&lt;/sup&gt;
		/// becomes pow(2,3). Each pass takes the first &lt;sup&gt; and the last &lt;/sup&gt;, finds
		/// where the base starts by scanning left, inserts pow( or pow there, and turns the chosen
		/// &lt;sup&gt; into a comma and &lt;/sup&gt; into ')'. Null and empty lines come back
		/// unchanged.
		/// </summary>
		private void supToPow(ref string array)
		{
			if(array == null)
			{
				return;
			}
			if(array == "")
			{
				return;
			}
			// Runs until no tag of either kind is left or the break below finds no room for an
			// exponent.
			while(array.IndexOf("<sup>") >= 0 || array.IndexOf("</sup>") >= 0)
			{
				int posInitSup;
				int posOfPowFinalChar;
				int supPowPos = 0;
				bool isPowChar = false, hasTwoSups;
				bool startsWithManySups = false, passedExponent = false, isExponentTwoChars = false;
				posInitSup = array.IndexOf("<sup>");
				hasTwoSups = false;
				// The last </sup> is the first guess for the end, so the outermost pair is handled
				// before nested ones.
				posOfPowFinalChar = array.LastIndexOf("</sup>");
				int tempPosOfPowFinalChar = posOfPowFinalChar, 
					tempPosOfPowFinalCharStep2 = posOfPowFinalChar;

				// A </sup> before the first <sup> becomes ')', and posInitSup drops by 5 because a
				// six-character tag shrank to one; pow( then goes at the nearest whitespace found
				// scanning left from the <sup>.
				if(posOfPowFinalChar < posInitSup)
				{
					array = array.Remove(posOfPowFinalChar, 6);
					array = array.Insert(posOfPowFinalChar, ")");
					posInitSup -= 5;
					posOfPowFinalChar = array.IndexOf(")", posInitSup);
					tempPosOfPowFinalChar = posOfPowFinalChar;
					tempPosOfPowFinalCharStep2 = posOfPowFinalChar;
					for(int k = posInitSup; k >= 0; k--)
					{
						if(char.IsWhiteSpace(array[k]))
						{
							array = array.Insert(k, "pow(");
							posInitSup += 4;
							// The <sup> itself becomes the comma between base and exponent.
							array = array.Remove(posInitSup, 5);
							array = array.Insert(posInitSup, ",");
							break;
						}
					}
				}

				// If the last </sup> does not lie past the opening tag, the loop stops and the
				// rest of the line stays as markup.
				if(posOfPowFinalChar - (posInitSup + 4) < 0)
				{
					break;
				}
				// While another <sup> lies between the opening tag and the guessed end, the end
				// moves back to the previous </sup>, as in textToHTMLConverter.
				while(array.IndexOf("<sup>", (posInitSup + 4), posOfPowFinalChar - (posInitSup + 4)) >= 0 )
				{
					tempPosOfPowFinalChar = posOfPowFinalChar;
					posOfPowFinalChar = array.LastIndexOf("</sup>", tempPosOfPowFinalChar - 1, tempPosOfPowFinalChar - 1);

					// Once no earlier </sup> encloses an inner <sup>, the first end is restored
					// and supPowPos marks the inner <sup>; a ')' between the two <sup> tags sets
					// isExponentTwoChars, otherwise hasTwoSups.
					if((posOfPowFinalChar < 0) || (array.IndexOf("<sup>", (posInitSup + 4), posOfPowFinalChar - (posInitSup + 4)) < 0))  // control flow if manysups
					{
						posOfPowFinalChar = tempPosOfPowFinalChar;						
						supPowPos = array.IndexOf("<sup>", (posInitSup + 4), posOfPowFinalChar - (posInitSup + 4));

						// A further <sup> after the inner one, before the first end, sets
						// passedExponent for the extra step at the end.
						if(array.IndexOf("<sup>", (supPowPos + 4), tempPosOfPowFinalCharStep2 - (supPowPos + 4)) >= 0)
						{
							passedExponent = true;
						}
						if(supPowPos >= 0) // is there at least one sup?
						{
							int supPowMinPos = array.IndexOf(")", (posInitSup + 4), (supPowPos - (posInitSup + 4)));
							if(supPowMinPos >= 0) // is the second character the exponential?
							{
								isExponentTwoChars = true;
								break;
							}
							else
							{
								hasTwoSups = true;
								break;
							}
						}
						break;
					}
				}
				// In the plain case the comma will replace the first <sup> itself.
				if(!isExponentTwoChars && !hasTwoSups) // if it's not exponent, and it has less than 2 sups
				{
					supPowPos = posInitSup;
				}

				int i;
				// Scans left from just before the first <sup> to find where the base starts; index
				// 0 is never examined, so a base at the start of the line leaves i at 0. Example:
				// in a+10<sup>2</sup> the scan meets '+' at index 1 and settles on i = 2, the
				// start of 10.
				for(i = posInitSup - 1; (i > 0); )
				{
					if(posInitSup - i < 0)
					{
						break;
					}
					// The stop set also holds '<' and '>', so a tag just before the base ends the
					// scan too.
					if(array.IndexOfAny(",+-*/=<> ".ToCharArray(),i,(posInitSup -i)) >= 0) // if there is a , an operator or a space, then it doesn't need to be inserted
					{
						i++;
						break;
					}
					else if(array.IndexOf("(",i,(posInitSup -i)) < 0) // if there is no opeing ()
					{
						i--; // has to find an " (" or "," so it keeps looking
					}
					else // if there is
					{
						// A '(' has entered the window: with pow( just before it isPowChar is set
						// and i steps forward, otherwise i marks that '('.
						if(i - 3 >= 0)
						{
							if(posInitSup - (i - 3) >= 0)
							{
								if(array.IndexOf("pow(",i - 3, posInitSup - (i - 3)) < 0) // if there is not a pow before the (, it has to add one
								{

									i = array.IndexOf("(",i, posInitSup - i);
									break;
								}
								else // there is a pow already present
								{
									isPowChar = true;
									i++;
									break;
								}
							}
						}
						// With fewer than three characters before the '(', i steps past it and
						// startsWithManySups is set.
						i++; // means there is also a "("
						startsWithManySups = true;
						break;
					}
				}

				// Plain case: pow( goes where the base starts, and the three saved positions move
				// right by 4 to stay on the same characters.
				if(!isExponentTwoChars)
				{
					if(i >= 0)
					{
						array = array.Insert(i, "pow(");
						supPowPos += 4;
						posOfPowFinalChar +=4;
						posInitSup +=4;
					}
				}
				else
				{
					if(i >= 0)
					{
						if(!startsWithManySups)
						{
							if(!isPowChar)
							{
								// Only 'pow' is inserted here, so the saved positions move by 3.
								array = array.Insert(i, "pow");
								supPowPos += 3;
								posOfPowFinalChar +=3;
								posInitSup +=3;
							}
							else
							{
								array = array.Insert(i, "pow(");
								supPowPos += 4;
								posOfPowFinalChar +=4;
								posInitSup +=4;
							}
						}
					}

					// case when there are many sups on the base/exponent
					if(i >= 0)
					{
						if(startsWithManySups) // there are many sups
						{
							// For a base that holds superscripts itself, pow( goes just after the
							// nearest punctuation before the next <sup>.
							int ManySupsEnd = array.IndexOf("<sup>", posInitSup + 1);
							for(;ManySupsEnd >= 0; ManySupsEnd--)
							{
								if(char.IsPunctuation(array, ManySupsEnd))
								{
									ManySupsEnd++;
									break;
								}
							}
							if(ManySupsEnd > 0)
							{
								array = array.Insert(ManySupsEnd, "pow(");
								supPowPos += 4;
								posOfPowFinalChar += 4;
							}
						}
					}
				}

				// The <sup> at supPowPos becomes the comma, or the first <sup> when hasTwoSups is
				// set.
				if(!hasTwoSups)
				{
					array = array.Remove(supPowPos, 5);
					array = array.Insert(supPowPos, ",");
				}
				else
				{
					array = array.Remove(posInitSup, 5);
					array = array.Insert(posInitSup, ",");
				}

				int finalPosition = 0;
				// In the plain case and with passedExponent, the closing tag used is the last
				// </sup> after supPowPos; otherwise it is the first one after it.
				if(!isExponentTwoChars || passedExponent)
				{
					finalPosition = array.IndexOf("</sup>", supPowPos);
					int temp_position = finalPosition;
					while(temp_position >= 0)
					{
						finalPosition = temp_position;
						temp_position = array.IndexOf("</sup>", finalPosition + 1);
					}
				}
				else
				{
					finalPosition = array.IndexOf("</sup>", supPowPos);
				}
				array = array.Remove(finalPosition, 6);
				// With isPowChar set the </sup> is removed and no ')' is added.
				if(!isPowChar)
				{
					array = array.Insert(finalPosition, ")");
				}
				if(passedExponent) // in order to take into consideration multiple exponents or 
					// that exponents start "2^x^3"
				{
					// The next <sup> becomes another comma, pow( is inserted again at i and the
					// next </sup> becomes ')', so one pass can handle a chained exponent.
					array = array.Remove(posInitSup, 5);
					array = array.Insert(posInitSup, ",");
					array = array.Insert(i , "pow(");
					finalPosition = array.IndexOf("</sup>", posInitSup);

					if(finalPosition >= 0)
					{
						array = array.Remove(finalPosition, 6);
						array = array.Insert(finalPosition, ")");
					}
				}
			}
		}

		/// <summary>
		/// Asks for a path, refuses one already used by another open document, then stores it on
		/// the active child and saves through saveAnyFile.
		/// </summary>
		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
            if (this.ActiveMdiChild == null) return;
			FormChild activeChild = (FormChild)this.ActiveMdiChild;

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				int fileNumber = findFileMatch(this, saveFileDialog1.FileName);
				while(fileNumber >= 0 && MdiChildren[fileNumber] != activeChild)		// its own name is no other document's
				{
					string message3 = "An open document already has that name. Please choose another" + 
						" name.\n" + saveFileDialog1.FileName;
					MessageBox.Show(message3, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// The dialog is shown again until the name is free or the user cancels;
					// cancelling leaves filePath as it was.
					if(saveFileDialog1.ShowDialog() == DialogResult.OK)
					{
						fileNumber = findFileMatch(this, saveFileDialog1.FileName);
					}
					else
					{
						return;
					}
				}
				
				// filePath is set before saveAnyFile runs, because saveAnyFile takes the path and
				// its extension from it.
				activeChild.filePath = saveFileDialog1.FileName;
				saveAnyFile(ref activeChild);
			}
		}

		/// <summary>
		/// Writes the child's text to its filePath in the format set by the extension: .txt as
		/// plain text, .rtf as rich text, .htm or .html through textToHTMLConverter. On success the
		/// window title becomes the file name without extension, textModified is cleared and true
		/// is returned; each failure shows a message box and returns false. The ref parameter is
		/// never reassigned.
		/// </summary>
		private bool saveAnyFile(ref FormChild activeChildWindow)
		{
			string extension = "";
			try
			{
				// Path.GetExtension can throw for a path with invalid characters, hence the try.
				extension = Path.GetExtension(activeChildWindow.filePath);
			}
			catch(Exception)
			{
				string message = "There is a problem with the file's path.\n" + activeChildWindow.filePath + 
					"\n is not readable by the system.";
				MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			// GetExtension gives an empty string for a name without an extension and null for a
			// null path; both reach the error message below.
			if(extension != "" && extension != null)
			{
				// 4 stands for any other extension and reaches the default case; the comparisons
				// are exact, so .TXT or .Html also go there.
				int extensionNumber = 4;
				if(extension == ".txt") extensionNumber = 1;
				if(extension == ".rtf") extensionNumber = 2;
				if(extension == ".htm" || extension == ".html") extensionNumber = 3;
				switch(extensionNumber)
				{
					
					case 1:
						try
						{
							activeChildWindow.rTBInput.SaveFile(activeChildWindow.filePath,
								RichTextBoxStreamType.PlainText);
							string temp = Path.GetFileNameWithoutExtension(activeChildWindow.filePath);
							activeChildWindow.Text = temp;
						}
						catch(Exception savingException0)
						{
							string message = "The program was unable to save the file.";
							string savingMessage = message + savingException0.ToString();
							MessageBox.Show(savingMessage, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}

						break;
					
					case 2:
						try
						{
							activeChildWindow.rTBInput.SaveFile(activeChildWindow.filePath, 
								RichTextBoxStreamType.RichText);
							string temp = Path.GetFileNameWithoutExtension(activeChildWindow.filePath);
							activeChildWindow.Text = temp;
						}
						catch(Exception savingException0)
						{
							string message = "The program was unable to save the file.";
							string sMessage = message + savingException0.ToString();
							MessageBox.Show(sMessage, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
							
						break;
						
					case 3:
						string outText = "";
						// The HTML is built before the try, so only the file write is guarded.
						textToHTMLConverter(activeChildWindow.rTBInput.Lines, ref outText);
						try
						{
							saveHTMLFile(outText, activeChildWindow.filePath);
							string temp = Path.GetFileNameWithoutExtension(activeChildWindow.filePath);
							activeChildWindow.Text = temp;
						}
						catch(Exception savingException)
						{
							string message = "The program was unable to save the file.";
							string sMessage = message + savingException.ToString();
							MessageBox.Show(sMessage, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						break;
					default :
					{
						string message = "There is a problem with the file's path.\n" + activeChildWindow.filePath + 
							"\n is not readable by the system.";
						MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
			else
			{
				string message = "There is a problem with the file's path.\n" + activeChildWindow.filePath + 
					"\n is not readable by the system.";
				MessageBox.Show(message, "Algebrapad", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			// Reached only after a successful write in one of the three cases.
			activeChildWindow.textModified = false;

			return true;
		}

		/// <summary>
		/// Returns the index in MdiChildren of the first child whose filePath equals path exactly,
		/// or -1. A null or empty path never matches, so documents without a path are not found;
		/// parent is only checked for null, and the search uses this form's own children.
		/// </summary>
		private int findFileMatch(FormParent parent, string path)
		{
			if(parent != null && path != null && path != "")
			{
				for(int i = 0; i < MdiChildren.Length; i++)
				{
					FormChild child = (FormChild)MdiChildren[i];
					if(child.filePath == path)
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Refreshes every enabled state each time the File menu opens, based on whether a document
		/// is active.
		/// </summary>
		private void menuItemFile_Popup(object sender, System.EventArgs e)
		{
			if(this.ActiveMdiChild != null)
			{
				enableMenuAndToolbarItems();
			}
			else
			{
				disableMenuAndToolbarItems();
			}
		}

		/// <summary>
		/// Closes the active document; if the child refuses to close it stays active and nothing is
		/// switched off.
		/// </summary>
		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
            if (this.ActiveMdiChild == null) return;
			FormChild activeChild = (FormChild)this.ActiveMdiChild;
			bool cancel = false;

			closeDocument(ref activeChild, ref cancel, sender, e);

			// Another child may become active after the close, so items are turned off only when
			// none is left.
			if(this.ActiveMdiChild == null)
			{
				disableMenuAndToolbarItems();
			}
		}

		/// <summary>
		/// Closes every child in turn, activating each one first; the first refused close stops the
		/// loop and the application keeps running.
		/// </summary>
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			bool cancel = false;
			FormChild currentChild = null;
			Form [] children = MdiChildren;			//closing a window takes it out of MdiChildren
			for(int i = 0; i < children.Length; i ++)
			{
				currentChild = (FormChild)children[i];
				currentChild.Activate();
				closeDocument(ref currentChild, ref cancel, sender, e);
				if(cancel)
				{
					return;
				}
			}
			// Reached only when every child has closed.
			Application.Exit();
		}

		/// <summary>
		/// Closes one child and reports through cancel whether it is still open afterwards, which
		/// is how menuItemExit knows to stop.
		/// </summary>
		private void closeDocument(ref FormChild toBeClosed, ref bool cancel, object sender, System.EventArgs e)
		{		
			// closing the window:
			toBeClosed.Close();
			cancel = !toBeClosed.IsDisposed;		//the window stays open when the user cancels
			
		}

		private void FormParent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Save is enabled only while a document is active.
		/// </summary>
		private void menuItemSave_Popup(object sender, System.EventArgs e)
		{
			if(this.ActiveMdiChild != null)
			{
				menuItemSave.Enabled = true;
			}
			else
			{
				menuItemSave.Enabled = false;
			}
		}

		/// <summary>
		/// Same check as menuItemSave_Popup, made when the item is drawn.
		/// </summary>
		private void menuItemSave_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if(this.ActiveMdiChild != null)
			{
				menuItemSave.Enabled = true;
			}
			else
			{
				menuItemSave.Enabled = false;
			}
		}

		/// <summary>
		/// On a click of the File menu, sets the three document commands to match whether a
		/// document is active.
		/// </summary>
		private void menuItemFile_Click(object sender, System.EventArgs e)
		{
			if(this.ActiveMdiChild != null)
			{
				menuItemSave.Enabled = true;
				menuItemSaveAs.Enabled = true;
				menuItemClose.Enabled = true;
			}
			else
			{
				menuItemSave.Enabled = false;
				menuItemSaveAs.Enabled = false;
				menuItemClose.Enabled = false;
			}
		}

		/// <summary>
		/// Switches on every command that needs an open document. The indices must match the
		/// Buttons order in InitializeComponent and skip the separators; Undo and Redo
		/// (toolBarNormal 7 and 8) are not switched on here, though disableMenuAndToolbarItems
		/// switches them off.
		/// </summary>
		public void enableMenuAndToolbarItems()
		{
			menuItemSave.Enabled = true;
			menuItemSaveAs.Enabled = true;
			menuItemClose.Enabled = true;
			menuItemHTMLPreview.Enabled = true;
			menuItemCascade.Enabled = true;
			menuItemTileHoriz.Enabled = true;
			menuItemTileVert.Enabled = true;
			
			toolBarNormal.Buttons[2].Enabled = true;
			toolBarNormal.Buttons[4].Enabled = true;
			toolBarNormal.Buttons[5].Enabled = true;

			toolBarScratchPad.Buttons[0].Enabled = true;
			toolBarScratchPad.Buttons[2].Enabled = true;
			toolBarScratchPad.Buttons[3].Enabled = true;
			toolBarScratchPad.Buttons[4].Enabled = true;
			toolBarScratchPad.Buttons[5].Enabled = true;
			toolBarScratchPad.Buttons[6].Enabled = true;
			toolBarScratchPad.Buttons[7].Enabled = true;
			toolBarScratchPad.Buttons[8].Enabled = true;
			toolBarScratchPad.Buttons[11].Enabled = true;
			toolBarScratchPad.Buttons[12].Enabled = true;
			toolBarScratchPad.Buttons[13].Enabled = true;
			toolBarScratchPad.Buttons[14].Enabled = true;
			toolBarScratchPad.Buttons[15].Enabled = true;
			toolBarScratchPad.Buttons[16].Enabled = true;
			toolBarScratchPad.Buttons[17].Enabled = true;
			toolBarScratchPad.Buttons[19].Enabled = true;
			toolBarScratchPad.Buttons[20].Enabled = true;
			toolBarScratchPad.Buttons[21].Enabled = true;
			toolBarScratchPad.Buttons[22].Enabled = true;


			toolBarOperators.Buttons[0].Enabled = true;
			toolBarOperators.Buttons[2].Enabled = true;
			toolBarOperators.Buttons[4].Enabled = true;
			toolBarOperators.Buttons[5].Enabled = true;
			toolBarOperators.Buttons[6].Enabled = true;
			toolBarOperators.Buttons[7].Enabled = true;
			toolBarOperators.Buttons[8].Enabled = true;
			toolBarOperators.Buttons[9].Enabled = true;
			toolBarOperators.Buttons[10].Enabled = true;
		}
		/// <summary>
		/// Counterpart of enableMenuAndToolbarItems, used when no document is active.
		/// </summary>
		public void disableMenuAndToolbarItems()
		{
			menuItemSave.Enabled = false;
			menuItemSaveAs.Enabled = false;
			menuItemClose.Enabled = false;
			menuItemHTMLPreview.Enabled = false;
			menuItemCascade.Enabled = false;
			menuItemTileHoriz.Enabled = false;
			menuItemTileVert.Enabled = false;
			
			toolBarNormal.Buttons[2].Enabled = false;
			toolBarNormal.Buttons[4].Enabled = false;
			toolBarNormal.Buttons[5].Enabled = false;
			toolBarNormal.Buttons[7].Enabled = false;
			toolBarNormal.Buttons[8].Enabled = false;

			toolBarScratchPad.Buttons[0].Enabled = false;
			toolBarScratchPad.Buttons[2].Enabled = false;
			toolBarScratchPad.Buttons[3].Enabled = false;
			toolBarScratchPad.Buttons[4].Enabled = false;
			toolBarScratchPad.Buttons[5].Enabled = false;
			toolBarScratchPad.Buttons[6].Enabled = false;
			toolBarScratchPad.Buttons[7].Enabled = false;
			toolBarScratchPad.Buttons[8].Enabled = false;
			toolBarScratchPad.Buttons[11].Enabled = false;
			toolBarScratchPad.Buttons[12].Enabled = false;
			toolBarScratchPad.Buttons[13].Enabled = false;
			toolBarScratchPad.Buttons[14].Enabled = false;
			toolBarScratchPad.Buttons[15].Enabled = false;
			toolBarScratchPad.Buttons[16].Enabled = false;
			toolBarScratchPad.Buttons[17].Enabled = false;
			toolBarScratchPad.Buttons[19].Enabled = false;
			toolBarScratchPad.Buttons[20].Enabled = false;
			toolBarScratchPad.Buttons[21].Enabled = false;
			toolBarScratchPad.Buttons[22].Enabled = false;

			toolBarOperators.Buttons[0].Enabled = false;
			toolBarOperators.Buttons[2].Enabled = false;
			toolBarOperators.Buttons[4].Enabled = false;
			toolBarOperators.Buttons[5].Enabled = false;
			toolBarOperators.Buttons[6].Enabled = false;
			toolBarOperators.Buttons[7].Enabled = false;
			toolBarOperators.Buttons[8].Enabled = false;
			toolBarOperators.Buttons[9].Enabled = false;
			toolBarOperators.Buttons[10].Enabled = false;
		}

		/// <summary>
		/// The View and Window menus refresh the same state when they open.
		/// </summary>
		private void menuItemView_Popup(object sender, System.EventArgs e)
		{
			if(this.ActiveMdiChild != null)
			{
				enableMenuAndToolbarItems();
			}
			else
			{
				disableMenuAndToolbarItems();
			}
		}

		private void menuItemWindow_Popup(object sender, System.EventArgs e)
		{
			if(this.ActiveMdiChild != null)
			{
				enableMenuAndToolbarItems();
			}
			else
			{
				disableMenuAndToolbarItems();
			}
		}

		/// <summary>
		/// Shows the About box modally, owned by this form.
		/// </summary>
		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			FormAbout dev = new FormAbout();
			dev.ShowDialog(this);
		}

		/// <summary>
		/// With no document the help file opens at its table of contents; with one, the request
		/// goes to the active child's context help.
		/// </summary>
		private void menuItemHelp_Click(object sender, System.EventArgs e)
		{
			string Helpfile;
            if (this.ActiveMdiChild == null)
            {
                Helpfile = helpProvider.HelpNamespace;
                Help.ShowHelp(this, Helpfile, HelpNavigator.TableOfContents);
            }
            else
            {
                FormChild ActiveChild = (FormChild)this.ActiveMdiChild;
                ActiveChild.menuItemContextHelp_Click(sender, e);
            }
		}

		/// <summary>
		/// Inserts the operator text at the caret of the active document; setting SelectedText
		/// replaces any selected text. Positions 1 and 3 are separators.
		/// </summary>
		private void toolBarOperators_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (this.ActiveMdiChild == null)
                return;
			FormChild activeChild = (FormChild)this.ActiveMdiChild;

			switch(toolBarOperators.Buttons.IndexOf(e.Button))
			{
				case 0:
					activeChild.rTBInput.SelectedText = "var ";
					break;

				case 2:
					activeChild.rTBInput.SelectedText = "funct ";
					break;

				case 4:
					activeChild.rTBInput.SelectedText = "(";
					break;

				case 5:
					activeChild.rTBInput.SelectedText = ")";
					break;

				case 6:
					activeChild.rTBInput.SelectedText = "=";
					break;

				case 7:
					activeChild.rTBInput.SelectedText = "+";
					break;

				case 8:
					activeChild.rTBInput.SelectedText = "-";
					break;

				case 9:
					activeChild.rTBInput.SelectedText = "*";
					break;

				case 10:
					activeChild.rTBInput.SelectedText = "/";
					break;
			}
		}

		/// <summary>
		/// Same toggle for the operator toolbar.
		/// </summary>
		private void menuItemOperatorToolbar_Click(object sender, System.EventArgs e)
		{
			if(menuItemOperatorToolbar.Checked)
			{
				toolBarOperators.Visible = false;
				menuItemOperatorToolbar.Checked = false;
			}
			else
			{
				toolBarOperators.Visible = true;
				menuItemOperatorToolbar.Checked = true;
			}
		}
	}
}
