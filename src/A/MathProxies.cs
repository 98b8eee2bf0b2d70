using System;

namespace A
{
  // Math and value-type members used by the offset engine. One proxy class per member, as the engine's files call them.
  internal static class BH
  {
    public static string A(ref double value) => value.ToString();
  }

  internal static class BK
  {
    public static double A(double angle) => Math.Cos(angle);
  }

  internal static class CED
  {
    public static double A(double first, double second) => Math.Min(first, second);
  }

  internal static class DED
  {
    public static double A(double first, double second) => Math.Max(first, second);
  }

  internal static class DP
  {
    public static double A(double y, double x) => Math.Atan2(y, x);
  }

  internal static class HV
  {
    public static bool A(double first, double second, double tolerance) => Math.Abs(first - second) <= tolerance;
  }

  internal static class LN
  {
    public static int A(ref int value, int other) => value.CompareTo(other);
  }

  internal static class LTB
  {
    public static int A(int value) => Math.Abs(value);
  }

  internal static class MN
  {
    public static int A(ref double value, double other) => value.CompareTo(other);
  }

  internal static class QP
  {
    public static double A(double value) => Math.Abs(value);
  }

  internal static class RP
  {
    public static double A(double value) => Math.Sqrt(value);
  }

  internal static class ZJ
  {
    public static double A(double angle) => Math.Sin(angle);
  }
}
