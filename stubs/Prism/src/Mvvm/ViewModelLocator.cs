// Stand-in for Prism.Mvvm.ViewModelLocator (Prism.Wpf) and ViewModelLocationProvider (Prism.Core): the
// AutoWireViewModel attached property sets a view's DataContext to the view model found by naming convention
// (X.Views.Name -> X.ViewModels.NameViewModel, or NameModel when the view name ends in "View").
using System;
using System.ComponentModel;
using System.Windows;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, OnAutoWireViewModelChanged));

        public static bool? GetAutoWireViewModel(DependencyObject obj) => (bool?)obj.GetValue(AutoWireViewModelProperty);
        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d) || (e.NewValue as bool?) != true) return;
            ViewModelLocationProvider.AutoWireViewModelChanged(d, (view, viewModel) => ((FrameworkElement)view).DataContext = viewModel);
        }
    }

    public static class ViewModelLocationProvider
    {
        private static Func<Type, object> defaultViewModelFactory = Activator.CreateInstance;

        public static void SetDefaultViewModelFactory(Func<Type, object> viewModelFactory) => defaultViewModelFactory = viewModelFactory;

        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContextCallback)
        {
            Type viewType = view.GetType();
            string viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            string suffix = viewName.EndsWith("View") ? "Model" : "ViewModel";
            Type viewModelType = Type.GetType(viewName + suffix + ", " + viewType.Assembly.FullName);
            if (viewModelType == null) return;
            setDataContextCallback(view, defaultViewModelFactory(viewModelType));
        }
    }
}
