// Host stand-in for System.Management (WMI): scopes, queries, objects, paths and the searcher.
// The objects are computed from the server description file (see ServerWmi.cs).
namespace System.Management
{
    using System.Collections;
    using System.Collections.Generic;

    public class ConnectionOptions
    {
        // Ignored: every answer is in English.
        public string Locale { get; set; }
    }

    public class ManagementScope
    {
        internal readonly string Namespace;

        public ManagementScope(string path) : this(path, null)
        {
        }

        public ManagementScope(string path, ConnectionOptions options)
        {
            // "\\.\ROOT\CIMV2" gives "root\cimv2"; the machine part is dropped.
            if (path.StartsWith(@"\\")) path = path.Substring(path.IndexOf('\\', 2) + 1);
            Namespace = path.ToLowerInvariant();
        }
    }

    public class ObjectQuery
    {
        internal readonly string QueryString;

        public ObjectQuery(string query)
        {
            QueryString = query;
        }
    }

    public class EventQuery
    {
    }

    public class WqlEventQuery : EventQuery
    {
        public string EventClassName { get; set; }
        public TimeSpan WithinInterval { get; set; }
        public string Condition { get; set; }
    }

    public class ManagementPath
    {
        private readonly string path;

        internal ManagementPath(string path, string className)
        {
            this.path = path;
            ClassName = className;
        }

        public string ClassName { get; }

        public override string ToString() => path;
    }

    public class ManagementBaseObject
    {
        // Property names compare case-insensitively, as in WMI.
        internal readonly Dictionary<string, object> Properties =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(ManagementPath classPath)
        {
            ClassPath = classPath;
        }

        public ManagementPath ClassPath { get; }

        /// <summary>
        /// A missing property throws ArgumentException here, whereas System.Management throws
        /// ManagementException with the NotFound code.
        /// </summary>
        public object this[string propertyName] =>
            Properties.TryGetValue(propertyName, out var value) ? value : throw new ArgumentException("Not found", propertyName);
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(ManagementPath classPath, ManagementPath path) : base(classPath)
        {
            Path = path;
        }

        public ManagementPath Path { get; }
    }

    /// <summary>
    /// Unlike System.Management's collection, this one offers only enumeration: it has no Count,
    /// CopyTo or Dispose.
    /// </summary>
    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator() => objects.GetEnumerator();
    }

    public class ManagementObjectSearcher
    {
        private readonly ManagementScope scope;
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.scope = scope;
            this.query = query;
        }

        // Reads the server description file anew on every call.
        public ManagementObjectCollection Get() =>
            new ManagementObjectCollection(ServerWmi.Query(scope.Namespace, query.QueryString));
    }
}
