/*
 * Builds the organizer entries, with their coded components, that a clinical document's sections
 * hold, from DataRow and DataTable input. CreateorganizerOnSectionName is the entry point: it
 * picks the organizer code and effective time, builds one component array by section, then hands
 * everything to CreateOrganizer. Vitals makes one component per non-empty column of the row.
 * Results makes one component per row of the full table. Other sections use the CreateComponent4
 * overload that pairs a procedure with an observation. CreateCD, CreateCDArr and CreatePQ wrap
 * code and value strings, leaving out any empty part.
 */
using System.Data;
using System.Xml.Schema;
using System.Xml.Serialization;

using Newtonsoft.Json;

namespace CCD
{
    public partial class CDADocCreation
    {
        /// <summary>
        /// Assembles a complete organizer for one section entry. The section decides three things:
        /// how the code is chosen, which CreateEffectiveTime overload runs, and how the component
        /// array is shaped. dr is the current row. drFull is used only by Results, which reads its
        /// whole table. The status arguments feed both the organizer status and every component
        /// observation.
        /// </summary>
        public POCD_MT000040Organizer CreateorganizerOnSectionName(DataRow dr, DataRow drFull, string RowID,
             CDACommon.SectionName objSectionName, CDACommon.EntryChoiseType objEntryChoiseType, CDACommon.EntryChoiseType objSubEntryChoiseType,
            string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName, ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation,
            CDACommon.TemplateIdentifier objTemplateIdentifier,
            string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation, bool IsSubEntry,
            string EffectiveLow, string EffectiveHigh, string strRefrenceRange1, string strRefrenceRange2, string strReferencerangeUnit, string strValueCode,
            DataTable dtPrescriber, DataTable dtOrganization,
            string strProcedureCode, string strProcedureCodeSys, string strProcedureDispName, string strProcedureCodesysName, ED objProcedureOriginalText, CR[] objProcedureQualifier, CD[] Proceduretranslation,string strInterpretationCode,
            string strResultValueType,string strProcClass
        )
        {
            POCD_MT000040Organizer objPOCD_MT000040Organizer = new POCD_MT000040Organizer();
            // The organizer id is built from two empty strings, so it never depends on the row.
            II[] objID = CreateArrID(string.Empty, string.Empty);
            // The template ids depend on the section, on both entry choice types, and on whether
            // this is a sub-entry.
            II[] objTempID = CreateTemplateBasedOnSection(objSectionName, objEntryChoiseType, objSubEntryChoiseType, IsSubEntry);
           
           
            // Every branch below assigns this, so it is never passed on as null.
            CD objCD =null;

            // For Results, a non-empty strProcClass wins over strCode. For example, a non-empty
            // strProcClass is mapped to a result type name, then to a SNOMED CT code and display
            // name, and strCode is ignored. The caller's original text, qualifiers and
            // translations are still attached.
            if (objSectionName == CDACommon.SectionName.Results){
                if (!string.IsNullOrEmpty(strProcClass)){
                    objCD = CreateCD(CDACommon.FetchResultTYpeCode(CDACommon.FetchResultTypeNameOnResultCode(strProcClass)), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                    CDACommon.FetchResultType(CDACommon.FetchResultTypeNameOnResultCode(strProcClass)), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT),
                        objOriginalText, objQualifier, translation);
                }
                else if (string.IsNullOrEmpty(strCode)){
                    // A Results organizer with no procedure class and no code still gets the
                    // literal code "UNK". So CreateCD never marks it nullFlavor "NA", as it would
                    // if every part were empty.
                    objCD = CreateCD("UNK", strCodeSys,
                      strDispName, strCodesysName,
                          objOriginalText, objQualifier, translation);
                }
                else{
                    objCD = CreateCD(strCode, strCodeSys,
                     strDispName, strCodesysName,
                         objOriginalText, objQualifier, translation);
                }
            }
            else{
                // Outside Results the caller's code is used as given. If all of its parts are
                // empty, CreateCD sets nullFlavor "NA".
                objCD = CreateCD(strCode, strCodeSys,
               strDispName, strCodesysName,
                   objOriginalText, objQualifier, translation);
            }
               //End CreateCD
               CS objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys,
                    strStatusDispName, strStatusCodesysName,
                    objStatusOriginalText, objStatusQualifier, Statustranslation);
          
