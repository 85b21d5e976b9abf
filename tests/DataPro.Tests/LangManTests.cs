/*
 * Checks LangMan.TransText in both directions. With LangString.en_US or LangString.En, Chinese
 * source texts from LangTexts come back in English. With the default constructor or
 * LangString.chs, the text is returned unchanged, even a text not found in LangTexts.
 */
using GalmeDor;
using Xunit;

namespace DataPro.Tests
{
    public class LangManTests
    {
        [Fact]
        public void English_translates_a_chinese_source_text()
        {
            Assert.Equal("Cancel", new LangMan(LangString.en_US).TransText(LangTexts.Cancel));
            Assert.Equal(("Select", "Warning", "Error"), (new LangMan(LangString.En).TransText(LangTexts.Select),
                new LangMan(LangString.En).TransText(LangTexts.Warning), new LangMan(LangString.En).TransText(LangTexts.Error)));
        }

        [Fact]
        public void Chinese_leaves_the_source_text_as_it_is()
        {
            Assert.Equal(LangTexts.Cancel, new LangMan().TransText(LangTexts.Cancel));
            Assert.Equal("不在表中的文字", new LangMan(LangString.chs).TransText("不在表中的文字"));
        }
    }
}
