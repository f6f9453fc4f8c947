/*
 * Builds the patient parts of a CDA document from database rows and turns them into HL7 data
 * types. CreatePatient fetches one patient row through CDAApIMethods and reads only its first row.
 * From it, it builds telecoms, ids, addresses, gender, birth time, names, marital status, race,
 * ethnicity and language, then wraps them in a patient role inside a one-element record-target
 * array. Several small factories (CreateCodeCE, CreateArrID, CreateDateTime, CreateID) copy only
 * non-empty inputs, and most of them set a nullFlavor when nothing was copied. The provider and
 * next-of-kin builders read the first row of their tables, clean up a phone number, build a WP
 * address and hand the parts to lower-level overloads. CreatePatient also writes shared state: the
 * fetched table goes to PatientDT and the age text to CDACommon.Prt_Age, while the race and
 * ethnicity lookups read Prt_CPID.
 */
using System;
using System.Linq;
using System.Data;

using CCD.DAL;

namespace CCD
{
    /// <summary>
    /// Class has the common methods to create patient information
    /// </summary>
    public partial class CDADocCreation
    {
        #region "Common functions for all CCD Sections"

        #region "Patient Role function"

        /// <summary>
        /// Method to create patient
        /// </summary>
        /// <returns></returns>
        public POCD_MT000040RecordTarget[] CreatePatient(string PATID, string CPID, DataTable dtOrganization, CDAApIMethods objAPI)
        {
            // Single-slot result. Its element is assigned only at the very end of the try block,
            // so an exception anywhere before that leaves the returned array holding one null
            // element after the error is logged.
            POCD_MT000040RecordTarget[] arrRecordTarget = new POCD_MT000040RecordTarget[1];

            try
            {
                #region  "Code to Add PatientRole Information"

                // CPID is split into characters 0–2 and 3–5; a CPID shorter than six characters
                // makes Substring throw, which lands in the catch below. Every later read of this
                // table uses only Rows[0].
                DataTable dtbl = objAPI.FetchPatientInformation(PATID, CPID.Substring(0, 3), CPID.Substring(3,3));
                // Keeps the fetched table on the instance member PatientDT before any emptiness
                // check, so an empty or null result is stored as well.
                PatientDT = dtbl;

                // Create root object
                POCD_MT000040Patient patient = new POCD_MT000040Patient();

                if (objAPI.IsError)
                { }

                // strPhone is reused in turn for phone2, phone1, phone3 and the all-zero fallback;
                // each block overwrites it before reading it.
                string strPhone = string.Empty;
                string strMpt_Pat_Phone1 = string.Empty;
                string strphone1_Type = string.Empty;
                string strphone2_Type = string.Empty;
                string strphone3_Type = string.Empty;
                // Fixed slots: 0 holds phone2, 1 phone1, 2 phone3 and 3 the e-mail address. A slot
                // whose source is missing or rejected stays null, and the array is passed on with
                // those null entries.
                TEL[] patTel = new TEL[4];

                // When CheckDataTable rejects the table, all phone and e-mail handling is skipped
                // and the four slots stay null.
                if (CDACommon.CheckDataTable(dtbl))
                {
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone2"].ToString()))
                    {
                        // Dashes become spaces and then every space is removed, so '123-456 7890'
                        // turns into '1234567890'.
                        strPhone = dtbl.Rows[0]["mpt_pat_phone2"].ToString().Replace('-', ' ').Replace(" ", "");

                        // Only a ten-digit result is formatted by CDACommon.CreateTelephone;
                        // phone2 of any other length is kept as the bare digit string, so '12-345'
                        // becomes the value '12345'.
                        if (strPhone.Length == 10)
                            strPhone = CDACommon.CreateTelephone(strPhone);

                        // The type text is mapped by GetCommunicationTypeCode and stripped of
                        // spaces so it can serve as the single TEL use code.
                        strphone2_Type = CDACommon.GetCommunicationTypeCode(dtbl.Rows[0]["mpt_pat_phone2_type"].ToString());
                        strphone2_Type = strphone2_Type.Replace(" ", "");
                        patTel[0] = new TEL();

                        // A phone2 made only of dashes and spaces, such as '- -', cleans up to an
                        // empty string and gets nullFlavor NI instead of a value.
                        if (!string.IsNullOrEmpty(strPhone))
                        {
                            patTel[0].value = strPhone;
                            patTel[0].use = new string[] { strphone2_Type.Replace(" ", "") };
                        }
                        else
                        {
                            patTel[0].nullFlavor = "NI";
                        }
                    }

                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone1"].ToString()))
                    {
                        strMpt_Pat_Phone1 = dtbl.Rows[0]["mpt_pat_phone1"].ToString().Replace('-', ' ').Replace(" ", "");
                        strphone1_Type = CDACommon.GetCommunicationTypeCode(dtbl.Rows[0]["mpt_pat_phone1_type"].ToString());
                        strphone1_Type = strphone1_Type.Replace(" ", "");

                        // Phone1 is kept only when its length after removing dashes and spaces is
                        // exactly 10; any other length leaves slot 1 null, unlike phone2, which is
                        // kept at any length.
                        if (strMpt_Pat_Phone1.Length == 10)
                        {
                            // If CreateTelephone returns an empty string for the ten digits, slot
                            // 1 is still created but carries nullFlavor NI.
                            strPhone = CDACommon.CreateTelephone(strMpt_Pat_Phone1);
                            patTel[1] = new TEL();

                            if (!string.IsNullOrEmpty(strPhone))
                            {
                                patTel[1].value = strPhone;
                                patTel[1].use = new string[] { strphone1_Type.Replace(" ", "") };
                            }
                            else
                            {
                                patTel[1].nullFlavor = "NI";
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone3"].ToString()))
                    {
                        strphone3_Type = CDACommon.GetCommunicationTypeCode(dtbl.Rows[0]["mpt_pat_phone3_type"].ToString());
                        // Phone3 follows the phone1 rules: only a ten-digit number creates slot 2,
                        // and any other length leaves that slot null.
                        strPhone = dtbl.Rows[0]["mpt_pat_phone3"].ToString().Replace('-', ' ').Replace(" ", "");
                        strphone3_Type = strphone3_Type.Replace(" ", "");

                        if (strPhone.Length == 10)
                        {
                            strPhone = CDACommon.CreateTelephone(strPhone);
                            patTel[2] = new TEL();

                            if (!string.IsNullOrEmpty(strPhone))
                            {
                                patTel[2].value = strPhone;
                                patTel[2].use = new string[] { strphone3_Type.Replace(" ", "") };
                            }
                            else
                            {
                                patTel[2].nullFlavor = "NI";
                            }
                        }
                    }

                    ///Email_address
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["Email"].ToString()))
                    {
                        if (!string.IsNullOrEmpty(dtbl.Rows[0]["Email"].ToString()))
                            {
                                patTel[3] = new TEL();

                                // The e-mail is stored as a mailto: URL with no use code; the
                                // column text is appended as it is, without trimming or checks.
                                patTel[3].value = "mailto:" + dtbl.Rows[0]["Email"].ToString();
                            }
                    }

                    // The fallback below runs only when both phone1 and phone2 columns are empty;
                    // either one is enough to skip it. The test reads the raw columns, so a phone1
                    // dropped above for its length still counts as present.
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone1"].ToString())
                    && !string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone2"].ToString()))
                    {
                        //no issue.
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone1"].ToString())
                          || !string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_phone2"].ToString()))
                        {
                            // no issue
                        }
                        else
                        {
                            strMpt_Pat_Phone1 = "0000000000";//The data given as empty for phone numbers; hence updated.
                            strMpt_Pat_Phone1 = strMpt_Pat_Phone1.Replace(" ", "");
                            strPhone = CDACommon.CreateTelephone(strMpt_Pat_Phone1);
                            // When neither phone1 nor phone2 has a value, the all-zero home number
                            // takes phone1's slot; phone3 and e-mail entries built above stay.
                            patTel[1] = CreateTelephone(strPhone, "HP")[0];
                        }
                    }
                }

                // patID stays null when the table is empty, and the role then gets a null id.
                II[] patID = null;
                if (CDACommon.CheckDataTable(dtbl))
                {
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_ssn_no"].ToString()))
                    {
                        patID = new II[1];
                        patID[0] = new II();
                        patID[0].root = "2.16.840.1.113883.4.1";//Since this id is SSN; the root and extension are the ones used for SSN
                        patID[0].extension = dtbl.Rows[0]["mpt_ssn_no"].ToString();
                    }
                    else
                    {
                        // Without an SSN the caller's PATID becomes the extension under a fixed
                        // root; because the root is non-empty, CreateArrID never sets NI here.
                        patID = CreateArrID("1.3.6.1.4.1.1234.13.20.9999.1.3.7.3", PATID);
                    }
                }

                AD[] AddressArr = null;
                if (CDACommon.CheckDataTable(dtbl))
                {
                    // This allocation is replaced by each CreateCoreAddress result below.
                    ADXP[] patientAddress = new ADXP[6];
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mdl_add1"].ToString())
                             && !string.IsNullOrEmpty(dtbl.Rows[0]["city_name"].ToString())
                                  && !string.IsNullOrEmpty(dtbl.Rows[0]["state_code"].ToString())
                                      && !string.IsNullOrEmpty(dtbl.Rows[0]["zip_code"].ToString()))
                    {

                        // Two slots are reserved: slot 0 for the current address and slot 1 for a
                        // previous one; without a previous address slot 1 stays null.
                        AddressArr = new AD[2];

                        patientAddress = CreateCoreAddress(dtbl.Rows[0]["mdl_add1"].ToString().TrimEnd()
                                                              + " "
                                                                  + dtbl.Rows[0]["mdl_add2"].ToString().TrimEnd(),
                        dtbl.Rows[0]["city_name"].ToString(), dtbl.Rows[0]["state_code"].ToString(),
                           dtbl.Rows[0]["zip_code"].ToString(), "US");

                        AddressArr[0] = new AD();
                        AddressArr[0].use = new string[] { CDACommon.CCDCDAAddressType.HP.ToString() };
                        
                        AddressArr[0].Items = patientAddress;
                    }
                    else
                    {
                        AddressArr = new AD[1];
                        AddressArr[0] = new AD();

                        patientAddress = CreateCoreAddress(dtbl.Rows[0]["mdl_add1"].ToString().TrimEnd(),
                                                               dtbl.Rows[0]["city_name"].ToString(),
                                                                    dtbl.Rows[0]["state_code"].ToString(),
                                                                        dtbl.Rows[0]["zip_code"].ToString(), "");
                        AddressArr[0].use = new string[1];
                        AddressArr[0].Items = patientAddress;
                    }

           
                    // For Previous Address
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_prev_add1"].ToString())
                        && !string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_prev_city"].ToString())
                             && !string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_prev_state"].ToString())
                                 && !string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_prev_zip"].ToString()))
                    {
                        patientAddress = CreateCoreAddress(dtbl.Rows[0]["mpt_pat_prev_add1"].ToString().TrimEnd()
                            + " "
                                + dtbl.Rows[0]["mpt_pat_prev_add2"].ToString().TrimEnd(),
                        dtbl.Rows[0]["mpt_pat_prev_city"].ToString(), dtbl.Rows[0]["mpt_pat_prev_state"].ToString(), dtbl.Rows[0]["mpt_pat_prev_zip"].ToString(),"US");

                        // After the incomplete branch the array has one slot, so it is grown to
                        // two; Array.Resize copies the existing entry into the new array.
                        if (AddressArr.Length < 2)
                            Array.Resize(ref AddressArr, 2);

                        AddressArr[1] = new AD();
                        // The previous address carries the H use code, while a complete current
                        // address carries HP.
                        AddressArr[1].use = new string[] { CDACommon.CCDCDAAddressType.H.ToString() };
                        AddressArr[1].Items = patientAddress;
                    }

                }


                // Stays null only when the table is empty; any row ends with one of the three
                // codes below.
                CE administrativeGenderCode = null;
                if (CDACommon.CheckDataTable(dtbl))
                {
                    string strGender = string.Empty;
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_sex"].ToString()))
                    {
                        administrativeGenderCode = new CE();
                        strGender = dtbl.Rows[0]["mpt_pat_sex"].ToString();
                    }
                // Matching is exact and case-sensitive: 'F' and 'M' map to Female and Male, and
                // anything else, such as 'f', 'Female' or an empty column, yields
                // Undifferentiated. The CE created above for a non-empty value is replaced here.
                if (strGender == "F")
                    administrativeGenderCode = CreateCodeCE("F", "2.16.840.1.113883.5.1", "Female", "AdministrativeGenderCode", null, null, null);
                else if (strGender == "M")
                    administrativeGenderCode = CreateCodeCE("M", "2.16.840.1.113883.5.1", "Male", "AdministrativeGenderCode", null, null, null);
                else
                    administrativeGenderCode = CreateCodeCE("U", "2.16.840.1.113883.5.1", "Undifferentiated", "AdministrativeGenderCode", null, null, null);
                }

                TS birthTime = null;
                if (CDACommon.CheckDataTable(dtbl))
                {
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_birth_date"].ToString()))
                    {
                        // The birth date text is converted by DBOperation's parser before
                        // CreateDateTime stores it; the TS made on the previous line is replaced.
                        birthTime = new TS();
                        birthTime = CreateDateTime(DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(dtbl.Rows[0]["mpt_pat_birth_date"].ToString()));
                    }
                    else
                    {
                        // A missing birth date still yields a TS, which CreateDateTime marks with
                        // nullFlavor UNK because its input is empty.
                        birthTime = new TS();
                        birthTime = CreateDateTime(string.Empty);
                    }
                }

                // Writes the row's Age text to CDACommon.Prt_Age, a member outside this class, so
                // the value outlives this call; nothing is written when the table is empty.
                if (CDACommon.CheckDataTable(dtbl))
                    CDACommon.Prt_Age = dtbl.Rows[0]["Age"].ToString();
                PN[] arrPN_PATName = null;
                if (CDACommon.CheckDataTable(dtbl))
                {
                    arrPN_PATName = new PN[2];
                    arrPN_PATName[0] = new PN();
                    arrPN_PATName[1] = new PN();

                    // The array returned by CreatePatientPREVName replaces the two-element array
                    // made above; it receives the suffix, first, last, middle and previous-name
                    // columns with the literal qualifiers SFX, PFX and L.
                    arrPN_PATName = CreatePatientPREVName("SFX", "PFX", dtbl.Rows[0]["mpt_pat_suffix"].ToString(), string.Empty, dtbl.Rows[0]["mpt_pat_firstname"].ToString(), dtbl.Rows[0]["mpt_pat_lastname"].ToString(), "L", dtbl.Rows[0]["mpt_pat_middlename"].ToString(), dtbl.Rows[0]["mpt_pat_prev_name"].ToString());
                }


                CE maritalStatusCode = null;
                if (CDACommon.CheckDataTable(dtbl))
                {
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_status_marital"].ToString()))
                    {
                        string strMaritalStatus = string.Empty;
                        strMaritalStatus = dtbl.Rows[0]["mpt_pat_status_marital"].ToString();
                        maritalStatusCode = new CE();

                        // The text must equal 'Single', 'Married' or 'Divorced' exactly. Any other
                        // value, such as 'Widowed' or 'single', yields a CE whose code is 'NI'
                        // with no code system; because that code is non-empty, CreateCodeCE sets
                        // no nullFlavor. An empty column leaves maritalStatusCode null.
                        if (strMaritalStatus == "Single")
                             maritalStatusCode = CreateCodeCE("S", "2.16.840.1.113883.5.2", "Single", "MaritalStatusCode", null, null, null);
                        else if (strMaritalStatus == "Married")
                            maritalStatusCode = CreateCodeCE("M", "2.16.840.1.113883.5.2", "Married", "MaritalStatusCode", null, null, null);
                        else if (strMaritalStatus == "Divorced")
                            maritalStatusCode = CreateCodeCE("D", "2.16.840.1.113883.5.2", "Divorced", "MaritalStatusCode", null, null, null);
                        else
                                maritalStatusCode = CreateCodeCE("NI", string.Empty,string.Empty, string.Empty, null, null, null);
                    }
                }

                CE objRace = null;

                CE[] RaceCode1 = null;
                string Race = string.Empty;

                // The whole race text goes to CreateMultipleRace, which splits it on commas, fills
                // objRace through its ref parameter and returns the array used for raceCode1.
                if (CDACommon.CheckDataTable(dtbl))
                    Race = dtbl.Rows[0]["mpt_race"].ToString();

                if (!string.IsNullOrEmpty(Race))
                {
                    RaceCode1 = CreateMultipleRace(Race, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, ref objRace,objAPI);
                }
                else
                {
                    // No race text gives a raceCode with nullFlavor UNK and leaves RaceCode1 null,
                    // so raceCode1 is not set.
                    objRace = CreateCodeCE(null, null, null, null, null, null, null);
                }

                CE ethnicity = null;

                string ethnicityText = string.Empty;
                if (CDACommon.CheckDataTable(dtbl))
                    ethnicityText = dtbl.Rows[0]["mpt_ethnicity"].ToString();

                // Starts as an empty table, so with no ethnicity text the row-count test below
                // fails and the UNK code is used.
                DataTable dtEth = new DataTable();
                if (!string.IsNullOrEmpty(ethnicityText))
                {
                    // The lookup passes the first three characters of the instance's Prt_CPID, not
                    // of the CPID argument.
                    dtEth = objAPI.FetchEthnicity(ethnicityText, Prt_CPID.Substring(0, 3));
                }

                if (dtEth != null && dtEth.Rows.Count > 0)
                {
                    ethnicity = new CE();

                    // A looked-up name of exactly 'Unknown' counts as no answer and yields the UNK
                    // code instead of a coded value.
                    if (dtEth.Rows[0]["ECGName"].ToString() != "Unknown")
                    {
                        ethnicity = CreateCodeCE(dtEth.Rows[0]["ECGCode"].ToString(), "2.16.840.1.113883.6.238", dtEth.Rows[0]["ECGName"].ToString(), "Race & Ethnicity - CDC", null, null, null);
                    }
                    else
                    {
                        ethnicity = CreateCodeCE(null, null, null, null, null, null, null);
                    }
                }
                else
                {
                    ethnicity = CreateCodeCE(null, null, null, null, null, null, null);
                }



                // Gender and birth time are non-null whenever the table had data, so these tests
                // only skip them for an empty table; marital status can also be null for an empty
                // column.
                if (administrativeGenderCode != null)
                patient.administrativeGenderCode = administrativeGenderCode;

                if (birthTime != null)
                patient.birthTime = birthTime;

                if (maritalStatusCode !=null)
                patient.maritalStatusCode = maritalStatusCode;

                if (CDACommon.CheckDataTable(dtbl))
                {
                    if (!string.IsNullOrEmpty(dtbl.Rows[0]["mpt_pat_primary_language"].ToString()))
                    {
                        // The raw language text is handed on; when the column is empty
                        // languageCommunication is left unset.
                        patient.languageCommunication = CreateLanguageCommunication(dtbl.Rows[0]["mpt_pat_primary_language"].ToString());
                    }
                }

                // Assigned even when null, which happens only when the table was empty.
                patient.name = arrPN_PATName;

                if (objRace != null)
                patient.raceCode = objRace;

                if (RaceCode1 != null)
                patient.raceCode1 = RaceCode1;

                // Every path above assigns a CE to ethnicity, so ethnicGroupCode is never left
                // null.
                patient.ethnicGroupCode = ethnicity;

                // Create patientRole
                POCD_MT000040PatientRole patientRole = new POCD_MT000040PatientRole();

                if (AddressArr != null)
                patientRole.addr = AddressArr;

                patientRole.id = patID;
                patientRole.patient = patient;

                // The provider organization comes from the caller's organization table, not from
                // the patient row.
                patientRole.providerOrganization = CreateRepresentedOrganization(dtOrganization);

                // patTel was allocated above and is never null, so telecom always receives the
                // four-slot array, null entries included.
                if (patTel != null)
                    patientRole.telecom = patTel;

                arrRecordTarget[0] = new POCD_MT000040RecordTarget();
                arrRecordTarget[0].patientRole = patientRole;
                #endregion
            }
            catch (Exception ex)
            {              
                // Logs through a new DBOperation with the patient id, provider, both CPID parts,
                // mode, chart and date range; the exception is not rethrown, so the caller sees
                // only the null element in the returned array.
                DBOperation objDBOP = new DBOperation(prt_ConnectionString);
                int id = objDBOP.GenerateErrorLog(PATID, Prt_ProviderID, Prt_CPID.Substring(0, 3), Prt_CPID.Substring(3, 3), "CreatePatient", ex.ToString(), Prt_Mode, "CreatePatient",prt_CCDGeneratefrom,true,"","",Convert.ToString(FromDate),Convert.ToString(ToDate),prt_ChartID,prt_ChartDate);

            }
            return arrRecordTarget;
        }

