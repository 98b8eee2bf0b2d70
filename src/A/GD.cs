namespace A
{
  /// <summary>
  /// Reader of the engine's hidden constant table. The table is not part of the source, so every
  /// read fails.
  /// </summary>
  internal static class GD
  {
    public static int A(int key) => throw new System.NotSupportedException("The GD constant table is not available.");

    public static double gik(int key) => throw new System.NotSupportedException("The GD constant table is not available.");
  }
}
