/*
 * Round-trips expressions through the parent's private HTML converters: text to HTML, then HTML
 * back to text, which must give the original line. Expected HTML fragments show pow written as a
 * superscript and asin as sin with a -1 exponent. Nested, short and unclosed pow calls only need
 * to survive the round trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class FilesTests
	{
		[Theory]
		[InlineData("1+pow(x,2) // c", "1+x<sup>2</sup> // c")]
		[InlineData("var x = pow(2,10)", "var x = 2<sup>10</sup>")]
		[InlineData("pow(2,3)+pi", null)]
		[InlineData("asin(1)", "sin<sup>-1</sup>(1)")]
		[InlineData("pow(pow(2,3),2)", null)]
		[InlineData("pow(2,pow(3,2))", null)]
		[InlineData("pow(2)", null)]
		[InlineData("pow(2,3", null)]
		public void HtmlGivesBackTheText(string text, string html)
		{
			using (FormParent parent = Forms.Start())
			{
				string written = "";
				// The converter writes its HTML into a by-reference argument, which reflection
				// stores back into the array, so it is read from slot 1 after the call.
				object[] toHtml = { new[] { text }, written };
				Forms.Call(parent, "textToHTMLConverter", toHtml);
				written = (string)toHtml[1];
				if (html != null)
					Assert.Contains(html, written);

				string[] lines = written.Split('\n');
				// The input lines, an output array of the same size and a line count; the
				// converter sets the count to the number of text lines written.
				object[] toText = { lines, new string[lines.Length], lines.Length };
				Forms.Call(parent, "htmlToTextConverter", toText);
				Assert.Equal(text, ((string[])toText[1])[0]);
			}
		}

		[Fact]
		public void BlankLinesInTheHtmlAreLeftOut()
		{
			using (FormParent parent = Forms.Start())
			{
				string[] lines = { "<html>", "<body>", "1+1", "", "<br>2+2", "</body>", "</html>" };
				object[] toText = { lines, new string[lines.Length], lines.Length };
				Forms.Call(parent, "htmlToTextConverter", toText);
				// Tag lines and the blank line are dropped, and the leading <br> is removed, which
				// leaves two lines.
				Assert.Equal(2, (int)toText[2]);
				Assert.Equal(new[] { "1+1", "2+2" }, ((string[])toText[1]).Take(2));
			}
		}
	}
}
