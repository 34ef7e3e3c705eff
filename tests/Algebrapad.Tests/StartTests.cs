/*
 * Starts the main window through the shared Forms helper and checks its first state: the title
 * prefix, exactly one child document holding the greeting line, and enabled file and window menu
 * items plus the first and third button of each toolbar.
 */
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensOneGreetingDocumentWithItsItemsEnabled()
		{
			// Disposing the parent when the using block ends closes the window, so each test
			// starts from a fresh one.
			using (FormParent parent = Forms.Start())
			{
				Assert.StartsWith("Algebrapad (Beta Version)", parent.Text);
				Assert.Single(parent.MdiChildren);
				FormChild child = Forms.Child(parent);
				Assert.Equal("New Algebrapad", child.Text);
				Assert.Equal("//Type equations in this window; press Ctrl-R to evaluate", child.rTBInput.Text);
				foreach (string item in new[] { "menuItemSave", "menuItemSaveAs", "menuItemClose", "menuItemHTMLPreview", "menuItemCascade" })
					Assert.True(Forms.Get<MenuItem>(parent, item).Enabled, item);
				foreach (string bar in new[] { "toolBarNormal", "toolBarScratchPad", "toolBarOperators" })
					Assert.True(Forms.Get<ToolBar>(parent, bar).Buttons[0].Enabled && Forms.Get<ToolBar>(parent, bar).Buttons[2].Enabled, bar);
			}
		}
	}
}
