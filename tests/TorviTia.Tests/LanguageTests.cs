using Microsoft.Win32;
using Xunit;

namespace TorviTia.Tests
{
    /// <summary>
    /// The language: the language saved by SETTINGS is the one in use, and the markup's
    /// English texts go to it and back through the language file.
    /// </summary>
    public class LanguageTests
    {
        private static void SaveLanguage(string Value)
        {
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\Alririo\\PredatorQuarterMaster");
            if (Value == null) Key.DeleteValue("Language", false);
            else Key.SetValue("Language", Value);
        }

        [Fact]
        public void LoadLanguageFileTakesTheSavedLanguageAnd1033Otherwise()
        {
            SaveLanguage("1031");
            HID.Language.LoadLanguageFile();
            Assert.Equal(1031, HID.Language.Lan);

            SaveLanguage("1035");
            HID.Language.LoadLanguageFile();
            Assert.Equal(1033, HID.Language.Lan);

            SaveLanguage(null);
            HID.Language.LoadLanguageFile();
            Assert.Equal(1033, HID.Language.Lan);
        }

        [Fact]
        public void TextsGoToTheLanguageAndBackAndUnknownTextsStay()
        {
            HID.Language.LoadLanguageFile();
            Assert.Equal("Beleuchtung", HID.Language.GetText("Lighting", 1033, 1031));
            Assert.Equal("Lighting", HID.Language.GetText("Beleuchtung", 1031, 1033));
            Assert.Equal("Downloading the new version...", HID.Language.LanguageArray[0][139]);
            Assert.Equal("X", HID.Language.GetText("X", 1033, 2070));
        }
    }
}
