/*
 * Wire contracts describing a product. The older ProductInfo lacks a .NET version, and each type
 * converts from the other through PropertyCopy.
 */
using System;
using IXLAVO.Util;

namespace IXLAVO.AutoUpdate
{
  [Obsolete("This interface does not include the .NET Version")]
  public class ProductInfo
  {
    public ProductInfo(ProductInfoV3 productInfoV3)
    {
      // Only the properties both types share can carry over; DotNetVersion has no target here.
      PropertyCopy.Copy<ProductInfoV3, ProductInfo>(productInfoV3, this);
    }

    public ProductInfo()
    {
    }

    public string ProductName { get; set; }

    public string CustomerFacingProductName { get; set; }

    public string ProductVersion { get; set; }
  }

  public class ProductInfoV3
  {
    public ProductInfoV3(ProductInfo productInfo)
    {
      PropertyCopy.Copy<ProductInfo, ProductInfoV3>(productInfo, this);
      // ProductInfo has no DotNetVersion, so entry 47 of the string table supplies it.
      DotNetVersion = AutoUpdateInternal.StringTable.ReadString(47);
    }

    public ProductInfoV3()
    {
    }

    public string ProductName { get; set; }

    public string CustomerFacingProductName { get; set; }

    public string ProductVersion { get; set; }

    public string DotNetVersion { get; set; }
  }
}
