using System.Runtime.CompilerServices;

// The service's tests call the internal DiskManager directly.
[assembly: InternalsVisibleTo("Service.Tests")]
