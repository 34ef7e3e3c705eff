using System;

namespace TestCSharp
{
	/// <summary>
	/// The math functions and constants that the Math menu and the Expression toolbar insert;
	/// FormChild hands an instance to the evaluator, which calls them by name. Angles are in radians.
	/// </summary>
	public class EvalFunctions
	{
		public double e
		{
			get { return Math.E; }
		}

		public double pi
		{
			get { return Math.PI; }
		}

		public double square(double x)
		{
			return x * x;
		}

		public double sqrt(double x)
		{
			return Math.Sqrt(x);
		}

		public double pow(double x, double y)
		{
			return Math.Pow(x, y);
		}

		public double ln(double x)
		{
			return Math.Log(x);
		}

		public double log(double x)					//base 10
		{
			return Math.Log10(x);
		}

		/// <summary>
		/// The value comes first and the base second: log(8, 2) gives 3.
		/// </summary>
		public double log(double x, double newBase)
		{
			return Math.Log(x, newBase);
		}

		public double sin(double x)
		{
			return Math.Sin(x);
		}

		public double cos(double x)
		{
			return Math.Cos(x);
		}

		public double tan(double x)
		{
			return Math.Tan(x);
		}

		public double asin(double x)
		{
			return Math.Asin(x);
		}

		public double acos(double x)
		{
			return Math.Acos(x);
		}

		public double atan(double x)
		{
			return Math.Atan(x);
		}

		/// <summary>
		/// With no arguments the sum is 0.
		/// </summary>
		public double sum(params double [] values)
		{
			double total = 0;
			foreach (double value in values)
				total += value;
			return total;
		}

		public double factorial(double n)
		{
			// NaN also fails here, since it never equals its own floor; positive infinity passes.
			if (n < 0 || n != Math.Floor(n))
				throw new ArgumentException("The factorial is only defined for whole numbers 0, 1, 2, ...");

			double result = 1;
			// Stopping once result is infinite ends the loop after about 170 steps for a huge or
			// infinite n, before i could overflow.
			for (int i = 2; i <= n && !double.IsInfinity(result); i++)		//past 170! the result is infinite
				result *= i;
			return result;
		}

		public double degreestoradians(double x)
		{
			return x * Math.PI / 180;
		}

		public double radianstodegrees(double x)
		{
			return x * 180 / Math.PI;
		}
	}
}
