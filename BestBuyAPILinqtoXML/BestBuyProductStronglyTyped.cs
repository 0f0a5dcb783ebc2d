/*
 * Carries one product from a Best Buy API products response as settable properties. The example
 * prints it, and the tests compare products by sku, name and salePrice.
 */
namespace BestBuyAPILinqtoXML
{
    public class BestBuyProductStronglyTyped
    {
        public string pages { get; set; }
        public string sku { get; set; }
        public string productId { get; set; }
        /// <summary>
        /// Prices are decimal, unlike every other field, which is a string.
        /// </summary>
        public decimal regularPrice { get; set; }
        public decimal salePrice { get; set; }
        public string url { get; set; }
        public string addToCartUrl { get; set; }
        public string image { get; set; }
        public string largeFrontImage { get; set; }
        public string mediumImage { get; set; }
        public string thumbnailImage { get; set; }
        public string largeImage { get; set; }
        public string longDescription { get; set; }
        public string name { get; set; }
    }
}
