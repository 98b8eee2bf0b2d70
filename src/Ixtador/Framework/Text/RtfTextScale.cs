using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Rewrites RTF texts of the dialect RtfGenerator writes. A text that is not RTF is first made into RTF with
  /// default character settings.
  /// </summary>
  internal class RtfTextScale
  {
    /// <summary>
    /// Scales the sizes of the text: font sizes, line and character spaces and tab stops
    /// </summary>
    /// <param name="rtfText">The text</param>
    /// <param name="scaleFactor">The scale in percent; 100 leaves the sizes as they are</param>
    /// <returns>The scaled text</returns>
    public string ScaleRtfText(string rtfText, int scaleFactor)
    {
      float factor = scaleFactor / 100f;
      string rtf = Regex.Replace(ToRtf(rtfText), @"\\fs\d+\\fscx([0-9A-F]{8})", m => GetFontSize(RtfParser.ReadFloat(m.Groups[1].Value) * factor));
      rtf = Regex.Replace(rtf, @"\\(sl|expnd)([0-9A-F]{8})", m => @"\" + m.Groups[1].Value + GetHex(RtfParser.ReadFloat(m.Groups[2].Value) * factor));
      return Regex.Replace(rtf, @"\\tx(\d+)", m => @"\tx" + ((int)(int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * factor)).ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Replaces the characters of the text; the new ones all get the formatting of the first old one
    /// </summary>
    /// <param name="rtfText">The text</param>
    /// <param name="text">The new characters; a line feed starts a new line</param>
    /// <returns>The text with the new characters</returns>
    public string SetText(string rtfText, string text)
    {
      string rtf = ToRtf(rtfText);
      string generated = Generate(text);
      int start = GetCharacterStart(rtf);
      if (start < 0)
      {
        return generated;
      }
      int generatedStart = GetCharacterStart(generated);
      return rtf.Substring(0, start) + (generatedStart < 0 ? string.Empty : generated.Substring(generatedStart, generated.Length - generatedStart - 1)) + "}";
    }

    /// <summary>
    /// Gives every font of the text the name
    /// </summary>
    public string SetFontFaceName(string rtfText, string fontFaceName)
    {
      return Regex.Replace(ToRtf(rtfText), @"(\\red\d+\\green255\\blue )[^}]*", m => m.Groups[1].Value + fontFaceName);
    }

    /// <summary>
    /// Gives every character of the text the height
    /// </summary>
    public string SetTextHeight(string rtfText, float textHeight)
    {
      return Regex.Replace(ToRtf(rtfText), @"\\fs\d+\\fscx[0-9A-F]{8}", m => GetFontSize(textHeight));
    }

    private static string ToRtf(string text)
    {
      return text.StartsWith(@"{\rtf", StringComparison.Ordinal) ? text : Generate(text);
    }

    private static string Generate(string text)
    {
      List<CharacterSetting> settings = new List<CharacterSetting>();
      for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
      {
        CharacterSetting setting = new CharacterSetting();
        setting.HasLineFeed = text[i] == '\n';
        setting.Character = char.ConvertToUtf32(text, i);
        settings.Add(setting);
      }
      return new RtfGenerator().GenerateRtf(settings);
    }

    /// <summary>
    /// The position after the options written for the first character, which end with its filling group; -1 for a
    /// text without characters
    /// </summary>
    private static int GetCharacterStart(string rtf)
    {
      Match options = Regex.Match(rtf, @"\\pard.*?\{\\ms [0-9A-F]*\}", RegexOptions.Singleline);
      return options.Success ? options.Index + options.Length : -1;
    }

    /// <summary>
    /// The size words as RtfGenerator writes them: the rounded size, then the exact one
    /// </summary>
    private static string GetFontSize(float size)
    {
      return @"\fs" + ((int)Math.Round(size * 720 * 1.4)).ToString(CultureInfo.InvariantCulture) + @"\fscx" + GetHex(size);
    }

    private static string GetHex(float value)
    {
      return string.Concat(BitConverter.GetBytes(value).Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
    }
  }
}
