/*
 * Configures Caliburn.Micro to resolve services from a MEF container and opens MainViewModel as
 * the root view when the application starts. Configure builds the container from every assembly
 * that AssemblySource lists. It then adds one window manager, one event aggregator and the
 * container itself, so any part can import them. Caliburn resolves views, view models and services
 * through GetInstance.
 */
using Caliburn.Micro;
using FRPDesign_Demo.UI.FRP.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Reflection.Emit;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;



namespace FRPDesign_Demo.UI
{
    internal class AppBootstrapper : BootstrapperBase
    {
        private CompositionContainer container;

        public AppBootstrapper()
            : base(true)
        {
            Initialize();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<MainViewModel>();
        }

        protected override void Configure()
        {
            container = new CompositionContainer(
                new AggregateCatalog(
                AssemblySource.Instance.Select(x => new AssemblyCatalog(x)).OfType<ComposablePartCatalog>()));

            var batch = new CompositionBatch();

            batch.AddExportedValue<IWindowManager>(new AppWindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            batch.AddExportedValue(container);

            container.Compose(batch);
        }

        protected override object GetInstance(Type serviceType, string key)
        {
            // With no key, the contract is MEF's default name for the type, so only exports under
            // that name match; when several exist the first wins, and none throws.
            string contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var exports = container.GetExportedValues<object>(contract);
            if (exports.Any())
                return exports.First();
            throw new Exception(string.Format("Could not locate any instances of contract {0}.", contract));
        }
    }
}
