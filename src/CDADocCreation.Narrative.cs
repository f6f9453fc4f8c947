/*
 * Builds the narrative part of a clinical document section: a LOINC section code, a section title,
 * and a structured text block whose tables are filled from DataTable rows.
 * CreateCodeBasedOnSection and CreateTitleBasedOnSection each map a SectionName value to CDACommon
 * lookups, and they return null for any section their switch does not list. CreateText chooses a
 * table-building path from the IDName string. For several sections it adds a second free-text
 * table when FreeText.prt_FreeText and that section's flag are set. The body builders turn rows
 * into tr elements of td cells, and they can stamp cell IDs made from IDName and row or column
 * indices so that entries can refer back to the narrative.
 */
using System;
using System.Linq;
using System.Text;
using CCD.DAL;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace CCD
{
    public partial class CDADocCreation
    {
        #region "Structur Body Creation"
        /// <summary>
        /// Method for creating code element for Adding clinical document in SectionGenericElemComponent object based on values provided from API call
        /// <param name="objSectionName">Section Name for which this method need to called</param>
        /// <returns>returns Code element</returns>
        /// </summary>
        public CE CreateCodeBasedOnSection(CDACommon.SectionName objSectionName)
        {
            // Create Code respective of Section Name

            CE objCode = null;
            // Each case takes the section's code value and display name from CDACommon and pairs
            // them with the LOINC coding system OID and name. The last three CreateCodeCE
            // arguments are always null here. A SectionName with no case, such as LabTest (which
            // does have a title case below), leaves objCode null.
            switch (objSectionName)
            {
                case CDACommon.SectionName.Allergies:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Allergies), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Allergies), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.MEdication:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Medication), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Medication), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Problems:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Problems), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Problems), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Purpose:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Purpose), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Purpose), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Results:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Results), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Results), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.DiagImgReport:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.DiagImgReport), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.DiagImgReport), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Vitals:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Vitals), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Vitals), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Immunization:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Immunization), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Immunization), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.SocialHistory:
                    // Social history passes its code as the literal "29762-2" instead of looking
                    // it up through FetchCommonNameCode. Its display name still comes from the
                    // SocialHistory common name.
                    objCode = CreateCodeCE("29762-2", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.SocialHistory), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);

                    break;
                case CDACommon.SectionName.Planofcare:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Planofcare), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Planofcare), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Functional:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Functional), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Functional), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.ReasonforReferral:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.ReasonforReferral), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.ReasonforReferral), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.ChiefComplaint:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.ChiefComplaint), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.ChiefComplaint), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Procedures:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Procedures), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Procedures), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Instructions:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Instructions), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Instructions), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Encounter:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Encounter), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Encounter), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                // Patient decision aids reuse the Instructions code and display name. The title
                // switch below gives this section the PatDecAids name, so its code and title come
                // from different entries.
                case CDACommon.SectionName.PatDecAids:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Instructions), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Instructions), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.MedicationAdministered:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.MedAdministered), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.MedAdministered), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                // Future appointments take the AssessmentPlan code and name, while their title
                // comes from FutureAppointment.
                case CDACommon.SectionName.FutureApp:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.AssessmentPlan), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.AssessmentPlan), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                // DiagnosticTest and FutureScheduledTest both use the Planofcare code. Three
                // sections therefore share one section code, but each keeps its own title from the
                // switch below.
                case CDACommon.SectionName.DiagnosticTest:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Planofcare), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Planofcare), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.FutureScheduledTest:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Planofcare), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Planofcare), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.MentalStatus:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.MentalStatus), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.MentalStatus), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Goals:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Goals), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Goals), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.HealthConcerns:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.HealthConcerns), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.HealthConcerns), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Assessments:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Assessments), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Assessments), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.UDI:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.UDI), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.UDI), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
                case CDACommon.SectionName.Notes:
                    objCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Notes), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Notes), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                    break;
            }

            // The result is null when no case matched, for example for LabTest, so callers that
            // build a section from this value must allow for a missing code.
            return objCode;
        }
        /// <summary>
        /// Method for creating title element for Adding clinical document in SectionGenericElemComponent object based on values provided from API call
        /// <param name="objSectionName">Section Name for which this method need to called</param>
        /// <returns>returns title element</returns>
        /// </summary>
        public ST CreateTitleBasedOnSection(CDACommon.SectionName objSectionName)
        {
            // Create Title respective of Section Name
            ST objTitle = null;
            // Each case passes one CDACommon common name to CreateTitle. LabTest has a case here
            // but none in CreateCodeBasedOnSection, so that section can get a title without a
            // code. Any value not listed returns null.
            switch (objSectionName)
            {
                case CDACommon.SectionName.Allergies:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Allergies));
                    break;
                case CDACommon.SectionName.MEdication:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Medication));
                    break;
                case CDACommon.SectionName.Problems:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Problems));
                    break;
                case CDACommon.SectionName.Purpose:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Purpose));
                    break;
                case CDACommon.SectionName.Results:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Results));
                    break;
                case CDACommon.SectionName.DiagImgReport:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.DiagImgReport));
                    break;
                case CDACommon.SectionName.Vitals:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Vitals));
                    break;
                case CDACommon.SectionName.Immunization:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Immunization));
                    break;
                case CDACommon.SectionName.SocialHistory:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.SocialHistory));
                    break;
                case CDACommon.SectionName.Planofcare:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Planofcare));
                    break;
                case CDACommon.SectionName.Functional:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Functional));
                    break;
                case CDACommon.SectionName.ReasonforReferral:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.ReasonforReferral));
                    break;
                case CDACommon.SectionName.Procedures:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Procedures));
                    break;
                case CDACommon.SectionName.Instructions:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Instructions));
                    break;
                case CDACommon.SectionName.Encounter:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Encounter));
                    break;
                case CDACommon.SectionName.ChiefComplaint:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.ChiefComplaint));
                    break;
                case CDACommon.SectionName.PatDecAids:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.PatDecAids));
                    break;
                case CDACommon.SectionName.MedicationAdministered:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.MedAdministered));
                    break;
                case CDACommon.SectionName.FutureApp:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.FutureAppointment));
                    break;
                case CDACommon.SectionName.DiagnosticTest:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.DiagnosticTest));
                    break;
                case CDACommon.SectionName.FutureScheduledTest:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.FutureScheduledTest));
                    break;
                case CDACommon.SectionName.MentalStatus:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.MentalStatus));
                    break;
                case CDACommon.SectionName.Goals:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Goals));
                    break;
                case CDACommon.SectionName.HealthConcerns:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.HealthConcerns));
                    break;
                case CDACommon.SectionName.Assessments:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Assessments));
                    break;
                case CDACommon.SectionName.UDI:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.UDI));
                    break;
                case CDACommon.SectionName.LabTest:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.LabTest));
                    break;
                case CDACommon.SectionName.Notes:
                    objTitle = CreateTitle(CDACommon.FetchCommonName(CDACommon.CommonNameCode.Notes));
                    break;
            }
            return objTitle;
        }

        /// <summary>
        /// Wraps a single string as the only element of the Text array. The narrative then has no
        /// table or paragraph structure, unlike the other CreateText overload.
        /// </summary>
        public StrucDocText CreateText(string strText)
        {
            StrucDocText objSDText = new StrucDocText();

            // Pass Text Values in Text[] Array
            objSDText.Text = new string[] { strText };

            return objSDText;
        }

        /// <summary>
        /// Builds one paragraph from column index 1 of the first NoofRows rows of dt. NoofRows must
        /// not exceed dt.Rows.Count, or the row indexer throws. Example: with NoofRows = 2, content
        /// holds Rows[0][1] and Rows[1][1], and the paragraph's Text shows both strings.
        /// </summary>
        public StrucDocText CreateTextParagraph(int NoofRows, DataTable dt)
        {

            object[] items = new object[1];

            string[] content = new string[NoofRows];

            StrucDocParagraph objSDParagraph = new StrucDocParagraph();

            // If NoofRows is 0 the loop body never runs, so the paragraph is still added to items
            // but its Text is never assigned.
            for (int i = 0; i < NoofRows; i++)
            {
                content[i] = dt.Rows[i][1].ToString();
                // The same content array is assigned on every pass. Because later slots are filled
                // into that same array, after the loop the paragraph holds every collected value.
                objSDParagraph.Text = content;
            }
            // The text block always holds exactly one item, the paragraph.
            items[0] = objSDParagraph;
            StrucDocText Text = new StrucDocText();
            Text.Items = items;

            return Text;
        }

        /// <summary>
        /// Method for creating Text element for Adding clinical document in SectionGenericElemComponent object 
        /// based on input values provided from API call
        /// <param name="NoofRows">No of Rows to be added</param>
        /// <param name="NoOfColumns">No of Columns to be added</param>
        /// <param name="columnNames">String Array containing column Names to be added</param>
        /// <param name="dtData">Data Table containing Column Names and Data</param>
        /// <param name="IDName">String for adding Reference ID to Td for use in Entry</param>
        /// <returns>returns object of structured text element</returns>
        /// </summary>
        public StrucDocText CreateText(int NoofRows, int NoOfColumns, string[] columnNames, DataTable dtData, string IDName, string[] SecondColumnName, DataTable dtother, CDAApIMethods objAPI)
        {
            // objSDTable receives the Vitals, SocialHistory and fallback output. Every other named
            // path writes into objSDTable1 instead, and the assembly after the branches picks
            // which of the two to publish.
            StrucDocText objSDText =new StrucDocText();
            StrucDocTable objSDTable = new StrucDocTable();

            // Slot 0 holds the section's data table. Slot 1 is filled only when a free-text table
            // is appended, and it stays null otherwise; the assembly step checks for that null to
            // decide between one and two items.
            StrucDocTable[] objSDTable1 = new StrucDocTable[2];
            // Initialize Table Contents

            objSDTable.border = "1";
            // Border and width are set only on objSDTable. Tables created in objSDTable1 do not
            // get these attributes in this method.
            objSDTable.width = "100%";

            // Create Structure Document Text Elements
            if (IDName == CDACommon.SectionName.Vitals.ToString())
            {
                // Vitals use the vital-specific body builder with the prefix "vit", so every cell
                // gets an ID made from its row and column indices rather than only the first cell
                // of each row.
                objSDTable.thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable.tbody = CreateStructDocBody_Vital(NoofRows, NoOfColumns, dtData, "vit");
            }
            else if (IDName == CDACommon.SectionName.SocialHistory.ToString())
            {
                objSDTable.thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                // Social history uses the general body builder with "Soc", so the first cell of
                // row i gets the ID "Soc" followed by i + 1, for example Soc1 for the first row.
                objSDTable.tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, "Soc");
            }
            else if (IDName == CDACommon.SectionName.Notes.ToString() || IDName =="Note")
            {
                // Notes are copied into a fixed three-column table: Category goes into Content,
                // then ChartDatetime and prov_name. dtData must contain these column names or the
                // indexers throw.
                DataTable dt = new DataTable();
                DataRow dr = null;

                dt.Columns.Add(new DataColumn("Content"));
                dt.Columns.Add(new DataColumn("ChartDatetime"));
                dt.Columns.Add(new DataColumn("prov_name"));

                // The copy loop runs over every row of dtData, whatever NoofRows says.
                for (int i = 0; i < dtData.Rows.Count; i++)
                {

                    dr = dt.NewRow();

                    dr["Content"] = dtData.Rows[i]["Category"].ToString();
                    dr["ChartDatetime"] = dtData.Rows[i]["ChartDatetime"].ToString();
                    dr["prov_name"] = dtData.Rows[i]["prov_name"].ToString();
                    dt.Rows.Add(dr);

                }

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, 3, columnNames);
                // The body always has 3 columns and an empty prefix, so no cell IDs are set.
                // NoofRows rows are read from dt, so NoofRows must not exceed dtData.Rows.Count.
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, 3, dt, "");

            }
            else if (IDName == CDACommon.SectionName.HealthConcerns.ToString())
            {
                // Health concerns read from dtother, not dtData. The three columns Concern, Status
                // and Date must exist there.
                DataTable dt = new DataTable();
                DataRow dr = null;
                dt.Columns.Add(new DataColumn("Concern"));
                dt.Columns.Add(new DataColumn("Status"));
                dt.Columns.Add(new DataColumn("Date"));
                for (int i = 0; i < dtother.Rows.Count; i++)
                {
                    dr = dt.NewRow();
                    dr["Concern"] = dtother.Rows[i]["Concern"].ToString();
                    dr["Status"] = dtother.Rows[i]["Status"].ToString();
                    dr["Date"] = dtother.Rows[i]["Date"].ToString();
                    dt.Rows.Add(dr);

                }

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, 3, columnNames);
                // The row count comes from dtother.Rows.Count, not from NoofRows, so every copied
                // concern becomes a row.
                objSDTable1[0].tbody = CreateStructDocBody(dtother.Rows.Count, 3, dt, "");

            }
            else if (IDName == CreateReferenceIDName(CDACommon.SectionName.Allergies))
            {
                
                // Allergies and several later sections are matched through CreateReferenceIDName,
                // while Vitals, SocialHistory, Notes, HealthConcerns, Immunization, Results, UDI
                // and DiagImgReport compare against the enum's ToString text.
                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                // The data table passes IDName as the prefix, so the first cell of row i gets
                // IDName followed by i + 1, which entries can refer to.
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);

                // A free-text table is added only when both the global FreeText.prt_FreeText
                // switch and the section flag IsAllergy are true. Otherwise slot 1 stays null and
                // the section publishes one table.
                if (FreeText.prt_FreeText)
                {
                    if (IsAllergy)
                    {
                        objSDTable1[1] = new StrucDocTable();
                        // CreateTableofFreeText receives the array and target index 1, and its
                        // returned array replaces objSDTable1. The assembly below then reads slot
                        // 1 from that returned array.
                        objSDTable1 = CreateTableofFreeText(CDACommon.SectionName.Allergies, objAPI, objSDTable1, 1);
                    }
                }
                
            }
            else if (IDName == CreateReferenceIDName(CDACommon.SectionName.MEdication))
            {

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);

                // Same rule as allergies: FreeText.prt_FreeText and IsMedication must both be true
                // for slot 1 to be filled.
                if (FreeText.prt_FreeText)
                {
                    if (IsMedication)
                    {
                        objSDTable1[1] = new StrucDocTable();
                        objSDTable1 = CreateTableofFreeText(CDACommon.SectionName.MEdication, objAPI, objSDTable1, 1);
                    }
                }
                
            }
            else if (IDName == CDACommon.SectionName.Immunization.ToString())
            {

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);

                // Immunization adds its free-text table only when FreeText.prt_FreeText and
                // IsImmunization are both set.
                if (FreeText.prt_FreeText)
                {
                    if (IsImmunization)
                    {
                        objSDTable1[1] = new StrucDocTable();
                        objSDTable1 = CreateTableofFreeText(CDACommon.SectionName.Immunization, objAPI, objSDTable1, 1);
                    }
                }
                
            }
            else if (IDName == CDACommon.SectionName.Results.ToString())
            {

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);

                // Results gate the free-text table on FreeText.prt_FreeText and IsLab.
                if(FreeText.prt_FreeText)
                {
                    if (IsLab)
                    {
                        objSDTable1[1] = new StrucDocTable();
                        objSDTable1 = CreateTableofFreeText(CDACommon.SectionName.Results, objAPI, objSDTable1, 1);
                    }
                }
                

            }
            else if (IDName == CreateReferenceIDName(CDACommon.SectionName.Planofcare))
            {


                // Plan of care builds only the data table and never fills slot 1, so it publishes
                // a single table.
                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);
            }
            else if (IDName == CDACommon.SectionName.UDI.ToString())
            {

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);

                // UDI is the one free-text path without a section-specific flag: the second table
                // is built whenever FreeText.prt_FreeText is true.
                if (FreeText.prt_FreeText)
                {
                    objSDTable1[1] = new StrucDocTable();
                    objSDTable1 = CreateTableofFreeText(CDACommon.SectionName.UDI, objAPI, objSDTable1, 1);
                }
            }
            else if (IDName == CDACommon.SectionName.DiagImgReport.ToString())
            {

                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);

                // Diagnostic imaging reports add their free-text table when FreeText.prt_FreeText
                // and IsDiagImgReport are both true.
                if (FreeText.prt_FreeText)
                {
                    if (IsDiagImgReport)
                    {
                        objSDTable1[1] = new StrucDocTable();
                        objSDTable1 = CreateTableofFreeText(CDACommon.SectionName.DiagImgReport, objAPI, objSDTable1, 1);
                    }
                }
                
            }
            else if (IDName == CreateReferenceIDName(CDACommon.SectionName.Procedures))
            {


                objSDTable1[0] = new StrucDocTable();
                objSDTable1[0].thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable1[0].tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);
                // Procedures gate on FreeText.prt_FreeText and IsProcedures. Slot 1 is allocated
                // before the call, so the assembly below treats this section as having two tables
                // whenever the flags were set.
                if (FreeText.prt_FreeText)
                {
                    if (IsProcedures)
                    {
                        objSDTable1[1] = new StrucDocTable();
                        objSDText.Items = CreateTableofFreeText(CDACommon.SectionName.Procedures, objAPI, objSDTable1, 1);

                    }
                }
                
            }
            else
            {
                // Any IDName not matched above fills objSDTable, and IDName becomes the cell-ID
                // prefix. An empty IDName leaves cells without IDs.
                objSDTable.thead = CreateStructDocCommonHead(1, NoOfColumns, columnNames);
                objSDTable.tbody = CreateStructDocBody(NoofRows, NoOfColumns, dtData, IDName);
            }
            // Decides which tables become the text block's Items. The checks run in order, so the
            // first matching IDName test wins.
            object[] items;
            if (IDName == CDACommon.SectionName.HealthConcerns.ToString())
            {

                // Health concerns copy both slots into a two-element array. The Items assignment
                // further down later replaces this array.
                items = new object[2];
                items[0] = objSDTable1[0];
                items[1] = objSDTable1[1];
            }
            else if (IDName == CreateReferenceIDName(CDACommon.SectionName.Allergies) || IDName == CreateReferenceIDName(CDACommon.SectionName.MEdication)
            || IDName == CDACommon.SectionName.Immunization.ToString() || IDName == CreateReferenceIDName(CDACommon.SectionName.Procedures)
            || IDName == CreateReferenceIDName(CDACommon.SectionName.DiagImgReport) || IDName == CreateReferenceIDName(CDACommon.SectionName.Results)
            || IDName == CreateReferenceIDName(CDACommon.SectionName.Results) || IDName == CreateReferenceIDName(CDACommon.SectionName.UDI) || IDName == CreateReferenceIDName(CDACommon.SectionName.Planofcare))


            {
                // For the sections in this list, a non-null slot 1 means a free-text branch ran,
                // so both tables are published in order: data first, then free text.
                if (objSDTable1[1] != null)
                {
                    items = new object[2];
                    items[0] = objSDTable1[0];
                    items[1] = objSDTable1[1];
                }
                else
                {
                    // With no free-text table, only the section's data table is published.
                    items = new object[1];
                    items[0] = objSDTable1[0];
                }
            }
            else if (IDName == CDACommon.SectionName.Notes.ToString() || IDName == "Note")
            {
                // Notes publish only slot 0, the three-column table built from the copied rows.
                items = new object[1];
                items[0] = objSDTable1[0];
            }
            else if (IDName == CDACommon.SectionName.Results.ToString())
            {

                // The Results branch builds a single-item array from objSDTable.
                items = new object[1];
                items[0] = objSDTable;

            }
            else
            {
                // Vitals, SocialHistory and any fallback IDName publish objSDTable, the only table
                // that has border and width set.
                items = new object[1];
                items[0] = objSDTable;
            }

            // Items is written here for every path. This replaces any value assigned to
            // objSDText.Items inside the branches above.
            objSDText.Items = items;


            // For health concerns, Items is then replaced by the objSDTable1 array itself. A
            // StrucDocTable[] can be stored in an object[] field because C# arrays of reference
            // types are covariant.
            if (IDName == CDACommon.SectionName.HealthConcerns.ToString())
            {
                if (objSDTable1 != null)
                {
                    objSDText.Items = objSDTable1;
                }
                              


            }
            return objSDText;

        }
        /// <summary>
        /// Method for creating Body elemenet based on input parameters
        /// </summary>
        /// <param name="NoofRows">No of Rows to be added</param>
        /// <param name="NoOfColumns">No of Columns to be added</param>
        /// <param name="dtData">Data Table containing Column Names and Data</param>
        /// <param name="IDName">String for adding Reference ID to Td for use in Entry</param>
        /// <returns>Returns StructDocTbody[] where each element representing one row</returns>
        public StrucDocTbody[] CreateStructDocBody_Vital(int NoofRows, int NoOfColumns, DataTable dtData, string IDName)
        {
            // Builds a single tbody holding NoofRows rows, each with NoOfColumns cells read by
            // position from dtData. Both counts must fit within dtData's rows and columns, or the
            // indexers throw.
            StrucDocTbody[] objSDTbody = new StrucDocTbody[1];
            objSDTbody[0] = new StrucDocTbody();

            StrucDocTr[] objTr = null;
            objTr = new StrucDocTr[NoofRows];

            for (var i = 0; i < NoofRows; i++)
            {
                objTr[i] = new StrucDocTr();
                StrucDocTd[] objSDTd = new StrucDocTd[NoOfColumns];

                for (var j = 0; j < NoOfColumns; j++)
                {
                    objSDTd[j] = new StrucDocTd();
                    // Each cell shows the ToString text of its value. A DBNull value becomes an
                    // empty string.
                    objSDTd[j].Text = new[] { dtData.Rows[i][j].ToString() };

                    // Addition of RNames for use in Entries
                    if (IDName != "")
                    {


                        if (IDName == "vit")
                        {

                            // The ID joins the prefix, the row index and the column index with no
                            // separator. Example: with prefix "vit", row 2, column 1 gives
                            // "vit21".
                            objSDTd[j].ID = IDName + i.ToString() + Convert.ToString(j);
                            // Row cells are attached only on the "vit" path. With any other
                            // IDName, including an empty one, the rows are created but their Items
                            // stay unset.
                            objTr[i].Items = objSDTd;
                        }
                    }
                }

            }
            // All rows go into the one tbody, so the returned array always has a single element.
            objSDTbody[0].tr = objTr;

            return objSDTbody;
        }


        /// <summary>
        /// Method for creating Body elemenet based on input parameters
        /// </summary>
        /// <param name="NoofRows">No of Rows to be added</param>
        /// <param name="NoOfColumns">No of Columns to be added</param>
        /// <param name="dtData">Data Table containing Column Names and Data</param>
        /// <param name="IDName">String for adding Reference ID to Td for use in Entry</param>
        /// <returns>Returns StructDocTbody[] where each element representing one row</returns>
        public StrucDocTbody[] CreateStructDocBody_Procedure(int NoofRows, int NoOfColumns, DataTable dtData, string IDName)
        {
            // Splits dtData into one tbody per distinct Title value, in the order ToTable returns
            // them. Example: rows with titles A, A, B give two tbodies; the first has two rows,
            // and only its first row shows A in the Title cell.
            StrucDocTbody[] objSDTbody = null;
            StrucDocTr[] objTr = null;
            DataTable dt = new DataTable();
            bool TitleCheck = false;
            string[] columnNames = { "Title" };
            // ToTable(true, "Title") keeps only distinct Title values. dtData must have a Title
            // column, or this call throws.
            DataTable newtable = dtData.DefaultView.ToTable(true, columnNames);
            // If dtData has no rows, objSDTbody stays null and null is returned instead of an
            // empty array.
            if (newtable != null && newtable.Rows.Count > 0)
            {
                objSDTbody = new StrucDocTbody[newtable.Rows.Count];
                for (int k = 0; k < newtable.Rows.Count; k++)
                {
                    // Select filters the rows of one title group. Single quotes are doubled so
                    // that a title containing an apostrophe does not end the string literal in the
                    // filter expression.
                    DataRow[] dataRow = dtData.Select(
                "[Title]='" + newtable.Rows[k]["Title"].ToString().Replace("'", "''") + "'");


                    if (dataRow != null && dataRow.Count() > 0)
                    {
                        // CopyToDataTable makes a separate table for the group. Cells are then
                        // read by position j, so the first NoOfColumns columns of dtData are shown
                        // in their existing order.
                        dt = dataRow.CopyToDataTable();
                        objSDTbody[k] = new StrucDocTbody();
                        // A new row array is allocated for each group, so each tbody owns only its
                        // own group's rows.
                        objTr = new StrucDocTr[dt.Rows.Count];

                        for (var i = 0; i < dt.Rows.Count; i++)
                        {
                            objTr[i] = new StrucDocTr();
                            StrucDocTd[] objSDTd = new StrucDocTd[NoOfColumns];

                            for (var j = 0; j < NoOfColumns; j++)
                            {
                                objSDTd[j] = new StrucDocTd();
                                var content = new[] { dt.Rows[i][j].ToString() };
                                // The Title cell gets text only in the first row of its group.
                                // Later rows leave that cell's Text unset, so the title is not
                                // repeated down the group.
                                if (dt.Columns[j].ColumnName.ToString() == "Title")
                                {
                                    if (TitleCheck == false)
                                    {
                                        objSDTd[j].Text = content;
                                        TitleCheck = true;
                                    }
                                }
                                else
                                {
                                    objSDTd[j].Text = content;
                                }

                                // Cells are attached to the row only when IDName is non-empty. No
                                // cell IDs are set on this path, whatever the prefix.
                                if (IDName != "")
                                {


                                    objTr[i].Items = objSDTd;
                                }
                            }
                            // tr is reassigned after each row, which ends with the group's full
                            // row array.
                            objSDTbody[k].tr = objTr;
                        }
                    }
                    // TitleCheck is reset after each group so the next group's first row shows its
                    // own title.
                    TitleCheck = false;
                }
            }
            return objSDTbody;
        }

        /// <summary>
        /// Builds one tbody of NoofRows rows, each with NoOfColumns cells read by position from
        /// dtData. Both counts must fit dtData, or the indexers throw. A zero NoofRows gives a
        /// tbody with an empty row array.
        /// </summary>
        public StrucDocTbody[] CreateStructDocBody(int NoofRows, int NoOfColumns, DataTable dtData, string IDName)
        {
            StrucDocTbody[] objSDTbody = new StrucDocTbody[1];
            objSDTbody[0] = new StrucDocTbody();
            string sidnum = string.Empty;
            string sidchar = string.Empty;

            StrucDocTr[] objTr = null;
            objTr = new StrucDocTr[NoofRows];

            for (var i = 0; i < NoofRows; i++)
            {
                objTr[i] = new StrucDocTr();
                StrucDocTd[] objSDTd = null;
                objSDTd = new StrucDocTd[NoOfColumns];

                for (var j = 0; j < NoOfColumns; j++)
                {
                    objSDTd[j] = new StrucDocTd();

                    // Each cell holds the ToString text of its value, so DBNull becomes an empty
                    // string and dates use the current culture's format.
                    var content = new[] { dtData.Rows[i][j].ToString() };
                    objSDTd[j].Text = content;

                    // Addition of RNames for use in Entries
                    if (IDName != "")
                    {
                        // Only the first cell of each row gets an ID, and it uses a 1-based row
                        // number. Example: prefix "Soc" on the third row (i = 2) gives "Soc3". The
                        // assignment repeats for every column but always writes the same value.
                        objSDTd[0].ID = IDName + Convert.ToString(i + 1);
                    }

                }
                // Cells are attached once per row, after all columns are filled. This builder
                // therefore always produces populated rows, even when IDName is empty.
                objTr[i].Items = objSDTd;
            }

            // All rows go into the single tbody, so the returned array always has exactly one
            // element.
            objSDTbody[0].tr = objTr;

            return objSDTbody;
        }

        #endregion
    }
}
