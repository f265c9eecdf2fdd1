/*
 * Parses a stream's full UTF-8 text into a new XmlDocument that has no XmlResolver.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace VelsaTra.Common.Extensions
{
    public static class XmlHelper
    {
        /// <summary>
        /// Converts a stream to an XmlDocument.
        /// </summary>
        public static XmlDocument FromStream(Stream stream)
        {
            XmlDocument licenseDocument = new XmlDocument();
            licenseDocument.XmlResolver = null;

            // Disposing this reader also closes the caller's stream.
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                // Rewinds so that a partly read stream still parses whole; the stream must be
                // seekable.
                reader.BaseStream.Position = 0;
                licenseDocument.LoadXml(reader.ReadToEnd());
            }

            return licenseDocument;
        }
    }
}
