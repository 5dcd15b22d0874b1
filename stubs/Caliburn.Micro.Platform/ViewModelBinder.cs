// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// joins a view to its view model by the x:Name of its controls.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        public static void Bind(object model, UIElement view)
        {
            var element = view as FrameworkElement;
            if (element != null)
            {
                element.DataContext = model;
                BindNamedElements(model, element);
            }
            var viewAware = model as IViewAware;
            if (viewAware != null)
                viewAware.AttachView(view, null);
        }

        static void BindNamedElements(object model, DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<FrameworkElement>())
            {
                // A ContentControl bound to a child view model holds that model's own view.
                if (string.IsNullOrEmpty(child.Name) || !ApplyConvention(model, child))
                    BindNamedElements(model, child);
            }
        }

        /// <summary>
        /// Binds a control to the member of its name; a name that matches no member is left alone.
        /// Returns true when the control now shows a child view.
        /// </summary>
        static bool ApplyConvention(object model, FrameworkElement element)
        {
            var modelType = model.GetType();
            var name = element.Name;
            var button = element as ButtonBase;
            if (button != null)
            {
                var method = modelType.GetMethod(name, Type.EmptyTypes);
                if (method != null)
                    button.Click += (s, e) => method.Invoke(model, null);
                return false;
            }
            if (modelType.GetProperty(name) == null)
                return false;
            if (element is TextBox)
            {
                element.SetBinding(TextBox.TextProperty, new Binding(name) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            }
            else if (element is ItemsControl)
            {
                element.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(name));
                if (element is Selector && modelType.GetProperty("Selected" + name) != null)
                    element.SetBinding(Selector.SelectedItemProperty, new Binding("Selected" + name) { Mode = BindingMode.TwoWay });
            }
            else if (element is ContentControl)
            {
                element.SetBinding(ContentControl.ContentProperty, new Binding(name) { Converter = new ViewForModelConverter() });
                return true;
            }
            return false;
        }

        class ViewForModelConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value == null)
                    return null;
                var view = ViewLocator.LocateForModel(value);
                Bind(value, view);
                return view;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
