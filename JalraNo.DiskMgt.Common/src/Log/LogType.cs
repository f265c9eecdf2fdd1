/*
 * Four log categories numbered from 0 upward; Service, being 0, is the default value.
 */
namespace JalraNo.DiskMgt.Common.Log
{
    public enum LogType
    {
        Service = 0,
        ConsoleTab,
        SettingsTab,
        Common
    }
}
