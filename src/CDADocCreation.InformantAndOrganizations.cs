/*
 * Builds the informant list and the represented and custodian organizations from DataTables,
 * reading only row 0 of each table. CreateInformant pairs an assigned entity with an optional
 * related entity. The organization builders pick a 10-digit telephone, falling back to a fixed
 * number. They then collect an address and a name, and hand the parts to CreateOrganization or
 * CreateCustodianOrganigation. When the table check fails, telecom, address and name stay null and
 * are passed on as null.
 */
using System;
using System.Data;
using CCD.DAL;


namespace CCD
{
    /// <summary>
    /// This part function Use for participant.
    /// </summary>
    /// 
    //Create Informant
    public partial class CDADocCreation
    {
        /// <summary>
        /// The array always has two slots; the second stays null when CreateRelatedEntity returns
        /// null, so consumers must handle a null informant at index 1.
        /// </summary>
        public POCD_MT000040Informant12[] CreateInformant(DataTable dtPrescriber, DataTable dtOrganization,string PatID, CDAApIMethods objAPI)
        {
            POCD_MT000040Informant12[] arrObjInformants = new POCD_MT000040Informant12[2];
            // Both entities created here are replaced by the results of the builder calls below.
            POCD_MT000040AssignedEntity objAssignedEntity = new POCD_MT000040AssignedEntity();
            POCD_MT000040RelatedEntity objRelatedEntity = new POCD_MT000040RelatedEntity();
            //For Assigned Entity
            objAssignedEntity = CreateAssignedEntity(dtPrescriber,dtOrganization);
            arrObjInformants[0] = new POCD_MT000040Informant12();
            // The assigned entity is built from both the prescriber and the organization tables,
            // and is always present at index 0.
            arrObjInformants[0].Item = objAssignedEntity;
            //For Related Entity
            objRelatedEntity = CreateRelatedEntity(PatID,objAPI);

           if(objRelatedEntity != null)
             {
                   arrObjInformants[1] = new POCD_MT000040Informant12();
                    arrObjInformants[1].Item = objRelatedEntity;
           }
            
            return arrObjInformants;
        }
    }

    /// <summary>
    /// Represented Organization
    /// </summary>
    public partial class CDADocCreation
    {
        //Create Represented Organization used in Author Taglibrary
        public POCD_MT000040Organization CreateRepresentedOrganization(DataTable dtOrganization)
        {
            // Only the root is given and the extension is empty.
            II[] arrObjOrgID1 = CreateArrID("2.16.840.1.113883.5.1008", String.Empty);
            String strTel = String.Empty;
            String objTel = String.Empty;
            TEL[] arrObjTelephone = null;
            // When the table check fails, arrObjTelephone stays null and the organization gets no
            // telecom.
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                // The first of phone1, phone2 and phone3 that has 10 digits without its dashes is used.
                if (!String.IsNullOrEmpty(dtOrganization.Rows[0]["mh_phone1"].ToString()))
                    strTel = dtOrganization.Rows[0]["mh_phone1"].ToString().Replace('-', ' ');
                // Dashes become spaces and then all spaces are removed, so only phone1 tolerates
                // both separators; phone2 and phone3 only lose their dashes.
                strTel = strTel.Replace(" ", "");
                if (strTel.Length == 10)
                    objTel = CDACommon.CreateTelephone(strTel);
                else if (dtOrganization.Rows[0]["mh_phone2"].ToString().Replace("-", "").Length == 10)
                    objTel = CDACommon.CreateTelephone(dtOrganization.Rows[0]["mh_phone2"].ToString().Replace("-", ""));
                else if (dtOrganization.Rows[0]["mh_phone3"].ToString().Replace("-", "").Length == 10)
                    objTel = CDACommon.CreateTelephone(dtOrganization.Rows[0]["mh_phone3"].ToString().Replace("-", ""));
                if (!String.IsNullOrEmpty(objTel))
                    arrObjTelephone = CreateTelephone(objTel, CDACommon.CCDCDAAddressType.WP.ToString());
                else
                {
                    // When no phone is exactly 10 characters long, the fixed fallback number is
                    // formatted the same way, so a non-empty table always yields a telecom entry.
                    objTel = "0000000000";
                    objTel = objTel.Replace(" ", "");
                    objTel = CDACommon.CreateTelephone(objTel);
                    arrObjTelephone = CreateTelephone(objTel, CDACommon.CCDCDAAddressType.WP.ToString());
                }
            }
            ON[] ArrRpOrgName = null;
            AD[] ArrRpOrgAdd = null;

