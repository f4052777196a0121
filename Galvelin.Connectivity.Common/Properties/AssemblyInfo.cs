using System.Runtime.CompilerServices;

// The connectivity settings set the stored passwords of logins (Login.Password has an internal setter).
[assembly: InternalsVisibleTo("Galvelin.Connectivity.Settings")]
