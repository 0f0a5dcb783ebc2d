using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using BestBuyAPILinqtoXML;

namespace BesyBuyAPILinqtoXML
{
    public class BestBuyDataClass
    {
        public List<BestBuyStoreStronglyTyped> ParseData(string URL)
        {
            try
            {
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                XElement productsXML;
                using (XmlReader reader = XmlReader.Create(URL, settings))
                {
                    productsXML = XElement.Load(reader);
                }

                // Serializtion Code. You are serializing the data from the XML
                // file into a strongly typed BestBuy object.
                var products = productsXML.Descendants("store")
                    .Select(productElement => new BestBuyStoreStronglyTyped()
                    {
                        // these descendents need to be strongly typed to match the API results.
                        // this appears to be the most dependable way to make sure all nodes are handled their
                        // the correct type.
                         storeId = (string)productElement.Element("storeId"),
                         name = (string)productElement.Element("name"),
                         address = (string)productElement.Element("address"),
                         city = (string)productElement.Element("city"),
                         region = (string)productElement.Element("region"),
                         fullPostalCode = (string)productElement.Element("fullPostalCode"),
                         lat = (string)productElement.Element("lat"),
                         lng = (string)productElement.Element("lng"),
                         phone = (string)productElement.Element("phone"),
                         hours = (string)productElement.Element("hours")
                    });

                if(products.Count() > 0)
                {
                    var prod = products.ToList<BestBuyStoreStronglyTyped>();
                    return prod;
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
