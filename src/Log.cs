/*
 * Appends timestamped text lines to a per-day file in a Log folder under the current working
 * directory, and opens today's file in Notepad on request. Record reaches the file through the
 * LogPath getter, which creates the folder first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Wpf_App
{
    public class Log
    {
        /// <summary>  
        /// 日志存储路径  
        /// </summary>  
        private static string LogPath
        {
            get
            {
                // Runs on every access, so a deleted folder is recreated before the next write.
                if (!Directory.Exists(Directory.GetCurrentDirectory() + "\\Log"))
                {
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\Log");
                }
                // One file per day, so a write just after midnight starts a new file.
                return Directory.GetCurrentDirectory() + "\\LOG\\" + DateTime.Today.ToString("yyyy-MM-dd") + ".TXT";//日志编写的格式文件，并以今天的日期为名称
            }
        }
        /// <summary>  
        /// 日志记录  
        /// </summary>  
        /// <param name="Input">记录内容</param>  
        public static void Record(string Input)
        {
            try
            {
                FileInfo LogFile = new FileInfo(LogPath);//根据路径创建文件
                // using closes the file even when the write fails.
                using (StreamWriter sw = LogFile.AppendText())
                {
                    // The timestamp uses the current culture's date format.
                    sw.WriteLine(DateTime.Now.ToString() + "：" + "  " + Input);//输入内容
                    sw.Flush();//清空缓冲区
                    sw.Close();//关闭流
                }
            }
            catch
            {
                // Any failure, such as a locked file, is swallowed, so Record never throws to its
                // caller and the entry is lost.
                ;
            }
        }
        /// <summary>  
        /// 查看今天的日志  
        /// </summary>  
        public static void Read()
        {
            // Built directly instead of through LogPath, so viewing the log never creates the
            // folder.
            string LogPath = Environment.CurrentDirectory + "\\Log\\" + DateTime.Today.ToString("yyyy-MM-dd") + ".TXT";
            if (File.Exists(LogPath))
            {
                Process.Start("notepad.exe", LogPath);//调用系统的记事本打开
            }
            else
            {
                MessageBox.Show("There is no log today", "System prompt");
            }
        }
    }
}
