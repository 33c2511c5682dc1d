// Stand-in for the CAD system's AcGeMatrix3d (its 4x4 geometry matrix, 16 doubles).
// The CAD host is not rebuilt: this opaque struct only gives CSetter._cur_matrix its size.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 128)]
public struct AcGeMatrix3d
{
}
