using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using BestBuyAPILinqtoXML;

namespace BesyBuyAPILinqtoXML
{
    /// <summary>
    /// Parses any store response, but unlike BestBuyAPILinqtoXML.BestBuyDataClass it never sets
    /// pages.
    /// </summary>
    public class BestBuyDataClass
    {
        public List<BestBuyStoreStronglyTyped> ParseData(string URL)
        {
            try
            {
                // DtdProcessing.Ignore skips a DOCTYPE in the response rather than throwing, as
                // the default Prohibit would.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                XElement storesXML;
                // XElement.Load reads the whole document before the reader is disposed.
                using (XmlReader reader = XmlReader.Create(URL, settings))
                {
                    storesXML = XElement.Load(reader);
                }

                // Serializtion Code. You are serializing the data from the XML
                // file into a strongly typed BestBuy object.
                var stores = storesXML.Descendants("store")
                    .Select(storeElement => new BestBuyStoreStronglyTyped()
                    {
                        // these descendents need to be strongly typed to match the API results.
                        // this appears to be the most dependable way to make sure all nodes are handled their
                        // the correct type.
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
                    });

                // Count() and ToList() each enumerate the deferred query, both inside the try. An
                // empty list throws, and the handler turns that and every other failure into "Bad
                // Url".
                if(stores.Count() > 0)
                {
                    return stores.ToList();
                }
                else
                {
                    throw new Exception("Data is null!");
                }
            }
            catch(Exception)
            {
                throw new Exception("Bad Url");
            }
        }
    }
}
