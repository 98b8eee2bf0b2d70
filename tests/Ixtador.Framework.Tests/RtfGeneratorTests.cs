using Ixtador.Framework.Hatch;
using Ixtador.Framework.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class RtfGeneratorTests
  {
    private static CharacterSetting Char(char c, string font, FontStyle style, params HatchPattern[] hatches)
    {
      CharacterSetting setting = new CharacterSetting();
      setting.Character = c;
      setting.FontName = font;
      setting.FontStyle = style;
      setting.FontSize = 12.3f;
      setting.HatchingOrder = new List<HatchPattern>(hatches);
      return setting;
    }

    [Fact]
    public void GenerateRtfWritesTablesAndOnlyChangedSettings()
    {
      HatchPatternLine lines = new HatchPatternLine
      {
        NumberOfLine = 3, LineSpace = 2.5f, Angle = 45, PatternColor = Color.FromArgb(200, 10, 20),
        IsVertical = true, OffsetInX = 1, OffsetInY = 2, LineThickness = 0.1f, IsBlankPartFill = true,
        LineThickness1 = 1, LineThickness5 = true
      };
      lines.PatternThickness.PartsCount = 4;
      HatchPatternOffset offset = new HatchPatternOffset { OffsetX = 5, OffsetY = 6, RepeatLength = 7, LineThickness = 1 };
      HatchPatternOffsetInOut inOut = new HatchPatternOffsetInOut
      {
        Numberoflines = 2, Linelength = 1, Offsetx = 3, Offsety = 4, PartCount = 5, LineThickness = 1
      };
      HatchPatternHelix helix = new HatchPatternHelix
      {
        SphereAngle = 1, SphereRadius = 8, RotationNumberOfTurns = 9, HelixRadius = 10, LineThickness = 1
      };

      CharacterSetting lineFeed = Char('\0', "Arial", FontStyle.Bold, lines, offset);
      lineFeed.HasLineFeed = true;
      List<CharacterSetting> settings = new List<CharacterSetting>
      {
        Char('A', "Arial", FontStyle.Bold, lines, offset),
        Char('B', "Arial", FontStyle.Bold, lines, offset),
        lineFeed,
        Char('c', "Courier New", FontStyle.Italic, inOut, helix),
        Char('d', "Courier New", FontStyle.Italic, inOut, helix)
      };
      RtfGenerator generator = new RtfGenerator();
      generator.IndentPositions.Add(10);
      generator.IndentPositions.Add(2.5f);

      string rtf = generator.GenerateRtf(settings);

      Assert.StartsWith(@"{\rtf1\utf8{\colortbl{\red0\green255\blue Arial}{\red1\green255\blue Courier New}}{\*\hatchListTable", rtf);
      Assert.Equal(4, Regex.Matches(rtf, @"\\hatchList\d").Count);
      Assert.Contains(@"{\*\hatchList0{\*\linetyp{\hatchPatternType 0{\byte 3{\point 2{\point 45{\red 200{\char yn 1"
        + @"{\red 1{\red 2{\red 4{\point CDCCCC3D{\widowctrl 1{\red 0000803F{\red 00000000{\red 00000000{\widowctrl 1}}", rtf);
      Assert.Contains(@"{\*\hatchList1{\*\lineOffset{\hatchPatternType 1{\point 5{\point 6{\red 7{\red 0000803F}}", rtf);
      Assert.Contains(@"{\*\hatchList2{\*\OffsetlnOut{\hatchPatternType 2{\byte 2{\point 0000803F{\point 3{\point 4"
        + @"{\red 5{\red 0000803F}}", rtf);
      Assert.Contains(@"{\*\hatchList3{\*\helix{\sphereangle 0000803F{\byte 8{\red 9{\red 10{\red 0000803F}}}", rtf);
      Assert.Contains(@"\pard\tx720\tx180{\f0\i0\b\fs12398\fscxCDCC4441\fscy", rtf);
      Assert.Contains(@"\markorder=None{\hatchs\hatch0001\wobblescale", rtf);
      Assert.EndsWith(@"{\ms 00000000}AB{\par }\f1\i\b0{\hatchs\hatch0203 cd}", rtf);
      Assert.Equal(rtf, generator.GenerateRtf(settings));
    }

    [Fact]
    public void GenerateRtfEmptyListWritesOnlyHeader()
    {
      Assert.Equal(@"{\rtf1\utf8{\colortbl}{\*\hatchListTable \f1 }\pard{}",
        new RtfGenerator().GenerateRtf(new List<CharacterSetting>()));
    }

    [Fact]
    public void GenerateRtfWritesFillingOnlyWhenItsValueChanges()
    {
      List<CharacterSetting> settings = new List<CharacterSetting>
      {
        Char('a', "Arial", FontStyle.Regular), Char('b', "Arial", FontStyle.Regular), Char('c', "Arial", FontStyle.Regular)
      };
      settings[2].Filling.Name = "x";

      string rtf = new RtfGenerator().GenerateRtf(settings);

      Assert.EndsWith(@"{\ms 00000000}ab{\ms 0100000078} c}", rtf);
    }

    [Fact]
    public void GenerateRtfWritesSupplementaryCharacterAsUnicodeWord()
    {
      CharacterSetting setting = Char('a', "Arial", FontStyle.Regular);
      setting.Character = 0x1F600;

      Assert.EndsWith(@"{\loch\af0\hich\af0\dbch\af31505\f0 \u128512?}}", new RtfGenerator().GenerateRtf(new[] { setting }));
    }
  }
}
