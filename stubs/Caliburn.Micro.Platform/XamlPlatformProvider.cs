// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// the WPF platform for Caliburn.Micro.Core, so that Screen.TryCloseAsync closes the window showing
// the view model and gives a dialog its result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public class XamlPlatformProvider : IPlatformProvider
    {
        readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        public bool InDesignMode
        {
            // Fixed to false in this stub; Caliburn.Micro asks the WPF designer properties whether
            // a designer hosts the code.
            get { return false; }
        }

        public bool PropertyChangeNotificationsOnUIThread
        {
            get { return true; }
        }

        public void BeginOnUIThread(Action action)
        {
            dispatcher.BeginInvoke(action);
        }

        public Task OnUIThreadAsync(Func<Task> action)
        {
            return dispatcher.CheckAccess() ? action() : dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        public void OnUIThread(Action action)
        {
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        public object GetFirstNonGeneratedView(object view)
        {
            return view;
        }

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            var element = view as FrameworkElement;
            if (element == null || element.IsLoaded)
            {
                handler(view);
                return;
            }
            RoutedEventHandler loaded = null;
            loaded = (s, e) => { element.Loaded -= loaded; handler(view); };
            element.Loaded += loaded;
        }

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            var element = view as FrameworkElement;
            if (element == null)
            {
                handler(view);
                return;
            }
            EventHandler updated = null;
            updated = (s, e) => { element.LayoutUpdated -= updated; handler(view); };
            element.LayoutUpdated += updated;
        }

        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            // Caliburn.Micro first hands the close to a parent conductor of the view model; this
            // stub never does and only closes the windows holding the views.
            return cancellationToken =>
            {
                foreach (var window in views.OfType<DependencyObject>().Select(Window.GetWindow).Where(w => w != null).ToList())
                {
                    // A result is only given to a window shown modally; any other window just closes.
                    if (dialogResult.HasValue && ComponentDispatcher.IsThreadModal)
                        window.DialogResult = dialogResult;
                    else
                        window.Close();
                }
                return Task.FromResult(true);
            };
        }
    }
}
