/*
 * Serves StringResources' strings through one shared instance with a string indexer, so bindings
 * look strings up by key in the selected culture. Setting CurrentCulture sets both the resource
 * culture and the thread's UI culture. It then raises PropertyChanged with an empty name, which
 * WPF treats as a change to every property, so all indexer bindings read their strings again.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;

namespace Welvitor.Bootstrapper.Localization
{
    /// <summary>
    /// Source of the localized strings for XAML bindings: {Binding [Key], Source={x:Static loc:TranslationSource.Instance}}
    /// </summary>
    public class TranslationSource : INotifyPropertyChanged
    {
        private static readonly TranslationSource instance = new TranslationSource();

        public static TranslationSource Instance
        {
            get { return instance; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string this[string key]
        {
            // A key with no resource gives null from GetString.
            get { return StringResources.ResourceManager.GetString(key, StringResources.Culture); }
        }

        public CultureInfo CurrentCulture
        {
            get { return StringResources.Culture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                StringResources.Culture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }
}
