namespace Common.Tests
{
    using System;
    using System.IO;

    /// <summary>
    /// Points the application-folder stand-in at a fresh directory for this test run, on a machine without the event log.
    /// </summary>
    internal static class TestAppFolder
    {
        static TestAppFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "diskmgt-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DISKMGT_APPFOLDER_ROOT", Root);

            // Mono's file-based event log in an empty folder: the machine has no event log registered.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Root, "eventlog"));
        }

        internal static string Root { get; }

        internal static void Use()
        {
        }
    }
}
