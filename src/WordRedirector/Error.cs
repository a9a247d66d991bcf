/*
 * Appends timestamped error messages to a text file named for the current day, and swallows any
 * failure of its own. Callers can therefore log from inside their own catch blocks without a
 * second exception escaping. LogError gets the name from GetLogFile, creates the file if it is
 * missing, then opens it for append and writes one line.
 */
using System;
using System.Linq;
using System.IO;

namespace WordRedirector
{
    class Error
    {
        public static void LogError(string errorMessage)
        {
            try
            {
                string logFileName = GetLogFile();

                FileStream stream = null;

                if (!File.Exists(logFileName))
                {
                    stream = File.Create(logFileName);
                    stream.Close();
                }


                string logEntry = (DateTime.Now).ToString() + " : " + errorMessage;

                stream = File.Open(logFileName, FileMode.Append, FileAccess.Write);

                StreamWriter writer = new StreamWriter(stream);

                writer.WriteLine(logEntry);
                writer.Flush();
                writer.Close();

                stream.Close();
            }
            catch 
            {
                //Just eat-it.
            }
        }

        private static String GetLogFile()
        {
            DateTime date = DateTime.Now;

            string stringDate;

            // Month, day and year are joined with no separators or zero padding, so month 3 and
            // day 5 give "35" followed by the year.
            stringDate = date.Month.ToString() + date.Day.ToString() + date.Year.ToString();

            // The name has no directory part, so the file is resolved against the process's
            // current working directory.
            string logFileName = "WordRedirector" + "_" + "Error" + "_" + stringDate + ".txt";

            return logFileName;
        }

    }
}
