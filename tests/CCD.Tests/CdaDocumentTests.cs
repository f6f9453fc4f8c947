/*
 * Checks that documents built by hand from CDADocCreation validate against the CDA schema files in
 * the shared folder, and that CDADocImport reads CDA back. One test assembles a full clinical
 * document from the builder methods and small DataTables, serializes it with XmlSerializer, and
 * validates it. The import tests parse the sample CCD and a small inline document, then check that
 * patient, authenticator, authorization and section data come out. ApiTests also calls
 * AssertValid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using CCD;
using Xunit;

namespace CCD.Tests
{
    // Jobs 1-3 and 8: a document built by the library is valid CDA; HL7's sample CCD is read back.
    public class CdaDocumentTests
    {
        // shared/ lies beside the repository root.
        static string Shared(string path)
        {
            return Path.Combine(SqlServerFixture.RepositoryRoot(), "..", "shared", path);
        }

        // Fails with the schema's messages unless the document validates against the CDA schema.
        internal static void AssertValid(string xml)
        {
            // A validation handler is attached, so schema problems go to it instead of throwing.
            // Warnings are reported too, so an element the schema cannot check also fails the
            // test.
            XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            // Passing null as the namespace makes the reader take the target namespace from the
            // schema file itself.
            settings.Schemas.Add(null, Shared("cda-schema/infrastructure/cda/CDA_SDTC.xsd"));
            List<string> errors = new List<string>();
            settings.ValidationEventHandler += (s, e) => errors.Add(e.Severity + ": " + e.Message);
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                while (reader.Read()) { }
            // All messages are joined one per line, so a failure shows every schema complaint at
            // once.
            Assert.True(errors.Count == 0, string.Join("\n", errors));
        }

        /// <summary>
        /// All columns are string-typed, and each row array fills the columns by position; a row
        /// with more values than columns makes Rows.Add throw.
        /// </summary>
        internal static DataTable Rows(string[] columns, params string[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string c in columns)
                dt.Columns.Add(c);
            foreach (string[] r in rows)
                dt.Rows.Add(r);
            return dt;
        }

        [Fact]
        public void BuiltDocumentValidatesAgainstTheCdaSchema()
        {
            DataTable provider = Rows(new[] { "NPI", "p_phone", "prefix", "first_name", "last_name" },
                new[] { "1234567893", "555-123-4567", "Dr", "Anna", "Lee" });
            DataTable org = Rows(new[] { "mh_name", "mh_phone1", "mh_phone2", "mh_phone3", "mdl_add1", "mdl_add2", "city_name", "state_code", "zip_code" },
                new[] { "Good Health Clinic", "555-111-2222", "", "", "1 Main St", "", "Boston", "MA", "02101" });
            DataTable problems = Rows(new[] { "Snomed Code", "Problem", "ICD10 Code", "Start Date", "End Date", "Status", "isNKP" },
                new[] { "59621000", "Essential hypertension", "I10", "03/01/2020", "", "Active", "False" });
            DataTable meds = Rows(new[] { "RxNorm Code", "Generic Name", "Brand Name", "Dose", "Route", "Dose Form", "Signature", "Start Date", "End Date", "isNKP" },
                new[] { "197361", "Amlodipine 5 MG Oral Tablet", "Norvasc", "5 mg", "Oral", "Tablet", "1 tablet daily", "03/01/2020", "", "False" });
            // This is passed as the second table when the medication section is built, next to the
            // medication rows.
            DataTable medDetails = Rows(new[] { "Status", "QtyPeriod", "qty1", "DispensePkgUnitSize" },
                new[] { "active", "BID", "1", "tablet" });
            CDADocCreation c = new CDADocCreation("unused");
            c.ProviderDT = provider;
            c.HospitalDT = org;

            POCD_MT000040ClinicalDocument doc = new POCD_MT000040ClinicalDocument();
            doc.realmCode = c.CreateCodearrCS("US", "", "", "", null, null, null);
            doc.typeId = c.CreateTypeID(CDACommon.POCD_MT000040InfrastructureRoottypeIdRoot, CDACommon.POCD_MT000040InfrastructureRoottypeIdExtension);
            doc.templateId = new[] { c.CreateArrID("2.16.840.1.113883.10.20.22.1.1", "2015-08-01", ""), c.CreateArrID("2.16.840.1.113883.10.20.22.1.2", "2015-08-01", "") };
            doc.id = c.CreateID("2.16.840.1.113883.3.1234567893", "EP_CCD_Jones");
            doc.code = c.CreateCodeCE("34133-9", "2.16.840.1.113883.6.1", "SUMMARIZATION OF EPISODE NOTE", "LOINC");
            doc.title = c.CreateTitle("Good Health Clinic");
            // The builder's current date gets a fixed +0500 offset appended to form the time
            // stamp.
            doc.effectiveTime = c.CreateDateTime(c.FetchCurrentDate() + "+0500");
            doc.confidentialityCode = c.CreateCodeCE("N", "2.16.840.1.113883.5.25", "Normal", "Confidentiality");
            doc.languageCode = c.CreateCodeCS("en-US", "", "", "", null, null, null);
            POCD_MT000040Patient patient = new POCD_MT000040Patient();
            patient.name = c.CreatePatientName("SFX", "PFX", "", "", "Isabella", "Jones", "L", "");
            patient.administrativeGenderCode = c.CreateCodeCE("F", "2.16.840.1.113883.5.1", "Female", "AdministrativeGender");
            patient.birthTime = c.CreateDateTime("19750501");
            patient.raceCode1 = new[] { c.CreateCodeCE("2106-3", "2.16.840.1.113883.6.238", "White", "Race & Ethnicity - CDC") };
            POCD_MT000040PatientRole role = new POCD_MT000040PatientRole();
            role.id = c.CreateArrID("2.16.840.1.113883.19.5", "PAT1");
            role.addr = c.CreateAddress("2 Elm St", "Boston", "MA", "02102", "US", CDACommon.CCDCDAAddressType.HP);
            role.telecom = c.CreateTelephone("tel:+1(555)333-4444", "HP");
            role.patient = patient;
            // recordTarget is a one-entry array whose patientRole carries the id, address, phone
            // and patient.
            doc.recordTarget = new[] { new POCD_MT000040RecordTarget() };
            doc.recordTarget[0].patientRole = role;
            doc.author = c.CreateAuthor(provider, org);
            doc.custodian = c.CreateCustodian(org);
            POCD_MT000040Component3 component = new POCD_MT000040Component3();
            // The problems section asks for an act entry holding an observation under the
            // problem-act template. The medication section below asks for substance administration
            // with no inner entry and no template.
            component.section = c.CreateCommonSection(org, provider, problems, null, CDACommon.SectionName.Problems,
                CDACommon.EntryChoiseType.Act, CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.ProblemAct, "", null);
            POCD_MT000040Component3 medications = new POCD_MT000040Component3();
            medications.section = c.CreateCommonSection(org, provider, meds, medDetails, CDACommon.SectionName.MEdication,
                CDACommon.EntryChoiseType.SubstanceAdministration, CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, "", null);
            POCD_MT000040StructuredBody body = new POCD_MT000040StructuredBody();
            body.component = new[] { component, medications };
            // Item is a choice member, so the runtime type of the structured body picks the
            // element name written.
            doc.component = new POCD_MT000040Component2();
            doc.component.Item = body;
            doc.moodCode = "EVN";

            // Declaring the sdtc and xsi prefixes makes the output use them instead of prefixes
            // the serializer would generate.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("sdtc", "urn:hl7-org:sdtc");
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            StringWriter xml = new StringWriter();
            new XmlSerializer(typeof(POCD_MT000040ClinicalDocument)).Serialize(xml, doc, ns);

            AssertValid(xml.ToString());
            // Beyond validating, the sections must hold both a narrative table and coded entries.
            Assert.Contains("<table", xml.ToString());
            Assert.Contains("<entry", xml.ToString());
            // Each UDI row becomes one device participant, in row order, with its UDI string as
            // the extension of the role's first id.
            POCD_MT000040Participant2[] devices = c.CreateUDI(Rows(new[] { "UDI", "Device Code", "Device Description" }, new[] { "(21)A1", "14106009", "Pacemaker" }, new[] { "(21)B2", "272265001", "Stent" }));
            Assert.Equal(new[] { "(21)A1", "(21)B2" }, devices.Select(d => d.participantRole.id[0].extension));
        }

        [Fact]
        public void SampleCcdIsImportedAndItsPatientRead()
        {
            CDADocImport import = new CDADocImport("unused");
            POCD_MT000040ClinicalDocument ccd = import.ImportCCDDoc(Shared("samples/sampleCCD.xml"));
            // A name's parts are a mixed list of typed items, so the family name is found by type
            // within Items.
            Assert.Equal("Madison", ccd.recordTarget[0].patientRole.patient.name[0].Items.OfType<enfamily>().Single().Text[0]);
            Assert.Contains("Madison", import.GetPatientFromCCD(ccd).GetXml());
            string authenticator = import.GetAuthenticatorFromCCD(ccd).GetXml();
            Assert.Contains("<given>Albert</given>", authenticator);
            Assert.Contains("<family>Davis</family>", authenticator);
            string section = import.GetComponentFromCCD(ccd).GetXml();
            Assert.Contains("MENTAL STATUS", section);
            Assert.Contains("48167000", section);
        }

        [Fact]
        public void AuthenticatorConsentAndEverySectionAreRead()
        {
            // ImportCCDDoc takes a path, so the inline document goes to a temporary file, which is
            // deleted right after parsing, before any assertion can fail.
            string path = Path.GetTempFileName();
            // One section has only a title and the other has a coded functional status entry, so
            // the section reader must handle both an empty section and a filled one.
            File.WriteAllText(path, @"<ClinicalDocument xmlns='urn:hl7-org:v3' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>
  <authenticator><time value='20240630'/><signatureCode code='S'/>
    <assignedEntity><id root='2.16.840.1.113883.4.6' extension='1234'/><assignedPerson><name><given>Hortensia</given><family>Vandersloot</family></name></assignedPerson></assignedEntity>
  </authenticator>
  <authorization><consent><id root='1.2.3'/><code code='64293-4' codeSystem='2.16.840.1.113883.6.1'/><statusCode code='completed'/></consent></authorization>
  <component><structuredBody>
    <component><section><title>Allergies</title></section></component>
    <component><section><templateId root='2.16.840.1.113883.10.20.22.2.14'/><title>Functional Status</title>
      <entry><observation classCode='OBS' moodCode='EVN'><templateId root='2.16.840.1.113883.10.20.22.4.67'/><code code='54522-8'/><statusCode code='completed'/>
        <value xsi:type='CD' code='129006008' displayName='Walking'/></observation></entry>
    </section></component>
  </structuredBody></component>
</ClinicalDocument>");
            CDADocImport import = new CDADocImport("unused");
            POCD_MT000040ClinicalDocument ccd = import.ImportCCDDoc(path);
            File.Delete(path);
            Assert.Contains("Vandersloot", import.GetAuthenticatorFromCCD(ccd).GetXml());
            Assert.Contains("64293-4", import.GetAuthorizationFromCCD(ccd).GetXml());
            string section = import.GetComponentFromCCD(ccd).GetXml();
            Assert.Contains("Functional Status", section);
            Assert.Contains("129006008", section);
            // The Allergies section, which has only a title, must still appear in the output.
            Assert.Contains("Allergies", section);
        }
    }
}
