// Stand-in for the maker's frameworks: reads the product name and version from the entry assembly.
using System;
using System.Reflection;

namespace JaldeMex.BrandIdentity.AboutBox
{
    public static class SoftwareInfoHelper
    {
        public static ISoftwareInfo Get()
        {
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var product = assembly.GetCustomAttribute<AssemblyProductAttribute>();
            return new SoftwareInfo
            {
                ProductName = product != null ? product.Product : assembly.GetName().Name,
                ProductVersion = assembly.GetName().Version.ToString()
            };
        }

        private class SoftwareInfo : ISoftwareInfo
        {
            public string ProductName { get; set; }

            public string ProductVersion { get; set; }

            public Uri ProductImageUri { get; set; }
        }
    }
}
