using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DwfConverter.Tests")]
