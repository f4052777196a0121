using System.Runtime.CompilerServices;

// The code set repositories of Aladdin, Obtatia and Shafafiya are built on Falcon's internal
// repositories; the tests read a code set file without its 30-minute cache.
[assembly: InternalsVisibleTo("Falcon.Aladdin.Repositories")]
[assembly: InternalsVisibleTo("Falcon.Obtatia")]
[assembly: InternalsVisibleTo("Falcon.Shafafiya")]
[assembly: InternalsVisibleTo("Galvelin.Tests")]
