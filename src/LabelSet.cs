/*
 * Holds process-wide selection flags and helpers that paint a WPF element with an image loaded
 * from a URI. Each BackGround overload builds a BitmapImage from the URI. It either assigns that
 * straight to an Image's Source or wraps it in an ImageBrush for the element's Background, and two
 * overloads also set a foreground brush. Page_Select and Button_Select overwrite a whole group of
 * static flags in one call, so a caller restates every flag in the group rather than toggling one.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows;

namespace TorviTia
{
    /// <summary>
    /// Static, so its flags live for the whole process; the BackGround overloads differ only in the
    /// element type whose Background or Source they set.
    /// </summary>
    internal static class LabelSet
    {
        /// <summary>
        /// Six page flags, false at start; Page_Select writes all six together, so marking one page
        /// means passing true for it and false for the rest.
        /// </summary>
        internal static bool Page1S = false;
        internal static bool Page2S = false;
        internal static bool Page3S = false;
        internal static bool Page4S = false;
        internal static bool Page5S = false;
        internal static bool Page6S = false;

        /// <summary>
        /// Eight flags that Button_Select overwrites as a group; they have no initializer but start
        /// false, as bool fields do by default.
        /// </summary>
        internal static bool B1C;
        internal static bool B2C;
        internal static bool B3C;
        internal static bool B4C;
        internal static bool B5C;
        internal static bool B6C;
        internal static bool B7C;
        internal static bool B8C;
        /// <summary>
        /// A null Source makes the BitmapImage constructor throw ArgumentNullException, which is
        /// swallowed, so the label keeps both its old background and its old foreground. Any other
        /// exception from loading the image is not caught and reaches the caller.
        /// </summary>
        internal static void BackGround(System.Windows.Controls.Label Control ,Uri Source,SolidColorBrush LC)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                // Foreground is set only after the brush has been built and applied, so a failed
                // load never puts a new text colour over an old background.
                Control.Foreground = LC;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {
                
            }
        }

        /// <summary>
        /// Same as the overload above without the foreground change: the label's Foreground stays
        /// as it was.
        /// </summary>
        internal static void BackGround(System.Windows.Controls.Label Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }
        /// <summary>
        /// Paints the whole window; an ImageBrush stretches to fill by default, so the picture
        /// scales with the window size.
        /// </summary>
        internal static void BackGround(System.Windows.Window Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }
        /// <summary>
        /// Unlike the other overloads, this sets the Image element's Source directly, with no brush
        /// in between; a null Source leaves the previous picture in place.
        /// </summary>
        internal static void BackGround(System.Windows.Controls.Image Control, Uri Source)
        {
            try
            {
                Control.Source = new System.Windows.Media.Imaging.BitmapImage(Source);
            }
            catch (ArgumentNullException)
            {

            }
        }
        /// <summary>
        /// This and the CheckBox, Grid, ComboBox and RadioButton overloads repeat the brush
        /// pattern; whether the image shows depends on the control's template using Background.
        /// </summary>
        internal static void BackGround(System.Windows.Controls.Slider Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }

        internal static void BackGround(System.Windows.Controls.CheckBox Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }

        internal static void BackGround(System.Windows.Controls.Grid Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }

        internal static void BackGround(System.Windows.Controls.ComboBox Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }

        internal static void BackGround(System.Windows.Controls.RadioButton Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }

        /// <summary>
        /// TextBox counterpart of the label overload with a foreground: LC is applied only once the
        /// image brush is in place.
        /// </summary>
        internal static void BackGround(System.Windows.Controls.TextBox Control, Uri Source,SolidColorBrush LC)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                Control.Foreground = LC;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }
        internal static void BackGround(System.Windows.Controls.TextBox Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }
        internal static void BackGround(System.Windows.Controls.TextBlock Control, Uri Source)
        {
            System.Windows.Media.ImageBrush ImageBackground = new ImageBrush();
            try
            {
                ImageBackground.ImageSource = new System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = ImageBackground;
                ImageBackground = null;
            }
            catch (ArgumentNullException)
            {

            }
        }

        /// <summary>
        /// Copies the arguments in order, P1 to Page1S through P6 to Page6S; nothing checks that
        /// exactly one is true, so any combination, all false included, is stored as given.
        /// </summary>
        internal static void Page_Select(bool P1,bool P2,bool P3,bool P4,bool P5,bool P6)
        {
            Page1S = P1;
            Page2S = P2;
            Page3S = P3;
            Page4S = P4;
            Page5S = P5;
            Page6S = P6;
        }
        /// <summary>
        /// Same pattern for the eight button flags, P1 to B1C through P8 to B8C; each call replaces
        /// the previous state of all eight.
        /// </summary>
        internal static void Button_Select(bool P1, bool P2, bool P3, bool P4, bool P5, bool P6, bool P7, bool P8)
        {
            B1C = P1;
            B2C = P2;
            B3C = P3;
            B4C = P4;
            B5C = P5;
            B6C = P6;
            B7C = P7;
            B8C = P8;
        }
    }
}
