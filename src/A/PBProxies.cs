using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  // PB members and List<PB>. One proxy class per member, as the engine's files call them.
  internal static class AJD
  {
    public static int A(PB segment) => segment.StartIndex;
  }

  internal static class BJD
  {
    public static PB A(List<PB> list, int index) => list[index];
  }

  internal static class CJD
  {
    public static int A(List<PB> list) => list.Count;
  }

  internal static class EJD
  {
    public static List<PB> A() => new List<PB>();
  }

  internal static class NID
  {
    public static void A(List<PB> list, Comparison<PB> comparison) => list.Sort(comparison);
  }

  internal static class OID
  {
    public static void A(List<PB> list, PB segment) => list.Add(segment);
  }

  internal static class RGD
  {
    public static HatchPoint A(PB segment) => segment.EndPoint;

    public static HatchPoint B(PB segment) => segment.EndPoint;
  }

  internal static class SGD
  {
    public static HatchPoint A(PB segment) => segment.StartPoint;

    public static HatchPoint B(PB segment) => segment.StartPoint;
  }

  internal static class TGD
  {
    public static void A(PB segment, int value) => segment.StartIndex = value;
  }

  internal static class UGD
  {
    public static void A(PB segment, HatchPoint value) => segment.EndPoint = value;
  }

  internal static class VGD
  {
    public static void A(PB segment, HatchPoint value) => segment.StartPoint = value;
  }
}
