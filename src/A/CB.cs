namespace A
{
  /// <summary>
  /// Relation of two segments as reported by GB.
  /// </summary>
  internal enum CB
  {
    /// <summary>The segments cross at a point strictly inside both.</summary>
    A,
    /// <summary>The segments lie on one line.</summary>
    B,
    /// <summary>The start of the second segment lies strictly inside the first.</summary>
    C,
    /// <summary>The segments end at the same point.</summary>
    D,
    /// <summary>The end of the second segment lies strictly inside the first.</summary>
    E,
    /// <summary>No contact.</summary>
    F
  }
}
