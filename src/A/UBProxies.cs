using System;
using System.Collections.Generic;
using Ixtador.Framework.Hatching;

namespace A
{
  // UB members and List<UB>. One proxy class per member, as the engine's files call them.
  internal static class BID
  {
    public static List<HatchPoint> A(UB part) => part.Points;
  }

  internal static class CID
  {
    public static UB A(List<UB> list, int index) => list[index];
  }

  internal static class DID
  {
    public static int A(List<UB> list) => list.Count;
  }

  internal static class EID
  {
    public static void A(List<UB> list) => list.Clear();
  }

  internal static class FID
  {
    public static void A(UB part, bool value) => part.Visited = value;
  }

  internal static class GID
  {
    public static void A(UB part, UB value) => part.Next = value;
  }

  internal static class HID
  {
    public static int A(List<UB> list, UB part) => list.IndexOf(part);
  }

  internal static class IID
  {
    public static UB A(UB part) => part.Twin;
  }

  internal static class JID
  {
    public static void A(List<UB> list, Comparison<UB> comparison) => list.Sort(comparison);
  }

  internal static class KID
  {
    public static void A(List<UB> list, UB part) => list.Add(part);
  }

  internal static class LID
  {
    public static bool A(UB part) => part.Visited;
  }

  internal static class MID
  {
    public static List<UB> A() => new List<UB>();
  }

  internal static class QID
  {
    public static UB A(UB part) => part.Next;
  }

  internal static class RID
  {
    public static void A(UB part, double value) => part.Angle = value;
  }

  internal static class SID
  {
    public static void A(UB part, UB value) => part.Twin = value;
  }
}
