namespace A
{
  /// <summary>
  /// State of OffsetLoop; the default state is a loop that has not been rejected.
  /// </summary>
  internal enum LoopState
  {
    /// <summary>Kept.</summary>
    Kept,
    /// <summary>Rejected.</summary>
    Rejected
  }
}
