/*
 * Plain data holder for one language entry: two code properties and a display name.
 */
using System.Windows;

namespace Welvitor.Bootstrapper
{
    public class Languages
    {
        public string code { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }        
    }
}
