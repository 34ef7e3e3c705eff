/*
 * Drives the main window's View and Window menus and the child's link handling, each test opening
 * its own parent in a using block. Menu items are clicked with PerformClick and private handlers
 * are called by name through Forms.Call. Forms.Answering answers OK to any message shown during
 * its delegate and returns the message texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class ViewTests
	{
		[Fact]
		public void EachToolbarHidesAndShowsWithItsMenuCheck()
		{
			using (FormParent parent = Forms.Start())
			{
				foreach (string[] pair in new[] { new[] { "menuItemNormalToolbar", "toolBarNormal" }, new[] { "menuItemViewPalette", "toolBarScratchPad" }, new[] { "menuItemOperatorToolbar", "toolBarOperators" } })
				{
					MenuItem item = Forms.Get<MenuItem>(parent, pair[0]);
					ToolBar bar = Forms.Get<ToolBar>(parent, pair[1]);
					// The two clicks must undo each other, so the loop leaves every bar visible
					// and checked before the next pair is tried.
					item.PerformClick();
					Assert.False(bar.Visible || item.Checked, pair[1]);
					item.PerformClick();
					Assert.True(bar.Visible && item.Checked, pair[1]);
				}
			}
		}

		[Fact]
		public void HtmlPreviewWritesTheDocumentAsHtmlAndHandsItToTheBrowser()
		{
			string preview = Path.GetTempPath() + "algebrapad.html";
			// Deleting an earlier preview first means the read below can only pass on a file
			// written by this click.
			File.Delete(preview);
			using (FormParent parent = Forms.Start())
			{
				Forms.Child(parent).rTBInput.Text = "var r = 2\npi*pow(r,2)";
				// Mono here cannot shell-execute a file, so the browser's failure is shown; answered OK
				Forms.Answering(DialogResult.OK, delegate { Forms.Get<MenuItem>(parent, "menuItemHTMLPreview").PerformClick(); });
				// The input's second line is prefixed with <br>, pi turns into the &pi; entity and
				// pow(r,2) into r with a superscript 2.
				Assert.Equal("<html>\n<body>\nvar r = 2\n<br>&pi;*r<sup>2</sup>\n</body>\n</html>", File.ReadAllText(preview));
			}
		}

		[Fact]
		public void WindowsCascadeAndTile()
		{
			using (FormParent parent = Forms.Start())
			{
				// A second document gives tiling two children to arrange; sorting by Left or Top
				// makes the asserts independent of MdiChildren order.
				Forms.Call(parent, "menuItemNew_Click", parent, EventArgs.Empty);
				Forms.Get<MenuItem>(parent, "menuItemTileVert").PerformClick();
				Form[] children = parent.MdiChildren.OrderBy(child => child.Left).ToArray();
				Assert.True(children[0].Right <= children[1].Left && children[0].Top == children[1].Top);
				Forms.Get<MenuItem>(parent, "menuItemTileHoriz").PerformClick();
				children = parent.MdiChildren.OrderBy(child => child.Top).ToArray();
				Assert.True(children[0].Bottom <= children[1].Top && children[0].Left == children[1].Left);
				Forms.Get<MenuItem>(parent, "menuItemCascade").PerformClick();
				Assert.True(parent.MdiChildren[0].Location != parent.MdiChildren[1].Location);
			}
		}

		[Theory]
		[InlineData("http://example.com/page", true)]
		[InlineData("www.example.com", true)]
		[InlineData("mailto:someone@example.com", true)]
		[InlineData("file:///etc/passwd", false)]
		[InlineData("not a link", false)]
		public void OnlyWebAndMailLinksGoToTheBrowser(string link, bool handedOn)
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				// Mono here cannot shell-execute a link: a link handed on shows the browser's failure
				var messages = Forms.Answering(DialogResult.OK, delegate { Forms.Call(child, "rTBInput_LinkClicked", child.rTBInput, new LinkClickedEventArgs(link)); });
				Assert.Equal(handedOn, messages.Any(m => m.StartsWith("Your default browser was unable to visit the link.")));
			}
		}
	}
}
