using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  // LB members and List<LB>. One proxy class per member, as the engine's files call them.
  internal static class AFD
  {
    public static void A(LB edge, double value) => edge.MaxY = value;
  }

  internal static class BFD
  {
    public static void A(LB edge, double value) => edge.MinY = value;
  }

  internal static class CFD
  {
    public static void A(LB edge, double value) => edge.MaxX = value;
  }

  internal static class DFD
  {
    public static void A(LB edge, double value) => edge.MinX = value;
  }

  internal static class EFD
  {
    public static void A(LB edge, HatchPoint value) => edge.EndPoint = value;

    public static void B(LB edge, HatchPoint value) => edge.EndPoint = value;
  }

  internal static class FFD
  {
    public static void A(LB edge, HatchPoint value) => edge.StartPoint = value;

    public static void B(LB edge, HatchPoint value) => edge.StartPoint = value;
  }

  internal static class GFD
  {
    public static void A(LB edge, FB value) => edge.EdgeDirection = value;

    public static void B(LB edge, FB value) => edge.EdgeDirection = value;
  }

  internal static class HFD
  {
    public static HatchPoint A(LB edge) => edge.EndPoint;

    public static HatchPoint B(LB edge) => edge.EndPoint;
  }

  internal static class IFD
  {
    public static HatchPoint A(LB edge) => edge.StartPoint;

    public static HatchPoint B(LB edge) => edge.StartPoint;
  }

  internal static class IGD
  {
    public static double A(LB edge) => edge.MaxX;
  }

  internal static class JFD
  {
    public static double A(LB edge) => edge.MinX;

    public static double B(LB edge) => edge.MinX;
  }

  internal static class JGD
  {
    public static double A(LB edge) => edge.MaxY;
  }

  internal static class KDD
  {
    public static FB A(LB edge) => edge.EdgeDirection;

    public static FB B(LB edge) => edge.EdgeDirection;
  }

  internal static class KFD
  {
    public static double A(LB edge) => edge.MinY;
  }

  internal static class LFD
  {
    public static void A(LB edge, LB value) => edge.NextEdge = value;
  }

  internal static class MFD
  {
    public static LB A(LB edge) => edge.NextEdge;

    public static LB B(LB edge) => edge.NextEdge;
  }

  internal static class NFD
  {
    public static void A(LB edge, NB value) => edge.Loop = value;
  }

  internal static class OFD
  {
    public static NB A(LB edge) => edge.Loop;

    public static NB B(LB edge) => edge.Loop;
  }

  internal static class SFD
  {
    public static LB A(List<LB> list, int index) => list[index];
  }

  internal static class SHD
  {
    public static void A(IList<LB> list, LB edge) => list.Add(edge);
  }

  internal static class TFD
  {
    public static int A(List<LB> list) => list.Count;
  }

  internal static class UFD
  {
    public static void A(List<LB> list, Comparison<LB> comparison) => list.Sort(comparison);
  }

  internal static class VFD
  {
    public static void A(List<LB> list, LB edge) => list.Add(edge);
  }

  internal static class XFD
  {
    public static List<LB> A() => new List<LB>();
  }
}
