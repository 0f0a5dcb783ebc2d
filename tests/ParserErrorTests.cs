/*
 * Feeds the product and store parsers hand-written XML through temporary files, checking their
 * empty-result and error behaviour without any server.
 */
using System;
using System.IO;
using Xunit;

namespace BestBuyAPILinqtoXML.Tests
{
    public class ParserErrorTests
    {
        static string WriteXml(string xml)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void ProductsParseDataGivesNullWhenNoProduct()
        {
            // A products element with no product child yields null, not an empty list.
            Assert.Null(new BestBuyDataClass().ProductsParseData(WriteXml("<products totalPages=\"0\" />")));
        }

        [Theory]
        [InlineData("<products><product><regularPrice>cheap</regularPrice></product></products>", "formatting exception")]
        [InlineData(null, "issue parsing the XML")]
        public void ProductsParseDataNamesTheFault(string xml, string message)
        {
            // A null case means a path to no file, reported as an XML parsing issue; a non-numeric
            // price reports a formatting exception.
            var path = xml == null ? "no-such-file.xml" : WriteXml(xml);
            var error = Assert.Throws<Exception>(() => new BestBuyDataClass().ProductsParseData(path));
            Assert.Contains(message, error.Message);
        }

        [Fact]
        public void ParseDataThrowsBadUrlWhenNoStore()
        {
            // Unlike ProductsParseData, the store parser throws "Bad Url" on an empty list instead
            // of returning null.
            var error = Assert.Throws<Exception>(() => new BesyBuyAPILinqtoXML.BestBuyDataClass().ParseData(WriteXml("<stores />")));
            Assert.Equal("Bad Url", error.Message);
        }
    }
}
