// Stand-in for Prime31 Google billing: the store's description of one product.
namespace Prime31
{
    public class GoogleSkuInfo
    {
        readonly string productId;

        internal GoogleSkuInfo(string productId)
        {
            this.productId = productId;
        }

        public override string ToString()
        {
            return "GoogleSkuInfo: " + productId;
        }
    }
}
