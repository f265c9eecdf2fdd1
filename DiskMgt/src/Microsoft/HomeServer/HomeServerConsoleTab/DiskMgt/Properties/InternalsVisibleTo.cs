using System.Runtime.CompilerServices;

// The console tests reach the internal helpers (DiskHelper, ListViewColumnSorter rows).
[assembly: InternalsVisibleTo("Console.Tests")]
