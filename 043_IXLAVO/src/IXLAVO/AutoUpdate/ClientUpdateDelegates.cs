/*
 * Declares a callback type that turns client product info into an update response.
 */
namespace IXLAVO.AutoUpdate
{
    public delegate UpdateRequestResponseV3 IsUpdateRequiredCallback(ProductInfoV3 productInfo);
}
