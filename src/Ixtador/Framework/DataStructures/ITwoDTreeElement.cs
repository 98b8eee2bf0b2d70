namespace Ixtador.Framework.DataStructures
{
  /// <summary>
  /// An element of a <see cref="TwoDTree"/>, placed by its coordinates.
  /// </summary>
  public interface ITwoDTreeElement
  {
    float X { get; }

    float Y { get; }
  }
}
