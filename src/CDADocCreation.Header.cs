/*
 * Builds the header participants of a CDA clinical document (author, data enterer, custodian,
 * service event, encompassing encounter, recipients) as POCD_MT000040 objects, mostly from the
 * first row of prescriber, organization and care-team DataTables. The author builders fill a
 * single-element array, and each reuses the same helpers: telephone, address, organization and
 * person builders that fall back to nullFlavor NI or to null when data is missing. Several methods
 * read or write shared instance state, such as PortalProv, HospitalDT, ProviderDT,
 * OfficeProviderDT, Mode, FromDate, ToDate and the Prt_ fields. Call order therefore matters:
 * CreateCareTeamMember can replace PortalProv, and CreateEncounterParticipant sets
 * OfficeProviderDT, which changes what later person builders produce.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using CCD.DAL;

namespace CCD
{
    /// <summary>
    /// This function is used to create all the required Sections
    /// </summary>
    public partial class CDADocCreation
    {
        #region ArrayValue
        /// <summary>
        /// Function to create Author class
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <param name="dtOrganization"></param>
        /// <returns></returns>
        public POCD_MT000040Author[] CreateAuthor(DataTable dtPrescriber, DataTable dtOrganization)
        {

            // The identifier uses the NPI root paired with the NPI column of the first prescriber
            // row; when the table has no rows the extension is an empty string rather than a
            // missing id.
            II[] objAuthorId = CreateArrID("2.16.840.1.113883.4.6", dtPrescriber.Rows.Count > 0 ? dtPrescriber.Rows[0]["NPI"].ToString() : string.Empty);
            TEL[] objPRTele = null;
            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                string strPrTele = string.Empty;
                string strPRtelenumber = string.Empty;
                // The phone is kept only if it has exactly ten characters once dashes and spaces
                // are removed. For example, "555-010-1234" becomes "5550101234" (length 10), and
                // the dash-to-space form "555 010 1234" is what is passed on to
                // CDACommon.CreateTelephone. Any other length leaves strPrTele empty.
                if (!string.IsNullOrEmpty(dtPrescriber.Rows[0]["p_phone"].ToString()))
                {
                    strPRtelenumber = dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' ');
                    strPRtelenumber = strPRtelenumber.Replace(" ", "");
                    if (strPRtelenumber.Length == 10)
                        strPrTele = CDACommon.CreateTelephone(dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' '));
                }
                // An empty strPrTele makes CreateTelephone return a single TEL carrying nullFlavor
                // NI instead of a value, so the author always has one telecom entry when
                // prescriber data exists.
                objPRTele = CreateTelephone(strPrTele, "DIR");
            }
            else
            {
                // With no prescriber data, the telecom is the same single NI entry whether or not
                // PortalProv has rows, so the author element is never left without a telecom here.
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    objPRTele = CreateTelephone(string.Empty, "DIR");
                }
                else
                {
                    objPRTele = CreateTelephone(string.Empty, "DIR");
                }
            }
            AD[] objAddr = null;
            // The address comes from the first organization row, with both address lines joined by
            // a space and typed as work place (WP). Without organization data, addr stays null and
            // the author carries no address.
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                objAddr = new AD[1];
                objAddr = CreateAddress(dtOrganization.Rows[0]["mdl_add1"].ToString() + " " + dtOrganization.Rows[0]["mdl_add2"].ToString(),
                    dtOrganization.Rows[0]["city_name"].ToString(), dtOrganization.Rows[0]["state_code"].ToString(),
                    dtOrganization.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }

            POCD_MT000040AssignedAuthor objAssignAuthor = new POCD_MT000040AssignedAuthor();
            objAssignAuthor.id = objAuthorId;
            objAssignAuthor.addr = objAddr;
            objAssignAuthor.code = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
            objAssignAuthor.telecom = objPRTele;
            objAssignAuthor.representedOrganization = CreateRepresentedOrganization(dtOrganization);
            // A prescriber row yields a person author; otherwise the author becomes a device, and
            // CreateAuthoringDevice reads HospitalDT.Rows[0] without checking it, so HospitalDT
            // must hold a row on that path.
            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                objAssignAuthor.Item = CreatePerson(dtPrescriber);
            }
            else
            {
                objAssignAuthor.Item = CreateAuthoringDevice();
            }

            // The author time is the chart date from GetChartDate, in yyyyMMdd form taken from the
            // ToDate member, not the current clock time.
            TS objAuthorTime = new TS();
            objAuthorTime = CreateDateTime(GetChartDate());

            POCD_MT000040Author[] objAuthor = new POCD_MT000040Author[1];
            objAuthor[0] = new POCD_MT000040Author();
            objAuthor[0].time = objAuthorTime;

            objAuthor[0].assignedAuthor = objAssignAuthor;
            return objAuthor;
        }

        /// <summary>
        /// Differs from CreateAuthor: it adds a template id, uses a fixed id root with no
        /// extension, takes the represented organization from a lab location lookup, and has no
        /// device fallback.
        /// </summary>
        public POCD_MT000040Author[] CreateLabResultAuthor(DataTable dtPrescriber, DataTable dtOrganization, CDAApIMethods objAPI)
        {
            II[] objTemplateID = CreateArrID("2.16.840.1.113883.10.20.22.4.119", string.Empty);
            II[] objAuthorId = CreateArrID("2.16.840.1.113883.19.5", string.Empty);
            TEL[] objPRTele = null;
            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                string strPrTele = string.Empty;
                string strPRtelenumber = string.Empty;
                if (!string.IsNullOrEmpty(dtPrescriber.Rows[0]["p_phone"].ToString()))
                {
                    strPRtelenumber = dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' ');
                    strPRtelenumber = strPRtelenumber.Replace(" ", "");
                    if (strPRtelenumber.Length == 10)
                        strPrTele = CDACommon.CreateTelephone(dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' '));
                }
                objPRTele = CreateTelephone(strPrTele, "DIR");
            }
            else
            {
                // If there is neither prescriber nor PortalProv data, objPRTele stays null and the
                // author has no telecom at all, unlike CreateAuthor.
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    objPRTele = CreateTelephone(string.Empty, "DIR");
                }
            }
            AD[] objAddr = null;
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                objAddr = new AD[1];
                objAddr = CreateAddress(dtOrganization.Rows[0]["mdl_add1"].ToString() + " " + dtOrganization.Rows[0]["mdl_add2"].ToString(),
                    dtOrganization.Rows[0]["city_name"].ToString(), dtOrganization.Rows[0]["state_code"].ToString(),
                    dtOrganization.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }
            POCD_MT000040AssignedAuthor objAssignAuthor = new POCD_MT000040AssignedAuthor();
            objAssignAuthor.id = objAuthorId;
            objAssignAuthor.addr = objAddr;
            objAssignAuthor.code = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
            objAssignAuthor.telecom = objPRTele;
            // Prt_CPID must be at least six characters long: its first three and next three
            // characters are passed as separate keys (for "ABCDEF", "ABC" and "DEF"), and a
            // shorter value makes Substring throw ArgumentOutOfRangeException.
            DataTable dt = objAPI.FetchLabLocationDetail(Prt_PatientID, Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_ProviderID);

            objAssignAuthor.representedOrganization = CreateRepresentedOrganization_Lab(dt);
            // CreatePerson returns null when neither dtPrescriber nor PortalProv has data, so in
            // that case the lab author has no person Item.
            objAssignAuthor.Item = CreatePerson(dtPrescriber);

            TS objAuthorTime = new TS();
            objAuthorTime = CreateDateTime(GetChartDate());

            POCD_MT000040Author[] objAuthor = new POCD_MT000040Author[1];
            objAuthor[0] = new POCD_MT000040Author();
            objAuthor[0].time = objAuthorTime;

            objAuthor[0].assignedAuthor = objAssignAuthor;
            objAuthor[0].templateId = objTemplateID;
            return objAuthor;
        }


        /// <summary>
        /// Turns the ToDate member into an eight-character yyyyMMdd string for CreateDateTime. It
        /// returns an empty string when ToDate renders as empty text. The author builders all call
        /// it, so changing ToDate changes every author time.
        /// </summary>
        public string GetChartDate()
        {
            string[] strDateToVal;
            string strTodateMonth = string.Empty;
            string strTodateDate = string.Empty;
            string strTodateYear = string.Empty;

            if (!string.IsNullOrEmpty(ToDate.ToString()))
            {
                // ToDate is read back as invariant-culture text and split on '/', month, day and
                // year. For "03/07/2024 10:15:00" the parts are "03", "07" and "2024 10:15:00",
                // giving "20240307".
                strDateToVal = ToDate.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('/');
                for (int i = 0; i < strDateToVal.Length; i++)
                {
                    if (i == 0)
                    {
                        // A one-character part is left-padded with zero, so "3" becomes "03". The
                        // day part below is handled the same way, which keeps the result at a
                        // fixed width.
                        if (strDateToVal[i].Length == 1)
                        {
                            strTodateMonth = strTodateMonth + "0" + strDateToVal[i];
                        }
                        else
                        {
                            strTodateMonth = strDateToVal[i];
                        }
                    }
                    else if (i == 1)
                    {
                        if (strDateToVal[i].Length == 1)
                        {
                            strTodateDate = strTodateDate + "0" + strDateToVal[i];
                        }
                        else
                        {
                            strTodateDate = strDateToVal[i];
                        }
                    }
                    else if (i == 2)
                    {
                        // Only a year part longer than four characters, which carries the time
                        // after it, is cut to its first four characters. A year part of four or
                        // fewer characters leaves strTodateYear empty, so the result is just MMdd.
                        if (strDateToVal[i].Length > 4)
                        {
                            strTodateYear = strDateToVal[i].Substring(0, 4);
                        }
                        else
                        {

                        }
                    }
                }
                // strTodateMonth is reused to hold the final value: year, then month, then day.
                // With the parts "2024", "03" and "07" this gives "20240307".
                strTodateMonth = strTodateYear + strTodateMonth + strTodateDate;

            }

            return strTodateMonth;
        }

        /// <summary>
        /// Same telephone and address logic as CreateLabResultAuthor, but the id has an empty root
        /// and extension, and the organization comes from dtOrganization instead of a lab lookup.
        /// </summary>
        public POCD_MT000040Author[] CreateNoteAuthor(DataTable dtPrescriber, DataTable dtOrganization)
        {
            II[] objTemplateID = CreateArrID("2.16.840.1.113883.10.20.22.4.119", string.Empty);
            II[] objAuthorId = CreateArrID(string.Empty, string.Empty);
            TEL[] objPRTele = null;
            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                string strPrTele = string.Empty;
                string strPRtelenumber = string.Empty;
                if (!string.IsNullOrEmpty(dtPrescriber.Rows[0]["p_phone"].ToString()))
                {
                    strPRtelenumber = dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' ');
                    strPRtelenumber = strPRtelenumber.Replace(" ", "");
                    if (strPRtelenumber.Length == 10)
                        strPrTele = CDACommon.CreateTelephone(dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' '));
                }
                objPRTele = CreateTelephone(strPrTele, "DIR");
            }
            else
            {
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    objPRTele = CreateTelephone(string.Empty, "DIR");
                }
            }

            AD[] objAddr = null;
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                objAddr = new AD[1];
                objAddr = CreateAddress(dtOrganization.Rows[0]["mdl_add1"].ToString() + " " + dtOrganization.Rows[0]["mdl_add2"].ToString(),
                    dtOrganization.Rows[0]["city_name"].ToString(), dtOrganization.Rows[0]["state_code"].ToString(),
                    dtOrganization.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }

            POCD_MT000040AssignedAuthor objAssignAuthor = new POCD_MT000040AssignedAuthor();
            objAssignAuthor.id = objAuthorId;
            objAssignAuthor.addr = objAddr;
            objAssignAuthor.code = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
            objAssignAuthor.telecom = objPRTele;
            objAssignAuthor.representedOrganization = CreateRepresentedOrganization(dtOrganization);
            // With no prescriber or PortalProv rows, CreatePerson returns null, so the note author
            // has no person Item.
            objAssignAuthor.Item = CreatePerson(dtPrescriber);

            TS objAuthorTime = new TS();
            objAuthorTime = CreateDateTime(GetChartDate());

            POCD_MT000040Author[] objAuthor = new POCD_MT000040Author[1];
            objAuthor[0] = new POCD_MT000040Author();
            objAuthor[0].time = objAuthorTime;

            objAuthor[0].assignedAuthor = objAssignAuthor;
            objAuthor[0].templateId = objTemplateID;
            return objAuthor;
        }

        /// <summary>
        /// Function to create dataEnterer class
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <param name="dtOrganization"></param>
        /// <returns></returns>
        public POCD_MT000040DataEnterer CreateDataEnterer(DataTable dtPrescriber, DataTable dtOrganization)
        {
            // Unlike the authors, the data-enterer time comes from FetchCurrentDate rather than
            // from the ToDate-based chart date.
            TS objDataEntererTime = new TS();
            objDataEntererTime = CreateDateTime(FetchCurrentDate());

            POCD_MT000040AssignedEntity objAssignEnt = new POCD_MT000040AssignedEntity();
            // The entity comes from the two-table overload of CreateAssignedEntity, not from the
            // six-argument builder in this file.
            objAssignEnt = CreateAssignedEntity(dtPrescriber, dtOrganization);
            POCD_MT000040DataEnterer objDataEnterer = new POCD_MT000040DataEnterer();
            objDataEnterer.assignedEntity = objAssignEnt;
            objDataEnterer.time = objDataEntererTime;
            return objDataEnterer;
        }
        /// <summary>
        /// This function is used to create custodian array.
        /// </summary>
        /// <param name="dtOrganization"></param>
        /// <returns></returns>
        public POCD_MT000040Custodian CreateCustodian(DataTable dtOrganization)
        {
            II[] objOrganizationID = CreateArrID(String.Empty, String.Empty);
            POCD_MT000040AssignedCustodian objAssignCustodian = new POCD_MT000040AssignedCustodian();
            // The custodian is always class ASSIGNED with type CST; only the organization depends
            // on dtOrganization, through CreateCustodianOrganization.
            objAssignCustodian.classCode = CDACommon.CCDCDAClassCode.ASSIGNED.ToString();
            objAssignCustodian.representedCustodianOrganization = CreateCustodianOrganization(dtOrganization);

            POCD_MT000040Custodian objCustodian = new POCD_MT000040Custodian();
            objCustodian.assignedCustodian = objAssignCustodian;
            objCustodian.typeCode = CDACommon.CCDCDATypeCode.CST.ToString();

            return objCustodian;
        }

        /// <summary>
        /// Function to create Documentation Of array
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <param name="dtOrganization"></param>
        /// <param name="objAPI"></param>
        /// <returns></returns>
        public POCD_MT000040DocumentationOf[] CreateDocumentOF(DataTable dtPrescriber, DataTable dtOrganization, CDAApIMethods objAPI)
        {
            POCD_MT000040ServiceEvent objServEvent = new POCD_MT000040ServiceEvent();
            // The service event, with its performers and care-team lookup, is built first and then
            // wrapped as the single element of the documentationOf array.
            objServEvent = CreateServiceEvent(dtPrescriber, dtOrganization, objAPI);

            POCD_MT000040DocumentationOf[] objDocumentOf = new POCD_MT000040DocumentationOf[1];
            objDocumentOf[0] = new POCD_MT000040DocumentationOf();

            objDocumentOf[0].serviceEvent = objServEvent;

            return objDocumentOf;
        }
        /// <summary>
        /// Function to create componennt  OF
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <param name="dtOrganization"></param>
        /// <param name="PatID"></param>
        /// <param name="CPID"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="objAPI"></param>
        /// <returns></returns>
        public POCD_MT000040Component1 CreateComponentOF(DataTable dtPrescriber, DataTable dtOrganization, string PatID, string CPID, DateTime FromDate, DateTime ToDate, CDAApIMethods objAPI)
        {
            POCD_MT000040Component1 objComponent1 = new POCD_MT000040Component1();
            // The encompassing encounter receives the caller's FromDate and ToDate parameters, not
            // the instance members used by GetChartDate and CreateServiceEvent.
            objComponent1.encompassingEncounter = CreateEncompassingEncounter(dtPrescriber, dtOrganization, PatID, CPID, FromDate, ToDate, objAPI);

            return objComponent1;
        }
        /// <summary>
        /// Function to create encompasssing encounter
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <param name="dtOrganization"></param>
        /// <param name="PatID"></param>
        /// <param name="CPID"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="objAPI"></param>
        /// <returns></returns>
        public POCD_MT000040EncompassingEncounter CreateEncompassingEncounter(DataTable dtPrescriber, DataTable dtOrganization, string PatID, string CPID, DateTime FromDate, DateTime ToDate, CDAApIMethods objAPI)
        {
            POCD_MT000040EncompassingEncounter objEncompassingEncounter = new POCD_MT000040EncompassingEncounter();
            // The encounter id carries the NPI root with an empty extension; no provider number is
            // filled in here.
            II[] objIDTemp = CreateArrID("2.16.840.1.113883.4.6", string.Empty);
            IVL_TS objEffecTime = null; ;

            objEncompassingEncounter.id = objIDTemp;
            // Convert.ToString formats the DateTime parameters with the current culture, whereas
            // GetChartDate uses the invariant culture, so CreateEffectiveTimeWithHigh receives
            // culture-dependent text here.
            objEffecTime = CreateEffectiveTimeWithHigh(System.Convert.ToString(FromDate), System.Convert.ToString(ToDate), true);
            objEncompassingEncounter.effectiveTime = objEffecTime;
            objEncompassingEncounter.location = CreateLocation(dtOrganization);
            // CreateResponsibleParty can return null, in which case the encounter has no
            // responsibleParty element.
            objEncompassingEncounter.responsibleParty = CreateResponsibleParty(dtPrescriber, dtOrganization);
            objEncompassingEncounter.encounterParticipant = CreateEncounterParticipant(CPID, PatID, FromDate, ToDate, dtOrganization, objAPI);

            return objEncompassingEncounter;
        }

        /// <summary>
        /// Returns null instead of an empty wrapper when no assigned entity can be built, so
        /// callers that assign the result simply omit the element.
        /// </summary>
        public POCD_MT000040ResponsibleParty CreateResponsibleParty(DataTable dtPrescriber, DataTable dtOrganization)
        {
            POCD_MT000040ResponsibleParty objResponsibleParty = new POCD_MT000040ResponsibleParty();
            objResponsibleParty.assignedEntity = CreateAssignedEntity(dtPrescriber, dtOrganization);
            if (objResponsibleParty.assignedEntity == null)
                objResponsibleParty = null;

            return objResponsibleParty;
        }
        /// <summary>
        /// Function to create Location class
        /// </summary>
        /// <param name="dtOrganization"></param>
        /// <returns></returns>
        public POCD_MT000040Location CreateLocation(DataTable dtOrganization)
        {
            POCD_MT000040Location objLocation = new POCD_MT000040Location();
            // The location holds just one facility, built from the organization table.
            objLocation.healthCareFacility = CreateHealthCareFacility(dtOrganization);

            return objLocation;
        }
        /// <summary>
        /// Function to create healthcare facility - will be located under locations class
        /// </summary>
        /// <returns></returns>
        public POCD_MT000040HealthCareFacility CreateHealthCareFacility(DataTable dtOrganization)
        {
            POCD_MT000040HealthCareFacility objHealthCareFacility = new POCD_MT000040HealthCareFacility();
            // Like the encounter, the facility id uses the NPI root with no extension, and its
            // organization comes from CreateRepresentedOrganization.
            II[] objIDTemp = CreateArrID("2.16.840.1.113883.4.6", string.Empty);

            objHealthCareFacility.id = objIDTemp;
            objHealthCareFacility.serviceProviderOrganization = CreateRepresentedOrganization(dtOrganization);

            return objHealthCareFacility;
        }
        /// <summary>
        /// Function to create encounter participant class
        /// </summary>
        /// <param name="CPID"></param>
        /// <param name="PatID"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="dtOrganization"></param>
        /// <param name="objAPI"></param>
        /// <returns></returns>
        public POCD_MT000040EncounterParticipant[] CreateEncounterParticipant(string CPID, string PatID, DateTime FromDate, DateTime ToDate, DataTable dtOrganization, CDAApIMethods objAPI)
        {
            // The array always has one slot, which stays null when the care team returns no rows;
            // callers get a one-element array holding null rather than an empty array.
            POCD_MT000040EncounterParticipant[] objEncounterParticipant = new POCD_MT000040EncounterParticipant[1];
            DataTable dtOfficeProvider = new DataTable();

            // Both Mode branches fetch the care team for the CPID halves, patient and date range,
            // and apply the same row selection.
            if (Mode == CDACommon.XMLType.Clinical.ToString())
            {
                dtOfficeProvider = objAPI.GetCareTeam(CPID.Substring(0, 3), CPID.Substring(3, 3), PatID, FromDate, ToDate);
                if (dtOfficeProvider != null && dtOfficeProvider.Rows.Count > 0)
                {
                    // DataTable.Select throws an EvaluateException when a filter names a column
                    // the table lacks, so each filter is guarded by Columns.Contains.
                    if (dtOfficeProvider.Columns.Contains("Ctp_IsPrimaryCareProvider"))
                    {
                        DataRow[] dtPrimaryOffice = dtOfficeProvider.Select("Ctp_IsPrimaryCareProvider=1");
                        // The length check matters because CopyToDataTable throws
                        // InvalidOperationException when given no rows.
                        if (dtPrimaryOffice != null && dtPrimaryOffice.Length > 0)
                        {
                            // OfficeProviderDT is shared instance state. It is assigned only when
                            // a filter matches; otherwise it keeps whatever an earlier call left
                            // in it, and that value is passed to CreateCareTeamMember below.
                            OfficeProviderDT = dtPrimaryOffice.CopyToDataTable();
                        }
                        else
                        {
                            if (dtOfficeProvider.Columns.Contains("Ctp_OtherProviderDescription"))
                            {
                                // The fallback takes rows described as office contact information,
                                // or rows not flagged as primary care provider, when no primary
                                // row exists.
                                DataRow[] dtOthOffice = dtOfficeProvider.Select("Ctp_OtherProviderDescription='Office Contact Information' OR Ctp_IsPrimaryCareProvider=0");
                                if (dtOthOffice != null && dtOthOffice.Length > 0)
                                {
                                    OfficeProviderDT = dtOthOffice.CopyToDataTable();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                dtOfficeProvider = objAPI.GetCareTeam(CPID.Substring(0, 3), CPID.Substring(3, 3), PatID, FromDate, ToDate);
                if (dtOfficeProvider != null && dtOfficeProvider.Rows.Count > 0)
                {
                    if (dtOfficeProvider.Columns.Contains("Ctp_IsPrimaryCareProvider"))
                    {
                        DataRow[] dtPrimaryOffice = dtOfficeProvider.Select("Ctp_IsPrimaryCareProvider=1");
                        if (dtPrimaryOffice != null && dtPrimaryOffice.Length > 0)
                        {
                            OfficeProviderDT = dtPrimaryOffice.CopyToDataTable();
                        }
                        else
                        {
                            if (dtOfficeProvider.Columns.Contains("Ctp_OtherProviderDescription"))
                            {
                                DataRow[] dtOthOffice = dtOfficeProvider.Select("Ctp_OtherProviderDescription='Office Contact Information' OR Ctp_IsPrimaryCareProvider=0");
                                if (dtOthOffice != null && dtOthOffice.Length > 0)
                                {
                                    OfficeProviderDT = dtOthOffice.CopyToDataTable();
                                }
                            }
                        }
                    }
                }
            }
            II[] objIDTemp = CreateArrID("2.16.840.1.113883.4.6", string.Empty);

            // The participant is created when the fetched care team has rows at all, even if
            // neither filter matched and OfficeProviderDT was not set by this call.
            if (dtOfficeProvider != null && dtOfficeProvider.Rows.Count > 0)
            {
                objEncounterParticipant[0] = new POCD_MT000040EncounterParticipant();

                POCD_MT000040AssignedEntity objEntity = new POCD_MT000040AssignedEntity();
                // Only the id, person and organization are supplied: code, telecom and address
                // stay null, so the six-argument CreateAssignedEntity leaves them unset.
                objEntity = CreateAssignedEntity(null, null, objIDTemp, CreateCareTeamMember(OfficeProviderDT), CreateRepresentedOrganization(dtOrganization), null);

                objEncounterParticipant[0].assignedEntity = objEntity;
            }

            return objEncounterParticipant;
        }

        /// <summary>
        /// Fills the slot at index no of a caller-supplied array, which must already be longer than
        /// no or an IndexOutOfRangeException follows. An empty value marks that slot with
        /// nullFlavor NI.
        /// </summary>
        public TEL[] CreateMultipleTelephone(string strValue, string strUse, int no, TEL[] objPRTelephone)
        {
            objPRTelephone[no] = new TEL();
            if (!string.IsNullOrEmpty(strValue))
            {
                objPRTelephone[no].value = strValue;
                objPRTelephone[no].use = new string[no + 1];
                objPRTelephone[no].use[no] = strUse.Replace(" ", "");
            }
            else
            {
                objPRTelephone[no].nullFlavor = CDACommon.CCDCDANullFlavor.NI.ToString();
            }
            return objPRTelephone;
        }
        #endregion

        #region Single Values
        /// <summary>
        /// Function to create telephone
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="strUse"></param>
        /// <returns></returns>
        public TEL[] CreateTelephone(string strValue, string strUse)
        {
            // The result always has exactly one TEL, so callers can assign it to a telecom array
            // directly.
            TEL[] objPRTelephone = new TEL[1];
            objPRTelephone[0] = new TEL();
            if (!string.IsNullOrEmpty(strValue))
            {
                objPRTelephone[0].value = strValue;
                string[] use = new string[1];
                // Only leading whitespace is trimmed from the use code, so " DIR" becomes "DIR".
                use[0] = strUse.TrimStart();
                objPRTelephone[0].use = use;
            }
            else
            {
                // With no value, the TEL has nullFlavor NI and neither value nor use, which is the
                // form the author builders rely on.
                objPRTelephone[0].nullFlavor = CDACommon.CCDCDANullFlavor.NI.ToString();
            }
            return objPRTelephone;
        }
        /// <summary>
        /// Function to create telephone
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="strUse"></param>
        /// <returns></returns>
        public TEL CreateTelephonewithoutArray(string strValue, string strUse)
        {
            TEL objPRTelephone = new TEL(); ;
            // An empty value gives nullFlavor NI; otherwise the value is set together with a
            // one-slot use array.
            if (!string.IsNullOrEmpty(strValue))
            {
                objPRTelephone.value = strValue;
                objPRTelephone.use = new string[1];
            }
            else
            {
                objPRTelephone.nullFlavor = CDACommon.CCDCDANullFlavor.NI.ToString();
            }
            return objPRTelephone;
        }
        /// <summary>
        /// Function to create organization.
        /// </summary>
        /// <param name="objOrganizationID"></param>
        /// <param name="objOrgTel"></param>
        /// <param name="objAddr"></param>
        /// <param name="objName"></param>
        /// <returns></returns>
        public POCD_MT000040Organization CreateOrganization(II[] objOrganizationID, TEL[] objOrgTel, AD[] objAddr, ON[] objName)
        {
            POCD_MT000040Organization objOrganization = new POCD_MT000040Organization();

            // Each part is copied only when non-null, so a null argument leaves that organization
            // property at its default instead of assigning null.
            if (objOrganizationID != null)
                objOrganization.id = objOrganizationID;
            if (objOrgTel != null)
                objOrganization.telecom = objOrgTel;
            if (objName != null)
                objOrganization.name = objName;
            if (objAddr != null)
                objOrganization.addr = objAddr;
            return objOrganization;
        }
        /// <summary>
        /// Function to create custodian organization.
        /// </summary>
        /// <param name="objOrganizationID"></param>
        /// <param name="objOrgTel"></param>
        /// <param name="objAddr"></param>
        /// <param name="objName"></param>
        /// <returns></returns>
        public POCD_MT000040CustodianOrganization CreateCustodianOrganigation(II[] objOrganizationID, TEL objOrgTel, AD objAddr, ON objName)
        {
            POCD_MT000040CustodianOrganization objOrganization = new POCD_MT000040CustodianOrganization();

            if (objOrganizationID != null)
                objOrganization.id = objOrganizationID;
            // The telephone, name and address are single objects here, not arrays as in
            // CreateOrganization.
            if (objOrgTel != null)
                objOrganization.telecom = objOrgTel;
            if (objName != null)
                objOrganization.name = objName;
            if (objAddr != null)
                objOrganization.addr = objAddr;
            // Class ORG and determiner INSTANCE are set whatever the inputs, so even an
            // organization with no other parts carries these codes.
            objOrganization.classCode = CDACommon.CCDCDAClassCode.ORG.ToString();
            objOrganization.determinerCode = CDACommon.CCDCDADeterminerCode.INSTANCE.ToString();
            return objOrganization;
        }
        /// <summary>
        /// Function to create assignedentity class
        /// </summary>
        /// <param name="objAssignedEntCode"></param>
        /// <param name="objAssignedEntTele"></param>
        /// <param name="objAssignedEntityId"></param>
        /// <param name="objAssignedPerson"></param>
        /// <param name="objOrganization"></param>
        /// <param name="objAddress"></param>
        /// <returns></returns>
        public POCD_MT000040AssignedEntity CreateAssignedEntity(CE objAssignedEntCode, TEL[] objAssignedEntTele, II[] objAssignedEntityId,
                                                                 POCD_MT000040Person objAssignedPerson, POCD_MT000040Organization objOrganization, AD[] objAddress)
        {
            POCD_MT000040AssignedEntity obAssignedEnt = new POCD_MT000040AssignedEntity();

            // The person is attached only when supplied; with a null person, assignedPerson stays
            // unset on the returned entity.
            if (objAssignedPerson != null)
                obAssignedEnt.assignedPerson = objAssignedPerson;
            else
            {
                CreateAuthoringDevice();

            }


            if (objAssignedEntCode != null)
                obAssignedEnt.code = objAssignedEntCode;
            if (objAssignedEntityId != null)
                obAssignedEnt.id = objAssignedEntityId;
            if (objAddress != null)
                obAssignedEnt.addr = objAddress;
            if (objAssignedEntTele != null)
                obAssignedEnt.telecom = objAssignedEntTele;
            // The organization is attached unless IsImmunization and IsVitalSign are both true;
            // either flag being false is enough.
            if (!IsImmunization || !IsVitalSign)
            {
                if (objOrganization != null)
                    obAssignedEnt.representedOrganization = objOrganization;
            }
            return obAssignedEnt;
        }
        /// <summary>
        /// Function to create related Entity
        /// </summary>
        /// <param name="objRelatedEntCode"></param>
        /// <param name="objAddress"></param>
        /// <param name="objAssignedEntTele"></param>
        /// <param name="objTemplateID"></param>
        /// <param name="objRelatedPerson"></param>
        /// <returns></returns>
        public POCD_MT000040RelatedEntity CreateRelatedEntity(CE objRelatedEntCode, AD[] objAddress, TEL[] objAssignedEntTele, II objTemplateID, POCD_MT000040Person objRelatedPerson)
        {
            POCD_MT000040RelatedEntity obRelatedEnt = new POCD_MT000040RelatedEntity();
            if (objRelatedPerson != null)
                obRelatedEnt.relatedPerson = objRelatedPerson;
            if (obRelatedEnt != null)
                obRelatedEnt.code = objRelatedEntCode;
            if (objAddress != null)
                obRelatedEnt.addr = objAddress;
            if (objAssignedEntTele != null)
                obRelatedEnt.telecom = objAssignedEntTele;

            // The related entity always gets class code PRS, whatever person or code was passed.
            obRelatedEnt.classCode = "PRS";
            return obRelatedEnt;
        }
        /// <summary>
        /// Function to create person class
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <returns></returns>
        public POCD_MT000040Person CreatePerson(DataTable dtPrescriber)
        {
            POCD_MT000040Person objAssignedPerson = null;
            // The first prescriber row supplies prefix, first and last name. Without it, the first
            // PortalProv row supplies first and last name only, and with neither the method
            // returns null.
            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                objAssignedPerson = new POCD_MT000040Person();
                objAssignedPerson.classCode = "PSN";
                objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, dtPrescriber.Rows[0]["prefix"].ToString(),
                     dtPrescriber.Rows[0]["first_name"].ToString(), dtPrescriber.Rows[0]["last_name"].ToString(), CDACommon.CCDCDANameUse.IDE.ToString(), string.Empty);
            }
            else
            {
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    objAssignedPerson = new POCD_MT000040Person();

                    objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                         PortalProv.Rows[0]["ProviderFirstName"].ToString(), PortalProv.Rows[0]["ProviderLastName"].ToString(), CDACommon.CCDCDANameUse.IDE.ToString(), string.Empty);
                    objAssignedPerson.classCode = "PSN";
                }
            }

            return objAssignedPerson;
        }

        /// <summary>
        /// Function to create authoringdevice class
        /// </summary>
        /// <returns></returns>
        public POCD_MT000040AuthoringDevice CreateAuthoringDevice()
        {
            POCD_MT000040AuthoringDevice obAuthorDevice = new POCD_MT000040AuthoringDevice();
            // HospitalDT must have at least one row, since Rows[0] is read unchecked; its mh_name
            // becomes the device model name, and the software name is a fixed string.
            obAuthorDevice.manufacturerModelName = CreateSC(HospitalDT.Rows[0]["mh_name"].ToString());
            obAuthorDevice.softwareName = CreateSC("Prisalix");
            return obAuthorDevice;
        }

        public SC CreateSC(string value)
        {
            // Wraps the text in a one-element Text array, the form the SC type carries its content
            // in.
            SC objSC = new SC();
            string[] val = new string[1];
            val[0] = value;
            objSC.Text = val;
            return objSC;
        }
        /// <summary>
        /// Function to create office person class
        /// </summary>
        /// <param name="PortalProv"></param>
        /// <returns></returns>
        public POCD_MT000040Person CreateOfficePerson(DataTable PortalProv)
        {
            POCD_MT000040Person objAssignedPerson = null;
            // This parameter hides the PortalProv member, so only the table passed in is read
            // here. An empty table gives null.
            if (CDACommon.CheckDataTable(PortalProv))
            {
                objAssignedPerson = new POCD_MT000040Person();

                objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                     PortalProv.Rows[0]["ProviderFirstName"].ToString(), PortalProv.Rows[0]["ProviderLastName"].ToString(), CDACommon.CCDCDANameUse.IDE.ToString(), string.Empty);
                objAssignedPerson.classCode = "PSN";
            }
            return objAssignedPerson;
        }

        /// <summary>
        /// Function to create information recipient class
        /// </summary>
        /// <returns></returns>
        public POCD_MT000040Person CreateInformationRecipient()
        {
            POCD_MT000040Person obInforRecipPer = null;
            obInforRecipPer = new POCD_MT000040Person();
            PN[] objName = new PN[1];
            objName[0] = new PN();
            objName[0].nullFlavor = "UNK";
            // ProviderDT must have a row, since Rows[0] is read unchecked; the recipient name
            // comes from its first and last name.
            obInforRecipPer.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                    ProviderDT.Rows[0]["first_name"].ToString(), ProviderDT.Rows[0]["last_name"].ToString(), CDACommon.CCDCDANameUse.IDE.ToString(), string.Empty);
            return obInforRecipPer;
        }
        /// <summary>
        /// Function to create received organization(informationcationRecepient class)
        /// </summary>
        /// <returns></returns>
        public POCD_MT000040Organization CreateReceivedOrganization()
        {
            POCD_MT000040Organization obInforRecipOrg = new POCD_MT000040Organization();
            // Without HospitalDT data the organization is returned with no name rather than null.
            if (CDACommon.CheckDataTable(HospitalDT))
            {
                ON[] representedOrganizationName = null;
                EN objON = new EN();
                EN[] objORGEN = null;

                objORGEN = new EN[1];
                objORGEN[0] = new EN();
                string[] val = new string[1];
                val[0] = HospitalDT.Rows[0]["mh_name"].ToString();
                objORGEN[0].Text = val;
                representedOrganizationName = new ON[1];
                representedOrganizationName[0] = new ON();
                representedOrganizationName[0].Text = objORGEN[0].Text;
                obInforRecipOrg.name = representedOrganizationName;
            }
            return obInforRecipOrg;
        }
        /// <summary>
        /// Function to create responsible party
        /// </summary>
        /// <param name="dtNextOfKin"></param>
        /// <returns></returns>
        public POCD_MT000040Person CreateKinPerson(DataTable dtNextOfKin)
        {
            POCD_MT000040Person objAssignedPerson = null;
            // The next-of-kin row supplies first, middle and last name. The PortalProv provider
            // name is used when the kin table is empty, and null is returned when both are empty.
            if (CDACommon.CheckDataTable(dtNextOfKin))
            {
                objAssignedPerson = new POCD_MT000040Person();
                objAssignedPerson.classCode = "PSN";
                objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                     dtNextOfKin.Rows[0]["KINFname"].ToString(), dtNextOfKin.Rows[0]["KINLname"].ToString(), CDACommon.CCDCDANameUse.IDE.ToString(),
                     dtNextOfKin.Rows[0]["KINMname"].ToString());
            }
            else
            {
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    objAssignedPerson = new POCD_MT000040Person();

                    objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                          PortalProv.Rows[0]["ProviderFirstName"].ToString(), PortalProv.Rows[0]["ProviderLastName"].ToString(), CDACommon.CCDCDANameUse.IDE.ToString(), string.Empty);
                    objAssignedPerson.classCode = "PSN";
                }
            }
            return objAssignedPerson;
        }

        /// <summary>
        /// Function to create CareTeamMember
        /// </summary>
        /// <param name="DtPrescriber"></param>
        /// <returns></returns>
        public POCD_MT000040Person CreateCareTeamMember(DataTable DtPrescriber)
        {
            POCD_MT000040Person objAssignedPerson = null;
            DataTable dt = new DataTable();
            // In Clinical mode the passed table is used directly; in any other mode it is instead
            // stored in the shared PortalProv member, which later affects CreatePerson and
            // CreateKinPerson.
            if (Mode == CDACommon.XMLType.Clinical.ToString())
            {
                dt = DtPrescriber;
            }
            else
            {
                PortalProv = DtPrescriber;
            }

            // Outside Clinical mode dt is still the new empty table, so the name is built from
            // PortalProv. In Clinical mode with no data, it falls back to whatever PortalProv
            // already holds.
            if (CDACommon.CheckDataTable(dt))
            {
                objAssignedPerson = new POCD_MT000040Person();
                objAssignedPerson.classCode = "PSN";
                objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                     string.Empty, string.Empty, CDACommon.CCDCDANameUse.IDE.ToString(), dt, Mode);
            }
            else
            {
                objAssignedPerson = new POCD_MT000040Person();

                objAssignedPerson.name = CreatePatientName("SFX", "PFX", string.Empty, string.Empty,
                     string.Empty, string.Empty, CDACommon.CCDCDANameUse.IDE.ToString(), PortalProv, Mode);
                objAssignedPerson.classCode = "PSN";
            }

            return objAssignedPerson;
        }
        /// <summary>
        /// Function to create telephone
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="strUse"></param>
        /// <returns></returns>
        public TEL CreatewithoutArrTelephone(string strValue, string strUse)
        {
            TEL objPRTelephone = new TEL();
            // Unlike CreateTelephone, missing input sets no nullFlavor: empty arguments simply
            // leave use and value unset.
            if (!string.IsNullOrEmpty(strUse))
            {
                string[] use = new string[1];
                use[0] = strUse;
                objPRTelephone.use = use;
            }
            if (!string.IsNullOrEmpty(strValue))
                objPRTelephone.value = strValue;
            return objPRTelephone;
        }
        /// <summary>
        /// Function to create serviceevent
        /// </summary>
        /// <param name="dtPrescriber"></param>
        /// <param name="dtOrganization"></param>
        /// <param name="objAPI"></param>
        /// <returns></returns>
        public POCD_MT000040ServiceEvent CreateServiceEvent(DataTable dtPrescriber, DataTable dtOrganization, CDAApIMethods objAPI)
        {
            POCD_MT000040AssignedEntity objPerformerAssignEntPrescriber = new POCD_MT000040AssignedEntity();
            POCD_MT000040AssignedEntity objPerformerAssignEntOfficeProv = new POCD_MT000040AssignedEntity();
            objPerformerAssignEntPrescriber = CreateAssignedEntity(dtPrescriber, dtOrganization);


            // The array has two fixed slots: slot 0 for the prescriber entity and slot 1 for the
            // office provider. Either slot stays null when its data is missing.
            POCD_MT000040Performer1[] objServiceEventPerformerArray = new POCD_MT000040Performer1[2];
            if (objPerformerAssignEntPrescriber != null)
            {
                objServiceEventPerformerArray[0] = new POCD_MT000040Performer1();
                objServiceEventPerformerArray = CreatePerformer1(objPerformerAssignEntPrescriber, 0, objServiceEventPerformerArray);
            }

            #region Multiple Care Team HL7

            DataTable dtOfficeProvider = new DataTable();

            // The care team is fetched with the Prt_CPID halves, the Prt_PatientID and the
            // FromDate and ToDate members, so Prt_CPID must be at least six characters long.
            dtOfficeProvider = objAPI.GetCareTeam(Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), Prt_PatientID, FromDate, ToDate);

            // The table is narrowed to office-contact rows only when some exist; otherwise all
            // care-team rows are kept, and the office performer is built from them.
            if (dtOfficeProvider.Columns.Contains("Ctp_OtherProviderDescription"))
            {
                DataRow[] dtrow = dtOfficeProvider.Select("Ctp_OtherProviderDescription='Office Contact Information'");
                if (dtrow != null && dtrow.Length > 0)
                {
                    dtOfficeProvider = dtrow.CopyToDataTable();
                }
            }

            if (dtOfficeProvider != null && dtOfficeProvider.Rows.Count > 0)
            {
                // The office performer's entity is built from the selected rows with the
                // organization table, and is placed in slot 1 by CreatePerformer1.
                objPerformerAssignEntOfficeProv = CreateAssignedOfficeProvEntity(dtOfficeProvider, dtOrganization);
                objServiceEventPerformerArray[1] = new POCD_MT000040Performer1();
                objServiceEventPerformerArray = CreatePerformer1(objPerformerAssignEntOfficeProv, 1, objServiceEventPerformerArray);
            }
            #endregion

            IVL_TS objServEffectiveTime = null;

            // The service period comes from the first prescriber row's active_date and end_date.
            // With no rows, empty strings are passed and CreateEffectiveTimeWithHigh decides the
            // result.
            if (dtPrescriber.Rows.Count > 0)
                objServEffectiveTime = CreateEffectiveTimeWithHigh(dtPrescriber.Rows[0]["active_date"].ToString(), dtPrescriber.Rows[0]["end_date"].ToString(), true);
            else
                objServEffectiveTime = CreateEffectiveTimeWithHigh(string.Empty, string.Empty, true);


            POCD_MT000040ServiceEvent serviceEvent = new POCD_MT000040ServiceEvent();
            // The class code is always PCPR, and the two-slot performer array is attached whether
            // or not both slots are filled.
            serviceEvent.classCode = CDACommon.CCDCDAClassCode.PCPR.ToString();
            serviceEvent.performer = objServiceEventPerformerArray;
            serviceEvent.effectiveTime = objServEffectiveTime;

            return serviceEvent;
        }
        /// <summary>
        /// Function to create performer1
        /// </summary>
        /// <param name="objSEPAssignedEntity"></param>
        /// <param name="i"></param>
        /// <param name="objServiceEventPerformer"></param>
        /// <returns></returns>
        public POCD_MT000040Performer1[] CreatePerformer1(POCD_MT000040AssignedEntity objSEPAssignedEntity, int i, POCD_MT000040Performer1[] objServiceEventPerformer)
        {
            // Replaces slot i of the caller's array with a performer of type PRF, so i must be 0
            // or 1 for the two-slot array built in CreateServiceEvent.
            objServiceEventPerformer[i] = new POCD_MT000040Performer1();
            objServiceEventPerformer[i].assignedEntity = objSEPAssignedEntity;
            objServiceEventPerformer[i].typeCode = x_ServiceEventPerformer.PRF;
            II[] objOID = new II[i + 1];
            objOID[i] = CreateID("1.3.6.1.4.1.19376.1.5.3.1.2.3", string.Empty);
            objServiceEventPerformer[i].templateId = objOID;

            return objServiceEventPerformer;
        }

        /// <summary>
        /// Function to create performer2
        /// </summary>
        /// <param name="objSEPAssignedEntity"></param>
        /// <returns></returns>
        public POCD_MT000040Performer2[] CreatePerformer2(POCD_MT000040AssignedEntity objSEPAssignedEntity)
        {
            // Always returns a one-element array whose performer has type PRF and wraps the given
            // entity, even when that entity is null.
            POCD_MT000040Performer2[] objServiceEventPerformer = new POCD_MT000040Performer2[1];
            objServiceEventPerformer[0] = new POCD_MT000040Performer2();
            objServiceEventPerformer[0].assignedEntity = objSEPAssignedEntity;
            objServiceEventPerformer[0].typeCode = ParticipationPhysicalPerformer.PRF;

            return objServiceEventPerformer;
        }
        #endregion
    }
}
