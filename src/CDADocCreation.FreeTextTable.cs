/*
 * Builds two kinds of pieces for a CDA document: a free-text table for a section, and the array of
 * template identifiers for a section. CreateTableofFreeText picks one data-access fetch by section
 * name and passes it the class fields Prt_CPID (split into two three-character parts),
 * Prt_PatientID, Prt_ProviderID, FromDate and ToDate. It then fills the table slot at index i
 * using the head and body helpers, or sets that slot to null when nothing came back.
 * CreateTemplateBasedOnSection maps a section name to an II array of one or two entries built by
 * CreateArrID. That array uses the Aug2015 and June2014 members as extensions, and it is null for
 * any section the switch does not list.
 */
using System;
using System.Linq;
using CCD;
using System.Xml.Serialization;
using CCD.DAL;
using System.Data;
namespace CCD
{
    public partial class CDADocCreation
    {

        #region Section Wise Fetch DB

        /// <summary>
        /// it will return structured table for all section for which freetext is available
        /// </summary>
        /// <param name="objSectionName">CDACommon.SectionName [Sectionname]</param>
        /// <param name="objAPI">CDAApIMethods [new instance]</param>
        /// <param name="objTable">StrucDocTable[]</param>
        /// <param name="i">int [current postion]</param>
        /// <returns></returns>
        public StrucDocTable[] CreateTableofFreeText(CDACommon.SectionName objSectionName, CDAApIMethods objAPI, StrucDocTable[] objTable, int i = 0)
        {
            // Two header arrays are kept because Procedures rows get a third column. thead1 is
            // used only for Procedures, and thead is used for every other section handled here.
            string[] thead = { "Date", "FreeText" };
            string[] thead1 = { "Date", "FreeText", "Chart Note Head" };
            // Starts as an empty table rather than null. A section name that matches none of the
            // eight cases below keeps this zero-row table, so it falls to the else branch and its
            // slot is nulled.
            DataTable dtSection = new DataTable();

            // Every case passes the first three and the next three characters of Prt_CPID as
            // separate arguments; for example "ABCDEF" gives "ABC" and "DEF". Prt_CPID must be at
            // least six characters long, or Substring throws ArgumentOutOfRangeException before
            // any fetch runs.
            switch (objSectionName)
            {
                case CDACommon.SectionName.Results:
                    dtSection = objAPI.Fetch_Lab_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.UDI:
                    dtSection = objAPI.Fetch_UDI_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.Allergies:
                    dtSection = objAPI.Fetch_Allergy_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.MEdication:
                    dtSection = objAPI.Fetch_Medication_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.Immunization:
                    dtSection = objAPI.Fetch_Immunization_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.Planofcare:
                    dtSection = objAPI.Fetch_Plan_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.DiagImgReport:
                    dtSection = objAPI.Fetch_DiagnosticImagine_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
                case CDACommon.SectionName.Procedures:
                    dtSection = objAPI.Fetch_Procedure_FreeTextData(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, Prt_ProviderID, FromDate, ToDate);
                    break;
            }

            // The null test covers a fetch that returns null, and the row count covers a fetch
            // that returns an empty table. Both are handled the same way, by clearing the slot.
            if (dtSection != null && dtSection.Rows.Count > 0)
            {
                // The second number passed to the head builder and to the body builder is the
                // column count. It must equal the length of the header array used, so it is 3 here
                // with thead1 and 2 below with thead.
                if (objSectionName == CDACommon.SectionName.Procedures)
                {
                    // objTable[i] must already hold an object, because only its thead and tbody
                    // members are set. A null element or an i outside the array throws here. The
                    // caller owns the array, and the change is made in place.
                    objTable[i].thead = CreateStructDocCommonHead(1, 3, thead1);
                    // The body builder receives every fetched row together with a key made from
                    // the enum name, such as "Procedures_FreeText". Renaming an enum member
                    // therefore changes the key passed along.
                    objTable[i].tbody = CreateStructDocBody_Procedure(dtSection.Rows.Count, 3, dtSection, objSectionName.ToString() + "_FreeText");
                }
                else
                {
                    objTable[i].thead = CreateStructDocCommonHead(1, 2, thead);
                    // Same pattern as the Procedures branch with two columns. For Allergies, for
                    // example, the key becomes "Allergies_FreeText".
                    objTable[i].tbody = CreateStructDocBody(dtSection.Rows.Count, 2, dtSection, objSectionName.ToString() + "_FreeText");
                }
            }
            else
            {
                // The slot is cleared rather than left with an empty head and body, so a caller
                // can check for null to detect a section with no free text.
                objTable[i] = null;
            }

            // Returns the same array that was passed in, so the caller's reference already shows
            // the change. Only index i is touched.
            return objTable;
        }

        #endregion

        #region CommonSection