        /// <summary>
        /// To Create Language Communication of patient
        /// </summary>
        /// <returns></returns>
        public POCD_MT000040LanguageCommunication[] CreateLanguageCommunication( string PrimaryLang)
        {
            POCD_MT000040LanguageCommunication[] objLC = new POCD_MT000040LanguageCommunication[1];

            #region "Code to Add Language Communication Information"
            // Create and initialize an instance of POCD_MT000040LanguageCommunication()
            objLC[0] = new POCD_MT000040LanguageCommunication();

            // The language text is used unchanged as the code, with empty code system, display
            // name and system name.
            CS objCode = CreateCodeCS(PrimaryLang, string.Empty, string.Empty, string.Empty,null,null,null);

            //// perform null check on objCode
            if (objCode != null)
                objLC[0].languageCode = objCode;

            #endregion

            return objLC;
         }

        /// <summary>
        /// Method to create code
        /// </summary>
        /// <param name="strCode"></param>
        /// <param name="strCodeSys"></param>
        /// <param name="strDispName"></param>
        /// <param name="strCodesysName"></param>
        /// <param name="objOriginalText"></param>
        /// <param name="objQualifier"></param>
        /// <param name="translation"></param>
        /// <returns></returns>
        public CE CreateCodeCE(string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText = null, CR[] objQualifier = null, CD[] translation = null)
        {
            // Copies only non-empty strings and non-null objects, and sets nullFlavor UNK when
            // nothing was copied. For example CreateCodeCE(null, null, null, null, null, null,
            // null) returns a CE whose only field is nullFlavor UNK.
            CE objCodeCE = new CE();

            // The display name 'NO Immunization' is cleared before copying, so it never reaches
            // the output. In this branch the UNK test ignores translation: a call with only that
            // display name and a translation array returns the translation together with
            // nullFlavor UNK.
            if (strDispName == "NO Immunization")
            {
                strDispName = string.Empty;

                if (!string.IsNullOrEmpty(strCode))
                    objCodeCE.code = strCode;

                if (!string.IsNullOrEmpty(strCodeSys))
                    objCodeCE.codeSystem = strCodeSys;

                if (!string.IsNullOrEmpty(strDispName))
                    objCodeCE.displayName = strDispName;

                if (!string.IsNullOrEmpty(strCodesysName))
                    objCodeCE.codeSystemName = strCodesysName;

                if (objOriginalText != null)
                    objCodeCE.originalText = objOriginalText;

                if (objQualifier != null)
                    objCodeCE.qualifier = objQualifier;

                if (translation != null)
                    objCodeCE.translation = translation;

                if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys) && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName) && objOriginalText == null && objQualifier == null)
                {
                    objCodeCE.nullFlavor = "UNK";
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(strCode))
                    objCodeCE.code = strCode;

