using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Algebrapad.Tests
{
	// Builds the forms as FormParent.Main does and reaches their private members and handlers.
	static class Forms
	{
		public static FormParent Start()
		{
			FormParent parent = new FormParent();
			parent.Show();
			return parent;
		}

		public static FormChild Child(FormParent parent)
		{
			return (FormChild)parent.ActiveMdiChild;
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
		}

		public static object Call(object target, string method, params object[] arguments)
		{
			try
			{
				return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		// Runs the action, answering each message box it shows with the answer; returns the boxes' texts.
		public static List<string> Answering(DialogResult answer, Action action)
		{
			List<string> shown = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
					{
						shown.Add(Get<string>(form, "msgbox_text"));
						form.DialogResult = answer;
						break;
					}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return shown;
		}

		// Types the lines into the active document and runs Evaluate All on it.
		public static string[] Evaluate(FormParent parent, params string[] lines)
		{
			FormChild child = Child(parent);
			child.rTBInput.Text = string.Join("\n", lines);
			child.menuItemEvaluate_Click(child, EventArgs.Empty);
			return child.rTBInput.Lines;
		}
	}
}
