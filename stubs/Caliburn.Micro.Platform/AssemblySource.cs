// Stand-in for the WPF part of Caliburn.Micro, which the package registry here does not serve:
// the assemblies that views and MEF parts are looked up in.
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class AssemblySource
    {
        public static readonly List<Assembly> Instance = new List<Assembly>();
    }
}
