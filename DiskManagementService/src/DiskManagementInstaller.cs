/*
 * Registers the DiskManagement Windows service with the installer: it runs as LocalSystem, starts
 * automatically, and depends on three other services.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

/// <summary>
/// RunInstaller(true) lets installutil find and run this installer in the assembly.
/// </summary>
[RunInstaller(true)]
public sealed class DiskManagementInstaller : Installer
{
    private IContainer components;
    private ServiceProcessInstaller processInstaller;
    private ServiceInstaller serviceInstaller;

    public DiskManagementInstaller()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing && (this.components != null)))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.processInstaller = new ServiceProcessInstaller();
        this.serviceInstaller = new ServiceInstaller();

        //Service Information
        this.processInstaller.Account = ServiceAccount.LocalSystem;
        this.processInstaller.Password = null;
        this.processInstaller.Username = null;

        //Service Information
        this.serviceInstaller.Description = "Monitoring and management service for Windows Home Server Disk Management Add-In";
        this.serviceInstaller.DisplayName = "Windows Home Server Disk Management";
        this.serviceInstaller.ServiceName = "DiskManagement";
        this.serviceInstaller.ServicesDependedOn = new string[] { "QSM", "pdl", "WHSTransportService" };
        this.serviceInstaller.StartType = ServiceStartMode.Automatic;

        //Add Installers
        this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.processInstaller, this.serviceInstaller });
    }
}
