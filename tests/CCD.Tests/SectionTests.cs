/*
 * Tests that build whole CDA documents from sections served by the CCD API fixture, and check each
 * section's narrative text and coded entries in the HL7 v3 namespace. Document generates the XML
 * through CDACommon and validates it through CdaDocumentTests.AssertValid before any content is
 * checked, and Section then finds a section by its exact title. Other tests call CDADocCreation's
 * entry and narrative builders directly on small tables built with CdaDocumentTests.Rows, to check
 * that each row keeps its own data. FreeText.prt_FreeText is static and is set here, which is one
 * reason tests run one at a time.
 */
using System.Data;
using System.Linq;
using System.Xml.Linq;
using CCD;
using CCD.DAL;
using Xunit;

namespace CCD.Tests
{
    // Job 3: each section of a generated document carries the patient's rows from the CCD web
    // service stand-in (stubs/ccd-api), or the "no information" form when there are none.
    public class SectionTests : IClassFixture<CcdApiFixture>
    {
        /// <summary>
        /// All CDA elements sit in this namespace, so every element lookup has to be qualified with
        /// it.
        /// </summary>
        static readonly XNamespace V = "urn:hl7-org:v3";

        /// <summary>
        /// Taking the fixture makes xUnit start the API for this class; the instance itself is not
        /// needed afterwards.
        /// </summary>
        public SectionTests(CcdApiFixture api)
        {
        }

        /// <summary>
        /// CDACommon gets no connection string because section data comes from the API; GenerateCCD
        /// returns an array, and the first element is the document XML.
        /// </summary>
        static string Document(string patID, bool freeText, bool referral, DataTable sections)
        {
            string xml = new CDACommon(null).GenerateCCD("CLA", "CLA001", "Clinical", "PR01", patID, "Patient " + patID, "001", null, "01/01/2023", "06/30/2024",
                sections, "Portal", "tester", "C1", "06/30/2024", false, "", referral, freeText)[0];
            // Schema validation runs before the XML is handed to any content assertion.
            CdaDocumentTests.AssertValid(xml);
            return xml;
        }

        static XElement Section(string xml, string title)
        {
            // Single means exactly one section must have this title; a missing or repeated title
            // throws.
            return XDocument.Parse(xml).Descendants(V + "section").Single(s => (string)s.Element(V + "title") == title);
        }

        [Fact]
        public void EverySectionCarriesThePatientsOwnData()
        {
            // All sections set up for this clinic and practice are requested, so every section is
            // generated for P1001.
            DataTable all = new CDAApIMethods(null, "Clinical", "Portal", "01/01/2023", "06/30/2024", "C1", "06/30/2024", "tester").GetAllSections("CLA", "CLA001", "Clinical");
            string xml = Document("P1001", false, false, all);
            // Section title, a value of P1001's rows in its narrative and one in its coded entries
            // (null where the section writes no row data into entries).
            string[][] expected =
            {
                new[] { "History of Medication Use", "Zestril", "314076" },
                new[] { "Problem List", "Essential hypertension", "59621000" },
                new[] { "Allergies And Adverse Reactions", "Penicillin G", "7980" },
                new[] { "Relevant Diagnostic Tests/Laboratory Data Narrative", "Glucose, serum", "2345-7" },
                new[] { "Vital Signs", "69.85", "value=\"69.85\" unit=\"kg\"" },
                new[] { "History of immunization Narrative", "FLU-QF-2310", "FLU-QF-2310" },
                new[] { "Social History", "Never smoked tobacco", "266919005" },
                new[] { "Functional Status", "Walks with a cane", "Walks with a cane" },
                new[] { "Cognitive Status", "memory lapses", "memory lapses" },
                new[] { "Chief Complaints", "Increased thirst", null },
                new[] { "Plan of Treatment", "Diabetes follow-up and HbA1c review", "57698-3" },
                new[] { "History of Procedures", "Diabetic foot examination", "401191002" },
                new[] { "Encounter Diagnoses", "Type 2 diabetes mellitus without complication", "313436004" },
                new[] { "Clinical Instructions", "Check blood glucose", "Check blood glucose" },
                new[] { "Referral", "Ophthalmology referral", "20240108" },
                new[] { "Patient Decision Aids", "Medication Choice cards", "Medication Choice cards" },
                new[] { "Future scheduled tests", "Colonoscopy", "Colonoscopy" },
                new[] { "Diagnostic Test Pending", "Microalbumin", "Microalbumin" },
                new[] { "Medications Administered During Visit", "ibuprofen 200 MG Oral Tablet", "310965" },
                new[] { "Medications Administered During Visit", "Clinic-compounded lidocaine foot soak", "displayName=\"Clinic-compounded lidocaine foot soak\"" },
                new[] { "Goals", "HbA1c below 7 percent", "HbA1c below 7 percent" },
                new[] { "Health Concerns Document", "diabetic foot ulcer", null },
                new[] { "Assessments", "suboptimally controlled", null },
                new[] { "Medical Equipment", "BLC200461H", "BLC200461H" },
                new[] { "Lab Test", "Hemoglobin A1c (LOINC 4548-4)", null },
                new[] { "Diagnostic Imaging Report", "mild cardiomegaly", "20240422" },
                new[] { "Notes", "more energy since starting metformin", "11506-3" },
            };
            // The narrative is searched as plain text, while entries are joined as serialized XML
            // so that attribute text such as value="69.85" unit="kg" can be matched.
            foreach (string[] e in expected)
            {
                XElement section = Section(xml, e[0]);
                Assert.Contains(e[1], section.Element(V + "text").Value);
                if (e[2] != null)
                    Assert.Contains(e[2], string.Concat(section.Elements(V + "entry")));
            }
            // Medications that are taken and an implanted device are not negated.
            Assert.DoesNotContain("negationInd=\"true\"", xml);
        }

