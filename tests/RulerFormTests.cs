/*
 * Drives a shown RulerForm at 96 DPI through its menu, ValueDialog and its MouseMove and Paint
 * handlers, then compares pixels of the painted bitmap with ForeColor. Tests that change
 * Settings.Default restore the old values in finally blocks, because the settings are shared by
 * every test and Save writes them out.
 */
using System.Drawing;
using System.Windows.Forms;
using Ruler.Properties;
using Xunit;

public class RulerFormTests
{
    [Fact]
    public void ScaleDrawsALongTickAtEachWholeUnit()
    {
        using (var ruler = Show())
        {
            // At y = 10 only long ticks (0 to 15 px high) show, not short ones (0 to 6), so in
            // pixels x = 100 is foreground and x = 96 is not.
            var pixels = Harness.MoveAndPaint(ruler, null);
            Assert.True(IsFore(ruler, pixels.GetPixel(100, 10)));
            Assert.False(IsFore(ruler, pixels.GetPixel(96, 10)));
            Harness.ClickItem(ruler, "inchesItem");
            // At 96 DPI the first inch tick is at 96 px and the first pica tick at 96 / 6 = 16 px.
            Assert.True(IsFore(ruler, Harness.MoveAndPaint(ruler, null).GetPixel(96, 10)));
            Harness.ClickItem(ruler, "picasItem");
            Assert.True(IsFore(ruler, Harness.MoveAndPaint(ruler, null).GetPixel(16, 10)));
            Harness.ClickItem(ruler, "centimetersItem");
            var bitmap = Harness.MoveAndPaint(ruler, null);
            // 5 cm at 96 DPI is 188.98 px.
            Assert.True(IsFore(ruler, bitmap.GetPixel(189, 10)) || IsFore(ruler, bitmap.GetPixel(188, 10)));
            // 100 px is 2.65 cm, so no long tick reaches y = 10 there.
            Assert.False(IsFore(ruler, bitmap.GetPixel(100, 10)));
        }
    }

    [Fact]
    public void NewRulerAddsAGuideAtTheDialogsValue()
    {
        using (var ruler = Show())
        {
            Assert.Equal(new[] { "ValueDialog" }, NewRuler(ruler, 150, "cancel", false));
            // Cancel adds no guide. After OK the test expects the guide at 150 to be drawn in
            // Fuchsia.
            Assert.NotEqual(Color.Fuchsia.ToArgb(), Harness.MoveAndPaint(ruler, null).GetPixel(150, 40).ToArgb());
            NewRuler(ruler, 150, "ok", false);
            Assert.Equal(Color.Fuchsia.ToArgb(), Harness.MoveAndPaint(ruler, null).GetPixel(150, 40).ToArgb());
        }
    }

    [Fact]
    public void SnapGuidePullsTheMarkerAndShowGuideDoesNot()
    {
        bool showMarker = Settings.Default.ShowMarker;
        Settings.Default.ShowMarker = true;
        try
        {
            using (var ruler = Show())
            {
                NewRuler(ruler, 150, "ok", true);
                // The mouse at 147 is 3 px from the Snap guide at 150, so the marker is expected
                // at 150 and not at 147. y = 40 lies below the scale labels.
                var bitmap = Harness.MoveAndPaint(ruler, 147);
                Assert.False(IsFore(ruler, bitmap.GetPixel(147, 40)));
                Assert.True(IsFore(ruler, bitmap.GetPixel(150, 40)));
                NewRuler(ruler, 100, "ok", false);
                // A Show guide 3 px away does not pull the marker, which stays at 97.
                Assert.True(IsFore(ruler, Harness.MoveAndPaint(ruler, 97).GetPixel(97, 40)));
            }
        }
        finally
        {
            Settings.Default.ShowMarker = showMarker;
        }
    }

    [Fact]
    public void CheckItemAndClosingSaveTheirSettings()
    {
        bool showIcon = Settings.Default.ShowIcon;
        Point location = Settings.Default.Location;
        try
        {
            using (var ruler = Show())
            {
                Harness.ClickItem(ruler, "showIconItem");
                // ShowInTaskbar follows the toggled item through ApplySettings, and Reload below
                // proves the value was saved and not only set in memory.
                Assert.Equal(!showIcon, ruler.ShowInTaskbar);
                Settings.Default.Reload();
                Assert.Equal(!showIcon, Settings.Default.ShowIcon);
                ruler.Location = new Point(123, 45);
                ruler.Close();
            }
            Settings.Default.Reload();
            // A new form reads back the location that OnFormClosing saved.
            using (var ruler = new RulerForm(0))
                Assert.Equal(new Point(123, 45), ruler.Location);
        }
        finally
        {
            Settings.Default.ShowIcon = showIcon;
            Settings.Default.Location = location;
            Settings.Default.Save();
        }
    }

    private static RulerForm Show()
    {
        // The DPI is set first because GetPixelsPerUnit reads it on every paint and mouse move.
        Harness.SetDpi(96);
        var ruler = new RulerForm(0);
        ruler.Show();
        return ruler;
    }

    private static bool IsFore(RulerForm ruler, Color pixel)
    {
        return pixel.ToArgb() == ruler.ForeColor.ToArgb();
    }

    /// <summary>
    /// Opens New Ruler from the menu, enters value in px, a Show guide unless snap, and answers
    /// with the button named.
    /// </summary>
    private static System.Collections.Generic.List<string> NewRuler(RulerForm ruler, decimal value, string button, bool snap)
    {
        return Harness.Answer(form =>
        {
            ((NumericUpDown)form.Controls.Find("value", true)[0]).Value = value;
            ((RadioButton)form.Controls.Find(snap ? "snapGuide" : "justShow", true)[0]).Checked = true;
            Harness.Click(form, button);
        }, () => Harness.ClickItem(ruler, "newRulerItem"));
    }
}
