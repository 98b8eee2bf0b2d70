/*
 * Turns RTF-formatted text into vector geometry by driving a native TrueType text engine through
 * TtfNative, then converting the integer command streams it returns into polylines, arcs, dots or
 * point lists. Each parsing entry point resets the static state and creates or configures a native
 * text handle. It then subscribes handlers to RtfParser events, parses, and reads character data
 * back one character at a time or for the whole text. The handlers share static fields holding the
 * current character settings, indent list, marking order and per-run marking-order records, so
 * parses must not overlap. Separate helpers build and mirror transformation matrices and look up
 * fonts by file extension.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Ixtador.Framework.Algorithms;
using Ixtador.Framework.Hatch;
using Ixtador.Framework.Shapes;
using Ixtador.Framework.Text;

namespace Ixtador.Framework.Util
{
    /// <summary>
    /// Text ile ilgili yardımcı metodlar
    /// </summary>
    public sealed class TextUtil
    {
        #region UTILITY METHOD'S

        /// <summary>
        /// The private constructor keeps the class from being instantiated; every member is static
        /// and is reached through the type name.
        /// </summary>
        private TextUtil() { }

        /// <summary>
        /// karakter ayarları
        /// </summary>
        private static CharacterSetting _characterSetting = new CharacterSetting();
        /// <summary>
        /// Girinti listesi, indis olarak 1'den başlar.
        /// </summary>
        private static List<float> _indentPositionList = new List<float>();
        /// <summary>
        /// Karakter marking order'ı. Text nesnesinden gelen marking order değeridir. 
        /// Eğer child text varsa ordamarking order, none çıkabilir.
        /// </summary>
        private static MarkingOrder _characterMarkingOrder = MarkingOrder.None;
        /// <summary>
        /// Text marking order holder list
        /// </summary>
        private static List<CharacterMarkingOrderHolder> _textMarkingOrderHolderList = new List<CharacterMarkingOrderHolder>();

        /// <summary>
        /// Control Mark Session Points (CBN)
        /// </summary>
        /// <param name="shapes">Ana shape listesi</param>
        private static void UpdateSpecialMarkingOrder(List<IxtadorShape> shapes)
        {
            // Post-processes the shapes built from one character's data. A polyline with at least
            // two vertices whose first vertex equals its last under the point type's == operator
            // loses the repeated last vertex and gets BorderVisible set. Example: vertices
            // (0,0),(10,0),(10,10),(0,0) become (0,0),(10,0),(10,10) with BorderVisible true. Open
            // polylines and all other shape types are left unchanged.
            for (int i = 0; i < shapes.Count; i++)
            {
                if (shapes[i].ShapeType == IxtadorShapeType.Polyline)
                {
                    var shape = (IxtadorPolyline)shapes[i];
                    var vertices = shape.Vertices;
                    // Empty and single-vertex polylines are skipped, so a lone vertex is never
                    // compared against itself.
                    if (vertices.Count > 1)
                    {
                        if (vertices[0] == vertices[vertices.Count - 1])
                        {
                            shape.Vertices.RemoveAt(vertices.Count - 1);
                            shape.BorderVisible = true;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Veriyi alıp shape'a çevirir.
        /// </summary>
        /// <param name="textHandle">Text handle</param>
        /// <param name="textDataCount">Gelen verinin sayısı</param>
        /// <param name="returnType">Veri tipi</param>
        /// <param name="matrix">Matrix</param>
        /// <param name="mainShape">Temel text shape'i</param>
        /// <returns>Text'in temel shape'i</returns>
        private static TextRenderResult GetTextDataAsShapes(IntPtr textHandle, int textDataCount, TtfReturnType returnType, Matrix matrix, IxtadorShape mainShape)
        {
            // Renders textDataCount characters one by one. For each index it asks the native
            // engine for that character's command stream, converts it with an offset matrix
            // holding the summed advances of the earlier characters, then maps every resulting
            // shape through the main matrix with EasyUse. The advances are in engine units and are
            // added before the main matrix, so the main matrix's scale, shear, rotation and shift
            // apply to the spacing too. Example: if character 0 reports an advance of (120, 0),
            // character 1 is converted with a translation of (120, 0) before both are transformed
            // alike.
            IntPtr dataPointer = IntPtr.Zero;
            TextRenderResult textRenderResult = new TextRenderResult();

            // Matrix.Elements is ordered M11, M12, M21, M22, OffsetX, OffsetY. The names here
            // follow the affine formulas x' = x*scaleX + y*shearX + translateX and y' = x*shearY +
            // y*scaleY + translateY, which the converters in this class also use.
            float scaleX = matrix.Elements[0];
            float shearY = matrix.Elements[1];
            float shearX = matrix.Elements[2];
            float scaleY = matrix.Elements[3];
            float translateX = matrix.Elements[4];
            float translateY = matrix.Elements[5];

            float cellIncX = 0;
            float cellIncY = 0;
            // cellIncs is a two-float output buffer that the native call fills with the current
            // character's advance in x and y.
            float[] cellIncs = new float[2];
            for (int i = 0; i < textDataCount; i++)
            {
                var offsetMatrix = new Matrix();
                // The offset for character i is set before the native call, so it holds only the
                // advances of characters 0 to i-1; the advance returned by this call shifts the
                // characters after it.
                offsetMatrix.Translate(cellIncX, cellIncY, MatrixOrder.Prepend);

                // Text nesnesinden gelen karakter dizisini, karakter boyutu kadarlık byte dizisi olarak alır
                int valueCount = TtfNative.GetCharacterData(textHandle, i, returnType, ref dataPointer, cellIncs);

                // Gelen byte dizisini, boyutu kadarlık integer dizisine çevirir
                int[] characterData = new int[valueCount];
                // Marshal.Copy reads valueCount ints from the unmanaged buffer. The copy must
                // happen before FreeTextData releases that buffer, and dataPointer must not be
                // read after the free.
                Marshal.Copy(dataPointer, characterData, 0, valueCount);

                // Memory free eder
                TtfNative.FreeTextData(textHandle, dataPointer);

                // Veriyi shape list'e çevirir
                var shapeList = TextUtil.ConvertTextDataToShapes(characterData, offsetMatrix);

                cellIncX += cellIncs[0];
                cellIncY += cellIncs[1];

                // Matrix dispose edilir.
                offsetMatrix.Dispose();

                // Shape'lere ana matrix uygulanır
                var transformedShapes = new List<IxtadorShape>();
                foreach (var shape in shapeList)
                {
                    // A shape whose transform comes back null is dropped rather than added to the
                    // result.
                    var transformedShape = EasyUse.GetMatrixModifiedCurveFromEllipseEx(shape, scaleX, shearX, shearY, scaleY, translateX, translateY);
                    if (transformedShape != null)
                    {
                        transformedShapes.Add(transformedShape);
                    }
                }

                // Shapes are appended in character order, so the result list keeps the order in
                // which the characters were appended to the engine.
                textRenderResult.GetRenderedShapeList().AddRange(transformedShapes);
            }

            return textRenderResult;
        }

        /// <summary>
        /// Verilen noktadan geçen dikey doğruya göre aynalama matrix'i ekler.
        /// </summary>
        /// <param name="transformationMatrix">Uygulanacak matrix</param>
        /// <param name="inverseTransformationMatrix">Uygulanacak ters matrix</param>
        /// <param name="x">Aynalama noktası x</param>
        /// <param name="y">Aynalama noktası y</param>
        /// <param name="length">Aynalama doğrusunun uzunluğu</param>
        private static void MirrorAtVerticalLine(Matrix transformationMatrix, Matrix inverseTransformationMatrix, float x, float y, float length)
        {
            // Mirrors across the vertical line through (x, y) in output space. The point is first
            // mapped through the current transformation, and then a line from it to a point length
            // units away along y is handed to UpdateMirrorMatrix. Only the line's direction
            // matters, so any nonzero length gives the same mirror. Example: if (x, y) maps to (5,
            // 0), x becomes 10 - x.
            PointF[] points = new PointF[1];
            points[0] = new PointF(x, y);
            transformationMatrix.TransformPoints(points);
            UpdateMirrorMatrix(transformationMatrix, inverseTransformationMatrix, points[0].X, points[0].Y, points[0].X, points[0].Y + length);
        }

        /// <summary>
        /// Verilen noktadan geçen yatay doğruya göre aynalama matrix'i ekler.
        /// </summary>
        /// <param name="transformationMatrix">Uygulanacak matrix</param>
        /// <param name="inverseTransformationMatrix">Uygulanacak ters matrix</param>
        /// <param name="x">Aynalama noktası x</param>
        /// <param name="y">Aynalama noktası y</param>
        /// <param name="length">Aynalama doğrusunun uzunluğu</param>
        private static void MirrorAtHorizontalLine(Matrix transformationMatrix, Matrix inverseTransformationMatrix, float x, float y, float length)
        {
            // Works like the vertical case, but the line runs along x from the mapped point, which
            // gives a cosine of 1 and a sine of 0 for twice the angle. As a result y is reflected
            // about the mapped point's y and x is kept. Example: a mapped point (0, 4) turns y
            // into 8 - y.
            PointF[] points = new PointF[1];
            points[0] = new PointF(x, y);
            transformationMatrix.TransformPoints(points);
            UpdateMirrorMatrix(transformationMatrix, inverseTransformationMatrix, points[0].X, points[0].Y, points[0].X + length, points[0].Y);
        }

        /// <summary>
        /// Marking order'a göre text verisinin dönüş tipini belirler.
        /// </summary>
        /// <param name="markingOrder">Marking order</param>
        /// <returns>Dönüş tipi</returns>
        private static TtfReturnType GetTtfReturnType(MarkingOrder markingOrder)
        {
            // Any marking order not listed below falls back to Contour.
            // GetAllTextData(IxtadorText) repeats this mapping inline, so the two must be kept in
            // step.
            TtfReturnType returnType = TtfReturnType.Contour;
            // None maps to Outline rather than Contour, so characters without a marking order are
            // fetched as outlines.
            if (markingOrder == MarkingOrder.ButtlockInside)
            {
                returnType = TtfReturnType.Inside;
            }
            else if (markingOrder == MarkingOrder.None)
            {
                returnType = TtfReturnType.Outline;
            }
            else if (markingOrder == MarkingOrder.ButtlockOutside)
            {
                returnType = TtfReturnType.Outside;
            }
            else if (markingOrder == MarkingOrder.ButtlockOnElement)
            {
                returnType = TtfReturnType.OnElement;
            }
            return returnType;
        }

        /// <summary>
        /// Karakter ayarlarını ve marking order bilgilerini sıfırlar.
        /// </summary>
        private static void ResetTextState()
        {
            // Clears all static state shared by the RTF event handlers, so one parse's font style,
            // scales, indents and run records do not carry into the next. A fresh CharacterSetting
            // is created, so its defaults are those of that type's constructor. Each of the three
            // parsing entry points calls this before sending anything to the engine.
            _characterSetting = new CharacterSetting();
            _characterMarkingOrder = MarkingOrder.None;
            _textMarkingOrderHolderList.Clear();
            _indentPositionList.Clear();
        }
        #endregion

        #region TEXT DATA - BASIC OPERATIONS

        /// <summary>
        /// Text verisini alan fonksiyon.
        /// </summary>
        /// <param name="textHandle">Text handle</param>
        /// <param name="bounding">Text boyutunu gösterir</param>
        /// <param name="returnType">Dönüş tipini belirtir.</param>
        /// <returns>Verilen size'a göre text verisi, integer dizisi olarak döner.</returns>
        public static int[] GetTextData(IntPtr textHandle, float[] bounding, TtfReturnType returnType)
        {
            // Unmanaged memory pointer tanımlanır
            IntPtr dataPointer = IntPtr.Zero;

            // Text nesnesinden gelen karakter dizisini, karakter boyutu kadarlık byte dizisi olarak alır
            int valueCount = TtfNative.GetCharacterData(textHandle, -1, returnType, ref dataPointer, bounding);

            // Gelen byte dizisini, boyutu kadarlık integer dizisine çevirir
            int[] textData = new int[valueCount];
            // valueCount is a count of ints, not bytes. A count of zero gives an empty array.
            Marshal.Copy(dataPointer, textData, 0, valueCount);

            // Memory free eder
            TtfNative.FreeTextData(textHandle, dataPointer);

            // Integer dizisini return eder
            return textData;
        }

        /// <summary>
        /// Text verisini indis'e göre alan fonksiyon.
        /// </summary>
        /// <param name="textHandle">Text handle</param>
        /// <param name="characterIndex">Karakter indisi</param>
        /// <param name="bounding">Text boyutunu gösterir</param>
        /// <param name="returnType">Dönüş tipini belirtir.</param>
        /// <returns>Verilen size'a göre text verisi, integer dizisi olarak döner.</returns>
        public static int[] GetTextData(IntPtr textHandle, int characterIndex, float[] bounding, TtfReturnType returnType)
        {
            // Unmanaged memory pointer tanımlanır
            IntPtr dataPointer = IntPtr.Zero;

            // Text nesnesinden gelen karakter dizisini, karakter boyutu kadarlık byte dizisi olarak alır
            int valueCount = TtfNative.GetCharacterData(textHandle, characterIndex, returnType, ref dataPointer, bounding);

            // Gelen byte dizisini, boyutu kadarlık integer dizisine çevirir
            int[] textData = new int[valueCount];
            // Follows the same flow as the whole-text overload, but for one characterIndex. The
            // engine returns valueCount ints through dataPointer, they are copied into a managed
            // array, and the native buffer is then freed through the same handle, so the returned
            // array does not depend on native memory. bounding goes straight to the native call;
            // other callers use this same slot to receive a character's advance.
            Marshal.Copy(dataPointer, textData, 0, valueCount);

            // Memory free eder
            TtfNative.FreeTextData(textHandle, dataPointer);

            // Integer dizisini return eder
            return textData;
        }

        /// <summary>
        /// Cursor pozisyonu text'i alan fonksiyon.
        /// </summary>
        public static CursorPosition[] GetCaretPositionData(IntPtr textHandle, out float topY)
        {
            // Unmanaged memory pointer tanımlanır
            IntPtr positionBuffer = IntPtr.Zero;

            // Karaketr dizisi uzunlığunu 0 alır
            int arrayLength = 0;
            // An out parameter must be definitely assigned before it can be passed by ref, so topY
            // is zeroed first; the native call may then overwrite it.
            topY = 0f;

            // Text nesnesinden gelen karakter dizisini, karakter boyutu kadarlık byte dizisi olarak alır
            int result = TtfNative.GetCaretPositions(textHandle, ref positionBuffer, ref arrayLength, ref topY);

            // arrayLength is set by the native call and sizes the result; a length of zero yields
            // an empty array and the copy loop does not run.
            CursorPosition[] positions = new CursorPosition[arrayLength];

            Type structureType = default(CursorPosition).GetType();
            // The native buffer is read as arrayLength CursorPosition structures laid back to
            // back. Each PtrToStructure reads one at pointer, and pointer then advances by the
            // marshalled struct size. Example: with a marshalled size of 12 bytes, entry 2 is read
            // 24 bytes past positionBuffer. All entries are copied before FreeCaretPositions
            // releases the buffer.
            int structureSize = Marshal.SizeOf(structureType);
            IntPtr pointer = positionBuffer;
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = (CursorPosition)Marshal.PtrToStructure(pointer, structureType);
                // ToInt64 keeps the address arithmetic in 64 bits, so the step works in both 32-
                // and 64-bit processes.
                pointer = new IntPtr(pointer.ToInt64() + structureSize);
            }

            // Memory free eder
            TtfNative.FreeCaretPositions(textHandle, positionBuffer);

            // Cursor pozisyon dizisini return eder
            return positions;
        }

        /// <summary>
        /// Satirlarin alt ve ust değerlerini döner.
        /// </summary>
        public static CharacterLineGapInfo[] GetCharacterLineGaps(IntPtr textHandle)
        {
            // The array is sized by the engine's line count, and the native call receives a
            // reference to its first element, so the engine writes one CharacterLineGapInfo per
            // line into consecutive elements of the managed array.
            CharacterLineGapInfo[] lineGaps = new CharacterLineGapInfo[TtfNative.GetLineCount(textHandle)];
            TtfNative.GetLineGaps(textHandle, ref lineGaps[0]);

            return lineGaps;
        }

        /// <summary>
        /// HatchPattern listesini ekler
        /// </summary>
        public static void AddHatchPatternList(IntPtr textHandle, IEnumerable<HatchPattern> patternList)
        {
            // Patterns are added in enumeration order, with one native call each through
            // AddHatchPattern.
            foreach (var item in patternList)
            {
                AddHatchPattern(textHandle, item);
            }
        }

        /// <summary>
        /// Hatch pattern ekleme
        /// </summary>
        private static void AddHatchPattern(IntPtr textHandle, HatchPattern pattern)
        {
            // When HatchUtil.CreateHatchPattern returns IntPtr.Zero, that pattern is skipped
            // without error and the remaining patterns are still added.
            IntPtr patternHandle = HatchUtil.CreateHatchPattern(pattern);
            if (patternHandle != IntPtr.Zero)
            {
                TtfNative.AddHatchPattern(textHandle, patternHandle);
            }
        }
        #endregion

        #region TEXT DATA - DELEGATE/CALLBACK METHOD'S

        /// <summary>
        /// Text bilgilerini parse'layıp text shape'i oluşturur.
        /// </summary>
        /// <param name="textHandle">Text handle</param>
        /// <param name="rtfText">Rtf compatible text</param>
        /// <param name="width">Text width</param>
        /// <param name="height">Text height</param>
        /// <param name="horizontalAlign">Yatay hizalamayı gösterir(sağ-orta-sol)</param>
        /// <param name="verticalAlign">Dikey hizalamayı gösterir(üst-orta-alt)</param>
        /// <param name="wordWrap">Bir kelimenin ucu text'in sonundaysa aşağı satıra tasımak için gerekli boolean değer</param>
        /// <param name="lineSpace">Satır aralığı</param>
        /// <param name="markingOrder">İşaretleme sırası</param>
        /// <param name="lineSpacingStyle">Satır aralığı stili</param>
        /// <param name="bounding">Text'in kaplama alanı</param>
        /// <returns></returns>
        public static int[] GetTextData(IntPtr textHandle, string rtfText, float width, float height, TextHorizontalAlign horizontalAlign, TextVerticalAlign verticalAlign, bool wordWrap, float lineSpace, MarkingOrder markingOrder, TextLineSpaceStyle lineSpacingStyle, float[] bounding)
        {
            // Configures a caller-owned handle and returns one command stream for the whole RTF
            // text. The static state is reset first. Then the text box, alignment, wrapping, line
            // spacing and marking-order flag are sent, because the parser's events append text and
            // change state on top of these defaults. Parse raises TextStateChange, TextAppend and
            // VariableAppend in document order, and each is forwarded with the same handle. The
            // handle is neither created nor deleted here.
            ResetTextState();

            // The hatch list is cleared before any state is sent, so patterns left from an earlier
            // use of the same handle do not apply to this text.
            TtfNative.ClearHatchPattern(textHandle);
            TtfNative.SetDefaultHorizontalCharGap(textHandle);
            TtfNative.SetDefaultVerticalCharGap(textHandle);
            TtfNative.SetTextBoxHeight(textHandle, height);
            TtfNative.SetTextBoxWidth(textHandle, width);
            TtfNative.SetHorizontalAlignment(textHandle, horizontalAlign);
            TtfNative.SetVerticalAlignment(textHandle, verticalAlign);
            TtfNative.SetWordWrapping(textHandle, wordWrap);
            TtfNative.SetLineSpace(textHandle, lineSpace);
            TtfNative.SetLineSpaceStyle(textHandle, lineSpacingStyle);
            // The cast enables marking order for any MarkingOrder whose underlying value is
            // nonzero; a MarkingOrder state change raised during parsing can still switch it
            // afterwards.
            TtfNative.SetMarkingOrderEnabled(textHandle, (uint)markingOrder > 0U);
            RtfParser rtfParser = new RtfParser();

            rtfParser.TextStateChange += delegate (object sender, TextStateChangeEventArgs e)
            {
                TextUtil.HandleTextStateChange(textHandle, e);
            };
            rtfParser.TextAppend += delegate (object sender, TextAppendEventArgs e)
            {
                TextUtil.HandleTextAppend(textHandle, e);
            };
            rtfParser.VariableAppend += delegate (object sender, VariableAppendEventArgs e)
            {
                TextUtil.HandleVariableAppend(textHandle, e);
            };
            rtfParser.Parse(rtfText);
            // The run records that HandleTextAppend added during Parse decide which return type
            // each character is fetched with.
            return TextUtil.GetCharacterwiseMultilineOutlines(textHandle, bounding, _textMarkingOrderHolderList);
        }

        /// <summary>
        /// Text içeriğine göre tüm text verilerini alır.
        /// </summary>
        /// <param name="rtfText"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="horizontalAlign"></param>
        /// <param name="verticalAlign"></param>
        /// <param name="wordWrap"></param>
        /// <param name="lineSpace"></param>
        /// <param name="lineSpacingStyle"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        public static TextRenderResult GetAllTextData(string rtfText, float width, float height, TextHorizontalAlign horizontalAlign, TextVerticalAlign verticalAlign, bool wordWrap, float lineSpace, TextLineSpaceStyle lineSpacingStyle, TtfReturnType returnType)
        {
            // Creates its own native handle and parses the RTF into it. It then converts each
            // appended character to shapes, using the return type taken from that character's
            // marking order, and deletes the handle. The geometry is scaled by 1/Constant.Zoom,
            // and each character is placed by the advances the engine reports for the characters
            // before it.
            IntPtr textHandle = TtfNative.CreateText();

            ResetTextState();

            TtfNative.ClearHatchPattern(textHandle);
            TtfNative.SetDefaultHorizontalCharGap(textHandle);
            TtfNative.SetDefaultVerticalCharGap(textHandle);
            TtfNative.SetTextBoxHeight(textHandle, height);
            TtfNative.SetTextBoxWidth(textHandle, width);
            TtfNative.SetHorizontalAlignment(textHandle, horizontalAlign);
            TtfNative.SetVerticalAlignment(textHandle, verticalAlign);
            TtfNative.SetWordWrapping(textHandle, wordWrap);
            TtfNative.SetLineSpace(textHandle, lineSpace);
            TtfNative.SetLineSpaceStyle(textHandle, lineSpacingStyle);
            RtfParser rtfParser = new RtfParser();
            // Two TextAppend handlers are attached, and a multicast delegate runs them in
            // subscription order, so a run's record is added before the character count grows.
            rtfParser.TextStateChange += delegate (object sender, TextStateChangeEventArgs e)
            {
                TextUtil.HandleTextStateChange(textHandle, e);
            };
            rtfParser.TextAppend += delegate (object sender, TextAppendEventArgs e)
            {
                TextUtil.HandleTextAppend(textHandle, e);
            };
            // Counts only TextAppend characters, which matches the characters recorded in
            // _textMarkingOrderHolderList. That is why characterMarkingOrders is sized by this count.
            int totalChar = 0;
            rtfParser.TextAppend += delegate (object sender, TextAppendEventArgs e)
            {
                totalChar += e.Text.Length;
            };
            rtfParser.VariableAppend += delegate (object sender, VariableAppendEventArgs e)
            {
                TextUtil.HandleVariableAppend(textHandle, e);
            };
            rtfParser.Parse(rtfText);
            IntPtr dataPointer = IntPtr.Zero;
            Matrix matrix = new Matrix();
            TextRenderResult textRenderResult = new TextRenderResult();
            float[] cellIncs = new float[2];
            // When character 0 is converted, the 1/Zoom scale is the whole matrix; each later
            // character also gets the translations prepended after it.
            matrix.Scale(1f / Constant.Zoom, 1f / Constant.Zoom, MatrixOrder.Prepend);
            MarkingOrder[] characterMarkingOrders = new MarkingOrder[totalChar];
            int characterIndex = 0;
            // Expands run-level marking orders to one entry per character. Example: runs ("ab",
            // ButtlockInside) and ("c", None) give [ButtlockInside, ButtlockInside, None], so the
            // characters are fetched as Inside, Inside and Outline.
            foreach (CharacterMarkingOrderHolder holder in _textMarkingOrderHolderList)
            {
                MarkingOrder markingOrder = holder.MarkingOrder;
                // Empty runs add no entries. characterIndex ends equal to totalChar because both
                // are driven by the same run lengths.
                if (holder.Text.Length > 0)
                {
                    for (int j = 0; j < holder.Text.Length; j++)
                    {
                        characterMarkingOrders[characterIndex] = markingOrder;
                        characterIndex++;
                    }
                }
            }
            // Characters are requested in index order from 0 to totalChar-1, because each
            // iteration's Translate must already hold the advances of every earlier character.
            for (int k = 0; k < totalChar; k++)
            {
                TtfReturnType characterReturnType = TextUtil.GetTtfReturnType(characterMarkingOrders[k]);
                // cellIncs receives this character's advance, which the Translate below applies to
                // the characters that follow.
                int valueCount = TtfNative.GetCharacterData(textHandle, k, characterReturnType, ref dataPointer, cellIncs);
                int[] characterData = new int[valueCount];
                Marshal.Copy(dataPointer, characterData, 0, valueCount);
                TtfNative.FreeTextData(textHandle, dataPointer);
                // The current matrix is passed as it stands, so this character's commands land at
                // the summed advances of the earlier characters, scaled by 1/Zoom.
                List<IxtadorShape> characterShapes = TextUtil.ConvertTextDataToShapes(characterData, matrix);
                textRenderResult.GetRenderedShapeList().AddRange(characterShapes);
                // Translate is prepended, so each advance, in engine units, is added before the Zoom
                // scale. Every later character is moved by the accumulated advances.
                matrix.Translate(cellIncs[0], cellIncs[1], MatrixOrder.Prepend);
            }
            matrix.Dispose();
            // The handle created at the start is deleted here; the returned shapes are managed
            // objects that do not refer to it.
            TtfNative.DeleteText(textHandle);
            return textRenderResult;
        }

        #region HANDLE'S

        /// <summary>
        /// Değişken metnini text'e ekler.
        /// </summary>
        /// <param name="textHandle">text handle</param>
        /// <param name="stateArgs">variable ile ilgili bilgiler</param>
        private static void HandleVariableAppend(IntPtr textHandle, VariableAppendEventArgs appendArgs)
        {
            // Variable text is appended to the engine but, unlike HandleTextAppend, gets no run
            // record, so it is left out of the per-character marking orders and counts that the
            // callers build.
            int result = TtfNative.AppendText(textHandle, appendArgs.Text);
        }

        /// <summary>
        /// outline verisi
        /// </summary>
        /// <param name="textHandle">text handle</param>
        /// <param name="appendArgs">text ile ilgili bilgiler</param>
        private static void HandleTextAppend(IntPtr textHandle, TextAppendEventArgs appendArgs)
        {
            // The run is recorded with the marking order current when it arrives: the last value
            // set by a MarkingOrder state change, or None after ResetTextState. Records must be
            // added in the same order as the text is appended, because callers walk them by engine
            // character index.
            _textMarkingOrderHolderList.Add(new CharacterMarkingOrderHolder(appendArgs.Text, _characterMarkingOrder));
            int result = TtfNative.AppendText(textHandle, appendArgs.Text);
        }

        /// <summary>
        /// text state'ini değiştirir.(bknz: TextStateArgs)
        /// </summary>
        /// <param name="textHandle">text handle</param>
        /// <param name="stateArgs">text ile ilgili bilgiler</param>
        private static void HandleTextStateChange(IntPtr textHandle, TextStateChangeEventArgs stateArgs)
        {
            // Applies one RTF state change to the native engine. Value arrives as object and is
            // cast to the type the property implies, so a value of another type throws
            // InvalidCastException. Properties without a case fall out of the switch with no
            // effect.
            TextStateProperty textStateProperty = stateArgs.TextStateProperty;
            object value = stateArgs.Value;
            switch (textStateProperty)
            {
                case TextStateProperty.FontStyle:
                    {
                        // The style is cached in _characterSetting and then cast to TtfFontStyle,
                        // which depends on the two enums sharing numeric values.
                        TextUtil._characterSetting.FontStyle = (FontStyle)value;
                        int result = TtfNative.SetFontStyle(textHandle, (TtfFontStyle)TextUtil._characterSetting.FontStyle);
                        return;
                    }
                case TextStateProperty.FontFace:
                    {
                        int result = TtfNative.SetFontFace(textHandle, (string)value);
                        return;
                    }
                case TextStateProperty.TextHeight:
                    {
                        // This value goes straight to the engine and is not cached in
                        // _characterSetting, as with the other single-value pass-through cases.
                        int result = TtfNative.SetTextHeight(textHandle, (float)value);
                        return;
                    }
                case TextStateProperty.IndentPosition:
                    {
                        // The whole sorted list is resent after every addition. Example: adding 40
                        // and then 20 sends [40] first and [20, 40] next; a repeated value is kept
                        // twice.
                        TextUtil._indentPositionList.Add((float)value);
                        TextUtil._indentPositionList.Sort();
                        int result = TtfNative.SetIndentPositions(textHandle, TextUtil._indentPositionList.ToArray(), TextUtil._indentPositionList.Count);
                        return;
                    }
                case TextStateProperty.IndentPositionsClear:
                    {
                        // Clearing sends an empty array with a count of 0, and later
                        // IndentPosition changes start a new list.
                        TextUtil._indentPositionList.Clear();
                        int result = TtfNative.SetIndentPositions(textHandle, TextUtil._indentPositionList.ToArray(), TextUtil._indentPositionList.Count);
                        return;
                    }
                case TextStateProperty.VerticalAlignment:
                    {
                        TtfNative.SetVerticalAlignment(textHandle, (TextVerticalAlign)value);
                        return;
                    }
                case TextStateProperty.HorizontalAlignment:
                    {
                        int result = TtfNative.SetHorizontalAlignment(textHandle, (TextHorizontalAlign)value);
                        return;
                    }
                case TextStateProperty.WordWrapping:
                    {
                        int result = TtfNative.SetWordWrapping(textHandle, (bool)value);
                        return;
                    }
                case TextStateProperty.AutoKerning:
                    {
                        int result = TtfNative.SetAutoKerning(textHandle, (bool)value);
                        return;
                    }
                case TextStateProperty.BackwardCharacter:
                    {
                        // true calls SetBackwardCharacter and false calls SetForwardCharacter;
                        // this one flag covers both directions.
                        if ((bool)value)
                        {
                            int backwardResult = TtfNative.SetBackwardCharacter(textHandle);
                            return;
                        }
                        int result = TtfNative.SetForwardCharacter(textHandle);
                        return;
                    }
                case TextStateProperty.CharacterObliqueAngle:
                    {
                        int result = TtfNative.SetCharacterObliqueAngle(textHandle, (float)value);
                        return;
                    }
                case TextStateProperty.CharacterRotation:
                    {
                        int result = TtfNative.SetCharacterRotation(textHandle, (float)value);
                        return;
                    }
                case TextStateProperty.CharacterScaleX:
                    {
                        // The native setter takes both scales at once, so the cached Y value from
                        // _characterSetting is resent with the new X, and the CharacterScaleY case
                        // does the reverse. Each change therefore keeps the last value given for
                        // the other axis.
                        TextUtil._characterSetting.CharacterScaleX = (float)value;
                        int result = TtfNative.SetCharacterScale(textHandle, TextUtil._characterSetting.CharacterScaleX, TextUtil._characterSetting.CharacterScaleY);
                        return;
                    }
                case TextStateProperty.CharacterScaleY:
                    {
                        TextUtil._characterSetting.CharacterScaleY = (float)value;
                        int result = TtfNative.SetCharacterScale(textHandle, TextUtil._characterSetting.CharacterScaleX, TextUtil._characterSetting.CharacterScaleY);
                        return;
                    }
                case TextStateProperty.HorizontalCharGap:
                    {
                        int result = TtfNative.SetHorizontalCharGap(textHandle, (float)value);
                        return;
                    }
                case TextStateProperty.ScriptMode:
                    {
                        TextScript textScript = (TextScript)value;
                        // Only NoScript, Subscript and Superscript lead to a call; any other
                        // TextScript breaks out of the switch without touching the engine.
                        if (textScript == TextScript.NoScript)
                        {
                            TtfNative.SetNormalScript(textHandle);
                            return;
                        }
                        if (textScript == TextScript.Subscript)
                        {
                            int result = TtfNative.SetSubscript(textHandle);
                            return;
                        }
                        if (textScript == TextScript.Superscript)
                        {
                            int result = TtfNative.SetSuperscript(textHandle);
                            return;
                        }
                        break;
                    }
                case TextStateProperty.SubscriptOffsetScale:
                    {
                        // Offset and scale travel together in one native call. Each of the four
                        // subscript and superscript cases updates its own cached field and resends
                        // it with the stored partner value from _characterSetting.
                        TextUtil._characterSetting.SubscriptOffsetScale = (float)value;
                        int result = TtfNative.SetSubscriptOffsetScale(textHandle, TextUtil._characterSetting.SubscriptOffsetScale, TextUtil._characterSetting.SubscriptScale);
                        return;
                    }
                case TextStateProperty.SubscriptScale:
                    {
                        TextUtil._characterSetting.SubscriptScale = (float)value;
                        TtfNative.SetSubscriptOffsetScale(textHandle, TextUtil._characterSetting.SubscriptOffsetScale, TextUtil._characterSetting.SubscriptScale);
                        return;
                    }
                case TextStateProperty.SuperscriptOffsetScale:
                    {
                        TextUtil._characterSetting.SuperscriptOffsetScale = (float)value;
                        int result = TtfNative.SetSuperscriptOffsetScale(textHandle, TextUtil._characterSetting.SuperscriptOffsetScale, TextUtil._characterSetting.SuperscriptScale);
                        return;
                    }
                case TextStateProperty.SuperscriptScale:
                    {
                        TextUtil._characterSetting.SuperscriptScale = (float)value;
                        TtfNative.SetSuperscriptOffsetScale(textHandle, TextUtil._characterSetting.SuperscriptOffsetScale, TextUtil._characterSetting.SuperscriptScale);
                        return;
                    }
                case TextStateProperty.UpsideDownCharacter:
                    {
                        // false calls SetFixUpsideDownCharacter and true calls
                        // SetUpsideDownCharacter.
                        if (!(bool)value)
                        {
                            TtfNative.SetFixUpsideDownCharacter(textHandle);
                            return;
                        }
                        int result = TtfNative.SetUpsideDownCharacter(textHandle);
                        return;
                    }
                case TextStateProperty.HatchPatternClear:
                    {
                        int result = TtfNative.ClearHatchPattern(textHandle);
                        return;
                    }
                case TextStateProperty.HatchPatterns:
                    {
                        // The value must be a List<HatchPattern>. Its patterns are added on top of
                        // those already set on the handle, unless a HatchPatternClear arrived
                        // first.
                        TextUtil.AddHatchPatternList(textHandle, (List<HatchPattern>)value);
                        return;
                    }
                case TextStateProperty.MarkingOrder:
                    {
                        // None turns marking order off, and the three Buttlock values turn it on;
                        // any other value leaves the engine flag as it was. In every case the
                        // value is stored in _characterMarkingOrder, which tags the runs appended
                        // afterwards.
                        MarkingOrder markingOrder = (MarkingOrder)value;
                        if (markingOrder == MarkingOrder.None)
                        {
                            int result = TtfNative.SetMarkingOrderEnabled(textHandle, false);
                        }
                        else if (markingOrder == MarkingOrder.ButtlockInside)
                        {
                            int result = TtfNative.SetMarkingOrderEnabled(textHandle, true);
                        }
                        else if (markingOrder == MarkingOrder.ButtlockOnElement)
                        {
                            int result = TtfNative.SetMarkingOrderEnabled(textHandle, true);
                        }
                        else if (markingOrder == MarkingOrder.ButtlockOutside)
                        {
                            int result = TtfNative.SetMarkingOrderEnabled(textHandle, true);
                        }
                        _characterMarkingOrder = markingOrder;
                        return;
                    }
            }
        }
        #endregion
        #endregion

        #region TEXT DATA - FOR TEXT SHAPE
        /// <summary>
        /// Rtf formatlı string direk text data ya da shape ya çevirilebilsin diye text shape'in özelliklerine göre ilgili özelliğe göre scale edilir.
        /// </summary>
        /// <param name="rtfText"></param>
        /// <param name="scaleFactor"></param>
        /// <returns></returns>
        public static string ScaleRtfText(string rtfText, float scaleFactor)
        {
            // The float factor is converted with ToSafeInt, so RtfTextScale only ever receives an
            // integer factor.
            return new RtfTextScale().ScaleRtfText(rtfText, scaleFactor.ToSafeInt());
        }

        /// <summary>
        /// Text setter, fake rtf text set edilmesine göre önce rtf text generate edilir.
        /// </summary>
        /// <param name="textShape"></param>
        /// <param name="text"></param>
        public static void SetText(IxtadorText textShape, string text)
        {
            RtfTextScale scale = new RtfTextScale();
            // RtfTextScale rewrites the shape's current RTF with the new plain text, and the
            // result replaces Text. The font name and height setters below follow the same read,
            // rewrite and assign pattern.
            textShape.Text = scale.SetText(textShape.Text, text);
        }

        /// <summary>
        /// Font name setter, fake rtf text set edilmesine göre önce rtf text generate edilir.
        /// </summary>
        /// <param name="textShape"></param>
        /// <param name="fontFaceName"></param>
        public static void SetFontFaceName(IxtadorText textShape, string fontFaceName)
        {
            RtfTextScale scale = new RtfTextScale();
            textShape.Text = scale.SetFontFaceName(textShape.Text, fontFaceName);
        }

        /// <summary>
        /// Font height setter, fake rtf text set edilmesine göre önce rtf text generate edilir.
        /// </summary>
        /// <param name="textShape"></param>
        /// <param name="textHeight"></param>
        public static void SetTextHeight(IxtadorText textShape, float textHeight)
        {
            RtfTextScale scale = new RtfTextScale();
            textShape.Text = scale.SetTextHeight(textShape.Text, textHeight);
        }
        #endregion

        #region TEXT SHAPE'E SPECIAL METHOD(S)
        /// <summary>
        /// Verilen text nesnesinden shape verisini döner.
        /// </summary>
        /// <param name="text">Text shape</param>
        /// <returns>Shape olarak döner</returns>
        public static TextRenderResult GetAllTextData(IxtadorText text)
        {
            // Renders an IxtadorText much like the string overload, with two differences. It uses
            // one return type for the whole text, chosen from the shape's MarkingOrder. Its matrix
            // also carries the shape's scale, oblique angle, rotation and shift. The handle is
            // created here and deleted before returning.
            IntPtr textHandle = TtfNative.CreateText();

            ResetTextState();

            TtfNative.ClearHatchPattern(textHandle);
            TtfNative.SetDefaultHorizontalCharGap(textHandle);

            TtfReturnType returnType = TtfReturnType.Contour;
            // This chain gives ButtlockInside → Inside, None → Outline, ButtlockOutside → Outside
            // and ButtlockOnElement → OnElement; any other value stays Contour.
            if (text.MarkingOrder == MarkingOrder.ButtlockInside)
            {
                returnType = TtfReturnType.Inside;
            }
            else if (text.MarkingOrder == MarkingOrder.None)
            {
                returnType = TtfReturnType.Outline;
            }
            else if (text.MarkingOrder == MarkingOrder.ButtlockOutside)
            {
                returnType = TtfReturnType.Outside;
            }
            else if (text.MarkingOrder == MarkingOrder.ButtlockOnElement)
            {
                returnType = TtfReturnType.OnElement;
            }

            TtfNative.SetDefaultVerticalCharGap(textHandle);
            TtfNative.SetTextBoxHeight(textHandle, text.TextBoxHeight);
            TtfNative.SetTextBoxWidth(textHandle, text.TextBoxWidth);
            TtfNative.SetHorizontalAlignment(textHandle, text.HorizontalAlignment);
            TtfNative.SetVerticalAlignment(textHandle, text.VerticalAlignment);
            TtfNative.SetWordWrapping(textHandle, text.WordWrapping);
            TtfNative.SetLineSpace(textHandle, text.LineSpace);
            TtfNative.SetLineSpaceStyle(textHandle, text.LineSpaceStyle);
            RtfParser rtfParser = new RtfParser();
            rtfParser.TextStateChange += delegate (object sender, TextStateChangeEventArgs e)
            {
                TextUtil.HandleTextStateChange(textHandle, e);
            };
            rtfParser.TextAppend += delegate (object sender, TextAppendEventArgs e)
            {
                TextUtil.HandleTextAppend(textHandle, e);
            };
            int totalChar = 0;
            rtfParser.TextAppend += delegate (object sender, TextAppendEventArgs e)
            {
                totalChar += e.Text.Length;
            };
            rtfParser.VariableAppend += delegate (object sender, VariableAppendEventArgs e)
            {
                TextUtil.HandleVariableAppend(textHandle, e);
            };
            rtfParser.Parse(text.Text);
            Matrix transformationMatrix = new Matrix();
            // With Prepend, each later call is applied to points first. A point is therefore
            // shifted by ShiftX and ShiftY, then rotated, then sheared, and finally scaled by
            // ScaleXFactor and ScaleYFactor over Constant.Zoom. Example: with ScaleXFactor equal
            // to Constant.Zoom and no rotation or shear, x = 0 lands at ShiftX.
            transformationMatrix.Scale(text.ScaleXFactor / Constant.Zoom, text.ScaleYFactor / Constant.Zoom, MatrixOrder.Prepend);
            // ObliqueAngle is passed as the horizontal shear factor, so x moves by ObliqueAngle
            // times y.
            transformationMatrix.Shear(text.ObliqueAngle, 0f, MatrixOrder.Prepend);
            // Matrix.Rotate takes its angle in degrees; Rotation is multiplied by 360 and divided
            // by 6.28318548 before it is passed.
            transformationMatrix.Rotate(text.Rotation * 360f / 6.28318548f, MatrixOrder.Prepend);
            transformationMatrix.Translate(text.ShiftX, text.ShiftY, MatrixOrder.Prepend);
            // totalChar counts only TextAppend characters, so engine indices 0 to totalChar-1 are
            // requested.
            TextRenderResult textRenderResult = TextUtil.GetTextDataAsShapes(textHandle, totalChar, returnType, transformationMatrix, text);
            transformationMatrix.Dispose();
            TtfNative.DeleteText(textHandle);
            return textRenderResult;
        }

        /// <summary>
        /// Shape'e göre uygulanacak matrix'i döner.
        /// </summary>
        /// <param name="text">Text shape</param>
        /// <returns></returns>
        public static Matrix GetTransformMatrix(IxtadorText text)
        {
            // This builds the same chain as GetAllTextData(IxtadorText), and the two must match.
            // The shape's own TransformationMatrix is then applied after it.
            Matrix matrix = new Matrix();
            matrix.Scale(text.ScaleXFactor / Constant.Zoom, text.ScaleYFactor / Constant.Zoom, MatrixOrder.Prepend);
            matrix.Shear(text.ObliqueAngle, 0f, MatrixOrder.Prepend);
            matrix.Rotate(text.Rotation * 360f / 6.28318548f, MatrixOrder.Prepend);
            matrix.Translate(text.ShiftX, text.ShiftY, MatrixOrder.Prepend);
            // Cloning leaves the shape's TransformationMatrix untouched; the caller owns the
            // returned matrix and must dispose it.
            Matrix transformMatrix = text.TransformationMatrix.Clone();
            transformMatrix.Multiply(matrix, MatrixOrder.Prepend);
            return transformMatrix;
        }

        /// <summary>
        /// Text shape için mirror matrix ekleme
        /// </summary>
        /// <param name="transformationMatrix"></param>
        /// <param name="inverseTransformationMatrix"></param>
        /// <param name="x0">Start mirror point x</param>
        /// <param name="y0">Start mirror point y</param>
        /// <param name="x1">Final mirror point x</param>
        /// <param name="y1">Final mirror point y</param>
        public static void UpdateMirrorMatrix(Matrix transformationMatrix, Matrix inverseTransformationMatrix, double x0, double y0, double x1, double y1)
        {
            // Builds the reflection across the line through (x0, y0) and (x1, y1). With d = (x1 -
            // x0, y1 - y0), the cosine and sine of twice the line's angle come from d's components
            // without trigonometry, and the offsets keep (x0, y0) fixed. Example: the vertical
            // line through (5, 0) and (5, 1) gives cos = -1, sin = 0 and offsets (10, 0), so (3,
            // 2) maps to (7, 2). The two points must differ, since both denominators are d's
            // squared length.
            double directionX = x1 - x0;
            double directionY = y1 - y0;
            double sinTwiceAngle = 2.0 * directionX * directionY / (directionX * directionX + directionY * directionY);
            double cosTwiceAngle = (directionX * directionX - directionY * directionY) / (directionX * directionX + directionY * directionY);

            float[] mirrorElements = new float[]
            {
                (float) cosTwiceAngle,
                (float) sinTwiceAngle,
                (float) sinTwiceAngle,
                (float) -cosTwiceAngle,
                (float)(-x0 * cosTwiceAngle - y0 * sinTwiceAngle + x0),
                (float)(-x0 * sinTwiceAngle + y0 * cosTwiceAngle + y0)
            };

            // The element order matches the Matrix constructor (m11, m12, m21, m22, dx, dy), so
            // the linear part is [[cos, sin], [sin, -cos]] and the last two elements are the
            // translation.
            Matrix mirrorMatrix = new Matrix(mirrorElements[0], mirrorElements[1], mirrorElements[2], mirrorElements[3], mirrorElements[4], mirrorElements[5]);

            // Append applies the mirror after every transform already in transformationMatrix, so
            // the line is in output coordinates; the same mirror matrix is also appended to
            // inverseTransformationMatrix.
            transformationMatrix.Multiply(mirrorMatrix, MatrixOrder.Append);
            inverseTransformationMatrix.Multiply(mirrorMatrix, MatrixOrder.Append);
        }

        /// <summary>
        /// Matrix için mirror matrix ekleme
        /// </summary>
        /// <param name="transformationMatrix"></param>
        /// <param name="x0">Start mirror point x</param>
        /// <param name="y0">Start mirror point y</param>
        /// <param name="x1">Final mirror point x</param>
        /// <param name="y1">Final mirror point y</param>
        public static void UpdateMirrorMatrix(Matrix transformationMatrix, double x0, double y0, double x1, double y1)
        {
            // Builds the same reflection as the overload above, but applies it to one matrix only.
            // Example: the horizontal line through (0, 4) and (1, 4) gives cos = 1, sin = 0 and
            // offsets (0, 8), so y becomes 8 - y.
            double directionX = x1 - x0;
            double directionY = y1 - y0;
            double sinTwiceAngle = 2.0 * directionX * directionY / (directionX * directionX + directionY * directionY);
            double cosTwiceAngle = (directionX * directionX - directionY * directionY) / (directionX * directionX + directionY * directionY);

            float[] mirrorElements = new float[]
            {
                (float) cosTwiceAngle,
                (float) sinTwiceAngle,
                (float) sinTwiceAngle,
                (float) -cosTwiceAngle,
                (float)(-x0 * cosTwiceAngle - y0 * sinTwiceAngle + x0),
                (float)(-x0 * sinTwiceAngle + y0 * cosTwiceAngle + y0)
            };

            Matrix mirrorMatrix = new Matrix(mirrorElements[0], mirrorElements[1], mirrorElements[2], mirrorElements[3], mirrorElements[4], mirrorElements[5]);

            transformationMatrix.Multiply(mirrorMatrix, MatrixOrder.Append);
        }

        /// <summary>
        /// Text shape için flipping update
        /// </summary>
        /// <param name="flipStyle"></param>
        /// <param name="transformationMatrix"></param>
        /// <param name="centerPointX"></param>
        /// <param name="centerPointY"></param>
        public static void UpdateFlipping(FlipStyleFlags flipStyle, Matrix transformationMatrix, float centerPointX, float centerPointY)
        {
            // The length only sets the line's direction, and a negative length gives the same
            // reflection as a positive one, because the formulas use squares and a product of d's
            // components. Horizontal mirrors across the vertical line through the center, and
            // Vertical across the horizontal line. Both flags together append both reflections,
            // which gives a half turn about the center. Example: Horizontal with centerPointX 10
            // maps x to 20 - x.
            float mirrorLineLength = -1f;
            if ((flipStyle & FlipStyleFlags.Horizontal) > FlipStyleFlags.None)
            {
                UpdateMirrorMatrix(transformationMatrix, centerPointX, centerPointY, centerPointX, centerPointY + mirrorLineLength);
            }
            if ((flipStyle & FlipStyleFlags.Vertical) > FlipStyleFlags.None)
            {
                UpdateMirrorMatrix(transformationMatrix, centerPointX, centerPointY, centerPointX + mirrorLineLength, centerPointY);
            }
        }

        /// <summary>
        /// Karakterlerin ayrı ayrı alınması durumunda verileri düzeltmek için kullanılan metot.
        /// </summary>
        /// <param name="textHandle"></param>
        /// <param name="bounding"></param>
        /// <param name="textMarkingOrderHolderList"></param>
        /// <returns></returns>
        public static int[] GetCharacterwiseMultilineOutlines(IntPtr textHandle, float[] bounding, List<CharacterMarkingOrderHolder> textMarkingOrderHolderList)
        {
            // Builds one stream by fetching each recorded character separately with its run's
            // return type and joining the blocks; each block is copied without its last value.
            // totalCharacters is the engine character index and goes up once per character of each
            // run, so runs must be recorded in append order. Example: runs "ab" and "c" request
            // indices 0, 1 and 2.
            List<int> joinedData = new List<int>();
            int totalCharacters = 0;
            IntPtr dataPointer = IntPtr.Zero;
            int valueCount = 0;
            int[] textData;
            for (int i = 0; i < textMarkingOrderHolderList.Count; i++)
            {
                MarkingOrder markingOrder = textMarkingOrderHolderList[i].MarkingOrder;
                string text = textMarkingOrderHolderList[i].Text;
                for (int j = 0; j < text.Length; j++)
                {
                    // dataPointer is reset before each call, so the pointer freed for the previous
                    // character is never handed back to the engine.
                    dataPointer = IntPtr.Zero;
                    TtfReturnType returnType = TextUtil.GetTtfReturnType(markingOrder);
                    valueCount = TtfNative.GetCharacterData(textHandle, totalCharacters, returnType, ref dataPointer, bounding);

                    totalCharacters += 1;

                    textData = new int[valueCount - 1];
                    Marshal.Copy(dataPointer, textData, 0, valueCount - 1);

                    TtfNative.FreeTextData(textHandle, dataPointer);

                    joinedData.AddRange(textData);
                }
            }
            // bounding goes to every call, so on return it holds whatever the last call wrote into
            // it, which is the whole-text Outline request with index -1.
            valueCount = TtfNative.GetCharacterData(textHandle, -1, TtfReturnType.Outline, ref dataPointer, bounding);
            textData = new int[valueCount];
            Marshal.Copy(dataPointer, textData, 0, valueCount);
            TtfNative.FreeTextData(textHandle, dataPointer);
            return joinedData.ToArray();
        }
        #endregion

        #region TEXT DATA OPERATIONS

        /// <summary>
        /// Walks the command stream in records of 13 ints, with arc records taking 17. It returns
        /// line segments as consecutive point pairs and puts dots in the separate dots array. The
        /// pen position is kept in cellIncX and cellIncY in engine units, and each emitted point is
        /// mapped through the matrix's affine elements. Opcode 0 draws from the pen to the pen plus
        /// the deltas at offsets 1 and 3; opcode 1 only moves the pen; opcode 3 moves and records a
        /// dot; opcode 2 builds an arc that is flattened into segments. Records with other opcodes
        /// are skipped.
        /// </summary>
        public static PointF[] ConvertTextDataToPoints(int[] textData, Matrix matrix, out PointF[] dots)
        {
            float cellIncX = 0f;
            float cellIncY = 0f;

            float scaleX = matrix.Elements[0];
            float shearY = matrix.Elements[1];
            float shearX = matrix.Elements[2];
            float scaleY = matrix.Elements[3];
            float translateX = matrix.Elements[4];
            float translateY = matrix.Elements[5];

            List<PointF> points = new List<PointF>();

            List<PointF> dotsList = new List<PointF>();
            for (int i = 0; i < textData.Length; i += 13)
            {
                if (textData[i] == 0)//MoveTo
                {
                    // Example: with an identity matrix and the pen at (0, 0), a record 0 with
                    // deltas 10 and 0 adds (0, 0) and (10, 0). The next segment starts again at
                    // (10, 0), so shared vertices appear twice.
                    float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                    float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;

                    points.Add(new PointF(xValue, yValue));

                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];

                    xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                    yValue = cellIncX * shearY + cellIncY * scaleY + translateY;

                    points.Add(new PointF(xValue, yValue));
                }
                else if (textData[i] == 1)//Move
                {
                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];
                }
                else if (textData[i] == 3)//Dot
                {
                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];

                    float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                    float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;

                    dotsList.Add(new PointF(xValue, yValue));
                }
                else if (textData[i] == 2)//Arc
                {
                    // The arc starts at the pen position and is built from the values at offsets
                    // 2, 5, 8 and 11 of the record; afterwards the pen moves by the deltas at
                    // offsets 1 and 3. The later i += 4, plus the loop's 13, steps over the
                    // 17-value arc record.
                    IxtadorEllipticalArc arc = IxtadorShape.GetArc(cellIncX, cellIncY,
                        textData[i + 2], textData[i + 5],
                        textData[i + 8], textData[i + 11]);

                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];

                    if (arc != null)
                    {
                        float defaultApproximationCoefficient = (float)arc.ApproximateCoefficient * 1f;
                        // A coefficient of 0 is replaced with 1 before Explode, so Explode never
                        // receives zero.
                        defaultApproximationCoefficient = (defaultApproximationCoefficient == 0f ? 1f : defaultApproximationCoefficient);
                        var explodedArc = arc.Explode(ExplodeOption.WithParametric, true, defaultApproximationCoefficient);
                        List<IxtadorPoint> vertices = new List<IxtadorPoint>();

                        for (int k = 0; k < explodedArc.Shapes.Count; k++)
                        {
                            if (explodedArc.Shapes[k].ShapeType == IxtadorShapeType.Polyline)
                            {
                                var polyline = (IxtadorPolyline)explodedArc.Shapes[k];
                                // Only the polyline pieces of the exploded arc are used. Their
                                // vertices are joined into one list, so the last vertex of one
                                // piece and the first of the next also form a segment.
                                vertices.AddRange(polyline.Vertices);
                            }
                        }

                        // Each pair of neighbouring vertices becomes one two-point segment; a list
                        // with fewer than two vertices adds nothing.
                        for (int j = 1; j < vertices.Count; j++)
                        {
                            float locX = vertices[j - 1].X * scaleX + vertices[j - 1].Y * shearX + translateX;
                            float locY = vertices[j - 1].X * shearY + vertices[j - 1].Y * scaleY + translateY;
                            points.Add(new PointF(locX, locY));

                            locX = vertices[j].X * scaleX + vertices[j].Y * shearX + translateX;
                            locY = vertices[j].X * shearY + vertices[j].Y * scaleY + translateY;
                            points.Add(new PointF(locX, locY));
                        }
                    }
                    // Kayma önleme
                    i += 4;
                }
            }

            PointF[] arrPoints = points.ToArray();
            dots = dotsList.ToArray();

            return arrPoints;
        }

        /// <summary>
        /// Verilen text datayı shape'lere dönüştürür
        /// </summary>
        /// <param name="textData">Text data</param>
        /// <param name="matrix">Transformation matrix</param>
        /// <returns>Güncellenmiş koordinatlarla birlikte istenilen shape listesi</returns>
        public static List<IxtadorShape> ConvertTextDataToShapes(int[] textData, Matrix matrix)
        {
            // Converts the same 13-value command stream into shapes. Consecutive opcode-0 records
            // extend one polyline: the first record of a chain also adds the start vertex, and
            // opcodes 1, 2 and 3 end the chain. Arcs are built in engine units and mapped through
            // the matrix by EasyUse, and dots sit at the pen position after the move. Closed
            // polylines are then trimmed by UpdateSpecialMarkingOrder. Example: from (0, 0),
            // records 0 (10, 0), 0 (0, 10) and 0 (-10, -10) give one polyline (0,0),(10,0),(10,10)
            // with BorderVisible set.
            float cellIncX = 0f;
            float cellIncY = 0f;

            float scaleX = matrix.Elements[0];
            float shearY = matrix.Elements[1];
            float shearX = matrix.Elements[2];
            float scaleY = matrix.Elements[3];
            float translateX = matrix.Elements[4];
            float translateY = matrix.Elements[5];

            List<IxtadorShape> shapeList = new List<IxtadorShape>();

            IxtadorPolyline polyline = null;
            for (int i = 0; i < textData.Length; i += 13)
            {
                if (textData[i] == 0)//MoveTo
                {
                    // polyline is non-null only while the previous record was also opcode 0, which
                    // is how adjacent line records are merged into one shape.
                    if (polyline == null)
                    {
                        polyline = (IxtadorPolyline)IxtadorShapeFactory.CreateShape(IxtadorShapeType.Polyline);
                        shapeList.Add(polyline);
                        float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                        float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;
                        polyline.Vertices.Add(IxtadorPointFactory.Create(xValue, yValue));
                    }

                    // The pen moves by the record's deltas even for the first record of a chain,
                    // so the start vertex is the pen before the move and the added vertex is the
                    // pen after it.
                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];

                    {
                        float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                        float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;
                        polyline.Vertices.Add(IxtadorPointFactory.Create(xValue, yValue));
                    }
                }
                else if (textData[i] == 1)//Move
                {
                    // Ending the chain here means a pen move never draws a connecting edge.
                    polyline = null;
                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];
                }
                else if (textData[i] == 2)//Arc
                {
                    // Arc records are 17 values long; the i += 4 below, together with the loop's
                    // 13, moves past the whole record so the next opcode is read at the right
                    // place.
                    polyline = null;
                    IxtadorEllipticalArc arc = IxtadorShape.GetArc(cellIncX, cellIncY,
                        textData[i + 2], textData[i + 5],
                        textData[i + 8], textData[i + 11]);

                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];

                    if (arc != null)
                    {
                        // Polyline vertices are transformed inline, but the arc is built
                        // untransformed, and EasyUse applies the six matrix elements to it.
                        IxtadorShape modifiedShape = EasyUse.GetMatrixModifiedCurveFromEllipseEx(arc, scaleX, shearX, shearY, scaleY, translateX, translateY);
                        shapeList.Add(modifiedShape);
                    }
                    // Kayma önleme
                    i += 4;
                }
                else if (textData[i] == 3)//Dot
                {
                    polyline = null;
                    cellIncX += textData[i + 1];
                    cellIncY += textData[i + 3];

                    // The dot is placed after the pen has moved, so it marks the end point of the
                    // record's deltas.
                    var dot = (IxtadorDot)IxtadorShapeFactory.CreateShape(IxtadorShapeType.Dot);
                    float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                    float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;
                    dot.X = xValue;
                    dot.Y = yValue;
                    shapeList.Add(dot);
                }
            }

            //Control Mark Shape filtreleme
            UpdateSpecialMarkingOrder(shapeList);

            return shapeList;
        }

        /// <summary>
        /// Verilen text datayı shape'lere dönüştürür.
        /// </summary>
        /// <param name="textData">Text data</param>
        /// <param name="matrix">Transformation matrix</param>
        /// <param name="text">Text shape</param>
        /// <returns>Güncellenmiş koordinatlarla birlikte istenilen shape listesi</returns>
        public static List<IxtadorShape> ConvertTextDataToShapes(int[] textData, Matrix matrix, IxtadorText text)
        {
            // Forwards to the two-argument overload; the result depends only on textData and
            // matrix.
            return TextUtil.ConvertTextDataToShapes(textData, matrix);
        }

        /// <summary>
        /// Verilen veriyi shape'lere dönüştürür.
        /// </summary>
        /// <param name="cbnData">Hassas text datası</param>
        /// <param name="matrix">Transformation matrix</param>
        /// <returns>Güncellenmiş koordinatlarla birlikte istenilen shape listesi</returns>
        public static List<IxtadorShape> ConvertTextDataToShapes(float[] cbnData, Matrix matrix)
        {
            // Float version of the converter for the same record layout. Opcodes are compared
            // exactly with 0, 1, 2 and 3, so a value such as 0.5 matches none and that record is
            // skipped. Unlike the int version, it does not run UpdateSpecialMarkingOrder, so
            // closed polylines keep their repeated last vertex.
            float cellIncX = 0f;
            float cellIncY = 0f;

            float scaleX = matrix.Elements[0];
            float shearY = matrix.Elements[1];
            float shearX = matrix.Elements[2];
            float scaleY = matrix.Elements[3];
            float translateX = matrix.Elements[4];
            float translateY = matrix.Elements[5];
            List<IxtadorShape> shapeList = new List<IxtadorShape>();

            IxtadorPolyline polyline = null;

            for (int i = 0; i < cbnData.Length; i += 13)
            {
                if (cbnData[i] == 0f)//MoveTo
                {
                    if (polyline == null)
                    {
                        polyline = (IxtadorPolyline)IxtadorShapeFactory.CreateShape(IxtadorShapeType.Polyline);
                        shapeList.Add(polyline);
                        float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                        float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;
                        polyline.Vertices.Add(IxtadorPointFactory.Create(xValue, yValue));
                    }

                    cellIncX += cbnData[i + 1];
                    cellIncY += cbnData[i + 3];

                    {
                        float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                        float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;
                        polyline.Vertices.Add(IxtadorPointFactory.Create(xValue, yValue));
                    }
                }
                else if (cbnData[i] == 1f)//Move
                {
                    polyline = null;
                    cellIncX += cbnData[i + 1];
                    cellIncY += cbnData[i + 3];
                }
                else if (cbnData[i] == 2f)//Arc
                {
                    polyline = null;
                    IxtadorEllipticalArc arc = IxtadorShape.GetArc(cellIncX, cellIncY,
                        cbnData[i + 2], cbnData[i + 5],
                        cbnData[i + 8], cbnData[i + 11]);

                    cellIncX += cbnData[i + 1];
                    cellIncY += cbnData[i + 3];

                    if (arc != null)
                    {
                        IxtadorShape modifiedShape = EasyUse.GetMatrixModifiedCurveFromEllipseEx(arc, scaleX, shearX, shearY, scaleY, translateX, translateY);
                        shapeList.Add(modifiedShape);
                    }
                    // Kayma önleme
                    i += 4;
                }
                else if (cbnData[i] == 3f)//Dot
                {
                    polyline = null;
                    cellIncX += cbnData[i + 1];
                    cellIncY += cbnData[i + 3];

                    var dot = (IxtadorDot)IxtadorShapeFactory.CreateShape(IxtadorShapeType.Dot);
                    float xValue = cellIncX * scaleX + cellIncY * shearX + translateX;
                    float yValue = cellIncX * shearY + cellIncY * scaleY + translateY;
                    dot.X = xValue;
                    dot.Y = yValue;
                    shapeList.Add(dot);
                }
            }
            return shapeList;
        }

        #endregion
        #region OtherMissing GET FUNCTIONS
        /// <summary>
        /// Verilen text datayı noktalara dönüştürür.
        /// </summary>
        /// <param name="textData">Text data</param>
        /// <param name="matrix">Transformation matrix</param>
        /// <param name="dots">Nokta listesi</param>
        /// <param name="pathText">Path text shape</param>
        /// <returns>Güncellenmiş koordinatlarla birlikte nokta listesi</returns>
        public static PointF[] ConvertTextDataToPoints(int[] textData, Matrix matrix, out PointF[] dots, IxtadorPathText pathText)
        {
            // Fills textBoundingRect for the path text through GeometryUtil, then returns what the
            // three-argument overload produces from textData and matrix.
            IxtadorRectangle textBoundingRect = new IxtadorRectangle();
            var boundingRetVal = GeometryUtil.GetTextBoundingRect(pathText.Text, textBoundingRect);

            return ConvertTextDataToPoints(textData, matrix, out dots);
        }

        /// <summary>
        /// Verilen text datayı noktalara dönüştürür.
        /// </summary>
        /// <param name="textData">Text data</param>
        /// <param name="matrix">Transformation matrix</param>
        /// <param name="dots">Nokta listesi</param>
        /// <param name="text">Text shape</param>
        /// <returns>Güncellenmiş koordinatlarla birlikte nokta listesi</returns>
        public static PointF[] ConvertTextDataToPoints(int[] textData, Matrix matrix, out PointF[] dots, IxtadorText text)
        {
            // Works like the path-text overload, with the bounding rectangle taken from the
            // IxtadorText.
            IxtadorRectangle textBoundingRect = new IxtadorRectangle();
            var boundingRetVal = GeometryUtil.GetTextBoundingRect(text, textBoundingRect);

            return ConvertTextDataToPoints(textData, matrix, out dots);
        }

        /// <summary>
        /// Verilen text datayı shape'lere dönüştürür.
        /// </summary>
        /// <param name="textData">Text data</param>
        /// <param name="matrix">Transformation matrix</param>
        /// <param name="text">Path text shape</param>
        /// <returns>Güncellenmiş koordinatlarla birlikte istenilen shape listesi</returns>
        public static List<IxtadorShape> ConvertTextDataToShapes(int[] textData, Matrix matrix, IxtadorPathText text)
        {
            // Forwards to the int-array converter, so closed polylines are trimmed here as well.
            return ConvertTextDataToShapes(textData, matrix);
        }
        
        #endregion

        #region FONT UTILITY

        /// <summary>
        /// Veridiğimiz fontName parametresinin *yüklenmiş* fontlar içinde bulunup bulunmadığını döner.
        /// </summary>
        /// <param name="fontName">Font name</param>
        /// <param name="updatedFontName">Font Family'nin gerçek ismi döner</param>
        /// <returns>BOOL değerle döner.Eğer yüklenmiş fontlar içinde verilen fonta sahipse true döner.</returns>
        public static bool IsFontExistsInInstalledFonts(string fontName, ref string updatedFontName)
        {
            // Matches by family name only. The directory and extension are stripped, and the first
            // installed family whose Name equals the rest under ordinal, case-sensitive equality
            // is taken. Example: "fonts/MyFont.ttf" looks up "MyFont". If nothing matches,
            // updatedFontName keeps the caller's value. The collection is disposed before
            // returning.
            bool exists = false;
            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            // Yüklenmiş fontaki ismi, dışarıdan gelen isimle düzenler.
            var familyName = Path.GetFileNameWithoutExtension(fontName);
            // FirstOrDefault yields null when no family matches, and the check below turns that
            // into false.
            FontFamily family = (from c in installedFontCollection.Families where c.Name == familyName select c).FirstOrDefault();
            if (family != null)
            {
                exists = true;
                updatedFontName = family.Name;
            }
            installedFontCollection.Dispose();
            return exists;
        }

        /// <summary>
        /// Veridiğimiz fontName parametresinin Ovf fontlar içinde bulunup bulunmadığını döner.
        /// </summary>
        /// <param name="fontName">Font name</param>
        /// <param name="updatedFontName">Font dosyasının tam yolu döner</param>
        /// <returns>BOOL değerle döner.Eğer ovf fontlar içinde verilen fonta sahipse true döner.</returns>
        public static bool IsOvfFontExist(string fontName, ref string updatedFontName)
        {
            // Path.Combine places fontName under Constant.OvfFontDirectory; if fontName is already
            // rooted, Path.Combine returns it unchanged, so an absolute path is checked as given.
            // On success updatedFontName receives the combined path; otherwise it is left alone.
            bool exists = false;
            if (File.Exists(Path.Combine(Constant.OvfFontDirectory, fontName)))
            {
                exists = true;
                updatedFontName = Path.Combine(Constant.OvfFontDirectory, fontName);
            }
            return exists;
        }

        /// <summary>
        /// Font adının uzantısına göre ovf fontları ya da yüklenmiş fontlar içinde arar.
        /// <para>1. Uzantı ovf font uzantısı ise <see cref="IsOvfFontExist"/> ile aranır.</para>
        /// <para>2. Değilse <see cref="IsFontExistsInInstalledFonts"/> ile aranır.</para>
        /// </summary>
        /// <param name="fontName">Font name</param>
        /// <param name="updatedFontName">Fontun gerçek ismi döner</param>
        /// <returns>BOOL değerle döner.Eğer font bulunursa true döner.</returns>
        public static bool IsFontExist(string fontName, ref string updatedFontName)
        {
            // Chooses the lookup by extension only. A name whose extension matches either
            // constant, compared case-insensitively, is searched for as a file in the Ovf font
            // directory; any other name is searched for among installed font families.
            bool exists = false;

            InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            // Path.GetExtension returns an empty string for a name without an extension, so such a
            // name goes to the installed-font search.
            if (string.Compare(Path.GetExtension(fontName), "UNREADABLE_EXTENSION_1", StringComparison.OrdinalIgnoreCase) == 0
                || string.Compare(Path.GetExtension(fontName), "UNREADABLE_EXTENSION_2", StringComparison.OrdinalIgnoreCase) == 0)
            {
                string ovfFontName = string.Empty;
                // The helpers write into local strings first, so updatedFontName changes only when
                // a font was found.
                if (IsOvfFontExist(fontName, ref ovfFontName))
                {
                    exists = true;
                    updatedFontName = ovfFontName;
                }
            }
            else
            {
                string installedFontName = string.Empty;
                if (IsFontExistsInInstalledFonts(fontName, ref installedFontName))
                {
                    exists = true;
                    updatedFontName = installedFontName;
                }
            }
            installedFontCollection.Dispose();
            return exists;
        }
        #endregion FONT UTILITY
    }
}
