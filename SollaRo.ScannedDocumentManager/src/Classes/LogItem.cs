/*
 * Data record for one file entry shown through WPF binding. Only OriginalFileName raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;


namespace SollaRo.ScannedDocumentManager.Classes
{
    public class LogItem : INotifyPropertyChanged
    {
        private string _originalName;
        public string Path { get; set; }

        [Bindable(true)]
        public string OriginalFileName
        {
            get => _originalName;
            set
            {
                _originalName = value;
                OnPropertyChanged("OriginalFileName");
            }
        }

        /// <summary>
        /// This and the other auto-properties raise no PropertyChanged, so a binding keeps the
        /// value it first read and misses later assignments.
        /// </summary>
        [Bindable(true)]
        public string SavedAsFileNameOrErrorMessage { get; set; }

        [Bindable(true)]
        public string SavedToUrl { get; set; }

        [Bindable(true)]
        public string ErrorMessage { get; set; }

        [Bindable(true)]
        public string SavedToUrlJustUrl { get; set; }

        [Bindable(true)]
        public DateTime SavedDate { get; set; }

        [Bindable(true)]
        public string MatchedField { get; set; }

        [Bindable(true)]
        public string MatchedOn { get; set; }

        [Bindable(true)]
        public Visibility ShowButton { get; set; }

        public FileInfo FileInfoItem { get; set; }

        public LogItem()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed in must match the property name exactly, or bound targets are not
        /// refreshed.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
    }
}
