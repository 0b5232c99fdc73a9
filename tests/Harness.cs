using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Harness
{
    /// <summary>
    /// Sets the DPI field as Program.Main does, for tests that build forms without Main.
    /// </summary>
    public static void SetDpi(float dpi)
    {
        typeof(Program).GetField("DpiX", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dpi);
    }

    /// <summary>
    /// Runs run while a timer hands each form that opens meanwhile to act, once, as a user
    /// would answer it; returns the type names of those forms in order.
    /// </summary>
    public static List<string> Answer(Action<Form> act, Action run)
    {
        var before = Application.OpenForms.Cast<Form>().ToList();
        var seen = new List<Form>();
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (before.Contains(form) || seen.Contains(form))
                        continue;
                    seen.Add(form);
                    act(form);
                }
            };
            timer.Start();
            run();
        }
        return seen.Select(form => form.GetType().Name).ToList();
    }

    public static List<string> RunMain(Action<Form> act)
    {
        return Answer(act, () => typeof(Program).Assembly.EntryPoint.Invoke(null, null));
    }

    public static void Click(Form form, string name)
    {
        ((Button)form.Controls.Find(name, true)[0]).PerformClick();
    }

    public static void ClickItem(RulerForm ruler, string item)
    {
        ruler.ContextMenuStrip.Items[item].PerformClick();
    }

    /// <summary>
    /// Raises the ruler's MouseMove and Paint events as Windows Forms does, and returns what
    /// Paint drew.
    /// </summary>
    public static Bitmap MoveAndPaint(RulerForm ruler, int? mouseX)
    {
        if (mouseX.HasValue)
            Invoke(ruler, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, mouseX.Value, 10, 0));
        var bitmap = new Bitmap(ruler.ClientSize.Width, ruler.ClientSize.Height);
        using (var graphics = Graphics.FromImage(bitmap))
            Invoke(ruler, "OnPaint", new PaintEventArgs(graphics, ruler.ClientRectangle));
        return bitmap;
    }

    private static void Invoke(Control control, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    }
}
