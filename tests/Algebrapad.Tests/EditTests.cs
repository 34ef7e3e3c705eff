/*
 * Exercises a document window's editing commands: the operator toolbar, undo and redo, select all,
 * cut, copy and paste of both text and RTF, the context menu and the font dialog. Handlers are
 * called directly, by reflection or through their public methods, rather than by clicking.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class EditTests
	{
		[Fact]
		public void EachOperatorButtonInsertsItsTextAtTheCaret()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				child.rTBInput.Text = "";
				ToolBar operators = Forms.Get<ToolBar>(parent, "toolBarOperators");
				// Each insertion leaves the caret after its text, so the buttons' texts join in
				// toolbar order.
				foreach (ToolBarButton button in operators.Buttons)
					Forms.Call(parent, "toolBarOperators_ButtonClick", operators, new ToolBarButtonClickEventArgs(button));
				Assert.Equal("var funct ()=+-*/", child.rTBInput.Text);
			}
		}

		[Fact]
		public void UndoRedoSelectAllCutCopyAndPaste()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				ToolBar normal = Forms.Get<ToolBar>(parent, "toolBarNormal");
				child.rTBInput.Text = "2+3";
				child.rTBInput.SelectionStart = 3;
				// Setting SelectedText is expected to count as an undoable edit, which enables the
				// parent's Undo button.
				child.rTBInput.SelectedText = "*4";
				Assert.True(parent.toolBarButtonUndo.Enabled);
				// Toolbar button 7 is expected to be Undo, which restores "2+3".
				Forms.Call(parent, "toolBarNormal_ButtonClick", normal, new ToolBarButtonClickEventArgs(normal.Buttons[7]));
				Assert.Equal("2+3", child.rTBInput.Text);
				Assert.True(parent.toolBarButtonRedo.Enabled);
				child.menuItemRedo_Click(child, EventArgs.Empty);
				Assert.Equal("2+3*4", child.rTBInput.Text);

				Forms.Call(child, "menuItemSelectAll_Click", child, EventArgs.Empty);
				// Five is the whole length of "2+3*4".
				Assert.Equal(5, child.rTBInput.SelectionLength);
				// Characters 3 and 4 are "*4", so the cut leaves "2+3".
				child.rTBInput.Select(3, 2);
				Forms.Call(child, "menuItemCut_Click", child, EventArgs.Empty);
				Assert.Equal("2+3", child.rTBInput.Text);
				// Copies "2" and pastes it at the end of the text, which gives "2+32".
				child.rTBInput.Select(0, 1);
				Forms.Call(child, "menuItemCopy_Click", child, EventArgs.Empty);
				child.rTBInput.Select(3, 0);
				Forms.Call(child, "menuItemPaste_Click", child, EventArgs.Empty);
				Assert.Equal("2+32", child.rTBInput.Text);

				RichTextBox source = new RichTextBox();
				source.Text = "-1";
				// RTF on the clipboard must paste as its plain text; the trim drops the line end
				// that the RTF's paragraph mark may add.
				Clipboard.SetData(DataFormats.Rtf, source.Rtf);
				child.rTBInput.Select(4, 0);
				Forms.Call(child, "menuItemPaste_Click", child, EventArgs.Empty);
				Assert.Equal("2+32-1", child.rTBInput.Text.TrimEnd('\n'));
			}
		}

		[Fact]
		public void TheContextMenuOffersCutAndCopyOnlyForASelection()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				ContextMenu menu = child.rTBInput.ContextMenu;
				// The clipboard holds text so that Paste has something to offer.
				Clipboard.SetText("1");
				child.rTBInput.Select(0, 0);
				// With an empty selection, Cut and Copy are expected to be hidden, and the visible
				// items must be exactly this list, in this order.
				Forms.Call(child, "contextMenu1_Popup", menu, EventArgs.Empty);
				Assert.Equal(new[] { "&Paste", "Select &All", "-", "&Print", "-", "E&valuate All", "-", "&Help" },
					menu.MenuItems.Cast<MenuItem>().Where(item => item.Visible).Select(item => item.Text));

				child.rTBInput.Select(0, 2);
				Forms.Call(child, "contextMenu1_Popup", menu, EventArgs.Empty);
				// Once there is a selection, items 0 and 1 (Cut and Copy) become visible.
				Assert.True(menu.MenuItems[0].Visible && menu.MenuItems[1].Visible);
				// Item 3, Select All, must select the whole text.
				menu.MenuItems[3].PerformClick();
				Assert.Equal(child.rTBInput.TextLength, child.rTBInput.SelectionLength);
			}
		}

		[Fact]
		public void TheFontDialogSetsTheSelectionsFontAndColour()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				child.rTBInput.Select(0, 6);
				FontDialog dialog = Forms.Get<FontDialog>(child, "fontDialog");
				// The dialog is answered by setting its font and colour and then clicking its own
				// OK button, as a user would.
				Forms.Answering(DialogResult.OK, delegate { Forms.Call(child, "menuItemFont_Click", child, EventArgs.Empty); }, dialog, delegate
				{
					dialog.Font = new Font(FontFamily.GenericSerif, 20);
					dialog.Color = Color.Red;
					Forms.Get<Button>(dialog, "okButton").PerformClick();
				});
				// The chosen size and colour must apply to the selection; colours are compared as
				// ARGB values so that a named colour and an equal plain colour match.
				Assert.Equal(20, child.rTBInput.SelectionFont.Size);
				Assert.Equal(Color.Red.ToArgb(), child.rTBInput.SelectionColor.ToArgb());
			}
		}
	}
}
