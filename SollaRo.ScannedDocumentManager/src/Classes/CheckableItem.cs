/*
 * One entry of a checkable list (the client and custom fields to match on). The list saves the
 * checked entries as "Value|CheckOrder,".
 */
using System.ComponentModel;

namespace SollaRo.ScannedDocumentManager
{
    /// <summary>
    /// Wraps one value with check and enable flags for a bound list. Setting IsChecked or IsEnabled
    /// raises PropertyChanged under that property's name, even when the value is unchanged. Value,
    /// RemoveWhiteSpace and CheckOrder raise nothing, so a bound view does not refresh when they
    /// change.
    /// </summary>
    public class CheckableItem<T> : INotifyPropertyChanged
    {
        private bool _isChecked;
        /// <summary>
        /// Items start enabled, so only those given IsEnabled false are locked against toggling.
        /// </summary>
        private bool _isEnabled = true;

        public CheckableItem(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public bool RemoveWhiteSpace { get; set; }

        public int CheckOrder { get; set; }

        public override string ToString()
        {
            // With a null Value this returns null rather than an empty string.
            return Value?.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
