/*
 * Validates a control's license through the .NET LicenseManager and returns it as a VelsaTraFile,
 * or null after logging when validation raises a null-reference or license exception. It also
 * forwards a license string for a control type to the generic VelsaTra provider. Callers of
 * ValidateLicense must handle a null result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt;
using VelsaTra.Common.Interfaces;
using VelsaTra.Common.Licenses;
using JalraNo.DiskMgt.Common.Log;
using Component = JalraNo.DiskMgt.Common.Log.Component;

internal static class LicenseHelper
{
    internal static VelsaTraFile ValidateLicense(Type type, Control instance)
    {
        try
        {
            // The cast throws if the validated license is not a VelsaTraFile; that error is not
            // caught here.
            return (VelsaTraFile)LicenseManager.Validate(type, instance);
        }
        catch (NullReferenceException)
        {
            Logger.Write(TraceLevel.Error, Component.ConsoleTab, "NullReferenceException");
            return null;
        }
        catch (LicenseException)
        {
            Logger.Write(TraceLevel.Error, Component.ConsoleTab, "LicenseException");
            return null;
        }
    }

    internal static void SetAssemblyLicense<T>(T control, string license) where T : IVelsaTradControl
    {
        // The generic provider is closed over T, so each control type sets its own assembly
        // license.
        VelsaTra.Licenses.VelsaTraProvider<T>.SetAssemblyLicense(control, license);
    }
}
