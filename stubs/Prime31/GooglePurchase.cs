// Stand-in for Prime31 Google billing: a purchase the store reports (never made here: billing answers unpaid).
namespace Prime31
{
    public class GooglePurchase
    {
        public string productId { get; }

        internal GooglePurchase(string productId)
        {
            this.productId = productId;
        }

        public override string ToString()
        {
            return "GooglePurchase: " + productId;
        }
    }
}
