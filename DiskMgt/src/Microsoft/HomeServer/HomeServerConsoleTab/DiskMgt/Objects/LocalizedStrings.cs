/*
 * Looks up a resource key as text in the current thread's UI culture.
 */
using System.Reflection;
using System.Resources;
using System.Threading;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	public static class LocalizedStrings
	{
		public static string GetLocalizedString(string resource)
		{
            ResourceManager lManager = new ResourceManager(Resources.BaseResourceName, Assembly.GetExecutingAssembly());
            // GetString returns null when the key is not found in the resources.
            return lManager.GetString(resource, Thread.CurrentThread.CurrentUICulture);
		}
	}
}
