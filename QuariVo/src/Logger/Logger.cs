/*
 * Appends timestamped trace lines to one log file per day. SPLog.Trace forwards to TraceWithPath,
 * which does nothing unless TraceOn is set. Otherwise it locks a static cache, gets today's file
 * from LogfilePathname for the given logPath and prefix, and appends one formatted line.
 * LogfilePathname builds the path from PathConfiguration, creates the folder and cleans folder and
 * file name parts with the StringExtensions helpers. It caches the result per day so later lines
 * skip that work. The cache is static, so every SPLog instance shares it and its lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuariVo.Logger
{
    public class PathConfiguration
    {
        public bool UseAppPath { get; set; } = true;

        /// <summary>
        /// With the defaults, a file is named &lt;app
        /// root&gt;Trace&lt;sep&gt;&lt;logPath&gt;&lt;sep&gt;&lt;prefix&gt;_&lt;yyyyMMdd&gt;.log.
        /// BaseLogPath must not be blank, or LogfilePathname throws.
        /// </summary>
        public string BaseLogPath { get; set; } = "Trace" + Path.DirectorySeparatorChar;
        public string FilenamePrefixSeparator { get; set; } = "_";
        public string FilenameDateStampFormat { get; set; } = "yyyyMMdd";
        public string FilenameExtension { get; set; } = ".log";

        public char ReplacementFilenameChar { get; set; } = '_';
        /// <summary>
        /// The SPLog constructor adds ' ', '.', ':', '*' and '?'. These are replaced in folder and
        /// file name parts on top of the system's own invalid sets, so a prefix "my logs" becomes
        /// "my_logs".
        /// </summary>
        public IList<char> InvalidFilenameChars { get; } = new List<char>();
    }

    public class SPLog
    {
        public bool TraceOn { get; set; }

        /// <summary>
        /// Used by Trace; null or blank puts files directly under the base folder with no
        /// subfolder.
        /// </summary>
        public string DefaultLogPath { get; set; }

        /// <summary>
        /// A null or empty format writes the message without a timestamp or '|'.
        /// </summary>
        public string MessageTimestampFormat { get; set; } = "MM/dd/yyyy HH:mm:ss.fff";

        public PathConfiguration PathConfig { get; } = new PathConfiguration();

        public SPLog()
        {
            PathConfig.InvalidFilenameChars.Add(' ');
            PathConfig.InvalidFilenameChars.Add('.');
            PathConfig.InvalidFilenameChars.Add(':');
            PathConfig.InvalidFilenameChars.Add('*');
            PathConfig.InvalidFilenameChars.Add('?');
        }

        public void Trace(string filenamePrefix, string message, params object[] args)
        {
            TraceWithPath(DefaultLogPath, filenamePrefix, message, args);
        }

        public void TraceWithPath(string logPath, string filenamePrefix, string message, params object[] args)
        {
            if (TraceOn)
            {
                // Any failure in here is swallowed, so tracing never throws to the caller and a
                // failed line is lost without notice. That includes the exception LogfilePathname
                // throws for a blank BaseLogPath, an I/O error or a bad format string.
                try
                {
                    // Append mode opens the file for each line and closes it again, so no handle
                    // stays open between calls. One line at a time, across threads, shares the
                    // path cache and the file.
                    lock (DateLogfilePathnameDict)
                    using (var writer = new StreamWriter(LogfilePathname(logPath, filenamePrefix, PathConfig), true))
                    {
                        // message is always treated as a composite format, even with no args. A
                        // literal '{' or '}' makes string.Format throw, and the catch drops that
                        // line.
                        string msg = string.Format(message, args);
                        if (!string.IsNullOrEmpty(MessageTimestampFormat))
                        {
                            // The line becomes the formatted time, a '|', then the message.
                            msg = string.Format("{0}|{1}", DateTime.Now.ToString(MessageTimestampFormat), msg);
                        }
                        writer.WriteLine(msg);
                    }
                }
                catch { }
            }
        }

        // date, logPath, and filenamePrefix
        private static readonly Dictionary<string, Dictionary<string, string>> DateLogfilePathnameDict = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Callers must hold the lock on DateLogfilePathnameDict, since this reads and changes that
        /// shared dictionary; TraceWithPath does so.
        /// </summary>
        private static string LogfilePathname(string logPath, string filenamePrefix, PathConfiguration pathConfig)
        {
            // Read on every call, so with the default format the first line of a new day gets a
            // new file name.
            string dateStamp = DateTime.Now.ToString(pathConfig.FilenameDateStampFormat);
            string logfilePathname = null;
            string dictKey;
            // The inner cache key joins logPath and prefix with one separator. For example logPath
            // "api" and prefix "auth" give "api\auth" on Windows, while a blank logPath gives just
            // "auth".
            if (!string.IsNullOrWhiteSpace(logPath))
            {
                var sb = new StringBuilder(logPath);
                if (!logPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    sb.Append(Path.DirectorySeparatorChar);
                }
                sb.Append(filenamePrefix);
                dictKey = sb.ToString();
            }
            else
            {
                dictKey = filenamePrefix;
            }
            // The key leaves out PathConfig. SPLog instances with different settings but the same
            // logPath and prefix on the same day reuse whichever pathname was built first.
            if (DateLogfilePathnameDict.ContainsKey(dateStamp))
            {
                DateLogfilePathnameDict[dateStamp].TryGetValue(dictKey, out logfilePathname);
            }
            if (logfilePathname == null)
            {
                if (string.IsNullOrWhiteSpace(pathConfig.BaseLogPath))
                {
                    throw new Exception("SPLog: The base log path (PathConfig.BaseLogPath) required.");
                }
                var sb = new StringBuilder();
                if (pathConfig.UseAppPath)
                {
                    // append app path: so that logfile path will be set from application root
                    sb.Append(System.Web.HttpRuntime.AppDomainAppPath);
                }
                sb.Append(pathConfig.BaseLogPath);
                if (!pathConfig.BaseLogPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    sb.Append(Path.DirectorySeparatorChar);
                }
                if (!string.IsNullOrWhiteSpace(logPath))
                {
                    // The path-invalid set does not hold the separator, so a nested logPath such
                    // as "a\b" keeps its folder levels. ':' and '.' are still replaced, so "C:\x"
                    // becomes "C_\x".
                    sb.Append(logPath.ReplaceInvalidPathChars(pathConfig.ReplacementFilenameChar, pathConfig.InvalidFilenameChars));
                    if (!logPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        sb.Append(Path.DirectorySeparatorChar);
                    }
                }
                // Creates every missing folder level and does nothing if the folder already
                // exists. It runs only on a cache miss.
                Directory.CreateDirectory(sb.ToString());
                if (!string.IsNullOrWhiteSpace(filenamePrefix))
                {
                    // The file-name-invalid set includes the directory separator, so a prefix
                    // cannot add a folder level.
                    sb.Append(filenamePrefix.ReplaceInvalidFilenameChars(pathConfig.ReplacementFilenameChar, pathConfig.InvalidFilenameChars));
                    if (!string.IsNullOrWhiteSpace(pathConfig.FilenamePrefixSeparator))
                    {
                        sb.Append(pathConfig.FilenamePrefixSeparator);
                    }
                }
                // With a blank prefix the name is just the date stamp and extension, without a
                // separator.
                sb.Append(dateStamp).Append(pathConfig.FilenameExtension);
                logfilePathname = sb.ToString();
                Dictionary<string, string> logPathFilenamePrefixDict;
                DateLogfilePathnameDict.TryGetValue(dateStamp, out logPathFilenamePrefixDict);
                if (logPathFilenamePrefixDict == null)
                {
                    // Reached only when today's date has no entry yet. It drops the entries of
                    // every earlier day, so the cache holds one day at a time.
                    DateLogfilePathnameDict.Clear();
                    logPathFilenamePrefixDict = new Dictionary<string, string>();
                    DateLogfilePathnameDict.Add(dateStamp, logPathFilenamePrefixDict);
                }
                logPathFilenamePrefixDict.Add(dictKey, logfilePathname);
            }
            return logfilePathname;
        }
    }

    public static class StringExtensions
    {
        public static string ReplaceInvalidPathChars(this string path, char replacementChar = '_', IEnumerable<char> additionalInvalidChars = null)
        {
            List<char> invalidChars = Path.GetInvalidPathChars().ToList();
            if (additionalInvalidChars != null)
            {
                invalidChars.AddRange(additionalInvalidChars);
            }
            // Returns the input string itself when nothing needs replacing. A null path throws
            // here, which is why LogfilePathname checks for blank first.
            return (path.IndexOfAny(invalidChars.ToArray()) < 0) ? path : path.ReplaceInvalidChars(invalidChars, replacementChar);
        }

        public static string ReplaceInvalidFilenameChars(this string filename, char replacementChar = '_', IEnumerable<char> additionalInvalidChars = null)
        {
            List<char> invalidChars = Path.GetInvalidFileNameChars().ToList();
            if (additionalInvalidChars != null)
            {
                invalidChars.AddRange(additionalInvalidChars);
            }
            return (filename.IndexOfAny(invalidChars.ToArray()) < 0) ? filename : filename.ReplaceInvalidChars(invalidChars, replacementChar);
        }

        /// <summary>
        /// Replaces characters one for one, so the length never changes; "a:b.c" with ':' and '.'
        /// listed becomes "a_b_c".
        /// </summary>
        public static string ReplaceInvalidChars(this string str, IEnumerable<char> invalidChars, char replacementChar = '_')
        {
            char[] charArray = str.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                if (invalidChars.Contains(charArray[i]))
                {
                    charArray[i] = replacementChar;
                }
            }
            return new string(charArray);

        }
    }
}
