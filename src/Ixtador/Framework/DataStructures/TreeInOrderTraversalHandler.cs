namespace Ixtador.Framework.DataStructures
{
  /// <summary>
  /// Called for each element of an in-order traversal; returning true stops the traversal.
  /// </summary>
  public delegate bool TreeInOrderTraversalHandler(ITwoDTreeElement element, object argument);
}
