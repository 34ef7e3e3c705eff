/*
 * Drives the parent window's File menu and toolbar handlers to check that documents open, save,
 * reopen and close as a user would expect. Each test starts its own parent window. File paths
 * share one temp folder, which is safe to reuse because the assembly turns off parallel test runs.
 * SaveAs and Open start the menu handler while Forms.Answering watches the common file dialog and
 * Forms.Choose types paths into it. Both return the texts of any message boxes shown, so an empty
 * list means the step raised no complaint.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class DocumentTests
	{
		static readonly string folder = Path.Combine(Path.GetTempPath(), "algebrapad-tests");
		/// <summary>
		/// Three lines with a variable, a trailing comment and results already written after them,
		/// so a save and reopen must keep results and comments exactly.
		/// </summary>
		const string document = "var x = 5\nx*2     = 10 // twice\n1+pow(x,2)     = 26";

		/// <summary>
		/// Makes sure the folder exists and removes any file left by an earlier run, so that
		/// existence checks and the "already open" logic start from nothing. File.Delete does
		/// nothing when the file is missing.
		/// </summary>
		static string NewPath(string name)
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, name);
			File.Delete(path);
			return path;
		}

		/// <summary>
		/// Types each path into the save dialog in turn and presses Save. Once the paths run out,
		/// Forms.Choose presses Cancel, which ends a Save As that keeps refusing.
		/// </summary>
		static List<string> SaveAs(FormParent parent, params string[] paths)
		{
			SaveFileDialog save = Forms.Get<SaveFileDialog>(parent, "saveFileDialog1");
			return Forms.Answering(DialogResult.OK, delegate { Forms.Call(parent, "menuItemSaveAs_Click", parent, EventArgs.Empty); }, save, Forms.Choose(save, paths));
		}

		/// <summary>
		/// The filter index chooses how the file is read: in the theory below, 1 is text, 2 is RTF
		/// and 3 is HTML.
		/// </summary>
		static List<string> Open(FormParent parent, string path, int filterIndex)
		{
			OpenFileDialog open = Forms.Get<OpenFileDialog>(parent, "openFileDialog1");
			open.FilterIndex = filterIndex;		//the file type the user picks
			return Forms.Answering(DialogResult.OK, delegate { Forms.Call(parent, "menuItemOpen_Click", parent, EventArgs.Empty); }, open, Forms.Choose(open, path));
		}

		[Fact]
		public void NewDocumentsOpenAndClosingTheLastDisablesTheDocumentItems()
		{
			using (FormParent parent = Forms.Start())
			{
				ToolBar normal = Forms.Get<ToolBar>(parent, "toolBarNormal");
				Forms.Call(parent, "menuItemNew_Click", parent, EventArgs.Empty);
				Forms.Call(parent, "toolBarNormal_ButtonClick", normal, new ToolBarButtonClickEventArgs(normal.Buttons[0]));
				// The parent starts with one document, so the New menu item and the first toolbar
				// button each add one, which makes three.
				Assert.Equal(3, parent.MdiChildren.Length);

				// Close acts on the active document, so three calls empty the parent.
				for (int i = 0; i < 3; i++)
					Forms.Call(parent, "menuItemClose_Click", parent, EventArgs.Empty);
				Assert.Empty(parent.MdiChildren);
				// With no document open, each of these items is expected to be disabled; the item
				// name is passed as the assertion's message so a failure names it.
				foreach (string item in new[] { "menuItemSave", "menuItemSaveAs", "menuItemClose", "menuItemHTMLPreview", "menuItemTileVert" })
					Assert.False(Forms.Get<MenuItem>(parent, item).Enabled, item);
				// The first ScratchPad toolbar button and button 10 of the operators toolbar must
				// be disabled as well.
				Assert.False(Forms.Get<ToolBar>(parent, "toolBarScratchPad").Buttons[0].Enabled);
				Assert.False(Forms.Get<ToolBar>(parent, "toolBarOperators").Buttons[10].Enabled);

				// A single new document is enough to enable them again.
				Forms.Call(parent, "menuItemNew_Click", parent, EventArgs.Empty);
				Assert.True(Forms.Get<MenuItem>(parent, "menuItemSave").Enabled);
				Assert.True(Forms.Get<ToolBar>(parent, "toolBarOperators").Buttons[10].Enabled);
			}
		}

		[Theory]
		[InlineData("doc.txt", 1)]
		[InlineData("doc.rtf", 2)]
		[InlineData("doc.html", 3)]
		public void SavedDocumentsOpenAgainUnchanged(string name, int filterIndex)
		{
			string path = NewPath(name);
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				child.rTBInput.Text = document;
				// A save with no message box renames the window to the file name without its
				// extension and clears the changed flag.
				Assert.Empty(SaveAs(parent, path));
				Assert.Equal("doc", child.Text);
				Assert.False(child.textModified);
				// Closing first means the reopen below has to build a new window from the file.
				Forms.Call(parent, "menuItemClose_Click", parent, EventArgs.Empty);

				Assert.Empty(Open(parent, path, filterIndex));
				FormChild opened = Forms.Child(parent);
				Assert.Equal("doc", opened.Text);
				Assert.Equal(document, opened.rTBInput.Text.TrimEnd('\n'));		//Mono reads an RTF file's last paragraph mark as an empty line

				// A second document is opened so that the file's window is no longer active before
				// the repeat Open.
				Forms.Call(parent, "menuItemNew_Click", parent, EventArgs.Empty);
				Assert.Empty(Open(parent, path, filterIndex));					//already open: its window comes forward
				// Still two windows: the repeat Open made no copy, and the file's window became
				// the active one.
				Assert.Equal(2, parent.MdiChildren.Length);
				Assert.Same(opened, parent.ActiveMdiChild);
			}
		}

		[Fact]
		public void AnHtmlFileThatCannotBeReadOpensNoWindow()
		{
			string path = NewPath("empty.html");
			File.WriteAllText(path, "");
			using (FormParent parent = Forms.Start())
			{
				// An empty HTML file gives exactly one error box and leaves only the starting
				// document open.
				Assert.StartsWith("The program was unable to open the file.", Assert.Single(Open(parent, path, 3)));
				Assert.Single(parent.MdiChildren);
			}
		}

		[Fact]
		public void SavingUnderAnotherExtensionOrAnOpenDocumentsNameIsRefused()
		{
			string taken = NewPath("taken.txt");
			using (FormParent parent = Forms.Start())
			{
				// The starting document takes the name first, so the second window's Save As
				// collides with it.
				Assert.Empty(SaveAs(parent, taken));
				Forms.Call(parent, "menuItemNew_Click", parent, EventArgs.Empty);
				List<string> messages = SaveAs(parent, taken);		//then Cancel
				Assert.Contains(messages, m => m.StartsWith("An open document already has that name"));

				// An extension none of the filters offers is refused with a path message, and
				// nothing is written to disk.
				messages = SaveAs(parent, NewPath("doc.doc"));
				Assert.StartsWith("There is a problem with the file's path", Assert.Single(messages));
				Assert.False(File.Exists(Path.Combine(folder, "doc.doc")));
			}
		}

		[Fact]
		public void ClosingAChangedDocumentAsks()
		{
			string path = NewPath("closing.txt");
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				child.rTBInput.Text = "1+1";
				// Exit on a changed document asks once; the box names the untitled document.
				List<string> messages = Forms.Answering(DialogResult.Cancel, delegate { Forms.Call(parent, "menuItemExit_Click", parent, EventArgs.Empty); });
				Assert.Equal("New Algebrapad has been changed. Do you want to save it before closing?", Assert.Single(messages));
				Assert.False(child.IsDisposed);													//Cancel keeps the window and the program

				SaveFileDialog save = Forms.Get<SaveFileDialog>(parent, "saveFileDialog1");
				// Yes answers the question box, and the timer then also answers the save dialog
				// that follows with the path.
				Forms.Answering(DialogResult.Yes, delegate { Forms.Call(parent, "menuItemClose_Click", parent, EventArgs.Empty); }, save, Forms.Choose(save, path));
				Assert.True(child.IsDisposed);													//Yes on a new document: Save As, then it closes
				// A .txt save writes the bare text with no added newline.
				Assert.Equal("1+1", File.ReadAllText(path));

				Forms.Call(parent, "menuItemNew_Click", parent, EventArgs.Empty);
				Forms.Child(parent).rTBInput.Text = "2+2";
				// No discards the changes without a save dialog, so only the one question is
				// shown.
				messages = Forms.Answering(DialogResult.No, delegate { Forms.Call(parent, "menuItemClose_Click", parent, EventArgs.Empty); });
				Assert.Single(messages);
				Assert.Empty(parent.MdiChildren);												//No discards it
			}
		}
	}
}
