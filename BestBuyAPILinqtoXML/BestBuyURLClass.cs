/*
 * Builds Best Buy API request URLs by concatenating a base address, a filter expression, paging
 * and the API key, with the address and key read from application settings.
 */
using System.Configuration;

namespace BestBuyAPILinqtoXML
{
    public class BestBuyURLClass
    {
        /// <summary>
        /// Read from appSettings on every access; with no BestBuyApiKey entry it is null, and the
        /// concatenations below append nothing after apiKey=.
        /// </summary>
        public static string ApiKey
        {            
            get { return ConfigurationManager.AppSettings["BestBuyApiKey"]; }
        }

        public static string BaseUrl
        {
            // Uses the configured BestBuyBaseUrl when present, otherwise the built-in default
            // address.
            get { return ConfigurationManager.AppSettings["BestBuyBaseUrl"] ?? "http://api.remix.bestbuy.com/v1"; }
        }

        public string GetProducts(string manufacturer, string saleprice, string regularprice, string page)
        {
            // Arguments are inserted unencoded, so callers must pass values that are already safe
            // inside a URL.
            return (BaseUrl
                + "/products(manufacturer=" + manufacturer + "&salePrice>" + saleprice + "&regularPrice>" + regularprice + ")?page="
                + page + "&apiKey=" + ApiKey);
        }              
        public string GetProductsInStore(string manufacturer, string saleprice, string regularprice, string zip, string radius, string page)
        {
            // Combines the product filter with a store area filter joined by "+", so results are
            // limited to products at stores within radius of zip.
            return (BaseUrl
                + "/products(manufacturer="+manufacturer+"&salePrice>"+saleprice+"&regularPrice>"+regularprice+")+stores(area("+zip+","+radius+"))?page=" 
                + page + "&apiKey=" + ApiKey);
        }
        public string GetProductBySku(string SKU)
        {
            return (BaseUrl
                + "/products(sku=" + SKU + ")?&apiKey="
                + ApiKey);
        }
        public string GetProductByName(string Name, string page)
        {
            return (BaseUrl
                + "/products(name=" + Name + ")?page=" + page + "&apiKey="
                + ApiKey);
        }
        public string GetStoreById(string StoreID, string page)
        {
            return (BaseUrl
                + "/stores(storeId=" + StoreID + ")?page="
                + page + "&apiKey=" + ApiKey);
        }
        public string GetStoreByState(string TwoLetterState, string page)
        {
            return (BaseUrl
                + "/stores(region=" + TwoLetterState + ")?Page="
                + page + "&apiKey=" + ApiKey);
        }
        public string GetStoresByArea(string page, string ZipCode, string radius)
        {
            // With page "1", ZipCode "55423" and radius "10" this yields BaseUrl +
            // "/stores(area(55423,10))?page=1&apiKey=" + ApiKey. Page comes first in the parameter
            // list but last in the URL.
            return (BaseUrl
                + "/stores(area(" + ZipCode + "," + radius + "))?page=" + page + "&apiKey=" + ApiKey);
        }
    }
}
