using System.ServiceProcess;

static class ServiceStarter
{
  /// <summary>
  /// The main entry point for the application.
  /// </summary>
  static void Main()
  {
    var ServicesToRun = new ServiceBase[]
    {
      new DiskManagementService()
    };

    // Blocks until the service control manager stops every service in the array, so nothing should
    // follow it.
    ServiceBase.Run(ServicesToRun);
  }
}
