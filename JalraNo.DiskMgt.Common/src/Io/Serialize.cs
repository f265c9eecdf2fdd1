namespace JalraNo.DiskMgt.Common.Io
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    #endregion
	
    /// <summary>
    /// T needs a public parameterless constructor, because a fresh instance is returned whenever
    /// the file is missing or unreadable.
    /// </summary>
    public static class Serialize<T> where T : new()
    {
        #region Methods

        /// <summary>
        /// Write an object to the specified xml file using xml serialization.
        /// </summary>
        /// <param name="target">
        /// Target object.
        /// </param>
        /// <param name="filePath">
        /// File to write to, if exists will be overwritten.
        /// </param>
        public static void ToXml(T target, string filePath)
        {
            // FileMode.Create truncates an existing file, so the old contents are gone even if
            // serialization then fails.
            using (Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;

                serializer.Serialize(writer, target);
            }
        }
		
        /// <summary>
        /// Read an Xml Serialized file and return an object of type specified.
        /// </summary>
        /// <param name="filePath">
        /// Xml Serialized file to read.
        /// </param>
        /// <returns>
        /// Object of type specified.
        /// </returns>
        public static T FromXml(string filePath)
        {
            XmlSerializer serializer;
            try
            {
                using (Stream stream = new FileStream(filePath, FileMode.Open))
                {
                    serializer = new XmlSerializer(typeof(T));
                    // XmlSerializer reports blank or malformed content as
                    // InvalidOperationException. The handler below returns a fresh instance and
                    // leaves the file as it is.
                    return (T)serializer.Deserialize(stream);
                }
            }
            catch (FileNotFoundException)
            {
                // For a reference type default(T) is null, so a new T is made; a value type uses
                // default(T). A missing file is written with these defaults so the next read finds
                // it. An exception from ToXml, such as a missing directory, reaches the caller.
                T target = default(T) != null ? default(T) : new T();
                ToXml(target, filePath);
                return target;
            }
            catch (InvalidOperationException)
            {
                // If the file exists, but is blank, then the above seems to throw a InvalidOperationException instead,
                // as a result we will just return an instance of the object. Upon saving our settings the next time around it should work as expected.
                return default(T) != null ? default(T) : new T();
            }
        }

        #endregion
    }
}
