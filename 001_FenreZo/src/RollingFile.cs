using System;
using System.Globalization;
using System.IO;

namespace FenreZo
{
    /// <summary>
    /// The trace file behind a RollingFileTraceListener: opens the file and, once the current
    /// file has reached the size limit, moves on to a new file with a new name.
    /// </summary>
    internal class RollingFile
    {
        private RollingFileTraceListener m_Listener;
        private string m_FilePath;
        private string m_FileName;
        private string m_FileExt;

        internal FileInfo currentFileInfo;

        /// <summary>
        /// Takes the listener's initializeData, a trace-file path, and opens that file at once.
        /// </summary>
        internal RollingFile(RollingFileTraceListener listener, string initializationData)
            : this(listener, Path.GetDirectoryName(initializationData), Path.GetFileNameWithoutExtension(initializationData), Path.GetExtension(initializationData))
        {
            currentFileInfo.Directory.Create();
            setFile();
        }

        /// <summary>
        /// Opens nothing: the caller creates the folder and then calls setFile().
        /// </summary>
        internal RollingFile(RollingFileTraceListener listener, string filePath, string fileName, string fileExt)
        {
            m_Listener = listener;
            m_FilePath = filePath;
            m_FileName = fileName;
            m_FileExt = fileExt;
            currentFileInfo = new FileInfo(Path.Combine(filePath, fileName + fileExt));
        }

        internal StreamWriter Writer { get; private set; }

        internal FileInfo CurrentFile
        {
            get { return currentFileInfo; }
        }

        internal FileInfo GetCurrentFileInfo()
        {
            return currentFileInfo;
        }

        internal StreamWriter setFile()
        {
            Writer = new StreamWriter(currentFileInfo.FullName, true);
            return Writer;
        }

        /// <summary>
        /// Closes the current file and opens a new one named after the time it starts; the
        /// listener is pointed at the new writer.
        /// </summary>
        internal void NewTracefile()
        {
            Writer.Close();
            string stamp = DateTime.Now.ToString("_yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
            currentFileInfo = new FileInfo(Path.Combine(m_FilePath, m_FileName + stamp + m_FileExt));
            for (int i = 1; currentFileInfo.Exists; i++)
                currentFileInfo = new FileInfo(Path.Combine(m_FilePath, m_FileName + stamp + "_" + i + m_FileExt));
            m_Listener.SetWriter(setFile());
        }

        /// <summary>
        /// Rolls over through the listener, so it writes its notice and checks the free space,
        /// once the current file has reached maxFileSize (0 or less: no limit).
        /// </summary>
        internal void Flush(long maxFileSize)
        {
            if (maxFileSize > 0 && Writer.BaseStream.Length >= maxFileSize)
                m_Listener.NewTracefile();
        }
    }
}
