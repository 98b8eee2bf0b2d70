/*
 * Builds an RTF-style text from a sequence of CharacterSetting entries, mixing standard RTF
 * control words with control words of its own. GenerateRtf first gathers the distinct font names
 * and hatch patterns into instance lists. It then writes a header table for each list, the indent
 * tab stops, and a body in which the first setting is written in full and every later setting only
 * as its differences from the last written state. Font and hatch references in the body are
 * positions in the gathered lists, so collection must come before writing. Numbers are written
 * either as invariant-culture decimals or, for floats, as the hex of their four little-endian
 * bytes.
 */
using Ixtador.Framework.Hatch;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Ixtador.Framework.Text
{
    /// <summary>
    /// Keeps all per-call state in instance fields, so one instance must not run two GenerateRtf
    /// calls at the same time. Running calls one after another works because each call clears its
    /// lists and its builder before filling them.
    /// </summary>
    public class RtfGenerator
    {
        /// <summary>
        /// Creates empty font, indent and hatch lists and the output builder. The character list
        /// stays unset until GenerateRtf assigns it, so every private writer depends on GenerateRtf
        /// having run first.
        /// </summary>
        public RtfGenerator()
        {
            sm_fontList = new List<string>();
            sm_sb = new StringBuilder();
            sm_indentPositions = new List<float>();
            sm_hatchList = new List<HatchPattern>();
        }

        /// <summary>
        /// Distinct font names in order of first use. A name's position here is the number written
        /// after \f and also the position of its entry in the header table.
        /// </summary>
        private List<String> sm_fontList;

        /// <summary>
        /// List of the indent positions
        /// </summary>
        public List<float> IndentPositions
        {
            get { return sm_indentPositions; }
            // The setter replaces the list outright, and GenerateRtf never clears it, so the
            // positions carry over between calls until they are replaced. Setting null makes the
            // next GenerateRtf throw a NullReferenceException when the tab stops are written.
            set { sm_indentPositions = value; }
        }

        /// <summary>
        /// Snapshot of the input taken at the start of GenerateRtf, so the input sequence is
        /// enumerated only once and every helper indexes the same list.
        /// </summary>
        private List<CharacterSetting> sm_characterSettingList;

        /// <summary>
        /// Source values for the \tx tab stops written by AddFooterIndentInfo.
        /// </summary>
        private List<float> sm_indentPositions;

        /// <summary>
        /// Output buffer shared by every writer method. Each writer appends to the end, so the
        /// order of calls in GenerateRtf is the order of the text.
        /// </summary>
        private StringBuilder sm_sb;

        /// <summary>
        /// Distinct hatch patterns in order of first use. A pattern's index here is both its
        /// \*\hatchList number in the header and the two-digit number written after \hatch in the
        /// body.
        /// </summary>
        private List<HatchPattern> sm_hatchList;

        /// <summary>
        /// Generates RTF Text from the specified CharacterSetting List
        /// </summary>
        /// <param name="characterList">List of the CharacterSetting</param>
        /// <returns>A rtf text generated</returns>
        public string GenerateRtf(IEnumerable<CharacterSetting> characterList)
        {
            // ToList throws ArgumentNullException when characterList is null. An empty sequence
            // still produces the header tables, with no character body.
            sm_characterSettingList = characterList.ToList();

            // Fonts and hatches are collected before anything is written, because the header
            // tables and the body's \f and \hatch numbers are positions in these lists.
            CollectFonts();

            CollectHatchList();

            // The text of an earlier call is dropped, so each call returns one document.
            sm_sb.Clear();

            sm_sb.Append(@"{\rtf1\utf8");

            AddHeaderColorInfo();

            AddHeaderHatchInfo();

            AddHeaderIndentInfo();

            // The \pard from AddHeaderIndentInfo comes first, so the tab stops written here follow
            // it in the same paragraph definition.
            AddFooterIndentInfo();

            OpenGroup();

            AddCharacterSetting();

            sm_sb.Append(@"}");

            return sm_sb.ToString();
        }

        /// <summary>
        /// Starts the paragraph that carries the indent positions
        /// </summary>
        private void AddHeaderIndentInfo()
        {
            sm_sb.Append(@"\pard");
        }

        /// <summary>
        /// Adds the tab stops of the indent positions
        /// </summary>
        private void AddFooterIndentInfo()
        {
            foreach (float indentPosition in sm_indentPositions)
            {
                sm_sb.Append(@"\tx");
                // The value is scaled by 0.05 and 1440 and then truncated toward zero. For
                // example, 10 gives 720, and 10.01 gives 720.72, which also becomes 720.
                sm_sb.Append((int)(indentPosition * 0.05 * 1440));
            }
        }

        /// <summary>
        /// Opens the group of the character settings
        /// </summary>
        private void OpenGroup()
        {
            sm_sb.Append('{');
        }

        /// <summary>
        /// Creates filling pattern list
        /// </summary>
        private void AddHeaderHatchInfo()
        {
            sm_sb.Append("{");
            // The whole hatch table is one group that starts here and is closed by the brace after
            // the loop.
            sm_sb.Append(@"\*\hatchListTable \f1 ");

            // Entry i is written as \*\hatchList followed by i, which matches the numbers
            // AddOption and AddRtfOption write after \hatch.
            for (int i = 0; i < sm_hatchList.Count; ++i)
            {
                sm_sb.Append("{");
                sm_sb.Append(@"\*\hatchList");
                sm_sb.Append(i);
                // Each style casts the pattern to its own subclass, so a pattern whose Style does
                // not match its actual type makes the cast throw InvalidCastException. Styles
                // outside these four cases write no body for their entry.
                switch (sm_hatchList[i].Style)
                {
                    case HatchingStyle.Lines:
                        {
                            HatchPatternLine linePattern = (HatchPatternLine)sm_hatchList[i];
                            sm_sb.Append(@"{\*\linetyp");
                            // Each Add call writes a keyword and then a number. The overload, and
                            // so the number format, follows the argument's type: ints are written
                            // as decimals and floats as hex bytes. Casts such as
                            // (int)linePattern.LineSpace force the decimal form and drop any
                            // fraction.
                            Add("{\\hatchPatternType ", (int)HatchingStyle.Lines);
                            Add("{\\byte ", linePattern.NumberOfLine);
                            Add("{\\point ", (int)linePattern.LineSpace);
                            Add("{\\point ", (int)linePattern.Angle);
                            Add("{\\red ", linePattern.PatternColor.R);
                            Add("{\\char yn ", linePattern.IsVertical ? 1 : 0);
                            Add("{\\red ", (int)linePattern.OffsetInX);
                            Add("{\\red ", (int)linePattern.OffsetInY);
                            Add("{\\red ", linePattern.PatternThickness.PartsCount);
                            Add("{\\point ", linePattern.LineThickness);

                            // Boolean flags are written as the number 1 or 0 after the keyword.
                            if (linePattern.IsBlankPartFill)
                                Add("{\\widowctrl ", 1);
                            else
                                Add("{\\widowctrl ", 0);

                            Add("{\\red ", linePattern.LineThickness1);
                            Add("{\\red ", linePattern.LineThickness3);
                            Add("{\\red ", linePattern.LineThickness4);

                            if (linePattern.LineThickness5)
                                Add("{\\widowctrl ", 1);
                            else
                                Add("{\\widowctrl ", 0);
                        }
                        break;
                    case HatchingStyle.Offsets:
                        {
                            HatchPatternOffset offsetPattern = (HatchPatternOffset)sm_hatchList[i];
                            sm_sb.Append(@"{\*\lineOffset");
                            Add("{\\hatchPatternType ", (int)HatchingStyle.Offsets);
                            Add("{\\point ", (int)offsetPattern.OffsetX);
                            Add("{\\point ", (int)offsetPattern.OffsetY);
                            Add("{\\red ", (int)offsetPattern.RepeatLength);
                            Add("{\\red ", offsetPattern.LineThickness);
                        }
                        break;
                    case HatchingStyle.OffsetsInAndOut:
                        HatchPatternOffsetInOut offsetInOutPattern = (HatchPatternOffsetInOut)sm_hatchList[i];
                        sm_sb.Append(@"{\*\OffsetlnOut");
                        Add("{\\hatchPatternType ", (int)HatchingStyle.OffsetsInAndOut);
                        Add("{\\byte ", offsetInOutPattern.Numberoflines);
                        Add("{\\point ", offsetInOutPattern.Linelength);
                        Add("{\\point ", (int)offsetInOutPattern.Offsetx);
                        Add("{\\point ", (int)offsetInOutPattern.Offsety);
                        Add("{\\red ", offsetInOutPattern.PartCount);
                        Add("{\\red ", offsetInOutPattern.LineThickness);
                        break;
                    case HatchingStyle.Helix:
                        HatchPatternHelix helixPattern = (HatchPatternHelix)sm_hatchList[i];
                        sm_sb.Append(@"{\*\helix");
                        Add("{\\sphereangle ", helixPattern.SphereAngle);
                        Add("{\\byte ", (int)helixPattern.SphereRadius);
                        Add("{\\red ", (int)helixPattern.RotationNumberOfTurns);
                        Add("{\\red ", (int)helixPattern.HelixRadius);
                        Add("{\\red ", helixPattern.LineThickness);
                        break;
                }

                // Ends the entry; the same two braces are appended whatever the style.
                sm_sb.Append("}}");
            }
            sm_sb.Append("}");
        }

        /// <summary>
        /// Adds a keyword followed by an integer value
        /// </summary>
        /// <param name="keyword">The keyword to add</param>
        /// <param name="value">The value to add</param>
        private void Add(string keyword, int value)
        {
            sm_sb.Append(keyword);
            // The invariant culture keeps the digits and the minus sign independent of the current
            // culture, so -5 is always written as "-5".
            sm_sb.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Creates the font name rtf column
        /// </summary>
        private void AddHeaderColorInfo()
        {
            // Writes one entry per collected font, in list order, so entry i pairs with \f i. Each
            // entry carries the index, the fixed color keywords and the font name after a space.
            sm_sb.Append(@"{\colortbl");

            int i = 0;

            while (i < sm_fontList.Count)
            {
                string fontName = sm_fontList[i];
                sm_sb.Append(@"{\red");
                sm_sb.Append(i.ToString(CultureInfo.InvariantCulture));
                sm_sb.Append(@"\green255");
                sm_sb.Append(@"\blue");
                sm_sb.Append(" ");
                // Font names pass through MarkLoneCarriageReturns before they are written.
                sm_sb.Append(MarkLoneCarriageReturns(fontName));
                sm_sb.Append("}");

                i += 1;
            }

            sm_sb.Append(@"}");
        }

        /// <summary>
        /// Inserts a vertical tab after each carriage return that is not followed by a line feed.
        /// </summary>
        /// <param name="text">The string to convert.</param>
        /// <returns>The converted string</returns>
        private static string MarkLoneCarriageReturns(string text)
        {
            // Copies the text character by character. For example, "a\rb" becomes "a\r" followed
            // by a vertical tab and then "b", while "a\r\nb" is unchanged.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                sb.Append(text[i]);
                // The i < Length - 1 test skips the last character, so a carriage return at the
                // very end gets no mark. A null text throws NullReferenceException at text.Length.
                if (i < text.Length - 1 && text[i] == '\r')
                {
                    if (text[i + 1] != '\n')
                        sb.Append((Char)0x0b);  //0x0b = 11
                }

            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds list "CharacterSetting" into RTF with GenerateRTF
        /// </summary>
        private void AddCharacterSetting()
        {
            // With no settings the body writes nothing at all, not even font options.
            if (sm_characterSettingList.Count > 0)
            {
                // The clone is the running baseline. AddOption writes it in full once; then
                // AddRtfOption writes only the properties that differ from it and copies each new
                // value into it. Every comparison is therefore against the state last written. The
                // first entry is compared against its own clone.
                CharacterSetting charSetting = sm_characterSettingList[0].Clone();

                AddOption(charSetting);

                for (int i = 0; i < sm_characterSettingList.Count; ++i)
                {
                    // The space ends the control words just written, so the next character is not
                    // read as part of the last keyword.
                    if (AddRtfOption(charSetting, sm_characterSettingList[i]))
                        sm_sb.Append(" ");

                    // A line-feed entry writes \par and its LineFeedText inside a group of its own
                    // in place of a character. The LineFeedText is appended without escaping.
                    if (sm_characterSettingList[i].HasLineFeed)
                    {
                        sm_sb.Append(@"{");
                        sm_sb.Append(@"\par ");
                        sm_sb.Append(sm_characterSettingList[i].LineFeedText);
                        sm_sb.Append(@"}");
                    }
                    else
                    {
                        int codePoint = sm_characterSettingList[i].Character;

                        // Code points 0xF021 and 0xF022 are each replaced by a fixed character
                        // written after a \chhres1 control word.
                        if (codePoint == 0xF021)
                        {
                            sm_sb.Append(@"{\chhres1 ");
                            sm_sb.Append((char)59759);
                        }
                        else if (codePoint == 0xF022)
                        {
                            sm_sb.Append(@"{\chhres1 ");
                            sm_sb.Append((char)59760);
                        }
                        else if (codePoint == 0xF023 ||
                                 codePoint == 0xF024 ||
                                 codePoint == 0xF028 ||
                                 codePoint == 0XF029 ||
                                 codePoint == 0XF02A ||
                                 codePoint == 0XF02B ||
                                 codePoint == 0XF02C)
                        {
                            // For this set of code points the fixed char 0xF08E is written,
                            // followed by the Character value as StringBuilder.Append renders its
                            // type.
                            sm_sb.Append((char)0xf08e);
                            sm_sb.Append(sm_characterSettingList[i].Character);
                        }
                        else
                        {
                            if (codePoint >= 0x10000)
                            {
                                sm_sb.Append("{" + "\\loch\\af0\\hich\\af0\\dbch\\af31505\\f0 \\u" + codePoint + "?}");
                            }
                            else if (codePoint == '{' || codePoint == '}' || codePoint == '\\')
                                sm_sb.Append('\\').Append((char)codePoint);
                            else
                                sm_sb.Append(Convert.ToChar(sm_characterSettingList[i].Character));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the font name rtf column
        /// </summary>
        private void CollectFonts()
        {
            // Clearing first keeps names from an earlier call out of this call's table.
            sm_fontList.Clear();

            foreach (CharacterSetting characterSetting in sm_characterSettingList)
            {
                // List.IndexOf uses the default string equality, which is ordinal and
                // case-sensitive, so names that differ only in case are kept as separate fonts.
                int fontIndex = sm_fontList.IndexOf(characterSetting.FontName);

                if (fontIndex < 0)
                    sm_fontList.Add(characterSetting.FontName);
            }
        }
        /// <summary>
        /// Gets the list of marking
        /// </summary>
        private void CollectHatchList()
        {
            // Clearing first keeps patterns from an earlier call out of the table and out of the
            // index numbering.
            sm_hatchList.Clear();

            foreach (CharacterSetting charSetting in sm_characterSettingList)
            {
                for (int i = 0; i < charSetting.HatchingOrder.Count; ++i)
                {
                    // A pattern is added only when ContainsHatch reports that it is not already
                    // present. This keeps the list free of duplicates and in order of first use.
                    if (ContainsHatch(charSetting.HatchingOrder[i]) == false)
                        sm_hatchList.Add(charSetting.HatchingOrder[i]);
                }
            }
        }

        /// <summary>
        /// Check if the specified item is in list already.
        /// </summary>
        /// <param name="hatch">A hatch item to check.</param>
        /// <returns>bool</returns>
        private bool ContainsHatch(HatchPattern hatch)
        {
            for (int i = 0; i < sm_hatchList.Count; ++i)
            {
                // Uses the == operator, so whether two distinct pattern objects count as the same
                // depends on how HatchPattern defines ==. Without an overload, this is reference
                // identity.
                if (hatch == sm_hatchList[i])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds font options to the document
        /// </summary>
        /// <param name="charSetting">Character settings to add</param>
        private void AddOption(CharacterSetting charSetting)
        {
            sm_sb.Append(@"\f");
            // Every setting's font was gathered by CollectFonts, so IndexOf finds it and writes
            // its position.
            sm_sb.Append(sm_fontList.IndexOf(charSetting.FontName));

            // FontStyle is tested as bit flags: the bit with value 2 gives \i and the bit with
            // value 1 gives \b. A missing bit is written explicitly as \i0 or \b0, so a style of 3
            // writes \i\b and a style of 0 writes \i0\b0.
            if (((int)charSetting.FontStyle & 2) > 0)
                sm_sb.Append(@"\i");
            else
            {
                sm_sb.Append(@"\i0");
            }

            if (((int)charSetting.FontStyle & 1) > 0)
                sm_sb.Append(@"\b");
            else
                sm_sb.Append(@"\b0");

            AddFontSize(charSetting.FontSize);
            // Each Add overload is chosen by the property's type, so these values appear either as
            // decimals or as float hex.
            Add(@"\fscy", charSetting.HorizontalExtension);
            Add(@"\fscx", charSetting.VerticalExtension);
            Add(@"\sl", charSetting.LineSpace);
            Add(@"\expnd", charSetting.CharacterSpace);
            AddRotationAngle(charSetting.RotationAngle);

            // Both states of each flag are written explicitly, because this full option set is the
            // baseline that AddRtfOption later changes only piece by piece.
            if (charSetting.FillOn)
                sm_sb.Append(@"\fillon");
            else
                sm_sb.Append(@"\fillon0");

            if (charSetting.Backfill)
                sm_sb.Append(@"\bf");
            else
                sm_sb.Append(@"\bf0");

            if (charSetting.DefineAsChar)
                sm_sb.Append(@"\ckerka1");
            else
                sm_sb.Append(@"\ckerka0");

            // MarkingOrder is written as "=" followed by its ToString text.
            sm_sb.Append(@"\markorder");
            sm_sb.Append("=");
            sm_sb.Append(charSetting.MarkingOrder.ToString());

            sm_sb.Append(@"{\hatchs");
            sm_sb.Append(@"\hatch");

            // For each pattern of the setting, its hatch index is written in two digits; for
            // example, HatchingOrder [p2, p0] gives \hatch0200. D2 is only a minimum width, so
            // index 100 writes three digits. A pattern with no match writes nothing.
            for (int i = 0; i < charSetting.HatchingOrder.Count; ++i)
            {
                for (int j = 0; j < sm_hatchList.Count; ++j)
                {

                    if (sm_hatchList[j] == charSetting.HatchingOrder[i])
                    {
                        sm_sb.Append(j.ToString("D2", CultureInfo.InvariantCulture));
                        break;
                    }
                }
            }

            Add(@"\wobblescale", charSetting.WobbleScale);
            Add(@"\markinterval", charSetting.MarkingInterval);
            Add(@"\scaley", charSetting.ScaleY);
            Add(@"\scalex", charSetting.ScaleX);

            // Only Center, Right and None write a keyword here; any other alignment writes nothing
            // in the full option set.
            if (charSetting.HorizontalAlignment == HorizontalAlignmentType.Center)
                sm_sb.Append(@"\qc");
            else if (charSetting.HorizontalAlignment == HorizontalAlignmentType.Right)
                sm_sb.Append(@"\qr");
            else if (charSetting.HorizontalAlignment == HorizontalAlignmentType.None)
                sm_sb.Append(@"\qn");

            // The filling is written last, as a hex group.
            AddMarkingSetting(charSetting);
        }

        /// <summary>
        /// Adds the font size into the document
        /// </summary>
        /// <param name="value">A float value to add</param>
        private void AddFontSize(float value)
        {
            // Math.Round rounds halves to even by default. For example, 10 gives 10 × 720 × 1.4 =
            // 10080, followed by \fscx and "00002041", the little-endian bytes of 10f.
            int roundedSize = (int)Math.Round(value * 720 * 1.4);
            sm_sb.Append(@"\fs");
            sm_sb.Append(roundedSize);
            sm_sb.Append(@"\fscx");
            AddFloat(value);
        }

        /// <summary>
        /// Adds the rotation angle into the document
        /// </summary>
        /// <param name="value">The angle to add</param>
        private void AddRotationAngle(float value)
        {
            sm_sb.Append(@"\picwgoal");
            // Both goals scale the angle by fixed factors and round. For an angle of 90 the
            // products are about 0.118 and 0.120, so both goals are written as 0.
            sm_sb.Append((int)Math.Round(value * 1440 * 0.000000911122340126025));
            sm_sb.Append(@"\pichgoal");
            sm_sb.Append((int)Math.Round(value * 1440 * 0.000000924238424095758));
            // The value is a float, so the float overload writes \angle followed by eight hex
            // digits.
            Add(@"\angle", value);
        }

        /// <summary>
        /// Adds the character setting option to the document
        /// </summary>
        /// <param name="basicOption">Basic character option to compare</param>
        /// <param name="option">Character option to compare with</param>
        /// <returns>true if any option was added</returns>
        private bool AddRtfOption(CharacterSetting basicOption, CharacterSetting option)
        {
            // Stays false unless at least one property differs, which tells the caller whether a
            // delimiting space is needed.
            bool result = false;
            if (basicOption.FontName != option.FontName)
            {
                sm_sb.Append(@"\f");
                sm_sb.Append(sm_fontList.IndexOf(option.FontName));
                // Each written value is copied into the baseline, so an unchanged value in the
                // next entry writes nothing.
                basicOption.FontName = option.FontName;
                result = true;
            }

            if (basicOption.FontStyle != option.FontStyle)
            {
                // Uses the same bit tests as AddOption, and rewrites both \i and \b whenever any
                // part of the style changes.
                if (((int)option.FontStyle & 2) > 0)
                    sm_sb.Append(@"\i");
                else
                {
                    sm_sb.Append(@"\i0");
                }

                if (((int)option.FontStyle & 1) > 0)
                    sm_sb.Append(@"\b");
                else
                    sm_sb.Append(@"\b0");
                result = true;
                basicOption.FontStyle = option.FontStyle;
            }

            if (basicOption.FontSize != option.FontSize)
            {
                AddFontSize(option.FontSize);
                basicOption.FontSize = option.FontSize;
                result = true;
            }

            if (basicOption.HorizontalExtension != option.HorizontalExtension)
            {
                Add(@"\fscy", option.HorizontalExtension);
                basicOption.HorizontalExtension = option.HorizontalExtension;
                result = true;
            }

            if (basicOption.VerticalExtension != option.VerticalExtension)
            {
                Add(@"\fscx", option.VerticalExtension);
                basicOption.VerticalExtension = option.VerticalExtension;
                result = true;
            }

            if (basicOption.LineSpace != option.LineSpace)
            {
                Add(@"\sl", option.LineSpace);
                basicOption.LineSpace = option.LineSpace;
                result = true;
            }
            if (basicOption.CharacterSpace != option.CharacterSpace)
            {
                Add(@"\expnd", option.CharacterSpace);
                basicOption.CharacterSpace = option.CharacterSpace;
                result = true;
            }

            if (basicOption.RotationAngle != option.RotationAngle)
            {
                AddRotationAngle(option.RotationAngle);
                basicOption.RotationAngle = option.RotationAngle;
                result = true;
            }

            if (basicOption.MarkingInterval != option.MarkingInterval)
            {
                Add(@"\markinterval", option.MarkingInterval);
                basicOption.MarkingInterval = option.MarkingInterval;
                result = true;
            }

            if (basicOption.WobbleScale != option.WobbleScale)
            {
                Add(@"\wobblescale", option.WobbleScale);
                basicOption.WobbleScale = option.WobbleScale;
                result = true;
            }

            if (basicOption.ScaleX != option.ScaleX)
            {
                Add(@"\scalex", option.ScaleX);
                basicOption.ScaleX = option.ScaleX;
                result = true;
            }

            if (basicOption.ScaleY != option.ScaleY)
            {
                Add(@"\scaley", option.ScaleY);
                basicOption.ScaleY = option.ScaleY;
                result = true;
            }

            if (basicOption.HorizontalAlignment != option.HorizontalAlignment)
            {
                // Unlike AddOption, any alignment other than Center or Right, including None,
                // writes \qn here.
                if (option.HorizontalAlignment == HorizontalAlignmentType.Center)
                    sm_sb.Append(@"\qc");
                else if (option.HorizontalAlignment == HorizontalAlignmentType.Right)
                    sm_sb.Append(@"\qr");
                else
                    sm_sb.Append(@"\qn");
                basicOption.HorizontalAlignment = option.HorizontalAlignment;
                result = true;
            }

            if (basicOption.FillOn != option.FillOn)
            {
                if (option.FillOn)
                    sm_sb.Append(@"\fillon");
                else
                    sm_sb.Append(@"\fillon0");
                basicOption.FillOn = option.FillOn;
                result = true;
            }

            if (basicOption.Backfill != option.Backfill)
            {
                if (option.Backfill)
                    sm_sb.Append(@"\bf");
                else
                    sm_sb.Append(@"\bf0");
                basicOption.Backfill = option.Backfill;
                result = true;
            }

            if (basicOption.MarkingOrder != option.MarkingOrder)
            {
                sm_sb.Append(@"\markorder");
                sm_sb.Append("=");
                sm_sb.Append(option.MarkingOrder.ToString());
                basicOption.MarkingOrder = option.MarkingOrder;
                result = true;
            }

            if (basicOption.DefineAsChar != option.DefineAsChar)
            {
                if (option.DefineAsChar)
                    sm_sb.Append(@"\ckerka1");
                else
                    sm_sb.Append(@"\ckerka0");
                basicOption.DefineAsChar = option.DefineAsChar;
                result = true;
            }

            // SequenceEqual compares the patterns in order using the type's default equality, so
            // the same patterns in a different order count as a change and rewrite the whole
            // \hatch group.
            if (!basicOption.HatchingOrder.SequenceEqual(option.HatchingOrder))
            {
                sm_sb.Append(@"{\hatchs");
                sm_sb.Append(@"\hatch");

                for (int i = 0; i < option.HatchingOrder.Count; ++i)
                {
                    for (int j = 0; j < sm_hatchList.Count; ++j)
                    {
                        if (sm_hatchList[j] == option.HatchingOrder[i])
                        {
                            sm_sb.Append(j.ToString("D2", CultureInfo.InvariantCulture));
                            break;
                        }
                    }
                }
                basicOption.HatchingOrder = option.HatchingOrder;
                result = true;
            }

            // A changed filling writes a complete new \ms hex group through AddMarkingSetting.
            if (!basicOption.Filling.Equals(option.Filling))
            {
                AddMarkingSetting(option);
                basicOption.Filling = option.Filling;
                result = true;
            }
            // True means control words were appended and the caller must add a space before the
            // character.
            return result;
        }


        /// <summary>
        /// Adds the filling of the character setting to the document as hexadecimal data
        /// </summary>
        /// <param name="charSetting"> charactersettings to add</param>
        private void AddMarkingSetting(CharacterSetting charSetting)
        {
            sm_sb.Append(@"{");
            sm_sb.Append(@"\ms");
            sm_sb.Append(" ");

            // Filling.Write serializes the filling into memory with UTF-8 for text. Closing the
            // writer flushes it, and MemoryStream.ToArray still returns the bytes after the stream
            // is closed.
            MemoryStream mem = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(mem);
            charSetting.Filling.Write(bw, Encoding.UTF8);
            bw.Close();
            mem.Close();
            byte[] buf = mem.ToArray();
            for (int i = 0; i < buf.Length; ++i)
            {
                // Each byte becomes two uppercase hex digits, so n bytes give 2n characters with
                // no separators.
                sm_sb.Append(buf[i].ToString("X2", CultureInfo.InvariantCulture));
            }

            sm_sb.Append(@"}");
        }

        /// <summary>
        /// Adds a keyword followed by a float value
        /// </summary>
        /// <param name="keyword">The keyword to add</param>
        /// <param name="value">The value to add</param>
        private void Add(string keyword, float value)
        {
            sm_sb.Append(keyword);
            AddFloat(value);
        }

        /// <summary>
        /// Adds the bytes of the specified float as hexadecimal text
        /// </summary>
        /// <param name="data">A float value to add</param>
        private void AddFloat(float data)
        {
            // BinaryWriter writes a float as its four IEEE 754 bytes in little-endian order,
            // giving eight hex digits. For example, 1.0f becomes "0000803F" and -2.0f becomes
            // "000000C0".
            MemoryStream mem = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(mem);
            bw.Write(data);
            bw.Close();
            mem.Close();
            byte[] buf = mem.ToArray();
            for (int i = 0; i < buf.Length; ++i)
            {
                sm_sb.Append(buf[i].ToString("X2", CultureInfo.InvariantCulture));
            }
        }
    }
}