            // This default is replaced in every branch below.
            IVL_TS objEffectiveTime = new IVL_TS();
            if (objSectionName == CDACommon.SectionName.Results){
                // Results uses the low/high form and passes the status code along, so that method
                // can take the status into account.
                objEffectiveTime = CreateEffectiveTime(EffectiveLow, EffectiveHigh, true, strStatusCode);
            }
            else if (objSectionName == CDACommon.SectionName.Vitals){
                // Vitals passes only EffectiveHigh, so a vitals organizer carries a single time.
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            }
            else{
                // All other sections use the same low/high form as Results.
                objEffectiveTime = CreateEffectiveTime(EffectiveLow, EffectiveHigh, true, strStatusCode);
            }


            // Every section branch below replaces this.
            POCD_MT000040Component4[] objPOCD_MT000040Component4_01 = null;

            if (objSectionName == CDACommon.SectionName.Vitals){

                // With a row, each column after the first is one vital sign. Column 0 is skipped,
                // and column i fills slot i - 1, so the array has Columns.Count - 1 slots.
                if (dr != null){
                    // Example: columns [Id, Height, Weight] give an array of 2. Height (i = 1)
                    // goes to slot 0 and Weight (i = 2) goes to slot 1.
                    objPOCD_MT000040Component4_01 = new POCD_MT000040Component4[(dr.Table.Columns.Count - 1)];

                    for (int i = 1; i < dr.Table.Columns.Count; i++)
                    {
                        // An empty cell produces no observation, and its slot is left as it was.
                        if (!string.IsNullOrEmpty(dr.ItemArray[i].ToString()))
                        {
                            // The slot must exist before the call, because CreateComponent4 only
                            // sets Item on an existing element. The column name is looked up to
                            // get the LOINC code and display name, and the cell text becomes the
                            // value. The caller's translation goes only to the first data column
                            // (i == 1), and the interpretation code is fixed to "N".
                            objPOCD_MT000040Component4_01[i - 1] = new POCD_MT000040Component4();
                            //CreateComplete
                            objPOCD_MT000040Component4_01 = CreateComponent4(objPOCD_MT000040Component4_01, i,
                                dr,
                                RowID,
                                 objSectionName,
                                strStatusCode, strStatusCodeSys,
                                strStatusDispName, strStatusCodesysName,
                                objStatusOriginalText, objStatusQualifier, Statustranslation,
                                objTemplateIdentifier,
                                //Coded Observation
                                CDACommon.FetchVitalSignCode(dr.Table.Columns[i].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC),
                                CDACommon.FetchVitalSignDisplayName(dr.Table.Columns[i].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC),
                                objOriginalText, objQualifier, (i == 1 ? translation : null), true,
                                EffectiveLow, EffectiveHigh, strRefrenceRange1, strRefrenceRange2,
                                strReferencerangeUnit, dtPrescriber, dtOrganization,
                                    strProcedureCode, strProcedureCodeSys, strProcedureDispName, strProcedureCodesysName, objProcedureOriginalText, objProcedureQualifier, Proceduretranslation,
                                dr.ItemArray[i].ToString(), "N", strResultValueType);

                        }

                    }
                }
                else
                {
                    // Without a row, one placeholder component is built with empty codes and
                    // value. Index 0 is passed because CreateComponent4 treats i == 0 as slot 0,
                    // not as slot i - 1.
                    objPOCD_MT000040Component4_01 = new POCD_MT000040Component4[1];
                    objPOCD_MT000040Component4_01[0] = new POCD_MT000040Component4();
                    //CreateComplete
                    objPOCD_MT000040Component4_01 = CreateComponent4(objPOCD_MT000040Component4_01, 0,
                        dr,
                        string.Empty,
                         objSectionName,
                        strStatusCode, strStatusCodeSys,
                        strStatusDispName, strStatusCodesysName,
                        objStatusOriginalText, objStatusQualifier, Statustranslation,
                        objTemplateIdentifier,
                        //Coded Observation
                        string.Empty, string.Empty,
                        string.Empty, string.Empty,
                        objOriginalText, objQualifier, translation, true,
                        EffectiveLow, EffectiveHigh, strRefrenceRange1, strRefrenceRange2,
                        strReferencerangeUnit, dtPrescriber, dtOrganization,
                            strProcedureCode, strProcedureCodeSys, strProcedureDispName, strProcedureCodesysName, objProcedureOriginalText, objProcedureQualifier, Proceduretranslation,
                        string.Empty, "N", strResultValueType);

                }



            }
            else if (objSectionName == CDACommon.SectionName.Results){

                // Results reads every row of drFull's table, not just drFull itself. There is one
                // component per row, in table order.
                if (drFull != null){
                    // Example: a table of 3 rows gives slots 0 to 2. Their text references become
                    // "#Results1" to "#Results3" inside CreateComponent4.
                    objPOCD_MT000040Component4_01 = new POCD_MT000040Component4[drFull.Table.Rows.Count];

                    for (int i = 0; i < drFull.Table.Rows.Count; i++)
                    {
                        // The slot is created before the call for the same reason as in Vitals.
                        // Each row supplies its own LOINC code and text, order and review times,
                        // reference range, units, CPT procedure code and text, value and value
                        // type. These override the method arguments of the same role.
                        // strRefrenceRange2 and the fixed "N" interpretation still come from
                        // outside the row.
                        objPOCD_MT000040Component4_01[i] = new POCD_MT000040Component4();
                        //CreateComplete
                        objPOCD_MT000040Component4_01 = CreateComponent4(objPOCD_MT000040Component4_01, i,
                            drFull.Table.Rows[i],
                            string.Empty,
                            objSectionName,
                          strStatusCode, strStatusCodeSys,
                            strStatusDispName, strStatusCodesysName,
                            objStatusOriginalText, objStatusQualifier, Statustranslation,
                            objTemplateIdentifier,
                            //Coded Observation
                            drFull.Table.Rows[i]["ResultLOINC"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC),
                            (drFull.Table.Rows[i]["cobx_observation_identifier_text"].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC),
                            objOriginalText, objQualifier, translation, true,
                            drFull.Table.Rows[i]["order_date"].ToString(), drFull.Table.Rows[i]["cltm_res_rev_datetime"].ToString(), drFull.Table.Rows[i]["cobx_reference_range"].ToString(), strRefrenceRange2,
                           drFull.Table.Rows[i]["cobx_units_text"].ToString(), dtPrescriber, dtOrganization,
                                drFull.Table.Rows[i]["ResultCPTCode"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), (drFull.Table.Rows[i]["cobr_universal_service_identifier_text"].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CPT4), objProcedureOriginalText, objProcedureQualifier, Proceduretranslation,
                            (drFull.Table.Rows[i]["cobx_observation_value"].ToString()), "N", drFull.Table.Rows[i]["cobx_observation_value_type"].ToString());
                    }
                }
                else
                {
                    // Without drFull, one placeholder component with empty codes is built from dr.
                    // Inside CreateComponent4, a null dr gives the "#NoResults" reference and a
                    // non-null dr gives "#Results1".
                    objPOCD_MT000040Component4_01 = new POCD_MT000040Component4[1];
                    objPOCD_MT000040Component4_01[0] = new POCD_MT000040Component4();
                    //CreateComplete
                    objPOCD_MT000040Component4_01 = CreateComponent4(objPOCD_MT000040Component4_01, 0,
                        dr,
                        string.Empty,
                        objSectionName,
                        strStatusCode, strStatusCodeSys,
                        strStatusDispName, strStatusCodesysName,
                        objStatusOriginalText, objStatusQualifier, Statustranslation,
                        objTemplateIdentifier,
                        //Coded Observation
                        string.Empty, string.Empty,
                        string.Empty, string.Empty,
                        objOriginalText, objQualifier, translation, true,
                        EffectiveLow, EffectiveHigh, strRefrenceRange1, strRefrenceRange2,
                        strReferencerangeUnit, dtPrescriber, dtOrganization,
                        strProcedureCode, strProcedureCodeSys, strProcedureDispName, strProcedureCodesysName, objProcedureOriginalText, objProcedureQualifier, Proceduretranslation,
                        string.Empty, "N", strResultValueType);

                }
            }
            else{
                // Other sections use the overload that allocates its own array. In that array a
                // procedure precedes the observation, and the caller's value and interpretation
                // codes are passed through unchanged.
                objPOCD_MT000040Component4_01 = CreateComponent4(dr, RowID,
                    objSectionName,
                   strStatusCode, strStatusCodeSys,
                    strStatusDispName, strStatusCodesysName,
                    objStatusOriginalText, objStatusQualifier, Statustranslation,
                    objTemplateIdentifier,
                    //Coded Observation
                   strCode, strCodeSys,
                    strDispName, strCodesysName,
                    objOriginalText, objQualifier, translation, true,
                    EffectiveLow, EffectiveHigh, strRefrenceRange1, strRefrenceRange2,
                    strReferencerangeUnit, dtPrescriber, dtOrganization,
                        strProcedureCode, strProcedureCodeSys, strProcedureDispName, strProcedureCodesysName, objProcedureOriginalText, objProcedureQualifier, Proceduretranslation,
                   strValueCode,strInterpretationCode,strResultValueType);

            }


