// Host stand-in support: reads the server description file that stands in for the Windows Home
// Server's disks (its SDK, storage manager and WMI). The file is named by the environment variable
// DISKMGT_SERVER_XML; without it, or without the file, the server has no disks.
namespace Microsoft.HomeServer.SDK.Interop.v1
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Xml.Linq;

    internal static class ServerDescription
    {
        internal static readonly object WriteLock = new object();

        internal static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("DISKMGT_SERVER_XML"); }
        }

        // Re-read on every query, so each process sees the current state. A reader that meets a
        // half-written file (another process writing it) tries again.
        internal static XElement Load()
        {
            string path = FilePath;
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    {
                        return new XElement("server");
                    }

                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        return XDocument.Load(stream, LoadOptions.PreserveWhitespace).Root;
                    }
                }
                catch (Exception ex) when ((ex is IOException || ex is System.Xml.XmlException) && attempt < 20)
                {
                    Thread.Sleep(25);
                }
            }
        }

        // Written to a temporary file and renamed over the original, so readers never see a
        // partial file. Comments and layout of the file are kept.
        internal static void Save(XElement server)
        {
            string path = FilePath;
            string temp = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            server.Document.Save(temp, SaveOptions.DisableFormatting);
            File.Replace(temp, path, null);
        }

        internal static DateTime LastWriteTimeUtc()
        {
            string path = FilePath;
            return string.IsNullOrEmpty(path) || !File.Exists(path) ? DateTime.MinValue : File.GetLastWriteTimeUtc(path);
        }

        internal static string Text(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? string.Empty : attribute.Value;
        }

        internal static bool Bool(XElement element, string name)
        {
            return string.Equals(Text(element, name), "true", StringComparison.OrdinalIgnoreCase);
        }

        internal static long Long(XElement element, string name)
        {
            string text = Text(element, name);
            return text.Length == 0 ? 0 : long.Parse(text, CultureInfo.InvariantCulture);
        }

        internal static Guid Id(XElement element, string name)
        {
            string text = Text(element, name);
            return text.Length == 0 ? Guid.Empty : new Guid(text);
        }

        internal static T Enum<T>(XElement element, string name, T fallback) where T : struct
        {
            T value;
            return System.Enum.TryParse(Text(element, name), true, out value) ? value : fallback;
        }
    }
}
