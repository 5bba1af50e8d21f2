/*
 * Exercises each scancode parser through the factory, along with the GS1 part-pack composer, PZN
 * extraction, the EAN check digit and the result comparer. Each test builds raw codes from literal
 * pieces, with GS and RS inserted as control characters, and checks the parsed fields. Parse must
 * throw ScancodeParseException on unreadable input, while TryParse returns false. GS1 round trips
 * confirm that composed codes parse back to the same fields.
 */
using System;
using Fenriria.Mosaic.Shared.ScancodeParsers;
using Fenriria.Mosaic.Shared.ScancodeParsers.Composer;
using Fenriria.Mosaic.Shared.ScancodeParsers.Linear.Ean;
using Fenriria.Mosaic.Shared.ScancodeParsers.Matrix.Gs1;
using Fenriria.Mosaic.Shared.ScancodeParsers.Raw;
using Xunit;

namespace Tests
{
    public class ScancodeTests
    {
        /// <summary>
        /// Both separators end fields in the codes below; RS additionally closes the IFA header.
        /// </summary>
        private const char GS = (char)29;
        private const char RS = (char)30;

        private static IScancodeParser Parser(ScancodeParserType type)
        {
            return ScancodeParserFactory.CreateCodeParser(type);
        }

        /// <summary>
        /// Expected dates are midnight at offset zero, so the parsers must produce exactly that for
        /// equality to hold.
        /// </summary>
        private static DateTimeOffset Day(int year, int month, int day)
        {
            return new DateTimeOffset(year, month, day, 0, 0, 0, TimeSpan.Zero);
        }

        [Fact]
        public void Gs1_ReadsEveryFieldAndDayZeroAsMonthEnd()
        {
            // The leading ]d2 prefix is skipped. 01 carries the fixed 14-digit GTIN and 17 the
            // fixed six-digit date, so neither needs a GS, while batch (10) and serial (21) are
            // variable and do. Day 00 in 250200 maps to the last day of February, the 28th in
            // 2025.
            var result = (Gs1MatrixCodeParseResult)Parser(ScancodeParserType.GS1)
                .Parse("]d2" + "0104150123456782" + "17250200" + "10LOT1" + GS + "21SER1" + GS + "305");

            Assert.Equal("04150123456782", result.Gtin);
            Assert.Equal("04150123456782", result.ItemCode);
            Assert.False(result.HasCustomFields);
            Assert.Equal(Day(2025, 2, 28), result.ExpiryDate);
            Assert.Equal("LOT1", result.BatchNumber);
            Assert.Equal("SER1", result.SerialNumber);
            Assert.Equal(5, result.SubItemQuantity);
        }

        [Fact]
        public void Gs1_InternalFieldsWithAnotherMarkerLeaveTheGtin()
        {
            // 91 with a marker other than the composer's does not promote 92 to the item code, so
            // the GTIN stays and no custom fields are flagged.
            var result = Parser(ScancodeParserType.GS1).Parse("0104150123456782" + "91#OTHER" + GS + "92ITEM");

            Assert.Equal("04150123456782", result.ItemCode);
            Assert.False(result.HasCustomFields);
        }

        /// <summary>
        /// The cases are no input, only a prefix, a GTIN cut short of 14 digits, and a batch with
        /// no item field.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("]C1")]
        [InlineData("01041501")]
        [InlineData("10LOT1")]
        public void Gs1_RejectsEmptyElementlessTruncatedAndItemlessCodes(string code)
        {
            var parser = Parser(ScancodeParserType.GS1);

            Assert.Throws<ScancodeParseException>(() => parser.Parse(code));
            // TryParse must report the same failure without throwing and leave the result null.
            Assert.False(parser.TryParse(code, out var result));
            Assert.Null(result);
        }