        [Fact]
        public void FreeTextIsAddedOnlyWhenAllowed()
        {
            // The section table holds just these three sections, which keeps the document small.
            DataTable sections = ApiTests.Sections("Allergy", "Procedures", "Diagnostic Imaging Report");
            string free = Document("P1001", true, false, sections);
            Assert.Contains("Hives reported after a penicillin course", Section(free, "Allergies And Adverse Reactions").Element(V + "text").Value);
            Assert.Contains("Callus on the left fifth toe pared", Section(free, "History of Procedures").Element(V + "text").Value);
            Assert.Contains("Previous chest film from 2019", Section(free, "Diagnostic Imaging Report").Element(V + "text").Value);
            // With no free text found (P1002), an empty plan of care and a missing UDI table keep their message.
            CDADocCreation c = new CDADocCreation("unused") { Prt_CPID = "CLA001", Prt_PatientID = "P1002", Prt_ProviderID = "PR01", IsPlanofCare = true, ISUDI = true };
            // The API object is needed by CreateTextOnSectionName even though the tables passed in
            // are empty or null.
            CDAApIMethods api = new CDAApIMethods(null, "Clinical", "Portal", "01/01/2023", "06/30/2024", "C1", "06/30/2024", "tester");
            // This flag is static and is read by the text builder, so it has to be set before the
            // two calls below.
            FreeText.prt_FreeText = true;
            // An empty plan-of-care table gives the message as the first content item, not a
            // table.
            Assert.Equal("No Plan of Care", ((StrucDocContent)c.CreateTextOnSectionName(CDACommon.SectionName.Planofcare, new DataTable(), null, "", api).Items[0]).Text[0]);
            // A null table is handled as well: UDI falls back to "No Information.".
            Assert.Equal("No Information.", ((StrucDocContent)c.CreateTextOnSectionName(CDACommon.SectionName.UDI, null, null, "", api).Items[0]).Text[0]);
            // With free text off, the same sections still carry the API data, but the document has
            // no FreeText content.
            string plain = Document("P1001", false, false, sections);
            Assert.Contains("Penicillin G", plain);
            Assert.DoesNotContain("FreeText", plain);
        }

