// Stand-in for the maker's frameworks: the product name, version and image shown by the splash and about boxes.
using System;

namespace JaldeMex.BrandIdentity.AboutBox
{
    public interface ISoftwareInfo
    {
        string ProductName { get; }

        string ProductVersion { get; }

        Uri ProductImageUri { get; set; }
    }
}
