using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// MVVMパターンのViewModelを実装します。
    /// </summary>
    public abstract class ViewModel : Component, IDataErrorInfo,
        INotifyPropertyChanged,
        INotifyPropertyChanging
    {
        private Dictionary<string, string> propertyErrors;
        private ISynchronizeInvoke synchronizingObject;

        /// <summary>
        /// <see cref="ViewModel"/>の新しいインスタンスを初期化します。
        /// </summary>
        protected ViewModel()
        {
            this.propertyErrors = new Dictionary<string, string>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// IDataErrorInfo.Error
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                // Returns the first stored error; the order of a Dictionary is not defined, so the
                // one chosen is arbitrary.
                foreach (var error in this.propertyErrors.Values)
                {
                    return error;
                }

                return null;
            }
        }

        /// <summary>
        /// このViewModelにエラーが含まれるか否かを取得します。
        /// </summary>
        [Browsable(false)]
        public virtual bool HasErrors => this.propertyErrors.Count > 0;

        /// <summary>
        /// このViewModelにエラーが含まれないか否かを取得します。
        /// </summary>
        [Browsable(false)]
        public bool IsValid => this.propertyErrors.Count == 0;

        /// <summary>
        /// IDataErrorInfo.this
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                // A property with no error yields null rather than an empty string.
                return this.propertyErrors.ContainsKey(propertyName) ? this.propertyErrors[propertyName] : null;
            }
        }

        /// <summary>
        /// 呼び出し操作に使用する ISynchronizeInvoke オブジェクトを取得または設定します。
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        public ISynchronizeInvoke SynchronizingObject
        {
            get => this.synchronizingObject;

            set => this.synchronizingObject = value;
        }

        /// <summary>
        /// 指定したプロパティの検証結果をクリアします。
        /// </summary>
        /// <param name="propertyName"></param>
        protected void ClearError(string propertyName)
        {
            this.SetError(propertyName, null);
        }

        /// <summary>
        /// すべてのプロパティの検証結果をクリアします。
        /// </summary>
        protected void ClearErrors()
        {
            // Counting first means HasErrors is announced only when there was something to clear;
            // IsValid and Item[] are not raised here.
            int beginCount = propertyErrors.Count;
            this.propertyErrors.Clear();

            if (propertyErrors.Count != beginCount)
            {
                RaisePropertyChanged(nameof(HasErrors));
            }
        }

        /// <summary>
        /// 指定したプロパティの検証結果を取得します。
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected string GetError(string propertyName)
        {
            return ((IDataErrorInfo)this)[propertyName];
        }

        /// <summary>
        /// <see cref="ViewModel.SynchronizingObject"/>が設定された環境で呼び出されている場合、
        /// <see cref="ISynchronizeInvoke"/>操作を介してデリゲートを呼び出します。
        /// </summary>
        /// <param name="method"></param>
        /// <param name="parameters"></param>
        protected void Invoke(Delegate method, params object[] parameters)
        {
            // Marshals to the thread of the synchronizing object only when a call from the current
            // thread would need it; otherwise the delegate runs directly.
            if (this.synchronizingObject != null &&
                this.synchronizingObject.InvokeRequired)
            {
                // Invoke blocks until the delegate has run on the target thread.
                this.synchronizingObject.Invoke(method, parameters);
                return;
            }

            method.DynamicInvoke(parameters);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copied to a local so a handler removed on another thread cannot make the delegate
            // null between the check and the call.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                Invoke(propertyChanged, this, e);
            }
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            PropertyChangingEventHandler propertyChanging = PropertyChanging;
            if (propertyChanging != null)
            {
                Invoke(propertyChanging, this, e);
            }
        }

        /// <summary>
        /// PropertyChangedを発生させます。
        /// </summary>
        /// <param name="propertyName"></param>
        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// PropertyChangingを発生させます。
        /// </summary>
        /// <param name="propertyName"></param>
        protected void RaisePropertyChanging(string propertyName)
        {
            OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// 指定したプロパティの検証結果を設定します。
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="error"></param>
        protected void SetError(string propertyName, string error, params object[] args)
        {
            bool raised = false;

            // Arguments are formatted only into a non-empty error; null or empty means the error
            // is cleared.
            if (!string.IsNullOrEmpty(error))
            {
                error = StringHelper.Format(error, args);
            }

            if (propertyErrors.ContainsKey(propertyName))
            {
                if (string.IsNullOrEmpty(error))
                {
                    propertyErrors.Remove(propertyName);
                }
                else
                {
                    propertyErrors[propertyName] = error;
                }

                // Any existing entry counts as a change even if the new text is the same, so
                // notifications are raised again.
                raised = true;
            }
            else if (!string.IsNullOrEmpty(error))
            {
                propertyErrors.Add(propertyName, error);
                raised = true;
            }

            if (raised)
            {
                RaisePropertyChanged(nameof(HasErrors));
                RaisePropertyChanged(nameof(IsValid));
                // "Item[]" tells bindings that the indexer values, and so the per-property errors,
                // may have changed.
                RaisePropertyChanged("Item[]");
            }
        }
    }
}