            if (CDACommon.CheckDataTable(dtOrganization))
            {
                //To fill Address
                ArrRpOrgAdd = new AD[1];
                // The two address lines are joined with one space, the country is "US", and the
                // use is WP.
                ArrRpOrgAdd = CreateAddress(dtOrganization.Rows[0]["mdl_add1"].ToString()
                                            + " " + dtOrganization.Rows[0]["mdl_add2"].ToString(),
                                            dtOrganization.Rows[0]["city_name"].ToString(),
                                            dtOrganization.Rows[0]["state_code"].ToString(),
                                            dtOrganization.Rows[0]["zip_code"].ToString(), "US",
                                            CDACommon.CCDCDAAddressType.WP);
                //To fill Name
                EN[] objArrName = null;
                // The name is first put into an EN and then copied into an ON.
                objArrName = new EN[1];
                objArrName[0] = new EN();
                String[] strOurDesc = new String[1];
                strOurDesc[0] = dtOrganization.Rows[0]["mh_name"].ToString();
                objArrName[0].Text = strOurDesc;

                if (CDACommon.CheckDataTable(dtOrganization))
                {
                    ArrRpOrgName = new ON[1];
                    ArrRpOrgName[0] = new ON();
                    // The ON shares the same Text array as the EN instead of getting a copy.
                    ArrRpOrgName[0].Text = objArrName[0].Text;
                }
            }
            POCD_MT000040Organization objOrg = new POCD_MT000040Organization();
            objOrg = CreateOrganization(arrObjOrgID1, arrObjTelephone, ArrRpOrgAdd, ArrRpOrgName);
            return objOrg;
        }

        //Create Represented Organization used in Author Taglibrary
        public POCD_MT000040Organization CreateRepresentedOrganization_Lab(DataTable dtOrganization)
        {
            // The lab variant uses its own org-id root and its own column names: LabPhone,
            // Address, City, State, Zipcode and LabName.
            II[] arrObjOrgID1 = CreateArrID("2.16.840.1.113883.19.5", String.Empty);
            String strTel = String.Empty;
            String objTel = String.Empty;
            TEL[] arrObjTelephone = null;
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                if (!String.IsNullOrEmpty(dtOrganization.Rows[0]["LabPhone"].ToString()))
                    strTel = dtOrganization.Rows[0]["LabPhone"].ToString().Replace('-', ' ');
                strTel = strTel.Replace(" ", "");
                // Only LabPhone is tried; when it is not exactly 10 characters, the fallback
                // number is used.
                if (strTel.Length == 10)
                    objTel = CDACommon.CreateTelephone(strTel);
               
                if (!String.IsNullOrEmpty(objTel))
                    arrObjTelephone = CreateTelephone(objTel, CDACommon.CCDCDAAddressType.WP.ToString());
                else
                {
                    objTel = "0000000000";
                    objTel = objTel.Replace(" ", "");
                    objTel = CDACommon.CreateTelephone(objTel);
                    arrObjTelephone = CreateTelephone(objTel, CDACommon.CCDCDAAddressType.WP.ToString());
                }
            }
            ON[] ArrRpOrgName = null;
            AD[] ArrRpOrgAdd = null;