        /// <summary>
        /// it will return template version based on section name
        /// </summary>
        /// <param name="objSectionName">CDACommon.SectionName [section name]</param>
        /// <returns></returns>
        public II[] CreateTemplateBasedOnSection(CDACommon.SectionName objSectionName)
        {
            // Stays null for any section not matched below, and that null is what the method
            // returns in that case.
            II[] arrID = null;
            switch (objSectionName)
            {
                case CDACommon.SectionName.Allergies:
                    {
                        // The usual two-entry pattern puts the entry with an extension first
                        // (Aug2015 here) and then an entry with the same root and an empty
                        // extension. Sections built this way: Allergies, Medication, Problems,
                        // Results, Vitals, Immunization, SocialHistory, Planofcare, Functional,
                        // ReasonforReferral, Procedures, Encounter and UDI.
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationAllergy), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationAllergy), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.MEdication:
                    {
                        arrID = new II[2];
                        // Medication uses June2014 as the extension, not Aug2015. The other
                        // June2014 sections are Immunization, Planofcare, Functional,
                        // ReasonforReferral and Procedures.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationsSection), June2014, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationsSection), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.Problems:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemSection), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemSection), string.Empty, string.Empty);
                        arrID[1] = ID2;

                    }
                    break;
                case CDACommon.SectionName.Purpose:
                    {
                        // Purpose calls a two-argument CreateArrID that yields the whole II array
                        // directly, instead of a single II placed into a sized array. Its length
                        // is set by that helper, not here.
                        arrID = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PurposeSection), string.Empty);

                    }
                    break;
                case CDACommon.SectionName.Results:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Resultssection), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Resultssection), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.DiagImgReport:
                    {
                        // Diagnostic imaging uses the Notes template identifier with a fixed
                        // literal extension and only one entry. This is identical to the Notes
                        // case at the end of the switch.
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Notes), "2016-11-01", string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.Vitals:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSign), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSign), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.Immunization:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Immunization), June2014, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Immunization), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.SocialHistory:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SocialHistory), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SocialHistory), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;

                case CDACommon.SectionName.Planofcare:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Planofcare), June2014, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Planofcare), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.Functional:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.FunctionalStatus), June2014, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.FunctionalStatus), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.ReasonforReferral:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ReasonforReferral), June2014, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ReasonforReferral), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.Procedures:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedures), June2014, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedures), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.Instructions:
                    {
                        // Single-entry sections with an empty extension carry only the root:
                        // Instructions, ChiefComplaint, PatDecAids, MedicationAdministered,
                        // FutureApp, DiagnosticTest, FutureScheduledTest, Goals and Assessments.
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Instructions), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.Encounter:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Encounter), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Encounter), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.ChiefComplaint:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ChiefComplaint), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.PatDecAids:
                    {
                        arrID = new II[1];
                        // PatDecAids takes the InstructionAct identifier rather than one matching
                        // its own name.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.InstructionAct), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.MedicationAdministered:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedAdministered), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.FutureApp:
                    {
                        arrID = new II[1];
                        // FutureApp takes the AssessmentandPlan identifier.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AssessmentandPlan), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.DiagnosticTest:
                    {
                        arrID = new II[1];
                        // DiagnosticTest and FutureScheduledTest reuse the Planofcare root but get
                        // only the entry without an extension. The Planofcare section itself gets
                        // two entries.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Planofcare), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.FutureScheduledTest:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Planofcare), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.MentalStatus:
                    {
                        arrID = new II[1];
                        // Single entry carrying the Aug2015 extension, with no second
                        // empty-extension entry. MentalStatus, HealthConcerns, HealthAct and
                        // Cognitive follow this shape.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MentalStatus), Aug2015, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.Goals:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Goals), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.HealthConcerns:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HealthConcerns), Aug2015, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.Assessments:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Assessment), string.Empty, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.UDI:
                    {
                        arrID = new II[2];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.UDI), Aug2015, string.Empty);
                        arrID[0] = ID1;
                        II ID2 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.UDI), string.Empty, string.Empty);
                        arrID[1] = ID2;
                    }
                    break;
                case CDACommon.SectionName.HealthAct:
                    {
                        arrID = new II[1];
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HealthAct), Aug2015, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.Cognitive:
                    {
                        arrID = new II[1];
                        // Cognitive produces exactly the same entry as MentalStatus, built from
                        // the MentalStatus identifier.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MentalStatus), Aug2015, string.Empty);
                        arrID[0] = ID1;
                    }
                    break;
                case CDACommon.SectionName.Notes:
                    {
                        arrID = new II[1];
                        // Same single dated Notes entry as the DiagImgReport case. Changing one of
                        // the two does not change the other.
                        II ID1 = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Notes), "2016-11-01", string.Empty);
                        arrID[0] = ID1;
                    }
                    break;


            }
            // Callers must handle a null result for sections outside the switch. In every other
            // case each element is filled, and the array has one or two entries except for
            // Purpose, whose length comes from the helper.
            return arrID;
        }
        #endregion
    }
}