                if (!string.IsNullOrEmpty(strCodeSys))
                    objCodeCE.codeSystem = strCodeSys;

                if (!string.IsNullOrEmpty(strDispName))
                    objCodeCE.displayName = strDispName;

                if (!string.IsNullOrEmpty(strCodesysName))
                    objCodeCE.codeSystemName = strCodesysName;

                if (objOriginalText != null)
                    objCodeCE.originalText = objOriginalText;

                if (objQualifier != null)
                    objCodeCE.qualifier = objQualifier;

                if (translation != null)
                    objCodeCE.translation = translation;

                // Outside that special display name, a translation by itself is enough to keep UNK
                // off.
                if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys) && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName) && objOriginalText == null && objQualifier == null && translation == null)
                {
                    objCodeCE.nullFlavor = "UNK";
                }
            }
            return objCodeCE;
        }

        /// <summary>
        /// Method to Create Multiple Race
        /// </summary>
        /// <param name="Race"></param>
        /// <param name="strCode"></param>
        /// <param name="strCodeSys"></param>
        /// <param name="strDispName"></param>
        /// <param name="strCodesysName"></param>
        /// <param name="objOriginalText"></param>
        /// <param name="objQualifier"></param>
        /// <param name="translation"></param>
        /// <param name="objRace"></param>
        /// <returns></returns>
        public CE[] CreateMultipleRace(string Race, string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation, ref CE objRace, CDAApIMethods objAPI)
        {
            string[] arr = null;
            DataTable dt = new DataTable();

            CE[] objCode = new CE[1];

            objRace = new CE();

            // String.Split never returns null; a text without commas gives a one-element array
            // holding the whole text.
            arr = Race.Split(',');

            if(arr!=null)
            {
               // Sized to the number of comma parts, but the loop below fills only index 0; for
               // 'A,B' the result has two slots and slot 1 stays null.
               objCode = new CE[arr.Length];

                for (int i = 0; i < 1; i++)//there should be only one race per CDA
                {
                    objCode[i] = new CE();
                    // With two or more parts the lookup uses the second part, with one part the
                    // first; parts after the second are never looked up. Text after a comma is
                    // passed as it is, including any leading space.
                    if (arr.Length > 1)
                    {
                        dt = objAPI.FetchRace(arr[1], Prt_CPID.Substring(0, 3));
                    }
                    else
                    {
                        dt = objAPI.FetchRace(arr[0], Prt_CPID.Substring(0, 3));
                    }

                    // When the lookup returns null or no rows, objCode[0] and objRace stay as the
                    // empty CE objects created above, with no code and no nullFlavor.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        if (arr.Length > 1)
                        {
                            if (arr[1] != null)
                            {
                                if (dt.Rows[0]["RCGName"].ToString() != "Unknown")
                                {
                                    // For 'A,B' the array entry takes the second part as its code
                                    // with RCGName as display, while objRace below uses RCCode and
                                    // RCRaceName from the same row; the first part of the text is
                                    // not used as a code.
                                    objCode[i] = CreateCodeCE(arr[1], "2.16.840.1.113883.6.238", dt.Rows[0]["RCGName"].ToString(), "Race & Ethnicity - CDC", null, null, null);
                                }
                                else
                                {
                                    objCode[i] = CreateCodeCE(null, null, null, null, null, null, null);
                                }

                            }

                            if (arr[0] != null)
                            {
                                if (dt.Rows[0]["RCRaceName"].ToString() != "Unknown")
                                {
                                    objRace = CreateCodeCE(dt.Rows[0]["RCCode"].ToString(), "2.16.840.1.113883.6.238", dt.Rows[0]["RCRaceName"].ToString(), "Race & Ethnicity - CDC", null, null, null);
                                }
                                else
                                {
                                    objRace = CreateCodeCE(null, null, null, null, null, null, null);
                                }

                            }

                        }
                        else
                        {
                            if (arr[0] != null)
                            {
                                if (dt.Rows[0]["RCRaceName"].ToString() != "Unknown")
                                {
                                    // With a single part and a known race name, null is returned
                                    // for the array, and objRace is built from RCGCode and RCGName
                                    // rather than the RC columns. An 'Unknown' race name instead
                                    // gives UNK for both objRace and objCode[0].
                                    objCode = null;

                                    objRace = CreateCodeCE(dt.Rows[0]["RCGCode"].ToString(), "2.16.840.1.113883.6.238", dt.Rows[0]["RCGName"].ToString(), "Race & Ethnicity - CDC", null, null, null);
                                }
                                else
                                {
                                    objRace = CreateCodeCE(null, null, null, null, null, null, null);
                                    objCode[0] = CreateCodeCE(null, null, null, null, null, null, null);
                                }


                            }
                        }

                    }
                }
            }
            return objCode;
        }
        #endregion

        #region "Common functions for ID in CCD"
        /// <summary>
        /// Method to create II
        /// </summary>
        /// <param name="strRoot"></param>
        /// <param name="strExtensions"></param>
        /// <returns></returns>
        public II CreateID(string strRoot, string strExtensions)
        {
            // Empty root or extension is left unset, and unlike CreateArrID no nullFlavor is set,
            // so two empty inputs give a bare II.
            II objID = new II();

            if (!string.IsNullOrEmpty(strRoot))
                objID.root = strRoot;

            if (!string.IsNullOrEmpty(strExtensions))
                objID.extension = strExtensions;

            return objID;
        }

        /// <summary>
        /// Method to Create Array of Id
        /// </summary>
        /// <param name="strRoot"></param>
        /// <param name="strExtensions"></param>
        /// <returns></returns>
        public II[] CreateArrID(string strRoot, string strExtensions)
        {
            // Always a one-element array. Empty inputs leave their field unset, and NI is set only
            // when both are empty; CreateArrID("", "") gives one II carrying only nullFlavor NI.
            II[] arrID = new II[1];
            arrID[0] = new II();

            if (!string.IsNullOrEmpty(strRoot))
                arrID[0].root = strRoot;

            if (!string.IsNullOrEmpty(strExtensions))
                arrID[0].extension = strExtensions;

            if (string.IsNullOrEmpty(strRoot) && string.IsNullOrEmpty(strExtensions))
                arrID[0].nullFlavor = "NI";

            return arrID;
        }
        public II[] CreateArrID(string strRoot, string strExtensions,int i)
        {
            // Two slots, but only slot i is created and the other stays null; i must be 0 or 1, or
            // the indexer throws IndexOutOfRangeException. For i = 1 the result is [null, id].
            II[] arrID = new II[2];
            arrID[i] = new II();

            if (!string.IsNullOrEmpty(strRoot))
                arrID[i].root = strRoot;

            if (!string.IsNullOrEmpty(strExtensions))
                arrID[i].extension = strExtensions;

            if (string.IsNullOrEmpty(strRoot) && string.IsNullOrEmpty(strExtensions))
                arrID[i].nullFlavor = "NI";

            return arrID;
        }

        /// <summary>
        /// Method to Create ID
        /// </summary>
        /// <param name="strRoot"></param>
        /// <param name="strExtensions"></param>
        /// <param name="strassigningAuthorityName"></param>
        /// <returns></returns>
        public II CreateArrID(string strRoot, string strExtensions, string strassigningAuthorityName)
        {
            // Returns a single II despite the overload name; NI is set only when root, extension
            // and assigning authority name are all empty.
            II objId = new II();

            if (!string.IsNullOrEmpty(strRoot))
                objId.root = strRoot;

            if (!string.IsNullOrEmpty(strExtensions))
                objId.extension = strExtensions;

            if (!string.IsNullOrEmpty(strassigningAuthorityName))
                objId.assigningAuthorityName = strassigningAuthorityName;

            if (string.IsNullOrEmpty(strRoot) && string.IsNullOrEmpty(strExtensions) && string.IsNullOrEmpty(strassigningAuthorityName))
                objId.nullFlavor = "NI";

            return objId;
        }

        #endregion

        #region "common functions TS CE TEL ADXP ED ST... in CCD"

        /// <summary>
        /// Method to Create Type ID
        /// </summary>  
        /// <returns></returns>
        public POCD_MT000040InfrastructureRoottypeId CreateTypeID(string strRoot, string strExtensions)
        {
            // No nullFlavor fallback here: empty inputs simply leave root or extension unset.
            POCD_MT000040InfrastructureRoottypeId objId = new POCD_MT000040InfrastructureRoottypeId();

            if (!string.IsNullOrEmpty(strRoot))
                objId.root = strRoot;

            if (!string.IsNullOrEmpty(strExtensions))
                objId.extension = strExtensions;


            return objId;
        }

        /// <summary>
        /// Method to create ST
        /// </summary>
        /// <param name="strTitle"></param>
        /// <returns></returns>
        public ST CreateTitle(string strTitle)
        {
            ST objST = new ST();
            // The title is wrapped unchanged in a one-element array; a null title gives an array
            // holding null.
            objST.Text = new[] { strTitle };
            return objST;
        }

        /// <summary>
        /// Method to create Date time
        /// </summary>
        /// <param name="strTimeValue"></param>
        /// <returns></returns>
        public TS CreateDateTime(string strTimeValue)
        {
            TS objTS = new TS();

            // Exactly one of value and nullFlavor is set: a non-empty string becomes the value,
            // and null or empty gives UNK.
            if (!string.IsNullOrEmpty(strTimeValue))
                objTS.value = strTimeValue;

            if (string.IsNullOrEmpty(strTimeValue))
                objTS.nullFlavor = "UNK";

            return objTS;
        }

        /// <summary>
        /// Returns null when neither dtPrescriber nor the PortalProv member holds data. With a
        /// prescriber row the person comes from that row; with only PortalProv data CreatePerson is
        /// given null.
        /// </summary>
        public POCD_MT000040AssignedEntity CreateAssignedEntity(DataTable dtPrescriber, DataTable dtOrganization)
        {
            // assignedEntity.id
            #region "Code to Add Providers AssignedEntity Id Information"

            II[] providerEID = new II[1];
            // Both inputs are empty, so the provider id is always a single II with nullFlavor NI.
            providerEID = CreateArrID(string.Empty, string.Empty);

            TEL[] objTEL_AssignedEnt = null;

            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                string strPhone = string.Empty;
                string strPrimaryPhone = string.Empty;
                // An empty p_phone leaves telecom null. A p_phone that is not ten digits after
                // removing dashes and spaces leaves strPhone empty, so an empty DIR entry is
                // built; '123-4567' gives seven digits and therefore no number.
                if (!string.IsNullOrEmpty(dtPrescriber.Rows[0]["p_phone"].ToString()))
                {
                    strPrimaryPhone = dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' ');
                    strPrimaryPhone = strPrimaryPhone.Replace(" ", "");

                    if (strPrimaryPhone.Length == 10)
                        strPhone = CDACommon.CreateTelephone(strPrimaryPhone);

                    objTEL_AssignedEnt = CreateTelephone(strPhone, "DIR"); //DIR  
                }
            }
            else
            {
                // Without prescriber data both branches build the same empty DIR telecom, whether
                // or not PortalProv has data.
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    objTEL_AssignedEnt = CreateTelephone(string.Empty, "DIR"); //DIR  
                }
                else
                {
                    objTEL_AssignedEnt = CreateTelephone(string.Empty, "DIR"); //DIR  
                }
            }

            #endregion

            #region "Code to Add AssignedEntity Address Information "

            AD[] Address_AssignedEnt = null;

            if (CDACommon.CheckDataTable(dtOrganization))
            {
                Address_AssignedEnt = new AD[1];
                Address_AssignedEnt = CreateAddress((dtOrganization.Rows[0]["mdl_add1"].ToString()
                                                     + " "
                                                         + dtOrganization.Rows[0]["mdl_add2"].ToString()),
                                                            dtOrganization.Rows[0]["city_name"].ToString(),
                                                                dtOrganization.Rows[0]["state_code"].ToString(),
                                                                    dtOrganization.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }

            #endregion

            #region "Code to Add AssignedEntity Information"

            POCD_MT000040AssignedEntity assignedEntity = null;

            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                assignedEntity = new POCD_MT000040AssignedEntity();

                // The entity allocated just before is replaced by the six-argument overload's
                // result, which receives a null code.
                assignedEntity = CreateAssignedEntity(null, objTEL_AssignedEnt,
                                                         providerEID, CreatePerson(dtPrescriber),
                                                             CreateRepresentedOrganization(dtOrganization),
                                                                 Address_AssignedEnt);
            }
            else
            {
                if (CDACommon.CheckDataTable(PortalProv))
                {
                    assignedEntity = new POCD_MT000040AssignedEntity();
                    assignedEntity = CreateAssignedEntity(null, objTEL_AssignedEnt,
                                                          providerEID, CreatePerson(null),
                                                              CreateRepresentedOrganization(dtOrganization),
                                                                  Address_AssignedEnt);
                }
            }


            #endregion
            return assignedEntity;
        }

        /// <summary>
        /// Office-provider variant: it always returns an entity, even when both tables are empty,
        /// and reads the mh_phone1 column instead of p_phone.
        /// </summary>
        public POCD_MT000040AssignedEntity CreateAssignedOfficeProvEntity(DataTable dtOfficePrescriber, DataTable dtOrganization)
        {
            // assignedEntity.id
            #region "Code to Add Providers AssignedEntity Id Information"

            II[] providerEID = new II[1];
            providerEID = CreateArrID(string.Empty, string.Empty);

            TEL[] objTEL_AssignedEnt = null;

            if(CDACommon.CheckDataTable(dtOfficePrescriber))
            {
                if (!string.IsNullOrEmpty(dtOfficePrescriber.Rows[0]["mh_phone1"].ToString()))
                {
                    string strPhone = string.Empty;

                    strPhone = dtOfficePrescriber.Rows[0]["mh_phone1"].ToString().Replace('-', ' ');
                    strPhone = strPhone.Replace(" ", "");

                    // Unlike p_phone, an mh_phone1 that is not ten digits is passed on as bare
                    // digits rather than dropped, and the entry uses WP; an empty mh_phone1 leaves
                    // telecom null.
                    if (strPhone.Length == 10)
                        strPhone = CDACommon.CreateTelephone(strPhone);

                    objTEL_AssignedEnt = CreateTelephone(strPhone, "WP");
                }
            }
            else
            {
                // Without office data an empty DIR telecom is used.
                objTEL_AssignedEnt = CreateTelephone(string.Empty, "DIR"); //DIR  
            }

            #endregion

            #region "Code to Add AssignedEntity Address Information "

            AD[] Address_AssignedEnt = null;

            if (CDACommon.CheckDataTable(dtOrganization))
            {
                Address_AssignedEnt = new AD[1];
                Address_AssignedEnt = CreateAddress((dtOrganization.Rows[0]["mdl_add1"].ToString()
                                                     + " "
                                                         + dtOrganization.Rows[0]["mdl_add2"].ToString()),
                                                            dtOrganization.Rows[0]["city_name"].ToString(),
                                                                dtOrganization.Rows[0]["state_code"].ToString(),
                                                                    dtOrganization.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }

            #endregion

            #region "Code to Add AssignedEntity Information"

            POCD_MT000040AssignedEntity assignedEntity = new POCD_MT000040AssignedEntity();

            // CreateOfficePerson receives the office table even when it has no rows.
            assignedEntity = CreateAssignedEntity(null, objTEL_AssignedEnt,
                                                     providerEID, CreateOfficePerson(dtOfficePrescriber),
                                                         CreateRepresentedOrganization(dtOrganization),
                                                             Address_AssignedEnt);

            #endregion
            return assignedEntity;
        }
        public POCD_MT000040RelatedEntity CreateRelatedEntity(string PatID, CDAApIMethods objAPI)
        {
                    // Next-of-kin rows are fetched with an empty second argument and the first
                    // three characters of Prt_CPID.
                    DataTable dtNextOFKin = objAPI.FetchNextofKinInformation(PatID, string.Empty, Prt_CPID.Substring(0, 3));

                    CE objCE_RelationshipCode = null;

                    if (dtNextOFKin != null && dtNextOFKin.Rows.Count > 0)
                    {
                        DataRow[] dr = null;
                        // Informant rows are preferred: when any exist the table is replaced by a
                        // copy holding only them, so Rows[0] is the first informant; otherwise
                        // Rows[0] is the first row of the whole result.
                        dr = dtNextOFKin.Select("IsInformant=True");
                        if (dr.Length != 0)
                            dtNextOFKin = dr.CopyToDataTable();
                        // The code is the HL7 abbreviation column under a fixed value-set root,
                        // with the relationship description as display name.
                        objCE_RelationshipCode = CreateCodeCE(dtNextOFKin.Rows[0]["mrel_Abbr_HL7"].ToString(), "2.16.840.1.113883.1.11.19563", dtNextOFKin.Rows[0]["mrel_description"].ToString(), "Personal Relationship Role Type Value Set", null, null, null);
                    }

                    POCD_MT000040RelatedEntity relatedEntity = new POCD_MT000040RelatedEntity();

                    // With no kin rows the relationship code stays null and CreateKinPerson
                    // receives the empty or null table.
                    relatedEntity = CreateRelatedEntity(objCE_RelationshipCode, null, null, null, CreateKinPerson(dtNextOFKin));


           return relatedEntity;
        }

        /// <summary>
        /// Section-aware variant: it always returns an entity, and only the Immunization section
        /// adds a code to it.
        /// </summary>
        public POCD_MT000040AssignedEntity CreateAssignedEntity(DataTable dtPrescriber, DataTable dtOrganization, CDACommon.SectionName objName)
        {
            // assignedEntity.id
            #region "Code to Add Providers AssignedEntity Id Information"
            II[] providerEID = new II[1];
            providerEID = CreateArrID(string.Empty, string.Empty);

            TEL[] objTEL_AssignedEnt = null;   

            if (CDACommon.CheckDataTable(dtPrescriber))
            {
                string strPhone = string.Empty;
                string strPrimaryPhone = string.Empty;

                if (!string.IsNullOrEmpty(dtPrescriber.Rows[0]["p_phone"].ToString()))
                {
                    strPrimaryPhone = dtPrescriber.Rows[0]["p_phone"].ToString().Replace('-', ' ');
                    strPrimaryPhone = strPrimaryPhone.Replace(" ", "");

                    if (strPrimaryPhone.Length == 10)
                        strPhone = CDACommon.CreateTelephone(strPrimaryPhone);
                }
                // Unlike the first overload, telecom is built whenever the prescriber table has
                // data, even with an empty p_phone, which gives an empty DIR entry; it stays null
                // only for an empty table.
                objTEL_AssignedEnt = CreateTelephone(strPhone, "DIR"); //DIR  
            }
          

            #endregion

            #region "Code to Add AssignedEntity Address Information "
            AD[] Address_AssignedEnt = null;

            if (CDACommon.CheckDataTable(dtOrganization))
                
            {
                Address_AssignedEnt = new AD[1];
                Address_AssignedEnt = CreateAddress((dtOrganization.Rows[0]["mdl_add1"].ToString() + " " + dtOrganization.Rows[0]["mdl_add2"].ToString()), dtOrganization.Rows[0]["city_name"].ToString(), dtOrganization.Rows[0]["state_code"].ToString(), dtOrganization.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }

            #endregion

            #region "Code to Add AssignedEntity Code Information"

            POCD_MT000040AssignedEntity assignedEntity = new POCD_MT000040AssignedEntity();

            switch (objName)
            {
                case CDACommon.SectionName.Immunization:
                    CE objCE_Immunization = new CE();
                    // The code takes the SNOMED CT common name code, coding system and system name
                    // from CDACommon, with no display name.
                    objCE_Immunization = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.SNOMEDCT), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                                                          string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    assignedEntity = CreateAssignedEntity(objCE_Immunization, objTEL_AssignedEnt, providerEID, CreatePerson(dtPrescriber), CreateRepresentedOrganization(dtOrganization), Address_AssignedEnt);
                    break;

                default:
                    assignedEntity = CreateAssignedEntity(null, objTEL_AssignedEnt, providerEID, CreatePerson(dtPrescriber), CreateRepresentedOrganization(dtOrganization), Address_AssignedEnt);
                    break;
            }

            #endregion
            return assignedEntity;
        }

        public POCD_MT000040AssociatedEntity CreateAssociatedEntity(POCD_MT000040Person objAssociatedPerson, AD[] objAddress, CE objAssignedEntCode, TEL[] objAssignedEntTele)
        {
            POCD_MT000040AssociatedEntity associatedEntity = new POCD_MT000040AssociatedEntity();

            if (objAssociatedPerson != null)
                associatedEntity.associatedPerson = objAssociatedPerson;

            if (objAssignedEntCode != null)
                associatedEntity.code = objAssignedEntCode;

            if (objAddress != null)
                associatedEntity.addr = objAddress;

            if (objAssignedEntTele != null)
                associatedEntity.telecom = objAssignedEntTele;

            // Each field is set only for a non-null argument, while classCode is set to PRS on
            // every call.
            associatedEntity.classCode = "PRS";

            return associatedEntity;
        }
        /// <summary>
        /// Builds a next-of-kin participant from the first row of dtNextOFKin and always returns an
        /// entity; code, telecom and address stay null when the table is empty.
        /// </summary>
        public POCD_MT000040AssociatedEntity CreateParticipantAssignedEntity(DataTable dtNextOFKin)
        {

            // An empty or null table gives no relationship code.
            CE objCE_RelationshipCode = CDACommon.CheckDataTable(dtNextOFKin) ? CreateCodeCE(dtNextOFKin.Rows[0]["mrel_Abbr_HL7"].ToString(), "2.16.840.1.113883.1.11.19563", dtNextOFKin.Rows[0]["mrel_description"].ToString(), "Personal Relationship Role Type Value Set", null, null, null) : null;

            TEL[] objTEL_AssignedEnt = null;

            if (CDACommon.CheckDataTable(dtNextOFKin))
            {
                string strPhone = string.Empty;
                // An empty Phone column still yields a DIR entry with an empty number, and a Phone
                // that is not ten digits after cleanup is emptied the same way.
                if (!string.IsNullOrEmpty(dtNextOFKin.Rows[0]["Phone"].ToString()))
                {
                    string strPrimaryPhone = dtNextOFKin.Rows[0]["Phone"].ToString().Replace('-', ' ');
                    strPrimaryPhone = strPrimaryPhone.Replace(" ", "");

                    if (strPrimaryPhone.Length == 10)
                        strPhone = CDACommon.CreateTelephone(strPrimaryPhone);
                }
                objTEL_AssignedEnt = CreateTelephone(strPhone, "DIR"); //DIR 
            }
         
            AD[] Address_AssignedEnt = null;

            if (CDACommon.CheckDataTable(dtNextOFKin))
            {
                Address_AssignedEnt = new AD[1];
                // Reads the City_Name column in this casing, joins the two address lines without
                // trimming, and marks the address WP.
                Address_AssignedEnt = CreateAddress((dtNextOFKin.Rows[0]["mdl_add1"].ToString() + " " + dtNextOFKin.Rows[0]["mdl_add2"].ToString()), dtNextOFKin.Rows[0]["City_Name"].ToString(), dtNextOFKin.Rows[0]["state_code"].ToString(), dtNextOFKin.Rows[0]["zip_code"].ToString(), string.Empty, CDACommon.CCDCDAAddressType.WP);
            }

            POCD_MT000040AssociatedEntity assignedEntity = new POCD_MT000040AssociatedEntity();
            // CreateKinPerson receives the table as passed, whether or not it has rows.
            assignedEntity = CreateAssociatedEntity(CreateKinPerson(dtNextOFKin), Address_AssignedEnt, objCE_RelationshipCode, objTEL_AssignedEnt);
            return assignedEntity;
        }
    #endregion

    }
}
#endregion
