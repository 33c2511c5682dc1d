/*
 * Declares an opaque native C++ type with no fields and a fixed 24-byte size.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct bad_array_new_length
    {
    }
}
