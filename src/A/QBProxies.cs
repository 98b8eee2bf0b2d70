using System;
using System.Collections.Generic;

namespace A
{
  // QB members and List<QB>. One proxy class per member, as the engine's files call them.
  internal static class AHD
  {
    public static void A(QB split, double value) => split.X = value;
  }

  internal static class BHD
  {
    public static double A(QB split) => split.X;
  }

  internal static class CHD
  {
    public static double A(QB split) => split.Y;
  }

  internal static class DHD
  {
    public static PB A(QB split) => split.PolyEdge;
  }

  internal static class DJD
  {
    public static List<QB> A() => new List<QB>();
  }

  internal static class EHD
  {
    public static int A(QB split) => split.Index;
  }

  internal static class VID
  {
    public static bool A(QB split) => split.IsExists;
  }

  internal static class WGD
  {
    public static void A(QB split, bool value) => split.IsExists = value;
  }

  internal static class WID
  {
    public static QB A(List<QB> list, int index) => list[index];
  }

  internal static class XGD
  {
    public static void A(QB split, PB value) => split.PolyEdge = value;
  }

  internal static class XID
  {
    public static void A(List<QB> list, Comparison<QB> comparison) => list.Sort(comparison);
  }

  internal static class YGD
  {
    public static void A(QB split, int value) => split.Index = value;
  }

  internal static class YID
  {
    public static int A(List<QB> list) => list.Count;
  }

  internal static class ZGD
  {
    public static void A(QB split, double value) => split.Y = value;
  }

  internal static class ZID
  {
    public static void A(List<QB> list, QB split) => list.Add(split);
  }
}
