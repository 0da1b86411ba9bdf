/*
 * Checks Mod_Method's parsing and width helpers against fixed values. Formatted numbers are
 * expected to parse with commas and decimals dropped, and plain text is expected to give 0. The
 * width-based string functions count a Korean character as two columns.
 */
using Xunit;

namespace NorsaRio.Tests
{
    public class Mod_MethodTests
    {
        [Fact]
        public void Numbers_AreReadFromFormattedText()
        {
            Mod_Method m = new Mod_Method();
            Assert.Equal(1234, m.GetNum("1,234.00"));
            Assert.Equal(0L, m.GetNumL("없음"));
            Assert.Equal(-1234m, m.GetNumD("-1,234"));
            Assert.Equal("2026-12-14", m.DateFormat("2026-12-14"));
            Assert.Equal("202600-0001", m.ComFormat("202600-0001"));
        }

        [Fact]
        public void WidthStrings_CountKoreanAsTwo()
        {
            Mod_Method m = new Mod_Method();
            // Width 4 takes a and b (1 column each) and 홍 (2 columns). R_Str takes 길동 (2+2) from
            // the right and pads short text with spaces on the left.
            Assert.Equal("ab홍", m.L_Str("ab홍길동", 4));
            Assert.Equal("길동", m.R_Str("abc홍길동", 4));
            Assert.Equal("   ab", m.R_Str("ab", 5));
            Assert.Equal("ab***", m.F_Str("ab", 5, "x", "*"));
        }

        [Fact]
        public void PersonNo_Check_NeedsThirteenDigits()
        {
            Mod_Method m = new Mod_Method();
            Assert.True(m.PersonNo_Check("8001011234560"));
            Assert.False(m.PersonNo_Check("800101123456"));
        }
    }
}
