using System.Collections.ObjectModel;

namespace Ixtador.Framework.Shapes
{
  /// <summary>
  /// An ordered list of shapes.
  /// </summary>
  public class ShapeCollection : Collection<IxtadorShape>
  {
    public IxtadorShape GetItem(int index)
    {
      return this[index];
    }
  }
}
