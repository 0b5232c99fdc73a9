static class AppFiles
{
    /// <summary>
    /// The suffix of the registration file that Program.Main looks for.
    /// </summary>
    public static string y()
    {
        return ".reg";
    }
}
