namespace A
{
  /// <summary>
  /// Relation of two segments as reported by SegmentClassifier.
  /// </summary>
  internal enum SegmentRelation
  {
    /// <summary>The segments cross at a point strictly inside both.</summary>
    Crossing,
    /// <summary>The segments lie on one line.</summary>
    Collinear,
    /// <summary>The start of the second segment lies strictly inside the first.</summary>
    SecondStartInside,
    /// <summary>The segments end at the same point.</summary>
    SharedEnd,
    /// <summary>The end of the second segment lies strictly inside the first.</summary>
    SecondEndInside,
    /// <summary>No contact.</summary>
    NoContact
  }
}