            //createOrganizer
            objPOCD_MT000040Organizer = CreateOrganizer(objTempID, objID,
                objCD, objStatusCode, objEffectiveTime, objPOCD_MT000040Component4_01,objSectionName);
            // Every section reaches this point with a code, a status, an effective time and a
            // component array.
            return objPOCD_MT000040Organizer;
        
        }

        /// <summary>
        /// Copies each non-null part onto a new organizer. A null part leaves that property at its
        /// default instead of overwriting it. The class code is CLUSTER for Vitals and BATTERY for
        /// all other sections, and the mood code is always "EVN" (event).
        /// </summary>
        public POCD_MT000040Organizer CreateOrganizer(II[] objTempID, II[] objID,
            CD objCode, CS objStatusCode, IVL_TS objEffectiveTime,
            POCD_MT000040Component4[] objcomponent, CDACommon.SectionName objSectionName)
        {
            POCD_MT000040Organizer objPOCD_MT000040Organizer = new POCD_MT000040Organizer();
            if (objSectionName == CDACommon.SectionName.Vitals){
                objPOCD_MT000040Organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
            }
            else{
                objPOCD_MT000040Organizer.classCode = x_ActClassDocumentEntryOrganizer.BATTERY;
            }
            
            // The mood code is fixed, so every organizer built here records something that
            // happened.
            objPOCD_MT000040Organizer.moodCode = "EVN";

            if (objTempID != null)
                objPOCD_MT000040Organizer.templateId = objTempID;
            if (objID != null)
                objPOCD_MT000040Organizer.id = objID;
            if (objCode != null)
                objPOCD_MT000040Organizer.code = objCode;
            if (objStatusCode != null)
                objPOCD_MT000040Organizer.statusCode = objStatusCode;
            if (objEffectiveTime != null)
                objPOCD_MT000040Organizer.effectiveTime = objEffectiveTime;
            if (objcomponent != null)
                objPOCD_MT000040Organizer.component = objcomponent;
            return objPOCD_MT000040Organizer;
        }
        /// <summary>
        /// Fills the Item of one existing slot in objComponent4 and returns the same array. The
        /// caller must have created the target element first, or setting Item fails. The section
        /// decides which slot is written and which text reference the observation gets. The
        /// caller's value, interpretation and result value type are passed into
        /// CreateCommonObservation together with the row.
        /// </summary>
        public POCD_MT000040Component4[] CreateComponent4(POCD_MT000040Component4[] objComponent4, int i,
           DataRow dr, string RowID, CDACommon.SectionName objSectionName,
            string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName, ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation,
            CDACommon.TemplateIdentifier objTemplateIdentifier,
            string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation, bool IsSubEntry,
            string EffectiveLow, string EffectiveHigh, string strRefrenceRange1, string strRefrenceRange2, string strReferencerangeUnit,
            DataTable dtPrescriber, DataTable dtOrganization,
             string strProcedureCode, string strProcedureCodeSys, string strProcedureDispName, string strProcedureCodesysName, ED objProcedureOriginalText, CR[] objProcedureQualifier, CD[] Proceduretranslation,
            string strValueCode,string strInterpretationCode,string strResultValueType
            )
        {
            // The initial objects are only placeholders. Each branch replaces the observation with
            // the result of CreateCommonObservation.
            object objPOCD_MT000040Observation = new object();
            object objPOCD_MT000040Procedure = new object();

            // The Vitals text reference is RowID with the column index appended. For example,
            // RowID "V" and i = 2 give "V2", so each vital sign points to its own narrative cell.
            if (objSectionName == CDACommon.SectionName.Vitals){
                //Create observation

                objPOCD_MT000040Observation = CreateCommonObservation(string.Empty, string.Empty,
                    strCode,
                    strCodeSys, strDispName, strCodesysName,
                    objOriginalText, objQualifier, translation,
                    strStatusCode, strStatusCodeSys,
                    strStatusDispName, strStatusCodesysName,
                    objStatusOriginalText, objStatusQualifier, Statustranslation,
                    strValueCode, string.Empty, string.Empty, string.Empty,
                    null, null, null,
                    (RowID + i.ToString()), EffectiveLow, EffectiveHigh,objSectionName, dr, string.Empty, string.Empty,
                    string.Empty, string.Empty,
                     null, null, null,
                    strRefrenceRange1, strRefrenceRange2, strReferencerangeUnit,strInterpretationCode,
                    strResultValueType,string.Empty);

                // Index 0 is the no-row placeholder case and writes slot 0. Any other index is a
                // column number, which is shifted down by one to match the array sized
                // Columns.Count - 1.
                if (i == 0){
                    objComponent4[0].Item = objPOCD_MT000040Observation;
                }
                else{
                    // Example: i = 1 writes slot 0 and i = 3 writes slot 2. The caller must pass i
                    // >= 1 here.
                    objComponent4[(i - 1)].Item = objPOCD_MT000040Observation;
                }
            }
            else if (objSectionName == CDACommon.SectionName.Results){

                // With a row, the reference is "#Results" plus the 1-based position. Row index 0
                // becomes "#Results1".
                if (dr != null){
                    //Create observation

                    objPOCD_MT000040Observation = CreateCommonObservation(string.Empty, string.Empty,
                        strCode,
                        strCodeSys, strDispName, strCodesysName,
                        objOriginalText, objQualifier, translation,
                        strStatusCode, strStatusCodeSys,
                        strStatusDispName, strStatusCodesysName,
                        objStatusOriginalText, objStatusQualifier, Statustranslation,
                        strValueCode, string.Empty, string.Empty, string.Empty,
                        null, null, null,
                        ("#Results" + (i + 1).ToString()), EffectiveLow, EffectiveHigh, objSectionName, dr, string.Empty, string.Empty,
                        string.Empty, string.Empty,
                         null, null, null,
                        strRefrenceRange1, strRefrenceRange2, strReferencerangeUnit, strInterpretationCode,
                    strResultValueType,string.Empty);

                    // Results uses i directly as the slot, because the caller sized the array to
                    // the row count.
                    objComponent4[i].Item = objPOCD_MT000040Observation;
                }
                else{
                    //Create observation

                    objPOCD_MT000040Observation = CreateCommonObservation(string.Empty, string.Empty,
                        strCode,
                        strCodeSys, strDispName, strCodesysName,
                        objOriginalText, objQualifier, translation,
                        strStatusCode, strStatusCodeSys,
                        strStatusDispName, strStatusCodesysName,
                        objStatusOriginalText, objStatusQualifier, Statustranslation,
                        strValueCode, string.Empty, string.Empty, string.Empty,
                        null, null, null,
                        ("#NoResults"), EffectiveLow, EffectiveHigh, objSectionName, dr, string.Empty, string.Empty,
                        string.Empty, string.Empty,
                         null, null, null,
                        strRefrenceRange1, strRefrenceRange2, strReferencerangeUnit,strInterpretationCode,
                    strResultValueType,string.Empty);

                    // Same direct index as above. The single-placeholder caller passes 0.
                    objComponent4[i].Item = objPOCD_MT000040Observation;
                }

            }
            else{
                //Create observation

                objPOCD_MT000040Observation = CreateCommonObservation(string.Empty, string.Empty,
                    strCode,
                    strCodeSys, strDispName, strCodesysName,
                    objOriginalText, objQualifier, translation,
                    strStatusCode, strStatusCodeSys,
                    strStatusDispName, strStatusCodesysName,
                    objStatusOriginalText, objStatusQualifier, Statustranslation,
                    strValueCode, string.Empty, string.Empty, string.Empty,
                    null, null, null,
                    RowID, EffectiveLow, EffectiveHigh, objSectionName, dr, string.Empty, string.Empty,
                    string.Empty, string.Empty,
                     null, null, null,
                    strRefrenceRange1, strRefrenceRange2, strReferencerangeUnit,strInterpretationCode,
                    strResultValueType,string.Empty);

                // The slot is written at i, so the caller must size the array beyond i.
                objComponent4[i].Item = objPOCD_MT000040Observation;
            }

            POCD_MT000040AssignedEntity objAssignedEntity = new POCD_MT000040AssignedEntity();

            // The assigned entity is built from the prescriber and organization tables.
            objAssignedEntity = CreateAssignedEntity(dtPrescriber, dtOrganization);


            // This is the same array instance that was passed in, now with one more Item set.
            return objComponent4;
        }

        /// <summary>
        /// Builds a fresh two-slot component array for one row. For Vitals and Results only slot 0
        /// is filled, with the observation. Other sections put a procedure in slot 0 and the
        /// observation in slot 1. The observation's text reference is RowID exactly as given.
        /// </summary>
        public POCD_MT000040Component4[] CreateComponent4(DataRow dr, string RowID,
          CDACommon.SectionName objSectionName,
           string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName, ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation,
           CDACommon.TemplateIdentifier objTemplateIdentifier,
           string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation, bool IsSubEntry,
           string EffectiveLow, string EffectiveHigh, string strRefrenceRange1, string strRefrenceRange2, string strReferencerangeUnit,
           DataTable dtPrescriber, DataTable dtOrganization,
           string strProcedureCode, string strProcedureCodeSys, string strProcedureDispName, string strProcedureCodesysName, ED objProcedureOriginalText, CR[] objProcedureQualifier, CD[] Proceduretranslation,
            string strValueCode, string strInterpretationCode, string strResultValueType
            )
        {

            // Two slots are allocated for every section, but only slot 0 is created here. Slot 1
            // is created only in the procedure branch below.
            POCD_MT000040Component4[] objPOCD_MT000040Component4 = new POCD_MT000040Component4[2];
            objPOCD_MT000040Component4[0] = new POCD_MT000040Component4();

            // Placeholders only; both are replaced before use.
            object objPOCD_MT000040Observation = new object();
            object objPOCD_MT000040Procedure = new object();

            //Create observation
            objPOCD_MT000040Observation = CreateCommonObservation(string.Empty, string.Empty,
                strCode,
                strCodeSys, strDispName, strCodesysName,
                objOriginalText, objQualifier, translation,
                strStatusCode, strStatusCodeSys,
                strStatusDispName, strStatusCodesysName,
                objStatusOriginalText, objStatusQualifier, Statustranslation,
                strValueCode, string.Empty, string.Empty, string.Empty,
                null, null, null,
                RowID, EffectiveLow, EffectiveHigh, objSectionName, dr, string.Empty, string.Empty,
                string.Empty, string.Empty,
                 null, null, null,
                strRefrenceRange1, strRefrenceRange2, strReferencerangeUnit,strInterpretationCode,
                    strResultValueType,string.Empty);

            POCD_MT000040AssignedEntity objAssignedEntity = new POCD_MT000040AssignedEntity();

            // The entity is built from the prescriber and organization tables. Only the procedure
            // branch below passes it on, as the procedure's assigned entity.
            objAssignedEntity = CreateAssignedEntity(dtPrescriber, dtOrganization);

            // Vitals and Results place only the observation, in slot 0.
            if (objSectionName == CDACommon.SectionName.Vitals){
                objPOCD_MT000040Component4[0].Item = objPOCD_MT000040Observation;
            }
            else if (objSectionName == CDACommon.SectionName.Results){
                objPOCD_MT000040Component4[0].Item = objPOCD_MT000040Observation;
            }
            else{
                // Only this branch creates slot 1, so the procedure and the observation both get a
                // component.
                objPOCD_MT000040Component4[1] = new POCD_MT000040Component4();

                // The procedure's original text comes from CreateTextReference(RowID), not from
                // objProcedureOriginalText. Because of this, the procedure and the observation
                // point to the same narrative row. Its time range, status and section are the same
                // as the observation's.
                objPOCD_MT000040Procedure = CreateCommonProcedure(string.Empty, string.Empty,
                     strProcedureCode,
                     strProcedureCodeSys, strProcedureDispName, strProcedureCodesysName,
                     CreateTextReference(RowID), objProcedureQualifier, Proceduretranslation,
                        strStatusCode, strStatusCodeSys,
                    strStatusDispName, strStatusCodesysName,
                    objStatusOriginalText, objStatusQualifier, Statustranslation,
                    RowID, EffectiveLow, EffectiveHigh, objSectionName,
                    objAssignedEntity);

                // The procedure is placed first, and the observation it relates to follows it in
                // slot 1.
                objPOCD_MT000040Component4[0].Item = objPOCD_MT000040Procedure;
                objPOCD_MT000040Component4[1].Item = objPOCD_MT000040Observation;

            }
            // The caller uses this array as the organizer's component list.
            return objPOCD_MT000040Component4;
        }
        /// <summary>
        /// Builds a CD and sets only the parts that are non-empty or non-null, leaving the rest
        /// unset.
        /// </summary>
        public CD CreateCD(string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText = null, CR[] objQualifier = null, CD[] translation = null){
            CD objCD = new CD();
            // An empty or null string is left out rather than written as an empty attribute.
            if (!string.IsNullOrEmpty(strCode))
                objCD.code = strCode;
            if (!string.IsNullOrEmpty(strCodeSys))
                objCD.codeSystem = strCodeSys;
            if (!string.IsNullOrEmpty(strDispName))
                objCD.displayName = strDispName;
            if (!string.IsNullOrEmpty(strCodesysName))
                objCD.codeSystemName = strCodesysName;
            if (objOriginalText != null)
                objCD.originalText = objOriginalText;
            if (objQualifier != null)
                objCD.qualifier = objQualifier;
            if (translation != null)
                objCD.translation = translation;
            // nullFlavor "NA" is set only when all seven inputs are empty or null. For example,
            // CreateCD("", "", "", "") gives a CD whose only property is nullFlavor "NA". If even
            // one part is supplied, such as a translation array, no null flavor is set.
            if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys)
                && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName)
                && objOriginalText == null
                 && objQualifier == null
                  && translation == null
                )
                objCD.nullFlavor = "NA";
            // The result is never null. An all-empty input still returns an object that carries
            // the null flavor.
            return objCD;
        }
        /// <summary>
        /// Builds a physical quantity holding only the value text. Unit and other parts are not set
        /// here.
        /// </summary>
        public PQ CreatePQ(string Value){
            PQ objPQ = new PQ();
            // For an empty or null value, an empty PQ is returned instead of null.
            if (!string.IsNullOrEmpty(Value)){
                objPQ.value = Value;
            }
            return objPQ;
        }

        /// <summary>
        /// Does the same as CreateCD but wraps the result in a one-element array. The same rule
        /// applies: nullFlavor "NA" only when every input is empty.
        /// </summary>
        public CD[] CreateCDArr(string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText = null, CR[] objQualifier = null, CD[] translation = null){
            // The array always has exactly one element, created before any field is set.
            CD[] objCDArr = new CD[1];
            objCDArr[0] = new CD();

            if (!string.IsNullOrEmpty(strCode))
                objCDArr[0].code = strCode;
            if (!string.IsNullOrEmpty(strCodeSys))
                objCDArr[0].codeSystem = strCodeSys;
            if (!string.IsNullOrEmpty(strDispName))
                objCDArr[0].displayName = strDispName;
            if (!string.IsNullOrEmpty(strCodesysName))
                objCDArr[0].codeSystemName = strCodesysName;
            if (objOriginalText != null)
                objCDArr[0].originalText = objOriginalText;
            if (objQualifier != null)
                objCDArr[0].qualifier = objQualifier;
            if (translation != null)
                objCDArr[0].translation = translation;
            // The null flavor rule matches CreateCD, so an all-empty call returns a one-element
            // array whose CD holds only nullFlavor "NA".
            if (string.IsNullOrEmpty(strCode) && string.IsNullOrEmpty(strCodeSys)
                && string.IsNullOrEmpty(strDispName) && string.IsNullOrEmpty(strCodesysName)
                && objOriginalText == null
                 && objQualifier == null
                  && translation == null
                )
                objCDArr[0].nullFlavor = "NA";
            return objCDArr;
        }
    }
}