        [Fact]
        public void ReferralSectionsWithoutRowsShowNoInformation()
        {
            // The referral flag is on and P1002 has no rows for these sections, so each one falls
            // back to its no-data form.
            string xml = Document("P1002", false, true, ApiTests.Sections("Reason for Referral", "UDI", "Diagnostic Imaging Report", "Patient Decision Aids", "Medications Administered"));
            XElement root = XDocument.Parse(xml).Root;
            // Referral mode changes the document code and template id and adds an
            // informationRecipient element.
            Assert.Equal("57133-1", (string)root.Element(V + "code").Attribute("code"));
            Assert.Contains(root.Elements(V + "templateId"), t => (string)t.Attribute("root") == "2.16.840.1.113883.10.20.22.1.14");
            Assert.NotNull(root.Element(V + "informationRecipient"));
            // Each entry gives the title, the exact narrative text and the nullFlavor expected on
            // the section, where null means the attribute is absent.
            foreach (string[] e in new[] { new[] { "Referral", "No information", "NI" }, new[] { "Medical Equipment", "No Implanted devices.", "NI" },
                new[] { "Diagnostic Imaging Report", "No Information", "NI" }, new[] { "Patient Decision Aids", "No Patient Decision Aids", null },
                new[] { "Medications Administered During Visit", "No Medication Administered", null } })
            {
                XElement section = Section(xml, e[0]);
                Assert.Equal(e[1], section.Element(V + "text").Value);
                Assert.Equal(e[2], (string)section.Attribute("nullFlavor"));
            }
        }

        [Fact]
        public void VitalsOfAPatientAgedTwentyOrUnderCarryTheBmiPercentileInConvertedUnits()
        {
            // P1003 is 14: 160.7 cm, 110 lb, BMI 19.3 (percentile 62), O2 98-99 %, 100.4 F; the next day 5'3".
            string xml = Document("P1003", false, false, ApiTests.Sections("Vital Sign", "Results"));
            // P1003's age is at most 20, so the narrative carries a BMI Percentile row instead of
            // an adult BMI.
            XElement vitals = Section(xml, "Vital Signs");
            Assert.Contains("BMI Percentile", vitals.Element(V + "text").Value);
            XElement[] observations = vitals.Descendants(V + "observation").ToArray();
            // Each observation is reduced to "code value unit" in document order, so both the
            // order and the converted values are checked.
            string[] values = observations.Select(o => (string)o.Element(V + "code").Attribute("code") + " " + (string)o.Element(V + "value").Attribute("value") + " " + (string)o.Element(V + "value").Attribute("unit")).ToArray();
            // Worked conversions: 110 lb × 0.4536 ≈ 49.9 kg; (100.4 − 32) × 5 / 9 = 38 Cel; 5 ft 3
            // in = 63 in × 2.54 = 160.02 cm for the second day's height.
            Assert.Equal(new[] { "8302-2 160 cm", "29463-7 49.9 kg", "59576-9 62 %", "8480-6 108 mm[Hg]", "8462-4 68 mm[Hg]", "9279-1 18 /min", "59408-5 98 %", "8310-5 38 Cel", "8867-4 92 /min", "8302-2 160.02 cm" }, values);
            // A numeric result with no value (sodium) is not reported as 0.
            XElement sodium = Section(xml, "Relevant Diagnostic Tests/Laboratory Data Narrative").Descendants(V + "observation").Single(o => (string)o.Element(V + "code").Attribute("code") == "2951-2");
            // Single requires exactly one observation coded 2951-2, and its value must carry
            // nullFlavor NI.
            Assert.Equal("NI", (string)sodium.Element(V + "value").Attribute("nullFlavor"));
        }

