using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// manager nativo dei formati: il primo campo è il char* col nome del programma di conversione
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct PCFormat_Manager
{
}
