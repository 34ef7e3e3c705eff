// Stand-in for the outside Eval3 expression evaluator (Eval3.dll), which no package registry serves.
// Written from Algebrapad's calls only; the parsing and arithmetic are handed on to the NCalcSync package.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Eval3
{
	public enum eParserSyntax
	{
		Excel			//^ raises to a power, = and <> compare
	}

	/// <summary>
	/// The result of Evaluator.Parse.
	/// </summary>
	public class opCode
	{
		private object result;

		internal opCode(object result)
		{
			this.result = result;
		}

		public object value
		{
			get { return result; }
		}
	}

	public class Evaluator
	{
		private bool caseSensitive;
		private List<object> environment = new List<object>();		//objects whose public members the expressions may name

		public class parserException : Exception
		{
			public parserException(string message) : base(message) {}
		}

		public Evaluator(eParserSyntax syntax, bool caseSensitive)
		{
			this.caseSensitive = caseSensitive;
		}

		public void AddEnvironmentFunctions(object obj)
		{
			environment.Add(obj);
		}

		/// <summary>
		/// Parses and evaluates the expression; a blank expression has no value.
		/// </summary>
		public opCode Parse(string str)
		{
			if (str == null || str.Trim() == "")
				return new opCode(null);

			NCalc.Expression expression = new NCalc.Expression(str.Replace("^", "**"), CultureInfo.InvariantCulture);
			expression.EvaluateParameter += delegate(string name, NCalc.Handlers.ParameterEventArgs args)
			{
				args.Result = CallMember(name, new object[0]);
			};
			expression.EvaluateFunction += delegate(string name, NCalc.Handlers.FunctionEventArgs args)
			{
				object[] arguments = new object[args.Parameters.Count];
				for (int i = 0; i < arguments.Length; i++)
					arguments[i] = args.Parameters.Evaluate(i);
				args.Result = CallMember(name, arguments);
			};

			try
			{
				return new opCode(expression.Evaluate());
			}
			catch (NCalc.Exceptions.NCalcParserException e)
			{
				if (str.Split('(').Length > str.Split(')').Length)
					throw new parserException("Syntax error: close_parenthesis expected in " + str);
				throw new parserException("Syntax error in " + str + ": " + (e.InnerException != null ? e.InnerException.Message : e.Message));
			}
		}

		public static string ConvertToString(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		//calls the environment's property, field or method of that name with these arguments
		private object CallMember(string name, object[] arguments)
		{
			StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			foreach (object target in environment)
			{
				foreach (MemberInfo member in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				{
					if (!string.Equals(member.Name, name, comparison))
						continue;
					if (arguments.Length == 0 && member is PropertyInfo && ((PropertyInfo)member).GetIndexParameters().Length == 0)
						return ((PropertyInfo)member).GetValue(target, null);
					if (arguments.Length == 0 && member is FieldInfo)
						return ((FieldInfo)member).GetValue(target);

					MethodInfo method = member as MethodInfo;
					object[] callArguments = method == null ? null : MatchArguments(method.GetParameters(), arguments);
					if (callArguments == null)
						continue;
					try
					{
						return method.Invoke(target, callArguments);
					}
					catch (TargetInvocationException e)
					{
						throw e.InnerException;
					}
				}
			}
			throw new parserException("Variable or method  was not found: " + name);
		}

		//converts the arguments to the method's parameter types, gathering a params array; null if they do not fit
		private static object[] MatchArguments(ParameterInfo[] parameters, object[] arguments)
		{
			bool paramArray = parameters.Length > 0 && parameters[parameters.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
			if (!paramArray && parameters.Length != arguments.Length)
				return null;

			object[] callArguments = new object[parameters.Length];
			int fixedCount = paramArray ? parameters.Length - 1 : parameters.Length;
			if (arguments.Length < fixedCount)
				return null;
			for (int i = 0; i < fixedCount; i++)
				callArguments[i] = Convert.ChangeType(arguments[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
			if (paramArray)
			{
				Type elementType = parameters[fixedCount].ParameterType.GetElementType();
				Array rest = Array.CreateInstance(elementType, arguments.Length - fixedCount);
				for (int i = fixedCount; i < arguments.Length; i++)
					rest.SetValue(Convert.ChangeType(arguments[i], elementType, CultureInfo.InvariantCulture), i - fixedCount);
				callArguments[fixedCount] = rest;
			}
			return callArguments;
		}
	}
}