        [Fact]
        public void Ifa_ReadsEveryFieldBetweenGsAndRs()
        {
            // The [)> RS 06 GS header is skipped; 9N, 1T, D and S carry item, batch, expiry and
            // serial, each ended by GS or RS.
            var result = Parser(ScancodeParserType.IFA)
                .Parse("[)>" + RS + "06" + GS + "9N111234567842" + GS + "1TLOT1" + RS + "D250200" + GS + "SSER1");

            Assert.Equal("111234567842", result.ItemCode);
            Assert.Equal("LOT1", result.BatchNumber);
            Assert.Equal(Day(2025, 2, 28), result.ExpiryDate);
            Assert.Equal("SER1", result.SerialNumber);
            // A bare code with 8P also yields the item code.
            Assert.Equal("111234567842", Parser(ScancodeParserType.IFA).Parse("8P111234567842").ItemCode);
        }

        [Theory]
        [InlineData("")]
        [InlineData("D25")]
        public void Ifa_RejectsEmptyAndShortDates(string code)
        {
            // D25 has fewer than the six date digits.
            Assert.Throws<ScancodeParseException>(() => Parser(ScancodeParserType.IFA).Parse(code));
        }

        [Fact]
        public void Singapur_ReadsFixedWidthAndLooseForms()
        {
            var parser = Parser(ScancodeParserType.Singapur);

            // Fields are split on |. The first field is trimmed and the first three are joined
            // into the item code, followed by batch, external ID and a ddMMyy expiry, so 311225
            // gives 31 December 2025. Without a seventh field the sub-item quantity is 0.
            var fixedWidth = parser.Parse("ABC                 |0030|XYZ|LOT0000001|REPACK00000001|311225");
            Assert.Equal("ABC0030XYZ", fixedWidth.ItemCode);
            Assert.Equal("LOT0000001", fixedWidth.BatchNumber);
            Assert.Equal("REPACK00000001", fixedWidth.ExternalID);
            Assert.Equal(Day(2025, 12, 31), fixedWidth.ExpiryDate);
            Assert.Equal(0, fixedWidth.SubItemQuantity);

            // Unpadded fields are accepted too. A seventh field, 4, becomes the sub-item quantity,
            // and 010226 gives 1 February 2026.
            var loose = parser.Parse("ABC |30|XY|L1|R1|010226|4");
            Assert.Equal("ABC30XY", loose.ItemCode);
            Assert.Equal(Day(2026, 2, 1), loose.ExpiryDate);
            Assert.Equal(4, loose.SubItemQuantity);

            // Three fields lack batch, external ID and expiry, so both Parse and TryParse fail.
            Assert.Throws<ScancodeParseException>(() => parser.Parse("ABC|30|XY"));
            Assert.False(parser.TryParse("ABC|30|XY", out _));
        }

        [Fact]
        public void Ccad_ReadsItemDateAndBatchAndRejectsNullAndMismatch()
        {
            var parser = Parser(ScancodeParserType.CCAD);

            // The first 14 characters are the item code, then comes a dd/MM/yyyy date, and the
            // rest is the batch.
            var result = parser.Parse("ABCDEFGHIJ123431/12/2025LOT42");
            Assert.Equal("ABCDEFGHIJ1234", result.ItemCode);
            Assert.Equal(Day(2025, 12, 31), result.ExpiryDate);
            Assert.Equal("LOT42", result.BatchNumber);

            Assert.Throws<ArgumentNullException>(() => parser.Parse(null));
            // With only three characters before the date, the fixed layout no longer lines up, so
            // parsing fails.
            Assert.Throws<ScancodeParseException>(() => parser.Parse("ABC31/12/2025LOT42"));
        }

        [Fact]
        public void Raw_TakesTheWholeTextAndAcceptsEmptyButNotNull()
        {
            // An unknown parser type falls back to the raw parser instead of failing.
            Assert.IsType<RawScancodeParser>(Parser((ScancodeParserType)99));
            var parser = Parser(ScancodeParserType.Raw);

            // The raw parser keeps prefixes and separators verbatim.
            Assert.Equal("]C1 any" + GS + "text", parser.Parse("]C1 any" + GS + "text").ItemCode);
            Assert.True(parser.TryParse("", out var empty));
            Assert.Equal("", empty.ItemCode);
            // Null is the one rejected input: TryParse returns false and Parse throws
            // ArgumentNullException.
            Assert.False(parser.TryParse(null, out _));
            Assert.Throws<ArgumentNullException>(() => parser.Parse(null));
        }

