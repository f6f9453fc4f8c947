/*
 * Turns internal codes and labels into the strings a clinical-document builder needs, and drives
 * building and serializing that document. Most of the class is static lookups: switch tables that
 * take an enum member or a free-text code and return a template root, a coding-system identifier,
 * a code or a display name, with an empty string (or a fallback) when nothing matches. The
 * instance methods work as a chain: CreateXml or GenerateCCD gets a table of sections,
 * CreateCDADoc has a CDADocCreation object build the document, serializes it to UTF-8 XML and adds
 * a stylesheet instruction, and CreateFile writes a result to disk. The connection string set on
 * the instance is passed to every data-access object along the way. One static value, the patient
 * age, is shared state that the vital-sign lookup reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
namespace CCD
{
    /// <summary>
    /// Holds both the stateless lookup tables, which are static and need no instance, and the
    /// document-generation methods, which need an instance whose connection string has been set.
    /// </summary>
    public class CDACommon
    {

        /// <summary>
        /// Backing store for prt_ConnectionString; it stays null when the parameterless constructor
        /// is used and nothing is assigned afterwards.
        /// </summary>
        private string ConnString;
        /// <summary>
        /// Every instance method reads this value and hands it to CDAApIMethods, CDADocCreation or
        /// DBOperation, so it must be set before CreateXml, CreateCDADoc, GenerateCCD or CreateFile
        /// is called.
        /// </summary>
        public string prt_ConnectionString { get { return ConnString; } set { ConnString = value; } }
        #region common
        /// <summary>
        /// Stores the connection string through the property, so later calls to the generation
        /// methods can reach the database.
        /// </summary>
        public CDACommon(string ConnectionString)
        {
            prt_ConnectionString = ConnectionString;
        }
        /// <summary>
        /// Leaves the connection string null; a caller using this constructor must set
        /// prt_ConnectionString before any instance method that reaches the database, while the
        /// static lookups work without it.
        /// </summary>
        public CDACommon()
        {

        }
        /// <summary>
        /// Returns true only when the table exists and has at least one row, so null and empty
        /// tables are treated the same; for example, a table with zero rows gives false.
        /// </summary>
        public static bool CheckDataTable(System.Data.DataTable dt)
        {
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// The next lines are public static fields rather than constants, so any code that holds
        /// the class can reassign them for the whole process.
        /// </summary>
        public static string POCD_MT000040InfrastructureRoottypeIdRoot = "2.16.840.1.113883.1.3";
        public static string POCD_MT000040InfrastructureRoottypeIdExtension = "POCD_HD000040";
        public static string EVNCRT = "EVN.CRT";
        /// <summary>
        /// GenerateCCD puts this text into the first slot of its result when no section table is
        /// supplied, so callers can tell that case apart from a generated document.
        /// </summary>
        public static string CCDMessage = "User: Clinical Summary Configuration is not Enabled For This Location.Contact support@vendor.example";
        /// <summary>
        /// The enums from here on name coded values by member name; the lookup methods below switch
        /// on members, and no member has an explicit number, so the numeric value of each follows
        /// its position in the list.
        /// </summary>
        public enum CCDCDAAddressType
        {
            HP,
            HV,
            WP,
            H
        }
        public enum CCDCDANullFlavor
        {
            NI
        }
        public enum CCDCDANameUse
        {
            IDE
        }
        public enum CCDCDAClassCode
        {
            ORG,
            PAT,
            PSN,
            PLC,
            ENT,
            ROIOVL,
            PRS,
            DOCSECT,
            ACT,
            SPEC,
            DOCBODY,
            SBADM,
            SPLY,
            ASSIGNED,
            DEV,
            BIRTHPL,
            DOCCLIN,
            CONS,
            OBS,
            ENC,
            DOC,
            PROC,
            GUARD,
            MMAT,
            MNT,
            MANU,
            PART,
            ROL,
            PCPR
        }
        public enum CCDCDATypeCode
        {
            CST,
            COMP,
            INF,
            PRCP,
            FLFS,
            LA,
            LOC,
            PRF,
            PRCN,
            PRD,
            RCT,
            REFV,
            RESP,
            SPC,
            SBJ,
            AUTHEN,
            AUT,
            AUTH,
            CSM,
            ENT,
            DOC
        }
        public enum CCDCDAMoodCode
        {
            EVN,
            RQO
        }
        public enum CCDCDADeterminerCode
        {
            INSTANCE,
            KIND
        }
        /// <summary>
        /// None is the last member, so it is the largest underlying value rather than zero; a
        /// default-initialized variable of this enum is Act, not None.
        /// </summary>
        public enum EntryChoiseType
        {
            Act,
            Encounter,
            Observation,
            ObservationMedia,
            Organizer,
            Procedure,
            RegionOfInterest,
            SubstanceAdministration,
            Supply,
            None
        }
        /// <summary>
        /// Clinical is the member CreateCDADoc writes into the builder's mode in its first
        /// overload, and the second overload takes its mode as a string that is compared to
        /// "Portability".
        /// </summary>
        public enum XMLType
        {
            Referral,
            Clinical,
            VDT,
            Portability,
            APIDataCatReq,
            APIALLDataReq
        }
        /// <summary>
        /// Section names here are not the same set as CommonNameCode or TemplateIdentifier; no
        /// lookup in this class converts between them, so a new section needs matching members
        /// added in each enum that is used for it.
        /// </summary>
        public enum SectionName
        {
            Allergies,
            MEdication,
            Problems,
            Purpose,
            ProblemStatus,
            AllergyStatus,
            AllergyReaction,
            MedicationType,
            MedicationStatus,
            MedicationSupply,
            Results,
            Vitals,
            Immunization,
            ImmunizationMedication, SocialHistory, SeverityObservation, ProblemObservation, Planofcare, Functional, ReasonforReferral, Procedures, Instructions, Encounter, EncounterAct, ChiefComplaint, FutureApp, FutureScheduledTest, PatDecAids, DiagnosticTest, MedicationAdministered, DateandLocationofVisit, EncounterDiagnosis, EncounterStatus, MentalStatus, Goals, HealthConcerns, Cognitive, Assessments, UDI, HealthAct, MentalStatusObservation, PlanofCareObservation, PlanEncounter, PlanMedication, LabTest, DiagImgReport, Notes, ImmunizationRefusalReason
        }
        public enum Statuscode
        {
            completed
        }
        /// <summary>
        /// Formats a phone number as a tel URI only when the input is exactly ten characters; null,
        /// empty or any other length, such as an eleven-digit number with a leading 1, returns an
        /// empty string.
        /// </summary>
        public static string CreateTelephone(string Phone)
        {
            string strTelephone = string.Empty;
            if (!string.IsNullOrEmpty(Phone))
            {
                // Length is the only check, so the characters are not tested for being digits; a
                // ten-character value containing dashes or letters is still split and formatted.
                if (Phone.Length == 10)
                {
                    string strAreacode = string.Empty;
                    string prefixcode = string.Empty;
                    string Lastfour = string.Empty;
                    strAreacode = Phone.Substring(0, 3);
                    prefixcode = Phone.Substring(3, 3);
                    Lastfour = Phone.Substring(6, 4);
                    // The ten characters are split 3-3-4; for example "5551234567" becomes
                    // "tel:+1(555)-123-4567".
                    strTelephone = "tel:+1(" + strAreacode + ")-" + prefixcode + "-" + Lastfour;
                }
            }
            return strTelephone;
        }
        /// <summary>
        /// Members are keys for FetchTemplateIdentifier, which returns a template root for most of
        /// them; None, CognitiveStatus, AllPopulationCount and DiagImgReport have no case there and
        /// give an empty string.
        /// </summary>
        public enum TemplateIdentifier
        {
            AlertsSection,
            HITSPAlertsSection,
            HITSPActAlertsSection,
            IHEAlertsSection,
            IHEActAlertsSection1,
            IHEActAlertsSection2,
            ProblemSection,
            HITSPProblemSection,
            IHEProblemSection,
            MedicationsSection,
            HITSPMedicationsSection,
            IHEMedicationsSection,
            AlertObservation1,
            AlertObservation2,
            IHEAlertObservation1,
            IHEAlertObservation2,
            ProblemAct,
            HITSPProblemAct,
            IHEProblemAct1,
            IHEProblemAct2,
            ProblemObservation,
            IHEProblemObservation,
            AlertStatusObservation,
            ProblemStatusObservation,
            ReactionObservation,
            SeverityObservation,
            MedicationStatusObservation,
            MedicationActivity,
            HITSPMedicationActivity,
            IHEMedicationActivity,
            IHEMedicationActivity1,
            Product,
            HITSPProduct,
            IHEProduct,
            MedicationType,
            HITSPMedicationType,
            SupplyActivity,
            HITSPSupplyActivity,
            IHESupplyActivity,
            PurposeSection,
            PurposeActivity,
            Resultssection,
            IHEResultssection,
            HITSPResultssection,
            Resultobservation,
            IHEResultobservation,
            HITSPResultobservation,
            Resultorganizer,
            Procedureactivity,
            IHEProcedureactivity,
            HITSPProcedureactivity, None, VitalSign, Immunization, ImmunizationAct, ImmunizationMedication, SocialHistory, MedicationAllergy, AllergyObservation, AllergyAct, MedicationInformation, Planofcare, FunctionalStatus, ReasonforReferral, Procedures, Instructions, Encounter, EncounterAct, PlanOfCareAct, VitalSignObservation, VitalSignOrganizer, InstructionAct, MedAdministered, AssessmentandPlan, ChiefComplaint, EncounterDiagnosis, MentalStatus, Goals, HealthConcerns, CognitiveStatus, ProductInstance, ScopingEntity, Assessment, UDI, GoalObservation, HealthObservation, HealthAct, MentalStatusObservation, PlanofCareObservation, EntryReference, PlanEncounter,Indication, PlanMedicationActivity, AllPopulationCount, Notes, NoteActivity, ImmunizationRefusalReason, DiagImgReport
        }
        /// <summary>
        /// Maps a template member to its root identifier with one case per member; no default
        /// branch, so members without a case return string.Empty. Some different members return the
        /// same string, as the case labels below show.
        /// </summary>
        public static string FetchTemplateIdentifier(TemplateIdentifier objTemplateIdentifier)
        {
            string strTemplateId = string.Empty;
            switch (objTemplateIdentifier)
            {
                case TemplateIdentifier.AlertObservation1:
                    strTemplateId = "2.16.840.1.113883.10.20.1.18";
                    break;
                case TemplateIdentifier.AlertObservation2:
                    strTemplateId = "2.16.840.1.113883.10.20.1.28";
                    break;
                case TemplateIdentifier.IHEAlertObservation1:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.5";
                    break;
                case TemplateIdentifier.IHEAlertObservation2:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.6";
                    break;
                case TemplateIdentifier.AlertsSection:
                    strTemplateId = "2.16.840.1.113883.10.20.1.2";
                    break;
                case TemplateIdentifier.HITSPAlertsSection:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.102";
                    break;
                case TemplateIdentifier.IHEAlertsSection:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.3.13";
                    break;
                case TemplateIdentifier.HITSPActAlertsSection:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.6";
                    break;
                // IHEActAlertsSection1 and IHEProblemAct1 return the identical string, so a
                // document cannot tell from this value alone which member produced it.
                case TemplateIdentifier.IHEActAlertsSection1:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.5.1";
                    break;
                case TemplateIdentifier.IHEActAlertsSection2:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.5.3";
                    break;
                case TemplateIdentifier.AlertStatusObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.28";
                    break;
                case TemplateIdentifier.MedicationsSection:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.1.1";
                    break;
                case TemplateIdentifier.HITSPMedicationsSection:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.112";
                    break;
                case TemplateIdentifier.IHEMedicationsSection:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.3.19";
                    break;
                case TemplateIdentifier.ProblemAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.3";
                    break;
                case TemplateIdentifier.HITSPProblemAct:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.7";
                    break;
                case TemplateIdentifier.IHEProblemAct1:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.5.1";
                    break;
                case TemplateIdentifier.IHEProblemAct2:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.5.2";
                    break;
                case TemplateIdentifier.ProblemObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.4";
                    break;
                case TemplateIdentifier.IHEProblemObservation:
                    // Same value as IHEAlertObservation1; the two members are interchangeable as
                    // far as this lookup is concerned.
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.5";
                    break;
                case TemplateIdentifier.ProblemSection:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.5.1";
                    break;
                case TemplateIdentifier.HITSPProblemSection:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.103";
                    break;
                case TemplateIdentifier.IHEProblemSection:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.3.6";
                    break;
                case TemplateIdentifier.ProblemStatusObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.6";
                    break;
                case TemplateIdentifier.ReactionObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.9";
                    break;
                case TemplateIdentifier.SeverityObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.8";
                    break;
                case TemplateIdentifier.MedicationStatusObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.1.47";
                    break;
                case TemplateIdentifier.MedicationActivity:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.16";
                    break;
                case TemplateIdentifier.HITSPMedicationActivity:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.8";
                    break;
                case TemplateIdentifier.IHEMedicationActivity:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.7";
                    break;
                case TemplateIdentifier.IHEMedicationActivity1:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.7.1";
                    break;
                case TemplateIdentifier.Product:
                    strTemplateId = "2.16.840.1.113883.10.20.1.53";
                    break;
                case TemplateIdentifier.HITSPProduct:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.8.2";
                    break;
                case TemplateIdentifier.IHEProduct:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.7.2";
                    break;
                case TemplateIdentifier.MedicationType:
                    strTemplateId = "2.16.840.1.113883.3.88.11.32.10";
                    break;
                case TemplateIdentifier.HITSPMedicationType:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.8.1";
                    break;
                case TemplateIdentifier.SupplyActivity:
                    strTemplateId = "2.16.840.1.113883.10.20.1.34";
                    break;
                case TemplateIdentifier.HITSPSupplyActivity:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.8.3";
                    break;
                case TemplateIdentifier.IHESupplyActivity:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.7.3";
                    break;
                case TemplateIdentifier.PurposeSection:
                    strTemplateId = "2.16.840.1.113883.10.20.1.13";
                    break;
                case TemplateIdentifier.PurposeActivity:
                    strTemplateId = "2.16.840.1.113883.10.20.1.30";
                    break;
                case TemplateIdentifier.Resultssection:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.3.1";
                    break;
                case TemplateIdentifier.IHEResultssection:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.3.28";
                    break;
                case TemplateIdentifier.HITSPResultssection:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.122";
                    break;
                case TemplateIdentifier.Resultobservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.2";
                    break;
                case TemplateIdentifier.IHEResultobservation:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.13";
                    break;
                case TemplateIdentifier.HITSPResultobservation:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.15.1";
                    break;
                case TemplateIdentifier.Resultorganizer:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.1";
                    break;
                case TemplateIdentifier.Procedureactivity:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.14";
                    break;
                case TemplateIdentifier.IHEProcedureactivity:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.4.19";
                    break;
                case TemplateIdentifier.HITSPProcedureactivity:
                    strTemplateId = "2.16.840.1.113883.3.88.11.83.17";
                    break;
                case TemplateIdentifier.VitalSign:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.4.1";
                    break;
                case TemplateIdentifier.Immunization:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.2.1";
                    break;
                case TemplateIdentifier.ImmunizationAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.52";
                    break;
                case TemplateIdentifier.ImmunizationMedication:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.54";
                    break;
                case TemplateIdentifier.MedicationAllergy:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.6.1";
                    break;
                case TemplateIdentifier.AllergyObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.7";
                    break;
                case TemplateIdentifier.AllergyAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.30";
                    break;
                case TemplateIdentifier.MedicationInformation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.23";
                    break;
                case TemplateIdentifier.SocialHistory:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.17";
                    break;
                case TemplateIdentifier.Planofcare:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.10";
                    break;
                case TemplateIdentifier.FunctionalStatus:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.14";
                    break;
                case TemplateIdentifier.ReasonforReferral:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.3.1";
                    break;
                case TemplateIdentifier.Procedures:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.7.1";
                    break;
                case TemplateIdentifier.Instructions:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.45";
                    break;
                case TemplateIdentifier.Encounter:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.22.1";
                    break;
                case TemplateIdentifier.EncounterAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.49";
                    break;
                case TemplateIdentifier.PlanOfCareAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.39";
                    break;
                case TemplateIdentifier.VitalSignObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.27";
                    break;
                case TemplateIdentifier.VitalSignOrganizer:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.26";
                    break;
                case TemplateIdentifier.InstructionAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.20";
                    break;
                case TemplateIdentifier.MedAdministered:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.38";
                    break;
                case TemplateIdentifier.AssessmentandPlan:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.9";
                    break;
                case TemplateIdentifier.ChiefComplaint:
                    strTemplateId = "1.3.6.1.4.1.19376.1.5.3.1.1.13.2.1";
                    break;
                case TemplateIdentifier.EncounterDiagnosis:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.80";
                    break;
                case TemplateIdentifier.MentalStatus:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.56";
                    break;
                case TemplateIdentifier.Goals:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.60";
                    break;
                case TemplateIdentifier.HealthConcerns:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.58";
                    break;
                case TemplateIdentifier.ProductInstance:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.37";
                    break;
                case TemplateIdentifier.ScopingEntity:
                    strTemplateId = "2.16.840.1.113883.3.3719";
                    break;
                case TemplateIdentifier.Assessment:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.8";
                    break;
                case TemplateIdentifier.UDI:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.23";
                    break;
                case TemplateIdentifier.GoalObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.121";
                    break;
                case TemplateIdentifier.HealthObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.5";
                    break;
                case TemplateIdentifier.HealthAct:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.132";
                    break;
                case TemplateIdentifier.MentalStatusObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.74";
                    break;
                case TemplateIdentifier.PlanofCareObservation:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.44";
                    break;
                case TemplateIdentifier.EntryReference:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.122";
                    break;
                case TemplateIdentifier.PlanEncounter:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.40";
                    break;
                case TemplateIdentifier.Indication:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.19";
                    break;
                case TemplateIdentifier.PlanMedicationActivity:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.42";
                    break;
                case TemplateIdentifier.Notes:
                    strTemplateId = "2.16.840.1.113883.10.20.22.2.65";
                    break;
                case TemplateIdentifier.NoteActivity:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.202";
                    break;
                case TemplateIdentifier.ImmunizationRefusalReason:
                    strTemplateId = "2.16.840.1.113883.10.20.22.4.53";
                    break;
            }
            return strTemplateId;
        }
        /// <summary>
        /// Two lookups read this enum and they do not cover the same members: CONC has an
        /// identifier but no display name, and Complaint has a display name but no identifier.
        /// </summary>
        public enum CodingSystemName
        {
            CPT4,
            LOINC,
            NDC,
            RxNorm,
            SNOMEDCT,
            ActCode, RouteOfAdministration, CVX,CONC, Complaint
        }
        /// <summary>
        /// Returns the coding-system identifier for a member; Complaint has no case and returns
        /// string.Empty, so a caller pairing this with FetchCodingSystemName gets a name without an
        /// identifier for that member.
        /// </summary>
        public static string FetchCodingSystem(CodingSystemName objCodingSystemName)
        {
            string strCodingSystemName = string.Empty;
            switch (objCodingSystemName)
            {
                case CodingSystemName.CPT4:
                    strCodingSystemName = "2.16.840.1.113883.6.12";
                    break;
                case CodingSystemName.LOINC:
                    strCodingSystemName = "2.16.840.1.113883.6.1";
                    break;
                case CodingSystemName.NDC:
                    strCodingSystemName = "2.16.840.1.113883.6.69";
                    break;
                case CodingSystemName.RxNorm:
                    strCodingSystemName = "2.16.840.1.113883.6.88";
                    break;
                case CodingSystemName.SNOMEDCT:
                    strCodingSystemName = "2.16.840.1.113883.6.96";
                    break;
                case CodingSystemName.ActCode:
                    strCodingSystemName = "2.16.840.1.113883.5.4";
                    break;
                case CodingSystemName.RouteOfAdministration:
                    strCodingSystemName = "2.16.840.1.113883.5.112";
                    break;
                case CodingSystemName.CVX:
                    strCodingSystemName = "2.16.840.1.113883.12.292";
                    break;
                // CONC appears only in this method; FetchCodingSystemName returns an empty name
                // for it.
                case CodingSystemName.CONC:
                    strCodingSystemName = "2.16.840.1.113883.5.6";
                    break;
            }
            return strCodingSystemName;
        }
        /// <summary>
        /// Returns the human-readable coding-system name used alongside FetchCodingSystem; for
        /// example SNOMEDCT gives "SNOMED CT" and CPT4 gives "CPT-4", while CONC returns
        /// string.Empty.
        /// </summary>
        public static string FetchCodingSystemName(CodingSystemName objCodingSystemName)
        {
            string strCodingSystemName = string.Empty;
            switch (objCodingSystemName)
            {
                case CodingSystemName.CPT4:
                    strCodingSystemName = "CPT-4";
                    break;
                case CodingSystemName.LOINC:
                    strCodingSystemName = "LOINC";
                    break;
                case CodingSystemName.NDC:
                    strCodingSystemName = "NDC";
                    break;
                case CodingSystemName.RxNorm:
                    strCodingSystemName = "RxNorm";
                    break;
                case CodingSystemName.SNOMEDCT:
                    strCodingSystemName = "SNOMED CT";
                    break;
                case CodingSystemName.ActCode:
                    strCodingSystemName = "ActCode";
                    break;
                case CodingSystemName.RouteOfAdministration:
                    strCodingSystemName = "RouteOfAdministration";
                    break;
                case CodingSystemName.CVX:
                    strCodingSystemName = "CVX";
                    break;
                // Complaint appears only in this method; FetchCodingSystem returns an empty
                // identifier for it.
                case CodingSystemName.Complaint:
                    strCodingSystemName = "Complaint";
                    break;
            }
            return strCodingSystemName;
        }
        /// <summary>
        /// Members serve as keys for two parallel lookups, FetchCommonNameCode for the code and
        /// FetchCommonName for the display text, and not every member has an entry in both.
        /// </summary>
        public enum CommonNameCode
        {
            Status, Diagnosis, ASSERTION, Problems, Allergies, Medication, Purpose, DocumentationProcedure, Transferofcare, Results, None, Vitals, Immunization, SNOMEDCT, SocialHistory, SEV, CONC, Planofcare, Functional, ReasonforReferral, Procedures, Instructions, Encounter, ChiefComplaint, CPT4, PatDecAids, MedAdministered, FutureAppointment, AssessmentPlan, DiagnosticTest, FutureScheduledTest, Complaint, EncounterDiagnosis, MentalStatus, Goals, HealthConcerns, Condition, Cognitive, Assessments, UDI, GoalObservation, HealthObservation, Cognitivefunctionfinding, LabTest, DiagImgReport, Notes, NoteSubPart
        }
        /// <summary>
        /// Returns the code for a member. SocialHistory, SEV, PatDecAids, FutureAppointment,
        /// DiagnosticTest, FutureScheduledTest, LabTest and None have no case and return
        /// string.Empty, while some, such as ASSERTION and CONC, return their own name as the code.
        /// </summary>
        public static string FetchCommonNameCode(CommonNameCode objCommonNameCode)
        {
            string strCommonName = string.Empty;
            switch (objCommonNameCode)
            {
                case CommonNameCode.ASSERTION:
                    strCommonName = "ASSERTION";
                    break;
                case CommonNameCode.Diagnosis:
                    strCommonName = "282291009";
                    break;
                case CommonNameCode.Status:
                    strCommonName = "33999-4";
                    break;
                case CommonNameCode.Problems:
                    strCommonName = "11450-4";
                    break;
                case CommonNameCode.Allergies:
                    strCommonName = "48765-2";
                    break;
                case CommonNameCode.Medication:
                    strCommonName = "10160-0";
                    break;
                case CommonNameCode.Purpose:
                    strCommonName = "48764-5";
                    break;
                case CommonNameCode.DocumentationProcedure:
                    strCommonName = "23745001";
                    break;
                case CommonNameCode.Transferofcare:
                    strCommonName = "308292007";
                    break;
                case CommonNameCode.Results:
                    strCommonName = "30954-2";
                    break;
                case CommonNameCode.Vitals:
                    strCommonName = "8716-3";
                    break;
                case CommonNameCode.Immunization:
                    strCommonName = "11369-6";
                    break;
                case CommonNameCode.SNOMEDCT:
                    strCommonName = "59058001";
                    break;
                case CommonNameCode.Planofcare:
                    strCommonName = "18776-5";
                    break;
                case CommonNameCode.Functional:
                    strCommonName = "47420-5";
                    break;
                case CommonNameCode.ReasonforReferral:
                    strCommonName = "42349-1";
                    break;
                case CommonNameCode.Procedures:
                    strCommonName = "47519-4";
                    break;
                case CommonNameCode.Encounter:
                    strCommonName = "46240-8";
                    break;
                case CommonNameCode.Instructions:
                    strCommonName = "69730-0";
                    break;
                case CommonNameCode.CPT4:
                    strCommonName = "99213";
                    break;
                case CommonNameCode.MedAdministered:
                    strCommonName = "29549-3";
                    break;
                case CommonNameCode.AssessmentPlan:
                    strCommonName = "51847-2";
                    break;
                case CommonNameCode.ChiefComplaint:
                    strCommonName = "10154-3";
                    break;
                case CommonNameCode.Complaint:
                    strCommonName = "409586006";
                    break;
                case CommonNameCode.EncounterDiagnosis:
                    strCommonName = "29308-4";
                    break;
                case CommonNameCode.MentalStatus:
                    strCommonName = "10190-7";
                    break;
                case CommonNameCode.Goals:
                    strCommonName = "61146-7";
                    break;
                case CommonNameCode.HealthConcerns:
                    strCommonName = "75310-3";
                    break;
                case CommonNameCode.CONC:
                    strCommonName = "CONC";
                    break;
                case CommonNameCode.Condition:
                    strCommonName = "64572001";
                    break;
                // Cognitive returns the same code as Functional, so both members yield "47420-5"
                // even though FetchCommonName gives Cognitive no display name.
                case CommonNameCode.Cognitive:
                    strCommonName = "47420-5";
                    break;
                case CommonNameCode.Assessments:
                    strCommonName = "51848-0";
                    break;
                case CommonNameCode.UDI:
                    strCommonName = "46264-8";
                    break;
                case CommonNameCode.GoalObservation:
                    strCommonName = "58144-7";
                    break;
                case CommonNameCode.HealthObservation:
                    strCommonName = "11323-3";
                    break;
                case CommonNameCode.Cognitivefunctionfinding:
                    strCommonName = "373930000";
                    break;
                case CommonNameCode.Notes:
                    strCommonName = "11506-3";
                    break;
                case CommonNameCode.NoteSubPart:
                    strCommonName = "34109-9";
                    break;
                case CommonNameCode.DiagImgReport:
                    strCommonName = "18748-4";
                    break;
            }
            return strCommonName;
        }
        /// <summary>
        /// Returns the display text for a member, the companion of FetchCommonNameCode.
        /// EncounterDiagnosis, AssessmentPlan, Condition, Cognitive, GoalObservation,
        /// HealthObservation, NoteSubPart, SNOMEDCT and None have no case here and return
        /// string.Empty, even where a code exists.
        /// </summary>
        public static string FetchCommonName(CommonNameCode objCommonNameCode)
        {
            string strCommonName = string.Empty;
            switch (objCommonNameCode)
            {
                case CommonNameCode.ASSERTION:
                    strCommonName = "ASSERTION";
                    break;
                case CommonNameCode.Diagnosis:
                    strCommonName = "Diagnosis";
                    break;
                case CommonNameCode.Status:
                    strCommonName = "Status";
                    break;
                case CommonNameCode.Problems:
                    strCommonName = "Problem List";
                    break;
                case CommonNameCode.Allergies:
                    strCommonName = "Allergies And Adverse Reactions";
                    break;
                case CommonNameCode.Medication:
                    strCommonName = "History of Medication Use";
                    break;
                case CommonNameCode.Purpose:
                    strCommonName = "Summary Purpose";
                    break;
                case CommonNameCode.DocumentationProcedure:
                    strCommonName = "Documentation Procedure";
                    break;
                case CommonNameCode.Transferofcare:
                    strCommonName = "Transfer of care";
                    break;
                case CommonNameCode.Results:
                    strCommonName = "Relevant Diagnostic Tests/Laboratory Data Narrative";
                    break;
                case CommonNameCode.Vitals:
                    strCommonName = "Vital Signs";
                    break;
                case CommonNameCode.Immunization:
                    strCommonName = "History of immunization Narrative";
                    break;
                case CommonNameCode.SocialHistory:
                    strCommonName = "Social History";
                    break;
                case CommonNameCode.SEV:
                    strCommonName = "SEV";
                    break;
                case CommonNameCode.CONC:
                    strCommonName = "CONC";
                    break;
                case CommonNameCode.Planofcare:
                    strCommonName = "Plan of Treatment";
                    break;
                case CommonNameCode.Functional:
                    strCommonName = "Functional Status";
                    break;
                case CommonNameCode.Procedures:
                    strCommonName = "History of Procedures";
                    break;
                case CommonNameCode.ReasonforReferral:
                    strCommonName = "Referral";
                    break;
                case CommonNameCode.Instructions:
                    strCommonName = "Clinical Instructions";
                    break;
                case CommonNameCode.Encounter:
                    // The Encounter member is displayed as "Encounter Diagnoses", while the
                    // separate EncounterDiagnosis member has no display text in this method.
                    strCommonName = "Encounter Diagnoses";
                    break;
                case CommonNameCode.PatDecAids:
                    strCommonName = "Patient Decision Aids";
                    break;
                case CommonNameCode.MedAdministered:
                    strCommonName = "Medications Administered During Visit";
                    break;
                case CommonNameCode.FutureAppointment:
                    strCommonName = "Future Appointment";
                    break;
                case CommonNameCode.DiagnosticTest:
                    strCommonName = "Diagnostic Test Pending";
                    break;
                case CommonNameCode.FutureScheduledTest:
                    strCommonName = "Future scheduled tests";
                    break;
                case CommonNameCode.ChiefComplaint:
                    strCommonName = "Chief Complaints";
                    break;
                case CommonNameCode.Complaint:
                    strCommonName = "Complaint";
                    break;
                case CommonNameCode.CPT4:
                    strCommonName = "CPT-4";
                    break;
                case CommonNameCode.MentalStatus:
                    strCommonName = "Cognitive Status";
                    break;
                case CommonNameCode.Goals:
                    strCommonName = "Goals";
                    break;
                case CommonNameCode.HealthConcerns:
                    strCommonName = "Health Concerns Document";
                    break;
                case CommonNameCode.Assessments:
                    strCommonName = "Assessments";
                    break;
                case CommonNameCode.UDI:
                    strCommonName = "Medical Equipment";
                    break;
                case CommonNameCode.Cognitivefunctionfinding:
                    strCommonName = "Cognitive function";
                    break;
                case CommonNameCode.LabTest:
                    strCommonName = "Lab Test";
                    break;
                case CommonNameCode.DiagImgReport:
                    strCommonName = "Diagnostic Imaging Report";
                    break;
                case CommonNameCode.Notes:
                    strCommonName = "Notes";
                    break;
            }
            return strCommonName;
        }
        /// <summary>
        /// None is the value FetchProblemStatus returns for any unrecognized text, and
        /// FetchProblemStatusCode has no case for it.
        /// </summary>
        public enum ProblemStatusCode
        {
            Active, Inactive, Chronic, Intermittent, Recurrent,
            Ruleout, Ruledout, Resolved, None
        }
        /// <summary>
        /// Returns the code string for a problem status; None gives string.Empty. Used with
        /// FetchProblemStatus, "Chronic" becomes Chronic and then "90734009".
        /// </summary>
        public static string FetchProblemStatusCode(ProblemStatusCode objProblemStatusCode)
        {
            string strProblemstatus = string.Empty;
            switch (objProblemStatusCode)
            {
                case ProblemStatusCode.Active:
                    strProblemstatus = "55607006";
                    break;
                case ProblemStatusCode.Chronic:
                    strProblemstatus = "90734009";
                    break;
                case ProblemStatusCode.Inactive:
                    strProblemstatus = "73425007";
                    break;
                case ProblemStatusCode.Intermittent:
                    strProblemstatus = "7087005";
                    break;
                case ProblemStatusCode.Recurrent:
                    strProblemstatus = "255227004";
                    break;
                case ProblemStatusCode.Resolved:
                    strProblemstatus = "413322009";
                    break;
                case ProblemStatusCode.Ruledout:
                    strProblemstatus = "410516002";
                    break;
                case ProblemStatusCode.Ruleout:
                    strProblemstatus = "415684004";
                    break;
            }
            return strProblemstatus;
        }
        /// <summary>
        /// Parses status text into the enum by exact, case-sensitive match on the member names;
        /// "active", null, empty or any unknown text returns None, which FetchProblemStatusCode
        /// turns into an empty string.
        /// </summary>
        public static ProblemStatusCode FetchProblemStatus(string strProblemStatus)
        {
            ProblemStatusCode StrStatus = ProblemStatusCode.None;
            switch (strProblemStatus)
            {
                case "Active":
                    StrStatus = ProblemStatusCode.Active;
                    break;
                case "Chronic":
                    StrStatus = ProblemStatusCode.Chronic;
                    break;
                case "Inactive":
                    StrStatus = ProblemStatusCode.Inactive;
                    break;
                case "Intermittent":
                    StrStatus = ProblemStatusCode.Intermittent;
                    break;
                case "Recurrent":
                    StrStatus = ProblemStatusCode.Recurrent;
                    break;
                case "Resolved":
                    StrStatus = ProblemStatusCode.Resolved;
                    break;
                case "Ruledout":
                    StrStatus = ProblemStatusCode.Ruledout;
                    break;
                case "Ruleout":
                    StrStatus = ProblemStatusCode.Ruleout;
                    break;
            }
            return StrStatus;
        }
        /// <summary>
        /// The allergy lookups below take status as a string, not this enum; their keys include
        /// NoLongerActive, which is not a member here.
        /// </summary>
        public enum AlertStatusCode
        {
            Active, PriorHistory, InActive,None
        }
        /// <summary>
        /// Keys are case-sensitive status strings; NoLongerActive and InActive both return
        /// "73425007", which is also the Inactive code in FetchProblemStatusCode, while Active
        /// returns a different code from the problem-status Active. Unknown or null input returns
        /// string.Empty.
        /// </summary>
        public static string FetchAllergyStatusCode(string strAllergyStatus)
        {
            string StrStatus = string.Empty;
            switch (strAllergyStatus)
            {
                case "Active":
                    StrStatus = "55561003";
                    break;
                case "NoLongerActive":
                    StrStatus = "73425007";
                    break;
                case "PriorHistory":
                    StrStatus = "392521001";
                    break;
                case "InActive":
                    StrStatus = "73425007";
                    break;
            }
            return StrStatus;
        }
        /// <summary>
        /// Display-text companion to FetchAllergyStatusCode with the same four keys; for example
        /// "PriorHistory" gives "Prior History". Other input, null included, returns string.Empty.
        /// </summary>
        public static string FetchAllergyStatus(string strAllergyStatus)
        {
            string StrStatus = string.Empty;
            switch (strAllergyStatus)
            {
                case "Active":
                    StrStatus = "Active";
                    break;
                case "NoLongerActive":
                    StrStatus = "No Longer Active";
                    break;
                case "PriorHistory":
                    StrStatus = "Prior History";
                    break;
                case "InActive":
                    StrStatus = "InActive";
                    break;
            }
            return StrStatus;
        }
        /// <summary>
        /// Keys are the full display names, not short codes, so this is typically fed the output of
        /// FetchAllergySeverityType: "MTS" becomes "Moderate to Severe", which becomes "371924009".
        /// Anything else, including a short code passed directly, returns string.Empty.
        /// </summary>
        public static string FetchAllergySeverityTypeCode(string strSeverityType)
        {
            string StrStatus = string.Empty;
            switch (strSeverityType)
            {
                case "Fatal":
                    StrStatus = "399166001";
                    break;
                case "Mild":
                    StrStatus = "255604002";
                    break;
                case "Mild to Moderate":
                    StrStatus = "371923003";
                    break;
                case "Moderate":
                    StrStatus = "6736007";
                    break;
                case "Moderate to Severe":
                    StrStatus = "371924009";
                    break;
                case "Severe":
                    StrStatus = "24484000";
                    break;
            }
            return StrStatus;
        }
        /// <summary>
        /// Derives a status label from a type code and, for type "1", an acknowledgement code.
        /// Every branch assigns a non-empty label, so the result is never empty.
        /// </summary>
        public static string FetchImmunizationStatus(string ImmType, string Ack_rec)
        {
            string StrStatus = string.Empty;
            switch (ImmType)
            {
                case "0":
                    StrStatus = "Queued For Processing";
                    break;
                // For "1", only an acknowledgement of exactly "AA" gives the accepted label; any
                // other value, including null or empty, falls into the rejected branch, since the
                // middle test of the else-if alone covers all of them.
                case "1":
                    if (Ack_rec == "AA")
                    {
                        StrStatus = "Accepted by Registry";
                    }
                    else if (Ack_rec == "" || Ack_rec != "AA" || Ack_rec == null)
                    {
                        StrStatus = "Rejected by Registry";
                    }
                    break;
                case "CA":
                    StrStatus = "Complete";
                    break;
                case "RE":
                    StrStatus = "Refused";
                    break;
                case "NA":
                    StrStatus = "Not administered";
                    break;
                case "PA":
                    StrStatus = "Partially administered";
                    break;
                case "00":
                    StrStatus = "Completed";
                    break;
                case "01":
                    StrStatus = "Completed";
                    break;
                case "02":
                    StrStatus = "Cancelled";
                    break;
                // StrStatus is still empty whenever this branch runs, so every unlisted type code,
                // null included, returns "Ready to Send".
                default:
                    if (string.IsNullOrEmpty(StrStatus))
                    {
                        StrStatus = "Ready to Send";
                    }
                    break;
            }
            return StrStatus;
        }
        /// <summary>
        /// Maps a free-text phone label to a use code by exact, case-sensitive comparison; for
        /// example "Cell Phone" gives "MC", "Home 2" gives "HP" and "Home Fax" gives "FX". The
        /// groups do not overlap, so at most one assignment fires.
        /// </summary>
        public static string GetCommunicationTypeCode(string Type)
        {
            string strtypecode = string.Empty;
            if (Type == "Assistant" || Type == "Car" || Type == "Callback" || Type == "Cell Phone" || Type == "Cellular" || Type == "Mobile" || Type == "Phone" || Type == "Telephone" || Type == "Vacation")
            {
                strtypecode = "MC";
            }
            if (Type == "Business" || Type == "business2" || Type == "Hospital" || Type == "Company" || Type == "Clinic" || Type == "Practice" || Type == "Work")
            {
                strtypecode = "WP";
            }
            if (Type == "Beeper")
            {
                strtypecode = "BN";
            }
            if (Type == "Home" || Type == "Home 2")
            {
                strtypecode = "HP";
            }
            if (Type == "Night")
            {
                strtypecode = "NP";
            }
            if (Type == "Business Fax" || Type == "Home Fax")
            {
                strtypecode = "FX";
            }
            // Anything unmatched, including null, empty or a different casing such as "home",
            // falls back to "MC" rather than returning empty.
            if (strtypecode == "")
                strtypecode = "MC";
            return strtypecode.Trim();
        }
        /// <summary>
        /// Prt_Age and _Age are static, so one age value is shared by every caller in the process;
        /// FetchVitalSignCode reads it for BMI, so it must be set just before that call and
        /// concurrent callers would see each other's value.
        /// </summary>
        public static string Prt_Age { get { return _Age; } set { _Age = value; } }
        public static string _Age;
        /// <summary>
        /// Maps a vital-sign label to its code by exact match; unknown labels return string.Empty.
        /// The two BMI labels are the only ones that depend on state outside the argument, namely
        /// Prt_Age.
        /// </summary>
        public static string FetchVitalSignCode(string VitalType)
        {
            string strvitalsigncode = string.Empty;
            switch (VitalType)
            {
                case "Height":
                    strvitalsigncode = "8302-2";
                    break;
                case "Weight":
                    strvitalsigncode = "29463-7";
                    break;
                case "BMI":
                    // Convert.ToInt32 returns 0 for a null age and throws FormatException for
                    // non-numeric text, so Prt_Age must be null or an integer string. Age "35"
                    // gives "39156-5"; age "20" or null (read as 0) gives "59576-9", since the
                    // test is strictly greater than 20.
                    if (Convert.ToInt32(Prt_Age) > 20)
                        strvitalsigncode = "39156-5";
                    else
                        strvitalsigncode = "59576-9";
                    break;
                case "BMI Percentile":
                    if (Convert.ToInt32(Prt_Age) > 20)
                        strvitalsigncode = "39156-5";
                    else
                        strvitalsigncode = "59576-9";
                    break;
                case "Systolic BP":
                    strvitalsigncode = "8480-6";
                    break;
                case "Diastolic BP":
                    strvitalsigncode = "8462-4";
                    break;
                case "RR":
                    strvitalsigncode = "9279-1";
                    break;
                case "O2":
                    strvitalsigncode = "59408-5";
                    break;
                case "Head Circumference":
                    strvitalsigncode = "8287-5";
                    break;
                case "Temp":
                    strvitalsigncode = "8310-5";
                    break;
                case "Sit. HR":
                    strvitalsigncode = "8867-4";
                    break;
                case "Inhaled Oxygen Concentration":
                    strvitalsigncode = "3150-0";
                    break;
                case "Weight for Length Percentile":
                    strvitalsigncode = "77606-2";
                    break;
                case "Head Occipital frontal Circumference Percentile":
                    strvitalsigncode = "8289-1";
                    break;
            }
            return strvitalsigncode;
        }
        /// <summary>
        /// Display-name companion to FetchVitalSignCode with the same labels; both BMI labels give
        /// "Body Mass Index", and unknown labels return string.Empty. Unlike the code lookup, this
        /// does not read Prt_Age.
        /// </summary>
        public static string FetchVitalSignDisplayName(string VitalType)
        {
            string strvitalsigndisplayname = string.Empty;
            switch (VitalType)
            {
                case "Height":
                    strvitalsigndisplayname = "Body Height";
                    break;
                case "Weight":
                    strvitalsigndisplayname = "Body Weight";
                    break;
                case "BMI":
                    strvitalsigndisplayname = "Body Mass Index";
                    break;
                case "BMI Percentile":
                    strvitalsigndisplayname = "Body Mass Index";
                    break;
                case "Systolic BP":
                    strvitalsigndisplayname = "Systolic blood pressure";
                    break;
                case "Diastolic BP":
                    strvitalsigndisplayname = "Diastolic blood pressure";
                    break;
                case "RR":
                    strvitalsigndisplayname = "Respiratory Rate";
                    break;
                case "O2":
                    strvitalsigndisplayname = "Oxygen Saturation";
                    break;
                case "Head Circumference":
                    strvitalsigndisplayname = "Head Circumference";
                    break;
                case "Temp":
                    strvitalsigndisplayname = "Body Temperature";
                    break;
                case "Sit. HR":
                    strvitalsigndisplayname = "Heart Rate";
                    break;
                case "Inhaled Oxygen Concentration":
                    strvitalsigndisplayname = "Inhaled Oxygen Concentration";
                    break;
                case "Weight for Length Percentile":
                    strvitalsigndisplayname = "Weight for Length Percentile";
                    break;
                case "Head Occipital frontal Circumference Percentile":
                    strvitalsigndisplayname = "Head Occipital frontal Circumference Percentile";
                    break;
            }
            return strvitalsigndisplayname;
        }
        /// <summary>
        /// Input is the full "code - name" text; the result is the code before the dash. For
        /// example "414285001 - Food Allergy" gives "414285001".
        /// </summary>
        public static string FetchAllergyTypeCode(string AllergyType)
        {
            string strAllergyType = string.Empty;
            switch (AllergyType)
            {
                case "416098002 - Drug Allergy":
                    strAllergyType = "416098002";
                    break;
                case "414285001 - Food Allergy":
                    strAllergyType = "414285001";
                    break;
                case "419199007 - Allergy to Substance":
                    strAllergyType = "419199007";
                    break;
                case "420134006 - Propensity to Adverse Reactions":
                    strAllergyType = "420134006";
                    break;
                case "418038007 - Propensity to Adverse Reactions to Substance":
                    strAllergyType = "418038007";
                    break;
                case "419511003 - Propensity to Adverse Reactions to Drug":
                    strAllergyType = "419511003";
                    break;
                case "418471000 - Propensity to Adverse Reactions to Food":
                    strAllergyType = "418471000";
                    break;
                case "59037007 - Drug Intolerance":
                    strAllergyType = "59037007";
                    break;
                case "235719002 - Food Intolerance":
                    strAllergyType = "235719002";
                    break;
                // Unmatched input, null included, returns the literal "NA" rather than an empty
                // string, which differs from FetchAllergyTypeName's empty result for the same
                // input.
                default:
                    strAllergyType = "NA";
                    break;
            }
            return strAllergyType;
        }
        /// <summary>
        /// Matches reaction text case-insensitively, so "Hives" and "HIVES" both give "247472004";
        /// unknown text returns "NA".
        /// </summary>
        public static string FetchAllergyReactionCode(string AllergyReaction)
        {
            string strAllergyReaction = string.Empty;
            // Calling ToLower on a null reaction throws NullReferenceException, so callers must
            // pass a non-null string; the other lookups here switch on null without throwing.
            switch (AllergyReaction.ToLower())
            {
                case "nausea":
                    strAllergyReaction = "422587007";
                    break;
                case "hives":
                    strAllergyReaction = "247472004";
                    break;
                case "rash":
                    strAllergyReaction = "200892002";
                    break;
                case "swelling":
                    strAllergyReaction = "278528006";
                    break;
                case "cough":
                    strAllergyReaction = "49727002";
                    break;
                case "unknown":
                    strAllergyReaction = "261665006";
                    break;
                case "diarrhea":
                    strAllergyReaction = "62315008";
                    break;
                case "vomiting":
                    strAllergyReaction = "15387003";
                    break;
                case "pain":
                    strAllergyReaction = "22253000";
                    break;
                case "shortness of breath":
                    strAllergyReaction = "267036007";
                    break;
                case "tongue swelling":
                    strAllergyReaction = "421262002";
                    break;
                case "tachycardia":
                    strAllergyReaction = "3424008";
                    break;
                case "anaphylaxis":
                    strAllergyReaction = "417516000";
                    break;
                case "allergic headache":
                    strAllergyReaction = "4448006";
                    break;
                default:
                    strAllergyReaction = "NA";
                    break;
            }
            return strAllergyReaction;
        }
        /// <summary>
        /// Returns the name part of the same "code - name" keys used by FetchAllergyTypeCode; for
        /// "59037007 - Drug Intolerance" it gives "Drug Intolerance", and unmatched input returns
        /// string.Empty rather than "NA".
        /// </summary>
        public static string FetchAllergyTypeName(string AllergyType)
        {
            string strAllergyType = string.Empty;
            switch (AllergyType)
            {
                case "416098002 - Drug Allergy":
                    strAllergyType = "Drug Allergy";
                    break;
                case "414285001 - Food Allergy":
                    strAllergyType = "Food Allergy";
                    break;
                case "419199007 - Allergy to Substance":
                    strAllergyType = "Allergy to Substance";
                    break;
                case "420134006 - Propensity to Adverse Reactions":
                    strAllergyType = "Propensity to Adverse Reactions";
                    break;
                case "418038007 - Propensity to Adverse Reactions to Substance":
                    strAllergyType = "Propensity to Adverse Reactions to Substance";
                    break;
                case "419511003 - Propensity to Adverse Reactions to Drug":
                    strAllergyType = "Propensity to Adverse Reactions to Drug";
                    break;
                case "418471000 - Propensity to Adverse Reactions to Food":
                    strAllergyType = "Propensity to Adverse Reactions to Food";
                    break;
                case "59037007 - Drug Intolerance":
                    strAllergyType = "Drug Intolerance";
                    break;
                case "235719002 - Food Intolerance":
                    strAllergyType = "Food Intolerance";
                    break;
            }
            return strAllergyType;
        }

        /// <summary>
        /// One of five lookups keyed on the same fourteen frequency codes; this one gives the
        /// numeric period that pairs with the unit from FetchDrugPeriodUnit. "TID" gives "8" with
        /// unit "h", "QOD" gives "2" with unit "d", and unknown codes return string.Empty.
        /// </summary>
        public static string FetchDrugPeriodValue(string DrugPeriodCode)
        {
            string StrPeriod = string.Empty;
            switch (DrugPeriodCode)
            {
                case "QD":
                    StrPeriod = "1";
                    break;
                case "OD":
                    StrPeriod = "1";
                    break;
                case "BID":
                    StrPeriod = "12";
                    break;
                case "TID":
                    StrPeriod = "8";
                    break;
                case "QID":
                    StrPeriod = "6";
                    break;
                case "QOD":
                    StrPeriod = "2";
                    break;
                // UD and PRN return the code itself instead of a number, and FetchDrugPeriodUnit
                // does the same, so callers must check for these before treating the value as
                // numeric.
                case "UD":
                    StrPeriod = "UD";
                    break;
                case "HS":
                    StrPeriod = "24";
                    break;
                case "Q4H":
                    StrPeriod = "4";
                    break;
                case "Q6H":
                    StrPeriod = "6";
                    break;
                case "Q8H":
                    StrPeriod = "8";
                    break;
                case "Q12H":
                    StrPeriod = "12";
                    break;
                case "PRN":
                    StrPeriod = "PRN";
                    break;
                case "WKLY":
                    StrPeriod = "7";
                    break;
            }
            return StrPeriod;
        }
        /// <summary>
        /// Only HS yields a non-empty time; every other listed code and any unknown code return
        /// string.Empty. IsPhaseInclude is true for HS alone, so the two methods select the same
        /// single case.
        /// </summary>
        public static string FetchDrugPeriodTime(string DrugPeriodCode)
        {
            string StrTime = string.Empty;
            switch (DrugPeriodCode)
            {
                case "QD":
                    StrTime = string.Empty;
                    break;
                case "OD":
                    StrTime = string.Empty;
                    break;
                case "BID":
                    StrTime = string.Empty;
                    break;
                case "TID":
                    StrTime = string.Empty;
                    break;
                case "QID":
                    StrTime = string.Empty;
                    break;
                case "QOD":
                    StrTime = string.Empty;
                    break;
                case "UD":
                    StrTime = string.Empty;
                    break;
                // This fixed string is the only time this lookup produces, and it is paired with a
                // 24-hour period from the value and unit lookups.
                case "HS":
                    StrTime = "198701012200";
                    break;
                case "Q4H":
                    StrTime = string.Empty;
                    break;
                case "Q6H":
                    StrTime = string.Empty;
                    break;
                case "Q8H":
                    StrTime = string.Empty;
                    break;
                case "Q12H":
                    StrTime = string.Empty;
                    break;
                case "PRN":
                    StrTime = string.Empty;
                    break;
                case "WKLY":
                    StrTime = string.Empty;
                    break;
            }
            return StrTime;
        }
        /// <summary>
        /// Turns a short severity code into the display name that FetchAllergySeverityTypeCode
        /// accepts; "U" maps to "Fatal", and unknown codes return string.Empty, which the code
        /// lookup also turns into an empty string.
        /// </summary>
        public static string FetchAllergySeverityType(string SeverityCode)
        {
            string strSeveritycode = string.Empty;
            switch (SeverityCode)
            {
                case "MI":
                    strSeveritycode = "Mild";
                    break;
                case "MTM":
                    strSeveritycode = "Mild to Moderate";
                    break;
                case "MO":
                    strSeveritycode = "Moderate";
                    break;
                case "MTS":
                    strSeveritycode = "Moderate to Severe";
                    break;
                case "SV":
                    strSeveritycode = "Severe";
                    break;
                case "U":
                    strSeveritycode = "Fatal";
                    break;
            }
            return strSeveritycode;
        }
        /// <summary>
        /// Unit companion to FetchDrugPeriodValue: day-based codes (QD, OD, QOD, WKLY) give "d" and
        /// hour-based codes give "h". For example "WKLY" gives "7" and "d", and "Q6H" gives "6" and
        /// "h".
        /// </summary>
        public static string FetchDrugPeriodUnit(string DrugPeriodCode)
        {
            string StrUnit = string.Empty;
            switch (DrugPeriodCode)
            {
                case "QD":
                    StrUnit = "d";
                    break;
                case "OD":
                    StrUnit = "d";
                    break;
                case "BID":
                    StrUnit = "h";
                    break;
                case "TID":
                    StrUnit = "h";
                    break;
                case "QID":
                    StrUnit = "h";
                    break;
                case "QOD":
                    StrUnit = "d";
                    break;
                case "UD":
                    StrUnit = "UD";
                    break;
                case "HS":
                    StrUnit = "h";
                    break;
                case "Q4H":
                    StrUnit = "h";
                    break;
                case "Q6H":
                    StrUnit = "h";
                    break;
                case "Q8H":
                    StrUnit = "h";
                    break;
                case "Q12H":
                    StrUnit = "h";
                    break;
                case "PRN":
                    StrUnit = "PRN";
                    break;
                case "WKLY":
                    StrUnit = "d";
                    break;
            }
            return StrUnit;
        }
        /// <summary>
        /// Only the exact codes "M" and "F" are recognized; lowercase, null or other values return
        /// string.Empty.
        /// </summary>
        public static string FetchGenderName(string Gender)
        {
            string strGender = string.Empty;
            switch (Gender)
            {
                case "M":
                    strGender = "Male";
                    break;
                case "F":
                    strGender = "Female";
                    break;
            }

            return strGender;
        }
        /// <summary>
        /// Null or empty input returns string.Empty, but any other unrecognized text falls to the
        /// default code, which is the same value returned for "Chronically ill".
        /// </summary>
        public static string FetchHealthStatus(string HealthStatus)
        {
            string strStatus = string.Empty;
            if (!string.IsNullOrEmpty(HealthStatus))
            {
                switch (HealthStatus)
                {
                    case "Alive and well":
                        strStatus = "81323004";
                        break;
                    case "In remission":
                        strStatus = "313386006";
                        break;
                    case "Symptom free":
                        strStatus = "162467007";
                        break;
                    case "Chronically ill":
                        strStatus = "161901003";
                        break;
                    case "Severely ill":
                        strStatus = "271593001";
                        break;
                    case "Disabled":
                        strStatus = "21134002";
                        break;
                    case "Severely disabled":
                        strStatus = "161045001";
                        break;
                    case "Deceased":
                        strStatus = "419099009";
                        break;
                    case "General health poor":
                        strStatus = "135818000";
                        break;
                    case "General health good":
                        strStatus = "135815002";
                        break;
                    // Because of this default, a typo such as "alive and well" in lowercase is
                    // reported with the chronically-ill code rather than left blank.
                    default:
                        strStatus = "161901003";
                        break;
                }
            }
            return strStatus;
        }
        /// <summary>
        /// True only for QD, OD, BID, TID and QID; the other listed codes and any unknown or null
        /// code give false.
        /// </summary>
        public static bool IsinstitutionSpecified(string DrugPeriodCode)
        {
            bool isInstitutionSpecified = false;
            switch (DrugPeriodCode)
            {
                case "QD":
                    isInstitutionSpecified = true;
                    break;
                case "OD":
                    isInstitutionSpecified = true;
                    break;
                case "BID":
                    isInstitutionSpecified = true;
                    break;
                case "TID":
                    isInstitutionSpecified = true;
                    break;
                case "QID":
                    isInstitutionSpecified = true;
                    break;
                case "QOD":
                    isInstitutionSpecified = false;
                    break;
                case "UD":
                    isInstitutionSpecified = false;
                    break;
                case "HS":
                    isInstitutionSpecified = false;
                    break;
                case "Q4H":
                    isInstitutionSpecified = false;
                    break;
                case "Q6H":
                    isInstitutionSpecified = false;
                    break;
                case "Q8H":
                    isInstitutionSpecified = false;
                    break;
                case "Q12H":
                    isInstitutionSpecified = false;
                    break;
                case "PRN":
                    isInstitutionSpecified = false;
                    break;
                case "WKLY":
                    isInstitutionSpecified = false;
                    break;
            }
            return isInstitutionSpecified;
        }

        /// <summary>
        /// True only for HS, matching the single case where FetchDrugPeriodTime returns a time;
        /// every other code, listed or not, gives false.
        /// </summary>
        public static bool IsPhaseInclude(string DrugPeriodCode)
        {
            bool isPhaseIncluded = false;
            switch (DrugPeriodCode)
            {
                case "QD":
                    isPhaseIncluded = false;
                    break;
                case "OD":
                    isPhaseIncluded = false;
                    break;
                case "BID":
                    isPhaseIncluded = false;
                    break;
                case "TID":
                    isPhaseIncluded = false;
                    break;
                case "QID":
                    isPhaseIncluded = false;
                    break;
                case "QOD":
                    isPhaseIncluded = false;
                    break;
                case "UD":
                    isPhaseIncluded = false;
                    break;
                case "HS":
                    isPhaseIncluded = true;
                    break;
                case "Q4H":
                    isPhaseIncluded = false;
                    break;
                case "Q6H":
                    isPhaseIncluded = false;
                    break;
                case "Q8H":
                    isPhaseIncluded = false;
                    break;
                case "Q12H":
                    isPhaseIncluded = false;
                    break;
                case "PRN":
                    isPhaseIncluded = false;
                    break;
                case "WKLY":
                    isPhaseIncluded = false;
                    break;
            }
            return isPhaseIncluded;
        }
        /// <summary>
        /// Recognizes only "RX" and "OTC" by exact case; other input returns string.Empty, as does
        /// FetchMedicationTypeName below for the same input.
        /// </summary>
        public static string FetchMedicationTypeCode(string RXType)
        {
            string strMedicationTypeCode = string.Empty;
            switch (RXType)
            {
                case "RX":
                    strMedicationTypeCode = "73639000";
                    break;
                case "OTC":
                    strMedicationTypeCode = "329505003";
                    break;
            }
            return strMedicationTypeCode;
        }
        public static string FetchMedicationTypeName(string RXType)
        {
            string strMedicationType = string.Empty;
            switch (RXType)
            {
                case "RX":
                    strMedicationType = "Prescription Drug";
                    break;
                case "OTC":
                    strMedicationType = "Over the counter products";
                    break;
            }
            return strMedicationType;
        }
        /// <summary>
        /// The status lookups below take strings, and their keys are not this enum's member names:
        /// InActive, Discontinue and completed have no key there, while NoLongerActive is a key but
        /// not a member.
        /// </summary>
        public enum MedicationStatusCode
        {
            Active, OnHold, PriorHistory, InActive, Discontinue,completed
        }
        /// <summary>
        /// Uses the same code for Active, NoLongerActive and PriorHistory as
        /// FetchAllergyStatusCode, plus "OnHold". Keys are case-sensitive; "InActive" and any
        /// unknown value return string.Empty.
        /// </summary>
        public static string FetchMedicationStatusCode(string strMedicationStatus)
        {
            string strStatus = string.Empty;
            switch (strMedicationStatus)
            {
                case "Active":
                    strStatus = "55561003";
                    break;
                case "NoLongerActive":
                    strStatus = "73425007";
                    break;
                case "PriorHistory":
                    strStatus = "392521001";
                    break;
                case "OnHold":
                    strStatus = "421139008";
                    break;
            }
            return strStatus;
        }
        public static string FetchMedicationStatus(string strMedicationStatus)
        {
            string strStatus = string.Empty;
            switch (strMedicationStatus)
            {
                case "Active":
                    strStatus = "Active";
                    break;
                case "NoLongerActive":
                    strStatus = "No Longer Active";
                    break;
                case "PriorHistory":
                    strStatus = "Prior History";
                    break;
                case "OnHold":
                    strStatus = "On Hold";
                    break;
            }
            return strStatus;
        }
        /// <summary>
        /// Turns a status into a lowercase state word: Active gives "active", while NoLongerActive
        /// and InActive both give "completed". PriorHistory and unknown values return string.Empty.
        /// </summary>
        public static string FetchAllergyStatusCodeonStatus(string strStatus)
        {
            string strCodeStatus = string.Empty;
            switch (strStatus)
            {
                case "Active":
                    strCodeStatus = "active";
                    break;
                case "NoLongerActive":
                    strCodeStatus = "completed";
                    break;
                case "InActive":
                    strCodeStatus = "completed";
                    break;
            }
            return strCodeStatus;
        }
        /// <summary>
        /// Only the single letters "H" and "N" map to a code; any other input returns string.Empty.
        /// </summary>
        public static string FetchEthnicityCode(string Ethnicitycode)
        {
            string strEthnicity = string.Empty;
            switch (Ethnicitycode)
            {
                case "H":
                    strEthnicity = "2135-2";
                    break;
                case "N":
                    strEthnicity = "2186-5";
                    break;
            }
            return strEthnicity;
        }
        /// <summary>
        /// Maps an abnormal-flag code to its description by exact, case-sensitive match; "h" is not
        /// "H". The "NULL" key is the four-letter text, not a null reference, and a null argument
        /// returns string.Empty.
        /// </summary>
        public static string FetchLabAbnormalFlags(string strAbnormalFlag)
        {
            string strStatus = string.Empty;
            switch (strAbnormalFlag)
            {
                case "<":
                    strStatus = "BELOW ABSOLUTE LOW-OFF INSTRUMENT SCALE";
                    break;

                case ">":
                    strStatus = "ABOVE ABSOLUTE HIGH-OFF INSTRUMENT SCALE";
                    break;

                case "A":
                    strStatus = "ABNORMAL (APPLIES TO NON-NUMERIC RESULTS)";
                    break;

                case "AA":
                    strStatus = "VERY ABNORMAL (APPLIES TO NON-NUMERICS UNITS, ANALOGOUS TO PANIC LIMITS FOR NUMERICS LIMITS)";
                    break;

                case "B":
                    strStatus = "BETTER--USE WHEN DIRECTION NOT RELEVANT";
                    break;

                case "D":
                    strStatus = "SIGNIFICANT CHANGE DOWN";
                    break;

                case "H":
                    strStatus = "ABOVE HIGH NORMAL";
                    break;

                case "HH":
                    strStatus = "ABOVE UPPER PANIC LIMITS";
                    break;

                case "I":
                    strStatus = "INTERMEDIATE";
                    break;

                case "L":
                    strStatus = "BELOW LOW NORMAL";
                    break;

                case "LL":
                    strStatus = "BELOW LOWER PANIC LIMITS";
                    break;

                case "MS":
                    strStatus = "MODERATELY SENSITIVE";
                    break;

                case "N":
                    strStatus = "NORMAL (APPLIES TO NON-NUMERIC RESULTS)";
                    break;

                case "NULL":
                    strStatus = "NO RANGE DEFINED, OR NORMAL RANGES DON'T APPLY";
                    break;

                case "R":
                    strStatus = "RESISTANT";
                    break;

                case "S":
                    strStatus = "SENSITIVE";
                    break;

                case "U":
                    strStatus = "SIGNIFICANT CHANGE UP";
                    break;

                case "VS":
                    strStatus = "VERY SENSITIVE";
                    break;

                case "W":
                    strStatus = "WORSE--USE WHEN DIRECTION NOT RELEVANT";
                    break;
            }

            return strStatus;
        }
        /// <summary>
        /// None has no case in either FetchResultTYpeCode or FetchResultType, so it yields empty
        /// strings; it is also what FetchResultTypeNameOnResultCode returns for unknown codes.
        /// </summary>
        public enum ResultTypeCode
        {
            Hematology,
            Chemistry,
            Serology,
            Virology,
            Toxicology,
            Microbiology,
            Imaging,
            Xray,
            Ultrasound,
            CT,
            MRI,
            Angiography,
            CardiacEcho,
            NuclearMedicine,
            Pathology,
            Procedure,
            VitalSign, None
        }
        /// <summary>
        /// Returns the code for a result category, one case per member except None, which returns
        /// string.Empty.
        /// </summary>
        public static string FetchResultTYpeCode(ResultTypeCode strResultType)
        {
            string Restype = string.Empty;
            switch (strResultType)
            {
                case ResultTypeCode.Angiography:
                    Restype = "77343006";
                    break;
                case ResultTypeCode.CardiacEcho:
                    Restype = "40701008";
                    break;
                case ResultTypeCode.Chemistry:
                    Restype = "275711006";
                    break;
                case ResultTypeCode.CT:
                    Restype = "77477000";
                    break;
                case ResultTypeCode.Hematology:
                    Restype = "252275004";
                    break;
                case ResultTypeCode.Imaging:
                    Restype = "363679005";
                    break;
                case ResultTypeCode.Microbiology:
                    Restype = "19851009";
                    break;
                case ResultTypeCode.MRI:
                    Restype = "113091000";
                    break;
                case ResultTypeCode.NuclearMedicine:
                    Restype = "371572003";
                    break;
                case ResultTypeCode.Pathology:
                    Restype = "108257001";
                    break;
                case ResultTypeCode.Procedure:
                    Restype = "71388002";
                    break;
                case ResultTypeCode.Serology:
                    Restype = "68793005";
                    break;
                case ResultTypeCode.Toxicology:
                    Restype = "69200006";
                    break;
                case ResultTypeCode.Ultrasound:
                    Restype = "16310003";
                    break;
                case ResultTypeCode.Virology:
                    Restype = "395124008";
                    break;
                case ResultTypeCode.VitalSign:
                    Restype = "46680005";
                    break;
                case ResultTypeCode.Xray:
                    Restype = "363680008";
                    break;
            }
            return Restype;
        }
        /// <summary>
        /// Most members return their own enum name through ToString, so renaming one changes the
        /// displayed text; CardiacEcho, NuclearMedicine, VitalSign and Xray use spelled-out text
        /// such as "X-ray" instead.
        /// </summary>
        public static string FetchResultType(ResultTypeCode strResultType)
        {
            string Restype = string.Empty;
            switch (strResultType)
            {
                case ResultTypeCode.Angiography:
                    Restype = ResultTypeCode.Angiography.ToString();
                    break;
                case ResultTypeCode.CardiacEcho:
                    Restype = "Cardiac Echo";
                    break;
                case ResultTypeCode.Chemistry:
                    Restype = ResultTypeCode.Chemistry.ToString();
                    break;
                case ResultTypeCode.CT:
                    Restype = ResultTypeCode.CT.ToString();
                    break;
                case ResultTypeCode.Hematology:
                    Restype = ResultTypeCode.Hematology.ToString();
                    break;
                case ResultTypeCode.Imaging:
                    Restype = ResultTypeCode.Imaging.ToString();
                    break;
                case ResultTypeCode.Microbiology:
                    Restype = ResultTypeCode.Microbiology.ToString();
                    break;
                case ResultTypeCode.MRI:
                    Restype = ResultTypeCode.MRI.ToString();
                    break;
                case ResultTypeCode.NuclearMedicine:
                    Restype = "Nuclear Medicine";
                    break;
                case ResultTypeCode.Pathology:
                    Restype = ResultTypeCode.Pathology.ToString();
                    break;
                case ResultTypeCode.Procedure:
                    Restype = ResultTypeCode.Procedure.ToString();
                    break;
                case ResultTypeCode.Serology:
                    Restype = ResultTypeCode.Serology.ToString();
                    break;
                case ResultTypeCode.Toxicology:
                    Restype = ResultTypeCode.Toxicology.ToString();
                    break;
                case ResultTypeCode.Ultrasound:
                    Restype = ResultTypeCode.Ultrasound.ToString();
                    break;
                case ResultTypeCode.Virology:
                    Restype = ResultTypeCode.Virology.ToString();
                    break;
                case ResultTypeCode.VitalSign:
                    Restype = "Vital Sign";
                    break;
                case ResultTypeCode.Xray:
                    Restype = "X-ray";
                    break;
            }
            return Restype;
        }
        /// <summary>
        /// Matches appointment types by exact case; "follow up" does not match "Follow UP". Every
        /// unmatched value, null included, gets the default, which is the same code as
        /// "consultation".
        /// </summary>
        public static string FetchAppintmentType(string ApptType)
        {
            string strAppointType = string.Empty;
            switch (ApptType)
            {
                case "New Patient":
                    strAppointType = "185349003";
                    break;
                case "Follow UP":
                    strAppointType = "439740005";
                    break;
                case "consultation":
                    strAppointType = "11429006";
                    break;
                case "Annual Health Exam":
                    strAppointType = "14736009";
                    break;
                default:
                    strAppointType = "11429006";
                    break;
            }
            return strAppointType;
        }
        /// <summary>
        /// The members match the string keys that FetchResultTypeNameOnResultCode switches on, so a
        /// member's ToString() can be passed to that method.
        /// </summary>
        public enum LabCorpResultTypeCode
        {
            ////'AC', 'CHEMISTRY (ANTIBIOTIC - (IP))
            ////'MA', 'CHEMISTRY   (IP)
            ////'MC', 'CHEMISTRY: (AUTOMATED) (IP)
            ////'SC', 'CHEMISTRY (DRUG, MANUAL) (IP      
            ////'HE', 'HEMATOLOGY   (IP)
            ////'SE', 'SEROLOGY (IP)
            ////'VI','VIRUS ISOLATION (IP)
            ////'TX', 'TOXICOLOGY   (IP)
            ////'MI', 'MICROBIOLOGY & SEROLOGY (IP)
            ////'IP', 'IMMUNOFIXATION (IP)
            ////'MP', 'MOLECULAR CHEMISTRY (PROTEIN ELEC)' (IP
            ////'GN', 'GENETICS   (IP)'
            AC,
            MA,
            MC,
            SC,
            HE,
            
            SE,
            VI,
            TX,
            MI,
            IP,
            
            MP,
            GN
        }
        public enum ResultValue
        {
            CE, NM, ST, TX, ED
        }
        /// <summary>
        /// Folds the two-letter codes into the broader category enum: AC, MA, MC and SC become
        /// Chemistry, IP and MP become Pathology, GN becomes Procedure. Unknown codes give None, so
        /// "HE" then yields "252275004" through FetchResultTYpeCode, while an unknown code yields
        /// an empty string.
        /// </summary>
        public static ResultTypeCode FetchResultTypeNameOnResultCode(string strResultType)
        {
            ResultTypeCode StrReType = ResultTypeCode.None;
            switch (strResultType)
            {
                case "AC":
                    StrReType = ResultTypeCode.Chemistry;
                    break;
                case "GN":
                    StrReType = ResultTypeCode.Procedure;
                    break;
                case "HE":
                    StrReType = ResultTypeCode.Hematology;
                    break;
                case "IP":
                    StrReType = ResultTypeCode.Pathology;
                    break;
                case "MA":
                    StrReType = ResultTypeCode.Chemistry;
                    break;
                case "MC":
                    StrReType = ResultTypeCode.Chemistry;
                    break;
                case "MI":
                    StrReType = ResultTypeCode.Microbiology;
                    break;
                case "MP":
                    StrReType = ResultTypeCode.Pathology;
                    break;
                case "SC":
                    StrReType = ResultTypeCode.Chemistry;
                    break;
                case "SE":
                    StrReType = ResultTypeCode.Serology;
                    break;
                case "TX":
                    StrReType = ResultTypeCode.Toxicology;
                    break;
                case "VI":
                    StrReType = ResultTypeCode.Virology;
                    break;
            }
            return StrReType;
        }
        /// <summary>
        /// Shares its four keys with FetchActNoImmunizationReason; for example "01" gives "RELIG"
        /// here and "religious objection" there. Other input returns string.Empty from both.
        /// </summary>
        public static string FetchImmuniationReasonCode(string Code)
        {
            string strStatus = string.Empty;
            switch (Code)
            {
                case "00":
                    strStatus = "VACSAF";
                    break;
                case "01":
                    strStatus = "RELIG";
                    break;
                case "02":
                    strStatus = "IMMUNE";
                    break;
                case "03":
                    strStatus = "PATOBJ";
                    break;
            }
            return strStatus;
        }
        public static string FetchActNoImmunizationReason(string Reason)
        {
            string strreason = string.Empty;
            switch (Reason)
            {
                case "00":
                    strreason = "vaccine safety concerns";
                    break;
                case "01":
                    strreason = "religious objection";
                    break;
                case "02":
                    strreason = "immunity";
                    break;
                case "03":
                    strreason = "patient objection";
                    break;
            }
            return strreason;
        }
        #endregion
        #region creation of CCD
        /// <summary>
        /// Method For Creation of CCD
        /// </summary>
        public string[] CreateXml(string clientID, string cpID, string type, string provID, string patID, string patNAME, string hospitalID, string patvisitID, string lexirxCONNSTR, string chartDATE, string ccdGenFrom, string FromDate, string ToDate, string CharTID, string CreatedBY, bool isNotes, string MultipleChartID)
        {
            string userCode = cpID;
            string[] strResult = new string[2];

            // The data-access object is constructed with the date range, chart values and creator
            // so that GetAllSections can use them; it also exposes IsError after the document has
            // been built.
            CCD.DAL.CDAApIMethods objapimethods = new DAL.CDAApIMethods(prt_ConnectionString, type, ccdGenFrom, FromDate, ToDate, CharTID, chartDATE, CreatedBY);
            // Substring(0, 6) requires cpID to have at least six characters; a shorter or null
            // value throws before any database call.
            DataTable dt = objapimethods.GetAllSections(clientID, userCode.Substring(0, 6), type);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Adds an "IsTrue" column only if the table lacks one; when added with default
                // "1", existing rows read "1" in it. AcceptChanges marks the table unchanged so
                // the new column does not leave rows flagged as modified.
                System.Data.DataColumn newColumn = new System.Data.DataColumn("IsTrue", System.Type.GetType("System.String"));
                if (!dt.Columns.Contains("IsTrue"))
                {
                    newColumn.DefaultValue = "1";
                    dt.Columns.Add(newColumn);
                    dt.AcceptChanges();
                }
                // Hands the full cpID on, not the six-character prefix; CreateCDADoc later cuts it
                // into two three-character parts for error logging, so the same six-character
                // minimum applies.
                strResult = CreateCDADoc(dt, userCode, provID, patID, patNAME, hospitalID, patvisitID, lexirxCONNSTR, chartDATE, ccdGenFrom, CreatedBY);
                if (objapimethods.IsError)
                {
                }
            }
            else
            {
                strResult[0] = "NoSection";
            }
            return strResult;

        }
        #endregion
        #region XML File
        /// <summary>
        /// Builds the document with the second connection string and returns a two-element array:
        /// slot 0 the XML text with the stylesheet instruction, slot 1 the builder's boolean flag
        /// as "True" or "False". Both slots stay null when patID is null or empty or nothing was
        /// serialized.
        /// </summary>
        public string[] CreateCDADoc(System.Data.DataTable dtres, string cpID, string provID, string patID, string patNAME, string hospitalID, string patvisitID, string lexirxCONNSTR, string chartDATE, string ccdGenFrom, string CreatedBY)
        {
            string[] Str_Pass = new string[2];
            string strCCDStream = string.Empty;
            if (!string.IsNullOrEmpty(patID))
            {
                // This overload uses the four-argument builder constructor and fixes the mode to
                // the Clinical member, unlike the second overload, which takes its mode from the
                // caller.
                CCD.CDADocCreation objCDA = new CDADocCreation(prt_ConnectionString, lexirxCONNSTR, false, null);
                POCD_MT000040ClinicalDocument objClinicalDocument = new POCD_MT000040ClinicalDocument();
                objCDA.Prt_Mode = XMLType.Clinical.ToString();
                System.Tuple<object, bool> docAndError = null;
                // docAndError is assigned only when the section table has rows. Otherwise it stays null,
                // serialization fails inside the try, the failure is logged, and the result stays
                // empty.
                if (dtres != null && dtres.Rows.Count > 0)
                {
                    docAndError = objCDA.CreateClinicalDocument(patID, cpID, provID, patNAME, hospitalID, patvisitID, "Clinical Summary", dtres, default(DateTime), Convert.ToDateTime(chartDATE), ccdGenFrom, CreatedBY, false);
                }
                try
                {
                    System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                    ns.Add("sdtc", "urn:hl7-org:sdtc");
                    ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    // The serializer is created for the type of a fresh document object rather
                    // than the type of the built object, so the built object must be of that type
                    // for Serialize to succeed.
                    System.Xml.Serialization.XmlSerializer lSourceSerializer = new System.Xml.Serialization.XmlSerializer(objClinicalDocument.GetType());
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    // The namespace set adds the sdtc and xsi prefixes to the root element; the
                    // stream is then rewound to position 0 so the reader starts at the beginning
                    // of what was written.
                    lSourceSerializer.Serialize(stream, docAndError.Item1, ns);
                    stream.Position = 0;
                    System.IO.StreamReader S_Reader = new System.IO.StreamReader(stream, Encoding.UTF8);
                    strCCDStream = S_Reader.ReadToEnd();
                }
                catch (Exception ex)
                {
                    // Logging also cuts cpID into two three-character parts, so a cpID shorter
                    // than six characters throws here and escapes the catch.
                    // Convert.ToDateTime(chartDATE) runs before the try, so an unparsable chart
                    // date throws out of this method unlogged.
                    new CCD.DAL.DBOperation(prt_ConnectionString).GenerateErrorLog(patID, provID, cpID.Substring(0, 3), cpID.Substring(3, 3), "CreateCDADoc", ex.ToString(), objCDA.Prt_Mode, "CreateCDADoc", ccdGenFrom, true, CreatedBY, "", null, null, null, chartDATE);
                }
                // Inserts a stylesheet instruction pointing at "cda.xsl" right after the
                // declaration; if serialization failed the string is empty, Replace leaves it
                // empty, and the emptiness check below skips filling the result.
                strCCDStream = strCCDStream.Replace("<?xml version=\"1.0\"?>", "<?xml version=\"1.0\"?><?xml-stylesheet type=\"text/xsl\" href=\"cda.xsl\"?>");
                if (!string.IsNullOrEmpty(strCCDStream))
                {
                    Str_Pass[0] = strCCDStream;
                    // The flag reaches the caller as the text of a bool, "True" or "False", rather
                    // than as a boolean.
                    Str_Pass[1] = Convert.ToString(docAndError.Item2);
                }
            }
            return Str_Pass;
        }
        /// <summary>
        /// Parallel to the first overload but driven by a mode string, a date range, chart
        /// identifiers and flags, all set on the builder before the document is created. The result
        /// array has the same two-slot shape.
        /// </summary>
        public string[] CreateCDADoc(System.Data.DataTable dtres, string cpID, string provID, string patID, string patNAME, string hospitalID, string lexirxCONNSTR, string FromDate, string TODATE, string Mode, string ccdGenFrom, string createdBY, string ChartID, string ChartDate, bool notes, string MultipleChartID, bool IsRefCCD,bool AllowFreeText)
        {
            string[] Str_Pass = new string[2];
            string strCCDStream = string.Empty;
            if (!string.IsNullOrEmpty(patID))
            {
                // Uses the seven-argument builder constructor; the properties on the next lines
                // must be assigned before CreateClinicalDocument runs for the builder to see them.
                CCD.CDADocCreation objCDA = new CDADocCreation(prt_ConnectionString, Mode, ccdGenFrom, FromDate, TODATE, ChartID, ChartDate);
                System.Tuple<object, bool> docAndError = null;
                objCDA.Prt_Mode = Mode;
                objCDA.IsClinicalNotes = notes;
                objCDA.prt_MultipleChartID = MultipleChartID;
                objCDA.ISReferalCCD = IsRefCCD;
                if (dtres != null && dtres.Rows.Count > 0)
                {
                    string strMode = string.Empty;
                    // Only the exact mode "Portability" gets the "Export Summary" title; any other
                    // mode, including "Clinical" or "Referral", is titled "Clinical Summary".
                    if (Mode == "Portability")
                    {
                        strMode = "Export Summary";
                    }
                    else
                    {
                        strMode = "Clinical Summary";
                    }
                    docAndError = objCDA.CreateClinicalDocument(patID, cpID, provID, patNAME, hospitalID, null, strMode, dtres, Convert.ToDateTime(FromDate), Convert.ToDateTime(TODATE), ccdGenFrom, createdBY,AllowFreeText);
                }

                // Serialization happens only when a document was built, so an empty section table
                // leaves the XML empty and the result slots null without logging an error.
                if (docAndError != null)
                {
                    try
                    {
                        System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
                        ns.Add("sdtc", "urn:hl7-org:sdtc");
                        ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                        // Here the serializer takes the runtime type of the built object, so any
                        // document type the builder returns can be written.
                        System.Xml.Serialization.XmlSerializer lSourceSerializer = new System.Xml.Serialization.XmlSerializer(docAndError.Item1.GetType());
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        lSourceSerializer.Serialize(stream, docAndError.Item1, ns);
                        stream.Position = 0;
                        System.IO.StreamReader S_Reader = new System.IO.StreamReader(stream, Encoding.UTF8);
                        strCCDStream = S_Reader.ReadToEnd();
                    }
                    catch (Exception ex)
                    {
                        new CCD.DAL.DBOperation(prt_ConnectionString).GenerateErrorLog(patID, provID, cpID.Substring(0, 3), cpID.Substring(3, 3), "CreateCDADoc", ex.ToString(), Mode, "CreateCDADoc", ccdGenFrom, true, createdBY, "", FromDate, TODATE, ChartID, ChartDate);
                    }
                    // This variant also adds encoding="UTF-8" to the declaration. It only matches
                    // a bare version-1.0 declaration.
                    strCCDStream = strCCDStream.Replace("<?xml version=\"1.0\"?>", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><?xml-stylesheet type=\"text/xsl\" href=\"cda.xsl\"?>");
                }
                if (!string.IsNullOrEmpty(strCCDStream))
                {
                    Str_Pass[0] = strCCDStream;
                    // Reached only when the XML is non-empty, which requires docAndError to have
                    // been set, so Item2 is available here.
                    Str_Pass[1] = Convert.ToString(docAndError.Item2);
                }
            }
            return Str_Pass;
        }
        /// <summary>
        /// Works from a section table the caller already supplies rather than querying for one,
        /// then delegates to the long CreateCDADoc overload with the same arguments in its own
        /// order.
        /// </summary>
        public string[] GenerateCCD(string clientID, string cpID, string type, string provID, string patID, string patNAME, string hospitalID, string lexirxCONNSTR, string FromDate, string ToDate, System.Data.DataTable created_dt, string ccdGenFom, string CreatedBy, string ChartID, string ChartDate, bool isNotes, string MultipleChartID, bool IsREfCCD,bool AllowFreeText)
        {
            string userCode = cpID;
            string[] strResult = new string[2];

            CCD.DAL.CDAApIMethods objapimethods = new DAL.CDAApIMethods(prt_ConnectionString, type, ccdGenFom, FromDate, ToDate, ChartID, ChartDate, CreatedBy, IsREfCCD);
            // An empty or null table is not an error; the configuration message is returned in
            // slot 0 instead of a document, and slot 1 stays null.
            if (created_dt != null && created_dt.Rows.Count > 0)
            {
                strResult = CreateCDADoc(created_dt, userCode, provID, patID, patNAME, hospitalID, lexirxCONNSTR, FromDate, ToDate, type, ccdGenFom, CreatedBy, ChartID, ChartDate, isNotes, MultipleChartID, IsREfCCD,AllowFreeText);
            }
            else
            {
                // Callers can compare slot 0 with CCDMessage to tell this case from generated XML.
                strResult[0] = CCDMessage;
            }
            return strResult;
        }
        /// <summary>
        /// Writes the given text to a file whose name combines the referral name and the database's
        /// current time, and returns only the file name, not the full path.
        /// </summary>
        public string CreateFile(string Data, string ReferralName, string xsltpath, string DirectoryXML)
        {
            string xmlfileName = string.Empty;
            // The timestamp comes from the database clock rather than the local machine, so it
            // needs a working connection string. The format MMddyyyyHHmmss has one-second
            // resolution, so two calls in the same second for the same referral name produce the
            // same name.
            DateTime NowTime = CCD.DAL.DBOperation.DB_Cur_Date_Fetch(prt_ConnectionString);
            string dayformat = NowTime.ToString("MMddyyyyHHmmss");
            StringBuilder rname = new StringBuilder();
            string fileextn = ".XML";
            Random rand = new Random();
            rname.Append(rand.Next().ToString() + fileextn);
            System.Xml.Xsl.XslCompiledTransform transform = new System.Xml.Xsl.XslCompiledTransform();
            transform.Load(xsltpath);
            // The name follows the pattern Ref_ + ReferralName + _ + timestamp + .xml; for a
            // referral name "ABC" it starts with "Ref_ABC_" and is followed by fourteen digits.
            xmlfileName = "Ref_" + ReferralName + "_" + dayformat + ".xml";
            string fname = DirectoryXML + xmlfileName;
            // The directory and name are joined by plain concatenation, so DirectoryXML must end
            // with a path separator; WriteAllText replaces any existing file of the same name. The
            // stylesheet load above happens first, so an xsltpath that cannot be loaded throws
            // before anything is written.
            System.IO.File.WriteAllText(fname, Data);
            return xmlfileName;
        }
        #endregion
    }
}
