/*
 * Runs the program's entry point under Harness and checks which forms it opens for three
 * registration states: none, a stored key that is not Base64, and a file that decodes to a name
 * other than the stored user. WithLicence writes the registration file and settings for a single
 * run and removes them afterwards.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Ruler.Properties;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void UnregisteredStartContinuesToTheRulerOrExits()
    {
        // The ruler is closed once it opens so that Main can return and the list of shown forms is
        // complete.
        var shown = Harness.RunMain(form =>
        {
            if (form is StartupDialog)
                Harness.Click(form, "continueButton");
            else
                form.Close();
        });
        Assert.Equal(new[] { "StartupDialog", "RulerForm" }, shown);

        shown = Harness.RunMain(form => Harness.Click(form, "exit"));
        Assert.Equal(new[] { "StartupDialog" }, shown);
    }

    [Fact]
    public void KeyThatIsNotBase64FallsBackToStartupDialog()
    {
        // Decoding the key throws FormatException, and the run is expected to end the same way as
        // an unregistered start.
        var shown = WithLicence("someone", "not a key!", "c29tZW9uZQ==", form => form.Close());
        Assert.Equal(new[] { "StartupDialog" }, shown);
    }

    [Fact]
    public void FileThatDecodesToAnotherNameEndsWithNoWindow()
    {
        var text = Convert.ToBase64String(Encoding.UTF8.GetBytes("someone"));
        // The file holds the stored user name in plain Base64, so passing it through the cipher
        // with a 4-byte key is expected to give a different name, and Main is expected to open no
        // form.
        var shown = WithLicence("someone", Convert.ToBase64String(new byte[] { 1, 2, 3, 4 }), text, form => form.Close());
        Assert.Empty(shown);
    }

    private static System.Collections.Generic.List<string> WithLicence(string user, string key, string fileText, Action<Form> act)
    {
        // The path Program.Main reads; the system folder is "" under Mono, so it lies in the
        // working directory there.
        string regFile = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\Sys." + SystemInformation.ComputerName.ToLower() + AppFiles.y();
        File.WriteAllText(regFile, fileText);
        Settings.Default.User = user;
        Settings.Default.Key = key;
        try
        {
            return Harness.RunMain(act);
        }
        finally
        {
            // Runs even if Main throws, so later tests start with no file and empty User and Key.
            File.Delete(regFile);
            Settings.Default.User = "";
            Settings.Default.Key = "";
        }
    }
}
