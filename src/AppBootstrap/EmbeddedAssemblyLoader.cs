/*
 * Loads a second assembly that is stored as a manifest resource of the running assembly and
 * answers later requests for it. The static constructor attaches the assembly-resolve and
 * resource-resolve handlers first and then loads the payload by name. That load cannot be found in
 * the usual way, so OnAssemblyResolve reads the resource's bytes through PayloadReader and loads
 * them. WarmUp has no body, and calling it only forces the static constructor to run.
 * OnResourceResolve then serves resource lookups from the loaded payload.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
namespace AppBootstrap {
    internal class EmbeddedAssemblyLoader {
        private static readonly Assembly resourceAssembly;
        static EmbeddedAssemblyLoader() {
            // Both handlers must be attached before the load below, or the request for the payload
            // name would go unanswered.
            AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
            Assembly executing = Assembly.GetExecutingAssembly();
            string name = GetPayloadName(executing);
            resourceAssembly = Assembly.Load(name);
        }
        internal static void WarmUp() {
        }
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args) {
            Assembly executing = Assembly.GetExecutingAssembly();
            string name = GetPayloadName(executing);
            // Matches any requested name that begins with the payload name, such as the full
            // display name with its version parts.
            if (args.Name.StartsWith(name)) {
                Stream stream = executing.GetManifestResourceStream(name);
                byte[] data = PayloadReader.Read(97L, stream);
                return Assembly.Load(data);
            }
            return null;
        }
        private static string GetPayloadName(Assembly assembly) {
            string name = assembly.FullName;
            int comma = name.IndexOf(',');
            if (comma >= 0) name = name.Substring(0, comma);
            return string.Concat(name, "&");
        }
        private static Assembly OnResourceResolve(object sender, ResolveEventArgs args) {
            // A resource name must match exactly. The method returns null while the payload is not
            // loaded yet, including during the static constructor.
            if (resourceAssembly != null) {
                foreach (string resourceName in resourceAssembly.GetManifestResourceNames()) if (resourceName == args.Name) return resourceAssembly;
                return null;
            }
            return resourceAssembly;
        }
    }
}
