using Prism.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace RALVIDOR.Match.Module.ViewModels
{
    /// <summary>
    /// BindableBase with one error list per property, shown by WPF through INotifyDataErrorInfo.
    /// </summary>
    public abstract class ValidateBindableBase : BindableBase, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => errors.Any();

        public IEnumerable GetErrors(string propertyName)
        {
            return propertyName != null && errors.TryGetValue(propertyName, out var list) ? list : null;
        }

        protected void SetError(string propertyName, string errorMessage)
        {
            if (!errors.TryGetValue(propertyName, out var list))
            {
                errors[propertyName] = list = new List<string>();
            }
            list.Add(errorMessage);
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        protected void ClearAllErrors()
        {
            var names = errors.Keys.ToList();
            errors.Clear();
            foreach (var name in names)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(name));
            }
        }
    }
}
