namespace Common.Tests
{
    using System;
    using System.IO;

    /// <summary>
    /// Points the application-folder stand-in at a fresh directory for this test run.
    /// </summary>
    internal static class TestAppFolder
    {
        static TestAppFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "diskmgt-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DISKMGT_APPFOLDER_ROOT", Root);
        }

        internal static string Root { get; }

        internal static void Use()
        {
        }
    }
}
