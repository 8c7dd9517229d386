using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the programs' forms in this process: their members by name, the message loop, and the
/// modal windows that they open.
/// </summary>
internal static class UI
{
	private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static T Get<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, Members).GetValue(owner);
	}

	public static void Set(Type type, string name, object value)
	{
		type.GetField(name, Members).SetValue(null, value);
	}

	public static void Call(object owner, string name, params object[] arguments)
	{
		owner.GetType().GetMethod(name, Members).Invoke(owner, arguments);
	}

	public static void Pump(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		while (!done())
		{
			Assert.True(DateTime.Now < end, "timed out");
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// Runs the action and closes the first modal window that it opens with the result, after the
	/// given steps; gives back that window's message, or its title, or null when none opened.
	/// </summary>
	public static string Answer(Action action, DialogResult result, Action<Form> steps = null)
	{
		string text = null;
		using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
		{
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(open => open.Modal);
				if (form != null)
				{
					timer.Stop();
					steps?.Invoke(form);
					text = form.GetType().GetField("msgbox_text", Members)?.GetValue(form) as string ?? form.Text;
					form.DialogResult = result;
				}
			};
			timer.Start();
			action();
		}
		return text;
	}

	public static T Find<T>(Control parent) where T : Control
	{
		return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(found => found != null);
	}
}
