/*
 * Static logging hub. Write, Debug and WriteError raise the Log or ErrorLog event for whoever
 * subscribes. WriteToFile appends timestamped lines to a text file named after the entry assembly,
 * by default in the application's base directory, and rotates it to an .old copy once it passes
 * LogFileSize megabytes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace hc_browser_Settings2;

public class Logger
{
    private static readonly string _myName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly()?.Location);
    private static bool _enableDebug = true;
    private static string _logFileDirectory = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// Size limit in MiB; as a byte it ranges from 0 to 255, so the product in WriteToFile is at
    /// most 267386880 and stays within int.
    /// </summary>
    private static byte _logFileSize = 1;

    public static bool EnableDebug
    {
        get => _enableDebug;
        set => _enableDebug = value;
    }

    public static string LogFileDirectory
    {
        get => _logFileDirectory;
        set => _logFileDirectory = value;
    }

    public static byte LogFileSize
    {
        get => _logFileSize;
        set => _logFileSize = value;
    }


    public static event EventHandler<string> Log;

    protected static void OnLog(string info)
    {
        // The sender is a fresh object on each call, so handlers cannot tell callers apart by it.
        Log?.Invoke(new object(), info);
    }

    public static event EventHandler<string> ErrorLog;

    protected static void OnErrorLog(string info)
    {
        ErrorLog?.Invoke(new object(), info);
    }

    public static void Write(string message)
    {
        OnLog(message);
    }


    public static void Debug(string message)
    {
        if (EnableDebug)
            OnLog(message);
    }


    public static void WriteError(string sender, Exception ex)
    {
        // Joins the two with a space, so a message "x" from "Load" becomes "Load x".
        OnErrorLog(sender + @" " + ex.Message);
    }

    public static void WriteError(string message)
    {
        OnErrorLog(message);
    }

    public static void WriteToFile(string txt)
    {
        // The file is named after the entry assembly, for example App.txt for App.exe.
        var fileName = Path.Combine(_logFileDirectory ?? "", _myName + @".txt");

            //write to File
            try
            {
                using var sw = new StreamWriter(fileName, true);
                // Invariant culture keeps the timestamp format the same on every machine, and Trim
                // drops surrounding whitespace from the text.
                sw.WriteLine(DateTime.Now.ToString(CultureInfo.InvariantCulture) + @": " + txt.Trim());
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                // A failed write is reported through ErrorLog instead of being thrown.
                WriteError("WriteToFile", e);
            }

            //delete
            var fi1 = new FileInfo(fileName);
            // Checked after each write; with the default of 1 the limit is 1048576 bytes. The old
            // copy is overwritten, then the live file is deleted so the next write starts a new
            // one.
            if (fi1.Exists && fi1.Length > _logFileSize * 1024 * 1024)
                try
                {
                    File.Copy(fileName, Path.Combine(_logFileDirectory ?? "", _myName + @".old"), true);
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    WriteError("Error delete log file", ex);
                }
        
    }
}
