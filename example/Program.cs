/*
 * Runs one query of each kind against the Best Buy API and prints what comes back. BestBuyURLClass
 * builds the URLs, the BestBuyDataClass of this namespace parses products, and the one in
 * BesyBuyAPILinqtoXML parses stores.
 */
using System;
using System.Collections.Generic;

namespace BestBuyAPILinqtoXML.Example
{
    class Program
    {
        static void Main()
        {
            var urls = new BestBuyURLClass();
            var data = new BestBuyDataClass();
            // This class shares its name with the type of data; its ParseData reads store lists.
            var storeData = new BesyBuyAPILinqtoXML.BestBuyDataClass();
            Print("Sony products on sale over 100, regular over 200, page 1", data.ProductsParseData(urls.GetProducts("Sony", "100", "200", "1")));
            Print("Product with SKU 1000003", data.ProductsParseData(urls.GetProductBySku("1000003")));
            Print("Products named Sony*, page 2", data.ProductsParseData(urls.GetProductByName("Sony*", "2")));
            // GetProductsInStore and GetStoresByArea take the query terms rather than a URL. The
            // page comes last here but first in GetStoresByArea. Nothing here catches exceptions,
            // so one failing query ends the run.
            Print("Those Sony products stocked within 15 miles of 55423, page 1", data.GetProductsInStore("Sony", "100", "200", "55423", "15", "1"));
            Print("Stores within 15 miles of 55423, page 1", data.GetStoresByArea("1", "55423", "15"));
            Print("Store 283", storeData.ParseData(urls.GetStoreById("283", "1")));
            Print("Stores in MN, page 2", storeData.ParseData(urls.GetStoreByState("MN", "2")));
        }

        /// <summary>
        /// Print is overloaded on the list element type, so each call picks the product or store
        /// layout at compile time.
        /// </summary>
        static void Print(string title, List<BestBuyProductStronglyTyped> products)
        {
            Console.WriteLine(title);
            foreach (var product in products)
            {
                Console.WriteLine($"    {product.sku} {product.name}: {product.salePrice} (regular {product.regularPrice})");
            }
        }

        static void Print(string title, List<BestBuyStoreStronglyTyped> stores)
        {
            Console.WriteLine(title);
            foreach (var store in stores)
            {
                Console.WriteLine($"    {store.storeId} {store.name}, {store.address}, {store.city} {store.region} {store.fullPostalCode}");
            }
        }
    }
}
