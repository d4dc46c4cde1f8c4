/*
 * Writes a two-word filter list into the test data folder, reloads it with ReadFilter, and checks
 * the name, chat and special-character filters against it.
 */
using System.IO;
using Xunit;

[Collection("engine")]
public class FilterStorageTests
{
    [Fact]
    public void BansListedWordsAndSpecialCharactersInNames()
    {
        TestHost.Boot();
        // Data/FilterList: a header line, then one banned word a line.
        File.WriteAllText(Path.Combine(UnityHost.Engine.ResourcesRoot, "Data", "FilterList.txt"), "FilterList\nbadword\n나쁜말\n");
        FilterStorage.ReadFilter();

        Assert.False(FilterStorage.Filter_Name("Hero99"));
        Assert.True(FilterStorage.Filter_Name("mybadwordhero"));
        Assert.True(FilterStorage.Filter_Name("영웅나쁜말"));
        // A mere prefix of a banned word passes; only the whole word is caught.
        Assert.False(FilterStorage.Filter_Name("영웅나쁜"));
        Assert.True(FilterStorage.Filter_Name("ㄱ영웅"));   // a lone jamo has no sound
        // A space makes a name fail the name filter.
        Assert.True(FilterStorage.Filter_Name("Hero 99"));
        Assert.Equal("you ******* there", FilterStorage.Filter_Chatting("you badword there"));

        Assert.False(FilterStorage.Filter_SpecialCharacters("Hero99영웅"));
        // An underscore counts as special, while ASCII letters, digits and Hangul syllables do
        // not.
        Assert.True(FilterStorage.Filter_SpecialCharacters("Hero_99"));
        Assert.True(FilterStorage.Filter_SpecialCharacters("영웅★"));
    }
}
