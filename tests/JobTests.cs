/*
 * Starts the StandIn server on the host and port taken from BestBuyURLClass.BaseUrl, then runs
 * each query through both URL builders. BestBuyURLClass takes string arguments and a page, while
 * BesBuyURLClass takes numeric prices and no page. The answers are parsed with the two
 * BestBuyDataClass types. Each test pins the exact skus or store ids that the served data yields,
 * and checks that the two builders agree on the first page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BestBuyApi;
using BesyBuyAPILinqtoXML;
using Xunit;

namespace BestBuyAPILinqtoXML.Tests
{
    /// <summary>
    /// xUnit builds this fixture once for JobTests, so the listener starts once. Its background
    /// thread keeps serving every test until the process exits.
    /// </summary>
    public class StandInFixture
    {
        public StandInFixture()
        {
            StandIn.Start(new Uri(BestBuyURLClass.BaseUrl).GetLeftPart(UriPartial.Authority) + "/");
        }
    }

    public class JobTests : IClassFixture<StandInFixture>
    {
        readonly BestBuyURLClass urls = new BestBuyURLClass();
        readonly BesBuyURLClass besUrls = new BesBuyURLClass();
        readonly BestBuyDataClass data = new BestBuyDataClass();
        readonly BesyBuyAPILinqtoXML.BestBuyDataClass storeData = new BesyBuyAPILinqtoXML.BestBuyDataClass();

        static string[] Skus(List<BestBuyProductStronglyTyped> products)
        {
            return products.Select(product => product.sku).ToArray();
        }

        static string[] Ids(List<BestBuyStoreStronglyTyped> stores)
        {
            return stores.Select(store => store.storeId).ToArray();
        }

        [Fact]
        public void ProductsByManufacturerAndMinimumPrices()
        {
            var products = data.ProductsParseData(urls.GetProducts("Sony", "100", "200", "1"));
            // The server returns two items per page and computes totalPages as (count + 1) / 2, so
            // pages "2" means three or four Sony products meet both price floors.
            Assert.Equal(new[] { "1000002", "1000001" }, Skus(products));
            Assert.Equal("2", products[0].pages);
            // besUrls adds no page parameter; the server then falls back to page 1, which is why
            // its result equals this first page.
            Assert.Equal(Skus(products), Skus(data.ProductsParseData(besUrls.GetProducts("Sony", 100, 200))));
        }

        [Fact]
        public void ProductBySku()
        {
            var product = Assert.Single(data.ProductsParseData(urls.GetProductBySku("1000003")));
            Assert.Equal("Sony Headphones", product.name);
            Assert.Equal(99.99m, product.salePrice);
            Assert.Equal("1000003", Assert.Single(data.ProductsParseData(besUrls.GetProductBySku("1000003"))).sku);
        }

        [Fact]
        public void ProductsByName()
        {
            var products = data.ProductsParseData(urls.GetProductByName("Sony*", "1"));
            // The server turns * into any run of characters and matches the whole name without
            // regard to case.
            Assert.Equal(new[] { "1000001", "1000003" }, Skus(products));
            // Three pages of two means five or six matches; page 2 below holds the third and
            // fourth.
            Assert.Equal("3", products[0].pages);
            Assert.Equal(Skus(products), Skus(data.ProductsParseData(besUrls.GetProductByName("Sony*"))));
            Assert.Equal(new[] { "1000002", "1000004" }, Skus(data.ProductsParseData(urls.GetProductByName("Sony*", "2"))));
        }

        [Fact]
        public void ProductsStockedNearZip()
        {
            var products = data.GetProductsInStore("Sony", "100", "200", "55423", "15", "1");
            var besProducts = data.ProductsParseData(besUrls.GetProductsInStore("Sony", 100, 200, "55423", "15"));
            // A product passes only if one of the store ids it lists belongs to a store within 15
            // miles of the coordinates recorded for 55423.
            Assert.Equal(new[] { "1000001", "1000005" }, Skus(besProducts));
            Assert.Equal(Skus(besProducts), Skus(products));
        }

        [Fact]
        public void StoresNearZip()
        {
            var stores = data.GetStoresByArea("1", "55423", "15");
            Assert.Equal(new[] { "281", "282" }, Ids(stores));
            Assert.Equal("1", stores[0].pages);
            // Assert.Equal on sequences compares element by element, so the order of the stores is
            // checked too.
            Assert.Equal(new[] { "55423-3900", "55401-1100" }, stores.Select(store => store.fullPostalCode));
            Assert.Equal(Ids(stores), Ids(storeData.ParseData(besUrls.GetStoresByArea("55423", 15))));
        }

        [Fact]
        public void StoreById()
        {
            var store = Assert.Single(storeData.ParseData(urls.GetStoreById("283", "1")));
            Assert.Equal("Rochester", store.city);
            Assert.Equal("283", Assert.Single(storeData.ParseData(besUrls.GetStoreById("283"))).storeId);
        }

        [Fact]
        public void StoresOfAStatePageByPage()
        {
            var firstPage = storeData.ParseData(urls.GetStoreByState("MN", "1"));
            Assert.Equal(new[] { "281", "282" }, Ids(firstPage));
            Assert.Equal(new[] { "283" }, Ids(storeData.ParseData(urls.GetStoreByState("MN", "2"))));
            Assert.Equal(Ids(firstPage), Ids(storeData.ParseData(besUrls.GetStoreByState("MN"))));
        }

        [Fact]
        public void NothingInRangeThrowsBadUrl()
        {
            // No store in the served data lies within 10 miles of 99501, so both lists come back
            // empty. Each method then throws a plain Exception with the message "Bad Url".
            Assert.Equal("Bad Url", Assert.Throws<Exception>(() => data.GetStoresByArea("1", "99501", "10")).Message);
            Assert.Equal("Bad Url", Assert.Throws<Exception>(() => data.GetProductsInStore("Sony", "100", "200", "99501", "10", "1")).Message);
        }
    }
}
