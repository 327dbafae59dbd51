using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	/// <summary>Drives the program's own forms: finds controls, answers modal dialogs from a Timer.</summary>
	static class Ui
	{
		public static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "Data");
		public static readonly string ProgramDir = Path.GetDirectoryName(typeof(SheetData).Assembly.Location);

		/// <summary>A folder of the test's own under the temp folder, not made yet.</summary>
		public static string NewFolder()
		{
			return Path.Combine(Path.GetTempPath(), "PattoLabelTests", Guid.NewGuid().ToString("N"));
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public static void Click(Control parent, string name)
		{
			Find<Button>(parent, name).PerformClick();
		}

		public static T Field<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(target);
			}
			throw new MissingFieldException(name);
		}

		public static void Pump(int times = 5)
		{
			for (int i = 0; i < times; i++) Application.DoEvents();
		}

		/// <summary>
		/// Answers the next modal dialogs in turn, one step each, while the code under test waits
		/// in ShowDialog. The texts of the message boxes (Mono's MessageBoxForm) go to Messages.
		/// Stop the returned timer when a step may not be needed.
		/// </summary>
		public static Timer Answer(params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			HashSet<Form> handled = new HashSet<Form>();
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
				if (dialog == null) return;
				handled.Add(dialog);
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null) Messages.Add((string)text.GetValue(dialog));
				queue.Dequeue()(dialog);
				if (queue.Count == 0) timer.Stop();
			};
			timer.Start();
			return timer;
		}

		public static readonly List<string> Messages = new List<string>();

		public static IEnumerable<Control> AllControls(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control k in AllControls(c)) yield return k;
			}
		}

		/// <summary>A file dialog: types the path and presses Open or Save.</summary>
		public static Action<Form> File(string path)
		{
			return dialog =>
			{
				dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
				dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
			};
		}

		/// <summary>A message box or dialog: presses the button with this text.</summary>
		public static Action<Form> Press(string text)
		{
			return dialog => AllControls(dialog).OfType<Button>().First(b => b.Text == text).PerformClick();
		}

		public static string Rtf(string text)
		{
			return "{\\rtf1\\ansi{\\fonttbl{\\f0 DejaVu Sans;}}\\f0\\fs20 " + text + "\\par }";
		}

		public static string TextOf(LabelData label)
		{
			using (RichTextBox box = new RichTextBox { Rtf = label.Rtf })
			{
				return box.Text.Trim();
			}
		}

		public static SheetData Template(string name)
		{
			return new SheetData(Path.Combine(ProgramDir, "Template", name));
		}
	}
}
