// Stand-in for the native hatch library's pattern factory, which this repository does not hold.
// A pattern handle is a GCHandle to the pattern itself; the text engine stand-in (stubs/TtfNative.cs)
// keeps it and frees it on ClearHatchPattern or DeleteText.

using System;
using System.Runtime.InteropServices;

namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// Makes hatch pattern handles for the text engine
  /// </summary>
  internal static class HatchUtil
  {
    internal static IntPtr CreateHatchPattern(HatchPattern pattern)
    {
      return GCHandle.ToIntPtr(GCHandle.Alloc(pattern));
    }
  }
}
