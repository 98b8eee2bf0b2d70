using System;
using System.Collections.Generic;

namespace A
{
  internal class MB
  {
    public MB()
      : base()
    {
    }

    /// <summary>
    /// Offsets an open source, or passes a closed one through unsplit; the starting index then
    /// depends on which branch ran.
    /// </summary>
    private static void A(JB source, List<JB> results, bool skipReverse, double offset)
    {
      JB bulge;
      int startIndex = GD.A(24100);
      List<JB> resultantOffsetBulges = new List<JB>();
      if (!source.Simple)
      {
        source.B(offset);
        SB.A(source, resultantOffsetBulges, GD.A(24104) != 0, offset);
      }
      else
      {
        startIndex = GD.A(24108);
        resultantOffsetBulges.Add(source.A());
      }
      for (int count = resultantOffsetBulges.Count, i = startIndex; i < count; i += GD.A(24120))
      {
        bulge = resultantOffsetBulges[i];
        results.Add(bulge);
        // Pieces with area above the threshold have their vertex list passed to PFD, unless
        // skipReverse is set.
        if (!skipReverse && bulge.gjk() > GD.gik(24112))
          bulge.Points.Reverse();
      }
    }

    private static void A(double offset, List<JB> results, JB source, bool skipSplit, Ixtador.Framework.Hatch.HatchCornerStyle cornerStyle)
    {
      List<JB> resultantOffsetBulges1 = new List<JB>();
      List<JB> resultantOffsetBulges2 = new List<JB>();
      JB offsetBulge;
      JB candidate;
      // The flag is set when the signed area and the offset have opposite signs; it is passed to
      // the split and offset steps and chooses the area test below.
      bool flag = source.gjk() * offset < GD.gik(24124);
      source.B(offset);
      if (!skipSplit)
        SB.A(source, resultantOffsetBulges1, flag, offset);
      else
        resultantOffsetBulges1.Add(source);
      int count = resultantOffsetBulges1.Count;
      for (int i = GD.A(24132); i < count; i += GD.A(24164))
      {
        JB piece = resultantOffsetBulges1[i];
        double pieceArea = piece.gjk();
        // Pieces with exactly the threshold area are skipped and never offset.
        if (pieceArea != GD.gik(24136))
        {
          resultantOffsetBulges2.Clear();
          offsetBulge = new JB();
          piece.A(offsetBulge, offset, flag, cornerStyle);
          offsetBulge.B(offset);
          SB.A(offsetBulge, resultantOffsetBulges2, flag, offset);
          for (int index = GD.A(24144); index < resultantOffsetBulges2.Count; index += GD.A(24160))
          {
            candidate = resultantOffsetBulges2[index];
            if (candidate.Points.Count > GD.A(24148))
            {
              double candidateArea = candidate.gjk();
              // Candidates are kept only if their absolute area moves the right way against the
              // piece: larger when the flag is set, smaller otherwise.
              if ((flag && Math.Abs(candidateArea) > Math.Abs(pieceArea)) || (!flag && Math.Abs(candidateArea) < Math.Abs(pieceArea)))
              {
                // A negative product means the candidate's area sign differs from the piece's, so
                // its vertex list is passed to PFD.
                if (pieceArea * candidateArea < GD.gik(24152))
                  candidate.Points.Reverse();
                results.Add(candidate);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// The source's closed state is changed for the offset run and put back afterwards, so the
    /// caller's polyline keeps its closed state.
    /// </summary>
    public static void B(double offset, JB source, List<JB> results, Ixtador.Framework.Hatch.HatchCornerStyle cornerStyle, bool skipReverse)
    {
      List<JB> resultantOffsetBulges = new List<JB>();
      JB bulge;
      bool wasClosed = source.Closed;
      source.Closed = GD.A(24168) != 0;
      MB.A(source, resultantOffsetBulges, skipReverse, offset);
      for (int count = resultantOffsetBulges.Count, index = GD.A(24172); index < count; index += GD.A(24180))
      {
        bulge = resultantOffsetBulges[index];
        MB.A(offset, results, bulge, GD.A(24176) != 0, cornerStyle);
      }
      source.Closed = wasClosed;
    }
  }
}
