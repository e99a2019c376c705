using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Command;

using Welvitor.Bootstrapper.ViewModel;

namespace Welvitor.Bootstrapper
{
    public partial class App : System.Windows.Application
    {
       
    }
}
