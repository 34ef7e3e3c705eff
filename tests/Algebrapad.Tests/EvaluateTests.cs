/*
 * Checks Evaluate All on a document: results written after expressions, variables and functions
 * substituted in, user mistakes reported in message boxes, and results replaced rather than added
 * to when it runs again. Forms.Evaluate types the lines and runs the command. Forms.Answering
 * presses OK on any box and gathers the box texts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class EvaluateTests
	{
		[Fact]
		public void EvaluateAllWritesEachResultAndReplacesItTheSecondTime()
		{
			using (FormParent parent = Forms.Start())
			{
				string[] document = { "2+3", "var x = 5", "x*2 // twice", "funct f(a) = a*a", "f(3)", "var n = 1", "(n := n * 2) while n < 100", "n", "// a comment" };
				string[] lines = Forms.Evaluate(parent, document);
				// A result is written after the expression as "= value".
				Assert.Equal("2+3     = 5", lines[0]);
				// Definitions and comment-only lines are left as written.
				Assert.Equal("var x = 5", lines[1]);
				// When a line has a comment, the result goes between the expression and the
				// comment.
				Assert.Equal("x*2      = 10// twice", lines[2]);
				Assert.EndsWith("= 9", lines[4]);
				// n doubles while it is under 100: 1, 2, 4, …, 64, then 128, which stops the loop.
				Assert.EndsWith("= 128", lines[7]);
				Assert.Equal("// a comment", lines[8]);

				FormChild child = Forms.Child(parent);
				child.menuItemEvaluate_Click(child, EventArgs.Empty);
				// A second run must replace each old result, not add a second "= value", so every
				// line comes out the same.
				Assert.Equal(lines, child.rTBInput.Lines);
			}
		}

		// Each case is the example of a slip that gave a wrong result; the last line's result is checked.
		[Theory]
		[InlineData("= 12", "var x = 5", "var y = x + 1", "y*2")]
		[InlineData("= 10", "var x = 5 // five", "x*2")]
		[InlineData("= 2", "var x = 1", "var y = 5", "y := x + 1", "y")]
		[InlineData("= 11", "var x = 1", "var yy = 10", "x := yy + 1", "x")]
		[InlineData("= 11", "var x = 1", "var yy = 10", "x := 2", "x := yy + 1", "x")]
		[InlineData("= 4", "var x = 1", "var y = 5", "x := 3", "y := x + 1", "y")]
		[InlineData("= 9", "var x = 3", "pow(x,2)")]
		[InlineData("= 1.89", "var x = 3", "log(8,x)")]
		[InlineData("= 9", "funct f(a) = pow(a,2)", "f(3)")]
		[InlineData("= 40", "funct f(a) = a*10", "sin(0) + 2*f(2)")]
		[InlineData("= 23.14", "funct p(a) = a*10", "pi + p(2)")]
		[InlineData("= 6", "funct f(a, b) = a*2", "f(3)")]
		[InlineData("= 2", "funct f(g(a)) = 2", "f(5)")]
		[InlineData("= 192", "2+3", "var x = 5", "funct f(a) = a*a", "f(x)", "x := x + 1", "(x := x*2) while x < 100", "// a comment", "x")]	// the README's example
		[InlineData("= 7", "funct g(a) = a*2", "funct h(a) = 1 + g(a)", "var n = 1", "funct w(a) = (n := n*2) while n < a", "h(3)")]
		public void VariablesAndFunctionsSubstitute(string result, params string[] document)
		{
			using (FormParent parent = Forms.Start())
			{
				string[] lines = null;
				// Any error box is answered and recorded, so the empty list below shows that no
				// step failed.
				List<string> messages = Forms.Answering(DialogResult.OK, delegate { lines = Forms.Evaluate(parent, document); });
				Assert.Empty(messages);
				// Contains, because the result follows the expression on the same line. For
				// example, log(8,3) is about 1.8928, shown as 1.89.
				Assert.Contains(result, lines[lines.Length - 1]);
			}
		}

		[Fact]
		public void EachMathFunctionInsertsAndEvaluates()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				// each handler inserts its function at the caret; the rest of the line is typed after it
				var cases = new List<Tuple<EventHandler, string, string>>
				{
					Tuple.Create<EventHandler, string, string>(child.menuItemSquare_Click, "3)", "9"),
					Tuple.Create<EventHandler, string, string>(child.menuItemSquareRoot_Click, "16)", "4"),
					Tuple.Create<EventHandler, string, string>(child.menuItemExponent_Click, "2,10)", "1024"),
					Tuple.Create<EventHandler, string, string>(child.menuItemNatLog_Click, "1)", "0"),
					Tuple.Create<EventHandler, string, string>(child.menuItemNatConst_Click, "*1", "2.71828182845905"),
					Tuple.Create<EventHandler, string, string>(child.menuItemLog10_Click, "1000)", "3"),
					Tuple.Create<EventHandler, string, string>(child.menuItemLogAnyBase_Click, "8,2)", "3"),
					Tuple.Create<EventHandler, string, string>(child.menuItemPiConst_Click, "*2", "6.28318530717959"),
					Tuple.Create<EventHandler, string, string>(child.menuItemSin_Click, "0)", "0"),
					Tuple.Create<EventHandler, string, string>(child.menuItemCos_Click, "0)", "1"),
					Tuple.Create<EventHandler, string, string>(child.menuItemTan_Click, "0)", "0"),
					Tuple.Create<EventHandler, string, string>(child.menuItemArcSin_Click, "1)", "1.5707963267949"),
					Tuple.Create<EventHandler, string, string>(child.menuItemArcCos_Click, "1)", "0"),
					Tuple.Create<EventHandler, string, string>(child.menuItemArcTan_Click, "1)", "0.785398163397448"),
					Tuple.Create<EventHandler, string, string>(child.menuItemSum_Click, "1,2,3)", "6"),
					Tuple.Create<EventHandler, string, string>(child.menuItemFactorial_Click, "5)", "120"),
					Tuple.Create<EventHandler, string, string>(child.menuItemDegRad_Click, "180)", "3.14159265358979"),
					Tuple.Create<EventHandler, string, string>(child.menuItemRadDeg_Click, "pi)", "180"),
				};
				// The editor is cleared, and each case is finished with a newline, so that line i
				// holds case i.
				child.rTBInput.Text = "";
				foreach (var insert in cases)
				{
					// The handler inserts its function name, such as "square(", at the caret, and
					// the rest of the case is typed after it.
					insert.Item1(child, EventArgs.Empty);
					child.rTBInput.SelectedText = insert.Item2 + "\n";
				}
				// Results end each line, so they are matched with EndsWith; e and pi show 15
				// significant digits.
				child.menuItemEvaluate_Click(child, EventArgs.Empty);
				for (int i = 0; i < cases.Count; i++)
					Assert.EndsWith("= " + cases[i].Item3, child.rTBInput.Lines[i]);
			}
		}

		[Theory]
		[InlineData("Please close all of your parentheses", "(1+2")]
		[InlineData("Variables x and x have the same name", "var x = 1", "var x = 2")]
		[InlineData("Variables cannot be named \"var\"", "var var = 1")]
		[InlineData("Variables cannot have two equals signs", "var x = 1 = 2")]
		[InlineData("Some of your variable names may duplicate", "y + 1")]
		[InlineData("Some of your variable names may duplicate", "var y = q + 1", "y + 1")]
		[InlineData("The user-defined function doesn't have a proper initial parentheses", "funct f a = 2")]
		[InlineData("The user-defined function doesn't have a proper initial parentheses", "funct f(a) = a*10", "f + 1")]
		[InlineData("Syntax error", "var x = 1", "(x := x*2) while x <")]
		public void MistakesShowTheirMessage(string message, params string[] document)
		{
			using (FormParent parent = Forms.Start())
			{
				// Only the prefix of a message is checked, because some messages carry more detail
				// after it.
				List<string> messages = Forms.Answering(DialogResult.OK, delegate { Forms.Evaluate(parent, document); });
				Assert.Contains(messages, m => m.StartsWith(message));
			}
		}

		[Fact]
		public void ALineOfSpacesIsNoMistake()
		{
			using (FormParent parent = Forms.Start())
			{
				// A line holding only spaces is skipped rather than reported, and the line after
				// it still evaluates.
				List<string> messages = Forms.Answering(DialogResult.OK, delegate { Forms.Evaluate(parent, "   ", "1+1"); });
				Assert.Empty(messages);
			}
		}
	}
}
