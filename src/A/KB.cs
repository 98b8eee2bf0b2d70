namespace A
{
  /// <summary>
  /// State of an NB loop; the default state is a loop that has not been rejected.
  /// </summary>
  internal enum KB
  {
    /// <summary>Kept.</summary>
    A,
    /// <summary>Rejected.</summary>
    B
  }
}
