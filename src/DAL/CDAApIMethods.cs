/*
 * Gathers the clinical-summary sections of one patient's chart from an HTTP service and reshapes
 * them into DataTables with fixed, display-ready column names; it also asks the same service to
 * build and log the finished CCD document. Each fetcher follows one path. It appends a path and
 * query to the base URL read from the ApiCCDUrl app setting and gets the reply text from
 * GetApiWithModel. It hands that text to CommonErrorPart, which logs a reply carrying a detail
 * field and otherwise converts the JSON through ConvertJSONToDatatable, and then it copies chosen
 * columns into a new table. FetchCCDSectionsData dispatches one section at a time to these
 * fetchers. Most methods catch their own failures: they set IsError and write a row through
 * DBOperation.GenerateErrorLog, built from the connection string and the prt_ context properties,
 * so set those properties before the first call.
 */
#region Include Directied
using System;
using System.Net.Http;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
#endregion

namespace CCD.DAL
{
    /// <summary>
    /// Purpose  :   This class is used for api access.
    /// </summary>
    public class CDAApIMethods
    {
        #region Private Variables
        /// <summary>
        /// Holds one label per data source. In this class a member is only ever turned into text
        /// with Enum.GetName and passed on as the spName field of an error-log row, so only the
        /// names matter here. Renaming a member changes the text written to the log, while
        /// reordering members changes nothing this class does.
        /// </summary>
        public enum SPName
        {
            EP_CCD_Chart_GetProcedureFuture_HL = 0,
            EP_CCD_Diagnostic_Future_Scheduled_Imaging_Tests,
            EP_CCD_LAB_Diagnostic_Pending_Tests,
            EP_CCD_Patient_GetPatientNextOfKIN,
            EP_CCD_ADMIN_GetHospitalByID,
            Ep_CCD_Rx_GetListOfPresentMedicationForCCD,
            EP_CCD_Allergy_GetListOfAllergyForCCD,
            EP_CCD_Lab_GetLabResultListForCCD,
            EP_CCD_ICD_FetchICDForCCD_HL,
            EP_CCD_Diagnostic_GetListOfPresentDiagnosticOrder,
            EP_CCD_Lab_GetZPSDetail,
            EP_CCD_Lab_GetLabResultRecieved,
            EP_CCD_Imm_GetListOfImmunization,
            EP_CCD_Chart_GetSocialHistory,
            EP_CCD_CHART_GET_CHIEF_COMPLAINT,
            EP_CCD_Chart_GetPatientGoals,
            EP_CCD_Chart_GetUDI,
            EP_CCD_Chart_GetPatientHealthObservation,
            EP_CCD_Chart_GetPatientHealthConcern,
            EP_CCD_Chart_GetPatientAsessment,
            EP_CCD_CHART_GET_CAREPLAN,
            EP_CCD_Chart_GetAppointmentDetail,
            EP_CCD_GetLabFutureOrders,
            EP_CCD_Diagnostic_GetListOfFutureDiagnosticOrder,
            Ep_CCD_Rx_GetListOfFutureMedication,
            EP_CCD_Get_DiagnosticOrderAndDetialsData,
            EP_CCD_Patient_SelectRaceGranual,
            EP_CCD_Master_GetEthnicityGranual,
            EP_CCD_Select_CCDGenerateLogData,
            EP_CCD_Care_Team_WithEntryUserCallFromAPI,
            EP_CCD_Care_TeamFromAPI,
            EP_CCD_Chart_GetReferral,
            EP_CCD_Problem_Encounter_Diagnosis_HL,
            EP_CCD_Chart_GetProcedure_HL,
            EP_CCD_Chart_GetClinicalInstruction,
            EP_CCD_Chart_GetPatientDecisionAids,
            EP_CCD_Chart_GetOfficeVisitEncounter,
            EP_CCD_Rx_Medication_AdmDuringVisit,
            EP_CCD_Update_CCDGenerateLog,
            EP_CCD_CHART_GET_FUN_N_CONG_STATUS_CCD,
            EP_CCD_VitalSign_Dynamically_MU_GeeseAPI,
            EP_CCD_Patient_Information,
            EP_CCD_FetchProviderInformation,
            EP_CCD_GetALLSections,
            EP_CCD_Chart_GetClinicalNotes,
            EP_CCD_Diagnostic_NarrativeText,
            EP_CCD_Chart_GetAllergy_FreeText,
            EP_CCD_Chart_GetMedication_FreeText,
            EP_CCD_Chart_GetImmunization_FreeText,
            EP_CCD_Chart_GetPlan_FreeText,
            EP_CCD_Chart_GetLab_FreeText,
            EP_CCD_Chart_GetUDI_FreeText,
            EP_CCD_Chart_GetDiagnosticImagine_FreeText,
            EP_CCD_Chart_GetProcedure_FreeText
        }
        public enum CCdGenFrom
        {
            Service,
            Prisalix,
            Portal
        }

        /// <summary>
        /// Connection string given to every DBOperation built in the failure paths. The
        /// constructors that take parameters set it. The parameterless constructor leaves it null
        /// until prt_ConnectionString is assigned.
        /// </summary>
        string ConnString;
        /// <summary>
        /// Holds where generation was started, taken from the ccdGenFrom constructor argument. It
        /// is only copied into error-log rows and is never parsed or compared.
        /// </summary>
        string CCDGeneration;
        /// <summary>
        /// Request context copied into every error-log row. No constructor sets _PatientID or
        /// _ProvID, yet many fetchers pass prt_PatientID and prt_ProvID to CommonErrorPart and
        /// GenerateErrorLog. Assign them through their properties before fetching, or those log
        /// fields stay null.
        /// </summary>
        string _ccdMode, _FromDate, _ToDate,
               _ChartID, _ChartDate, _CreatedBy, _PatientID, _ProvID;

