using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Base of all view models: change notification by property name and the link to the parent element.
    /// </summary>
    public class ViewModelElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a property takes its new value, so listeners can release the old one.
        /// </summary>
        public event EventHandler<ViewModelElementPropertyChangingEventArgs> PropertyChanging;

        /// <summary>
        /// Gets or sets the element that contains this one (control -> view -> application area -> DtmUiViewModel).
        /// </summary>
        public ViewModelElement Parent { get; set; }

        /// <summary>
        /// Stores the value and raises PropertyChanging and PropertyChanged; an equal value raises nothing.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            this.OnPropertyChanging(propertyName);
            field = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            var handler = this.PropertyChanging;
            if (handler != null)
            {
                handler(this, new ViewModelElementPropertyChangingEventArgs(propertyName));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// First element of type T in the parent chain, starting with this element; null if none.
        /// </summary>
        internal T FindAncestor<T>() where T : ViewModelElement
        {
            for (var element = this; element != null; element = element.Parent)
            {
                var match = element as T;
                if (match != null)
                {
                    return match;
                }
            }
            return null;
        }

        /// <summary>
        /// Called when the parameter state of this element or one below it changed; passed up the parent chain.
        /// </summary>
        internal virtual void OnChildStateChanged()
        {
            if (this.Parent != null)
            {
                this.Parent.OnChildStateChanged();
            }
        }

        /// <summary>
        /// Sets the parent of each element and returns them as a read-only list (empty for null).
        /// </summary>
        internal System.Collections.ObjectModel.ReadOnlyCollection<T> Adopt<T>(IEnumerable<T> elements) where T : ViewModelElement
        {
            var list = new List<T>();
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    element.Parent = this;
                    list.Add(element);
                }
            }
            return list.AsReadOnly();
        }
    }

    /// <summary>
    /// Arguments of <see cref="ViewModelElement.PropertyChanging"/>.
    /// </summary>
    public class ViewModelElementPropertyChangingEventArgs : PropertyChangingEventArgs
    {
        public ViewModelElementPropertyChangingEventArgs(string propertyName) : base(propertyName) { }
    }

    /// <summary>
    /// Receives the log messages of a DTM user interface.
    /// </summary>
    public interface ILogService
    {
        void LogMessage(LogLevel level, string source, string message);
    }

    /// <summary>
    /// Writes messages at or above the configured level to the trace listeners.
    /// </summary>
    public class LogService : ILogService
    {
        private LogLevel _level = LogLevel.All;
        private string _name = string.Empty;

        /// <summary>
        /// Sets the lowest level written and the name that prefixes every message.
        /// </summary>
        public void Initialize(LogLevel level, string name)
        {
            _level = level;
            _name = name;
        }

        public void LogMessage(LogLevel level, string source, string message)
        {
            if (level >= _level)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0} [{1}] {2}: {3}", _name, level, source, message));
            }
        }
    }
}
