namespace A
{
  /// <summary>
  /// Direction of an OffsetEdge edge.
  /// </summary>
  internal enum EdgeDirection
  {
    /// <summary>X increasing.</summary>
    XIncreasing = 0,
    /// <summary>X decreasing, vertical downward or zero length.</summary>
    XDecreasing,
    /// <summary>Vertical upward.</summary>
    VerticalUp
  }
}
