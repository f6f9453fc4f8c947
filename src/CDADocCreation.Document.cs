/*
 * Builds a CDA clinical document object for one patient, either a referral note or an episode
 * summary, chosen by the API helper's referral flag. CreateClinicalDocument fetches provider,
 * organization, care team and next-of-kin data through one CDAApIMethods instance and stores
 * several of those results on this partial class. It then calls header and body builders and
 * copies each non-null part onto a single POCD_MT000040ClinicalDocument. The body comes from
 * CreateComponent2, which wraps CreateStructuredBody, which wraps CreateComponent3. Smaller
 * helpers build coded values that fall back to an "NA" null flavor, map section titles to
 * inclusion flags, and count enabled CCD preferences.
 */
using CCD;
using CCD.DAL;
using System;
using System.Web;
using System.Data;

using System.Linq;

namespace CCD
{
    public partial class CDADocCreation
    {
        /// <summary>
        /// Returns the document as an object paired with the API helper's IsError flag, so the
        /// caller gets a document even when a fetch reported an error. CPID must have at least six
        /// characters, because its first and second three-character groups are passed separately. A
        /// shorter value makes Substring throw before any part is built.
        /// </summary>
        public Tuple<object, bool> CreateClinicalDocument(string PATID, string CPID, string PROVIDERID, string PATNAME, string HOSPITALID, string VISITID,
                                            string SummaryPurpose, DataTable dtFinaldata, DateTime StartDate, DateTime EndDate, string ccdGenFrom, string CreatedBy, bool IsFreetextData)
        {
            // Create object of API methods class
            CDAApIMethods objcdaAPI = new CDAApIMethods(prt_ConnectionString, this.Prt_Mode, ccdGenFrom, Convert.ToString(StartDate), Convert.ToString(EndDate), prt_ChartID, prt_ChartDate, CreatedBy);
            // Create object of primary class for merging CCD
            POCD_MT000040ClinicalDocument objMergeClinicalDocument = new POCD_MT000040ClinicalDocument();
            // The free-text flag is written before any section is built, so section builders that
            // read it see this call's value.
            FreeText.prt_FreeText = IsFreetextData;
            //API METHODS for Cda treatment - health care, provider , organisation
            DataTable DTDOCTORS = objcdaAPI.FetchProviderInformation(PROVIDERID, CPID.Substring(0, 3), CPID.Substring(3, 3));
            // These instance fields are set before any builder runs. Prt_CPID is read back later
            // for the next-of-kin query, and ProviderDT for the informant, so moving these lines
            // below those uses would change what those steps see.
            FromDate = StartDate;
            ToDate = EndDate;
            this.Prt_PatientID = PATID;
            this.Prt_ProviderID = PROVIDERID;
            this.Prt_CPID = CPID;
            objcdaAPI.prt_PatientID = PATID;
            objcdaAPI.prt_ProvID = PROVIDERID;
            // Every later referral branch in this method tests objcdaAPI.prt_IsRefferalCCD, so
            // this copy decides the document kind.
            objcdaAPI.prt_IsRefferalCCD = this.ISReferalCCD;
            ProviderDT = DTDOCTORS;
            prt_CreatedBy = CreatedBy;
            DataTable dtOrganization = objcdaAPI.FetchOrganizationDetails(CPID);
            HospitalDT = dtOrganization;
            // The care team table is only used as a gate. Either it or the provider table must
            // pass CheckDataTable for a data enterer, legal authenticator or informant to be
            // added.
            PortalProv = objcdaAPI.GetCareTeam(CPID.Substring(0, 3), CPID.Substring(3, 3), PATID, FromDate, ToDate);
            #region CDA Generation Methods

            // Prt_Extension holds today's date as yyyy-MM-dd text, whatever StartDate and EndDate
            // are.
            this.Prt_Extension = DateTime.Today.ToString("yyyy-MM-dd");
            CE codtype = new CE();
            // The document type code is a LOINC code: "Referral Note" for referrals,
            // "SUMMARIZATION OF EPISODE NOTE" otherwise.
            if (objcdaAPI.prt_IsRefferalCCD)
            {
                codtype = this.CreateCodeCE("57133-1",
                CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC),
                 "Referral Note",
                CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
            }
            else
            {
                codtype = this.CreateCodeCE("34133-9",
                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC),
                 "SUMMARIZATION OF EPISODE NOTE",
                 CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
            }
            // codtype for document.
            // Creating II for ID element of clinical document
            II idtype = new II();
            // With provider rows, the ID root is the prefix plus a dot and the first row's NPI;
            // without them it is the bare prefix. The extension joins EP_CCD_, the patient name,
            // the current year and the month name, which is always in English because of the en-US
            // culture. For example, PATNAME "PAT1" in the third month gives
            // "EP_CCD_PAT1_<year>-March".
            if (DTDOCTORS != null && DTDOCTORS.Rows.Count > 0)
            {
                idtype = this.CreateID("2.16.840.1.113883.3." + DTDOCTORS.Rows[0]["NPI"].ToString(), "EP_CCD_" + PATNAME + "_" + DateTime.Now.Year + "-" + DateTime.Now.AddMonths(0).ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
            }
            else
            {
                idtype = this.CreateID("2.16.840.1.113883.3" + string.Empty, "EP_CCD_" + PATNAME + "_" + DateTime.Now.Year + "-" + DateTime.Now.AddMonths(0).ToString("MMMM", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
            }
            // typeid for document.
            POCD_MT000040InfrastructureRoottypeId typeID = new POCD_MT000040InfrastructureRoottypeId();
            // The type ID root and extension come from constants on CDACommon, so the same value
            // is used for both document kinds.
            typeID = this.CreateTypeID(CDACommon.POCD_MT000040InfrastructureRoottypeIdRoot,
                CDACommon.POCD_MT000040InfrastructureRoottypeIdExtension);
            //effectivetime for document.
            TS EffectiveTimeOfTheDocumentTS = new TS();
            // The effective time is FetchCurrentDate's text with the fixed suffix "+0500"
            // appended. The legal authenticator's time uses the same date without the suffix.
            EffectiveTimeOfTheDocumentTS = this.CreateDateTime(this.FetchCurrentDate() + "+0500");
            //confidentialityCode
            CE confidentialityCode = new CE();
            // The confidentiality code is always "N" (display "Normal"); no input changes it.
            confidentialityCode = this.CreateCodeCE("N", "2.16.840.1.113883.5.25",
                "Normal", "Confidentiality", null, null, null);
            // Both kinds use four template IDs. The first two roots are the same for both; the
            // last two differ by kind. Each root appears twice, once with Aug2015 as the extension
            // and once with no extension.
            II[] templateId = null;
            // templateidarray
            if (objcdaAPI.prt_IsRefferalCCD)
            {
                templateId = new II[4];
            }
            else
            {
                templateId = new II[4];
            }
            if (objcdaAPI.prt_IsRefferalCCD == false)
            {
                templateId[0] = new II();
                templateId[0] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.1", Aug2015, string.Empty);
                templateId[1] = new II();
                templateId[1] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.1", string.Empty, string.Empty);
                templateId[2] = new II();
                templateId[2] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.2", Aug2015, string.Empty);
                templateId[3] = new II();
                templateId[3] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.2", string.Empty, string.Empty);
            }
            if (objcdaAPI.prt_IsRefferalCCD == true)
            {
                templateId[0] = new II();
                templateId[0] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.1", Aug2015, string.Empty);
                templateId[1] = new II();
                templateId[1] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.1", string.Empty, string.Empty);
                templateId[2] = new II();
                templateId[2] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.14", Aug2015, string.Empty);
                templateId[3] = new II();
                templateId[3] = this.CreateArrID("2.16.840.1.113883.10.20.22.1.14", string.Empty, string.Empty);
            }
            // title of document
            ST titlDocu = new ST();
            // The title is the first organization row's mh_name. It falls back to "Continuity of
            // Care Document" when the table fails CheckDataTable or the name is empty.
            string titls = string.Empty;
            if (CDACommon.CheckDataTable(dtOrganization))
                titls = dtOrganization.Rows[0]["mh_name"].ToString();
            if (!string.IsNullOrEmpty(titls))
                titlDocu = this.CreateTitle(titls);
            else
                titlDocu = this.CreateTitle("Continuity of Care Document");
            //languagecode
            CS objLang = new CS();
            // Only the code is set, so the language code comes out as "en-US" with no code system.
            objLang = this.CreateCodeCS("en-US", string.Empty, string.Empty, string.Empty, null, null, null);
            #region CDADocumentHeader
            // The author is built without a guard, so CreateAuthor receives the provider table
            // even when it is empty or null.
            POCD_MT000040Author[] author = this.CreateAuthor(DTDOCTORS, dtOrganization);

            // The data enterer is added only when the builder returns non-null, so a null result
            // leaves the property unset.
            if (CDACommon.CheckDataTable(DTDOCTORS) || CDACommon.CheckDataTable(PortalProv))
            {
                POCD_MT000040DataEnterer enterer = new POCD_MT000040DataEnterer();
                enterer = this.CreateDataEnterer(DTDOCTORS, dtOrganization);
                if (enterer != null)
                    objMergeClinicalDocument.dataEnterer = enterer;
            }
            POCD_MT000040Custodian cust = new POCD_MT000040Custodian();

            // The custodian is built from the organization table alone.
            cust = this.CreateCustodian(dtOrganization);

            // A one-slot recipient array is always allocated. It is filled only for referrals, and
            // the merge step attaches it only for referrals, so summaries carry no information
            // recipient.
            POCD_MT000040InformationRecipient[] informRecipient = new POCD_MT000040InformationRecipient[1];
            if (objcdaAPI.prt_IsRefferalCCD) 
            {
                informRecipient[0] = new POCD_MT000040InformationRecipient();
                POCD_MT000040IntendedRecipient recip = new POCD_MT000040IntendedRecipient();
                recip.informationRecipient = this.CreateInformationRecipient();
                recip.receivedOrganization = this.CreateReceivedOrganization();
                informRecipient[0].intendedRecipient = recip;
            }

            // The realm code is a one-element array holding "US".
            CS[] realmcod = this.CreateCodearrCS("US", string.Empty, string.Empty, string.Empty, null, null, null);

            POCD_MT000040Component1 componentOf = new POCD_MT000040Component1();
            // The component-of builder receives the same FromDate and ToDate stored above, plus
            // the API object for any further lookups.
            componentOf = this.CreateComponentOF(DTDOCTORS, dtOrganization, PATID, CPID, FromDate, ToDate, objcdaAPI);
            // documentationOf is assigned here rather than in the merge region below, and only
            // when the builder returns an array.
            POCD_MT000040DocumentationOf[] documentOf = CreateDocumentOF(DTDOCTORS, dtOrganization, objcdaAPI);
            if (documentOf != null)
                objMergeClinicalDocument.documentationOf = documentOf;
            // The record target is built from the patient and practice IDs and the organization
            // table.
            POCD_MT000040RecordTarget[] patientrole = this.CreatePatient(PATID, CPID, dtOrganization, objcdaAPI);

            if (CDACommon.CheckDataTable(DTDOCTORS) || CDACommon.CheckDataTable(PortalProv))
            {
                // The legal authenticator is guarded by the same provider or care team check as
                // the data enterer.
                POCD_MT000040LegalAuthenticator LegalAuthenticator = new POCD_MT000040LegalAuthenticator();
                LegalAuthenticator = CreateLegalAuthenticator(DTDOCTORS, dtOrganization);
                if (LegalAuthenticator != null)
                    objMergeClinicalDocument.legalAuthenticator = LegalAuthenticator;
            }
            // Room for 10 next-of-kin rows, grown when the query returns more. Slots past the row
            // count stay null and are still assigned to the document below.
            POCD_MT000040Participant1[] participant = new POCD_MT000040Participant1[10];
            // The next-of-kin query uses the first three characters of Prt_CPID, which was set
            // from CPID above.
            DataTable dtNextOfKin = objcdaAPI.FetchNextofKinInformation(PATID, string.Empty, Prt_CPID.Substring(0, 3));
            if (dtNextOfKin != null && dtNextOfKin.Rows.Count > 0)
            {
                // The array only grows. With twelve rows it is resized to twelve; with fewer than
                // ten it keeps ten slots.
                if (dtNextOfKin.Rows.Count > participant.Length)
                    Array.Resize(ref participant, dtNextOfKin.Rows.Count);
                for (int j = 0; j < dtNextOfKin.Rows.Count; j++)
                {
                    participant[j] = new POCD_MT000040Participant1();
                    DataRow[] rows = null;
                    rows = new DataRow[1];
                    // Each row is copied into its own single-row DataTable, so
                    // CreateParticipantAssignedEntity sees one contact at a time. For example,
                    // three rows fill slots 0 to 2, each from one row.
                    rows[0] = dtNextOfKin.Rows[j];
                    System.Data.DataTable table = new System.Data.DataTable();
                    if (rows.Length != 0)
                    {
                        table = rows.CopyToDataTable();
                        participant[j].associatedEntity = this.CreateParticipantAssignedEntity(table);
                        // Every next-of-kin participant gets typeCode "IND".
                        participant[j].typeCode = "IND";

                    }
                }
            }
            POCD_MT000040Component2 component2 = new POCD_MT000040Component2();
            // The body receives dtFinaldata as its section table, along with the visit ID and
            // summary purpose, which no header builder uses.
            component2 = this.CreateComponent2(dtOrganization, DTDOCTORS,
           PATID, PROVIDERID, CPID, VISITID, SummaryPurpose, dtFinaldata,
                objcdaAPI);
            #endregion
            #region MergeCCDDocument
            // Each part is copied only when it is non-null, so a builder that returns null leaves
            // that document property unset rather than overwriting it.
            if (codtype != null)
                objMergeClinicalDocument.code = codtype;
            if (idtype != null)
                objMergeClinicalDocument.id = idtype;
            if (typeID != null)
                objMergeClinicalDocument.typeId = typeID;


            if (EffectiveTimeOfTheDocumentTS != null)
                objMergeClinicalDocument.effectiveTime = EffectiveTimeOfTheDocumentTS;
            if (confidentialityCode != null)
                objMergeClinicalDocument.confidentialityCode = confidentialityCode;
            if (templateId != null)
                objMergeClinicalDocument.templateId = templateId;
            if (titlDocu != null)
                objMergeClinicalDocument.title = titlDocu;
            if (objLang != null)
                objMergeClinicalDocument.languageCode = objLang;
            if (patientrole != null)
                objMergeClinicalDocument.recordTarget = patientrole;
            if (author != null)
                objMergeClinicalDocument.author = author;
            if (cust != null)
                objMergeClinicalDocument.custodian = cust;
            // informRecipient is never null here; the referral test is what keeps the empty
            // one-slot array off summary documents.
            if (objcdaAPI.prt_IsRefferalCCD) 
            {
                if (informRecipient != null)
                {
                    objMergeClinicalDocument.informationRecipient = informRecipient;
                }
            }
            if (realmcod != null)
                objMergeClinicalDocument.realmCode = realmcod;
            // participant is always non-null, so the array, including any trailing null slots, is
            // always attached.
            if (participant != null)
                objMergeClinicalDocument.participant = participant;
            if (componentOf != null)
                objMergeClinicalDocument.componentOf = componentOf;

            if (CDACommon.CheckDataTable(DTDOCTORS) || CDACommon.CheckDataTable(PortalProv))
            {
                // The informant reads this.ProviderDT, which holds the same table as DTDOCTORS
                // because of the assignment near the top.
                objMergeClinicalDocument.informant = this.CreateInformant(this.ProviderDT, dtOrganization, PATID, objcdaAPI);
            }
            if (component2 != null)
                objMergeClinicalDocument.component = component2;
            // The class and mood codes are set last and without conditions, so every document is
            // DOCCLIN with mood EVN.
            objMergeClinicalDocument.classCode = ActClinicalDocument.DOCCLIN;
            objMergeClinicalDocument.moodCode = CDACommon.CCDCDAMoodCode.EVN.ToString();
            #endregion
            #endregion
            // IsError comes from the API helper after all fetches and builders have run, so it
            // reflects any error they reported during this call.
            return new Tuple<Object, bool>(objMergeClinicalDocument, objcdaAPI.IsError);
        }
        #region LegalAuth
        /// <summary>
        /// Builds the legal authenticator with the current date as signing time, signature code
        /// "S", typeCode "LA" and contextControlCode "OP". The assigned entity comes from
        /// CreateAssignedEntity with the prescriber and organization tables. It always returns a
        /// new object, so the caller's null check never skips it.
        /// </summary>
        public POCD_MT000040LegalAuthenticator CreateLegalAuthenticator(DataTable dtPrescriber, DataTable dtOrganization)
        {

            TS signaturetime = new TS();
            signaturetime = this.CreateDateTime(this.FetchCurrentDate());

            CS signaturecode = new CS();
            signaturecode = this.CreateCodeCS("S", string.Empty, string.Empty, string.Empty, null, null, null);

            POCD_MT000040LegalAuthenticator objLegalAuth = new POCD_MT000040LegalAuthenticator();
            objLegalAuth.time = signaturetime;
            objLegalAuth.signatureCode = signaturecode;
            objLegalAuth.assignedEntity = this.CreateAssignedEntity(dtPrescriber, dtOrganization);
            objLegalAuth.contextControlCode = "OP";
            objLegalAuth.typeCode = "LA";

            return objLegalAuth;
        }
        #endregion
        #region CreatePrimaryClasses
        /// <summary>
        /// Builds a CS by copying only the non-empty strings and non-null objects given. For
        /// example, ("US", "", "", "", null, null, null) yields a code of "US" and nothing else.
        /// </summary>
        public CS CreateCodeCS(string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation)
        {
            CS objCodeCE = new CS();


            if (!string.IsNullOrEmpty(strCode))
            {
                objCodeCE.code = strCode;
            }
            if (!string.IsNullOrEmpty(strCodeSys))
            {
                objCodeCE.codeSystem = strCodeSys;
            }
            if (!string.IsNullOrEmpty(strDispName))
            {
                objCodeCE.displayName = strDispName;
            }
            if (!string.IsNullOrEmpty(strCodesysName))
            {
                objCodeCE.codeSystemName = strCodesysName;
            }
            if (objOriginalText != null)
            {
                objCodeCE.originalText = objOriginalText;
            }
            if (objQualifier != null)
            {
                objCodeCE.qualifier = objQualifier;
            }
            if (translation != null)
            {
                objCodeCE.translation = translation;
            }
            // The "NA" null flavor is set only when every input is empty or null. Any single
            // supplied value, even just a display name, suppresses it.
            if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys) && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName) &&
               objOriginalText == null && objQualifier == null && translation == null)
            {
                objCodeCE.nullFlavor = "NA";
            }
            return objCodeCE;
        }
        /// <summary>
        /// Has the same body as CreateCodeCS: it sets the supplied parts and adds the "NA" null
        /// flavor only when every input is empty or null.
        /// </summary>
        public CS CreateCodeCSWithNA(string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation)
        {
            CS objCodeCE = new CS();


            if (!string.IsNullOrEmpty(strCode))
            {
                objCodeCE.code = strCode;
            }
            if (!string.IsNullOrEmpty(strCodeSys))
            {
                objCodeCE.codeSystem = strCodeSys;
            }
            if (!string.IsNullOrEmpty(strDispName))
            {
                objCodeCE.displayName = strDispName;
            }
            if (!string.IsNullOrEmpty(strCodesysName))
            {
                objCodeCE.codeSystemName = strCodesysName;
            }
            if (objOriginalText != null)
            {
                objCodeCE.originalText = objOriginalText;
            }
            if (objQualifier != null)
            {
                objCodeCE.qualifier = objQualifier;
            }
            if (translation != null)
            {
                objCodeCE.translation = translation;
            }
            if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys) && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName) &&
               objOriginalText == null && objQualifier == null && translation == null)
            {
                objCodeCE.nullFlavor = "NA";
            }
            return objCodeCE;
        }
        /// <summary>
        /// Follows the same rules as CreateCodeCS but wraps the result in a new one-element array.
        /// It never returns null or an empty array, which is why the realm code is always attached.
        /// </summary>
        public CS[] CreateCodearrCS(string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation)
        {
            CS[] objCodeCE = new CS[1];
            objCodeCE[0] = new CS();

            if (!string.IsNullOrEmpty(strCode))
            {
                objCodeCE[0].code = strCode;
            }
            if (!string.IsNullOrEmpty(strCodeSys))
            {
                objCodeCE[0].codeSystem = strCodeSys;
            }
            if (!string.IsNullOrEmpty(strDispName))
            {
                objCodeCE[0].displayName = strDispName;
            }
            if (!string.IsNullOrEmpty(strCodesysName))
            {
                objCodeCE[0].codeSystemName = strCodesysName;
            }
            if (objOriginalText != null)
            {
                objCodeCE[0].originalText = objOriginalText;
            }
            if (objQualifier != null)
            {
                objCodeCE[0].qualifier = objQualifier;
            }
            if (translation != null)
            {
                objCodeCE[0].translation = translation;
            }
            if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys) && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName) &&
               objOriginalText == null && objQualifier == null && translation == null)
            {
                objCodeCE[0].nullFlavor = "NA";
            }
            return objCodeCE;
        }
        #endregion

        /// <summary>
        /// Wraps the structured body in a component with typeCode COMP and context conduction
        /// enabled. All section content comes from CreateStructuredBody, which passes the section
        /// table and the API object on to CreateComponent3.
        /// </summary>
        public POCD_MT000040Component2 CreateComponent2(DataTable dtOrganization, DataTable dtPrescriber, string PATID, string PROVIDERID, string CPID, string VISITID, string SummaryPurpose, DataTable dtSection, CDAApIMethods objAPI)
        {
            POCD_MT000040StructuredBody objBody = new POCD_MT000040StructuredBody();
            objBody = this.CreateStructuredBody(dtOrganization, dtPrescriber, PATID, PROVIDERID, CPID, VISITID, SummaryPurpose, dtSection, objAPI);
            POCD_MT000040Component2 objComp = new POCD_MT000040Component2();
            objComp.Item = objBody;
            objComp.typeCode = ActRelationshipHasComponent.COMP;
            objComp.contextConductionInd = true;
            return objComp;
        }
        /// <summary>
        /// Puts the section components returned by CreateComponent3 into a body with mood EVN and
        /// class DOCBODY. Whatever CreateComponent3 returns, including null, is assigned as-is.
        /// </summary>
        public POCD_MT000040StructuredBody CreateStructuredBody(DataTable dtOrganization, DataTable dtPrescriber, string PATID, string PROVIDERID, string CPID, string VISITID, string SummaryPurpose, DataTable dtSection, CDAApIMethods objAPI)
        {
            POCD_MT000040Component3[] objbody = this.CreateComponent3(dtOrganization, dtPrescriber, PATID, PROVIDERID, CPID, VISITID, SummaryPurpose, dtSection, objAPI);
            POCD_MT000040StructuredBody objStBody = new POCD_MT000040StructuredBody();
            objStBody.component = objbody;
            objStBody.moodCode = CDACommon.CCDCDAMoodCode.EVN.ToString();
            objStBody.classCode = CDACommon.CCDCDAClassCode.DOCBODY.ToString();
            return objStBody;
        }

        /// <summary>
        /// Sets one inclusion flag per matching section title when IsTrue is exactly "1". Except
        /// for clinical notes, flags are only ever set to true here, so a flag set by an earlier
        /// call stays true even if a later title for that section has IsTrue "0".
        /// </summary>
        private void SetClientRightWiseProp(string strTitle, string IsTrue)
        {
            if (!string.IsNullOrEmpty(strTitle))
            {
                // Some titles are compared with the enum member's ToString, others with
                // GetccdStringValue. A title only matches if it has the form used on its own line.
                if (strTitle == CCD.Medication.ToString() && IsTrue == "1")
                {
                    this.IsMedication = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.ProblemList) && IsTrue == "1")
                {
                    this.IsProblemList = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.VitalSign) && IsTrue == "1")
                {
                    this.IsVitalSign = true;
                }
                if (strTitle == CCD.Immunization.ToString() && IsTrue == "1")
                {
                    this.IsImmunization = true;
                }
                if (strTitle == CCD.Allergy.ToString() && IsTrue == "1")
                {
                    this.IsAllergy = true;
                }
                // Three flags accept either of two titles: social history (social history or
                // smoking status), plan of care (care plan or plan of treatment) and cognitive
                // status (mental or cognitive status).
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.SocialHistory) && IsTrue == "1" ||
                    strTitle == ExtensionClassccd.GetccdStringValue(CCD.SmokingStatusandTobaccoUse) && IsTrue == "1")
                {
                    this.IsSocialHistory = true;
                }
                if (strTitle == CCD.Results.ToString() && IsTrue == "1")
                {
                    this.IsLab = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.FunctionalStatus) && IsTrue == "1")
                {
                    this.IsFunctionalStatus = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.ChiefComplaint) && IsTrue == "1")
                {
                    this.IsChiefComplaint = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.CarePlan) && IsTrue == "1" ||
                    strTitle == ExtensionClassccd.GetccdStringValue(CCD.PlanofTreatment) && IsTrue == "1")
                {
                    this.IsPlanofCare = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.EncounterDiagnosis) && IsTrue == "1")
                {
                    this.IsEncounter = true;
                }
                if (strTitle == CCD.Procedures.ToString() && IsTrue == "1")
                {
                    this.IsProcedures = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.ClinicalInstructions) && IsTrue == "1")
                {
                    this.IsInstruction = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.ReasonforReferral) && IsTrue == "1")
                {
                    this.IsReasonforReferral = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.FutureAppointments) && IsTrue == "1")
                {
                    this.IsFutureAppointment = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.FutureScheduledTests) && IsTrue == "1")
                {
                    this.IsFutureScheduledTest = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.MedicationsAdministered) && IsTrue == "1")
                {
                    this.IsMedAdminister = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.PatientDecisionAids) && IsTrue == "1")
                {
                    this.IsPatDecAids = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.DiagnosticTestsPending) && IsTrue == "1")
                {
                    this.IsDiagnosticTest = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.MentalStatus) && IsTrue == "1" ||
                    strTitle == ExtensionClassccd.GetccdStringValue(CCD.CognitiveStatus) && IsTrue == "1")
                {
                    this.IsCognitiveStatus = true;
                }
                if (strTitle == CCD.Goals.ToString() && IsTrue == "1")
                {
                    this.IsGoals = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.HealthConcerns) && IsTrue == "1")
                {
                    this.IsHealthConcerns = true;
                }
                if (strTitle == CCD.Assessments.ToString() && IsTrue == "1")
                {
                    this.IsAssessment = true;
                }
                if (strTitle == CCD.UDI.ToString() && IsTrue == "1")
                {
                    this.ISUDI = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.LaboratoryTests) && IsTrue == "1")
                {
                    this.IsLabTest = true;
                }
                if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.DiagnosticImagineReport) && IsTrue == "1")
                {
                    this.IsDiagImgReport = true;
                }
                // The clinical notes flag is only handled when Prt_Mode is not the Referral XML
                // type; in referral mode a clinical notes title leaves the flag unchanged.
                if (Prt_Mode != CDACommon.XMLType.Referral.ToString())
                {
                    if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.ClinicalNotes))
                    {
                        // This is the only flag that can be set back to false. A clinical notes
                        // title with any value other than "1" clears it.
                        if (strTitle == ExtensionClassccd.GetccdStringValue(CCD.ClinicalNotes) && IsTrue == "1")                    
                        this.IsClinicalNotes = true;                    
                        else
                            this.IsClinicalNotes = false;                    
                    }
                }
            }
        }

        /// <summary>
        /// Counts the rows in dt that are switched on ("1") in the CCD preference group and returns
        /// 0 when none match. A null dt throws on Select.
        /// </summary>
        public int GetCount(DataTable dt)
        {
            DataRow[] dr = null;
            int value = 0;
            // The filter is a DataTable expression over the User_PrefValueChar and Pre_grp_title
            // columns, so both columns must exist in dt or Select throws.
            dr = dt.Select("User_PrefValueChar = '1' and Pre_grp_title = 'CCD'");
            if (dr.Length != 0)
            {
                // The matching rows are also stored in the shared dtcnt field. When nothing
                // matches, the field keeps whatever an earlier call left in it.
                dtcnt = dr.CopyToDataTable();
                if (dtcnt != null && dtcnt.Rows.Count > 0)
                {
                    value = dtcnt.Rows.Count;
                }
            }
            return value;
        }
    }
}
