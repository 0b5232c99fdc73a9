/*
 * Draws a ruler window: a scale in the chosen unit, guide lines and a marker that follows the
 * mouse, with its display options kept in Settings.Default. Both public constructors chain to the
 * private one, which builds the controls and loads location, colors and the four check items from
 * settings before ApplySettings applies them to the form. The unit picked in the menu drives
 * GetPixelsPerUnit, and both the painter and the tooltip divide by it. The guide list fills from
 * ValueDialog results and is read by both OnPaint and OnMouseMove. Each mouse move stores a marker
 * position and invalidates, so the next Paint draws it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ruler.Properties;

/// <summary>
/// The ruler window. It draws a scale along its top edge in the unit picked from its context
/// menu, the guides added through "New Ruler..." and a marker that follows the mouse.
/// </summary>
public sealed class RulerForm : Form
{
    private System.ComponentModel.IContainer components;
    private ContextMenuStrip menu;
    private ToolStripMenuItem pixelsItem;
    private ToolStripMenuItem inchesItem;
    private ToolStripMenuItem centimetersItem;
    private ToolStripMenuItem picasItem;
    private ToolStripSeparator separator1;
    private ToolStripMenuItem newRulerItem;
    private ToolStripSeparator separator2;
    private ToolStripMenuItem alwaysOnTopItem;
    private ToolStripMenuItem showMarkerItem;
    private ToolStripMenuItem showTooltipItem;
    private ToolStripMenuItem showIconItem;
    private ToolStripSeparator separator3;
    private ToolStripMenuItem exitItem;
    private ToolTip toolTip;
    /// <summary>
    /// Starts as Pixels to match pixelsItem being checked in InitializeComponent, and OnUnitClick
    /// keeps the field and the check marks in step.
    /// </summary>
    private MeasureUnit _unit = MeasureUnit.Pixels;
    /// <summary>
    /// Each guide's GetValue is used as a client-area x in pixels, both to draw it and to snap the
    /// marker to it.
    /// </summary>
    private readonly List<MeasureResult> _guides = new List<MeasureResult>();
    /// <summary>
    /// -1 means no mouse position has been seen yet, so OnPaint's &gt;= 0 test draws no marker
    /// before the first MouseMove.
    /// </summary>
    private int _marker = -1;
    /// <summary>
    /// Client x of the cursor when the context menu opened, set in OnMenuOpening and handed to
    /// ValueDialog as the new guide's starting pixel.
    /// </summary>
    private int _menuX;

    /// <summary>
    /// The registered start, after Program.Main has checked the registration file.
    /// </summary>
    public RulerForm(LicenseValidator validator)
        : this()
    {
        this.Text = "Ruler";
    }

    /// <summary>
    /// The unregistered start, with the value StartupDialog put in its Tag.
    /// </summary>
    public RulerForm(int startupChoice)
        : this()
    {
        this.Text = "Ruler - unregistered";
    }

    private RulerForm()
    {
        // Must run first, because the lines below set the menu items and the tooltip that it
        // creates.
        InitializeComponent();
        this.Location = Settings.Default.Location;
        // Opacity is kept as a percent.
        this.Opacity = Settings.Default.Opacity / 100;
        this.BackColor = Settings.Default.Panelcolor;
        this.ForeColor = Settings.Default.Forecolor;
        // ApplySettings reads Settings.Default rather than these items, so the check marks and the
        // window state both start from the same saved values.
        this.alwaysOnTopItem.Checked = Settings.Default.AlwaysOnTop;
        this.showMarkerItem.Checked = Settings.Default.ShowMarker;
        this.showTooltipItem.Checked = Settings.Default.ShowTooltip;
        this.showIconItem.Checked = Settings.Default.ShowIcon;
        ApplySettings();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.pixelsItem = new System.Windows.Forms.ToolStripMenuItem();
        this.inchesItem = new System.Windows.Forms.ToolStripMenuItem();
        this.centimetersItem = new System.Windows.Forms.ToolStripMenuItem();
        this.picasItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator1 = new System.Windows.Forms.ToolStripSeparator();
        this.newRulerItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator2 = new System.Windows.Forms.ToolStripSeparator();
        this.alwaysOnTopItem = new System.Windows.Forms.ToolStripMenuItem();
        this.showMarkerItem = new System.Windows.Forms.ToolStripMenuItem();
        this.showTooltipItem = new System.Windows.Forms.ToolStripMenuItem();
        this.showIconItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator3 = new System.Windows.Forms.ToolStripSeparator();
        this.exitItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.menu.SuspendLayout();
        this.SuspendLayout();
        // 
        // menu
        // 
        this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.pixelsItem,
        this.inchesItem,
        this.centimetersItem,
        this.picasItem,
        this.separator1,
        this.newRulerItem,
        this.separator2,
        this.alwaysOnTopItem,
        this.showMarkerItem,
        this.showTooltipItem,
        this.showIconItem,
        this.separator3,
        this.exitItem});
        this.menu.Name = "menu";
        this.menu.Opening += new System.ComponentModel.CancelEventHandler(this.OnMenuOpening);
        // 
        // pixelsItem
        // 
        this.pixelsItem.Checked = true;
        this.pixelsItem.Name = "pixelsItem";
        this.pixelsItem.Tag = MeasureUnit.Pixels;
        this.pixelsItem.Text = "Pixels";
        this.pixelsItem.Click += new System.EventHandler(this.OnUnitClick);
        // 
        // inchesItem
        // 
        this.inchesItem.Name = "inchesItem";
        this.inchesItem.Tag = MeasureUnit.Inches;
        this.inchesItem.Text = "Inches";
        this.inchesItem.Click += new System.EventHandler(this.OnUnitClick);
        // 
        // centimetersItem
        // 
        this.centimetersItem.Name = "centimetersItem";
        this.centimetersItem.Tag = MeasureUnit.Centimeters;
        this.centimetersItem.Text = "Centimeters";
        this.centimetersItem.Click += new System.EventHandler(this.OnUnitClick);
        // 
        // picasItem
        // 
        this.picasItem.Name = "picasItem";
        this.picasItem.Tag = MeasureUnit.Picas;
        this.picasItem.Text = "Picas";
        this.picasItem.Click += new System.EventHandler(this.OnUnitClick);
        // 
        // newRulerItem
        // 
        this.newRulerItem.Name = "newRulerItem";
        this.newRulerItem.Text = "New Ruler...";
        this.newRulerItem.Click += new System.EventHandler(this.OnNewRulerClick);
        // 
        // alwaysOnTopItem
        // 
        this.alwaysOnTopItem.CheckOnClick = true;
        this.alwaysOnTopItem.Name = "alwaysOnTopItem";
        this.alwaysOnTopItem.Text = "Always on top";
        this.alwaysOnTopItem.Click += new System.EventHandler(this.OnOptionClick);
        // 
        // showMarkerItem
        // 
        this.showMarkerItem.CheckOnClick = true;
        this.showMarkerItem.Name = "showMarkerItem";
        this.showMarkerItem.Text = "Show marker";
        this.showMarkerItem.Click += new System.EventHandler(this.OnOptionClick);
        // 
        // showTooltipItem
        // 
        this.showTooltipItem.CheckOnClick = true;
        this.showTooltipItem.Name = "showTooltipItem";
        this.showTooltipItem.Text = "Show tooltip";
        this.showTooltipItem.Click += new System.EventHandler(this.OnOptionClick);
        // 
        // showIconItem
        // 
        this.showIconItem.CheckOnClick = true;
        this.showIconItem.Name = "showIconItem";
        this.showIconItem.Text = "Show icon";
        this.showIconItem.Click += new System.EventHandler(this.OnOptionClick);
        // 
        // exitItem
        // 
        this.exitItem.Name = "exitItem";
        this.exitItem.Text = "Exit";
        this.exitItem.Click += new System.EventHandler(this.OnExitClick);
        // 
        // RulerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(600, 50);
        this.ContextMenuStrip = this.menu;
        this.DoubleBuffered = true;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = "RulerForm";
        this.ResizeRedraw = true;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Ruler";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
        this.menu.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    private void ApplySettings()
    {
        // OnPaint reads ShowMarker directly, so the Invalidate below is what makes a changed
        // marker option show at once.
        this.TopMost = Settings.Default.AlwaysOnTop;
        this.ShowInTaskbar = Settings.Default.ShowIcon;
        this.toolTip.Active = Settings.Default.ShowTooltip;
        Invalidate();
    }

    /// <summary>
    /// Pixels in one unit at the DPI that Program.Main read: 1 in = 2.54 cm = 6 picas.
    /// </summary>
    private float GetPixelsPerUnit()
    {
        // At 96 DPI this gives 96 px per inch, 96 / 2.54 ≈ 37.8 px per centimeter and 96 / 6 = 16
        // px per pica.
        float dpi = Program.GetHorizontalDpi();
        switch (this._unit)
        {
            case MeasureUnit.Inches:
                return dpi;
            case MeasureUnit.Centimeters:
                return dpi / 2.54f;
            case MeasureUnit.Picas:
                return dpi / 6;
            default:
                return 1;
        }
    }

    /// <summary>
    /// The unit's label, from the same string table entries as ValueDialog.
    /// </summary>
    private string GetUnitLabel()
    {
        switch (this._unit)
        {
            case MeasureUnit.Inches:
                return StringTable.GetString(-386276829);
            case MeasureUnit.Centimeters:
                return StringTable.GetString(-386276811);
            case MeasureUnit.Picas:
                return StringTable.GetString(-386276823);
            default:
                return StringTable.GetString(-386277007);
        }
    }

    private void OnPaint(object sender, PaintEventArgs e)
    {
        float perUnit = GetPixelsPerUnit();
        // Short ticks at tenths of a unit (each 10 px for Pixels), a long tick and its number at
        // every tenth tick.
        float step = this._unit == MeasureUnit.Pixels ? 10 : perUnit / 10;
        using (Pen pen = new Pen(this.ForeColor))
        using (Brush brush = new SolidBrush(this.ForeColor))
        {
            // In centimeters at 96 DPI the step is 3.78 px, so long ticks fall at i = 0, 10, 20,
            // that is x = 0, 37.8, 75.6, labeled 0, 1, 2. The step > 0 test keeps the loop from
            // spinning on x = 0 forever when the DPI is zero.
            for (int i = 0; step > 0 && i * step < this.ClientSize.Width; i++)
            {
                float x = i * step;
                if (i % 10 == 0)
                {
                    e.Graphics.DrawLine(pen, x, 0, x, 15);
                    // Dividing x back by pixels per unit and rounding hides float drift, so the
                    // tick at 188.98 px in centimeters still reads 5.
                    e.Graphics.DrawString(Math.Round(x / perUnit).ToString(), this.Font, brush, x, 15);
                }
                else
                {
                    e.Graphics.DrawLine(pen, x, 0, x, 6);
                }
            }
            foreach (MeasureResult guide in this._guides)
            {
                // Each guide gets its own pen from its color and width, disposed right after its
                // single line.
                using (Pen guidePen = new Pen(guide.GetColor(), guide.GetWidth()))
                    e.Graphics.DrawLine(guidePen, guide.GetValue(), 0, guide.GetValue(), this.ClientSize.Height);
            }
            // Drawn after the guides with the foreground pen, so the marker lies on top of any
            // guide at the same x.
            if (Settings.Default.ShowMarker && this._marker >= 0)
                e.Graphics.DrawLine(pen, this._marker, 0, this._marker, this.ClientSize.Height);
        }
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        int x = e.X;
        // A Snap guide pulls the marker onto itself within 5 px; a Show guide is only drawn.
        foreach (MeasureResult guide in this._guides)
        {
            // Each Snap guide is tested against the raw e.X, and when several are within 5 px the
            // last one in the list wins. Example: a guide at 150 and the mouse at 147 give |150 -
            // 147| = 3 ≤ 5, so the marker moves to 150.
            if (guide.GetSnap() && Math.Abs(guide.GetValue() - e.X) <= 5)
                x = (int)Math.Round(guide.GetValue());
        }
        this._marker = x;
        // Shows the snapped x in the current unit, as a whole number for pixels and with two
        // decimals otherwise (x = 150 in inches at 96 DPI reads 1.56), placed 12 px right of and
        // below the real cursor.
        if (Settings.Default.ShowTooltip)
            this.toolTip.Show((x / GetPixelsPerUnit()).ToString(this._unit == MeasureUnit.Pixels ? "0" : "0.00") + " " + GetUnitLabel(), this, e.X + 12, e.Y + 12);
        Invalidate();
    }

    private void OnMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // "New Ruler..." starts at the pixel where the menu was opened.
        this._menuX = PointToClient(Cursor.Position).X;
    }

    private void OnUnitClick(object sender, EventArgs e)
    {
        // Each unit item carries its MeasureUnit in Tag, and the four assignments below leave only
        // the clicked item checked, like a radio group.
        this._unit = (MeasureUnit)((ToolStripMenuItem)sender).Tag;
        this.pixelsItem.Checked = sender == this.pixelsItem;
        this.inchesItem.Checked = sender == this.inchesItem;
        this.centimetersItem.Checked = sender == this.centimetersItem;
        this.picasItem.Checked = sender == this.picasItem;
        Invalidate();
    }

    private void OnNewRulerClick(object sender, EventArgs e)
    {
        using (var dialog = new ValueDialog(this._menuX, this._unit))
        {
            // The dialog leaves a MeasureResult in Tag when it returns OK.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // On OK the cast relies on the dialog having left a MeasureResult in Tag.
                this._guides.Add((MeasureResult)dialog.Tag);
                Invalidate();
            }
        }
    }

    private void OnOptionClick(object sender, EventArgs e)
    {
        // Handles all four check items. CheckOnClick has already flipped the clicked one, so all
        // four are copied, applied and saved together.
        Settings.Default.AlwaysOnTop = this.alwaysOnTopItem.Checked;
        Settings.Default.ShowMarker = this.showMarkerItem.Checked;
        Settings.Default.ShowTooltip = this.showTooltipItem.Checked;
        Settings.Default.ShowIcon = this.showIconItem.Checked;
        ApplySettings();
        Settings.Default.Save();
    }

    private void OnExitClick(object sender, EventArgs e)
    {
        Close();
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // The private constructor reads this location back on the next start.
        Settings.Default.Location = this.Location;
        Settings.Default.Save();
    }
}
