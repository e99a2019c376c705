// Stand-in for MvvmLightLibs' GalaSoft.MvvmLight.Ioc.SimpleIoc: registers classes and serves each
// as one instance, created on first request, through CommonServiceLocator's IServiceLocator.
using System;
using System.Collections.Generic;
using CommonServiceLocator;

namespace GalaSoft.MvvmLight.Ioc
{
    public class SimpleIoc : ServiceLocatorImplBase
    {
        private static readonly SimpleIoc instance = new SimpleIoc();
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static SimpleIoc Default
        {
            get { return instance; }
        }

        public void Register<TClass>() where TClass : class
        {
            lock (instances)
            {
                if (!instances.ContainsKey(typeof(TClass))) instances.Add(typeof(TClass), null);
            }
        }

        /// <summary>
        /// The key is ignored in this stub, which keeps one instance per type, unlike MvvmLight's
        /// keyed instances.
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            lock (instances)
            {
                object service;
                if (!instances.TryGetValue(serviceType, out service))
                    throw new ActivationException("Type not registered: " + serviceType);
                if (service == null)
                {
                    // This stub needs a parameterless constructor; MvvmLight's SimpleIoc resolves
                    // constructor parameters from the container.
                    service = Activator.CreateInstance(serviceType);
                    instances[serviceType] = service;
                }
                return service;
            }
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return new[] { DoGetInstance(serviceType, null) };
        }
    }
}
