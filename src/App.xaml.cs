using Caliburn.Micro;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using FRPDesign_Demo.UI.FRP.ViewModels;
using FRPDesign_Demo.UI;

namespace FRPDesign_Demo.UI
{
    public partial class App : System.Windows.Application
    {
    }
}
