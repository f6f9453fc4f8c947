/*
 * Unit tests of the library's helper methods that need no database: reformatting dates, building
 * parameter hashtables, comma lists and bulk-update XML, XML serialization in both directions,
 * enum display strings, a temperature conversion, telephone formatting and code lookups. Some
 * lookups read static fields such as CDACommon.Prt_Age that the tests set, so the assembly
 * attribute turns off parallel runs for every test class in the assembly.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using CCD;
using CCD.DAL;
using Xunit;

// The library keeps state in statics (CDACommon.Prt_Age, FreeText.prt_FreeText): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CCD.Tests
{
    // Jobs 15 and 16: plain helpers and code lookups.
    public class HelperTests
    {
        [Fact]
        public void DatesAreTurnedIntoCdaForm()
        {
            // Month and day are padded to two digits; an input without the separator, as on the
            // next line, gives "".
            Assert.Equal("01/08/1981", DBOperation.fn_Dateformat("1/8/1981", '/'));
            Assert.Equal("", DBOperation.fn_Dateformat("19810108", '/'));
            // Despite the long name, the result is only CCYYMMDD, and both M/d/yyyy and yyyy-M-d
            // inputs are accepted.
            Assert.Equal("19810108", DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM("1/8/1981"));
            Assert.Equal("20200105", DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM("2020-01-05"));
            Assert.Equal("20200105", DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM("2020-1-5"));
            Assert.Equal("", DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(""));
        }

        [Fact]
        public void HashTablesListsAndBulkXmlAreBuiltFromValues()
        {
            // None of these helpers opens a connection, so any connection string works.
            DBOperation dbo = new DBOperation("unused");
            Hashtable args = dbo.CreateHashTable(new[] { "@a", "@b" }, new[] { "1", "" });
            Assert.Equal("1", args["@a"]);
            // Empty values become DBNull.Value, so they are sent to SQL as NULL.
            Assert.Equal(DBNull.Value, args["@b"]);
            // Unequal name and value counts throw exactly System.Exception, because Assert.Throws
            // does not accept derived types.
            Assert.Throws<Exception>(() => dbo.CreateHashTable(new[] { "@a" }, new[] { "1", "2" }));
            // The ArrayList overload keeps a null value as an entry, so both keys are present.
            Assert.Equal(2, dbo.CreateHashTable(new[] { "@a", "@b" }, new ArrayList { 1, null }).Count);

            DataTable dt = new DataTable("Row");
            dt.Columns.Add("id");
            dt.Rows.Add("3");
            dt.Rows.Add("7");
            // Values are joined with bare commas, without spaces or quotes.
            Assert.Equal("3,7", dbo.GetCommaSeparatedValuesForSql(dt, "id"));
            Assert.Equal("", dbo.GetCommaSeparatedValuesForSql(new DataTable(), "id"));
            Assert.StartsWith("<UpdateRoot>", dbo.GetXmlForBulkUpdate(dt));
        }

        [Fact]
        public void CdaObjectsGoToDataSetsAndBackFromFiles()
        {
            II id = new II { root = "2.16.840.1.113883.19", extension = "42" };
            DataSet ds = DBOperation.SerializeToDataSet(id);
            Assert.Equal("42", ds.Tables[0].Rows[0]["extension"]);
            // Serializing null gives a DataSet with no tables instead of throwing.
            Assert.Empty(DBOperation.SerializeToDataSet(null).Tables);

            string path = Path.GetTempFileName();
            // The file is written with XmlSerializer so Deserialize reads the same format back.
            using (StreamWriter w = new StreamWriter(path))
                new System.Xml.Serialization.XmlSerializer(typeof(II)).Serialize(w, id);
            Assert.Equal("42", DBOperation.Deserialize<II>(path).extension);
            File.Delete(path);
        }

        [Fact]
        public void EnumStringValuesAndUnitConversions()
        {
            Assert.Equal("Vital Sign", CDADocCreation.CCD.VitalSign.GetccdStringValue());
            Assert.Null(CDADocCreation.CCD.Medication.GetccdStringValue());
            // (212 − 32) × 5 / 9 = 100, compared to six decimal places.
            Assert.Equal(100, CDAApIMethods.FahrenheitToCelsius("212"), 6);
            // Text that is not a number surfaces as the parse FormatException.
            Assert.Throws<FormatException>(() => CDAApIMethods.FahrenheitToCelsius("hot"));
        }

        [Fact]
        public void TelephonesNeedTenDigits()
        {
            // Ten digits are split as 3-3-4 after a +1 prefix; nine digits or null give an empty
            // string.
            Assert.Equal("tel:+1(555)-123-4567", CDACommon.CreateTelephone("5551234567"));
            Assert.Equal("", CDACommon.CreateTelephone("555123456"));
            Assert.Equal("", CDACommon.CreateTelephone(null));
        }

        [Fact]
        public void CodeLookupsFollowTheirTables()
        {
            Assert.Equal("2.16.840.1.113883.6.1", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC));
            Assert.Equal("413322009", CDACommon.FetchProblemStatusCode(CDACommon.FetchProblemStatus("Resolved")));
            // Status names are matched case-sensitively, so "resolved" finds no code.
            Assert.Equal("", CDACommon.FetchProblemStatusCode(CDACommon.FetchProblemStatus("resolved")));
            Assert.Equal("12", CDACommon.FetchDrugPeriodValue("BID"));
            Assert.Equal("ABOVE HIGH NORMAL", CDACommon.FetchLabAbnormalFlags("H"));
            Assert.Equal("395124008", CDACommon.FetchResultTYpeCode(CDACommon.FetchResultTypeNameOnResultCode("VI")));

            // Prt_Age is static and decides which BMI code is used: age 21 gets 39156-5, while age
            // 20 or under gets the percentile code 59576-9.
            CDACommon.Prt_Age = "21";
            Assert.Equal("39156-5", CDACommon.FetchVitalSignCode("BMI"));
            CDACommon.Prt_Age = "20";
            Assert.Equal("59576-9", CDACommon.FetchVitalSignCode("BMI"));
        }
    }
}
