using System;
using System.IO;
using System.Reflection;
using System.Security.Policy;

namespace Welvitor.Bootstrapper
{
    internal class GetAssemblyInfo
    {
        private readonly Assembly assembly;

        public GetAssemblyInfo(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            this.assembly = assembly;
        }

        public string ProductTitle
        {
            get
            {
                return GetAttributeValue<AssemblyTitleAttribute>(
                    a => a.Title, Path.GetFileNameWithoutExtension(assembly.CodeBase));
            }
        }

        public string Version
        {
            get
            {
                Version ver = assembly.GetName().Version;
                if (ver != null)
                    return ver.ToString();
                return "1.0.0.0";
            }
        }

        public string Description
        {
            get
            {
                return GetAttributeValue<AssemblyDescriptionAttribute>(a => a.Description);
            }
        }

        public string Product
        {
            get
            {
                return GetAttributeValue<AssemblyProductAttribute>(a => a.Product);
            }  
        }

        public string Copyright
        {
            get
            {
                return GetAttributeValue<AssemblyCopyrightAttribute>(a => a.Copyright);
            }
        }

        public string Company
        {
            get
            {
                return GetAttributeValue<AssemblyCompanyAttribute>(a => a.Company);
            }
        }

        protected string GetAttributeValue<TAttr>(Func<TAttr, string> resolveFunc, string defaultResult = null)
                where TAttr : Attribute
        {
            object[] attributes = assembly.GetCustomAttributes(typeof(TAttr), false);
            if (attributes.Length == 0)
                return defaultResult;    
            return resolveFunc((TAttr)attributes[0]);
        }
    }
}
