// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// finds a view model's view by name, …ViewModels.XViewModel → …Views.XView.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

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
            var viewType = AssemblySource.Instance.Concat(new[] { modelType.Assembly })
                .Select(assembly => assembly.GetType(viewName)).FirstOrDefault(type => type != null);
            if (viewType == null)
                return new TextBlock { Text = "Cannot find view for " + modelType + "." };
            return (UIElement)Activator.CreateInstance(viewType);
        }
    }
}
