/*
 * Checks two helpers: HashCalculator's file MD5 as lowercase hex, with an empty string for a
 * missing file, and CNSpellTranslator's search code, one initial per Chinese character with other
 * characters kept.
 */
using System;
using System.IO;
using System.Text;
using AlvaLix.Util;
using Utility;
using Xunit;

namespace AlvaLix.Tests
{
    public class UtilTests
    {
        [Fact]
        public void HashCalculatorGivesTheLowerCaseMd5TheUpdaterCompares()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc", Encoding.ASCII);
            using (HashCalculator calculator = new HashCalculator("MD5"))
            {
                // The standard MD5 of the three ASCII bytes "abc".
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", calculator.CalcFileHash(file));
                Assert.Equal("", calculator.CalcFileHash(file + ".missing"));
            }
            File.Delete(file);
        }

        [Fact]
        public void QuickSearchCodeTakesTheInitialOfEachChineseCharacterAndKeepsOthers()
        {
            Assert.Equal("zs", CNSpellTranslator.GetChineseSpell("\u5F20\u4E09"));
            Assert.Equal("wA1", CNSpellTranslator.GetChineseSpell("\u738BA1"));
        }
    }
}
