/*
 * Class-only attribute that stores an asset path string, read back through Path.
 */
using System;

namespace SolvoTix {
    [AttributeUsage(AttributeTargets.Class)]
    public class CAssetPathAttribute : Attribute {
        private readonly string path;

        public CAssetPathAttribute(string pPath) {
            path = pPath;
        }

        public string Path => path;
    }
}
