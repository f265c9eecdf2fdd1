// Host stand-in for System.Management (WMI) instance events: the watcher polls the server
// description file every WithinInterval and raises __InstanceCreationEvent and
// __InstanceDeletionEvent for the instances of "TargetInstance ISA '<Class>'" that appear or
// disappear (for Win32_LogicalDisk: a volume letter).
namespace System.Management
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs(ManagementBaseObject newEvent)
        {
            NewEvent = newEvent;
        }

        public ManagementBaseObject NewEvent { get; }
    }

    public class ManagementEventWatcher
    {
        private readonly ManagementScope scope;
        private readonly WqlEventQuery query;
        private ManualResetEvent stop;

        public ManagementEventWatcher(ManagementScope scope, EventQuery query)
        {
            this.scope = scope;
            this.query = (WqlEventQuery)query;
        }

        public event EventArrivedEventHandler EventArrived;

        public void Start()
        {
            var isa = Regex.Match(query.Condition ?? "", @"^\s*TargetInstance\s+ISA\s+'(\w+)'\s*$", RegexOptions.IgnoreCase);
            if (!isa.Success || query.WithinInterval <= TimeSpan.Zero)
                throw new ArgumentException("Invalid query: " + query.Condition);

            var select = "select * from " + isa.Groups[1].Value;
            var before = Instances(select);
            var stopped = stop = new ManualResetEvent(false);

            // One thread raises the events in turn, as WMI delivers them.
            new Thread(() =>
            {
                while (!stopped.WaitOne(query.WithinInterval))
                {
                    Dictionary<string, ManagementObject> now;
                    try
                    {
                        now = Instances(select);
                    }
                    catch (Exception)
                    {
                        // A file caught while being written is read again at the next interval.
                        continue;
                    }

                    foreach (var created in now.Keys.Except(before.Keys)) Raise("__InstanceCreationEvent", now[created]);
                    foreach (var deleted in before.Keys.Except(now.Keys)) Raise("__InstanceDeletionEvent", before[deleted]);
                    before = now;
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stop?.Set();
            stop = null;
        }

        private Dictionary<string, ManagementObject> Instances(string select) =>
            ServerWmi.Query(scope.Namespace, select).ToDictionary(o => o.Path.ToString());

        private void Raise(string eventClass, ManagementObject targetInstance)
        {
            // __InstanceOperationEvent covers creation and deletion alike.
            if (query.EventClassName != "__InstanceOperationEvent" && query.EventClassName != eventClass) return;

            var newEvent = new ManagementBaseObject(new ManagementPath(@"\\.\" + scope.Namespace + ":" + eventClass, eventClass));
            newEvent.Properties["TargetInstance"] = targetInstance;
            EventArrived?.Invoke(this, new EventArrivedEventArgs(newEvent));
        }
    }
}
