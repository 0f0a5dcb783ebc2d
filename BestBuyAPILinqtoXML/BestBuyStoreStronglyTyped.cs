/*
 * Carries one store from a Best Buy API stores response; all fields, coordinates included, are
 * strings, and the tests compare stores by storeId, city and fullPostalCode.
 */
namespace BestBuyAPILinqtoXML
{
    public class BestBuyStoreStronglyTyped
    {
        public string pages { get; set; }
        public string storeId { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string region { get; set; }
        public string fullPostalCode { get; set; }
        public string lat { get; set; }
        public string lng { get; set; }
        public string phone { get; set; }
        public string hours { get; set; }
    }
}
