namespace TorviTia
{
    using System;
    using System.Linq;
    using System.Windows;

    public partial class App : Application
    {
        /// <summary>
        /// Arguments of Run
        /// </summary>
        public static string[] Args;

        /// <summary>
        /// The method that is executed at startup of the application
        /// </summary>
        /// <param name="e">The arguments of the application run</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            if (e.Args.Count() > 0)
            {
                // The array keeps the full argument count, but only slots holding "-s" are filled
                // and every other slot stays null, so callers must scan for the switch.
                Args = new string[e.Args.Count()];

                for (int i = 0; e.Args.Count() > i; i++)
                {
                    if (e.Args[i] == "-s")
                    {
                        App.Args[i] = e.Args[i];
                    }
                }
            }
            else
            {
                // Null, not an empty array, means no arguments were given.
                App.Args = null;
            }

            // App.xaml names no StartupUri, so the main window opens only because it is set here.
            Current.StartupUri = new Uri("MainWindow.xaml", UriKind.RelativeOrAbsolute);

        }
    }
}
