/*
 * Opens ValueDialog at 192 px for each unit at 96 DPI, checks the unit label and the value shown
 * in that unit, then checks that OK turns it back into 192 px in the resulting MeasureResult.
 */
using System.Windows.Forms;
using Xunit;

public class StringTableTests
{
    [Fact]
    public void ValueDialogShowsEachUnitWithItsLabel()
    {
        Harness.SetDpi(96);
        // 192 px at 96 DPI is 2 in, 2 × 2.54 = 5.08 cm and 2 × 6 = 12 picas.
        var cases = new[]
        {
            new { Unit = MeasureUnit.Pixels, Value = 192m, Label = "px" },
            new { Unit = MeasureUnit.Inches, Value = 2m, Label = "in" },
            new { Unit = MeasureUnit.Centimeters, Value = 5.08m, Label = "cm" },
            new { Unit = MeasureUnit.Picas, Value = 12m, Label = "pc" },
        };
        foreach (var c in cases)
        {
            using (var dialog = new ValueDialog(192, c.Unit))
            {
                dialog.Show();
                Assert.Equal(c.Label, dialog.Controls.Find("unitLabel", true)[0].Text);
                Assert.Equal(c.Value, ((NumericUpDown)dialog.Controls.Find("value", true)[0]).Value);
                ((Button)dialog.Controls.Find("ok", true)[0]).PerformClick();
                // Compared to 3 decimals because the conversion back to pixels goes through float
                // arithmetic.
                Assert.Equal(192f, ((MeasureResult)dialog.Tag).GetValue(), 3);
            }
        }
    }
}
