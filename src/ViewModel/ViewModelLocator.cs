using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

using Welvitor.Bootstrapper.ViewModel;

namespace Welvitor.Bootstrapper.ViewModel
{
    /// <summary>
    /// This class contains references to the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {

        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<MainViewModel>();
        }

        public MainViewModel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
