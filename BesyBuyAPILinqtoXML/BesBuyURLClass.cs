namespace BesyBuyAPILinqtoXML
{
    /// <summary>
    /// This class is will handle all URLs used in this project.
    /// </summary>
    public class BesBuyURLClass
    {
        // the base url that will be used for every request
        string ApiKey => System.Configuration.ConfigurationManager.AppSettings["BestBuyApiKey"];
        /// <summary>
        /// Unlike BestBuyURLClass, these are private instance properties and no builder takes a
        /// page. Every query therefore gets "?&amp;apiKey=" and the server's default page. Decimal
        /// prices are interpolated with the current culture, so 99.5m becomes "99,5" where the
        /// comma is the decimal separator. Values go in unescaped, as in BestBuyURLClass.
        /// </summary>
        string BaseUrl => System.Configuration.ConfigurationManager.AppSettings["BestBuyBaseUrl"] ?? "http://api.remix.bestbuy.com/v1";

        /// <summary>
        /// Get products by manufacturer, sale price, and regular price
        /// </summary>
        /// <param name="manufacturer"></param>
        /// <param name="saleprice"></param>
        /// <param name="regularprice"></param>
        /// <returns></returns>
        public string GetProducts(string manufacturer, decimal saleprice, decimal regularprice)
            => $"{BaseUrl}/products(manufacturer={manufacturer}&salePrice>{saleprice}&regularPrice>{regularprice})?&apiKey={ApiKey}";

        /// <summary>
        /// Get products by manufacturer, sale price, regular price, zip code, and zip code radius.
        /// </summary>
        /// <param name="manufacturer"></param>
        /// <param name="saleprice"></param>
        /// <param name="regularprice"></param>
        /// <param name="zip"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        public string GetProductsInStore(string manufacturer, decimal saleprice, decimal regularprice, string zip, string radius)
            => $"{BaseUrl}/products(manufacturer={manufacturer}&salePrice>{saleprice}&regularPrice>{regularprice})+stores(area({zip},{radius}))?&apiKey={ApiKey}";

        /// <summary>
        /// Get product by specefic SKU
        /// </summary>
        /// <param name="SKU"></param>
        /// <returns></returns>
        public string GetProductBySku(string SKU) => $"{BaseUrl}/products(sku=" + SKU + ")?&apiKey=" + ApiKey;

        /// <summary>
        /// Get product by name
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public string GetProductByName(string Name) => $"{BaseUrl}/products(name=" + Name + ")?&apiKey=" + ApiKey;

        /// <summary>
        /// Get store by store ID
        /// </summary>
        /// <param name="StoreID"></param>
        /// <returns></returns>
        public string GetStoreById(string StoreID) => $"{BaseUrl}/stores(storeId=" + StoreID + ")?&apiKey=" + ApiKey;

        /// <summary>
        /// Get store by the 2 letter state reference
        /// </summary>
        /// <param name="TwoLetterState"></param>
        /// <returns></returns>
        public string GetStoreByState(string TwoLetterState) => $"{BaseUrl}/stores(region=" + TwoLetterState + ")?&apiKey=" + ApiKey;

        /// <summary>
        /// Get store by ZIP code and zip code search radius
        /// </summary>
        /// <param name="ZipCode"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        public string GetStoresByArea(string ZipCode, int radius) =>   $"{BaseUrl }/stores(area({ZipCode},{radius}))?&apiKey={ApiKey}";
    }
}