            if (CDACommon.CheckDataTable(dtOrganization))
            {
                //To fill Address
                ArrRpOrgAdd = new AD[1];
                // The address comes from a single Address column, unlike the two joined lines in
                // CreateRepresentedOrganization.
                ArrRpOrgAdd = CreateAddress(dtOrganization.Rows[0]["Address"].ToString(),
                                            dtOrganization.Rows[0]["City"].ToString(),
                                            dtOrganization.Rows[0]["State"].ToString(),
                                            dtOrganization.Rows[0]["Zipcode"].ToString(), "US",
                                            CDACommon.CCDCDAAddressType.WP);
                //To fill Name
                EN[] objArrName = null;
                objArrName = new EN[1];
                objArrName[0] = new EN();
                String[] strOurDesc = new String[1];
                strOurDesc[0] = dtOrganization.Rows[0]["LabName"].ToString();
                objArrName[0].Text = strOurDesc;

                if (CDACommon.CheckDataTable(dtOrganization))
                {
                    ArrRpOrgName = new ON[1];
                    ArrRpOrgName[0] = new ON();
                    ArrRpOrgName[0].Text = objArrName[0].Text;
                }
            }
            POCD_MT000040Organization objOrg = new POCD_MT000040Organization();
            objOrg = CreateOrganization(arrObjOrgID1, arrObjTelephone, ArrRpOrgAdd, ArrRpOrgName);
            return objOrg;
        }

        //Create Custodian Organization
        public POCD_MT000040CustodianOrganization CreateCustodianOrganization(DataTable dtOrganization)
        {
            // The custodian gets a single TEL, AD and ON rather than arrays, through the
            // WithoutArray builder variants.
            II[] arrObjOrgID1 = CreateArrID("2.16.840.1.113883.4.6", String.Empty);
            String strTel = String.Empty;
            String objTel = String.Empty;
            TEL objTelephone = null;
            // The first of phone1, phone2 and phone3 that has 10 digits without its dashes is used.
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                // Here the separators are stripped only inside this branch; for an empty phone1,
                // strTel stays empty and the checks move on to phone2 and phone3.
                if (!String.IsNullOrEmpty(dtOrganization.Rows[0]["mh_phone1"].ToString()))
                {
                    strTel = dtOrganization.Rows[0]["mh_phone1"].ToString().Replace('-', ' ');
                    strTel = strTel.Replace(" ", "");
                }
                if (strTel.Length == 10)
                    objTel = CDACommon.CreateTelephone(strTel);
                else if (dtOrganization.Rows[0]["mh_phone2"].ToString().Replace("-", "").Length == 10)
                    objTel = CDACommon.CreateTelephone(dtOrganization.Rows[0]["mh_phone2"].ToString().Replace("-", ""));
                else if (dtOrganization.Rows[0]["mh_phone3"].ToString().Replace("-", "").Length == 10)
                    objTel = CDACommon.CreateTelephone(dtOrganization.Rows[0]["mh_phone3"].ToString().Replace("-", ""));
                if (!String.IsNullOrEmpty(objTel))
                    objTelephone = CreateTelephonewithoutArray(objTel, CDACommon.CCDCDAAddressType.WP.ToString());
                else
                {
                    // The fallback is formatted like a real number, so a non-empty table always
                    // yields a telecom.
                    objTel = "0000000000";
                    objTel = objTel.Replace(" ", "");
                    objTel = CDACommon.CreateTelephone(objTel);
                    objTelephone = CreateTelephonewithoutArray(objTel, CDACommon.CCDCDAAddressType.WP.ToString());
                }
            }
            AD objAddress = null;
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                objAddress = new AD();
                // The country is empty here, whereas the represented organization uses "US".
                objAddress = CreateAddresswithoutarray(dtOrganization.Rows[0]["mdl_add1"].ToString()
                                                       + " " + dtOrganization.Rows[0]["mdl_add2"].ToString(),
                                                       dtOrganization.Rows[0]["city_name"].ToString(),
                                                       dtOrganization.Rows[0]["state_code"].ToString(),
                                                       dtOrganization.Rows[0]["zip_code"].ToString(), String.Empty,
                                                       CDACommon.CCDCDAAddressType.WP);
            }
            ON objOnName = null;
            if (CDACommon.CheckDataTable(dtOrganization))
            {
                objOnName = new ON();
                // The organization name comes from mh_name, with "SFX" and "PFX" as the first two
                // arguments.
                objOnName = CreateOrganizationNameWithoutArray("SFX", "PFX", String.Empty, dtOrganization.Rows[0]["mh_name"].ToString(), String.Empty, String.Empty);
            }
            POCD_MT000040CustodianOrganization objCreateCustodianOrganization = new POCD_MT000040CustodianOrganization();
            // The id, telecom, address and name, each possibly null, are combined into the
            // custodian organization.
            objCreateCustodianOrganization = CreateCustodianOrganigation(arrObjOrgID1, objTelephone,
                                                       objAddress, objOnName);
            return objCreateCustodianOrganization;
        }


    }
}
