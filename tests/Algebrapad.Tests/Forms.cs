using System;
using System.Collections.Generic;
using System.ComponentModel;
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
			// After Show the parent has an active document, which Child returns.
			parent.Show();
			return parent;
		}

		public static FormChild Child(FormParent parent)
		{
			return (FormChild)parent.ActiveMdiChild;
		}

		public static T Get<T>(object target, string field)
		{
			// Walks up the base types because GetField does not return a base class's private
			// fields; a name found nowhere ends in a NullReferenceException.
			for (Type type = target.GetType(); ; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (info != null)
					return (T)info.GetValue(target);
			}
		}

		public static object Call(object target, string method, params object[] arguments)
		{
			try
			{
				return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				// Rethrown so that a test sees the handler's own exception.
				throw e.InnerException;
			}
		}

		// Runs the action, answering each message box it shows with the answer, and the dialog, if one is
		// given (a common dialog or a form), with answerDialog each time it shows. Returns the message boxes' texts.
		public static List<string> Answering(DialogResult answer, Action action, Component dialog = null, Action answerDialog = null)
		{
			List<string> shown = new List<string>();
			// A Windows Forms timer ticks on the UI thread even inside a message box's or dialog's
			// modal loop, so it can answer boxes the action opens.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Every open form is scanned, which is why the tests run one at a time.
				foreach (Form form in Application.OpenForms)
					if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
					{
						shown.Add(Get<string>(form, "msgbox_text"));
						form.DialogResult = answer;
						// One box per tick; the dialog waits for a later tick.
						return;
					}
				if (dialog != null && (dialog as Form ?? Get<Form>(dialog, "form")).Visible)
					answerDialog();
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

		// Answers a file dialog as a user does: types each path in turn and presses Open or Save; then Cancel.
		public static Action Choose(FileDialog dialog, params string[] paths)
		{
			Queue<string> left = new Queue<string>(paths);
			Form form = Get<Form>(dialog, "form");
			bool taking = false;									//the dialog is taking the last path
			form.VisibleChanged += delegate { taking = false; };		//it closed or showed again
			return delegate
			{
				if (taking)
					return;
				if (left.Count == 0)
				{
					Get<Button>(dialog, "cancelButton").PerformClick();
					return;
				}
				Get<ComboBox>(dialog, "fileNameComboBox").Text = left.Dequeue();
				Button openSave = Get<Button>(dialog, "openSaveButton");
				taking = true;
				openSave.BeginInvoke((MethodInvoker)delegate		//after the timer's tick, so that it can answer the boxes that the click shows
				{
					openSave.PerformClick();
					taking = form.Visible && form.DialogResult != DialogResult.None;		//a refused path leaves it open for the next
				});
			};
		}

		// Types the lines into the active document and runs Evaluate All on it.
		public static string[] Evaluate(FormParent parent, params string[] lines)
		{
			FormChild child = Child(parent);
			// Lines are joined with a single newline, as the document's Lines will split them.
			child.rTBInput.Text = string.Join("\n", lines);
			child.menuItemEvaluate_Click(child, EventArgs.Empty);
			return child.rTBInput.Lines;
		}
	}
}
