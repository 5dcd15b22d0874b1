// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// starts the program, hands IoC and the platform to Caliburn.Micro.Core and shows the root view.
using System;
using System.Windows;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        readonly bool useApplication;

        protected BootstrapperBase(bool useApplication = true)
        {
            this.useApplication = useApplication;
        }

        public void Initialize()
        {
            AssemblySource.Instance.Add(GetType().Assembly);
            PlatformProvider.Current = new XamlPlatformProvider();
            IoC.GetInstance = GetInstance;
            if (useApplication)
                Application.Current.Startup += OnStartup;
            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected void DisplayRootViewFor<TViewModel>()
        {
            IoC.Get<IWindowManager>().ShowWindow(IoC.GetInstance(typeof(TViewModel), null));
        }
    }
}