        [Fact]
        public void Gs1PartPack_ComposesACodeTheGs1ParserReadsBack()
        {
            var composer = ScanCodeComposerFactory.CreateScanCodeComposer(ScanCodeComposerType.GS1PartPack);

            var code = composer.Compose(Day(2025, 12, 31), "ITEM7", "LOT1", null, null, 3);

            // The composer writes the 91 marker and the 92 item code, then 17 with yyMMdd and no
            // GS because the date is fixed length. Batch 10 is ended by GS, and quantity 30 has no
            // trailing GS.
            Assert.Equal("91#RWITMCODE" + GS + "92ITEM7" + GS + "17251231" + "10LOT1" + GS + "303", code);
            var result = Parser(ScancodeParserType.GS1).Parse(code);
            Assert.Equal("ITEM7", result.ItemCode);
            // Reading the 91 marker back makes 92 the item code and sets HasCustomFields.
            Assert.True(result.HasCustomFields);
            Assert.Equal(Day(2025, 12, 31), result.ExpiryDate);
            Assert.Equal("LOT1", result.BatchNumber);
            Assert.Equal(3, result.SubItemQuantity);
        }

        [Fact]
        public void Gs1PartPack_LeavesOutZeroQuantityEmptyBatchAndTheLastGs()
        {
            var composer = ScanCodeComposerFactory.CreateScanCodeComposer(ScanCodeComposerType.GS1PartPack);

            // Null expiry, empty batch and zero quantity are each omitted, and the code ends after
            // the item code without a GS.
            Assert.Equal("91#RWITMCODE" + GS + "92ITEM7", composer.Compose(null, "ITEM7", "", null, null, 0));
            // An unknown composer type yields null, not an exception.
            Assert.Null(ScanCodeComposerFactory.CreateScanCodeComposer((ScanCodeComposerType)99));
        }

        [Theory]
        [InlineData("04150123456782", "12345678")]
        [InlineData("111234567842", "12345678")]
        [InlineData("PZN-1234567", "1234567")]
        [InlineData("ABC123", null)]
        public void TryGetPzn_ReadsGs1IfaAndTypedNumbers(string itemCode, string pzn)
        {
            // A GTIN, an IFA number and a PZN- prefixed code each yield a PZN; an unrelated code
            // gives false and a null output.
            Assert.Equal(pzn != null, Scancode.TryGetPzn(itemCode, out var result));
            Assert.Equal(pzn, result);
        }

        [Fact]
        public void GetChecksum_GivesTheEanCheckDigit()
        {
            // EAN weights alternate 1 and 3 from the left: 4+0+0+18+3+24+1+9+3+9+9+9 = 89, and 10
            // minus 9 gives 1.
            Assert.Equal("1", EanLinearCode.GetChecksum("400638133393"));
        }

        [Fact]
        public void Comparer_MatchesTwoParsesOfOneCodeAndFollowsItsNullRules()
        {
            var comparer = new ScancodeParseResultEqualityComparer();
            var parser = Parser(ScancodeParserType.GS1);
            var first = parser.Parse("0104150123456782" + "17251231" + "10LOT1");
            var second = parser.Parse("0104150123456782" + "17251231" + "10LOT1");

            // Two separate parses of one code are equal and hash alike; changing only the batch
            // breaks equality.
            Assert.True(comparer.Equals(first, second));
            Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(second));
            Assert.False(comparer.Equals(first, parser.Parse("0104150123456782" + "17251231" + "10LOT2")));
            // Two nulls are equal, one null is not, and hashing null throws.
            Assert.True(comparer.Equals(null, null));
            Assert.False(comparer.Equals(first, null));
            Assert.Throws<ArgumentNullException>(() => comparer.GetHashCode(null));
        }
    }
}
