/*
 * Startup records the screen DPI for unit conversion, then opens RulerForm either with a validator
 * built from saved settings and a per-machine file, or with a number returned by StartupDialog.
 * DpiX and DpiY are set only here, so GetHorizontalDpi and GetVerticalDpi return 0 until Main has
 * run.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Ruler.Properties;
using System.Text;

static class Program
{

    private static float DpiX;
    private static float DpiY;

    public static float GetHorizontalDpi()
    {
        return DpiX;
    }

    public static float GetVerticalDpi()
    {
        return DpiY;
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
        // The Graphics of a 1x1 bitmap supplies DpiX and DpiY before any form exists.
        using (var bitmap = new Bitmap(1, 1))
        using (var g = Graphics.FromImage(bitmap))
        {
            DpiX = g.DpiX;
            DpiY = g.DpiY;
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        string regFile = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\Sys." + SystemInformation.ComputerName.ToLower() + AppFiles.y();
        LicenseValidator validator = null;
        if (File.Exists(regFile) && !string.IsNullOrEmpty(Settings.Default.User) && !string.IsNullOrEmpty(Settings.Default.Key))
        {
            try
            {
                validator = KeyFactory.kd(Settings.Default.Key);
                var regText = File.ReadAllText(regFile, Encoding.UTF8);
                // RulerForm runs only when ea of the file text equals the saved User; a mismatch
                // ends Main with no form shown.
                if (validator.ea(regText) == Settings.Default.User)
                    Application.Run(new RulerForm(validator));
            }
            catch
            {
                // Any exception from kd, the file read or ea falls back to StartupDialog, whose
                // Tag must convert to an int.
                using (var retry = new StartupDialog())
                {
                    if (retry.ShowDialog() == DialogResult.OK && retry.Tag != null)
                        Application.Run(new RulerForm(Convert.ToInt32(retry.Tag)));
                }
            }
        }
        else
        {
            using (var retry = new StartupDialog())
            {
                if (retry.ShowDialog() == DialogResult.OK && retry.Tag != null)
                    Application.Run(new RulerForm(Convert.ToInt32(retry.Tag)));
            }
        }
    }
}
