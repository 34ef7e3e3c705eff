/*
 * Checks that findWordInProximity maps the word around a caret position to a help keyword, and
 * that every keyword it gives is a Name entry in the Index.hhk help index shipped beside the
 * tests.
 */
using System;
using System.IO;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	public class HelpTests
	{
		[Fact]
		public void TheWordAtTheCaretGivesItsHelpKeywordAndEachStandsInTheIndex()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				// Position 6 falls inside "sqrt", whose keyword is "square root".
				Assert.Equal("square root", child.findWordInProximity("x = sqrt(2)", 6));

				string index = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Index.hhk"));
				foreach (string word in new[] { "degreestoradians(", "radianstodegrees(", "factorial(", "square(", "funct ", "sqrt(", "acos(", "asin(", "atan(",
					"pow(", "log(", "sin(", "cos(", "tan(", "sum(", "var ", "ln(", "pi", "e" })
				{
					// Each word is looked up from position 0, its first character.
					string keyword = child.findWordInProximity(word, 0);
					Assert.Contains("<param name=\"Name\" value=\"" + keyword + "\">", index);
				}
			}
		}
	}
}
