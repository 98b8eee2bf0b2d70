namespace A
{
  /// <summary>
  /// Direction of an LB edge.
  /// </summary>
  internal enum FB
  {
    /// <summary>X increasing.</summary>
    A = 0,
    /// <summary>X decreasing, vertical downward or zero length.</summary>
    B,
    /// <summary>Vertical upward.</summary>
    C
  }
}
