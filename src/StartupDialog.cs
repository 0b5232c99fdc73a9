/*
 * Asks an unregistered user whether to go on. Continue sets Tag and closes with OK from its
 * handler, while Exit, which is also the CancelButton for Escape, closes through its DialogResult
 * of Cancel.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Shown when no registration is found. Continue puts 0 in Tag and returns OK; Exit returns
/// Cancel.
/// </summary>
public sealed class StartupDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Label message;
    private Button continueButton;
    private Button exit;

    public StartupDialog()
    {
        InitializeComponent();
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
        this.message = new System.Windows.Forms.Label();
        this.continueButton = new System.Windows.Forms.Button();
        this.exit = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // message
        // 
        this.message.Location = new System.Drawing.Point(12, 12);
        this.message.Name = "message";
        this.message.Size = new System.Drawing.Size(220, 40);
        this.message.TabIndex = 0;
        this.message.Text = "This copy of Ruler is not registered.";
        // 
        // continueButton
        // 
        this.continueButton.Location = new System.Drawing.Point(12, 60);
        this.continueButton.Name = "continueButton";
        this.continueButton.Size = new System.Drawing.Size(75, 23);
        this.continueButton.TabIndex = 1;
        this.continueButton.Text = "Continue";
        this.continueButton.UseVisualStyleBackColor = true;
        this.continueButton.Click += new System.EventHandler(this.OnContinue);
        // 
        // exit
        // 
        this.exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.exit.Location = new System.Drawing.Point(157, 60);
        this.exit.Name = "exit";
        this.exit.Size = new System.Drawing.Size(75, 23);
        this.exit.TabIndex = 2;
        this.exit.Text = "Exit";
        this.exit.UseVisualStyleBackColor = true;
        // 
        // StartupDialog
        // 
        this.AcceptButton = this.continueButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.exit;
        this.ClientSize = new System.Drawing.Size(244, 95);
        this.Controls.Add(this.message);
        this.Controls.Add(this.continueButton);
        this.Controls.Add(this.exit);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "StartupDialog";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Ruler";
        this.ResumeLayout(false);

    }

    private void OnContinue(object sender, EventArgs e)
    {
        // Program.Main passes Tag through Convert.ToInt32 to RulerForm(int).
        Tag = 0;
        DialogResult = DialogResult.OK;
        Close();
    }
}
