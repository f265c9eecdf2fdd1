// Host stand-in for the Windows Home Server SDK (Microsoft.HomeServer.SDK.Interop.v1):
// WHSInfoClass and its application folders, kept as directories under the root named by
// the environment variable DISKMGT_APPFOLDER_ROOT.
namespace Microsoft.HomeServer.SDK.Interop.v1
{
    using System;
    using System.IO;

    public interface IApplicationFolder
    {
        string Path { get; }
    }

    public partial class WHSInfoClass
    {
        public void Init(string appName)
        {
        }

        public IApplicationFolder GetApplicationFolder(Guid applicationId)
        {
            string path = ApplicationFolderPath(applicationId);
            if (!Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(path);
            }

            return new ApplicationFolder(path);
        }

        public IApplicationFolder CreateApplicationFolder(Guid applicationId, string friendlyName)
        {
            string path = ApplicationFolderPath(applicationId);
            Directory.CreateDirectory(path);
            return new ApplicationFolder(path);
        }

        private static string ApplicationFolderPath(Guid applicationId)
        {
            string root = Environment.GetEnvironmentVariable("DISKMGT_APPFOLDER_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HomeServerApplicationFolders");
            }

            return System.IO.Path.Combine(System.IO.Path.GetFullPath(root), applicationId.ToString("D"));
        }

        private class ApplicationFolder : IApplicationFolder
        {
            public ApplicationFolder(string path)
            {
                Path = path.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            }

            public string Path { get; }
        }
    }
}
