using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  // HatchPoint members and List<HatchPoint>. One proxy class per member, as the engine's files call them.
  internal static class AED
  {
    public static void A(List<HatchPoint> points, HatchPoint point) => points.Add(point);
  }

  internal static class AID
  {
    public static bool A(HatchPoint first, HatchPoint second) => first.X == second.X && first.Y == second.Y;
  }

  internal static class BED
  {
    public static HatchPoint A(double x, double y) => new HatchPoint(x, y);
  }

  internal static class IDD
  {
    public static double A(HatchPoint point) => point.Y;
  }

  internal static class JDD
  {
    public static double A(HatchPoint point) => point.X;
  }

  internal static class MDD
  {
    public static void A(HatchPoint point, double value) => point.Y = value;
  }

  internal static class NDD
  {
    public static void A(HatchPoint point, double value) => point.X = value;
  }

  internal static class PFD
  {
    public static void A(List<HatchPoint> points) => points.Reverse();
  }

  internal static class QED
  {
    public static HatchPoint A() => new HatchPoint();
  }

  internal static class TID
  {
    public static void A(List<HatchPoint> points, IEnumerable<HatchPoint> source) => points.AddRange(source);
  }

  internal static class UID
  {
    public static void A(List<HatchPoint> points, int index, HatchPoint point) => points.Insert(index, point);
  }

  internal static class VDD
  {
    public static HatchPoint A(List<HatchPoint> points, int index) => points[index];
  }

  internal static class XDD
  {
    public static int A(List<HatchPoint> points) => points.Count;
  }
}
