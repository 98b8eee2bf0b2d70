using System;
using System.Collections.Generic;

namespace A
{
  // TB members and List<TB>. One proxy class per member, as the engine's files call them.
  internal static class FJD
  {
    public static void A(TB node, JB value) => node.OuterPolyline = value;

    public static void B(TB node, JB value) => node.OuterPolyline = value;
  }

  internal static class GJD
  {
    public static void A(List<TB> list, Comparison<TB> comparison) => list.Sort(comparison);
  }

  internal static class HJD
  {
    public static List<TB> A() => new List<TB>();
  }

  internal static class IJD
  {
    public static void A(TB node, List<TB> value) => node.InnerPolyNodeList = value;
  }

  internal static class JJD
  {
    public static void A(TB node, bool value) => node.ClockwisePolygon = value;
  }

  internal static class KJD
  {
    public static void A(TB node, double value) => node.OuterPolyArea = value;
  }

  internal static class LHD
  {
    public static JB A(TB node) => node.OuterPolyline;
  }

  internal static class MHD
  {
    public static bool A(TB node) => node.ClockwisePolygon;
  }

  internal static class NHD
  {
    public static void A(List<TB> list, TB node) => list.Add(node);
  }

  internal static class OHD
  {
    public static int A(List<TB> list) => list.Count;
  }

  internal static class PHD
  {
    public static TB A(List<TB> list, int index) => list[index];
  }

  internal static class QHD
  {
    public static List<TB> A(TB node) => node.InnerPolyNodeList;
  }

  internal static class RHD
  {
    public static double A(TB node) => node.OuterPolyArea;
  }
}
