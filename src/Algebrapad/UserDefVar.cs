using System;

namespace ScratchpadCalculator
{
	/// <summary>
	/// A user-defined variable (var name = expr) or function (funct name(arg) = expr) of FormChild's evaluator.
	/// </summary>
	public class UserDefVar
	{
		public string Name;					//the name the user gave it
		public string Value;				//its value as text, null until it evaluates
		public string Definition;			//the text right of the equals sign
		public int definedOnLine;			//the line of the editor that defines it
		public string [] InteriorVar;		//a function's argument names

		public int numInteriorVars			//the number of a function's argument names
		{
			get
			{
				return InteriorVar == null ? 0 : InteriorVar.Length;
			}
		}
	}
}
