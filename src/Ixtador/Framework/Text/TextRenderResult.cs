using System.Collections.Generic;
using Ixtador.Framework.Shapes;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// The shapes a text is rendered into
  /// </summary>
  public class TextRenderResult
  {
    private readonly List<IxtadorShape> _renderedShapeList = new List<IxtadorShape>();

    /// <summary>
    /// Gets the list of the rendered shapes; it is the same list on every call
    /// </summary>
    /// <returns>The rendered shapes</returns>
    public List<IxtadorShape> GetRenderedShapeList()
    {
      return _renderedShapeList;
    }
  }
}
