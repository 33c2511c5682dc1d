/*
 * Declares an opaque native C++ type with no fields and a fixed 24-byte size.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct exception
    {
    }
}
