// Managed stand-in for the native TrueType text engine (TtfNative), which this repository does not hold and no
// package serves. Written from TextUtil's calls, it lays the text out with System.Drawing: glyph outlines from
// GraphicsPath.AddString and Flatten on the installed fonts, per-character advances from MeasureString, line feeds,
// word wrap at spaces, tabs to the indent positions, alignment in the text box and line spacing. Character height,
// scale, gap, rotation, oblique angle and sub- or superscript are applied; kerning, character direction, upside-down
// characters, marking order and hatch patterns are only recorded, and every return type gives the same outline.
// It hands back the 13-int records TextUtil decodes (kind 0 line-to, 1 pen-up move, each with dx at [1] and dy at
// [3]), one block per character ending with a move to the next character's origin and a terminator int (-1).
// Units are user units times Constant.Zoom, y up, with the top of the first line at y = 0.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Ixtador.Framework.Text
{
  /// <summary>
  /// Managed stand-in for the native text engine; handles come from CreateText
  /// </summary>
  public static class TtfNative
  {
    /// <summary>
    /// Formatting a character gets when it is appended; a setter replaces the current state by a changed copy
    /// </summary>
    private class CharacterState
    {
      public FontFamily Family = FontFamily.GenericSansSerif;
      public FontStyle Style;
      public float Height = 10f;
      public float ScaleX = 1f;
      public float ScaleY = 1f;
      public float Rotation;
      public float ObliqueAngle;
      public float HorizontalCharGap;
      public bool AutoKerning;
      public bool Backward;
      public bool UpsideDown;
      public TextScript Script;
      public float SubscriptOffsetScale = 0.25f;
      public float SubscriptScale = 0.5f;
      public float SuperscriptOffsetScale = 0.5f;
      public float SuperscriptScale = 0.5f;
      public TextHorizontalAlign HorizontalAlignment;

      public CharacterState Clone()
      {
        return (CharacterState)MemberwiseClone();
      }
    }

    /// <summary>
    /// A text and its document settings
    /// </summary>
    private class TextDocument
    {
      public CharacterState State = new CharacterState();
      public StringBuilder Text = new StringBuilder();
      public List<CharacterState> States = new List<CharacterState>();
      public float BoxWidth;
      public float BoxHeight;
      public TextVerticalAlign VerticalAlignment;
      public bool WordWrapping;
      public float LineSpace;
      public TextLineSpaceStyle LineSpaceStyle;
      public bool MarkingOrderEnabled;
      public float[] IndentPositions = new float[0];
      public List<GCHandle> HatchPatterns = new List<GCHandle>();
      public Layout Layout;
    }

    /// <summary>
    /// Positions of a laid out text, in engine units
    /// </summary>
    private class Layout
    {
      public string Text;
      // The origin of each character, then the caret position after the last one.
      public PointF[] Origins;
      public int[] Lines;
      public float[] Tops;
      public float[] Bottoms;
      public float Width;
      public float Height;
    }

    /// <summary>
    /// Outline and advance of a glyph in font design units, y down with the baseline at the cell ascent
    /// </summary>
    private class Glyph
    {
      public List<PointF[]> Contours = new List<PointF[]>();
      public float Advance;
    }

    private static readonly Dictionary<long, TextDocument> _documents = new Dictionary<long, TextDocument>();
    private static readonly Dictionary<string, Glyph> _glyphs = new Dictionary<string, Glyph>();
    private static readonly InstalledFontCollection _installedFonts = new InstalledFontCollection();
    private static readonly Graphics _measurer = Graphics.FromImage(new Bitmap(1, 1));
    private static readonly StringFormat _measureFormat = new StringFormat(StringFormat.GenericTypographic);
    private static long _lastHandle;

    static TtfNative()
    {
      _measureFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
    }

    public static IntPtr CreateText()
    {
      _lastHandle++;
      _documents[_lastHandle] = new TextDocument();
      return new IntPtr(_lastHandle);
    }

    public static int DeleteText(IntPtr text)
    {
      ClearHatchPattern(text);
      _documents.Remove(text.ToInt64());
      return 0;
    }

    public static int AppendText(IntPtr text, string value)
    {
      TextDocument document = Change(text);
      document.Text.Append(value);
      document.States.AddRange(Enumerable.Repeat(document.State, value.Length));
      return 0;
    }

    /// <summary>
    /// Frees the patterns HatchUtil made for this text
    /// </summary>
    public static int ClearHatchPattern(IntPtr text)
    {
      TextDocument document = Change(text);
      document.HatchPatterns.ForEach(handle => handle.Free());
      document.HatchPatterns.Clear();
      return 0;
    }

    public static int AddHatchPattern(IntPtr text, IntPtr hatchPattern)
    {
      Change(text).HatchPatterns.Add(GCHandle.FromIntPtr(hatchPattern));
      return 0;
    }

    public static int SetDefaultHorizontalCharGap(IntPtr text)
    {
      ChangeState(text).HorizontalCharGap = 0f;
      return 0;
    }

    /// <summary>
    /// Characters are laid out along lines only, so there is no vertical gap to reset
    /// </summary>
    public static int SetDefaultVerticalCharGap(IntPtr text)
    {
      return 0;
    }

    public static int SetTextBoxHeight(IntPtr text, float height)
    {
      Change(text).BoxHeight = height;
      return 0;
    }

    public static int SetTextBoxWidth(IntPtr text, float width)
    {
      Change(text).BoxWidth = width;
      return 0;
    }

    public static int SetHorizontalAlignment(IntPtr text, TextHorizontalAlign alignment)
    {
      ChangeState(text).HorizontalAlignment = alignment;
      return 0;
    }

    public static int SetVerticalAlignment(IntPtr text, TextVerticalAlign alignment)
    {
      Change(text).VerticalAlignment = alignment;
      return 0;
    }

    public static int SetWordWrapping(IntPtr text, bool wordWrapping)
    {
      Change(text).WordWrapping = wordWrapping;
      return 0;
    }

    public static int SetLineSpace(IntPtr text, float lineSpace)
    {
      Change(text).LineSpace = lineSpace;
      return 0;
    }

    public static int SetLineSpaceStyle(IntPtr text, TextLineSpaceStyle lineSpaceStyle)
    {
      Change(text).LineSpaceStyle = lineSpaceStyle;
      return 0;
    }

    public static int SetMarkingOrderEnabled(IntPtr text, bool enabled)
    {
      Change(text).MarkingOrderEnabled = enabled;
      return 0;
    }

    public static int SetFontStyle(IntPtr text, TtfFontStyle fontStyle)
    {
      ChangeState(text).Style = (FontStyle)fontStyle;
      return 0;
    }

    /// <summary>
    /// Selects an installed font family; an unknown name keeps the current family and returns 1
    /// </summary>
    public static int SetFontFace(IntPtr text, string fontFace)
    {
      FontFamily family = _installedFonts.Families.FirstOrDefault(f => string.Equals(f.Name, fontFace, StringComparison.OrdinalIgnoreCase));
      if (family == null)
      {
        return 1;
      }
      ChangeState(text).Family = family;
      return 0;
    }

    /// <summary>
    /// Sets the em height of the font in user units
    /// </summary>
    public static int SetTextHeight(IntPtr text, float height)
    {
      ChangeState(text).Height = height;
      return 0;
    }

    public static int SetIndentPositions(IntPtr text, float[] positions, int count)
    {
      Change(text).IndentPositions = positions.Take(count).ToArray();
      return 0;
    }

    public static int SetAutoKerning(IntPtr text, bool autoKerning)
    {
      ChangeState(text).AutoKerning = autoKerning;
      return 0;
    }

    public static int SetBackwardCharacter(IntPtr text)
    {
      ChangeState(text).Backward = true;
      return 0;
    }

    public static int SetForwardCharacter(IntPtr text)
    {
      ChangeState(text).Backward = false;
      return 0;
    }

    /// <summary>
    /// Slants the characters by an angle in degrees
    /// </summary>
    public static int SetCharacterObliqueAngle(IntPtr text, float angle)
    {
      ChangeState(text).ObliqueAngle = angle;
      return 0;
    }

    /// <summary>
    /// Turns each character about its origin by an angle in degrees
    /// </summary>
    public static int SetCharacterRotation(IntPtr text, float angle)
    {
      ChangeState(text).Rotation = angle;
      return 0;
    }

    public static int SetCharacterScale(IntPtr text, float scaleX, float scaleY)
    {
      CharacterState state = ChangeState(text);
      state.ScaleX = scaleX;
      state.ScaleY = scaleY;
      return 0;
    }

    /// <summary>
    /// Sets the gap added after each character, in user units
    /// </summary>
    public static int SetHorizontalCharGap(IntPtr text, float gap)
    {
      ChangeState(text).HorizontalCharGap = gap;
      return 0;
    }

    public static int SetNormalScript(IntPtr text)
    {
      ChangeState(text).Script = TextScript.NoScript;
      return 0;
    }

    public static int SetSubscript(IntPtr text)
    {
      ChangeState(text).Script = TextScript.Subscript;
      return 0;
    }

    public static int SetSuperscript(IntPtr text)
    {
      ChangeState(text).Script = TextScript.Superscript;
      return 0;
    }

    /// <summary>
    /// Sets how far subscript moves down and how much it shrinks, both per text height
    /// </summary>
    public static int SetSubscriptOffsetScale(IntPtr text, float offset, float scale)
    {
      CharacterState state = ChangeState(text);
      state.SubscriptOffsetScale = offset;
      state.SubscriptScale = scale;
      return 0;
    }

    /// <summary>
    /// Sets how far superscript moves up and how much it shrinks, both per text height
    /// </summary>
    public static int SetSuperscriptOffsetScale(IntPtr text, float offset, float scale)
    {
      CharacterState state = ChangeState(text);
      state.SuperscriptOffsetScale = offset;
      state.SuperscriptScale = scale;
      return 0;
    }

    public static int SetUpsideDownCharacter(IntPtr text)
    {
      ChangeState(text).UpsideDown = true;
      return 0;
    }

    public static int SetFixUpsideDownCharacter(IntPtr text)
    {
      ChangeState(text).UpsideDown = false;
      return 0;
    }

    /// <summary>
    /// Writes the records of one character, or of the whole text for index -1, into a new buffer and returns its
    /// length in ints. For a character the array gets the offset from the block's start to the next character's
    /// origin (the first block starts at the text origin); for -1 it gets the text's width and height.
    /// </summary>
    public static int GetCharacterData(IntPtr text, int characterIndex, TtfReturnType returnType, ref IntPtr data, [In, Out] float[] boundingOrAdvance)
    {
      TextDocument document = _documents[text.ToInt64()];
      Layout layout = GetLayout(document);
      List<int> values = new List<int>();
      if (characterIndex < 0)
      {
        for (int i = 0; i < layout.Text.Length; i++)
        {
          AddCharacterRecords(values, document, layout, i);
        }
        boundingOrAdvance[0] = layout.Width;
        boundingOrAdvance[1] = layout.Height;
      }
      else
      {
        AddCharacterRecords(values, document, layout, characterIndex);
        PointF start = characterIndex == 0 ? PointF.Empty : layout.Origins[characterIndex];
        boundingOrAdvance[0] = layout.Origins[characterIndex + 1].X - start.X;
        boundingOrAdvance[1] = layout.Origins[characterIndex + 1].Y - start.Y;
      }
      values.Add(-1);
      data = Marshal.AllocHGlobal(values.Count * sizeof(int));
      Marshal.Copy(values.ToArray(), 0, data, values.Count);
      return values.Count;
    }

    public static int FreeTextData(IntPtr text, IntPtr data)
    {
      Marshal.FreeHGlobal(data);
      return 0;
    }

    /// <summary>
    /// Writes a caret stop at each character's origin plus one after the last character into a new buffer;
    /// topY gets the top of the first line
    /// </summary>
    public static int GetCaretPositions(IntPtr text, ref IntPtr positions, ref int count, ref float topY)
    {
      Layout layout = GetLayout(_documents[text.ToInt64()]);
      int size = Marshal.SizeOf(typeof(CursorPosition));
      count = layout.Origins.Length;
      positions = Marshal.AllocHGlobal(count * size);
      for (int i = 0; i < count; i++)
      {
        int line = layout.Lines[i];
        CursorPosition position = new CursorPosition();
        position.X = layout.Origins[i].X;
        position.Y = layout.Bottoms[line];
        position.Height = layout.Tops[line] - layout.Bottoms[line];
        Marshal.StructureToPtr(position, IntPtr.Add(positions, i * size), false);
      }
      topY = layout.Tops[0];
      return 0;
    }

    public static int FreeCaretPositions(IntPtr text, IntPtr positions)
    {
      Marshal.FreeHGlobal(positions);
      return 0;
    }

    public static int GetLineCount(IntPtr text)
    {
      return GetLayout(_documents[text.ToInt64()]).Tops.Length;
    }

    /// <summary>
    /// Writes the top and bottom of every line, from first to the elements after it; the caller sizes the array
    /// with GetLineCount
    /// </summary>
    public static unsafe int GetLineGaps(IntPtr text, ref CharacterLineGapInfo first)
    {
      Layout layout = GetLayout(_documents[text.ToInt64()]);
      fixed (CharacterLineGapInfo* gaps = &first)
      {
        for (int i = 0; i < layout.Tops.Length; i++)
        {
          gaps[i].Top = layout.Tops[i];
          gaps[i].Bottom = layout.Bottoms[i];
        }
      }
      return 0;
    }

    /// <summary>
    /// Gets the document of a handle; its layout is redone on the next query
    /// </summary>
    private static TextDocument Change(IntPtr text)
    {
      TextDocument document = _documents[text.ToInt64()];
      document.Layout = null;
      return document;
    }

    /// <summary>
    /// Replaces the current character state by a copy to change, so that appended characters keep theirs
    /// </summary>
    private static CharacterState ChangeState(IntPtr text)
    {
      TextDocument document = Change(text);
      document.State = document.State.Clone();
      return document.State;
    }

    private static FontStyle GetStyle(CharacterState state)
    {
      return state.Family.IsStyleAvailable(state.Style) ? state.Style : FontStyle.Regular;
    }

    /// <summary>
    /// Engine units per font design unit, with the script's shrinking
    /// </summary>
    private static float GetScale(CharacterState state)
    {
      float height = state.Height * (state.Script == TextScript.Subscript ? state.SubscriptScale : state.Script == TextScript.Superscript ? state.SuperscriptScale : 1f);
      return height * Constant.Zoom / state.Family.GetEmHeight(GetStyle(state));
    }

    /// <summary>
    /// The text a character draws: nothing for a line feed and the second half of a surrogate pair, the pair for
    /// its first half, a space for a tab
    /// </summary>
    private static string GetGlyphText(string text, int index)
    {
      char c = text[index];
      if (c == '\n' || char.IsLowSurrogate(c))
      {
        return string.Empty;
      }
      if (char.IsHighSurrogate(c) && index + 1 < text.Length)
      {
        return text.Substring(index, 2);
      }
      return c == '\t' ? " " : c.ToString();
    }

    private static Glyph GetGlyph(CharacterState state, string glyphText)
    {
      FontStyle style = GetStyle(state);
      string key = state.Family.Name + "|" + (int)style + "|" + glyphText;
      Glyph glyph;
      if (!_glyphs.TryGetValue(key, out glyph))
      {
        glyph = new Glyph();
        float em = state.Family.GetEmHeight(style);
        using (GraphicsPath path = new GraphicsPath())
        using (Font font = new Font(state.Family, em, style, GraphicsUnit.Pixel))
        {
          path.AddString(glyphText, state.Family, (int)style, em, PointF.Empty, StringFormat.GenericTypographic);
          path.Flatten();
          if (path.PointCount > 0)
          {
            // After Flatten the close flag may be lost, so every subpath start begins a new closed contour.
            PointF[] points = path.PathPoints;
            byte[] types = path.PathTypes;
            int begin = 0;
            for (int i = 1; i <= points.Length; i++)
            {
              if (i == points.Length || (types[i] & 7) == 0)
              {
                glyph.Contours.Add(points.Skip(begin).Take(i - begin).ToArray());
                begin = i;
              }
            }
          }
          glyph.Advance = _measurer.MeasureString(glyphText, font, PointF.Empty, _measureFormat).Width;
        }
        _glyphs[key] = glyph;
      }
      return glyph;
    }

    /// <summary>
    /// The advance of a character at x in its line; a tab goes to the next indent position, or is a space
    /// </summary>
    private static float GetAdvance(TextDocument document, string text, int index, float x)
    {
      if (text[index] == '\t')
      {
        float stop = document.IndentPositions.Select(p => p * Constant.Zoom).Where(p => p > x).DefaultIfEmpty(x).Min();
        if (stop > x)
        {
          return stop - x;
        }
      }
      string glyphText = GetGlyphText(text, index);
      if (glyphText.Length == 0)
      {
        return 0f;
      }
      CharacterState state = document.States[index];
      return GetGlyph(state, glyphText).Advance * GetScale(state) * state.ScaleX + state.HorizontalCharGap * Constant.Zoom;
    }

    private static Layout GetLayout(TextDocument document)
    {
      if (document.Layout != null)
      {
        return document.Layout;
      }
      string text = document.Text.ToString();
      float boxWidth = document.BoxWidth * Constant.Zoom;
      float[] advances = new float[text.Length];

      // Lines of character indices. A line feed ends its line; with word wrapping a character that passes the box
      // width moves the word it belongs to onto a new line, or itself when the line has no space; the space the line
      // is wrapped at takes no width.
      List<List<int>> lines = new List<List<int>> { new List<int>() };
      float x = 0f;
      for (int i = 0; i < text.Length; i++)
      {
        List<int> line = lines[lines.Count - 1];
        advances[i] = GetAdvance(document, text, i, x);
        if (document.WordWrapping && boxWidth > 0f && line.Count > 0 && !char.IsWhiteSpace(text[i]) && x + advances[i] > boxWidth)
        {
          int space = line.FindLastIndex(j => text[j] == ' ');
          int start = space < 0 ? line.Count : space + 1;
          if (space >= 0)
          {
            advances[line[space]] = 0f;
          }
          List<int> next = line.GetRange(start, line.Count - start);
          line.RemoveRange(start, next.Count);
          lines.Add(next);
          line = next;
          x = 0f;
          foreach (int j in next)
          {
            advances[j] = GetAdvance(document, text, j, x);
            x += advances[j];
          }
          advances[i] = GetAdvance(document, text, i, x);
        }
        line.Add(i);
        x += advances[i];
        if (text[i] == '\n')
        {
          lines.Add(new List<int>());
          x = 0f;
        }
      }

      // Each line is as high as the largest ascent and descent on it and steps down by the largest line spacing plus
      // the line space, or by the line space alone when it is fixed. Only the last line can be empty; it takes the
      // last character's font.
      Layout layout = new Layout();
      layout.Text = text;
      layout.Tops = new float[lines.Count];
      layout.Bottoms = new float[lines.Count];
      float[] baselines = new float[lines.Count];
      float[] widths = new float[lines.Count];
      float top = 0f;
      for (int l = 0; l < lines.Count; l++)
      {
        List<CharacterState> states = lines[l].Select(i => document.States[i]).ToList();
        if (states.Count == 0)
        {
          states.Add(text.Length > 0 ? document.States[text.Length - 1] : document.State);
        }
        float ascent = states.Max(s => s.Family.GetCellAscent(GetStyle(s)) * GetScale(s) * s.ScaleY);
        float descent = states.Max(s => s.Family.GetCellDescent(GetStyle(s)) * GetScale(s) * s.ScaleY);
        float spacing = states.Max(s => s.Family.GetLineSpacing(GetStyle(s)) * GetScale(s) * s.ScaleY);
        layout.Tops[l] = top;
        layout.Bottoms[l] = top - ascent - descent;
        baselines[l] = top - ascent;
        widths[l] = lines[l].Sum(i => advances[i]);
        top -= (document.LineSpaceStyle == TextLineSpaceStyle.Fixed ? 0f : spacing) + document.LineSpace * Constant.Zoom;
      }
      layout.Width = widths.Max();
      layout.Height = layout.Tops[0] - layout.Bottoms[lines.Count - 1];

      // The lines are aligned in the box: vertically all together, horizontally each one by the alignment that holds
      // at the end of its paragraph.
      float boxHeight = document.BoxHeight * Constant.Zoom;
      float shiftY = document.VerticalAlignment == TextVerticalAlign.Middle ? (layout.Height - boxHeight) / 2f : document.VerticalAlignment == TextVerticalAlign.Bottom ? layout.Height - boxHeight : 0f;
      layout.Origins = new PointF[text.Length + 1];
      layout.Lines = new int[text.Length + 1];
      for (int l = 0; l < lines.Count; l++)
      {
        layout.Tops[l] += shiftY;
        layout.Bottoms[l] += shiftY;
        int end = text.IndexOf('\n', lines[l].Count > 0 ? lines[l][0] : text.Length);
        TextHorizontalAlign alignment = (end < 0 ? document.State : document.States[end]).HorizontalAlignment;
        float lineX = alignment == TextHorizontalAlign.Center ? (boxWidth - widths[l]) / 2f : alignment == TextHorizontalAlign.Right ? boxWidth - widths[l] : 0f;
        foreach (int i in lines[l])
        {
          layout.Origins[i] = new PointF(lineX, baselines[l] + shiftY);
          layout.Lines[i] = l;
          lineX += advances[i];
        }
        layout.Origins[text.Length] = new PointF(lineX, baselines[l] + shiftY);
        layout.Lines[text.Length] = l;
      }
      document.Layout = layout;
      return layout;
    }

    private static void AddRecord(List<int> values, int kind, int dx, int dy)
    {
      values.Add(kind);
      values.Add(dx);
      values.Add(0);
      values.Add(dy);
      values.AddRange(Enumerable.Repeat(0, 9));
    }

    /// <summary>
    /// Adds a character's block: each contour as a move to its first point and line-tos back to it, then a move to
    /// the next character's origin. Positions are rounded in text coordinates, so joined blocks do not drift.
    /// </summary>
    private static void AddCharacterRecords(List<int> values, TextDocument document, Layout layout, int index)
    {
      PointF start = index == 0 ? PointF.Empty : layout.Origins[index];
      Point pen = Point.Round(start);
      string glyphText = GetGlyphText(layout.Text, index);
      if (glyphText.Length > 0)
      {
        CharacterState state = document.States[index];
        FontStyle style = GetStyle(state);
        float scale = GetScale(state);
        float baselineShift = state.Script == TextScript.Subscript ? -state.SubscriptOffsetScale : state.Script == TextScript.Superscript ? state.SuperscriptOffsetScale : 0f;
        using (Matrix matrix = new Matrix())
        {
          // Applied to design units from the last call back: baseline to 0 and y up, scale, slant, turn, place.
          matrix.Translate(layout.Origins[index].X, layout.Origins[index].Y + baselineShift * state.Height * Constant.Zoom);
          matrix.Rotate(state.Rotation);
          matrix.Shear((float)Math.Tan(state.ObliqueAngle * Math.PI / 180.0), 0f);
          matrix.Scale(scale * state.ScaleX, -scale * state.ScaleY);
          matrix.Translate(0f, -state.Family.GetCellAscent(style));
          foreach (PointF[] contour in GetGlyph(state, glyphText).Contours)
          {
            PointF[] points = (PointF[])contour.Clone();
            matrix.TransformPoints(points);
            for (int i = 0; i <= points.Length; i++)
            {
              Point point = Point.Round(points[i % points.Length]);
              if (i == 0 || point != pen)
              {
                AddRecord(values, i == 0 ? 1 : 0, point.X - pen.X, point.Y - pen.Y);
              }
              pen = point;
            }
          }
        }
      }
      Point next = Point.Round(layout.Origins[index + 1]);
      AddRecord(values, 1, next.X - pen.X, next.Y - pen.Y);
    }
  }
}
