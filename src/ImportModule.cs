/*
 * MEF fills ResourceDictionaryList with every exported ResourceDictionary, each created lazily and
 * paired with its export metadata.
 */
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel.Composition;
using System;

namespace Welvitor.Bootstrapper
{
    public class ImportModule
    {
        [ImportMany(typeof(ResourceDictionary))]
        public IEnumerable<Lazy<ResourceDictionary, IDictionary<string, object>>>
                    ResourceDictionaryList { get; set; }
    }
}
