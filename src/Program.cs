/*
 * Starts the Windows Forms application and manages its download folder. It first registers a
 * handler that shows a message box and exits on any unhandled exception. It then searches the
 * drive root depth-first for a folder holding seldevel.exe and saves that folder to the registry
 * as DownloadPath. Next it reads DownloadPath into CodeLib.DefaultDirectory, records the primary
 * screen size and runs a SeldeVel form. FileDelete later uses that directory and the DownloadDay
 * registry value to remove old files from a category folder, together with their same-named
 * subfolders.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace SeldeVel
{
	internal static class Program
	{
		private static string strErrorMsg = string.Empty;
        /// <summary>
        /// Shared by the three search methods: once GetFiles sets it, every pending loop level
        /// returns early.
        /// </summary>
        private static bool isFind = false;
        /// <summary>
        /// Raised by FileDelete for each expired file and never reset here, so it keeps counting
        /// across calls.
        /// </summary>
        public static int count = 0;

        /// <summary>
        /// Numbering starts at 1, so an enum's default value 0 matches none of the named members.
        /// </summary>
        public enum enumPanel { Main = 1, Intro, Article, About, Setting, Auth }
        public enum enumCategory { Today = 1, Ent, Sports, Life, Issues, Photo, Setting, SeldeVel }
        public enum enumPage { First = 1, Second = 2 }

		/// <summary>
		/// 해당 응용 프로그램의 주 진입점입니다.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Must run before the read below, since a found seldevel.exe folder is written to
            // DownloadPath there; if none is found, the earlier stored value or the empty default
            // is used.
            GetFolders(@"\");
            
			CodeLib.DefaultDirectory = Convert.ToString(Registry.GetValue("HKEY_CURRENT_USER\\Software\\SeldeVel", "DownloadPath", String.Empty));

			CodeLib.SCREEN_RESOLUTION_X = Screen.PrimaryScreen.Bounds.Width;
			CodeLib.SCREEN_RESOLUTION_Y = Screen.PrimaryScreen.Bounds.Height;
			
			Application.Run(new SeldeVel());
		}

		private static void CurrentDomain_UnhandledException(Object sender, UnhandledExceptionEventArgs e)
		{
			Exception ex = e.ExceptionObject as Exception;
			if (ex != null)
			{
				// Compares the exact runtime type name, so a derived type such as
				// InsufficientMemoryException gets the generic message.
				if (ex.GetType().Name.Equals("OutOfMemoryException"))
				{
					MessageBox.Show("사용가능한 메모리가 부족합니다. \n\n재부팅 후, 다시 실행해 주시기 바랍니다.");
				}
				else
				{
					MessageBox.Show("오류가 발생했습니다. \n\n현재 사용하시는 프로그램들은 모두 종료하신 후, 다시 실행해 주시기 바랍니다.");
				}

				Application.Exit();
			}
		}

        public static bool GetAuth()
        {
            // A missing key gives null, which Convert.ToInt32 turns into 0, and a missing value
            // gives the default 0. Both mean false; any nonzero value, such as 1, means true.
            int ret = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\SeldeVel", "AuthCheck", 0));

            if (ret == 0)
            {
                return false;
            }

            return true;
        }

        public static void GetFolders(string path)
        {
            // Resets the flag so each search starts fresh. Only subfolders of path are checked;
            // files directly in path are not.
            isFind = false;
            DirectoryInfo info = new DirectoryInfo(path);
            if (info.Exists)
            {
                DirectoryInfo[] directories = info.GetDirectories();

                for (int i = 0; i < directories.Length; i++)
                {
                    if (isFind) return;

                    if (GetFiles(directories[i]))
                    {
                        return;
                    }

                    GetSubFolders(directories[i].FullName);
                }
            }
        }

        /// <summary>
        /// Walks folders the same way as GetFolders but leaves isFind as it is, so a deep match
        /// stops the loops of all callers.
        /// </summary>
        private static void GetSubFolders(string path)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            if (info.Exists)
            {
                DirectoryInfo[] directories = info.GetDirectories();

                for (int j = 0; j < directories.Length; j++)
                {
                    if (isFind) return;

                    if (GetFiles(directories[j]))
                    {
                        return;
                    }

                    GetSubFolders(directories[j].FullName);
                }
            }
        }

        private static bool GetFiles(DirectoryInfo path)
        {
            bool ret = false;

            FileInfo[] files = path.GetFiles();

            foreach (FileInfo file in files)
            {
                // Lower-casing makes the match case-insensitive, so SeldeVel.EXE also matches.
                if (file.Name.ToLower() == "seldevel.exe")
                {
                    // Stores the folder that contains the file, not the file's path.
                    Registry.SetValue("HKEY_CURRENT_USER\\Software\\SeldeVel", "DownloadPath", path.FullName);
                    ret = true;
                    isFind = true;

                    break;
                }
            }

            return ret;
        }

        public static void FileDelete(string category)
        {
            if (Directory.Exists(CodeLib.DefaultDirectory + category))
            {
                DirectoryInfo info2;
                // For a folder that already exists, this returns its DirectoryInfo.
                DirectoryInfo parent = Directory.CreateDirectory(CodeLib.DefaultDirectory + category);
                FileInfo[] files = parent.GetFiles();
                for (int i = 0; i < files.Length; i++)
                {
                    DateTime time = files[i].CreationTime;
                    // Read again for each file. With DownloadDay set to 3, files older than 259200
                    // seconds are removed.
                    int day = Convert.ToInt32(Registry.GetValue("HKEY_CURRENT_USER\\Software\\SeldeVel", "DownloadDay", 1));
                    if ((DateTime.Now - time).TotalSeconds > (86400 * day))
                    {
                        count++;
                        // For news.xml the name is news, so category\news is created if missing
                        // and then deleted recursively. A name with no dot is used whole.
                        int dot = files[i].Name.LastIndexOf('.');
                        string str = dot >= 0 ? files[i].Name.Substring(0, dot) : files[i].Name;
                        info2 = Directory.CreateDirectory(CodeLib.DefaultDirectory + category + "\\" + str);

                        files[i].Delete();
                        info2.Delete(true);
                    }
                }
            }
        }
	}
}
