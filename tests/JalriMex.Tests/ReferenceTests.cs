/*
 * Runs RENREVANService.Instance's reference operations against rows that the static constructor
 * loads once from ReferenceTests.sql. The tests save, update, read and delete form references,
 * then save their attributes and parameters. They then read reference data narrowed by saved fixed
 * parameters, by XML parameters from the form, by selected ids and by a user's claims. A helper
 * builds each form reference with template and item ids derived from its own id, and each test
 * works on its own form reference id (rf-f1 to rf-f4).
 */
using System.Data;
using System.Linq;
using LORROVAN.Manager;
using LORROVAN.Model;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Reference definitions, form references with their attributes and parameters, and the reference
    /// data they read, through RENREVANService.Instance (db/450_lorrovan_references.sql).
    /// </summary>
    public class ReferenceTests
    {
        /// <summary>
        /// xUnit creates a test class instance before each test, so this runs before the first test
        /// of the class and the SQL file is executed once per test run.
        /// </summary>
        static ReferenceTests()
        {
            TestDatabase.ExecuteFile("ReferenceTests.sql");
        }

        /// <summary>
        /// For id "rf-f1" this gives template "rf-f1-t" and item "rf-f1-it", the keys that later
        /// reads look up. Has_DetailRef = 1 with DetailRefID "rf-r2" links the detail definition
        /// that the attribute and data tests read as level 1.
        /// </summary>
        static S1Ref_FormRefMain FormRef(string id, string refId)
        {
            return new S1Ref_FormRefMain { FormRefID = id, FormRefName = "选供应商", FormTemplateID = id + "-t", FormTemplateItemID = id + "-it", RefID = refId, Has_DetailRef = 1, DetailRefID = "rf-r2", ListOrder = 1 };
        }

        /// <summary>
        /// Keeps the table's row order, so the assertions also check the order in which the service
        /// returns rows.
        /// </summary>
        static string[] Ids(DataTable t)
        {
            return t.Rows.Cast<DataRow>().Select(r => (string)r["ID"]).ToArray();
        }

        [Fact]
        public void FormReferencesAreSavedReadAndDeleted()
        {
            // Creates the template item the form reference points at, so the read can fill
            // FormTemplateItemName from its DisplayName. REPLACE lets a rerun write the same key
            // without a duplicate-key error.
            TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, DisplayName) VALUES ('rf-f1-it', 'rf-f1-t', 'Supplier', '供应商')");
            // The filter on the "rf-" prefix keeps other definitions in the table from affecting
            // the expected list of three names.
            Assert.Equal(new[] { "供应商", "联系人", "受控供应商" }, RENREVANService.Instance.GetPS1Ref_RefDefine().Where(d => d.RefID.StartsWith("rf-")).Select(d => d.RefName));

            // The same call inserts a new id here and, on the second call with the same FormRefID,
            // updates it. Both calls return true.
            Assert.True(RENREVANService.Instance.PS1Ref_FormRefMainUpdate(FormRef("rf-f1", "rf-r1")));
            var changed = FormRef("rf-f1", "rf-r1");
            changed.FormRefName = "供应商参照";
            Assert.True(RENREVANService.Instance.PS1Ref_FormRefMainUpdate(changed));
            // Single also checks that the update left one row for the template, not two. RefName
            // is taken from definition rf-r1, and FormTemplateItemName from the item inserted
            // above.
            var read = RENREVANService.Instance.GetPS1Ref_FormRefMain("rf-f1-t").Single();
            Assert.Equal("供应商参照", read.FormRefName);
            Assert.Equal("供应商", read.RefName);
            Assert.Equal("供应商", read.FormTemplateItemName);
            Assert.Equal(1, read.Has_DetailRef);
            // This reads the form reference by its template item id, "rf-f1-it", and returns a
            // DataTable instead of model objects.
            Assert.Equal("rf-f1", RENREVANService.Instance.GetS1Ref_FormItemRefMain("rf-f1-it").Rows[0]["FormRefID"]);

            // An id longer than the table holds: the error comes back as an exception.
            Assert.ThrowsAny<System.Exception>(() => RENREVANService.Instance.PS1Ref_FormRefMainUpdate(new S1Ref_FormRefMain { FormRefID = new string('x', 40) }));

            // The ids are separated by semicolons. "rf-none" has no row, and the call still
            // returns true.
            Assert.True(RENREVANService.Instance.PS1Ref_FormRefMainDelete("rf-f1;rf-none"));
            Assert.Empty(RENREVANService.Instance.GetPS1Ref_FormRefMain("rf-f1-t"));
        }

        [Fact]
        public void AttributesAndParametersOfAFormReferenceAreSaved()
        {
            // The form reference must exist before attributes and parameters can be saved for it.
            RENREVANService.Instance.PS1Ref_FormRefMainUpdate(FormRef("rf-f2", "rf-r1"));
            var main = new[] { new S1Ref_FormRefAttr { FormRefID = "rf-f2", RefID = "rf-r1", RefAttrID = "SupName", FormTemplateItemID = "rf-f2-it", DataValueFld = "SupID", DispValueFld = "SupName", IsDisp = 1, ListOrder = 1 } };
            var detail = new[] { new S1Ref_FormRefAttr { FormRefID = "rf-f2", RefID = "rf-r2", RefAttrID = "ContactName", IsDisp = 1 } };
            // The main set belongs to definition rf-r1 and the detail set to rf-r2. One call saves
            // both sets and reports the outcome through success.
            Assert.True(RENREVANService.Instance.PS1Ref_FormRefAttrUpdate(main, detail).success);

            // Every column of the definition's table, the saved one with its settings.
            var all = RENREVANService.Instance.GetPS1Ref_FormRefAttr_AllRefAttr("rf-f2", "rf-r1").ToList();
            // all[1] is SupName, the attribute saved above. Its DataValueFld and IsDisp match what
            // was saved, while its RefAttrName comes from the definition.
            Assert.Equal(new[] { "SupID", "SupName", "SupCode", "PSupID", "OrgID" }, all.Select(a => a.RefAttrID));
            Assert.Equal("供应商名称", all[1].RefAttrName);
            Assert.Equal("SupID", all[1].DataValueFld);
            Assert.Equal(1, all[1].IsDisp);
            Assert.Equal("ContactName", RENREVANService.Instance.GetS1Ref_FormRefAttr("rf-f2", "rf-r2").Rows.Cast<DataRow>().Single()["RefAttrID"]);

            // A row the table refuses (an attribute with no name) leaves both sets as they were.
            var broken = new[] { new S1Ref_FormRefAttr { FormRefID = "rf-f2", RefID = "rf-r2", DataValueFld = "x" } };
            // The main set is changed before the failing save. The read below still showing
            // "SupName" shows that the main set was not written either.
            main[0].DispValueFld = "SupCode";
            Assert.False(RENREVANService.Instance.PS1Ref_FormRefAttrUpdate(main, broken).success);
            Assert.Equal("SupName", RENREVANService.Instance.GetS1Ref_FormRefAttr("rf-f2", "rf-r1").Rows[0]["DispValueFld"]);

            // The parameter is keyed by form reference, definition and parameter name. DispName is
            // stored along with the value.
            var parameter = new S1RefFormRefParameter { FormRefID = "rf-f2", RefID = "rf-r1", ParameterName = "OrgID", ParameterValue = "rf-o1", DispName = "组织" };
            Assert.True(RENREVANService.Instance.S1RefFormRefParameterUpdate(parameter).success);
            var parameters = RENREVANService.Instance.GetS1RefFormRefParameter("rf-f2", "rf-r1").ToList();
            Assert.Equal("rf-o1", parameters.Single().ParameterValue);
            Assert.Equal("组织", parameters.Single().DispName);
            // The detail definition's parameter, not saved yet, is listed from its FilterParameter.
            Assert.Null(RENREVANService.Instance.GetS1RefFormRefParameter("rf-f2", "rf-r2").Single(p => p.ParameterName == "SupID").ParameterValue);
        }

        [Fact]
        public void ReferenceDataIsReadFromTheDefinitionsTableWithItsFilters()
        {
            // With no parameters saved and no XML, the main read (level 0) of rf-r1 returns all
            // three suppliers.
            RENREVANService.Instance.PS1Ref_FormRefMainUpdate(FormRef("rf-f3", "rf-r1"));
            Assert.Equal(new[] { "rf-s1", "rf-s2", "rf-s3" }, Ids(RENREVANService.Instance.GetMainRefData("rf-f3", "rf-u1", 0, null)));

            // The form reference's fixed parameter, then the one the form sends.
            RENREVANService.Instance.S1RefFormRefParameterUpdate(new S1RefFormRefParameter { FormRefID = "rf-f3", RefID = "rf-r1", ParameterName = "OrgID", ParameterValue = "rf-o1" });
            // Level 1 reads the detail definition rf-r2, whose rows are the contacts rf-c1 and
            // rf-c2. The last two arguments are the form's XML and the selected ids.
            DataTable rows = RENREVANService.Instance.GetRefDataByRefDataID("rf-f3", "rf-u1", 1, null, null);
            Assert.Equal(new[] { "rf-c1", "rf-c2" }, Ids(rows));
            // With OrgID fixed to rf-o1, rf-s3 drops out of the main read. The result has exactly
            // two columns, ID and Name.
            rows = RENREVANService.Instance.GetMainRefData("rf-f3", "rf-u1", 0, null);
            Assert.Equal(new[] { "rf-s1", "rf-s2" }, Ids(rows));
            Assert.Equal("华建", rows.Rows[0]["Name"]);
            Assert.Equal(2, rows.Columns.Count);
            string xml = "<root><FormReferenceParameter><ParameterName>OrgID</ParameterName><ParameterValue>rf-o2</ParameterValue></FormReferenceParameter></root>";
            // The form's OrgID of rf-o2 takes the place of the fixed rf-o1. If both filters
            // applied, the result would be empty instead of rf-s3.
            Assert.Equal(new[] { "rf-s3" }, Ids(RENREVANService.Instance.GetMainRefData("rf-f3", "rf-u1", 0, xml)));
            xml = "<root><FormReferenceParameter><ParameterName>SupID</ParameterName><ParameterValue>rf-s1</ParameterValue></FormReferenceParameter></root>";
            // SupID from the form narrows the contacts to those of supplier rf-s1.
            Assert.Equal(new[] { "rf-c1" }, Ids(RENREVANService.Instance.GetRefDataByRefDataID("rf-f3", "rf-u1", 1, xml, null)));

            // Selected ids, with the tree columns.
            rows = RENREVANService.Instance.GetRefDataByRefDataID("rf-f3", "rf-u1", 0, null, "rf-s1,rf-s3");
            // Of the selected rf-s1 and rf-s3, only rf-s1 passes the fixed OrgID rf-o1 filter.
            // This mode also returns IsLowest and SupCode.
            Assert.Equal(new[] { "rf-s1" }, Ids(rows));
            Assert.Equal(0, System.Convert.ToInt32(rows.Rows[0]["IsLowest"]));
            Assert.Equal("01", rows.Rows[0]["SupCode"]);

            // A parameter that names no column of the table filters nothing.
            xml = "<root><P><ParameterName>1=1; DROP TABLE TestRefSupplier</ParameterName><ParameterValue>x</ParameterValue></P></root>";
            // Only the fixed rf-o1 filter still applies, which leaves rf-s1 and rf-s2.
            Assert.Equal(2, RENREVANService.Instance.GetMainRefData("rf-f3", "rf-u1", 0, xml).Rows.Count);
        }

        [Fact]
        public void ADefinitionWithDataRightsShowsAUserTheRowsItHoldsAClaimOn()
        {
            // rf-r3 is the third definition, "受控供应商", and it has data rights.
            RENREVANService.Instance.PS1Ref_FormRefMainUpdate(FormRef("rf-f4", "rf-r3"));
            // This claim gives user rf-u2 a right of 1 on resource rf-s3 under resource type
            // rf-r3.
            TestDatabase.Execute("REPLACE INTO CYClaim (ClaimID, IdentityType, IdentityID, ResourceTypeID, Resources, ClaimRight) VALUES ('rf-c1', 0, 'rf-u2', 'rf-r3', 'rf-s3', 1)");
            // User rf-u2 sees only the row the claim names. User rf-u3 has no claim and gets no
            // rows, not the whole table.
            Assert.Equal(new[] { "rf-s3" }, Ids(RENREVANService.Instance.GetMainRefData("rf-f4", "rf-u2", 0, null)));
            Assert.Empty(Ids(RENREVANService.Instance.GetMainRefData("rf-f4", "rf-u3", 0, null)));
        }
    }
}
