using System;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Xml.XPath;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using Microsoft.CSharp;
using System.Dynamic;
using Newtonsoft.Json;
using CCD.DAL;


namespace CCD {
    public partial class CDADocCreation {
        /// <summary>
        /// Section
        /// </summary>
        /// <param name="objTemplateID">templateId[]</param>
        /// <param name="objCode">Code</param>
        /// <param name="objTitle">Title</param>
        /// <param name="objText">Text</param>
        /// <param name="objEntry">Entry[]</param>
        /// <param name="objInformant">Informant[]</param>
        /// <returns></returns>
        public POCD_MT000040Section CreateSection(II[] objTemplateID, CE objCode, ST objTitle, StrucDocText objText, POCD_MT000040Entry[] objEntry, POCD_MT000040Informant12[] objInformant) {
            // Builds a section from the given parts; any argument passed as null leaves that field
            // unset on the section instead of overwriting it with null.
            POCD_MT000040Section objSection = new POCD_MT000040Section();
            if (objTemplateID != null) {
                objSection.templateId = objTemplateID;
            }
            if (objCode != null) {
                objSection.code = objCode;
            }
            if (objTitle != null) {
                objSection.title = objTitle;
            }
            if (objText != null) {
                objSection.text = objText;
            }
            if (objEntry != null) {
                objSection.entry = objEntry;
            }
            if (objInformant != null) {
                objSection.informant = objInformant;
            }
            return objSection;
        }


        /// Create a Section with Common fuctionality
        /// <param name="dtOrganization">Organization Information datatable</param>
        /// <param name="dtPrescriber">Prescriber Information datatable</param>
        /// <param name="Dt">General Information datatable</param>
        /// <param name="objSectionName">Summary Purpose Section Name</param>
        /// <param name="objEntryChoiseType">Entry Choise Type - <br />Example like 
        /// LabResult, Diagnosis, ChiefComplaint, HistoricalSocialOrFamilyFinding, PreviousSurgeryIntervention, Medication, 
        /// HospitalAdmissionDischargeMedication, HospitalDischargeMedication, FamilyHistoryDiseaseObservation,
        /// HealthConcern, Goal, NonMedicinalSupply, Equipment, AdvanceDirective, GeneralInstruction, FollowUpInstruction, 
        /// ProcedureOrder, HistorySurgery, Death, HospitalAdmission,
        /// AdmissionDate, BirthDate, 
        /// Procedure, PastIll, Medications, Allergies, Immunizations, VitalSign, SocialHistory, Payers, PatientStory, 
        /// Encounters, CarePlan</param>
        /// <param name="objSubEntryChoiseType">Sub Entry Choise Type - <br />Example like 
        /// LabResultText, LoinCode, MedicationProduct, VitalSign, Immunization, Allergies,
        /// Medication, Problem, PastillnessResolutionDate, FamilyHistoryObservation, SocialHistoryObservation,
        /// VitalSignResult, ImmunizationMedicationInformation, AllergyProblemAct</param>
        /// <returns>Section Object</returns>
        public POCD_MT000040Section CreateCommonSection(DataTable dtOrganization, DataTable dtPrescriber, DataTable Dt, DataTable dtAllInfo,
            CDACommon.SectionName objSectionName, CDACommon.EntryChoiseType objEntryChoiseType, CDACommon.EntryChoiseType objSubEntryChoiseType, CDACommon.TemplateIdentifier objTemplateIdentifier, 
            string SummaryPurpose, CDAApIMethods objAPI) {

            II[] objTemplateId = CreateTemplateBasedOnSection(objSectionName);

            CE objCode = null;
            // Notes take their code from the first row of Dt, so the section is coded as that
            // note's own template; other sections use a fixed code per section name.
            if (objSectionName == CDACommon.SectionName.Notes) {
                // Only the first row is read for the code; extra rows do not change it. An empty
                // or null table falls through to the generic note code.
                if (Dt != null && Dt.Rows.Count > 0) {
                    objCode = CreateCodeCE(Dt.Rows[0]["ClinicalNoteID"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), Dt.Rows[0]["TemplateName"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                }
                else {
                    // Generic LOINC note code used when no note rows are available, so a Notes
                    // section still carries a coded type.
                    objCode = CreateCodeCE("34109-9", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Note", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                }
            } else {
                objCode = CreateCodeBasedOnSection(objSectionName);
            }
            ST objTitle = CreateTitleBasedOnSection(objSectionName);
            // Entries are built from the same tables as the text; the sub entry type and template
            // identifier pass through unchanged to shape nested entries.
            POCD_MT000040Entry[] objEntry = CreateEntry(Dt, dtAllInfo, dtPrescriber, dtOrganization, objEntryChoiseType, 
                objSectionName, objSubEntryChoiseType, objTemplateIdentifier);
            // This new section is replaced at once by the result of CreateSection, so only that
            // result is returned.
            POCD_MT000040Section objSection = new POCD_MT000040Section();
            // Informants are never set for common sections; the readable text is built from the
            // same Dt, dtAllInfo and summary purpose.
            objSection = CreateSection(objTemplateId, objCode, objTitle, CreateTextOnSectionName(objSectionName, Dt, dtAllInfo, SummaryPurpose, objAPI), objEntry, null);
            return objSection;
        }

    }

}
