using System.IO;

namespace Ixtador.Framework.Serialize
{
  /// <summary>
  /// An object that writes itself to and reads itself from a binary stream.
  /// </summary>
  public interface IBinarySerializable
  {
    /// <summary>
    /// Writes this object to the writer.
    /// </summary>
    void Serialize(BinaryWriter writer, float serializeVersion);

    /// <summary>
    /// Replaces this object's content with what the reader holds.
    /// </summary>
    void Deserialize(BinaryReader reader, float deserializeVersion);
  }
}
