using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;

namespace Rennetix.Base
{
    /// <summary>
    /// ViewModel的基礎類別
    /// </summary>
    /// <remarks>
    /// 1. 提供IViewModel的預設實作
    /// </remarks>
    public abstract class ViewModelBase
        : INotifyPropertyChanged, IDisposable
    {
        #region Fields

        string m_DisplayName;

        /// <summary>
        /// false unless a subclass overrides ThrowOnInvalidPropertyName.
        /// </summary>
        bool m_ThrowOnInvalidPropertyName;

        #endregion

        #region Constructor

        protected ViewModelBase()
        { }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the user-friendly name of this object.
        /// Child classes can set this property to a new value,
        /// or override it to determine the value on-demand.
        /// </summary>
        public virtual string DisplayName
        {
            get { return m_DisplayName; }
            protected set { m_DisplayName = value; }
        }

        /// <summary>
        /// Warns the developer if this object does not have
        /// a public property with the specified name. This 
        /// method does not exist in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;

                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
                else
                    Debug.Fail(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown, or if a Debug.Fail() is used
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is false, but subclasses used by unit tests might 
        /// override this property's getter to return true.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName
        {
            get { return m_ThrowOnInvalidPropertyName; }
            private set { m_ThrowOnInvalidPropertyName = value; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Conditional("DEBUG") removes this call from release builds.
            this.VerifyPropertyName(propertyName);

            // A local copy, so an unsubscription between the check and the call cannot leave it
            // null.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);

                // Each handler is called on its own, so one that throws does not stop the rest.
                // Its exception is discarded and OnDelegateError runs once for each failing
                // handler.
                foreach (PropertyChangedEventHandler hdl in handler.GetInvocationList())
                {
                    try
                    {
                        hdl(this, e);
                    }
                    catch
                    {
                        this.OnDelegateError();
                    }
                }
            }
        }

        /// <summary>
        /// 強制和使用者設定的一樣
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void ForcePropertyChanged(string propertyName)
        {
            // Same as OnPropertyChanged, but the name is not verified, so names that are not
            // public properties can be raised.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);

                foreach (PropertyChangedEventHandler hdl in handler.GetInvocationList())
                {
                    try
                    {
                        hdl(this, e);
                    }
                    catch
                    {
                        this.OnDelegateError();
                    }
                }
            }
        }

        /// <summary>
        /// Called from inside a catch; the exception itself is not passed in.
        /// </summary>
        public virtual void OnDelegateError()
        {
        }

        #endregion // INotifyPropertyChanged Members

        #region IDisposable Members

        /// <summary>
        /// Invoked when this object is being removed from the application
        /// and will be subject to garbage collection.
        /// </summary>
        public void Dispose()
        {
            // Finalization is not suppressed here, so the finalizer below still runs for disposed
            // objects.
            this.OnDispose();
        }

        /// <summary>
        /// Child classes can override this method to perform 
        /// clean-up logic, such as removing event handlers.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        #endregion // IDisposable Members

        #region [ViewModelBase] Destructor

        ~ViewModelBase()
        {
            // Runs on the finalizer thread and reads the virtual DisplayName, so overrides must
            // work there and after disposal. The message is built in release builds too; only the
            // write is compiled away.
            string msg = string.Format("{0} ({1}) ({2}) Finalized", GetType().Name, DisplayName, GetHashCode());
            Debug.WriteLine(msg);
        }

        #endregion
    }
}
