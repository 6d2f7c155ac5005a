using System;
using System.IO;
namespace AppBootstrap {
    /// <summary>
    /// STAND-IN. The embedded payload that EmbeddedAssemblyLoader loads is hidden from a reader and
    /// is not shipped; this stand-in reads nothing.
    /// </summary>
    internal static class PayloadReader {
        public static byte[] Read(long key, Stream stream) {
            throw new NotSupportedException("The embedded payload is not available in this build.");
        }
    }
}
