// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// finds a view model's view by name, …ViewModels.XViewModel → …Views.XView.
using System;
using System.Windows;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        public static UIElement LocateForModel(object model)
        {
            var modelType = model.GetType();
            var viewName = modelType.FullName.Replace(".ViewModels.", ".Views.");
            if (viewName.EndsWith("ViewModel"))
                viewName = viewName.Substring(0, viewName.Length - "Model".Length);
            return (UIElement)Activator.CreateInstance(modelType.Assembly.GetType(viewName, true));
        }
    }
}
