/*
 * Publishes WCF services found by reflection in the running assembly. Each concrete, non-generic
 * class with a public parameterless constructor and at least one service contract declaring
 * operations gets its own ServiceHost at the base address plus the class name. Oeffne opens the
 * hosts in class-name order and keeps them in _Hosts, which Schliesse later closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace ElvoNex.Dienste
{
    public class DiensteHost
    {
        private readonly Uri _BasisAdresse;
        private readonly List<ServiceHost> _Hosts = new List<ServiceHost>();

        public DiensteHost(string basisAdresse)
        {
            // The trailing slash makes new Uri(base, name) append the class name; without it, the
            // base's last path segment would be replaced.
            _BasisAdresse = new Uri(basisAdresse.TrimEnd('/') + "/");
        }

        public IList<string> Oeffne()
        {
            // Mono's WCF holds a pool thread per host while it waits; without enough of them the first call waits a minute
            System.Threading.ThreadPool.SetMinThreads(200, 200);
            foreach (var klasse in _ErmittleDienstklassen())
            {
                var host = new ServiceHost(klasse, new Uri(_BasisAdresse, klasse.Name));
                var binding = new BasicHttpBinding();
                foreach (var vertrag in _ErmittleVertraege(klasse))
                {
                    // An empty relative address puts every endpoint at the host's own address, and
                    // all endpoints share one binding instance.
                    host.AddServiceEndpoint(vertrag, binding, string.Empty);
                }
                host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = false;
                // If a host fails to open, the exception leaves Oeffne; hosts opened before it
                // stay in _Hosts, so Schliesse still closes them.
                host.Open();
                _Hosts.Add(host);
            }
            return _Hosts.Select(h => h.BaseAddresses[0].ToString()).ToList();
        }

        public void Schliesse()
        {
            _Hosts.ForEach(h => h.Close());
        }

        private static IEnumerable<Type> _ErmittleDienstklassen()
        {
            return Assembly.GetExecutingAssembly().GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null && _ErmittleVertraege(t).Any())
                .OrderBy(t => t.Name);
        }

        private static IList<Type> _ErmittleVertraege(Type klasse)
        {
            var vertraege = klasse.GetInterfaces().Where(_IstVertragMitOperationen).ToList();
            // Keeps only contracts that no other found contract derives from. A class implementing
            // IB and IA : IB gets one endpoint for IA, which already carries IB's operations.
            return vertraege.Where(v => !vertraege.Any(a => a != v && v.IsAssignableFrom(a))).ToList();
        }

        private static bool _IstVertragMitOperationen(Type schnittstelle)
        {
            // IImplementation<T> is a contract only so that the module's contracts inherit its operations: not published by itself
            return schnittstelle.IsDefined(typeof(ServiceContractAttribute), false)
                && !(schnittstelle.IsGenericType && schnittstelle.GetGenericTypeDefinition() == typeof(global::GlobaleDefinitionen.IImplementation<>))
                && new[] { schnittstelle }.Concat(schnittstelle.GetInterfaces()).Any(s => s.GetMethods().Any(m => m.IsDefined(typeof(OperationContractAttribute), false)));
        }
    }
}