        #region Properties
        public string prt_ConnectionString
        {
            get
            {
                return ConnString;
            }
            set
            {
                ConnString = value;
            }
        }
        public string prt_CCDGeneratefrom
        {
            get
            {
                return CCDGeneration;
            }
            set
            {
                CCDGeneration = value;
            }
        }
        public string prt_CCDMode
        {
            get
            {
                return _ccdMode;
            }
            set
            {
                _ccdMode = value;
            }
        }
        /// <summary>
        /// The date and chart properties are held as text only for error-log rows and for
        /// GenerateCCD. The fetchers take their own DateTime arguments for their queries, so
        /// changing these properties does not change the range any fetcher asks for.
        /// </summary>
        public string prt_FromDate
        {
            get
            {
                return _FromDate;
            }
            set
            {
                _FromDate = value;
            }
        }
        public string prt_ToDate
        {
            get
            {
                return _ToDate;
            }
            set
            {
                _ToDate = value;
            }
        }
        /// <summary>
        /// Besides logging, GenerateCCD sends prt_ChartID and prt_ChartDate as the ChartID and
        /// ChartDate query values rather than taking them as arguments. Set both before generating
        /// a document.
        /// </summary>
        public string prt_ChartID
        {
            get
            {
                return _ChartID;
            }
            set
            {
                _ChartID = value;
            }
        }
        public string prt_ChartDate
        {
            get
            {
                return _ChartDate;
            }
            set
            {
                _ChartDate = value;
            }
        }
        public string prt_CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                _CreatedBy = value;
            }
        }
        public string prt_PatientID
        {
            get
            {
                return _PatientID;
            }
            set
            {
                _PatientID = value;
            }
        }
        public string prt_ProvID
        {
            get
            {
                return _ProvID;
            }
            set
            {
                _ProvID = value;
            }
        }


        /// <summary>
        /// Set by the nine-argument constructor or by its property. GenerateCCD takes the referral
        /// flag as its own ISRefCCD argument rather than from this field.
        /// </summary>
        private bool _IsRefferalCCD = false;

        public bool prt_IsRefferalCCD
        {
            get { return _IsRefferalCCD; }
            set { _IsRefferalCCD = value; }
        }

        /// <summary>
        /// Public, and also wrapped by IsError. Every failure path sets it to true and nothing in
        /// this class sets it back. After one failed section it therefore stays true for the rest
        /// of the instance's life, through later successful calls too. Use a fresh instance, or
        /// clear the flag yourself, when one call's outcome must be judged alone.
        /// </summary>
        public bool _iserror;
        /// <summary>
        /// Backs SectionNotAssign. This class never writes it, so it holds false unless a caller
        /// assigns it.
        /// </summary>
        public bool _SectionNotAssign = false;
        #endregion
        #endregion


        /// <summary>
        /// Purpose : Function use for Common error handling, messages and logs
        /// </summary>
        public string CCDMessage = "User: Clinical Summary Configuration is not Enabled For This Location.Contact itsupport@clinicsupport.example";
        public string VendorCCDMessage = "Support team: Clinical CCD sections are not assigned for this Location. to assign goto menu Administration » Masters » Sub Master » CCD Section";
        /// <summary>
        /// Copies every context value except the patient and provider ids, which callers set
        /// through prt_PatientID and prt_ProvID. Only the connection string is needed for the
        /// failure paths to reach the log at all.
        /// </summary>
        public CDAApIMethods(string ConnectionString, string Mode, string ccdGenFrom, string FromDate, string ToDate, string ChartID, string ChartDate, string CratedBy)
        {
            prt_ConnectionString = ConnectionString;
            prt_CCDMode = Mode;
            prt_CCDGeneratefrom = ccdGenFrom;
            prt_FromDate = FromDate;
            prt_ToDate = ToDate;
            prt_ChartID = ChartID;
            prt_ChartDate = ChartDate;
            prt_CreatedBy = CratedBy;
        }
        /// <summary>
        /// Same as the eight-argument constructor, and also stores the referral flag.
        /// </summary>
        public CDAApIMethods(string ConnectionString, string Mode, string ccdGenFrom, string FromDate, string ToDate, string ChartID, string ChartDate, string CratedBy, bool isRefCCD)
        {
            prt_ConnectionString = ConnectionString;
            prt_CCDMode = Mode;
            prt_CCDGeneratefrom = ccdGenFrom;
            prt_FromDate = FromDate;
            prt_ToDate = ToDate;
            prt_ChartID = ChartID;
            prt_ChartDate = ChartDate;
            prt_CreatedBy = CratedBy;
            prt_IsRefferalCCD = isRefCCD;
        }
        /// <summary>
        /// Leaves every context property null and the referral flag false. At least
        /// prt_ConnectionString must be assigned before any failure path builds its DBOperation;
        /// otherwise log rows carry nulls in the context fields.
        /// </summary>
        public CDAApIMethods()
        { }

        #region Properties and Page Events

        #region Properties and Page Events
        public bool SectionNotAssign
        {
            get { return _SectionNotAssign; }
            set { _SectionNotAssign = value; }
        }

        public bool IsError
        {
            get { return _iserror; }
            set { _iserror = value; }
        }
        #endregion
        #endregion
        #region Methods

        /// <summary>
        /// Purpose : This function is used to FetchOrganizationDetails.
        /// </summary>
        public DataTable FetchOrganizationDetails(string CPID)
        {
            string jsonstring = string.Empty;
            DataTable dt = new DataTable();
            try
            {
                // CPID packs two ids. Its first three characters are sent as clientId and the next
                // three as facId, so a CPID of ABC123 asks for clientId=ABC and facId=123. CPID
                // therefore needs at least six characters or Substring throws, and any characters
                // after the sixth are ignored.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/organization?clientId={0}&facId={1}", CPID.Substring(0, 3), CPID.Substring(3, 3)));
                // The table is returned exactly as CommonErrorPart built it, so callers see the
                // service's own column names. An empty or error reply gives an empty DataTable
                // with no columns, not null.
                dt = CommonErrorPart(jsonstring, "Organization", Enum.GetName(typeof(SPName), SPName.EP_CCD_ADMIN_GetHospitalByID), prt_PatientID, prt_ProvID, CPID.Substring(0, 3), CPID.Substring(3, 3));
            }
            catch (Exception ex)
            {
                // This failure path repeats throughout the class. It sets IsError, then writes one
                // log row with the section name, the exception text, the method name and the
                // context properties. The method then returns what it already had, here the empty
                // table created above.
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(prt_PatientID, prt_ProvID, CPID.Substring(0, 3), CPID.Substring(3, 3), "Organization", ex.ToString(), prt_CCDMode, "FetchOrganizationDetails", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt;
        }
        /// <summary>
        /// Purpose : This function is used to Fetch All the Sections selected.
        /// </summary>
        public DataTable FetchCCDSectionsData(CDADocCreation.CCD objSection
                                            , string ClientID
                                            , string PatientID
                                            , string HospID
                                            , string ProvID
                                            , DateTime FromDate
                                            , DateTime ToDate
                                            , bool IsDiagImagineReport
                                            , string MultipleChartID)
        {
            string jsonstring = string.Empty;
            DataTable dtSectionData = new DataTable();
            try
            {
                // Each handled section maps to one fetcher or inline block. A section without a
                // case, or one whose reply is empty or an error, leaves dtSectionData as the empty
                // DataTable created above, so callers should test Rows.Count. Care Plan is the one
                // case that can hand back null, because FetchCarePlan returns null when no row
                // survives its filters.
                switch (objSection)
                {
                    #region Patient Allergy
                    case CDADocCreation.CCD.Allergy:
                        // FetchPatAllergyInformation shapes the reply into ten display columns
                        // with parsed dates and mapped status text.
                        dtSectionData = FetchPatAllergyInformation(PatientID, ClientID, HospID, string.Empty, FromDate, ToDate, ProvID);
                        break;
                    #endregion

                    #region Medication
                    case CDADocCreation.CCD.Medication:


                        // Medication and Procedures are shaped inline here instead of in a
                        // fetcher. FetchMedicationData calls the same medication endpoint but
                        // returns the unshaped table. DateTime arguments enter the query through
                        // string.Format, so they carry the current culture's default date-and-time
                        // text.
                        jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/medication?clientId={0}&facId={1}&patientId={2}&providerId={3}&fromDate={4}&ToDate={5}", ClientID, HospID, PatientID, ProvID, FromDate, ToDate));

                        DataTable dtMed = new DataTable();
                        // Error replies are logged by CommonErrorPart and come back as an empty
                        // table, so the check below skips shaping and the section stays empty.
                        dtMed = CommonErrorPart(jsonstring, CDADocCreation.CCD.Medication.ToString(), Enum.GetName(typeof(SPName), SPName.Ep_CCD_Rx_GetListOfPresentMedicationForCCD), PatientID, ProvID, ClientID, HospID);


                        // Builds thirteen text columns in a fixed order. The loop below fills them
                        // by index 0 to 12, so an Add moved here without moving the matching index
                        // would put values under the wrong heading.
                        if (dtMed != null && dtMed.Rows.Count > 0)
                        {
                            DataTable dt_Med = new DataTable();
                            dt_Med.Columns.Add("RX Norm");
                            dt_Med.Columns.Add("Generic Name");
                            dt_Med.Columns.Add("Brand Name");
                            dt_Med.Columns.Add("Dose");
                            dt_Med.Columns.Add("Route");
                            dt_Med.Columns.Add("Dose Form");
                            dt_Med.Columns.Add("Signature");
                            dt_Med.Columns.Add("Start Date");
                            dt_Med.Columns.Add("End Date");
                            dt_Med.Columns.Add("Status");
                            dt_Med.Columns.Add("isNKP");
                            dt_Med.Columns.Add("QtyPeriod");
                            dt_Med.Columns.Add("qty1");

                            for (int i = 0; i < dtMed.Rows.Count; i++)
                            {
                                DataRow dr_med = dt_Med.NewRow();

                                // A blank RxNorm code becomes NA, while blank start and end dates
                                // become N/A. Code that reads this table must match each spelling.
                                string RxCode = dtMed.Rows[i]["RXCUI"].ToString();
                                if (!string.IsNullOrEmpty(RxCode))
                                {
                                    dr_med[0] = RxCode;
                                }
                                else
                                {
                                    dr_med[0] = "NA";
                                }
                                dr_med[1] = dtMed.Rows[i]["GenericName"].ToString();
                                dr_med[2] = dtMed.Rows[i]["mdrg_name"].ToString();
                                dr_med[3] = dtMed.Rows[i]["tnx_drug_quantity"].ToString();
                                dr_med[4] = dtMed.Rows[i]["tnx_route"].ToString();
                                // Dose Form is always written as an empty string.
                                dr_med[5] = string.Empty;
                                dr_med[6] = dtMed.Rows[i]["SIG"].ToString();
                                if (!string.IsNullOrEmpty(dtMed.Rows[i]["tnx_MedStart_Date"].ToString()))
                                    dr_med[7] = dtMed.Rows[i]["tnx_MedStart_Date"].ToString();
                                else
                                    dr_med[7] = "N/A";

                                if (!string.IsNullOrEmpty(dtMed.Rows[i]["tnx_MedEnd_Date"].ToString()))
                                    dr_med[8] = dtMed.Rows[i]["tnx_MedEnd_Date"].ToString();
                                else
                                    dr_med[8] = "N/A";

                                // The comparison is exact and case-sensitive. active becomes
                                // MedicationStatusCode.Active and InActive becomes completed. Any
                                // other text, Active or inactive included, leaves Status empty.
                                // Both strings are declared inside the loop, so one row's status
                                // cannot carry into the next.
                                string MedStatus = string.Empty;
                                string MedActiveStatus = string.Empty;
                                if (!string.IsNullOrEmpty(dtMed.Rows[i]["MedicationStatus"].ToString()))
                                    MedStatus = dtMed.Rows[i]["MedicationStatus"].ToString();

                                if (MedStatus == "active")
                                    MedActiveStatus = CDACommon.MedicationStatusCode.Active.ToString();
                                else if (MedStatus == "InActive")
                                    MedActiveStatus = CDACommon.MedicationStatusCode.completed.ToString();

                                dr_med[9] = MedActiveStatus;
                                // isNKP, QtyPeriod and qty1 are copied as text with no checks. If
                                // the reply lacks any of these columns, the indexer throws, the
                                // section ends in the catch below, and the rows built so far are
                                // discarded because dtSectionData has not yet been assigned.
                                dr_med[10] = dtMed.Rows[i]["tnx_TakesNoMed"].ToString();
                                dr_med[11] = dtMed.Rows[i]["QtyPeriod"].ToString();
                                dr_med[12] = dtMed.Rows[i]["qty1"].ToString();

                                dt_Med.Rows.Add(dr_med);
                            }
                            dtSectionData = dt_Med;
                        }

                        break;
                    #endregion

                    #region Vital Signs
                    case CDADocCreation.CCD.VitalSign:

                        // Passes an empty LastORALL, which the vital-sign query sends as its
                        // LastOrALL value.
                        dtSectionData = FetchVitalSign(ClientID, HospID, PatientID, ProvID, FromDate, ToDate, string.Empty);
                        break;
                    #endregion

                    #region Procedures & Screening/Intervention\
                    case CDADocCreation.CCD.Procedures:

                        // The placeholders are named in the query, so the different order of
                        // arguments here does not change what the service receives compared with
                        // the medication query.
                        jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/procedure?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PatientID, FromDate, ProvID));

                        DataTable dtProcedure = new DataTable();
                        dtProcedure = CommonErrorPart(jsonstring, CDADocCreation.CCD.Procedures.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetProcedure_HL), PatientID, ProvID, ClientID, HospID);


                        // Created before the check but handed to dtSectionData only when rows
                        // exist, so an empty reply still leaves the section as the empty table
                        // from the start.
                        DataTable dtScreeningandProcedure = new DataTable();
                        if (dtProcedure != null && dtProcedure.Rows.Count > 0)
                        {
                            dtScreeningandProcedure.Columns.Add("Date");
                            dtScreeningandProcedure.Columns.Add("Snomed Desc");
                            dtScreeningandProcedure.Columns.Add("Snomed Code");
                            dtScreeningandProcedure.Columns.Add("Status");

                            for (int i = 0; i < dtProcedure.Rows.Count; i++)
                            {
                                DataRow dr_Pss = dtScreeningandProcedure.NewRow();
                                dr_Pss[0] = dtProcedure.Rows[i]["SI_StartDate"].ToString();
                                dr_Pss[1] = dtProcedure.Rows[i]["SI_SnomedCode_Desc"].ToString();
                                dr_Pss[2] = dtProcedure.Rows[i]["SI_SNOMDMastID"].ToString();
                                string PSSstatus = string.Empty;
                                string PSSActivestatus = string.Empty;
                                if (!string.IsNullOrEmpty(dtProcedure.Rows[i]["SI_Status"].ToString()))
                                    PSSstatus = dtProcedure.Rows[i]["SI_Status"].ToString();
                                // '0' gives ProblemStatusCode.Resolved, '1' gives
                                // Statuscode.completed (a different enum from the other two), and
                                // '2' gives ProblemStatusCode.Inactive. A blank or any other value
                                // leaves Status empty. A JSON number 1 also matches, because the
                                // converted Int64 cell prints as 1.
                                if (PSSstatus == "0")
                                    PSSActivestatus = CDACommon.ProblemStatusCode.Resolved.ToString();
                                else if (PSSstatus == "1")
                                    PSSActivestatus = CDACommon.Statuscode.completed.ToString();
                                else if (PSSstatus == "2")
                                    PSSActivestatus = CDACommon.ProblemStatusCode.Inactive.ToString();

                                dr_Pss[3] = PSSActivestatus;
                                dtScreeningandProcedure.Rows.Add(dr_Pss);
                            }

                            dtSectionData = dtScreeningandProcedure;
                        }

                        break;
                    #endregion

                    #region Results
                    case CDADocCreation.CCD.Results:
                        // Passes the fixed status text shown, and FetchPatLabFullInformation
                        // builds its query with the same literal. IsDiagImagineReport decides
                        // whether present diagnostic orders are appended after the lab rows.
                        dtSectionData = FetchPatLabFullInformation(PatientID,
                                                                  ClientID,
                                                                  HospID,
                                                                  "ST0028",
                                                                  ProvID,
                                                                  FromDate,
                                                                  ToDate,
                                                                  IsDiagImagineReport);
                        break;
                    #endregion

                    #region Problem List
                    case CDADocCreation.CCD.ProblemList:
                        // FetchPatProblemInformation takes the end date before the start date, so
                        // ToDate is passed ahead of FromDate here. Swapping them would send a
                        // reversed range.
                        dtSectionData = FetchPatProblemInformation(PatientID, ClientID, HospID, string.Empty,
                                                                    ToDate, FromDate);

                        break;
                    #endregion

                    #region Encounter Diagnosis
                    case CDADocCreation.CCD.EncounterDiagnosis:
                        // Shaped by FetchEncounterDiagnosis into five columns with the same status
                        // mapping as the problem list.
                        dtSectionData = FetchEncounterDiagnosis(ClientID, HospID, PatientID, FromDate, ToDate, ProvID);
                        break;
                    #endregion

                    #region Functional Status
                    case CDADocCreation.CCD.FunctionalStatus:
                        // '2' is sent to the service as the lastorAll query value. Cognitive
                        // Status sends the same value to the same endpoint and keeps different
                        // columns from the reply.
                        dtSectionData = FetchFunctionalStatus(ClientID, HospID, ProvID, PatientID, "2", FromDate, ToDate);
                        break;
                    #endregion

                    #region Cognitive Status
                    case CDADocCreation.CCD.CognitiveStatus:
                        dtSectionData = FetchCognitiveStatus(ClientID, HospID, ProvID, PatientID, "2", FromDate, ToDate);
                        break;
                    #endregion

                    #region Laboratoy Tests Results
                    case CDADocCreation.CCD.LaboratoryTests:
                        // FetchLabTestOrder_ofResultRec returns the service's table unchanged,
                        // with its own column names.
                        dtSectionData = FetchLabTestOrder_ofResultRec(PatientID, ClientID, HospID, ProvID, FromDate, ToDate);
                        break;
                    #endregion

                    #region Goals
                    case CDADocCreation.CCD.Goals:
                        dtSectionData = FetchGoals(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;
                    #endregion

                    #region Health Concerns

                    case CDADocCreation.CCD.HealthConcerns:
                        dtSectionData = FetchHealthConcerns(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;

                    #endregion

                    #region Health Observations

                    case CDADocCreation.CCD.HealthObservations:
                        dtSectionData = FetchHealthObservations(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;

                    #endregion

                    #region UDI's
                    case CDADocCreation.CCD.UDI:
                        // Every UDI row gets the same fixed assigning authority inside FetchUDI.
                        dtSectionData = FetchUDI(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;
                    #endregion

                    #region Care Plans

                    case CDADocCreation.CCD.CarePlan:
                        // FetchCarePlan merges plans, appointments, future lab orders, future
                        // medications and future diagnostic orders into one six-column table, or
                        // returns null when none survive.
                        dtSectionData = FetchCarePlan(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;

                    #endregion

                    #region Assesments

                    case CDADocCreation.CCD.Assessments:
                        dtSectionData = FetchAssessment(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;

                    #endregion

                    #region Immunization
                    case CDADocCreation.CCD.Immunization:
                        dtSectionData = FetchImmunizationData(PatientID, ClientID, HospID, FromDate, ToDate, ProvID);
                        break;
                    #endregion

                    #region  Reason For Refferrel

                    case CDADocCreation.CCD.ReasonforReferral:
                        // Referral rows with a blank reason are dropped, so this section can hold
                        // columns and no rows.
                        dtSectionData = FetchReferral(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;
                    #endregion Reason For Reff.

                    #region Social History
                    case CDADocCreation.CCD.SocialHistory:
                        dtSectionData = FetchSocialHistoryData(ProvID, ClientID, HospID, PatientID, FromDate, ToDate);
                        break;
                    #endregion

                    #region Clinical Instructions
                    case CDADocCreation.CCD.ClinicalInstructions:
                        // Clinical instructions, decision aids, medications administered and
                        // pending tests receive only ToDate. FromDate is not sent for them.
                        dtSectionData = FetchClinicalInstruction(ClientID, HospID, PatientID, ProvID, ToDate);
                        break;
                    #endregion

                    #region Patient Decision Aids
                    case CDADocCreation.CCD.PatientDecisionAids:
                        dtSectionData = FetchPatientDecisionAids(ClientID, HospID, PatientID, ProvID, ToDate);
                        break;
                    #endregion
                    case CDADocCreation.CCD.MedicationsAdministered:
                        dtSectionData = FetchMedciationAdministered(ClientID, HospID, ProvID, PatientID, ToDate);
                        break;

                    #region Chief Complaint

                    case CDADocCreation.CCD.ChiefComplaint:
                        // '2' is sent as lastOrAll, as it is for the functional and cognitive
                        // sections.
                        dtSectionData = FetchChiefComplaint(ClientID, HospID, ProvID, PatientID, "2");
                        break;

                    #endregion

                    #region Diagnostic Tests Pending

                    case CDADocCreation.CCD.DiagnosticTestsPending:
                        dtSectionData = FetchDiagnosticTestPending(ClientID, HospID, ProvID, PatientID, ToDate);
                        break;

                    #endregion

                    #region Future Scheduled Tests

                    case CDADocCreation.CCD.FutureScheduledTests:
                        // FetchFutureLabOrder merges lab orders, procedures and imaging orders
                        // into one two-column table of order date and test name.
                        dtSectionData = FetchFutureLabOrder(ClientID, HospID, ProvID, PatientID, FromDate, ToDate);
                        break;

                    #endregion

                    #region Diagnostic Imagine Report

                    case CDADocCreation.CCD.DiagnosticImagineReport:
                        // Returns the narrative-text reply unchanged.
                        // FetchDiagnosticImagine_NarrativeText calls the same endpoint.
                        dtSectionData = FetchDiagnosticImagineReport(ClientID, HospID, PatientID, ProvID, FromDate, ToDate);
                        break;
                    #endregion
                    #region Clinical Notes
                    case CDADocCreation.CCD.ClinicalNotes:
                        // Of the section fetchers, only this one receives MultipleChartID, and it
                        // sends the value as given. GenerateCCD also sends its own
                        // MultipleChartID.
                        dtSectionData = FetchNoteData(ClientID, HospID, PatientID, ProvID, FromDate, ToDate, MultipleChartID);
                        break;
                    #endregion

                }

            }
            catch (Exception ex)
            {
                // Catches anything a fetcher lets escape. One example is an absent ApiCCDUrl
                // setting in the inline Medication and Procedures blocks or in the calls that
                // FetchPatLabFullInformation and FetchFutureLabOrder make outside their own try.
                // The section then returns whatever dtSectionData held before the throw. The log
                // row records no provider id.
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatientID, null, ClientID, HospID, objSection.ToString(), ex.ToString(), prt_CCDMode, "FetchCCDSectionDate", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtSectionData;
        }

        /// <summary>
        /// Purpose : This function is used to GetApiWithModel.
        /// </summary>
        public string GetApiWithModel(string ParentApiUrl, string HeaderApiUrl)
        {
            // Builds the URL by joining the two parts directly, so HeaderApiUrl must start with a
            // slash when the base has none at its end. Nothing in either part is escaped here.
            // Callers escape values that may hold reserved characters, as GenerateCCD does for the
            // patient name and clinical list.
            string Result = string.Empty;
            try
            {
                // Creates a new HttpClient for each call and disposes it when the block ends.
                // .Result blocks the calling thread until the whole body has been read, so each
                // section fetch is one synchronous round trip.
                using (HttpClient httpclient = new HttpClient())
                {
                    HttpResponseMessage response = httpclient.GetAsync(ParentApiUrl + HeaderApiUrl).Result;
                    // Success and failure bodies are both returned. A failure body that is a JSON
                    // object with a detail field is what CommonErrorPart recognises and logs. The
                    // HTTP status code itself never reaches callers.
                    if (response.IsSuccessStatusCode)
                    {
                        Result = response.Content.ReadAsStringAsync().Result.ToString();


                    }
                    else
                    {
                        Result = response.Content.ReadAsStringAsync().Result.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Network and timeout failures surface here, wrapped by .Result in an
                // AggregateException. Only the stack trace is logged, through ErrorMessage. The
                // empty string is returned, and every caller in this class treats it as no data.
                ErrorMessage(ex.StackTrace);
            }
            return Result;
        }

        /// <summary>
        /// Purpose : This function is Convert JSON To Datatable.
        /// </summary>
        public DataTable ConvertJSONToDatatable(string json)
        {
            // Parsed before the try, so text that is not a JSON object throws to the caller
            // instead of being logged here: an array, HTML or plain text. Callers that wrap this
            // call in a try, such as CommonErrorPart and GenerateCCD, log it themselves.
            JObject jsonobj = JObject.Parse(json);
            DataTable dt = new DataTable();
            try
            {

                // Two reply shapes are read. Without a top-level data token, the object itself
                // becomes a one-row table, so {"xml":"x","isError":"False"} gives columns xml and
                // isError with one row, and GenerateCCD relies on this. With data present, its
                // value is read as the table, so {"data":[{"a":1},{"a":2}]} gives column a with
                // two rows.
                if (jsonobj.SelectToken("data") == null)
                {
                    JArray jsonArr = new JArray(jsonobj);
                    // Wrapping the object in a one-element JArray gives Json.NET's DataTable
                    // converter the array it expects. The converter types columns from the JSON
                    // values, so a boolean gives a boolean column and a whole number an Int64 one.
                    // Later code reads every cell through ToString, so 1 prints as 1 and true as
                    // True.
                    dt = jsonArr.ToObject<DataTable>();
                }
                else
                {
                    string jString = Convert.ToString(jsonobj.SelectToken("data"));
                    // A data value that the converter cannot read as an array of objects throws
                    // here. The catch below logs it and returns the empty table.
                    dt = JsonConvert.DeserializeObject<DataTable>(jString);
                }




            }
            catch(Exception ex)
            {
                // Logged with empty client, hospital and section fields, because this method does
                // not know which section it is converting. The caller's own log row, if any, names
                // the section.
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(prt_PatientID, prt_ProvID, string.Empty, string.Empty, string.Empty, ex.ToString(), prt_CCDMode, "ConvertJSONToDatatable", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt;
        }


        /// <summary>
        /// Purpose : This function is use To Convert Json String to Table
        /// </summary>        
        public DataTable JsonStringToDataTable(string jsonString)
        {
            // Hand-rolled splitter for a flat JSON array of flat objects. Brackets are stripped,
            // records are split on "},{", and fields are split on a ',' outside quotes. A value
            // containing a colon, a bracket or a nested object will be split wrongly.
            DataTable dt = new DataTable();
            // Worked through: [{"a":"1","b":"x,y"},{"a":"2"}] loses its square brackets and splits
            // on },{ into {"a":"1","b":"x,y" and "a":"2"}. Each piece loses its remaining braces
            // below, so braces inside values disappear as well.
            string[] jsonStringArray = Regex.Split(jsonString.Replace("[", "").Replace("]", ""), "},{");
            List<string> ColumnsName = new List<string>();
            // Matches a comma only when an even number of double quotes follows it to the end of
            // the record, that is, a comma outside any quoted string. In "a":"1","b":"x,y" only
            // the comma after "1" qualifies. An escaped quote inside a value throws off the count
            // and splits in the wrong place.
            string FieldSeparator = ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)";
            foreach (string jSA in jsonStringArray)
            {
                string[] jsonStringData = Regex.Split(jSA.Replace("{", "").Replace("}", ""), FieldSeparator);
                foreach (string ColumnsNameData in jsonStringData)
                {
                    try
                    {
                        int idx = ColumnsNameData.IndexOf(":");
                        // IndexOf takes the first colon. Substring(0, idx - 1) also drops the
                        // character just before that colon, which is the key's closing quote, and
                        // Replace strips the opening quote, so "a":"1" gives a. A field with no
                        // colon makes idx -1 and Substring throws, which becomes the Error Parsing
                        // Column Name exception. An empty array [] reaches this point as one empty
                        // field and throws too.
                        string ColumnsNameString = ColumnsNameData.Substring(0, idx - 1).Replace("\"", "");
                        if (!ColumnsName.Contains(ColumnsNameString))
                        {
                            ColumnsName.Add(ColumnsNameString);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Error Parsing Column Name : {0}", ColumnsNameData));
                    }
                }
                // Column names are taken from the first record (note the break). A key that
                // appears only in a later record gets its column when that row is read.
                break;
            }
            // Columns are added without a type, so every value below is stored as text.
            foreach (string AddColumnName in ColumnsName)
            {
                dt.Columns.Add(AddColumnName);
            }
            // Each record becomes one row, the first record included, and a key absent from a
            // record leaves that cell null.
            foreach (string jSA in jsonStringArray)
            {
                string[] RowData = Regex.Split(jSA.Replace("{", "").Replace("}", ""), FieldSeparator);
                DataRow nr = dt.NewRow();
                foreach (string rowData in RowData)
                {
                    try
                    {
                        int idx = rowData.IndexOf(":");
                        string RowColumns = rowData.Substring(0, idx - 1).Replace("\"", "");
                        // Everything after the first colon, with every double quote removed,
                        // becomes the value, so "b":"x,y" gives x,y. A JSON null becomes the text
                        // null, and numbers keep their JSON spelling.
                        string RowDataString = rowData.Substring(idx + 1).Replace("\"", "");
                        if (!dt.Columns.Contains(RowColumns))
                            dt.Columns.Add(RowColumns);
                        nr[RowColumns] = RowDataString;
                    }
                    catch (Exception ex)
                    {
                        // Unlike the column pass, a field that cannot be parsed here is skipped,
                        // so the row simply lacks that value and is still added.
                        continue;
                    }
                }
                dt.Rows.Add(nr);
            }
            return dt;
        }

        /// <summary>
        /// Purpose : This function is use To Get Api With Model.
        /// </summary>        
        public T GetApiWithModel<T>(string ParentApiUrl, string HeaderApiUrl)
        {
            // Deserializes the body into T whatever the status code, so an error body either fits
            // T's shape or makes DeserializeObject throw. Unlike the string overload, this one
            // logs failures and then rethrows them, so callers must catch them.
            try
            {
                using (HttpClient httpclient = new HttpClient())
                {

                    HttpResponseMessage response = httpclient.GetAsync(ParentApiUrl).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        HttpContent contents = response.Content;
                        T lst_temp = JsonConvert.DeserializeObject<T>(contents.ReadAsStringAsync().Result.ToString());

                        return lst_temp;
                    }
                    else
                    {
                        T lst_temp = JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result.ToString());
                        return lst_temp;
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorMessage(ex.StackTrace);
                throw ex;
            }

        }

        /// <summary>
        /// Purpose : This function is use for Common error handling.
        /// </summary>
        public void ErrorMessage(string errorMessage)
        {
            // Logs with no patient, provider, client or hospital id and an empty section.
            // GetApiWithModel passes a stack trace here, so a network failure appears in the log
            // under the method name ErrorMessage rather than under the section that asked for
            // data. That section logs nothing more, because it only sees an empty reply.
            IsError = true;
            DBOperation DO = new DBOperation(prt_ConnectionString);
            int i = DO.GenerateErrorLog(null, null, null, null, "", errorMessage, prt_CCDMode, "ErrorMessage", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Pat Allergy Information.
        /// </summary>        
        public DataTable FetchPatAllergyInformation(string PATID,
                                                    string ClientID,
                                                    string HospID,
                                                    string AllergyType,
                                                    DateTime FromDate,
                                                    DateTime ToDate,
                                                    string ProviderID)
        {
            string jsonstring = string.Empty;
            string AllergyName = string.Empty;
            string AllergyCode = string.Empty;
            string AllergyActiveStatus = string.Empty;
            DataTable dtAllergy = new DataTable();
            DataTable dt_Allergy = new DataTable();
            try
            {
                // The query carries client, facility, patient and date range. CommonErrorPart
                // receives prt_PatientID and prt_ProvID rather than PATID and ProviderID, so an
                // error reply is logged under the instance's context ids.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/allergy?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}", ClientID, HospID, ToDate, PATID, FromDate));
                dtAllergy = CommonErrorPart(jsonstring, CDADocCreation.CCD.Allergy.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Allergy_GetListOfAllergyForCCD), prt_PatientID, prt_ProvID, ClientID, HospID);
                bool KNA_Flag = false;
                if (dtAllergy != null && dtAllergy.Rows.Count > 0)
                {
                    // Reads cptal_KNA from the first row only. If that value cannot be converted,
                    // the method reaches the catch before any row is built and returns the empty
                    // table.
                    if (Convert.ToBoolean(dtAllergy.Rows[0]["cptal_KNA"]))
                    {
                        KNA_Flag = true;
                    }
                }

                // Ten text columns, filled by index 0 to 9 in the loop below. Keep the Add order
                // and the indexes in step.
                if (dtAllergy != null && dtAllergy.Rows.Count > 0)
                {
                    dt_Allergy.Columns.Add("SNOMED Allergy Type Code");
                    dt_Allergy.Columns.Add("Medication/Agent Allergy");
                    dt_Allergy.Columns.Add("RxNorm Code");
                    dt_Allergy.Columns.Add("Reaction");
                    dt_Allergy.Columns.Add("Adverse Event Date");
                    dt_Allergy.Columns.Add("End Date");
                    dt_Allergy.Columns.Add("Status");
                    dt_Allergy.Columns.Add("Severity");
                    dt_Allergy.Columns.Add("isNKP");
                    dt_Allergy.Columns.Add("SNOMEDCT");

                    for (int i = 0; i < dtAllergy.Rows.Count; i++)
                    {
                        DataRow dr_Allergy = dt_Allergy.NewRow();

                        // Getting patient alergy name
                        AllergyName = FetchAllergyName(dtAllergy.Rows[i]["cptal_AllergyType"].ToString(),
                                dtAllergy.Rows[i]);
                        // Getting patient alergy code
                        AllergyCode = FetchAllergyCode(dtAllergy.Rows[i]["cptal_AllergyType"].ToString());
                        dr_Allergy[0] = AllergyCode;
                        dr_Allergy[1] = AllergyName;
                        dr_Allergy[2] = dtAllergy.Rows[i]["cptal_Rxcui"].ToString();
                        dr_Allergy[3] = dtAllergy.Rows[i]["Reactions"].ToString();
                        // The date is parsed and rewritten with ToShortDateString, both in the
                        // current culture. A value DateTime.Parse cannot read throws and ends the
                        // loop in the catch. The rows added before it are still returned, because
                        // dt_Allergy is the table being filled.
                        if (!string.IsNullOrEmpty(dtAllergy.Rows[i]["cptal_notice_date"].ToString()))
                            dr_Allergy[4] = DateTime.Parse(dtAllergy.Rows[i]["cptal_notice_date"].ToString()).ToShortDateString();
                        else
                            dr_Allergy[4] = "N/A";

                        if (!string.IsNullOrEmpty(dtAllergy.Rows[i]["cptal_inactive_date"].ToString()))
                            dr_Allergy[5] = DateTime.Parse(dtAllergy.Rows[i]["cptal_inactive_date"].ToString()).ToShortDateString();
                        else
                            dr_Allergy[5] = "N/A";

                        // Reset for each row so one row's status cannot carry into the next.
                        AllergyActiveStatus = string.Empty;
                        if (!string.IsNullOrEmpty(dtAllergy.Rows[i]["cptal_inactive_status"].ToString()))
                        {
                            // "0" means active and "1" means inactive. An empty or unknown value
                            // leaves the status empty.
                            if (dtAllergy.Rows[i]["cptal_inactive_status"].ToString() == "0")
                                AllergyActiveStatus = CDACommon.AlertStatusCode.Active.ToString();
                            else if (dtAllergy.Rows[i]["cptal_inactive_status"].ToString() == "1")
                                AllergyActiveStatus = CDACommon.AlertStatusCode.InActive.ToString();
                        }
                        dr_Allergy[6] = AllergyActiveStatus;
                        // Severity text comes from CDACommon.FetchAllergySeverityType, given the
                        // raw severity code.
                        dr_Allergy[7] = CDACommon.FetchAllergySeverityType(dtAllergy.Rows[i]["cptal_severity_code"].ToString());
                        // Convert.ToBoolean accepts a JSON boolean or the text True or False.
                        // Other text or a null throws and ends the loop, just as a bad date does.
                        dr_Allergy[8] = Convert.ToBoolean(dtAllergy.Rows[i]["cptal_KNA"]);
                        dr_Allergy[9] = dtAllergy.Rows[i]["cptal_snomedct"].ToString();
                        dt_Allergy.Rows.Add(dr_Allergy);
                    }
                }

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PATID, prt_ProvID, ClientID, HospID, CDADocCreation.CCD.Allergy.ToString(), ex.ToString(), prt_CCDMode, "FetchPatAllergyInformation", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt_Allergy;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Allergy Code
        /// </summary>
        private string FetchAllergyCode(string AllergyType)
        {
            // Maps the allergy type key to a fixed code-and-description string; for example, FD
            // gives the food allergy entry. Matching is exact and case-sensitive. Any other key,
            // empty included, gives an empty string, which FetchPatAllergyInformation writes to
            // the first column unchanged.
            string AllergyCode = string.Empty;
            if (AllergyType == "DRG")
                AllergyCode = "416098002 - Drug Allergy";
            else if (AllergyType == "FD")
                AllergyCode = "414285001 - Food Allergy";
            else if (AllergyType == "AS")
                AllergyCode = "419199007 - Allergy to Substance";
            else if (AllergyType == "AR")
                AllergyCode = "420134006 - Propensity to Adverse Reactions";
            else if (AllergyType == "ARS")
                AllergyCode = "418038007 - Propensity to Adverse Reactions to Substance";
            else if (AllergyType == "ARD")
                AllergyCode = "419511003 - Propensity to Adverse Reactions to Drug";
            else if (AllergyType == "ARF")
                AllergyCode = "418471000 - Propensity to Adverse Reactions to Food";
            else if (AllergyType == "DI")
                AllergyCode = "59037007 - Drug Intolerance";
            else if (AllergyType == "FI")
                AllergyCode = "235719002 - Food Intolerance";

            return AllergyCode;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Allergy Name.
        /// </summary>        
        private string FetchAllergyName(string AllergyType, DataRow dr)
        {
            // Each of the nine known keys reads cptal_DrugName. Any other key returns an empty
            // name, even when the row holds a drug name.
            string AllergyName = string.Empty;
            if (AllergyType == "DRG")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "FD")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "AS")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "AR")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "ARS")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "ARD")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "ARF")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "DI")
                AllergyName = dr["cptal_DrugName"].ToString();
            else if (AllergyType == "FI")
                AllergyName = dr["cptal_DrugName"].ToString();

            return AllergyName;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Pat Problem Information.
        /// </summary>        
        public DataTable FetchPatProblemInformation(string PATID,
                                                    string ClientID,
                                                    string HospID,
                                                    string ActiveStatus,
                                                    DateTime TODate,
                                                    DateTime FromDate)
        {
            DataTable dtProblem = new DataTable();
            string jsonstring = string.Empty;
            DataTable dt_Problem = new DataTable();
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/problemlist?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}", ClientID, HospID, TODate, PATID, FromDate));
                // The section label comes from GetccdStringValue rather than ToString, so log rows
                // show that text instead of the enum name. The ids passed are the instance's
                // context ids, as in the allergy fetcher.
                dtProblem = CommonErrorPart(jsonstring, CDADocCreation.CCD.ProblemList.GetccdStringValue(), Enum.GetName(typeof(SPName), SPName.EP_CCD_ICD_FetchICDForCCD_HL), prt_PatientID, prt_ProvID, ClientID, HospID);
                if (dtProblem != null && dtProblem.Rows.Count > 0)
                {
                    // Seven columns, filled by index 0 to 6 below.
                    dt_Problem.Columns.Add("Snomed Code");
                    dt_Problem.Columns.Add("Problem");
                    dt_Problem.Columns.Add("ICD10 Code");
                    dt_Problem.Columns.Add("Start Date");
                    dt_Problem.Columns.Add("End Date");
                    dt_Problem.Columns.Add("Status");
                    dt_Problem.Columns.Add("isNKP");
                    for (int i = 0; i < dtProblem.Rows.Count; i++)
                    {
                        DataRow dr_Problem = dt_Problem.NewRow();
                        dr_Problem[0] = dtProblem.Rows[i]["cdg_SNOMEDCT_code"].ToString();
                        dr_Problem[1] = dtProblem.Rows[i]["cdg_Snomed_desc"].ToString();
                        dr_Problem[2] = dtProblem.Rows[i]["cdg_ICD10_code"].ToString();
                        // Start and end dates are parsed and rewritten as short dates in the
                        // current culture, and a blank date becomes N/A. An unparseable date
                        // throws and ends the loop in the catch, keeping the rows built so far.
                        if (!string.IsNullOrEmpty(dtProblem.Rows[i]["begin_date"].ToString()))
                            dr_Problem[3] = DateTime.Parse(dtProblem.Rows[i]["begin_date"].ToString()).ToShortDateString();
                        else
                            dr_Problem[3] = "N/A";

                        if (!string.IsNullOrEmpty(dtProblem.Rows[i]["end_date"].ToString()))
                            dr_Problem[4] = DateTime.Parse(dtProblem.Rows[i]["end_date"].ToString()).ToShortDateString();
                        else
                            dr_Problem[4] = "N/A";

                        string Problemstatus = string.Empty;
                        string ProblemActivestatus = string.Empty;
                        if (!string.IsNullOrEmpty(dtProblem.Rows[i]["cdg_active_inactive_problem"].ToString()))
                            Problemstatus = dtProblem.Rows[i]["cdg_active_inactive_problem"].ToString();
                        // 0 maps to Resolved, 1 to Active and 2 to Inactive, all from
                        // ProblemStatusCode. A blank or other value leaves Status empty.
                        // FetchEncounterDiagnosis uses the same mapping on the same column.
                        if (Problemstatus == "0")
                            ProblemActivestatus = CDACommon.ProblemStatusCode.Resolved.ToString();
                        else if (Problemstatus == "1")
                            ProblemActivestatus = CDACommon.ProblemStatusCode.Active.ToString();
                        else if (Problemstatus == "2")
                            ProblemActivestatus = CDACommon.ProblemStatusCode.Inactive.ToString();

                        dr_Problem[5] = ProblemActivestatus;
                        // isNKP is copied as text from cdg_NKP.
                        dr_Problem[6] = dtProblem.Rows[i]["cdg_NKP"].ToString();
                        dt_Problem.Rows.Add(dr_Problem);
                    }
                }
            }

            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PATID, prt_ProvID, ClientID, HospID, CDADocCreation.CCD.ProblemList.GetccdStringValue(), ex.ToString(), prt_CCDMode, "FetchPatProblemInformation", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt_Problem;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Immunization Data
        /// </summary> 
        public DataTable FetchImmunizationData(string PatID, string ClientID, string HospID,
                                               DateTime FromDate, DateTime ToDate, string ProvID)
        {
            DataTable dtImm = new DataTable();
            DataTable dt_Imm = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Unlike the allergy query, this one sends the provider id, and CommonErrorPart
                // receives the method's own patient and provider ids.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/immunization?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                dtImm = CommonErrorPart(jsonstring, CDADocCreation.CCD.Immunization.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Imm_GetListOfImmunization), PatID, ProvID, ClientID, HospID);
                if (dtImm != null && dtImm.Rows.Count > 0)
                {
                    // Nine columns, filled by index 0 to 8 below.
                    dt_Imm.Columns.Add("Vaccine");
                    dt_Imm.Columns.Add("CVX code");
                    dt_Imm.Columns.Add("Administration Date");
                    dt_Imm.Columns.Add("Status");
                    dt_Imm.Columns.Add("Note");
                    dt_Imm.Columns.Add("Refused Date");
                    dt_Imm.Columns.Add("Lot Number");
                    dt_Imm.Columns.Add("isNKP");
                    dt_Imm.Columns.Add("Reason Code");
                    for (int i = 0; i < dtImm.Rows.Count; i++)
                    {
                        DataRow dr_Imm = dt_Imm.NewRow();
                        dr_Imm[0] = dtImm.Rows[i]["Cvx_Description"].ToString();
                        dr_Imm[1] = dtImm.Rows[i]["CVx_Code"].ToString();
                        // Administration and refusal dates are copied as text, not parsed and
                        // reformatted as the allergy and problem dates are.
                        dr_Imm[2] = dtImm.Rows[i]["cptvcn_administered_date"].ToString();
                        // Status text comes from CDACommon.FetchImmunizationStatus, given the
                        // record type and an empty second argument.
                        string Imm_Status = CDACommon.FetchImmunizationStatus(dtImm.Rows[i]["cptvcn_VaccineRecord_type"].ToString(), string.Empty);
                        dr_Imm[3] = Imm_Status;
                        dr_Imm[4] = dtImm.Rows[i]["cptvcn_Comment"].ToString();
                        dr_Imm[5] = dtImm.Rows[i]["cptvcn_date_refused"].ToString();
                        dr_Imm[6] = dtImm.Rows[i]["cptvcn_LOT_no"].ToString();
                        // isNKP takes its value from cptvcn_IsKNI, and Reason Code takes the
                        // refusal reason.
                        dr_Imm[7] = dtImm.Rows[i]["cptvcn_IsKNI"].ToString();
                        dr_Imm[8] = dtImm.Rows[i]["cptvcn_Refusal_reason"].ToString();
                        dt_Imm.Rows.Add(dr_Imm);
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, prt_ProvID, ClientID, HospID, CDADocCreation.CCD.Immunization.ToString(), ex.ToString(), prt_CCDMode, "FetchImmunizationData", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt_Imm;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Social History Data
        /// </summary>
        public DataTable FetchSocialHistoryData(string ProvID, string ClientID, string HospID,
                                            string PAtID, DateTime FromDate, DateTime ToDate)
        {
            DataTable dt_Socialhistory = new DataTable();
            DataTable dtsocialhistory = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/socialhistory?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PAtID, FromDate, ProvID));
                dtsocialhistory = CommonErrorPart(jsonstring, CDADocCreation.CCD.SocialHistory.GetccdStringValue(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetSocialHistory), PAtID, ProvID, ClientID, HospID);
                if (dtsocialhistory != null && dtsocialhistory.Rows.Count > 0)
                {

                    // Five columns, filled by index 0 to 4 below.
                    dt_Socialhistory.Columns.Add("Social History Element");
                    dt_Socialhistory.Columns.Add("Description");
                    dt_Socialhistory.Columns.Add("SNOMEDCT");
                    dt_Socialhistory.Columns.Add("Date");
                    dt_Socialhistory.Columns.Add("Birth Sex");

                    for (int i = 0; i < dtsocialhistory.Rows.Count; i++)
                    {
                        DataRow dr_SocialH = dt_Socialhistory.NewRow();
                        // The element label comes from the SNOMED id. 266919005 gives Non Smoker,
                        // 266927001 gives Unknown, and every other value, a blank one included,
                        // gives Smoker. The raw id is still copied into the SNOMEDCT column.
                        if (dtsocialhistory.Rows[i]["smo_SnomedCTID"].ToString() == "266919005")
                        {
                            dr_SocialH[0] = "Non Smoker";
                        }
                        else if (dtsocialhistory.Rows[i]["smo_SnomedCTID"].ToString() == "266927001")
                        {
                            dr_SocialH[0] = "Unknown";
                        }
                        else
                        {
                            dr_SocialH[0] = "Smoker";
                        }


                        dr_SocialH[1] = dtsocialhistory.Rows[i]["smo_Desc"].ToString();
                        dr_SocialH[2] = dtsocialhistory.Rows[i]["smo_SnomedCTID"].ToString();
                        dr_SocialH[3] = dtsocialhistory.Rows[i]["ccm_EffectiveDate"].ToString();
                        // Birth Sex is read from mpt_pat_sex on each row.
                        dr_SocialH[4] = dtsocialhistory.Rows[i]["mpt_pat_sex"].ToString();
                        dt_Socialhistory.Rows.Add(dr_SocialH);
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PAtID, ProvID, ClientID, HospID, CDADocCreation.CCD.SocialHistory.GetccdStringValue(), ex.ToString(), prt_CCDMode, "FetchSocialHistoryData", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt_Socialhistory;
        }



        /// <summary>
        /// Purpose : This function is use To Fetch Assessment data.
        /// </summary>
        public DataTable FetchAssessment(string ClientID, string HospID, string ProvID, string PatID, DateTime FromDate, DateTime ToDate)
        {
            string jsonstring = string.Empty;
            DataTable dtAssessment = new DataTable();
            DataTable dt_Assessment = new DataTable();
            try
            {
                // The assessment text and chart date are copied exactly as they arrive; this
                // section parses no dates.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/assessment?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                dtAssessment = CommonErrorPart(jsonstring, CDADocCreation.CCD.Assessments.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPatientAsessment), PatID, ProvID, ClientID, HospID);

                if (dtAssessment != null && dtAssessment.Rows.Count > 0)
                {

                    dt_Assessment.Columns.Add("Assessment");
                    dt_Assessment.Columns.Add("Date");
                    for (int i = 0; i < dtAssessment.Rows.Count; i++)
                    {
                        DataRow dr_Ass = dt_Assessment.NewRow();
                        dr_Ass[0] = dtAssessment.Rows[i]["ccm_Assessment"].ToString();
                        dr_Ass[1] = dtAssessment.Rows[i]["ccm_ChartDatetime"].ToString();
                        dt_Assessment.Rows.Add(dr_Ass);
                    }

                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.Assessments.ToString(), ex.ToString(), prt_CCDMode, "FetchAssessment", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt_Assessment;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Health Observations
        /// </summary>
        public DataTable FetchHealthObservations(string ClientID, string HospID, string ProvID, string PatID, DateTime FromDate, DateTime ToDate)
        {
            string jsonstring = string.Empty;

            DataTable dtHealthObservation = new DataTable();
            DataTable dt_HealthObservation = new DataTable();
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/healthobservation?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                dtHealthObservation = CommonErrorPart(jsonstring, CDADocCreation.CCD.HealthObservations.GetccdStringValue(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPatientHealthObservation), PatID, ProvID, ClientID, HospID);
                if (dtHealthObservation != null && dtHealthObservation.Rows.Count > 0)
                {

                    dt_HealthObservation.Columns.Add("Observation");
                    dt_HealthObservation.Columns.Add("Concern");
                    dt_HealthObservation.Columns.Add("Status");
                    dt_HealthObservation.Columns.Add("Date");

                    for (int i = 0; i < dtHealthObservation.Rows.Count; i++)
                    {
                        DataRow dr_obser = dt_HealthObservation.NewRow();
                        dr_obser[0] = dtHealthObservation.Rows[i]["HealthObservation"].ToString();
                        // Concern is left null and Status is always Active, whatever the reply
                        // holds. FetchHealthConcerns uses the same four columns but leaves
                        // Observation null instead.
                        dr_obser[1] = null;
                        dr_obser[2] = CDACommon.ProblemStatusCode.Active.ToString();
                        dr_obser[3] = dtHealthObservation.Rows[i]["ccm_ChartDatetime"].ToString();
                        dt_HealthObservation.Rows.Add(dr_obser);
                    }

                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.HealthObservations.GetccdStringValue(), ex.ToString()
                                            , prt_CCDMode, "FetchHealthObservations", prt_CCDGeneratefrom, IsError, prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate,
                                            prt_ChartID, prt_ChartDate);
            }

            return dt_HealthObservation;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Health Concerns
        /// </summary>
        public DataTable FetchHealthConcerns(string ClientID, string HospID, string ProvID, string PatID, DateTime FromDate, DateTime ToDate)
        {
            DataTable dthc = new DataTable();
            DataTable dt_HealthConcern = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/healthconcern?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                dthc = CommonErrorPart(jsonstring, CDADocCreation.CCD.HealthConcerns.GetccdStringValue(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPatientHealthConcern), PatID, ProvID, ClientID, HospID);
                if (dthc != null && dthc.Rows.Count > 0)
                {
                    dt_HealthConcern.Columns.Add("Observation");
                    dt_HealthConcern.Columns.Add("Concern");
                    dt_HealthConcern.Columns.Add("Status");
                    dt_HealthConcern.Columns.Add("Date");
                    for (int i = 0; i < dthc.Rows.Count; i++)
                    {
                        DataRow dr_hcr = dt_HealthConcern.NewRow();
                        // Mirror of FetchHealthObservations: Observation is null, the concern text
                        // goes in the second column, and Status is fixed to Active.
                        dr_hcr[0] = null;
                        dr_hcr[1] = dthc.Rows[i]["HealthConcerns"].ToString();
                        dr_hcr[2] = CDACommon.ProblemStatusCode.Active.ToString();
                        dr_hcr[3] = dthc.Rows[i]["ccm_ChartDatetime"].ToString();
                        dt_HealthConcern.Rows.Add(dr_hcr);
                    }
                }
            }

            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.HealthConcerns.GetccdStringValue(), ex.ToString()
                                            , prt_CCDMode, "FetchHealthConcerns", prt_CCDGeneratefrom, IsError, prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate,
                                            prt_ChartID, prt_ChartDate);
            }

            return dt_HealthConcern;
        }


        /// <summary>
        /// Purpose : This function is use To Fetch Race.
        /// </summary>        
        public DataTable FetchRace(string code, string ClientID)
        {
            string Race = string.Empty;
            DataTable dtRace = new DataTable();
            try
            {
                // Returns the reply table unchanged for the given race code. The log row has no
                // hospital id because the query is per client.
                Race = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/race?RCGCode={0}&ClientID={1}", code, ClientID));
                dtRace = CommonErrorPart(Race, "Race", Enum.GetName(typeof(SPName), SPName.EP_CCD_Patient_SelectRaceGranual), null, null, ClientID, null);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(prt_PatientID, prt_ProvID, ClientID, null, "Race", ex.ToString(), prt_CCDMode, "FetchRace", prt_CCDGeneratefrom, IsError,
                     prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtRace;
        }


        /// <summary>
        /// Purpose : This function is use To Fetch Ethnicity.
        /// </summary>        
        public DataTable FetchEthnicity(string code, string ClientID)
        {
            string Ethnicity = string.Empty;
            DataTable dtEthnicity = new DataTable();
            try
            {
                // Same shape as FetchRace, keyed by the ethnicity code.
                Ethnicity = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/ethnicity?ECGCode={0}&ClientID={1}", code, ClientID));
                dtEthnicity = CommonErrorPart(Ethnicity, "Ethnicity", Enum.GetName(typeof(SPName), SPName.EP_CCD_Master_GetEthnicityGranual), null, null, ClientID, null);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(prt_PatientID, prt_ProvID, ClientID, null, "Ethnicity", ex.ToString(), prt_CCDMode, "FetchEthnicity", prt_CCDGeneratefrom, IsError,
                     prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtEthnicity;
        }
        /// <summary>
        /// Purpose : This function is use To Fetch Encounter Diagnosis
        /// </summary>        
        public DataTable FetchEncounterDiagnosis(string ClientID, string HospID, string PatID, DateTime FromDate, DateTime ToDate, string ProvID)
        {
            DataTable dt = new DataTable();
            DataTable dt_Icd = new DataTable();
            try
            {
                string jsonstring = string.Empty;


                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/encounterdiagnosis?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&providerId={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                // ExtensionClassccd.GetccdStringValue is called in its static form here. It is the
                // same method that other fetchers call with extension syntax, so the log label
                // matches theirs.
                dt = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.EncounterDiagnosis), Enum.GetName(typeof(SPName), SPName.EP_CCD_Problem_Encounter_Diagnosis_HL), PatID, ProvID, ClientID, HospID);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Five columns, filled by index 0 to 4. begin_date is copied as text, not
                    // reformatted as the problem list does.
                    dt_Icd.Columns.Add("Date");
                    dt_Icd.Columns.Add("Snomed Desc");
                    dt_Icd.Columns.Add("Snomed Code");
                    dt_Icd.Columns.Add("ICD10 Code");
                    dt_Icd.Columns.Add("Status");

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr_in = dt_Icd.NewRow();
                        dr_in[0] = dt.Rows[i]["begin_date"].ToString();
                        dr_in[1] = dt.Rows[i]["cdg_Snomed_desc"].ToString();
                        dr_in[2] = dt.Rows[i]["cdg_SNOMEDCT_code"].ToString();
                        dr_in[3] = dt.Rows[i]["cdg_ICD10_code"].ToString();

                        string Icdstatus = string.Empty;
                        string IcdActivestatus = string.Empty;
                        if (!string.IsNullOrEmpty(dt.Rows[i]["cdg_active_inactive_problem"].ToString()))
                            Icdstatus = dt.Rows[i]["cdg_active_inactive_problem"].ToString();

                        if (Icdstatus == "0")
                            IcdActivestatus = CDACommon.ProblemStatusCode.Resolved.ToString();
                        else if (Icdstatus == "1")
                            IcdActivestatus = CDACommon.ProblemStatusCode.Active.ToString();
                        else if (Icdstatus == "2")
                            IcdActivestatus = CDACommon.ProblemStatusCode.Inactive.ToString();

                        dr_in[4] = IcdActivestatus;
                        dt_Icd.Rows.Add(dr_in);
                    }
                }

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.EncounterDiagnosis), ex.ToString(), prt_CCDMode, "FetchEncounterDiagnosis", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt_Icd;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Next of Kin Information
        /// </summary>        
        public DataTable FetchNextofKinInformation(string PatID, string UniqID, string ClientID)
        {
            string nextofkin = string.Empty;
            DataTable dtnextofkin = new DataTable();
            try
            {
                // Returns the reply table unchanged. UniqID goes into the query as given.
                nextofkin = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/nextofkin?patientId={0}&UniqID={1}&ClientID={2}", PatID, UniqID, ClientID));
                dtnextofkin = CommonErrorPart(nextofkin, "Nextofkin", Enum.GetName(typeof(SPName), SPName.EP_CCD_Patient_GetPatientNextOfKIN), prt_PatientID, prt_ProvID, ClientID, null);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, prt_ProvID, ClientID, null, "NextofKin", ex.ToString(), prt_CCDMode, "FetchNextofKinInformation", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtnextofkin;

        }

        /// <summary>
        /// Purpose : This function is use To Get Care Team
        /// </summary>        
        public DataTable GetCareTeam(string ClientID, string HospID, string PATID, DateTime FROMDT, DateTime TODT)
        {
            string jsonstring = string.Empty;
            DataTable dtCare = new DataTable();
            try
            {
                // Care team rows are returned unchanged. The with-entry-user variant below takes
                // the same arguments and differs only in its endpoint and log label.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/careteam?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}", ClientID, HospID, TODT, PATID, FROMDT));
                dtCare = CommonErrorPart(jsonstring, "CareTeam", Enum.GetName(typeof(SPName), SPName.EP_CCD_Care_TeamFromAPI), prt_PatientID, prt_ProvID, ClientID, HospID);

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PATID, prt_ProvID, ClientID, HospID, "CareTeam", ex.ToString(), prt_CCDMode, "GetCareTeam", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtCare;

        }

        /// <summary>
        /// Purpose : This function is use To Get CareTeam With EntryUser
        /// </summary>        
        public DataTable GetCareTeamWithEntryUser(string ClientID, string HospID, string PATID, DateTime FROMDT, DateTime TODT)
        {
            string jsonstring = string.Empty;
            DataTable dtCare = new DataTable();
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/careteamwithentryuser?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}", ClientID, HospID, TODT, PATID, FROMDT));
                dtCare = CommonErrorPart(jsonstring, "careteamwithentryuser", Enum.GetName(typeof(SPName), SPName.EP_CCD_Care_Team_WithEntryUserCallFromAPI), prt_PatientID, prt_ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PATID, prt_ProvID, ClientID, HospID, "careteamwithentryuser", ex.ToString(), prt_CCDMode, "GetCareTeamWithEntryUser", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtCare;

        }


        /// <summary>
        /// Purpose : This function is use To Fetch Referral
        /// </summary>
        public DataTable FetchReferral(string ClientID, string HospID, string ProvID, string PatID, DateTime Fromdate, DateTime Todate)
        {
            DataTable dt = new DataTable();
            DataTable dref = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/referral?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}", ClientID, HospID, Todate, PatID, Fromdate));
                dt = CommonErrorPart(jsonstring, CDADocCreation.CCD.ReasonforReferral.GetccdStringValue(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetReferral), PatID, ProvID, ClientID, HospID);
                if (dt != null && dt.Rows.Count > 0)
                {
                    dref.Columns.Add("Reason For Referral");
                    dref.Columns.Add("RefDate");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr_Ref = dref.NewRow();
                        // Rows with a blank reason are skipped, so the result can have both
                        // columns and no rows. Callers should test Rows.Count.
                        if (!string.IsNullOrEmpty(dt.Rows[i]["Reason"].ToString()))
                        {
                            dr_Ref[0] = dt.Rows[i]["Reason"].ToString();
                            dr_Ref[1] = dt.Rows[i]["RefDate"].ToString();
                            dref.Rows.Add(dr_Ref);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.ReasonforReferral.GetccdStringValue(), ex.ToString(), prt_CCDMode, "FetchReferral", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dref;
        }


        /// <summary>
        /// Purpose : This function is use To Fetch UDI.
        /// </summary>        
        public DataTable FetchUDI(string ClientID, string HospID, string ProvID, string PatID, DateTime FromDate, DateTime ToDate)
        {
            DataTable dtUdi = new DataTable();
            DataTable dt_udi = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/udi?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                dtUdi = CommonErrorPart(jsonstring, CDADocCreation.CCD.UDI.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetUDI), PatID, ProvID, ClientID, HospID);

                if (dtUdi != null && dtUdi.Rows.Count > 0)
                {

                    dt_udi.Columns.Add("UDI");
                    dt_udi.Columns.Add("Device Code");
                    dt_udi.Columns.Add("Device Description");
                    dt_udi.Columns.Add("Assigning Authority");

                    for (int i = 0; i < dtUdi.Rows.Count; i++)
                    {
                        DataRow dr_Udi = dt_udi.NewRow();
                        dr_Udi[0] = dtUdi.Rows[i]["UDINo"].ToString();
                        dr_Udi[1] = dtUdi.Rows[i]["SNOMEDCode"].ToString();
                        dr_Udi[2] = dtUdi.Rows[i]["SNOMEDDesc"].ToString();
                        // Assigning Authority is the fixed text FDA for every device.
                        dr_Udi[3] = "FDA";
                        dt_udi.Rows.Add(dr_Udi);
                    }

                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.UDI.ToString(), ex.ToString(), prt_CCDMode, "FetchUDI", prt_CCDGeneratefrom, IsError,
                         prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt_udi;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Care Plan.
        /// </summary>        
        public DataTable FetchCarePlan(string ClientID, string HospID, string ProvID, string PatID, DateTime Fromdate, DateTime Todate)
        {
            DataTable dtCareplan = new DataTable();
            DataTable dt_Carreplan = new DataTable();
            DataTable dtfuture = new DataTable();
            DataTable dtfuturlab = new DataTable();
            DataTable dtfutureDiag = new DataTable();
            DataTable dtfutuMed = new DataTable();
            DataRow drcare = null;
            try
            {
                // Five queries run first, each through CommonErrorPart, so a failing or empty
                // source yields an empty table while the other sources still contribute. The
                // appointment query sends Todate as appointmentDate.
                string jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/careplan?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, Todate, PatID, Fromdate, ProvID));
                dtCareplan = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.CarePlan), Enum.GetName(typeof(SPName), SPName.EP_CCD_CHART_GET_CAREPLAN), PatID, ProvID, ClientID, HospID);

                string jsonstring2 = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/appointment?clientId={0}&facId={1}&appointmentDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, Todate, PatID, Fromdate, ProvID));
                dtfuture = CommonErrorPart(jsonstring2, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.FutureAppointments), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetAppointmentDetail), PatID, ProvID, ClientID, HospID);

                string jsonstring3 = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/futurelaborder?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, Todate, PatID, Fromdate, ProvID));
                dtfuturlab = CommonErrorPart(jsonstring3, "FutureLabOrder", Enum.GetName(typeof(SPName), SPName.EP_CCD_GetLabFutureOrders), PatID, ProvID, ClientID, HospID);

                string jsonstring4 = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/futurediagnosticorder?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, Todate, PatID, Fromdate, ProvID));
                dtfutureDiag = CommonErrorPart(jsonstring4, "futurediagnosticorder", Enum.GetName(typeof(SPName), SPName.EP_CCD_Diagnostic_GetListOfFutureDiagnosticOrder), PatID, ProvID, ClientID, HospID);

                string jsonstring5 = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/futuremedication?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, Todate, PatID, Fromdate, ProvID));
                dtfutuMed = CommonErrorPart(jsonstring5, "futuremedication", Enum.GetName(typeof(SPName), SPName.Ep_CCD_Rx_GetListOfFutureMedication), PatID, ProvID, ClientID, HospID);



                // Columns are added before any source is checked. This is why emptiness is judged
                // by row count at the end rather than by whether the table exists.
                dt_Carreplan.Columns.Add("Planned Activity");
                dt_Carreplan.Columns.Add("Planned Date");
                dt_Carreplan.Columns.Add("Planned Title");
                dt_Carreplan.Columns.Add("Planned Type");
                dt_Carreplan.Columns.Add("Planned Code");
                dt_Carreplan.Columns.Add("Planned Text");


                // Rows are appended in a fixed order: plans, appointments, lab orders,
                // medications, then diagnostic orders. Planned Title names the source of each row.
                if (dtCareplan != null && dtCareplan.Rows.Count > 0)
                {
                    for (int i = 0; i < dtCareplan.Rows.Count; i++)
                    {
                        // A plan row is kept if either its text or its date is non-blank.
                        if (!string.IsNullOrEmpty(dtCareplan.Rows[i]["ccm_Plan"].ToString()) || !string.IsNullOrEmpty(dtCareplan.Rows[i]["ccm_ChartDatetime"].ToString()))
                        {
                            drcare = dt_Carreplan.NewRow();
                            drcare[0] = dtCareplan.Rows[i]["ccm_Plan"].ToString();
                            drcare[1] = dtCareplan.Rows[i]["ccm_ChartDatetime"].ToString();
                            drcare[2] = "Plan";
                            drcare[3] = null;
                            drcare[4] = null;
                            drcare[5] = null;
                            dt_Carreplan.Rows.Add(drcare);
                        }
                    }
                }
                if (dtfuture != null && dtfuture.Rows.Count > 0)
                {
                    for (int i = 0; i < dtfuture.Rows.Count; i++)
                    {
                        // An appointment is kept only when it has a visit reason. Planned Type
                        // carries AppType.
                        if (!string.IsNullOrEmpty(dtfuture.Rows[i]["capp_visit_reason"].ToString()))
                        {
                            drcare = dt_Carreplan.NewRow();
                            drcare[0] = dtfuture.Rows[i]["capp_visit_reason"].ToString();
                            drcare[1] = dtfuture.Rows[i]["capp_appt_date"].ToString();
                            drcare[2] = "Appointment";
                            drcare[3] = dtfuture.Rows[i]["AppType"].ToString();
                            drcare[4] = null;
                            drcare[5] = null;
                            dt_Carreplan.Rows.Add(drcare);
                        }
                    }
                }
                if (dtfuturlab != null && dtfuturlab.Rows.Count > 0)
                {
                    for (int i = 0; i < dtfuturlab.Rows.Count; i++)
                    {
                        // A lab order is kept if either its name or its date is non-blank, and its
                        // LOINC code goes to Planned Code.
                        if (!string.IsNullOrEmpty(dtfuturlab.Rows[i]["ORDER_NAME"].ToString()) || !string.IsNullOrEmpty(dtfuturlab.Rows[i]["Order_Date"].ToString()))
                        {
                            drcare = dt_Carreplan.NewRow();
                            drcare[0] = dtfuturlab.Rows[i]["ORDER_NAME"].ToString();
                            drcare[1] = dtfuturlab.Rows[i]["Order_Date"].ToString();
                            drcare[2] = "Lab";
                            drcare[3] = null;
                            drcare[4] = dtfuturlab.Rows[i]["LoincCode"].ToString();
                            drcare[5] = null;
                            dt_Carreplan.Rows.Add(drcare);
                        }
                    }
                }

                if (dtfutuMed != null && dtfutuMed.Rows.Count > 0)
                {
                    for (int i = 0; i < dtfutuMed.Rows.Count; i++)
                    {
                        // A medication is kept only when it has a name. RXCUI goes to Planned Code
                        // and SIG to Planned Text.
                        if (!string.IsNullOrEmpty(dtfutuMed.Rows[i]["mdrg_name"].ToString()))
                        {
                            drcare = dt_Carreplan.NewRow();
                            drcare[0] = dtfutuMed.Rows[i]["mdrg_name"].ToString();
                            drcare[1] = dtfutuMed.Rows[i]["tnx_written_date"].ToString();
                            drcare[2] = "Medication";
                            drcare[3] = null;
                            drcare[4] = dtfutuMed.Rows[i]["RXCUI"].ToString();
                            drcare[5] = dtfutuMed.Rows[i]["SIG"].ToString();
                            dt_Carreplan.Rows.Add(drcare);
                        }

                    }
                }
                if (dtfutureDiag != null && dtfutureDiag.Rows.Count > 0)
                {
                    for (int i = 0; i < dtfutureDiag.Rows.Count; i++)
                    {
                        // Diagnostic orders are added without any blank check.
                        drcare = dt_Carreplan.NewRow();
                        drcare[0] = dtfutureDiag.Rows[i]["DP_PanelName"].ToString();
                        drcare[1] = dtfutureDiag.Rows[i]["DO_OrderDate"].ToString();
                        drcare[2] = "Diagnostic";
                        drcare[3] = null;
                        drcare[4] = dtfutureDiag.Rows[i]["LoincCode"].ToString();
                        drcare[5] = null;
                        dt_Carreplan.Rows.Add(drcare);
                    }
                }
                // When no row survives, the result becomes null rather than an empty table.
                // FetchCCDSectionsData passes that null on to its caller.
                if (dt_Carreplan == null || dt_Carreplan.Rows.Count == 0)
                {
                    dt_Carreplan = null;
                }

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.CarePlan), ex.ToString(), prt_CCDMode, "FetchCarePlan",
                               prt_CCDGeneratefrom, IsError, prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt_Carreplan;
        }



        /// <summary>
        /// Purpose : This function is use To Fetch Goals data.
        /// </summary>        
        public DataTable FetchGoals(string ClientID, string HospID, string ProvID, string PatID, DateTime FromDate, DateTime ToDate)
        {
            DataTable dtGoaldata = new DataTable();
            DataTable dt_GoalData = new DataTable();
            try
            {
                string jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/goals?clientId={0}&facId={1}&ToDate={2}&patientId={3}&fromDate={4}&ProviderID={5}", ClientID, HospID, ToDate, PatID, FromDate, ProvID));
                dtGoaldata = CommonErrorPart(jsonstring, CDADocCreation.CCD.Goals.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPatientGoals), PatID, ProvID, ClientID, HospID);

                if (dtGoaldata != null && dtGoaldata.Rows.Count > 0)
                {

                    dt_GoalData.Columns.Add("Goal");
                    dt_GoalData.Columns.Add("Value");
                    dt_GoalData.Columns.Add("Date");

                    for (int i = 0; i < dtGoaldata.Rows.Count; i++)
                    {
                        DataRow dr_Goal = dt_GoalData.NewRow();
                        dr_Goal[0] = dtGoaldata.Rows[i]["Goals"].ToString();
                        // Value is always the text N/A.
                        dr_Goal[1] = "N/A";
                        dr_Goal[2] = dtGoaldata.Rows[i]["ccm_ChartDatetime"].ToString();
                        dt_GoalData.Rows.Add(dr_Goal);
                    }

                }
            }

            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.Goals.ToString(), ex.ToString(), prt_CCDMode, "FetchGoals", prt_CCDGeneratefrom, IsError, prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate,
                    prt_ChartID, prt_ChartDate);
            }

            return dt_GoalData;
        }

        /// <summary>
        /// Purpose : This function is use To Get Dataforfor CCD Log
        /// </summary>        
        public DataTable GetDataforCCDLog(string PatID, string ClientID, string HospID)
        {
            string jsonstring = string.Empty;
            DataTable dtCcd = new DataTable();
            try
            {
                // The query is per client and facility. PatID appears only in the failure log row.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/ccdlogdata?clientId={0}&facId={1}", ClientID, HospID));
                dtCcd = CommonErrorPart(jsonstring, "ccdlogdata", Enum.GetName(typeof(SPName), SPName.EP_CCD_Select_CCDGenerateLogData), prt_PatientID, prt_ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, prt_ProvID, ClientID, HospID, "ccdlogdata", ex.ToString(), prt_CCDMode, "GetDataforCCDLog", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtCcd;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Lab LocationDetail
        /// </summary>
        public DataTable FetchLabLocationDetail(string PatID, string ClientID, string HospID, string ProvID)
        {
            DataTable dt = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Returns the lab location reply table unchanged.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/lablocation?clientId={0}&facId={1}&PatientID={2}&ProvID={3}", ClientID, HospID, PatID, ProvID));
                dt = CommonErrorPart(jsonstring, "LabLocation", Enum.GetName(typeof(SPName), SPName.EP_CCD_Lab_GetZPSDetail), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, prt_ProvID, ClientID, HospID, "LabLocation", ex.ToString(), prt_CCDMode, "FetchLabLocationDetail", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Provider Information       
        /// </summary>
        public DataTable FetchProviderInformation(string ProvID, string ClientID, string HospID)
        {
            DataTable dt = new DataTable();
            string jsonstring = string.Empty;

            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/fetchproviderinfo?clientId={0}&facId={1}&providerID={2}", ClientID, HospID, ProvID));
                dt = CommonErrorPart(jsonstring, "Provider", Enum.GetName(typeof(SPName), SPName.EP_CCD_FetchProviderInformation), prt_PatientID, prt_ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(prt_PatientID, ProvID, ClientID, HospID, string.Empty, ex.ToString(), prt_CCDMode, string.Empty, prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt;


        }

        /// <summary>
        /// Purpose : This function is use To Fetch Patient Information
        /// </summary>
        public DataTable FetchPatientInformation(string PatientID, string ClientID, string HospID)
        {

            DataTable dt = new DataTable();
            string jsonstring = string.Empty;

            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/fetchpatientinfo?clientId={0}&facId={1}&PatientID={2}", ClientID, HospID, PatientID));
                dt = CommonErrorPart(jsonstring, "Patient", Enum.GetName(typeof(SPName), SPName.EP_CCD_Patient_Information), prt_PatientID, prt_ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatientID, null, ClientID, HospID, "Patient", ex.ToString(), prt_CCDMode, "FetchPatientInformation", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt;
        }


        /// <summary>
        /// Purpose : This function is use To Fetch Functional status
        /// </summary>        
        public DataTable FetchFunctionalStatus(string ClientID, string HospID, string ProvID, string PatID, string Last_OR_All, DateTime FromDate, DateTime ToDate)
        {
            DataTable dtfs = new DataTable();
            DataTable dSymptom = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Functional and cognitive status share this endpoint and these query values. Each
                // method keeps only its own text and date columns.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/fetchfuncandcongstatus?clientId={0}&facId={1}&providerID={2}&patientId={3}&lastorAll={4}&fromDate={5}&toDate={6}", ClientID, HospID, ProvID, PatID, Last_OR_All, FromDate, ToDate));
                dtfs = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.FunctionalStatus), Enum.GetName(typeof(SPName), SPName.EP_CCD_CHART_GET_FUN_N_CONG_STATUS_CCD), PatID, ProvID, ClientID, HospID);

                if (dtfs != null && dtfs.Rows.Count > 0)
                {
                    dSymptom.Columns.Add("Functional Status");
                    dSymptom.Columns.Add("Date");
                    dSymptom.Columns.Add("Status");
                    for (int i = 0; i < dtfs.Rows.Count; i++)
                    {
                        // Rows whose functional status text is blank after trimming are skipped.
                        // The kept text is copied untrimmed.
                        if (!string.IsNullOrEmpty(dtfs.Rows[i]["ccm_FunctionalStatus"].ToString().Trim()))
                        {
                            DataRow dr = dSymptom.NewRow();
                            dr[0] = dtfs.Rows[i]["ccm_FunctionalStatus"].ToString();
                            dr[1] = dtfs.Rows[i]["FunctionalStatusDate"].ToString();
                            bool FunStatus = false;
                            string SymptomStatus = string.Empty;
                            // A blank active value leaves the flag false, which gives Inactive.
                            // Otherwise Convert.ToBoolean must read True or False, and any other
                            // text throws into the catch.
                            if (!string.IsNullOrEmpty(dtfs.Rows[i]["active"].ToString()))
                                FunStatus = Convert.ToBoolean(dtfs.Rows[i]["active"].ToString());
                            if (FunStatus == false)
                                SymptomStatus = CDACommon.ProblemStatusCode.Inactive.ToString();
                            else if (FunStatus == true)
                                SymptomStatus = CDACommon.ProblemStatusCode.Active.ToString();
                            dr[2] = SymptomStatus;
                            dSymptom.Rows.Add(dr);
                        }
                    }
                }
            }

            catch (Exception ex)

            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.FunctionalStatus), ex.ToString(), prt_CCDMode, "FetchFunctionalStatus", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dSymptom;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Cognitive Status        
        /// </summary>
        public DataTable FetchCognitiveStatus(string ClientID, string HospID, string ProvID, string PatID, string Last_OR_All, DateTime FromDate, DateTime ToDate)
        {
            DataTable dtcs = new DataTable();
            DataTable dSymptom = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/fetchfuncandcongstatus?clientId={0}&facId={1}&providerID={2}&patientId={3}&lastorAll={4}&fromDate={5}&toDate={6}", ClientID, HospID, ProvID, PatID, Last_OR_All, FromDate, ToDate));
                dtcs = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.CognitiveStatus), Enum.GetName(typeof(SPName), SPName.EP_CCD_CHART_GET_FUN_N_CONG_STATUS_CCD), PatID, ProvID, ClientID, HospID);

                if (dtcs != null && dtcs.Rows.Count > 0)
                {
                    dSymptom.Columns.Add("CognitiveStatus");
                    dSymptom.Columns.Add("Date");
                    dSymptom.Columns.Add("Status");
                    for (int i = 0; i < dtcs.Rows.Count; i++)
                    {
                        // Applies the same blank filter and status rule as FetchFunctionalStatus,
                        // to the cognitive columns.
                        if (!string.IsNullOrEmpty(dtcs.Rows[i]["ccm_CognitiveStatus"].ToString().Trim()))
                        {
                            DataRow dr = dSymptom.NewRow();
                            dr[0] = dtcs.Rows[i]["ccm_CognitiveStatus"].ToString();
                            dr[1] = dtcs.Rows[i]["CognitiveStatusDate"].ToString();
                            bool CogStatus = false;
                            string SymptomStatus = string.Empty;
                            if (!string.IsNullOrEmpty(dtcs.Rows[i]["active"].ToString()))
                                CogStatus = Convert.ToBoolean(dtcs.Rows[i]["active"].ToString());
                            if (CogStatus == false)
                                SymptomStatus = CDACommon.ProblemStatusCode.Inactive.ToString();
                            else if (CogStatus == true)
                                SymptomStatus = CDACommon.ProblemStatusCode.Active.ToString();
                            dr[2] = SymptomStatus;
                            dSymptom.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.CognitiveStatus), ex.ToString(), prt_CCDMode, "FetchCognitiveStatus", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dSymptom;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Pat Lab Information.
        /// </summary>
        public DataTable FetchPatLabFullInformation(string PATID, string ClientID, string HospID,
                                                string strstatus, string PrescriberID,
                                                DateTime FromDt, DateTime ToDate, bool IsDiagImagineReport)
        {
            DataTable dt_temp = new DataTable();
            DataTable lstLabFull = new DataTable();
            // Eighteen columns are declared up front, so the table has them even when no data
            // arrives. Lab rows fill the first six by index, imaging rows fill four of them by
            // name, and the rest stay empty.
            lstLabFull.Columns.Add("LOINC Code");
            lstLabFull.Columns.Add("Test");
            lstLabFull.Columns.Add("Associated Procedure");
            lstLabFull.Columns.Add("Result");
            lstLabFull.Columns.Add("Date Performed");
            lstLabFull.Columns.Add("LocationDetail");
            lstLabFull.Columns.Add("ResultLOINC");
            lstLabFull.Columns.Add("cobx_observation_identifier_text");
            lstLabFull.Columns.Add("order_date");
            lstLabFull.Columns.Add("cltm_res_rev_datetime");
            lstLabFull.Columns.Add("cobx_units_text");
            lstLabFull.Columns.Add("cobx_observation_value");
            lstLabFull.Columns.Add("ResultCPTCode");
            lstLabFull.Columns.Add("cobr_universal_service_identifier_text");
            lstLabFull.Columns.Add("cobx_abnormal_flags");
            lstLabFull.Columns.Add("cobx_observation_value_type");
            lstLabFull.Columns.Add("ProcClass");
            lstLabFull.Columns.Add("cobx_reference_range");
            string jsonstring = string.Empty;
            // This call and the row loop below sit outside the try. An exception here leaves the
            // method and is caught by FetchCCDSectionsData; examples are an absent ApiCCDUrl
            // setting, an absent column or an unparseable date.
            jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/labresult?clientId={0}&facId={1}&providerID={2}&PatientID={3}&FromDate={4}&ToDate={5}&status={6}&orderCtrlNo={7}", ClientID, HospID, PrescriberID, PATID, FromDt, ToDate, "ST0028", string.Empty));
            // CommonErrorPart receives the method's own patient and prescriber ids, so an error
            // reply is logged under them.
            dt_temp = CommonErrorPart(jsonstring, CDADocCreation.CCD.Results.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Lab_GetLabResultListForCCD), PATID, PrescriberID, ClientID, HospID);
            if (dt_temp != null && dt_temp.Rows.Count > 0)
            {

                for (int rtemp = 0; rtemp < dt_temp.Rows.Count; rtemp++)
                {
                    DataRow drcpoe = lstLabFull.NewRow();
                    drcpoe[0] = dt_temp.Rows[rtemp]["ResultLOINC"].ToString();
                    // With a reference range, the test name gains the range and units in brackets,
                    // so Glucose, 70-99 and mg/dL give Glucose(70-99 mg/dL). Without a range, only
                    // the name is used.
                    if (!string.IsNullOrEmpty(dt_temp.Rows[rtemp]["cobx_reference_range"].ToString())) drcpoe[1] = dt_temp.Rows[rtemp]["cobx_observation_identifier_text"].ToString() + "(" + dt_temp.Rows[rtemp]["cobx_reference_range"].ToString() + " " + dt_temp.Rows[rtemp]["cobx_units_text"].ToString() + ")";
                    else drcpoe[1] = dt_temp.Rows[rtemp]["cobx_observation_identifier_text"].ToString();
                    drcpoe[2] = dt_temp.Rows[rtemp]["cobr_universal_service_identifier_text"].ToString();
                    // Joins the value and units with a space, so 95 and mg/dL give 95 mg/dL. Empty
                    // units leave a trailing space.
                    drcpoe[3] = dt_temp.Rows[rtemp]["cobx_observation_value"].ToString() + " " + dt_temp.Rows[rtemp]["cobx_units_text"].ToString();
                    // The order date is parsed and written as a short date in the current culture.
                    // A blank order date gives an empty string.
                    if (!string.IsNullOrEmpty(dt_temp.Rows[rtemp]["order_date"].ToString()))
                        drcpoe[4] = DateTime.Parse(dt_temp.Rows[rtemp]["order_date"].ToString()).ToShortDateString();
                    else
                        drcpoe[4] = string.Empty;
                    // LocationDetail takes FullAddress.
                    drcpoe[5] = dt_temp.Rows[rtemp]["FullAddress"].ToString();
                    lstLabFull.Rows.Add(drcpoe);

                }
            }

            #region ScheduledImagingTest Diagonastic Imagine NarrativeText
            try
            {
                // Only when IsDiagImagineReport is true, present diagnostic orders are appended
                // after the lab rows: LOINC code, panel name, result comment and result date go
                // into the matching columns. A failure in this part is logged without losing the
                // lab rows already added.
                if (IsDiagImagineReport)
                {
                    string diagnosticJsonString = string.Empty;
                    diagnosticJsonString = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/presentdiagnosticorder?clientId={0}&facId={1}&providerID={2}&PatientID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PrescriberID, PATID, FromDt, ToDate));
                    DataTable dt_temp_SIT = new DataTable();
                    dt_temp_SIT = CommonErrorPart(diagnosticJsonString, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), Enum.GetName(typeof(SPName), SPName.EP_CCD_Diagnostic_GetListOfPresentDiagnosticOrder), PATID, PrescriberID, ClientID, HospID);
                    if (dt_temp_SIT != null && dt_temp_SIT.Rows.Count > 0)
                    {
                        if (dt_temp_SIT != null && dt_temp_SIT.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt_temp_SIT.Rows.Count; i++)
                            {
                                DataRow NewRow = lstLabFull.NewRow();
                                NewRow["LOINC Code"] = dt_temp_SIT.Rows[i]["LoincCode"].ToString();
                                NewRow["Test"] = dt_temp_SIT.Rows[i]["DP_PanelName"].ToString();
                                NewRow["Result"] = dt_temp_SIT.Rows[i]["DR_ResultComment"].ToString();
                                NewRow["Date Performed"] = dt_temp_SIT.Rows[i]["DR_ResultDate"].ToString();
                                lstLabFull.Rows.Add(NewRow);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PATID, PrescriberID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), ex.ToString(), prt_CCDMode, "FetchPatLabFullInformation", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            #endregion
            return lstLabFull;
        }



        /// <summary>
        /// Purpose : This function is use To Fetch Lab Test Order of Result Receive
        /// </summary>        
        public DataTable FetchLabTestOrder_ofResultRec(string PatID, string ClientID, string HospID,
                                                       string ProvID, DateTime Fromdt, DateTime Todt)
        {
            DataTable DtLab = new DataTable();

            string jsonstring = string.Empty;
            try
            {
                // Returns the lab test order reply unchanged, with the service's column names.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/labTestOrder?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&fromDate={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, Todt));
                DtLab = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.LaboratoryTests), Enum.GetName(typeof(SPName), SPName.EP_CCD_Lab_GetLabResultRecieved), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.LaboratoryTests), ex.ToString(), prt_CCDMode, "LabTestOrder_ofResultRec", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return DtLab;

        }


        /// <summary>
        /// Purpose : This function is use To Fetch Medication data.
        /// </summary>        
        public DataTable FetchMedicationData(string ClientID, string PatientID, string HospID,
                                             string ProvID, DateTime FromDate, DateTime ToDate, bool IsDiagImagineReport)
        {
            DataTable dtMed = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Uses the same endpoint as the inline Medication case, but returns the table
                // unshaped.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/medication?clientId={0}&facId={1}&patientId={2}&providerId={3}&fromDate={4}&ToDate={5}", ClientID, HospID, PatientID, ProvID, FromDate, ToDate));
                dtMed = CommonErrorPart(jsonstring, CDADocCreation.CCD.Medication.ToString(), Enum.GetName(typeof(SPName), SPName.Ep_CCD_Rx_GetListOfPresentMedicationForCCD), PatientID, ProvID, ClientID, HospID);


            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatientID, ProvID, ClientID, HospID, CDADocCreation.CCD.Medication.ToString(), ex.ToString(), prt_CCDMode, "FetchMedicationData", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtMed;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Lab Data.
        /// </summary>        
        public DataTable FetchLabData(string ClientID, string PatientID, string HospID,
                                      string ProvID, DateTime FromDate, DateTime ToDate, bool IsDiagImagineReport)
        {
            string jsonstring = string.Empty;

            DataTable dt_lab = new DataTable();


            // These columns survive only when the reply is empty. Otherwise the table is replaced
            // by the converted reply, and its columns are the service's own.
            dt_lab.Columns.Add("LOINC Code");
            dt_lab.Columns.Add("Test");
            dt_lab.Columns.Add("Associated Procedure");
            dt_lab.Columns.Add("Result");
            dt_lab.Columns.Add("Date Performed");
            dt_lab.Columns.Add("LocationDetail");
            dt_lab.Columns.Add("ResultLOINC");
            dt_lab.Columns.Add("cobx_observation_identifier_text");
            dt_lab.Columns.Add("order_date");
            dt_lab.Columns.Add("cltm_res_rev_datetime");
            dt_lab.Columns.Add("cobx_units_text");
            dt_lab.Columns.Add("cobx_observation_value");
            dt_lab.Columns.Add("ResultCPTCode");
            dt_lab.Columns.Add("cobr_universal_service_identifier_text");
            dt_lab.Columns.Add("cobx_abnormal_flags");
            dt_lab.Columns.Add("cobx_observation_value_type");
            dt_lab.Columns.Add("ProcClass");
            dt_lab.Columns.Add("cobx_reference_range");

            // Sits outside the try, and the reply goes straight to ConvertJSONToDatatable without
            // the detail check. An error object therefore becomes a one-row table with status,
            // title and detail columns, and text that is not a JSON object throws to the caller.
            jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/labresult?clientId={0}&facId={1}&providerID={2}&PatientID={3}&FromDate={4}&ToDate={5}&status={6}&orderCtrlNo={7}", ClientID, HospID, ProvID, PatientID, FromDate, ToDate, "ST0028", string.Empty));

            if (!string.IsNullOrEmpty(jsonstring))
            {
                dt_lab = ConvertJSONToDatatable(jsonstring);
            }

            #region  ScheduledImagingTest Diagonastic Imagine NarrativeText

            try
            {
                if (IsDiagImagineReport)
                {
                    string diagnosticJsonString = string.Empty;
                    diagnosticJsonString = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/presentdiagnosticorder?clientId={0}&facId={1}&providerID={2}&PatientID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, ProvID, PatientID, FromDate, ToDate));
                    DataTable dt_temp_SIT = new DataTable();
                    // Present diagnostic orders go through CommonErrorPart as usual, so an error
                    // reply here yields no extra rows.
                    dt_temp_SIT = CommonErrorPart(diagnosticJsonString, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), Enum.GetName(typeof(SPName), SPName.EP_CCD_Diagnostic_GetListOfPresentDiagnosticOrder), PatientID, ProvID, ClientID, HospID);
                    if (dt_temp_SIT != null && dt_temp_SIT.Rows.Count > 0)
                    {
                        if (dt_lab != null && dt_lab.Rows.Count > 0)
                        {
                            if (dt_temp_SIT != null && dt_temp_SIT.Rows.Count > 0)
                            {
                                for (int i = 0; i < dt_temp_SIT.Rows.Count; i++)
                                {
                                    DataRow NewRow = dt_lab.NewRow();
                                    // DataTable column lookup falls back to a case-insensitive
                                    // match, so ResultLoinc finds the ResultLOINC column. If the
                                    // converted reply lacks any of these three columns, the
                                    // assignment throws and the catch below logs it.
                                    NewRow["ResultLoinc"] = dt_temp_SIT.Rows[i]["LoincCode"].ToString();
                                    NewRow["cobx_observation_identifier_text"] = dt_temp_SIT.Rows[i]["DP_PanelName"].ToString();
                                    NewRow["cobx_observation_value"] = dt_temp_SIT.Rows[i]["DR_ResultComment"].ToString();
                                    dt_lab.Rows.Add(NewRow);
                                }
                            }
                        }
                        else
                        {
                            if (dt_temp_SIT != null && dt_temp_SIT.Rows.Count > 0)
                            {
                                for (int i = 0; i < dt_temp_SIT.Rows.Count; i++)
                                {
                                    DataRow NewRow = dt_lab.NewRow();
                                    NewRow["ResultLoinc"] = dt_temp_SIT.Rows[i]["LoincCode"].ToString();
                                    NewRow["cobx_observation_identifier_text"] = dt_temp_SIT.Rows[i]["DP_PanelName"].ToString();
                                    NewRow["cobx_observation_value"] = dt_temp_SIT.Rows[i]["DR_ResultComment"].ToString();
                                    dt_lab.Rows.Add(NewRow);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatientID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), ex.ToString(), prt_CCDMode, "FetchLabData", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            #endregion

            return dt_lab;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Clinical Instruction
        /// </summary>
        public DataTable FetchClinicalInstruction(string ClientID, string HospID, string PatID, string ProvID, DateTime StartDate)
        {
            DataTable clinicalIstruction = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // StartDate is sent as the ToDate query value.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/clinicalinstruction?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&ToDate={4}", ClientID, HospID, PatID, ProvID, StartDate));
                clinicalIstruction = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ClinicalInstructions), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetClinicalInstruction), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ClinicalInstructions), ex.ToString(), prt_CCDMode, "FetchClinicalInstruction", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return clinicalIstruction;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Patient Decision Aids
        /// </summary>
        public DataTable FetchPatientDecisionAids(string ClientID, string HospID, string PatID, string ProvID, DateTime StartDate)
        {
            DataTable patdecisiondAids = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/patientdecisionaids?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&ToDate={4}", ClientID, HospID, PatID, ProvID, StartDate));
                patdecisiondAids = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.PatientDecisionAids), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPatientDecisionAids), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.PatientDecisionAids), ex.ToString(), prt_CCDMode, "FetchPatientDecisionAids", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return patdecisiondAids;


        }

        /// <summary>
        /// Purpose : This function is use To Fetch Office Visit Encounter
        /// </summary>
        public DataTable FetchOfficeVisitEncounter(string ClientID, string HospID, string PatID, string ProvID, DateTime StartDate)
        {
            DataTable dtEncounter = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Returns the office visit encounter reply unchanged.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/officevisitencounter?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&ToDate={4}", ClientID, HospID, PatID, ProvID, StartDate));
                dtEncounter = CommonErrorPart(jsonstring, "officevisitencounter", Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetOfficeVisitEncounter), PatID, ProvID, ClientID, HospID);

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "officevisitencounter", ex.ToString(), prt_CCDMode, "FetchOfficeVisitEncounter", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtEncounter;


        }

        /// <summary>
        /// Purpose : This function is use To Fetch Medciation Administered
        /// </summary>
        public DataTable FetchMedciationAdministered(string ClientID, string HospID, string ProvID, string PatID, DateTime Tilldate)
        {
            string jsonstring = string.Empty;
            DataTable dtmedadmin = new DataTable();
            DataTable dt_MedAdmin = new DataTable();
            try
            {
                // Tilldate is sent as the ToDate query value.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/medicationadministered?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&ToDate={4}", ClientID, HospID, PatID, ProvID, Tilldate));
                dtmedadmin = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.MedicationsAdministered), Enum.GetName(typeof(SPName), SPName.EP_CCD_Rx_Medication_AdmDuringVisit), PatID, ProvID, ClientID, HospID);

                if (dtmedadmin != null && dtmedadmin.Rows.Count > 0)
                {
                    dt_MedAdmin.Columns.Add("RxNorm Code");
                    dt_MedAdmin.Columns.Add("Medication");
                    dt_MedAdmin.Columns.Add("Sig");
                    dt_MedAdmin.Columns.Add("Date");
                    dt_MedAdmin.Columns.Add("Status");
                    dt_MedAdmin.Columns.Add("isNKP");

                    for (int i = 0; i < dtmedadmin.Rows.Count; i++)
                    {
                        DataRow dr = dt_MedAdmin.NewRow();
                        dr[0] = dtmedadmin.Rows[i]["RXCUI"].ToString();
                        dr[1] = dtmedadmin.Rows[i]["mxd_mdrgdesc"].ToString();
                        dr[2] = dtmedadmin.Rows[i]["tnx_SIG_text"].ToString();
                        dr[3] = dtmedadmin.Rows[i]["tnx_written_date"].ToString();
                        string Medstatus = string.Empty;
                        string MedActivestatus = string.Empty;
                        if (!string.IsNullOrEmpty(dtmedadmin.Rows[i]["tnx_Active_Medication"].ToString()))
                            Medstatus = dtmedadmin.Rows[i]["tnx_Active_Medication"].ToString();
                        // 1 gives MedicationStatusCode.Active and 0 gives Discontinue. Anything
                        // else leaves Status empty.
                        if (Medstatus == "1")
                            MedActivestatus = CDACommon.MedicationStatusCode.Active.ToString();
                        else if (Medstatus == "0")
                            MedActivestatus = CDACommon.MedicationStatusCode.Discontinue.ToString();
                        dr[4] = MedActivestatus;
                        dt_MedAdmin.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.MedicationsAdministered), ex.ToString(), prt_CCDMode, "FetchMedciationAdministered", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt_MedAdmin;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Chief Complaint.
        /// </summary>        
        public DataTable FetchChiefComplaint(string ClientID, string HospID, string ProvID, string PatID, string Last_OR_All)
        {
            DataTable dtcc = new DataTable();
            try
            {
                DataTable dSymptom = new DataTable();
                string jsonstring = string.Empty;
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/chiefcomplaint?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&lastOrAll={4}", ClientID, HospID, PatID, ProvID, Last_OR_All));
                dSymptom = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ChiefComplaint), Enum.GetName(typeof(SPName), SPName.EP_CCD_CHART_GET_CHIEF_COMPLAINT), PatID, ProvID, ClientID, HospID);

                if (dSymptom != null && dSymptom.Rows.Count > 0)
                {
                    // Two columns: the chart date and the chief complaint text, copied as they
                    // arrive.
                    dtcc.Columns.Add("Date");
                    dtcc.Columns.Add("Reason");

                    for (int i = 0; i < dSymptom.Rows.Count; i++)
                    {
                        DataRow dr = dtcc.NewRow();
                        dr[0] = dSymptom.Rows[i]["ccm_ChartDatetime"].ToString();
                        dr[1] = dSymptom.Rows[i]["ccm_CC"].ToString();
                        dtcc.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ChiefComplaint), ex.ToString(), prt_CCDMode, "FetchChiefComplaint", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtcc;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Diagnostic Test Pending data.
        /// </summary>        
        public DataTable FetchDiagnosticTestPending(string ClientID, string HospID, string ProvID, string PAtID, DateTime Tilldate)
        {
            DataTable dtres = new DataTable();
            DataTable dt_tp = new DataTable();
            try
            {
                string jsonstring = string.Empty;
                // Sends Tilldate under the Tilldate query name. Rows keep the service's own status
                // text.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/labdiagnosticpendingtest?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Tilldate={4}", ClientID, HospID, PAtID, ProvID, Tilldate));
                dtres = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticTestsPending), Enum.GetName(typeof(SPName), SPName.EP_CCD_LAB_Diagnostic_Pending_Tests), PAtID, ProvID, ClientID, HospID);


                if (dtres != null && dtres.Rows.Count > 0)
                {
                    dt_tp.Columns.Add("Test Name");
                    dt_tp.Columns.Add("Date");
                    dt_tp.Columns.Add("Status");

                    for (int i = 0; i < dtres.Rows.Count; i++)
                    {
                        DataRow drl = dt_tp.NewRow();
                        drl[0] = dtres.Rows[i]["Name"].ToString();
                        drl[1] = dtres.Rows[i]["Order_Date"].ToString();
                        drl[2] = dtres.Rows[i]["Status"].ToString();
                        dt_tp.Rows.Add(drl);

                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PAtID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticTestsPending), ex.ToString(), prt_CCDMode, "FetchDiagnosticTestPending", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dt_tp;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Future Lab Order
        /// </summary>
        public DataTable FetchFutureLabOrder(string ClientID, string HospID, string ProvID, string PatID, DateTime STARTDT, DateTime EndDate)
        {

            DataTable dtres = new DataTable();
            DataTable dtpro = new DataTable();
            DataTable dt = new DataTable();
            DataTable DtFutureImeging = new DataTable();
            string jsonstring = string.Empty;
            // These three queries and their conversions sit outside the try. The lab query sends
            // both dates, the screening and intervention query sends only EndDate as toDate, and
            // the imaging query sends only STARTDT as fromDate.
            jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/futurelaborder?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&FromDate={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, STARTDT, EndDate));
            dtres = CommonErrorPart(jsonstring, "futurelaborder", Enum.GetName(typeof(SPName), SPName.EP_CCD_GetLabFutureOrders), PatID, ProvID, ClientID, HospID);

            string jsonstringpro = string.Empty;
            jsonstringpro = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/screeningintervention?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&toDate={4}", ClientID, HospID, PatID, ProvID, EndDate));
            // Labelled FutureProcedure in the log, so an error reply from this source can be told
            // apart from the lab order one.
            dtpro = CommonErrorPart(jsonstringpro, "FutureProcedure", Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetProcedureFuture_HL), PatID, ProvID, ClientID, HospID);

            string jsonstringDignostic = string.Empty;
            jsonstringDignostic = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/diagnosticimaging?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&fromDate={4}", ClientID, HospID, PatID, ProvID, STARTDT));
            DtFutureImeging = CommonErrorPart(jsonstringDignostic, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), Enum.GetName(typeof(SPName), SPName.EP_CCD_Diagnostic_Future_Scheduled_Imaging_Tests), PatID, ProvID, ClientID, HospID);
            int row = 0;
            DataRow NewRow = null;
            // The merged table has just two text columns, order date and test name. Rows go in as
            // lab orders, then procedures, then imaging orders.
            dt.Columns.Add("Order Date");
            dt.Columns.Add("Test Name");
            if (dtres != null && dtres.Rows.Count > 0)
            {
                row = dtres.Rows.Count;
            }
            if (dtpro != null && dtpro.Rows.Count > 0)
            {
                if (row != 0)
                {
                    row = row + dtpro.Rows.Count;
                }
                else
                {
                    row = dtpro.Rows.Count;
                }
            }
            try
            {
                if (dtres != null && dtres.Rows.Count > 0)
                {
                    for (int rs = 0; rs < dtres.Rows.Count; rs++)
                    {
                        NewRow = dt.NewRow();
                        NewRow["Order Date"] = dtres.Rows[rs]["Order_Date"].ToString();
                        NewRow["Test Name"] = dtres.Rows[rs]["ORDER_NAME"].ToString();
                        dt.Rows.Add(NewRow);
                    }
                }
                if (dtpro != null && dtpro.Rows.Count > 0)
                {
                    for (int rs = 0; rs < dtpro.Rows.Count; rs++)
                    {
                        NewRow = dt.NewRow();
                        NewRow["Order Date"] = dtpro.Rows[rs]["SI_StartDate"].ToString();
                        // A procedure name joins code and description with a hyphen, so code 123
                        // with description X gives 123-X. The imaging rows below join DP_Snomed
                        // and DP_PanelName the same way.
                        NewRow["Test Name"] = dtpro.Rows[rs]["SMD_SnomedCode"].ToString() + "-" + dtpro.Rows[rs]["SMD_SnomedDesc"].ToString();
                        dt.Rows.Add(NewRow);
                    }
                }
                if (DtFutureImeging != null && DtFutureImeging.Rows.Count > 0)
                {
                    for (int rs = 0; rs < DtFutureImeging.Rows.Count; rs++)
                    {
                        NewRow = dt.NewRow();
                        NewRow["Order Date"] = DtFutureImeging.Rows[rs]["DO_OrderDate"].ToString();
                        NewRow["Test Name"] = DtFutureImeging.Rows[rs]["DP_Snomed"].ToString() + "-" + DtFutureImeging.Rows[rs]["DP_PanelName"].ToString();
                        dt.Rows.Add(NewRow);
                    }
                }

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchFutureLaborder", ex.ToString(), prt_CCDMode, "FetchFutureLaborder", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Diagnostic Imagine Report.
        /// </summary>        
        public DataTable FetchDiagnosticImagineReport(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtlab = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // FetchDiagnosticImagine_NarrativeText calls the same endpoint. The two differ
                // only in the spName label written to the log.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/presentdiagnosticorderNarrativeText?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                dtlab = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), Enum.GetName(typeof(SPName), SPName.EP_CCD_Diagnostic_NarrativeText), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), ex.ToString(), prt_CCDMode, "FetchDiagnosticImagineReport", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtlab;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Diagnostic Image NarrativeText.
        /// </summary>        
        public DataTable FetchDiagnosticImagine_NarrativeText(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtdiag = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/presentdiagnosticorderNarrativeText?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                dtdiag = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), Enum.GetName(typeof(SPName), SPName.EP_CCD_Diagnostic_GetListOfPresentDiagnosticOrder), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport), ex.ToString(), prt_CCDMode, "FetchDiagnosticImagineReport", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtdiag;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Note Data.
        /// </summary>        
        public DataTable FetchNoteData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate, string MultipleChartID)
        {

            DataTable dtNotes = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // MultipleChartID goes into the query as given, without escaping.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/Notes?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}&MultipleChartID={6}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate, MultipleChartID));
                dtNotes = CommonErrorPart(jsonstring, CDADocCreation.CCD.ClinicalNotes.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetClinicalNotes), PatID, ProvID, ClientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, CDADocCreation.CCD.ClinicalNotes.ToString(), ex.ToString(), prt_CCDMode, "FetchDiagnosticImagineReport", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtNotes;

        }

        #region FreeText Functionality for Allergy, Medication, Immunization, Lab, Plan, UDI, Diagnostic Imagine, Procedure sections.
        /// <summary>
        /// Purpose : This function is use To Fetch Allergy Free Text Data.
        /// </summary>        
        public DataTable Fetch_Allergy_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Free text sections are fetched only while FreeText.prt_FreeText is true. When it
                // is false, no request is made and the empty table is returned.
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextAllergy?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextAllergy.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetAllergy_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchAllergyFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetAllergy_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Medication Free Text Data.
        /// </summary>        
        public DataTable Fetch_Medication_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Same gate and shape as the allergy free text; only the endpoint and labels
                // differ.
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextMedication?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextMedication.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetMedication_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchMedFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetMedication_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Immunization Free Text Data.
        /// </summary>        
        public DataTable Fetch_Immunization_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                // Same gate as the other free text fetchers, so it returns an empty table without
                // a request while the flag is false.
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextImmunization?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextImmunization.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetImmunization_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchImmFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetImmunization_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Lab Free Text Data.
        /// </summary>        
        public DataTable Fetch_Lab_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextLab?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextLab.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetLab_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchLabFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetLab_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Plan Free Text Data.
        /// </summary>        
        public DataTable Fetch_Plan_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextPlan?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextPlan.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPlan_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchPlanFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetPlan_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch UDI Free Text Data.
        /// </summary>        
        public DataTable Fetch_UDI_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextUDI?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextUDI.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetUDI_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchUDIFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetUDI_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Diagnostic Imagine Free Text Data.
        /// </summary>        
        public DataTable Fetch_DiagnosticImagine_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextDiagImg?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextDiagImagine.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetDiagnosticImagine_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchDiagImgFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetDiagnosticImagine_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Procedure Free Text Data.
        /// </summary>        
        public DataTable Fetch_Procedure_FreeTextData(string ClientID, string HospID, string PatID, string ProvID, DateTime Fromdt, DateTime ToDate)
        {

            DataTable dtFreeT = new DataTable();
            string jsonstring = string.Empty;
            try
            {
                if (FreeText.prt_FreeText)
                {
                    jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/FreeTextProcedure?clientId={0}&facId={1}&PatientID={2}&ProvID={3}&Fromdt={4}&ToDate={5}", ClientID, HospID, PatID, ProvID, Fromdt, ToDate));
                    dtFreeT = CommonErrorPart(jsonstring, CDADocCreation.CCD.FreeTextProcedure.ToString(), Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetProcedure_FreeText), PatID, ProvID, ClientID, HospID);
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "FetchProcedureFreeTextData", ex.ToString(), prt_CCDMode, Enum.GetName(typeof(SPName), SPName.EP_CCD_Chart_GetProcedure_FreeText), prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dtFreeT;

        }
        #endregion

        /// <summary>
        /// Purpose : This function is use To Get All Sections.
        /// </summary>
        public DataTable GetAllSections(string ClientID, string CpID, string Mode)
        {
            string jsonstring = string.Empty;
            DataTable dtallsections = new DataTable();
            try
            {
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/GetAllSection?clientId={0}&CPID={1}&Mode={2}", ClientID, CpID, Mode));
                // CpID must have at least six characters. Its fourth to sixth characters fill the
                // log's hospital field, while the query sends CpID whole.
                dtallsections = CommonErrorPart(jsonstring, "ALLSections", Enum.GetName(typeof(SPName), SPName.EP_CCD_GetALLSections), prt_PatientID, prt_ProvID, ClientID, CpID.Substring(3, 3));
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(prt_PatientID, prt_ProvID, ClientID, CpID.Substring(3, 3), "Sections", ex.ToString(), prt_CCDMode, "GetAllSections", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtallsections;
        }

        /// Purpose : This function is use To Get Kg from Lbs.
        public string fn_get_Kg_from_Lbs(double Lbs)
        {
            // Multiplies by the pound-to-kilogram factor and rounds to two places, so 150 lb gives
            // 68.0388555, returned as 68.04. The result is text in the current culture's number
            // format.
            double Kg = Lbs * 0.45359237;
            return Convert.ToString(Math.Round(Kg, 2));

        }

        /// <summary>
        /// Purpose : This function is use To Fetch Vitalsign data.
        /// </summary>
        public DataTable FetchVitalSign(string clientID, string HospID, string PatID, string ProvID, DateTime FromDate, DateTime ToDate, string LastORALL)
        {
            string jsonstring = string.Empty;
            DataTable dtvitalsign = new DataTable();

            DataTable dt_vitalSign = new DataTable();
            try
            {
                // The query uses lowercase facid. FetchCCDSectionsData passes an empty LastORALL.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/vitalsign?clientId={0}&facid={1}&PatID={2}&ProvID={3}&FromDate={4}&ToDate={5}&LastOrALL={6}", clientID, HospID, PatID, ProvID, FromDate, ToDate, LastORALL));
                dtvitalsign = CommonErrorPart(jsonstring, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.VitalSign), Enum.GetName(typeof(SPName), SPName.EP_CCD_VitalSign_Dynamically_MU_GeeseAPI), PatID, ProvID, clientID, HospID);

                if (dtvitalsign != null && dtvitalsign.Rows.Count > 0)
                {
                    dt_vitalSign.Columns.Add("Vitals");
                    dt_vitalSign.Columns.Add("Height");
                    dt_vitalSign.Columns.Add("Weight");
                    // The age from CDACommon.Prt_Age picks the layout. An age of 20 or under gives
                    // a BMI Percentile column filled from BMIPercentile; above 20 gives a BMI
                    // column filled from BMI. The same test runs again for each row, so the
                    // heading and its values follow one rule.
                    if (Convert.ToInt32(CDACommon.Prt_Age) <= 20)
                    {
                        dt_vitalSign.Columns.Add("BMI Percentile");
                    }
                    else
                    {
                        dt_vitalSign.Columns.Add("BMI");
                    }
                    dt_vitalSign.Columns.Add("Systolic BP");
                    dt_vitalSign.Columns.Add("Diastolic BP");
                    dt_vitalSign.Columns.Add("RR");
                    dt_vitalSign.Columns.Add("O2");
                    dt_vitalSign.Columns.Add("Temp");
                    dt_vitalSign.Columns.Add("Sit. HR");
                    dt_vitalSign.Columns.Add("Inhaled Oxygen Concentration");
                    dt_vitalSign.Columns.Add("Weight for Length Percentile");
                    dt_vitalSign.Columns.Add("Head Occipital frontal Circumference Percentile");

                    for (int i = 0; i < dtvitalsign.Rows.Count; i++)
                    {
                        DataRow drvl = dt_vitalSign.NewRow();
                        drvl[0] = dtvitalsign.Rows[i]["DateTime"].ToString();
                        if (!string.IsNullOrEmpty(dtvitalsign.Rows[i]["HeightInCM"].ToString()))
                        {
                            // A decimal height is cut at the point, not rounded, so 170.6 becomes
                            // 170. A blank height is copied as blank.
                            if (dtvitalsign.Rows[i]["HeightInCM"].ToString().Contains('.'))
                            {
                                drvl[1] = dtvitalsign.Rows[i]["HeightInCM"].ToString().Split('.')[0];
                            }
                            else
                            {
                                drvl[1] = dtvitalsign.Rows[i]["HeightInCM"].ToString();
                            }
                        }
                        else
                            drvl[1] = dtvitalsign.Rows[i]["HeightInCM"].ToString();
                        if (string.IsNullOrEmpty(dtvitalsign.Rows[i]["Weight"].ToString()))
                        {
                            drvl[2] = dtvitalsign.Rows[i]["Weight"].ToString();
                        }
                        else
                        {
                            drvl[2] = fn_get_Kg_from_Lbs(Convert.ToDouble(dtvitalsign.Rows[i]["Weight"].ToString()));
                        }
                        if (Convert.ToInt32(CDACommon.Prt_Age) <= 20)
                        {
                            drvl[3] = dtvitalsign.Rows[i]["BMIPercentile"].ToString();
                        }
                        else
                        {
                            drvl[3] = dtvitalsign.Rows[i]["BMI"].ToString();
                        }
                        drvl[4] = dtvitalsign.Rows[i]["Systolic"].ToString();
                        drvl[5] = dtvitalsign.Rows[i]["Diastolic"].ToString();
                        drvl[6] = dtvitalsign.Rows[i]["RR"].ToString();
                        drvl[7] = dtvitalsign.Rows[i]["O2"].ToString();
                        // An O2 value holding a hyphen keeps only the part before it, so 95-98
                        // becomes 95.
                        if (!string.IsNullOrEmpty(dtvitalsign.Rows[i]["O2"].ToString()))
                        {
                            if (dtvitalsign.Rows[i]["O2"].ToString().Contains('-'))
                            {
                                drvl[7] = dtvitalsign.Rows[i]["O2"].ToString().Split('-')[0];
                            }
                        }
                        if (!string.IsNullOrEmpty(dtvitalsign.Rows[i]["Temp"].ToString()))
                        {
                            // The temperature is converted from Fahrenheit and then rounded to two
                            // places through decimal.Parse, so 99.5 gives 37.5. A blank
                            // temperature leaves the cell empty.
                            drvl[8] = FahrenheitToCelsius(dtvitalsign.Rows[i]["Temp"].ToString());
                            if (!string.IsNullOrEmpty(drvl[8].ToString()))
                            {
                                string celsiTemp = Math.Round(decimal.Parse(drvl[8].ToString()), 2).ToString();
                                drvl[8] = celsiTemp;
                            }
                        }
                        // These source columns are looked up by their full names, spaces and
                        // hyphens included. A reply without them throws into the catch.
                        drvl[9] = dtvitalsign.Rows[i]["Sit. HR"].ToString();
                        drvl[10] = dtvitalsign.Rows[i]["Inhaled Oxygen Concentration"].ToString();
                        drvl[11] = dtvitalsign.Rows[i]["Weight-for-Length Percentile (Birth-36 months)"].ToString();
                        drvl[12] = dtvitalsign.Rows[i]["Head Occipital-Frontal Circumference Percentile (Birth-36 months)"].ToString();
                        dt_vitalSign.Rows.Add(drvl);
                    }
                }
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, clientID, HospID, ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.VitalSign), ex.ToString(), prt_CCDMode, "FetchVitalSign", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }

            return dt_vitalSign;
        }

        /// <summary>
        /// Purpose : This function is use Fahrenbeit To Celsius
        /// </summary>
        public static double FahrenheitToCelsius(string temperatureFahrenheit)
        {
            // Parses with double.Parse in the current culture and applies (F - 32) * 5 / 9, so 212
            // gives 100 and 99.5 gives 37.5. Text that is not a number throws to the caller.
            double temperatureF = double.Parse(temperatureFahrenheit);
            double temperatureC = (temperatureF - 32) * 5 / 9;
            return temperatureC;
        }

        /// <summary>
        /// Purpose : This function is use To Get CCD Log Data.
        /// </summary>
        public DataTable CCDLogData(string clientID, string HospID, string patID)
        {
            string jsonstring = string.Empty;
            DataTable dtCcd = new DataTable();
            try
            {
                // Unlike GetDataforCCDLog, this query also sends the patient id.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/ccdlogdata?clientId={0}&facid={1}&PatID={2}", clientID, HospID, patID));
                dtCcd = CommonErrorPart(jsonstring, "CCDLogData", Enum.GetName(typeof(SPName), SPName.EP_CCD_Select_CCDGenerateLogData), prt_PatientID, prt_ProvID, clientID, HospID);
            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(patID, prt_ProvID, clientID, HospID, "CCDLogData", ex.ToString(), prt_CCDMode, "CCDLogData", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtCcd;
        }

        /// <summary>
        /// Purpose : This function is use To Update Status in CCD Log.
        /// </summary>
        public int UpdateStatusinCCDLog(string PatID, string CPID, string XMlFileName, string HTMlFileName)
        {
            string jsonstring = string.Empty;
            int Resu = 0;
            try
            {

                CCDLog cd = new CCDLog();
                cd.CPID = CPID;
                cd.patientId = PatID;
                // A non-empty reply without an error "detail" gives 1. The CCDLog object built
                // above is not sent.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/updatestatuslog?PatID={0}&CPID={1}&XMlFileName={2}&HtmlFileName={3}", PatID, CPID, XMlFileName, HTMlFileName));

                // A reply that is not a JSON object makes DeserializeObject throw. The catch then
                // logs it, and 0 is returned.
                if (!string.IsNullOrEmpty(jsonstring) && JsonConvert.DeserializeObject<ErrorConfig>(jsonstring)?.detail == null)
                {
                    Resu = 1;
                }

            }
            catch (Exception ex)
            {
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                // CPID's first three characters fill the client field and the next three the
                // hospital field, so CPID needs at least six characters here too.
                int i = DO.GenerateErrorLog(PatID, prt_ProvID, CPID.Substring(0, 3), CPID.Substring(3, 3), "UpdateStatusinCCDLog", ex.ToString(), prt_CCDMode, "UpdateStatusinCCDLog", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return Resu;
        }

        /// <summary>
        /// Purpose : This function is use To Generate CCD.
        /// </summary>
        public string[] GenerateCCD(string clientID, string CPID, string PatID, string HospID, string ProvID, string PatName, string FromDate, string ToDate, string Mode, string ClinicalList,
                                    string CCDGenerationFrom, string createdBy, bool isNotes, string MultipleChartID, bool ISRefCCD, bool AllowFreeText)
        {
            string jsonstring = string.Empty;
            // Two slots, both null until a usable reply fills them. The first holds the xml text
            // or the error detail, and the second holds the error flag as text.
            string[] xmlBase64String = new string[2];
            try
            {
                // Chart id and date come from the instance properties, not the parameters. The patient
                // name and the clinical list are escaped, since they may hold '&', '#' or '='.
                jsonstring = GetApiWithModel(ConfigurationManager.AppSettings["ApiCCDUrl"].ToString(), string.Format("/generateccd?clientId={0}&facid={1}&PatID={2}&PatName={3}&ProvID={4}&FromDate={5}&ToDate={6}&type={7}&ClinicalList={8}&ccdGenFrom={9}&createdby={10}&ChartID={11}&ChartDate={12}&notes={13}&MultipleChartID={14}&IsReferralCCD={15}&AllowFreeText={16}", clientID, HospID, PatID, Uri.EscapeDataString(PatName ?? string.Empty), ProvID, FromDate, ToDate, Mode, Uri.EscapeDataString(ClinicalList ?? string.Empty), CCDGenerationFrom, createdBy, prt_ChartID, prt_ChartDate, isNotes, MultipleChartID, ISRefCCD, AllowFreeText));

                if (!string.IsNullOrEmpty(jsonstring))
                {


                    // The reply is an object without a data token, so it becomes a one-row table
                    // whose columns are its property names.
                    DataTable dtCcd = ConvertJSONToDatatable(jsonstring);

                    if (dtCcd != null && dtCcd.Rows.Count > 0)
                    {
                        // A success reply carries xml and isError, and both are read from the
                        // first row. A reply with xml but no isError column throws into the catch.
                        if (dtCcd.Columns.Contains("xml"))
                        {
                            xmlBase64String[0] = dtCcd.Rows[0]["xml"].ToString();
                            xmlBase64String[1] = dtCcd.Rows[0]["isError"].ToString();
                        }
                        else
                        {
                            // An error reply carries status, title and detail instead. Its detail
                            // text is returned in the first slot, True goes in the second, and the
                            // detail is logged. A reply with neither column leaves both slots
                            // null.
                            if (dtCcd.Columns.Contains("detail"))
                            {
                                ErrorConfig confdet = JsonConvert.DeserializeObject<ErrorConfig>(jsonstring);
                                if (confdet != null)
                                {
                                    if (confdet.detail != null)
                                    {
                                        xmlBase64String[0] = confdet.detail;
                                        xmlBase64String[1] = "True";
                                        IsError = true;
                                        DBOperation DO = new DBOperation(prt_ConnectionString);
                                        int i = DO.GenerateErrorLog(prt_PatientID, prt_ProvID, clientID, HospID, string.Empty, xmlBase64String[0], prt_CCDMode, "Generate CCD", prt_CCDGeneratefrom, IsError,
                                        prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This failure row records the Mode and CCDGenerationFrom arguments, whereas the
                // other paths record the instance properties.
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, clientID, HospID, "Generate CCD", ex.ToString(), Mode, string.Empty, CCDGenerationFrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return xmlBase64String;
        }

        /// <summary>
        /// Purpose : This function is use To Generate Json Result.
        /// </summary>
        public static string GenerateJsonResult(string xml, string isError)
        {

            // Builds the same shape that GenerateCCD reads back: xml abc and isError False give
            // {"xml":"abc","isError":"False"}.
            string jsonstring = JsonConvert.SerializeObject(new
            {
                xml = xml,
                isError = isError
            });
            return jsonstring;
        }

        /// <summary>
        /// Purpose : This function is use To Fetch Common Error Part.
        /// </summary>
        public DataTable CommonErrorPart(string Response, string SectionName, string spName, string PatID, string ProvID,
                                         string ClientID, string HospID)
        {
            string jsonstring = string.Empty;
            DataTable dtresult = new DataTable();
            try
            {
                // An empty reply, which is what GetApiWithModel returns after a network failure,
                // gives the empty table without writing a log row here.
                if (!string.IsNullOrEmpty(Response))
                {
                    // Any JSON object deserializes into ErrorConfig, with absent fields left null,
                    // so only a detail field marks a reply as an error. A data-bearing reply has
                    // no detail and falls to the else. A reply that is an array or not JSON makes
                    // this call throw, and the throw is logged below.
                    ErrorConfig confdet = JsonConvert.DeserializeObject<ErrorConfig>(Response);
                    if (confdet != null)
                    {
                        if (confdet.detail != null)
                        {
                            jsonstring = confdet.detail;
                            IsError = true;
                            DBOperation DO = new DBOperation(prt_ConnectionString);
                            // The error row records the caller's section name and spName label
                            // along with the detail text, so log entries name the section that
                            // failed.
                            int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, SectionName, jsonstring, prt_CCDMode, spName, prt_CCDGeneratefrom, IsError,
                                prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
                        }
                        else
                        {
                            // The reply is parsed a second time, now as a table.
                            dtresult = ConvertJSONToDatatable(Response);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This row uses CommonErrorPart as both section and method, so it does not name
                // the caller's section.
                IsError = true;
                DBOperation DO = new DBOperation(prt_ConnectionString);
                int i = DO.GenerateErrorLog(PatID, ProvID, ClientID, HospID, "CommonErrorPart", ex.ToString(), prt_CCDMode, "CommonErrorPart", prt_CCDGeneratefrom, IsError,
                    prt_CreatedBy, string.Empty, prt_FromDate, prt_ToDate, prt_ChartID, prt_ChartDate);
            }
            return dtresult;
        }

        /// <summary>
        /// Only detail is read in this class. Its presence marks a reply as an error in
        /// CommonErrorPart, GenerateCCD and UpdateStatusinCCDLog.
        /// </summary>
        public class ErrorConfig
        {
            public string status { get; set; }
            public string title { get; set; }
            public string detail { get; set; }

        }

        #endregion
    }
}
