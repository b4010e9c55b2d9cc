/*
 * Event data raised by a manual preview window and passed on by the preview frame to the main
 * window: a scan set aside (not processed, deleted), an upload started, and an upload finished.
 */
using System;
using System.IO;

namespace SollaRo.ScannedDocumentManager.Classes.Helper
{
    /// <summary>
    /// Three EventArgs types carry one scanned file through the manual flow, each holding its
    /// FileInfo. Every value is fixed in the constructor and read-only afterwards, except
    /// ErrorMessage on the success type. The started and success types also carry the file's new
    /// name. The success type adds the match field and value, the upload location, an outcome flag
    /// and a message.
    /// </summary>
    public class ManualModeDocDoNotProcessEventArgs : EventArgs
    {
        public ManualModeDocDoNotProcessEventArgs(FileInfo doc)
        {
            Doc = doc;
        }

        public FileInfo Doc { get; private set; }
    }

    public class ManualModeDocUploadedStartedEventArgs : EventArgs
    {
        public ManualModeDocUploadedStartedEventArgs(FileInfo doc, string newFileName)
        {
            Doc = doc;
            NewFileName = newFileName;
        }

        public FileInfo Doc { get; private set; }

        public string NewFileName { get; private set; }
    }

    public class ManualModeDocUploadedSuccessEventArgs : EventArgs
    {
        public ManualModeDocUploadedSuccessEventArgs(string matchField, string matchValue, FileInfo doc, string uploadLocation, string newFileName, bool success, string uploadMessage)
        {
            MatchField = matchField;
            MatchValue = matchValue;
            Doc = doc;
            UploadLocation = uploadLocation;
            NewFileName = newFileName;
            Success = success;
            UploadMessage = uploadMessage;
        }

        public string MatchField { get; private set; }

        public string MatchValue { get; private set; }

        public FileInfo Doc { get; private set; }

        public string UploadLocation { get; private set; }

        public string NewFileName { get; private set; }

        public bool Success { get; private set; }

        public string UploadMessage { get; private set; }

        /// <summary>
        /// The constructor leaves this null, so it holds text only after some code assigns it once
        /// the object exists.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
