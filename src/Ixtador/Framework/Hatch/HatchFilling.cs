using System.IO;
using System.Text;

namespace Ixtador.Framework.Hatch
{
  /// <summary>
  /// The filling of a character, named by a fill setting. Fillings compare by value.
  /// </summary>
  public class HatchFilling
  {
    /// <summary>
    /// The constructor.
    /// </summary>
    public HatchFilling()
    {
      Name = string.Empty;
    }

    /// <summary>
    /// Gets or sets the name of the fill setting
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Writes the filling as the byte count and the bytes of the name
    /// </summary>
    /// <param name="writer">The writer to write to</param>
    /// <param name="encoding">The encoding of the name</param>
    public void Write(BinaryWriter writer, Encoding encoding)
    {
      byte[] bytes = encoding.GetBytes(Name);
      writer.Write(bytes.Length);
      writer.Write(bytes);
    }

    /// <summary>
    /// Checks whether the specified object is a filling with the same name
    /// </summary>
    /// <param name="obj">The object to compare with</param>
    /// <returns>true if the fillings are equal</returns>
    public override bool Equals(object obj)
    {
      HatchFilling filling = obj as HatchFilling;
      return filling != null && filling.Name == Name;
    }

    /// <summary>
    /// Gets the hash code of the name
    /// </summary>
    /// <returns>The hash code</returns>
    public override int GetHashCode()
    {
      return Name == null ? 0 : Name.GetHashCode();
    }
  }
}
