using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  // JB members and List<JB>. One proxy class per member, as the engine's files call them.
  internal static class FED
  {
    public static void A(List<JB> list, JB polyline) => list.Add(polyline);
  }

  internal static class HED
  {
    public static List<JB> A() => new List<JB>();
  }

  internal static class JED
  {
    public static int A(List<JB> list) => list.Count;
  }

  internal static class KED
  {
    public static void A(List<JB> list) => list.Clear();
  }

  internal static class MED
  {
    public static JB A(List<JB> list, int index) => list[index];
  }

  internal static class OED
  {
    public static int A(IList<JB> list) => list.Count;
  }

  internal static class PID
  {
    public static void A(List<JB> list, int index, JB polyline) => list[index] = polyline;
  }

  internal static class THD
  {
    public static JB A(IList<JB> list, int index) => list[index];
  }

  internal static class WDD
  {
    public static bool A(JB polyline) => polyline.Closed;
  }

  internal static class XED
  {
    public static bool B(JB polyline) => polyline.Simple;
  }

  internal static class YDD
  {
    public static List<HatchPoint> A(JB polyline) => polyline.Points;
  }

  internal static class YED
  {
    public static void A(JB polyline, bool value) => polyline.Simple = value;
  }

  internal static class ZDD
  {
    public static void A(JB polyline, bool value) => polyline.Closed = value;
  }

  internal static class ZED
  {
    public static bool B(JB polyline) => polyline.Simple;
  }
}
