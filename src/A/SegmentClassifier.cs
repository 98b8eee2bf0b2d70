namespace A
{
  internal static class SegmentClassifier
  {
    /// <summary>
    /// Classifies the segment (x1,y1)-(x2,y2) against (x3,y3)-(x4,y4). For Crossing,
    /// SecondStartInside and SecondEndInside, x and y are the contact point; for SecondStartInside
    /// and SecondEndInside they are exactly the second segment's endpoint.
    /// </summary>
    public static SegmentRelation Classify(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, out double x, out double y)
    {
      x = 0;
      y = 0;
      double denominator = (y4 - y3) * (x2 - x1) - (x4 - x3) * (y2 - y1);
      double numeratorFirst = (x4 - x3) * (y1 - y3) - (y4 - y3) * (x1 - x3);
      double numeratorSecond = (x2 - x1) * (y1 - y3) - (y2 - y1) * (x1 - x3);
      if (denominator == 0)
        return numeratorFirst == 0 && numeratorSecond == 0 ? SegmentRelation.Collinear : SegmentRelation.NoContact;
      if (x2 == x4 && y2 == y4)
        return SegmentRelation.SharedEnd;
      double alongFirst = numeratorFirst / denominator;
      double alongSecond = numeratorSecond / denominator;
      if (alongFirst <= 0 || alongFirst >= 1)
        return SegmentRelation.NoContact;
      if (alongSecond > 0 && alongSecond < 1)
      {
        x = x1 + alongFirst * (x2 - x1);
        y = y1 + alongFirst * (y2 - y1);
        return SegmentRelation.Crossing;
      }
      if (alongSecond == 0)
      {
        x = x3;
        y = y3;
        return SegmentRelation.SecondStartInside;
      }
      if (alongSecond == 1)
      {
        x = x4;
        y = y4;
        return SegmentRelation.SecondEndInside;
      }
      return SegmentRelation.NoContact;
    }
  }
}
