using System.Collections.Generic;

namespace A
{
  // NB members and List<NB>. One proxy class per member, as the engine's files call them.
  internal static class AGD
  {
    public static int A(List<NB> list) => list.Count;
  }

  internal static class PGD
  {
    public static void A(List<NB> list, NB loop) => list.Add(loop);
  }

  internal static class QFD
  {
    public static void A(NB loop, KB value) => loop.LoopState = value;

    public static void B(NB loop, KB value) => loop.LoopState = value;
  }

  internal static class QGD
  {
    public static List<NB> A() => new List<NB>();
  }

  internal static class RFD
  {
    public static void A(NB loop, List<LB> value) => loop.OffsetEdges = value;
  }

  internal static class WFD
  {
    public static List<LB> A(NB loop) => loop.OffsetEdges;

    public static List<LB> B(NB loop) => loop.OffsetEdges;
  }

  internal static class YFD
  {
    public static KB A(NB loop) => loop.LoopState;
  }

  internal static class ZFD
  {
    public static NB A(List<NB> list, int index) => list[index];
  }
}
