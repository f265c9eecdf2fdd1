// Host stand-in for the Windows Home Server console extensibility contract
// (Microsoft.HomeServer.Extensibility): the interfaces a console tab and a settings tab
// implement, the services the console offers them, and the tab identifier attribute.
namespace Microsoft.HomeServer.Extensibility
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TabIdentifierAttribute : Attribute
    {
        public TabIdentifierAttribute(string guid)
        {
        }
    }

    public interface IConsoleTab
    {
        bool GetHelp();
    }

    public interface ITabStatus
    {
    }

    public interface ITabExtender
    {
        Guid SettingsGuid { get; }
        Control TabControl { get; }
        Bitmap TabImage { get; }
        string TabText { get; }
        void Refresh();
        ITabExtender Next { get; }
        ITabStatus Status { get; }
        int TabOrdinal { get; }
    }

    public interface ISettingsTab
    {
        Guid SettingsGuid { get; }
        Control TabControl { get; }
        Bitmap TabImage { get; }
        string TabText { get; }
        bool Commit();
    }

    public interface IConsoleServices
    {
        void OpenTab(string tabGuid);
        void OpenSettings(Guid settingsGuid);
        void OpenUrl(string url);
        void EnableSettingsApply();
    }
}
