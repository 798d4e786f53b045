/*
 * Checks that Utility.Serializer writes a sequence as an XML declaration followed by a root
 * element, with one Org element per item in input order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using Xunit;

namespace JalriMex.Tests
{
    public class SerializerTests
    {
        [Fact]
        public void ListIsWrittenAsOneItemPerElementUnderRoot()
        {
            IEnumerable<CYOrg> orgs = new[]
            {
                new CYOrg { OrgID = "o1", OrgName = "总部", OrgSort = OrgNature.项目部 },
                new CYOrg { OrgID = "o2", OrgName = "分部", OrgSort = OrgNature.临时机构 }
            };

            string xml = BPM.DataAccess.Common.Utility.Serializer(orgs);

            Assert.StartsWith("<?xml version=\"1.0\"?>\r\n<root>", xml);
            var items = XDocument.Parse(xml).Root.Elements("Org").ToList();
            Assert.Equal(new[] { "o1", "o2" }, items.Select(i => (string)i.Element("OrgID")));
            // OrgSort, an enum, is written as its numeric value ("2" and "9" here), not as the
            // member name.
            Assert.Equal(new[] { "2", "9" }, items.Select(i => (string)i.Element("OrgSort")));
            Assert.Equal("总部", (string)items[0].Element("OrgName"));
        }
    }
}
