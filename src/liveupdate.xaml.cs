/*
 * Checks a remote version file and, when it names a newer version, downloads and launches an
 * installer. Window_Loaded opens Ver.txt for writing, and CheckVer fetches the response
 * synchronously; the 10 ms DownLoadVer timer then copies the body into the file one read per tick.
 * When the body ends, the first line is compared with the running version and the second becomes
 * the installer URL. CheckFile opens that URL on a worker thread while the window asks the user,
 * and after OK the DownLoadFile timer streams Setup.exe, runs it and exits the process. The fs,
 * httpResponse, checkweb and checkfail fields hand each stage to the next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace TorviTia
{
    /// <summary>
    /// LiveUpdate.xaml 的互動邏輯
    /// </summary>
    public partial class LiveUpdate : Window
    {
        /// <summary>
        /// Reused across stages: first the Ver.txt stream, then the Setup.exe stream; the active
        /// timer writes to and closes whichever is open.
        /// </summary>
        FileStream fs;
        /// <summary>
        /// checkweb tells the tick handlers that httpResponse holds the current stage's response,
        /// and checkfail marks a null response. CheckFile sets them from a worker thread while the
        /// ticks read them on the UI thread.
        /// </summary>
        bool checkweb = false, checkfail = false;
        /// <summary>
        /// Last pointer position in the window, kept by MouseMove so the left-button handler can
        /// tell whether the press was on the drag strip.
        /// </summary>
        private Point WindowMouseXY = new Point(0, 0);
        private System.Windows.Media.SolidColorBrush Color1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
        /// <summary>
        /// Running version, for example "1.2.3"; its dots are stripped before the comparison,
        /// giving 123.
        /// </summary>
        string UIVer = "";
        /// <summary>
        /// Ver.txt and Setup.exe are both written in this folder under the user's Documents folder;
        /// the trailing backslash lets file names be appended directly.
        /// </summary>
        string EXEPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\Alririo\\PredatorQuarterMaster\\";
        /// <summary>
        /// Set to 10 ms in Window_Loaded; each tick performs one read of the version response.
        /// </summary>
        private DispatcherTimer DownLoadVer = new DispatcherTimer();
        /// <summary>
        /// Starts at 500 ms and drops to 100 ms from its first tick; each tick performs one read of
        /// the installer response.
        /// </summary>
        private DispatcherTimer DownLoadFile = new DispatcherTimer();
        System.Net.HttpWebRequest httpRequest;
        System.Net.HttpWebResponse httpResponse;
        Thread CheckFileThread;
        string[] VerLines;
        string url = "";
        /// <summary>
        /// Running total of installer bytes, used only to size the progress bar.
        /// </summary>
        long DownloadedSize = 0;


        /// <summary>
        /// A false return from this wininet call is treated as offline and closes the dialog before
        /// any file is created.
        /// </summary>
        [DllImport("wininet")]
        public extern static bool InternetGetConnectedState(ref uint lpdwFlags, uint dwReserved);

        public LiveUpdate()
        {
            InitializeComponent();
            UIVer = Define.SoftWareVer;
            HID.Language.SetLanguage(this.Main.Children, 1033, HID.Language.Lan);
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only a press in the top 30 pixels, left of x = 422, starts a drag. DragMove
                // throws InvalidOperationException when the left button is no longer down, and
                // that is swallowed.
                if (WindowMouseXY.X < 422 && WindowMouseXY.Y < 30)
                    this.DragMove();
            }
            catch (System.InvalidOperationException)
            {
                return;
            }
        }

        /// <summary>
        /// Shared by the OK and Cancel buttons, told apart by Name. OK starts DownLoadFile, which
        /// reads nothing until CheckFile has set checkweb, and swaps the buttons for the progress
        /// grid. Any other button closes with DialogResult true, the same result the no-update path
        /// gives.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (((Button)sender).Name == "OK")
            {
                this.DownLoadFile.Start();
                this.ProgressGrid.Visibility = Visibility.Visible;
                this.OK.Visibility = Visibility.Hidden;
                this.Cancel.Visibility = Visibility.Hidden;
                this.MessageBOX.Text = HID.Language.LanguageArray[0][139];
            }
            else
            {
                this.DialogResult = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();

            uint flags = 0;
            if (InternetGetConnectedState(ref flags, 0))
            {
                try
                {
                    // The window stays invisible during the version check and becomes visible only
                    // when an update is found.
                    this.Opacity = 0;

                    checkfail = false;
                    checkweb = false;

                    // Handlers are attached here once per window, so restarting a timer later
                    // never doubles its ticks.
                    DownLoadVer.Interval = new TimeSpan(0, 0, 0, 0, 10);
                    DownLoadVer.Tick += new EventHandler(DownLoadVer_Tick);

                    DownLoadFile.Interval = new TimeSpan(0, 0, 0, 0, 500);
                    DownLoadFile.Tick += new EventHandler(DownLoadFile_Tick);

                    System.IO.Directory.CreateDirectory(EXEPath);
                    // FileMode.Create truncates any earlier Ver.txt, so leftovers from a previous
                    // run never mix with the new download.
                    fs = new System.IO.FileStream(EXEPath + "Ver.txt", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);//創建寫入文件 

                    this.OK.Visibility = Visibility.Hidden;
                    this.Cancel.Visibility = Visibility.Hidden;

                    // CheckVer can block the UI thread for up to its 1000 ms timeout while the
                    // window is loading.
                    CheckVer();
                }
                catch (SystemException)
                {
                    this.DialogResult = false;
                }
            }
            else
            {
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// GetResponse throws WebException on timeout or an HTTP error status, which lands in the
        /// catch and closes the dialog. On success, checkweb is raised and the reading timer
        /// started.
        /// </summary>
        private void CheckVer()
        {
            try
            {
                httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("https://download.example/supportfiles/files/support/sourcefile/Ver.txt");

                //HTTP連線逾時值(ms)
                httpRequest.Timeout = 1000;

                //得到回應
                httpResponse = (System.Net.HttpWebResponse)httpRequest.GetResponse();

                if (httpResponse == null)
                {
                    checkfail = true;
                }

                checkweb = true;

                DownLoadVer.Start();
            }
            catch (SystemException)
            {
                fs.Close();
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Worker-thread counterpart of CheckVer for the installer URL; it starts no timer, because
        /// DownLoadFile is started by OK and simply waits while checkweb is false.
        /// </summary>
        private void CheckFile()
        {
            try
            {
                httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);

                //HTTP連線逾時值(ms)
                httpRequest.Timeout = 1000;

                //得到回應
                httpResponse = (System.Net.HttpWebResponse)httpRequest.GetResponse();

                if (httpResponse == null)
                {
                    checkfail = true;
                }

                checkweb = true;
            }
            catch (SystemException)
            {
                fs.Close();
                // DialogResult belongs to the window's UI thread, so the assignment is queued
                // through the Dispatcher instead of being made on this worker thread.
                this.Dispatcher.BeginInvoke(new Action(() => this.DialogResult = false));
            }
        }
        /// <summary>
        /// Does nothing until checkweb is true; each tick reads at most 8192 bytes, and a read of 0
        /// means the body has ended.
        /// </summary>
        private void DownLoadVer_Tick(object sender, EventArgs e)
        {
            if (checkweb)
            {
                if (checkfail || httpResponse == null)
                {
                    fs.Close();
                    File.Delete(EXEPath + "Ver.txt");
                    DownLoadVer.Stop();
                    this.DialogResult = false;
                }
                else
                {
                    if (httpResponse != null)//確定連線已穩定連上，且有回應
                    {
                        Stream stream = httpResponse.GetResponseStream();
                        // A read that stalls longer than 3000 ms throws into the catch below,
                        // which discards the partial Ver.txt.
                        stream.ReadTimeout = 3000;

                        byte[] buffer = new byte[8192];
                        int bytesRead = 0;

                        try
                        {
                            bytesRead = stream.Read(buffer, 0, buffer.Length);
                        }
                        catch (SystemException)
                        {
                            fs.Close();
                            File.Delete(EXEPath + "Ver.txt");
                            DownLoadVer.Stop();
                            this.DialogResult = false;
                            return;
                        }


                        if (bytesRead > 0)//開始下載
                        {
                            fs.Write(buffer, 0, bytesRead);
                        }

                        if (bytesRead == 0)//結束下載
                        {
                            fs.Close();
                            httpResponse.Close();

                            DownLoadVer.Stop();

                            VerLines=File.ReadAllLines(EXEPath + "Ver.txt");

                            if (VerLines.Length < 2)
                            {
                                fs.Close();
                                File.Delete(EXEPath + "Ver.txt");
                                DownLoadVer.Stop();
                                this.DialogResult = false;
                                return;
                            }
                            // A numeric comparison after removing the dots: running "1.2.3"
                            // becomes 123, so a first line of "124" means an update, while "123"
                            // or lower does not.
                            if (Convert.ToDouble(UIVer.Replace(".","")) < Convert.ToDouble(VerLines[0]))
                            {
                                url = VerLines[1];//更新網址

                                File.Delete(EXEPath + "Ver.txt");

                                // The version's response is closed: DownLoadFile_Tick waits until CheckFile has the installer's.
                                checkweb = false;
                                // Cleared just before the null check, so a fresh worker thread is
                                // always created for this download.
                                CheckFileThread = null;
                                // fs now refers to the installer file; the Ver.txt stream was
                                // closed above.
                                fs = new System.IO.FileStream(EXEPath + "Setup.exe", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);//創建寫入文件 
                                if (CheckFileThread == null)
                                {
                                    //初始化執行緒
                                    CheckFileThread = new Thread(new ThreadStart(CheckFile));
                                    //開始執行這個執行緒
                                    CheckFileThread.Start();
                                }


                                // Only now does the window appear, showing the update prompt and
                                // both buttons.
                                this.ShowInTaskbar = true;
                                this.Opacity = 1;
                                this.MessageBOX.Text = HID.Language.LanguageArray[0][138];
                                this.OK.Visibility = Visibility.Visible;
                                this.Cancel.Visibility = Visibility.Visible;
                                return;
                            }

                            // No newer version: the version file is removed and the dialog returns
                            // true; closing the already-closed FileStream again has no effect.
                            fs.Close();
                            File.Delete(EXEPath + "Ver.txt");
                            DownLoadVer.Stop();
                            this.DialogResult = true;
                        }
                    }
                }
            }
        }

        private void DownLoadFile_Tick(object sender, EventArgs e)
        {
            // The first tick comes after 500 ms; after that, ticks come every 100 ms.
            DownLoadFile.Interval = new TimeSpan(0, 0, 0, 0, 100);

            if (checkweb)
            {
                if (checkfail || httpResponse == null)
                {
                    fs.Close();
                    File.Delete(EXEPath + "Setup.exe");
                    DownLoadFile.Stop();
                    this.DialogResult = false;
                }
                else
                {
                    if (httpResponse != null)//確定連線已穩定連上，且有回應
                    {
                        Stream stream = httpResponse.GetResponseStream();
                        stream.ReadTimeout = 3000;


                        // Up to 8,192,000 bytes per tick, but Read returns whatever is available,
                        // often much less, so many ticks are normally needed.
                        byte[] buffer = new byte[8192000];
                        int bytesRead = 0;

                        try
                        {
                            bytesRead = stream.Read(buffer, 0, buffer.Length);
                        }
                        catch (SystemException)
                        {
                            fs.Close();
                            File.Delete(EXEPath + "Setup.exe");
                            DownLoadFile.Stop();
                            this.DialogResult = false;
                            return;
                        }

                        try
                        {
                            DownloadedSize = bytesRead + DownloadedSize;
                            // The bar reaches 460 pixels at completion; for example, 2,000,000 of
                            // 8,000,000 bytes gives 0.25 × 460 = 115.
                            this.ProgressBar.Width = (float)DownloadedSize / httpResponse.ContentLength * 460;
                            if (bytesRead > 0)//開始下載
                            {
                                fs.Write(buffer, 0, bytesRead);
                                
                            }

                            // End of body: the installer file is closed before it is launched, and
                            // the process exits with code 0 whether or not Process.Start
                            // succeeded.
                            if (bytesRead == 0)//結束下載
                            {
                                fs.Close();
                                httpResponse.Close();
                                DownLoadVer.Stop();
                                DownLoadFile.Stop();


                                try
                                {
                                    System.Diagnostics.Process.Start(EXEPath + "Setup.exe");
                                    System.Environment.Exit(0);
                                }
                                catch (Exception)
                                {
                                    System.Environment.Exit(0);
                                }
                                
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure while sizing the bar or writing discards the partial
                            // Setup.exe and closes with DialogResult false.
                            fs.Close();
                            File.Delete(EXEPath + "Setup.exe");
                            DownLoadFile.Stop();
                            this.DialogResult = false;
                            return;
                        }
                    }
                }
            }
        }
    }
}
