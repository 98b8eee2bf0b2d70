using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  // RB members and List<RB>. One proxy class per member, as the engine's files call them.
  internal static class BGD
  {
    public static HatchPoint A(RB rectangle) => rectangle.EndPoint;
  }

  internal static class CGD
  {
    public static HatchPoint A(RB rectangle) => rectangle.StartPoint;
  }

  internal static class DGD
  {
    public static double A(RB rectangle) => rectangle.XMax;
  }

  internal static class EGD
  {
    public static double A(RB rectangle) => rectangle.XMin;
  }

  internal static class FGD
  {
    public static double A(RB rectangle) => rectangle.YMin;
  }

  internal static class FHD
  {
    public static void A(RB rectangle, double value) => rectangle.YMax = value;
  }

  internal static class GGD
  {
    public static double A(RB rectangle) => rectangle.YMax;
  }

  internal static class GHD
  {
    public static void A(RB rectangle, double value) => rectangle.YMin = value;
  }

  internal static class HGD
  {
    public static RB A(List<RB> list, int index) => list[index];
  }

  internal static class HHD
  {
    public static void A(RB rectangle, double value) => rectangle.XMax = value;
  }

  internal static class IHD
  {
    public static void A(RB rectangle, double value) => rectangle.XMin = value;
  }

  internal static class JHD
  {
    public static void A(RB rectangle, HatchPoint value) => rectangle.EndPoint = value;
  }

  internal static class KGD
  {
    public static void A(List<RB> list, Comparison<RB> comparison) => list.Sort(comparison);
  }

  internal static class KHD
  {
    public static void A(RB rectangle, HatchPoint value) => rectangle.StartPoint = value;
  }

  internal static class LGD
  {
    public static int A(List<RB> list) => list.Count;
  }

  internal static class MGD
  {
    public static List<RB> A(List<RB> source) => new List<RB>(source);
  }

  internal static class NGD
  {
    public static List<RB> A() => new List<RB>();
  }

  internal static class OGD
  {
    public static void A(List<RB> list, RB rectangle) => list.Add(rectangle);
  }
}
