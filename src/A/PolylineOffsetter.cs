/*
 * Offsets a polyline by a signed distance and appends the resulting polylines to a caller's list.
 * Offset temporarily overwrites the source's Closed flag and runs SplitIntoPieces, which breaks a
 * non-simple source into pieces at its self-crossings or copies a simple one. It then passes each
 * piece to OffsetPieces and restores the flag. OffsetPieces offsets each piece and re-splits the
 * result. It keeps only candidates whose area changed in the expected direction, reversing those
 * whose orientation flipped.
 */
using System;
using System.Collections.Generic;

namespace A
{
  internal class PolylineOffsetter
  {
    public PolylineOffsetter()
      : base()
    {
    }

    private static void SplitIntoPieces(HatchPolyline source, List<HatchPolyline> results, bool skipReverse, double offset)
    {
      HatchPolyline bulge;
      int startIndex = GD.A(24100);
      List<HatchPolyline> resultantOffsetBulges = new List<HatchPolyline>();
      if (!source.Simple)
      {
        // Repeated points are removed from the source itself, whereas a simple source is copied
        // and left untouched.
        source.RemoveRepeatedPoints(offset);
        PolygonSplitter.SplitSelfCrossing(source, resultantOffsetBulges, GD.A(24104) != 0, offset);
      }
      else
      {
        startIndex = GD.A(24108);
        resultantOffsetBulges.Add(source.Copy());
      }
      for (int count = resultantOffsetBulges.Count, i = startIndex; i < count; i += GD.A(24120))
      {
        bulge = resultantOffsetBulges[i];
        // Points is a list object, so reversing it after the Add still changes the piece held in
        // results.
        results.Add(bulge);
        // Pieces with area above the threshold have their vertex list reversed, unless
        // skipReverse is set.
        if (!skipReverse && bulge.SignedArea() > GD.gik(24112))
          bulge.Points.Reverse();
      }
    }

    private static void OffsetPieces(double offset, List<HatchPolyline> results, HatchPolyline source, bool skipSplit, Ixtador.Framework.Hatch.HatchCornerStyle cornerStyle)
    {
      List<HatchPolyline> pieces = new List<HatchPolyline>();
      List<HatchPolyline> offsetPieces = new List<HatchPolyline>();
      HatchPolyline offsetBulge;
      HatchPolyline candidate;
      // The product combines orientation and offset sign, so reversing the vertex order and
      // negating the offset together leave growing unchanged.
      bool growing = source.SignedArea() * offset < GD.gik(24124);
      source.RemoveRepeatedPoints(offset);
      if (!skipSplit)
        PolygonSplitter.SplitSelfCrossing(source, pieces, growing, offset);
      else
        pieces.Add(source);
      int count = pieces.Count;
      for (int i = GD.A(24132); i < count; i += GD.A(24164))
      {
        HatchPolyline piece = pieces[i];
        double pieceArea = piece.SignedArea();
        if (pieceArea != GD.gik(24136))
        {
          // offsetPieces is reused for every piece and cleared here, while results accumulates
          // across all pieces.
          offsetPieces.Clear();
          offsetBulge = new HatchPolyline();
          piece.OffsetInto(offsetBulge, offset, growing, cornerStyle);
          offsetBulge.RemoveRepeatedPoints(offset);
          PolygonSplitter.SplitSelfCrossing(offsetBulge, offsetPieces, growing, offset);
          for (int index = GD.A(24144); index < offsetPieces.Count; index += GD.A(24160))
          {
            candidate = offsetPieces[index];
            if (candidate.Points.Count > GD.A(24148))
            {
              double candidateArea = candidate.SignedArea();
              // A candidate is kept only if its size moved the expected way: when growing, piece
              // area 10 and candidate area -12 pass because 12 > 10, and their product -120 then
              // triggers the reversal below; when shrinking, the same candidate is dropped.
              if ((growing && Math.Abs(candidateArea) > Math.Abs(pieceArea)) || (!growing && Math.Abs(candidateArea) < Math.Abs(pieceArea)))
              {
                // A negative product means the candidate's area sign differs from the piece's, so
                // its vertex list is reversed.
                if (pieceArea * candidateArea < GD.gik(24152))
                  candidate.Points.Reverse();
                results.Add(candidate);
              }
            }
          }
        }
      }
    }

    public static void Offset(double offset, HatchPolyline source, List<HatchPolyline> results, Ixtador.Framework.Hatch.HatchCornerStyle cornerStyle, bool skipReverse)
    {
      List<HatchPolyline> resultantOffsetBulges = new List<HatchPolyline>();
      HatchPolyline bulge;
      // Closed is overwritten for the split and offset steps and set back from wasClosed once all
      // pieces are offset.
      bool wasClosed = source.Closed;
      source.Closed = GD.A(24168) != 0;
      PolylineOffsetter.SplitIntoPieces(source, resultantOffsetBulges, skipReverse, offset);
      for (int count = resultantOffsetBulges.Count, index = GD.A(24172); index < count; index += GD.A(24180))
      {
        bulge = resultantOffsetBulges[index];
        PolylineOffsetter.OffsetPieces(offset, results, bulge, GD.A(24176) != 0, cornerStyle);
      }
      source.Closed = wasClosed;
    }
  }
}
