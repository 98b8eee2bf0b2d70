using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixtador.Framework.Hatch;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Reads RTF of the dialect RtfGenerator writes and raises its text and state changes as events, in order
  /// </summary>
  internal class RtfParser
  {
    /// <summary>
    /// Control words whose parameter is a float written as 8 hex digits
    /// </summary>
    private static readonly string[] _floatWords = { "fscx", "fscy", "sl", "expnd", "angle", "wobblescale", "markinterval", "scalex", "scaley" };

    private readonly List<string> _fonts = new List<string>();
    private readonly Dictionary<int, HatchPattern> _hatchPatterns = new Dictionary<int, HatchPattern>();
    private readonly StringBuilder _run = new StringBuilder();
    private string _rtf;
    private int _position;
    private string _lastWord;
    private string _font;
    private string _groupFont;
    private FontStyle _fontStyle;
    private int _markingSettingCount;

    public event EventHandler<TextStateChangeEventArgs> TextStateChange;

    public event EventHandler<TextAppendEventArgs> TextAppend;

    public event EventHandler<VariableAppendEventArgs> VariableAppend;

    /// <summary>
    /// Parses the text. The header, up to \pard, is read by pattern for the font and hatch tables, since its
    /// braces do not balance; the body is read word by word and its groups are not scoped, but for the font of a
    /// \loch group. A text without \pard is read as body only.
    /// </summary>
    /// <param name="rtf">The RTF text</param>
    public void Parse(string rtf)
    {
      _rtf = rtf;
      _position = Math.Max(0, rtf.IndexOf(@"\pard", StringComparison.Ordinal));
      ReadHeader(rtf.Substring(0, _position));
      while (_position < rtf.Length)
      {
        char c = rtf[_position++];
        if (c == '\\')
        {
          ReadControlWord();
        }
        else if (c == '\uF08E')
        {
          // A variable code point written as its five decimal digits.
          AppendVariable(int.Parse(rtf.Substring(_position, 5), CultureInfo.InvariantCulture));
          _position += 5;
        }
        else if (c == '}' && _groupFont != null)
        {
          Raise(TextStateProperty.FontFace, _font = _groupFont);
          _groupFont = null;
        }
        else if (c != '{' && c != '}' && c != '\r' && c != '\n')
        {
          _run.Append(c);
        }
      }
      Flush();
    }

    private void ReadHeader(string header)
    {
      foreach (Match font in Regex.Matches(header, @"\\red(\d+)\\green255\\blue ([^}]*)\}"))
      {
        _fonts.Add(font.Groups[2].Value);
      }
      foreach (Match entry in Regex.Matches(header, @"\\hatchList(\d+)\{\\\*\\(\w+)(.*?)(?=\\hatchList\d|$)", RegexOptions.Singleline))
      {
        List<string> values = Regex.Matches(entry.Groups[3].Value, @"\{\\[^{}\\]*? (-?[0-9A-F]+)(?=[{}]|$)").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        _hatchPatterns[ReadInt(entry.Groups[1].Value)] = ReadHatchPattern(entry.Groups[2].Value, values);
      }
    }

    /// <summary>
    /// Builds a hatch table entry from its fields, in the order RtfGenerator writes them
    /// </summary>
    private static HatchPattern ReadHatchPattern(string style, List<string> values)
    {
      switch (style)
      {
        case "linetyp":
          {
            HatchPatternLine pattern = new HatchPatternLine();
            pattern.NumberOfLine = ReadInt(values[1]);
            pattern.LineSpace = ReadInt(values[2]);
            pattern.Angle = ReadInt(values[3]);
            pattern.PatternColor = Color.FromArgb(ReadInt(values[4]), 0, 0);
            pattern.IsVertical = values[5] == "1";
            pattern.OffsetInX = ReadInt(values[6]);
            pattern.OffsetInY = ReadInt(values[7]);
            pattern.PatternThickness.PartsCount = ReadInt(values[8]);
            pattern.LineThickness = ReadFloat(values[9]);
            pattern.IsBlankPartFill = values[10] == "1";
            pattern.LineThickness1 = ReadFloat(values[11]);
            pattern.LineThickness3 = ReadFloat(values[12]);
            pattern.LineThickness4 = ReadFloat(values[13]);
            pattern.LineThickness5 = values[14] == "1";
            return pattern;
          }
        case "lineOffset":
          {
            HatchPatternOffset pattern = new HatchPatternOffset();
            pattern.OffsetX = ReadInt(values[1]);
            pattern.OffsetY = ReadInt(values[2]);
            pattern.RepeatLength = ReadInt(values[3]);
            pattern.LineThickness = ReadFloat(values[4]);
            return pattern;
          }
        case "OffsetlnOut":
          {
            HatchPatternOffsetInOut pattern = new HatchPatternOffsetInOut();
            pattern.Numberoflines = ReadInt(values[1]);
            pattern.Linelength = ReadFloat(values[2]);
            pattern.Offsetx = ReadInt(values[3]);
            pattern.Offsety = ReadInt(values[4]);
            pattern.PartCount = ReadInt(values[5]);
            pattern.LineThickness = ReadFloat(values[6]);
            return pattern;
          }
        default:
          {
            HatchPatternHelix pattern = new HatchPatternHelix();
            pattern.SphereAngle = ReadFloat(values[0]);
            pattern.SphereRadius = ReadInt(values[1]);
            pattern.RotationNumberOfTurns = ReadInt(values[2]);
            pattern.HelixRadius = ReadInt(values[3]);
            pattern.LineThickness = ReadFloat(values[4]);
            return pattern;
          }
      }
    }

    /// <summary>
    /// Reads a control word after its backslash, with its parameter and one delimiter space, and acts on it. The
    /// word is lowercase, as in RTF, so hex digits after it that start with a letter are not read into it.
    /// </summary>
    private void ReadControlWord()
    {
      string previousWord = _lastWord;
      string word = _lastWord = ReadWhile(char.IsLower);
      string parameter;
      if (_floatWords.Contains(word))
      {
        parameter = _rtf.Substring(_position, 8);
        _position += 8;
      }
      else if (word == "markorder")
      {
        _position++;
        parameter = ReadWhile(c => c != '\\' && c != '{' && c != '}' && c != ' ');
      }
      else
      {
        parameter = ReadWhile(c => char.IsDigit(c) || c == '-');
      }
      if (_position < _rtf.Length && _rtf[_position] == ' ')
      {
        _position++;
      }

      switch (word)
      {
        case "pard":
          Raise(TextStateProperty.IndentPositionsClear, null);
          break;
        case "tx":
          Raise(TextStateProperty.IndentPosition, ReadInt(parameter) / 72f);
          break;
        case "f":
          Raise(TextStateProperty.FontFace, _font = _fonts[ReadInt(parameter)]);
          break;
        case "i":
          _fontStyle = parameter == "0" ? _fontStyle & ~FontStyle.Italic : _fontStyle | FontStyle.Italic;
          Raise(TextStateProperty.FontStyle, _fontStyle);
          break;
        case "b":
          _fontStyle = parameter == "0" ? _fontStyle & ~FontStyle.Bold : _fontStyle | FontStyle.Bold;
          Raise(TextStateProperty.FontStyle, _fontStyle);
          break;
        case "fscx":
          // Right after \fs it carries the exact font size, elsewhere the vertical extension.
          Raise(previousWord == "fs" ? TextStateProperty.TextHeight : TextStateProperty.CharacterScaleY, ReadFloat(parameter));
          break;
        case "fscy":
          Raise(TextStateProperty.CharacterScaleX, ReadFloat(parameter));
          break;
        case "expnd":
          Raise(TextStateProperty.HorizontalCharGap, ReadFloat(parameter));
          break;
        case "angle":
          Raise(TextStateProperty.CharacterRotation, ReadFloat(parameter));
          break;
        case "markorder":
          Raise(TextStateProperty.MarkingOrder, (MarkingOrder)Enum.Parse(typeof(MarkingOrder), parameter));
          break;
        case "hatchs":
          Raise(TextStateProperty.HatchPatternClear, null);
          break;
        case "hatch":
          {
            // Table indices of two digits each.
            List<HatchPattern> patterns = new List<HatchPattern>();
            for (int i = 0; i + 1 < parameter.Length; i += 2)
            {
              patterns.Add(_hatchPatterns[ReadInt(parameter.Substring(i, 2))]);
            }
            Raise(TextStateProperty.HatchPatterns, patterns);
            break;
          }
        case "qc":
          Raise(TextStateProperty.HorizontalAlignment, TextHorizontalAlign.Center);
          break;
        case "qr":
          Raise(TextStateProperty.HorizontalAlignment, TextHorizontalAlign.Right);
          break;
        case "qn":
          Raise(TextStateProperty.HorizontalAlignment, TextHorizontalAlign.Left);
          break;
        case "loch":
          // A character past U+FFFF is written in a group of its own; the font set in it ends with the group.
          _groupFont = _font;
          break;
        case "":
          // An escaped brace or backslash is its character.
          if (_position < _rtf.Length && "{}\\".IndexOf(_rtf[_position]) >= 0)
          {
            _run.Append(_rtf[_position++]);
          }
          break;
        case "par":
          _run.Append('\n');
          break;
        case "u":
          _run.Append(char.ConvertFromUtf32(ReadInt(parameter)));
          if (_position < _rtf.Length && _rtf[_position] == '?')
          {
            _position++;
          }
          break;
        case "chhres":
          // The next character stands for the variable 0xF021 or 0xF022.
          AppendVariable(_rtf[_position++] == '\uE96F' ? 0xF021 : 0xF022);
          break;
        case "ms":
          // The filling bytes are skipped, to the end of a cut text. Every filling group after the first ends an
          // option run, and the space written after it is not text.
          int end = _rtf.IndexOf('}', _position);
          _position = end < 0 ? _rtf.Length : end + 1;
          if (_markingSettingCount++ > 0 && _position < _rtf.Length && _rtf[_position] == ' ')
          {
            _position++;
          }
          break;
      }
    }

    /// <summary>
    /// Raises a variable. The parser has no variable values, so the variable's code point is its text.
    /// </summary>
    private void AppendVariable(int codePoint)
    {
      Flush();
      VariableAppend?.Invoke(this, new VariableAppendEventArgs(char.ConvertFromUtf32(codePoint)));
    }

    /// <summary>
    /// Raises a state change after the text read before it
    /// </summary>
    private void Raise(TextStateProperty property, object value)
    {
      Flush();
      TextStateChange?.Invoke(this, new TextStateChangeEventArgs(property, value));
    }

    private void Flush()
    {
      if (_run.Length > 0)
      {
        string text = _run.ToString();
        _run.Clear();
        TextAppend?.Invoke(this, new TextAppendEventArgs(text));
      }
    }

    private string ReadWhile(Func<char, bool> predicate)
    {
      int start = _position;
      while (_position < _rtf.Length && predicate(_rtf[_position]))
      {
        _position++;
      }
      return _rtf.Substring(start, _position - start);
    }

    private static int ReadInt(string value)
    {
      return int.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads a float written as its 4 little-endian bytes in hex
    /// </summary>
    internal static float ReadFloat(string hex)
    {
      byte[] bytes = Enumerable.Range(0, 4).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
      return BitConverter.ToSingle(bytes, 0);
    }
  }
}
