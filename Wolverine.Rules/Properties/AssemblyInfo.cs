using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Galvelin.Tests")]
