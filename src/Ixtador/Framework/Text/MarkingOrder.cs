namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Marking order of the characters
  /// </summary>
  public enum MarkingOrder
  {
    None = 0,
    ButtlockInside,
    ButtlockOutside,
    ButtlockOnElement
  }
}