        [Fact]
        public void EntriesAndTableRowsKeepEachRowsOwnData()
        {
            // These builders never touch the database, so the connection string goes unused.
            CDADocCreation c = new CDADocCreation("unused");
            // Rows takes the column names first and then one array per row, which here gives five
            // columns and three rows.
            DataTable dt = CdaDocumentTests.Rows(new[] { "A", "B", "C", "D", "E" }, new[] { "a0", "a1", "a2", "a3", "a4" }, new[] { "b0", "b1", "b2", "b3", "b4" }, new[] { "c0", "c1", "c2", "c3", "c4" });
            // A narrative table of several data rows keeps each row's own value cell.
            Assert.Equal(new[] { "a0", "a1", "b0", "b1" }, c.CreateStructDocBody_Th(2, 5, dt, "vit", 3)[0].tr.Select(r => ((StrucDocTd)r.Items[1]).Text[0]));
            // Social history with fewer detail rows than rows keeps every smoking entry and adds birth sex last.
            DataTable smoking = CdaDocumentTests.Rows(new[] { "Date", "SNOMEDCT", "Description", "Birth Sex" }, new[] { "01/08/2024", "266919005", "Never smoked tobacco", "F" }, new[] { "02/08/2024", "8517006", "Ex-smoker", "F" });
            // The detail table keeps only the first smoking row, so it has fewer rows than the
            // main table.
            DataTable first = smoking.Copy();
            first.Rows.RemoveAt(1);
            // Both smoking rows produce an observation even though only the first has a matching
            // detail row.
            Assert.Equal(new[] { "72166-2", "72166-2", "76689-9" }, c.CreateEntry(smoking, first, null, null, CDACommon.EntryChoiseType.Observation, CDACommon.SectionName.SocialHistory,
                CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.SocialHistory).Select(e => ((POCD_MT000040Observation)e.Item).code.code));
            // A plan of care row of a kind no case builds stores no bare object.
            DataTable plan = CdaDocumentTests.Rows(new[] { "Planned Activity", "Planned Date", "Planned Title", "Planned Type", "Planned Code", "Planned Text" }, new[] { "Dietitian visit", "07/01/2024", "Referral", "", "", "" });
            // An entry is still returned for the row; only its Item is left null.
            Assert.Null(c.CreateEntry(plan, null, null, null, CDACommon.EntryChoiseType.Observation, CDACommon.SectionName.Planofcare, CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Planofcare)[0].Item);
            // Health concerns without a detail table still get an act for each row.
            DataTable concerns = CdaDocumentTests.Rows(new[] { "Observation", "Concern", "Status", "Date" }, new[] { "", "Risk of falls", "Active", "01/08/2024" }, new[] { "", "Poor sleep", "Active", "02/08/2024" });
            // Index 1 is the second row, so its act must show "Poor sleep" rather than reusing the
            // first row's concern.
            Assert.Equal("Poor sleep", ((POCD_MT000040Act)c.CreateEntry(concerns, null, null, null, CDACommon.EntryChoiseType.Act, CDACommon.SectionName.HealthConcerns,
                CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.HealthConcerns)[1].Item).code.displayName);
            // A functional status row (no Reaction column) keeps its own observation.
            DataTable func = CdaDocumentTests.Rows(new[] { "ICD9", "Functional Status", "Date", "Status" }, new[] { "", "Walks with a cane", "01/08/2024", "Active" });
            // No detail row is passed, and "#func1" is the narrative reference the observation
            // points to.
            POCD_MT000040Observation status = (POCD_MT000040Observation)c.CreateEntryRelationship(func.Rows[0], null, CDACommon.EntryChoiseType.Observation, x_ActRelationshipEntryRelationship.SUBJ, "#func1", CDACommon.SectionName.Functional, null).Item;
            // The row's description is carried as the displayName of the first translation on the
            // coded value.
            Assert.Equal("Walks with a cane", ((CD)status.value[0]).translation[0].displayName);
            // A vital sign without an interpretation gets a null flavor, not the code "NULL".
            Assert.Equal("UNK", ((POCD_MT000040Observation)c.CreateActVitalEntryRelationshipObservation(null, "#vit0")[0].Item).interpretationCode[0].nullFlavor);
            // Template ids: social history observations are not marked as immunizations; health concerns carry no null id.
            Assert.Equal("2.16.840.1.113883.10.20.22.4.78", c.CreateTemplateBasedOnSection(CDACommon.SectionName.SocialHistory, CDACommon.EntryChoiseType.Observation, CDACommon.EntryChoiseType.None, false)[0].root);
            // The list of template ids for health concerns may not contain a null element.
            Assert.DoesNotContain(null, c.CreateTemplateBasedOnSection(CDACommon.SectionName.HealthConcerns, CDACommon.EntryChoiseType.Act, CDACommon.EntryChoiseType.None, false));
        }
    }
}
