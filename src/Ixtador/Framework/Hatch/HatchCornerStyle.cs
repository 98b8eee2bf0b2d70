namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// How an offset outline joins two edges at a corner it moves away from.
  /// </summary>
  internal enum HatchCornerStyle
  {
    /// <summary>The offset edges are extended until they meet.</summary>
    Sharp,
    /// <summary>The ends of the offset edges are joined by a straight cut.</summary>
    Bevel
  }
}
