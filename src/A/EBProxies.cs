using System;
using System.Collections.Generic;

namespace A
{
  // EB members and List<EB>. One proxy class per member, as the engine's files call them.
  internal static class GDD
  {
    public static void B(EB crossing, LB value) => crossing.Second = value;
  }

  internal static class HDD
  {
    public static void B(EB crossing, LB value) => crossing.First = value;
  }

  internal static class LDD
  {
    public static LB A(EB crossing) => crossing.First;
  }

  internal static class UHD
  {
    public static LB A(EB crossing) => crossing.Second;
  }

  internal static class VHD
  {
    public static EB A(List<EB> list, int index) => list[index];
  }

  internal static class WHD
  {
    public static void A(List<EB> list, Comparison<EB> comparison) => list.Sort(comparison);
  }

  internal static class XHD
  {
    public static int A(List<EB> list) => list.Count;
  }

  internal static class YHD
  {
    public static void A(List<EB> list, EB crossing) => list.Add(crossing);
  }

  internal static class ZHD
  {
    public static List<EB> A() => new List<EB>();
  }
}
