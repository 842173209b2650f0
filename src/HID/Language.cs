using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace HID
{
    /// <summary>
    /// The texts of the program in every language of the language file, Language.txt beside the
    /// program: its first line the LCIDs of its columns, every other line a string's number and
    /// then its text in each language, tab-separated.
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// The LCID of the language in use.
        /// </summary>
        public static int Lan = 1033;

        /// <summary>
        /// LanguageArray[c][n] is string n in column c of the file; column 0 is English.
        /// </summary>
        public static string[][] LanguageArray;

        /// <summary>
        /// The LCID of each column.
        /// </summary>
        private static int[] LanguageID;

        /// <summary>
        /// Reads the language file and takes the language saved in the registry, 1033 when none is
        /// saved or the file doesn't hold it.
        /// </summary>
        public static void LoadLanguageFile()
        {
            string[] Lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.txt"), System.Text.Encoding.UTF8);
            string[] Head = Lines[0].Split('\t');
            LanguageID = new int[Head.Length];
            int Count = 0;
            for (int A = 0; A < Head.Length; A++) LanguageID[A] = Convert.ToInt32(Head[A]);
            for (int A = 1; A < Lines.Length; A++) Count = Math.Max(Count, Convert.ToInt32(Lines[A].Split('\t')[0]) + 1);
            LanguageArray = new string[Head.Length][];
            for (int C = 0; C < Head.Length; C++) LanguageArray[C] = new string[Count];
            for (int A = 1; A < Lines.Length; A++)
            {
                string[] Cells = Lines[A].Split('\t');
                for (int C = 0; C < Head.Length; C++) LanguageArray[C][Convert.ToInt32(Cells[0])] = Cells[C + 1];
            }

            Lan = 1033;
            try
            {
                int Saved = Convert.ToInt32(Registry.CurrentUser.OpenSubKey("Software\\Alririo\\PredatorQuarterMaster").GetValue("Language"));
                if (Array.IndexOf(LanguageID, Saved) >= 0) Lan = Saved;
            }
            catch (System.SystemException) { }
        }

        /// <summary>
        /// Gives the text of To's column in the row where From's column holds Text; a text the file
        /// doesn't hold stays as it is.
        /// </summary>
        public static string GetText(string Text, int From, int To)
        {
            int FromColumn = Array.IndexOf(LanguageID, From);
            int ToColumn = Array.IndexOf(LanguageID, To);
            if (FromColumn < 0 || ToColumn < 0) return Text;
            int Row = Array.IndexOf(LanguageArray[FromColumn], Text);
            return Row < 0 ? Text : LanguageArray[ToColumn][Row];
        }

        /// <summary>
        /// Translates the string contents and TextBlock texts of the elements and of what they
        /// hold from language From to language To.
        /// </summary>
        public static void SetLanguage(UIElementCollection Children, int From, int To)
        {
            foreach (UIElement Element in Children) Translate(Element, From, To);
        }

        private static void Translate(object Element, int From, int To)
        {
            if (Element is Panel)
            {
                SetLanguage(((Panel)Element).Children, From, To);
            }
            else if (Element is TextBlock)
            {
                ((TextBlock)Element).Text = GetText(((TextBlock)Element).Text, From, To);
            }
            else if (Element is ContentControl)
            {
                ContentControl Control = (ContentControl)Element;
                if (Control.Content is string) Control.Content = GetText((string)Control.Content, From, To);
                else Translate(Control.Content, From, To);
            }
            else if (Element is Decorator)
            {
                Translate(((Decorator)Element).Child, From, To);
            }
        }
    }
}
