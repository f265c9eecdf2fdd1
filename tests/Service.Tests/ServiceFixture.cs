using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Linq;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Ipc;
using JalraNo.DiskMgt.Service.Disks;
using JalraNo.DiskMgt.Service.Settings;
using Xunit;

// One service per process: its IPC port is fixed, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Service.Tests
{
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }

    /// <summary>
    /// The service started in this process as mono-service starts it (OnStart, whose ServiceMain
    /// opens the IPC channel and publishes DiskMonitorService), on a copy of stubs/server.xml, and
    /// a remote client of it.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        private readonly DiskManagementService service = new DiskManagementService();
        private readonly IpcChannel client;
        private readonly AppDomain console = AppDomain.CreateDomain("console", null, AppDomain.CurrentDomain.SetupInformation);

        public ServiceFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "diskmgt-service-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            ServerXml = Path.Combine(Root, "server.xml");
            Original = File.ReadAllText(Sample());
            File.WriteAllText(ServerXml, Original);
            Environment.SetEnvironmentVariable("DISKMGT_SERVER_XML", ServerXml);
            Environment.SetEnvironmentVariable("DISKMGT_APPFOLDER_ROOT", Path.Combine(Root, "folders"));

            WaitForFreePort();
            Call(service, typeof(ServiceBase), "OnStart", new object[] { new string[0] });
            client = IpcChannelHelper.CreateClientIpcChannel();
            Remote = (IDiskManagementService)Activator.GetObject(typeof(IDiskManagementService), "ipc://JalraNo.DiskManagement/DiskManager");
            WaitUntil(() => Remote.GetDisks().Count == 4);
            SettingsWrittenAtStart = File.ReadAllText(SettingsFile);
        }

        public string Root { get; }

        public string ServerXml { get; }

        public string Original { get; }

        public string SettingsWrittenAtStart { get; }

        public IDiskManagementService Remote { get; }

        public string AppFolder => Path.Combine(Root, "folders", "ad6d2dad-bbcb-4c4d-878c-a8a19935fd0a");

        public string SettingsFile => Path.Combine(AppFolder, "whsdiskmgt.serversettings.xml");

        public string NamesFile => Path.Combine(AppFolder, "whsdiskmgt.disknamelist.xml");

        public DiskMonitorService Monitor => (DiskMonitorService)typeof(DiskManagementService).GetField("diskMgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);

        public int ObserverCount => ((ICollection)typeof(DiskMonitorService).GetField("_observers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Monitor)).Count;

        public static XElement Disk(XElement server, int number) => server.Elements("disk").ElementAt(number - 1);

        public static void WaitUntil(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                try
                {
                    if (condition()) return;
                }
                catch (Exception) when (DateTime.UtcNow < end)
                {
                    // The service's lists change under the timers; ask again.
                }

                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// A running service (another run of these tests, or one started by hand) holds the IPC
        /// socket until it stops; wait for it, up to a minute, since a second server fails.
        /// </summary>
        public static void WaitForFreePort()
        {
            for (int i = 0; i < 600 && File.Exists(Path.Combine(Path.GetTempPath(), "JalraNo.DiskManagement")); i++)
                Thread.Sleep(100);
        }

        public static object Call(object target, Type type, string method, params object[] args) =>
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        public IDisk Disk(string name) => Remote.GetDisks().Single(d => d.Name == name);

        /// <summary>
        /// Back to the sample, no saved names and the given settings (defaults otherwise), and the
        /// service's list rebuilt by ForceRefresh.
        /// </summary>
        public void Reset(Action<ServiceSettings> settings = null)
        {
            // Silently, so no notification of the old state races the rebuild.
            Write(ServerXml, Original, true);
            File.Delete(NamesFile);
            ServiceSettings s = new ServiceSettings();
            settings?.Invoke(s);
            Serialize<ServiceSettings>.ToXml(s, SettingsFile);
            Remote.ForceRefresh();
            WaitUntil(() => Remote.GetDisks().Count == 4);
        }

        /// <summary>
        /// Changes the server description. A silent change keeps the file's time, so only what
        /// reads the file on its own (the service's timers) sees it, not the WHS notifications.
        /// </summary>
        public void Edit(Action<XElement> change, bool silent = false)
        {
            XDocument doc = XDocument.Load(ServerXml);
            change(doc.Root);
            Write(ServerXml, doc.ToString(), silent);
        }

        /// <summary>
        /// An observer in another application domain, so that the service calls it through a
        /// proxy and its notifications arrive by value, as in the console.
        /// </summary>
        public static Observer NewObserver(AppDomain domain) => (Observer)domain.CreateInstanceAndUnwrap(typeof(Observer).Assembly.FullName, typeof(Observer).FullName);

        public Observer Subscribe()
        {
            Observer o = NewObserver(console);
            Remote.AddObserver(o);
            o.Take();
            return o;
        }

        public static void WaitFor(Observer o, Func<Notification, bool> match)
        {
            List<Notification> seen = new List<Notification>();
            WaitUntil(() =>
            {
                seen.AddRange(o.Take());
                return seen.Any(match);
            });
        }

        public void Dispose()
        {
            Call(service, typeof(ServiceBase), "OnStop");
            ChannelServices.UnregisterChannel(client);
            AppDomain.Unload(console);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Replaces the server description at once; silent keeps its last-write time, so only the
        /// service's timers see the change.
        /// </summary>
        public static void Write(string serverXml, string text, bool silent)
        {
            string temp = serverXml + ".tmp";
            File.WriteAllText(temp, text);
            if (silent) File.SetLastWriteTimeUtc(temp, File.GetLastWriteTimeUtc(serverXml));
            File.Replace(temp, serverXml, null);
        }

        public static string Sample()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "stubs", "server.xml");
                if (File.Exists(path)) return path;
            }

            throw new FileNotFoundException("stubs/server.xml");
        }
    }

    /// <summary>
    /// A console-side observer that keeps what the service sends it.
    /// </summary>
    public sealed class Observer : MarshalByRefObject, IDiskObserver
    {
        private readonly List<Notification> received = new List<Notification>();

        public Guid ObserverId { get; } = Guid.NewGuid();

        public void Notify(Notification notification)
        {
            lock (received) received.Add(notification);
        }

        public void Subscribe(IDiskPublisher publisher)
        {
        }

        public void Unsubscribe(IDiskPublisher publisher)
        {
        }

        public List<Notification> Take()
        {
            lock (received)
            {
                List<Notification> taken = new List<Notification>(received);
                received.Clear();
                return taken;
            }
        }

        public override object InitializeLifetimeService() => null;
    }
}
