// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// shows a view model in a window, as a dialog or as the root window.
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);
        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, settings).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, settings).Show();
        }

        /// <summary>
        /// The window's title follows the view model's DisplayName; each setting names a Window
        /// property.
        /// </summary>
        Window CreateWindow(object rootModel, bool isDialog, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel);
            var window = EnsureWindow(rootModel, view, isDialog);
            window.DataContext = rootModel;
            ViewModelBinder.Bind(rootModel, view);
            if (rootModel is IHaveDisplayName)
                window.SetBinding(Window.TitleProperty, "DisplayName");
            foreach (var setting in settings ?? new Dictionary<string, object>())
                typeof(Window).GetProperty(setting.Key).SetValue(window, setting.Value);
            return window;
        }

        protected virtual Window EnsureWindow(object model, object view, bool isDialog)
        {
            return view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
        }
    }
}
