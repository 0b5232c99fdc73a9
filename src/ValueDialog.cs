/*
 * A small form converts a pixel length into the chosen unit using the horizontal DPI and lets the
 * user edit it along with a line color, width and snap choice. On OK it converts back to pixels
 * and leaves a MeasureResult in Tag with DialogResult.OK. Cancel closes without setting Tag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Holds the dialog's answer with the value in pixels.
/// </summary>
public sealed class MeasureResult
{
    private float _value;
    private Color _color;
    private int _width;
    private bool _snap;
    public MeasureResult(
        float value,
        Color color,
        int width,
        bool snap)
    {
        this._color = color;
        this._value = value;
        this._snap = snap;
        this._width = width;
    }
    public Color GetColor()
    {
        return this._color;
    }
    public float GetValue()
    {
        return this._value;
    }

    public int GetWidth()
    {
        return this._width;
    }
    public bool GetSnap()
    {
        return this._snap;
    }
}

public sealed class ValueDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Button ok;
    private Button cancel;
    private GroupBox groupBox1;
    private RadioButton snapGuide;
    private PictureBox colorBox;
    private Label label3;
    private Label unitLabel;
    private NumericUpDown value;
    private Label label2;
    private RadioButton justShow;
    private Label label4;
    private Label label5;
    private NumericUpDown lineWidth;
    private Label label6;
    private MeasureUnit _type;
    public ValueDialog(int value, MeasureUnit type)
    {
        InitializeComponent();
        this._type = type;
        groupBox1.Text = type.ToString();
        this.value.DecimalPlaces = 2;
        // With Other no case runs, so the box keeps its default 0 and the unit label stays px.
        switch (_type)
        {
            case MeasureUnit.Centimeters:
                unitLabel.Text = StringTable.GetString(-386276811);
                // Pixels divided by DPI give inches; for example, 96 px at 96 DPI is 1 inch, 2.54
                // cm or 6 picas. The result must lie in 0..5000 or setting Value throws.
                this.value.Value = value / (decimal)Program.GetHorizontalDpi() * 2.54M;
                break;
            case MeasureUnit.Inches:
                unitLabel.Text = StringTable.GetString(-386276829);
                this.value.Value = value / (decimal)Program.GetHorizontalDpi();
                break;
            case MeasureUnit.Picas:
                unitLabel.Text = StringTable.GetString(-386276823);
                this.value.Value = value / (decimal)Program.GetHorizontalDpi() * 6;
                break;
            case MeasureUnit.Pixels:
                unitLabel.Text = StringTable.GetString(-386277007);
                this.value.Value = value;
                this.value.DecimalPlaces = 0;
                break;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Layout: width 1 to 10 px, value 0 to 5000, Snap preselected, color Fuchsia until picked; OK
    /// has no DialogResult of its own, so OnOkClick sets it.
    /// </summary>
    private void InitializeComponent()
    {
        this.ok = new System.Windows.Forms.Button();
        this.cancel = new System.Windows.Forms.Button();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.label5 = new System.Windows.Forms.Label();
        this.lineWidth = new System.Windows.Forms.NumericUpDown();
        this.label6 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.justShow = new System.Windows.Forms.RadioButton();
        this.unitLabel = new System.Windows.Forms.Label();
        this.value = new System.Windows.Forms.NumericUpDown();
        this.label2 = new System.Windows.Forms.Label();
        this.snapGuide = new System.Windows.Forms.RadioButton();
        this.colorBox = new System.Windows.Forms.PictureBox();
        this.label3 = new System.Windows.Forms.Label();
        this.groupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lineWidth)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.value)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.colorBox)).BeginInit();
        this.SuspendLayout();
        // 
        // ok
        // 
        this.ok.Location = new System.Drawing.Point(0, 139);
        this.ok.Name = "ok";
        this.ok.Size = new System.Drawing.Size(53, 23);
        this.ok.TabIndex = 0;
        this.ok.Text = "OK";
        this.ok.UseVisualStyleBackColor = true;
        this.ok.Click += new System.EventHandler(this.OnOkClick);
        // 
        // cancel
        // 
        this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancel.Location = new System.Drawing.Point(96, 139);
        this.cancel.Name = "cancel";
        this.cancel.Size = new System.Drawing.Size(63, 23);
        this.cancel.TabIndex = 1;
        this.cancel.Text = "Cancel";
        this.cancel.UseVisualStyleBackColor = true;
        this.cancel.Click += new System.EventHandler(this.OnCancel);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.label5);
        this.groupBox1.Controls.Add(this.lineWidth);
        this.groupBox1.Controls.Add(this.label6);
        this.groupBox1.Controls.Add(this.label4);
        this.groupBox1.Controls.Add(this.justShow);
        this.groupBox1.Controls.Add(this.unitLabel);
        this.groupBox1.Controls.Add(this.value);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.snapGuide);
        this.groupBox1.Controls.Add(this.colorBox);
        this.groupBox1.Controls.Add(this.label3);
        this.groupBox1.Location = new System.Drawing.Point(0, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(159, 133);
        this.groupBox1.TabIndex = 2;
        this.groupBox1.TabStop = false;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(131, 66);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(21, 13);
        this.label5.TabIndex = 16;
        this.label5.Text = "px";
        // 
        // lineWidth
        // 
        this.lineWidth.Location = new System.Drawing.Point(63, 64);
        this.lineWidth.Maximum = new decimal(new int[] {
        10,
        0,
        0,
        0});
        this.lineWidth.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.lineWidth.Name = "lineWidth";
        this.lineWidth.Size = new System.Drawing.Size(58, 20);
        this.lineWidth.TabIndex = 15;
        this.lineWidth.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(6, 66);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(38, 13);
        this.label6.TabIndex = 14;
        this.label6.Text = "Width:";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(6, 94);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(33, 13);
        this.label4.TabIndex = 13;
        this.label4.Text = "Type:";
        // 
        // justShow
        // 
        this.justShow.AutoSize = true;
        this.justShow.Location = new System.Drawing.Point(63, 113);
        this.justShow.Name = "justShow";
        this.justShow.Size = new System.Drawing.Size(57, 17);
        this.justShow.TabIndex = 12;
        this.justShow.Text = "Show";
        this.justShow.UseVisualStyleBackColor = true;
        // 
        // unitLabel
        // 
        this.unitLabel.AutoSize = true;
        this.unitLabel.Location = new System.Drawing.Point(131, 40);
        this.unitLabel.Name = "unitLabel";
        this.unitLabel.Size = new System.Drawing.Size(21, 13);
        this.unitLabel.TabIndex = 11;
        this.unitLabel.Text = "px";
        // 
        // value
        // 
        this.value.Location = new System.Drawing.Point(63, 38);
        this.value.Maximum = new decimal(new int[] {
        5000,
        0,
        0,
        0});
        this.value.Name = "value";
        this.value.Size = new System.Drawing.Size(58, 20);
        this.value.TabIndex = 10;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(6, 40);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(47, 13);
        this.label2.TabIndex = 9;
        this.label2.Text = "Value";
        // 
        // snapGuide
        // 
        this.snapGuide.AutoSize = true;
        this.snapGuide.Checked = true;
        this.snapGuide.Location = new System.Drawing.Point(63, 90);
        this.snapGuide.Name = "snapGuide";
        this.snapGuide.Size = new System.Drawing.Size(48, 17);
        this.snapGuide.TabIndex = 5;
        this.snapGuide.TabStop = true;
        this.snapGuide.Text = "Snap";
        this.snapGuide.UseVisualStyleBackColor = true;
        // 
        // colorBox
        // 
        this.colorBox.BackColor = System.Drawing.Color.Fuchsia;
        this.colorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.colorBox.Location = new System.Drawing.Point(63, 12);
        this.colorBox.Name = "colorBox";
        this.colorBox.Size = new System.Drawing.Size(89, 20);
        this.colorBox.TabIndex = 4;
        this.colorBox.TabStop = false;
        this.colorBox.Click += new System.EventHandler(this.OnColorClick);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(6, 14);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(34, 13);
        this.label3.TabIndex = 3;
        this.label3.Text = "Color";
        // 
        // ValueDialog
        // 
        this.AcceptButton = this.ok;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancel;
        this.ClientSize = new System.Drawing.Size(161, 162);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.cancel);
        this.Controls.Add(this.ok);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.Name = "ValueDialog";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "New Ruler";
        this.Load += new System.EventHandler(this.OnLoad);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.lineWidth)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.value)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.colorBox)).EndInit();
        this.ResumeLayout(false);

    }

    private void OnLoad(object sender, EventArgs e)
    {
    }

    private void OnCancel(object sender, EventArgs e)
    {
        // The Cancel button also carries DialogResult.Cancel, so ShowDialog reports Cancel and Tag
        // stays unset.
        Close();
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        decimal pixels = 0;
        // Reverses the constructor's conversion; for example, 2.54 cm at 96 DPI gives 96 px. Other
        // leaves pixels at 0.
        switch (_type)
        {
            case MeasureUnit.Pixels:
                pixels = value.Value;
                break;
            case MeasureUnit.Inches:
                pixels = value.Value * (decimal)Program.GetHorizontalDpi();
                break;
            case MeasureUnit.Centimeters:
                pixels = (value.Value * (decimal)Program.GetHorizontalDpi()) / 2.54M;
                break;
            case MeasureUnit.Picas:
                pixels = (value.Value * (decimal)Program.GetHorizontalDpi()) / 6;
                break;
        }
        Tag = new MeasureResult(
            (float)pixels,
            colorBox.BackColor,
            (int)lineWidth.Value,
            snapGuide.Checked);
        DialogResult = DialogResult.OK;
        Close();
    }

    private void OnColorClick(object sender, EventArgs e)
    {
       using (var dialog = new ColorDialog()){
            // Seeds the picker with the current color; only OK replaces it, so cancelling keeps
            // the old color.
            dialog.Color = colorBox.BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
                colorBox.BackColor = dialog.Color;
       }
    }
}
