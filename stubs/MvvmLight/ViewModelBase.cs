// Stand-in for MvvmLightLibs' GalaSoft.MvvmLight.ViewModelBase: only what this project calls.
using System.ComponentModel;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
