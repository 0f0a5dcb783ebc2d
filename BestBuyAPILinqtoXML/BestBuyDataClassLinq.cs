/*
 * Loads Best Buy API XML responses with LINQ to XML and turns product and store elements into
 * strongly typed objects. ProductsParseData takes a ready URL. The other two methods first ask a
 * BestBuyURLClass instance for the query URL and then load it. Each projection copies the response
 * root's totalPages attribute onto every item. Failures are rethrown as new exceptions with fixed
 * messages. An empty result gives null from ProductsParseData but an exception from the other two
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BestBuyAPILinqtoXML
{
    public class BestBuyDataClass
    {
        /// <summary>
        /// Builds a fresh BestBuyURLClass on every access; that class keeps no instance state,
        /// since its settings are static properties read from configuration each time.
        /// </summary>
        public BestBuyURLClass bu
        {
            get
            {
                return new BestBuyURLClass();
            }
        }
        public List<BestBuyProductStronglyTyped> ProductsParseData(string URL)
        {
            try
            {
                // XDocument.Load accepts a file path or URI, so URL must be a complete request,
                // such as one built by BestBuyURLClass.GetProducts.
                var myElement = XDocument.Load(URL);
                // The query is deferred, so nothing is read from the elements until Count() below
                // runs it. That is why conversion errors still land in this try block. Products
                // are sorted by their name text, and a missing name sorts as null.
                IEnumerable<BestBuyProductStronglyTyped> bestBuyResults =
                     from productElement in myElement.Descendants("product").OrderBy((productElement) => (string)productElement.Element("name"))
                     select new BestBuyProductStronglyTyped()
                     {
                         // Read from the document root, so every product carries the same total
                         // page count; a missing attribute gives null rather than an error.
                         pages = (string)myElement.Root.Attribute("totalPages"),
                         sku = (string)productElement.Element("sku"),
                         productId = (string)productElement.Element("productId"),
                         regularPrice = (decimal)productElement.Element("regularPrice"),
                         salePrice = (decimal)productElement.Element("salePrice"),
                         url = (string)productElement.Element("url"),
                         addToCartUrl = (string)productElement.Element("addToCartUrl"),
                         image = (string)productElement.Element("image"),
                         largeFrontImage = (string)productElement.Element("largeFrontImage"),
                         mediumImage = (string)productElement.Element("mediumImage"),
                         thumbnailImage = (string)productElement.Element("thumbnailImage"),                         
                         largeImage = (string)productElement.Element("largeImage"),
                         longDescription = (string)productElement.Element("longDescription"),
                         name = (string)productElement.Element("name")
                     };
                // Count() enumerates the query once and ToList() enumerates it again, so the
                // projection runs twice for a non-empty result.
                if (bestBuyResults.Count() > 0)
                    return bestBuyResults.ToList();
                // An empty result gives callers null here, not an empty list.
                return null;
            }
            catch (StackOverflowException)
            {
                throw new Exception("I am sorry, but your query is too vague. Please specify more specific information, such as a higher regular or sale price.");
            }
            catch (FormatException)
            {
                // Reached when a regularPrice or salePrice value cannot be parsed while Count() or
                // ToList() enumerates the query.
                throw new Exception("This is a formatting exception with your data. Please ensure that you're inserting a price, in decimal format, for sale price and regular price.");                
            }
            catch (Exception)
            {
                // Catches everything else, including a failed load or a missing price element.
                throw new Exception("There is an issue parsing the XML. Please ensure that you used the write method and the correct URL.");
            }
        }
        public List<BestBuyStoreStronglyTyped> GetStoresByArea(string page, string ZipCode, string radius)
        {
            try
            {
                // XElement.Load returns the root element itself, so totalPages is read directly
                // from myElement rather than through Root.
                var myElement = XElement.Load(bu.GetStoresByArea(page, ZipCode, radius));
                IEnumerable<BestBuyStoreStronglyTyped> bestBuyResults =
                    from storeElement in myElement.Descendants("store")
                    select new BestBuyStoreStronglyTyped()
                    {
                        pages = (string)myElement.Attribute("totalPages"),
                        storeId = (string)storeElement.Element("storeId"),
                        name = (string)storeElement.Element("name"),
                        address = (string)storeElement.Element("address"),
                        city = (string)storeElement.Element("city"),
                        region = (string)storeElement.Element("region"),
                        fullPostalCode = (string)storeElement.Element("fullPostalCode"),
                        lat = (string)storeElement.Element("lat"),
                        lng = (string)storeElement.Element("lng"),
                        phone = (string)storeElement.Element("phone"),
                        hours = (string)storeElement.Element("hours")
                    };
                if (bestBuyResults.Count() > 0)
                {
                    return bestBuyResults.ToList();
                }
                else
                {
                    // This is thrown inside the try, so the catch below replaces it; callers see
                    // "Bad Url" for an empty result as well.
                    throw new Exception("Data is null!");
                }
            }
            catch (Exception)
            {
                throw new Exception("Bad Url");
            }

           
        }
        public List<BestBuyProductStronglyTyped> GetProductsInStore(string manufacturer, string saleprice, string regularprice, string zip, string radius, string page)
        {
            try
            {
                // Unlike ProductsParseData, results keep document order, with no sort by name.
                var myElement = XElement.Load(bu.GetProductsInStore(manufacturer, saleprice, regularprice, zip, radius, page));
                IEnumerable<BestBuyProductStronglyTyped> bestBuyResults =
                    from productElement in myElement.Descendants("product")
                    select new BestBuyProductStronglyTyped()
                    {
                        pages = (string)myElement.Attribute("totalPages"),
                        sku = (string)productElement.Element("sku"),
                        productId = (string)productElement.Element("productId"),
                        regularPrice = (decimal)productElement.Element("regularPrice"),
                        salePrice = (decimal)productElement.Element("salePrice"),
                        url = (string)productElement.Element("url"),
                        addToCartUrl = (string)productElement.Element("addToCartUrl"),
                        image = (string)productElement.Element("image"),
                        largeFrontImage = (string)productElement.Element("largeFrontImage"),
                        mediumImage = (string)productElement.Element("mediumImage"),
                        thumbnailImage = (string)productElement.Element("thumbnailImage"),
                        largeImage = (string)productElement.Element("largeImage"),
                        longDescription = (string)productElement.Element("longDescription"),
                        name = (string)productElement.Element("name")
                    };
                if (bestBuyResults.Count() > 0)
                {
                    return bestBuyResults.ToList();
                }
                else
                {
                    throw new Exception("Data is null!");
                }
            }
            catch (Exception)
            {
                // Every failure, including unparseable prices, a failed load and the empty case,
                // surfaces as this one message.
                throw new Exception("Bad Url");
            }


        }
    }
   }
