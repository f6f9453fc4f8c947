/*
 * Builds the entry-level pieces of a CDA document: preconditions, participants for encounters,
 * products and devices (UDI), procedures, coded values and narrative tables. Most methods are
 * small builders that create one HL7 object, copy onto it only the arguments that are non-null or
 * non-empty, and return it. The higher-level methods compose them: CreateParticipant and CreateUDI
 * feed CreatePlayingEntity or CreatePlayingDevice into CreateParticipantRole and then into
 * CreateParticipant2. CreateProcedureSection nests cells into rows, rows into thead and tbody, and
 * those into a table. Hospital telephone and address come from the first row of the shared
 * HospitalDT table.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Net.Http;
using CCD.DAL;

namespace CCD
{
    /// <summary>
    /// This part has the function to add the Entries
    /// Serviceevent,Medication,Supply,Result etc.
    /// </summary>
    public partial class CDADocCreation
    {
        /// <summary>
        /// Returns a one-element precondition array with typeCode PRCN and no inputs. Its criterion
        /// is an observation (classCode OBS) coded with the ASSERTION name code and display name,
        /// with a fixed SNOMED CT value. Its templateId carries June2014 as the extension.
        /// </summary>
        public POCD_MT000040Precondition[] CreatePreCondition()
        {
            POCD_MT000040Precondition[] arrObjPrecondition = new POCD_MT000040Precondition[1];
            arrObjPrecondition[0] = new POCD_MT000040Precondition();
            POCD_MT000040Criterion objCriterion = new POCD_MT000040Criterion();
            // Only code, code system and display name are filled; the original text, qualifier and
            // last argument are null.
            CD criterionCode = CreateCodeCE(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.ASSERTION), "2.16.840.1.113883.5.4", CDACommon.FetchCommonName(CDACommon.CommonNameCode.ASSERTION), String.Empty, null, null, null);
            objCriterion.classCode = "OBS";
            II[] arrObjCriteriaTempID = new II[1];
            // The one-element array created just above is discarded and replaced by the array
            // CreateArrID returns.
            arrObjCriteriaTempID = CreateArrID("2.16.840.1.113883.10.20.22.4.25", June2014);
            objCriterion.templateId = arrObjCriteriaTempID;
            objCriterion.code = criterionCode;
            CD objCriterValueCode = CreateCD("56018004", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), String.Empty, String.Empty, null, null, null);
            objCriterion.value = objCriterValueCode;
            arrObjPrecondition[0].criterion = objCriterion;
            arrObjPrecondition[0].typeCode = "PRCN";

            return arrObjPrecondition;
        }
        //Use for Encounter,Encounter Act,Encounter Diagonosis and so on
        public POCD_MT000040Participant2[] CreateParticipant(CE objCode, PN[] objName, string SectionName)
        {
            //For telephone
            String strHospTelephone = String.Empty;
            String objTel = String.Empty;
            TEL[] arrObjTelephone = null;
            // Reads HospitalDT.Rows[0] before any table check, so HospitalDT must be non-null with
            // at least one row when this method is called, or the indexer throws.
            if (!String.IsNullOrEmpty(HospitalDT.Rows[0]["mh_phone1"].ToString()))
                strHospTelephone = HospitalDT.Rows[0]["mh_phone1"].ToString().Replace('-', ' ');
            // Dashes were turned into spaces above and all spaces are removed here, so
            // "123-456-7890" becomes "1234567890", which has length 10 and is used.
            strHospTelephone = strHospTelephone.Replace(" ", "");

            // The phones are tried in order, phone1 then phone2 then phone3, each without its
            // dashes.
            if (strHospTelephone.Length == 10)
                objTel = CDACommon.CreateTelephone(strHospTelephone);
            else if (HospitalDT.Rows[0]["mh_phone2"].ToString().Replace("-", "").Length == 10)
                objTel = CDACommon.CreateTelephone(HospitalDT.Rows[0]["mh_phone2"].ToString().Replace("-", ""));
            else if (HospitalDT.Rows[0]["mh_phone3"].ToString().Replace("-", "").Length == 10)
                objTel = CDACommon.CreateTelephone(HospitalDT.Rows[0]["mh_phone3"].ToString().Replace("-", ""));
            // phone2 and phone3 only have dashes removed, not spaces, so "123 456 7890" there has
            // length 12 and is skipped; objTel stays empty when no phone reaches exactly 10
            // characters.
            if (!String.IsNullOrEmpty(objTel))
                arrObjTelephone = CreateTelephone(objTel, "WP");
            else
            {
                // The fixed fallback number goes through the same CreateTelephone formatting, so
                // the participant always gets a work-place (WP) telecom entry.
                objTel = "0000000000";
                objTel = objTel.Replace(" ", "");
                objTel = CDACommon.CreateTelephone(objTel);
                arrObjTelephone = CreateTelephone(objTel, "WP");
            }

            PN[] arrFill_Perf_Name = null;
            if (CDACommon.CheckDataTable(HospitalDT))
            {
                arrFill_Perf_Name = new PN[1];
                arrFill_Perf_Name[0] = new PN();
            }
            AD[] arrFill_Per_Addr = null;

            //To fill Address
            arrFill_Per_Addr = new AD[1];
            // mdl_add1 and mdl_add2 are joined with one space, so an empty mdl_add2 leaves a
            // trailing space; the country is empty and the address use is WP.
            arrFill_Per_Addr = CreateAddress(HospitalDT.Rows[0]["mdl_add1"].ToString()
                                             + " " + HospitalDT.Rows[0]["mdl_add2"].ToString(),
                                             HospitalDT.Rows[0]["city_name"].ToString(),
                                             HospitalDT.Rows[0]["state_code"].ToString(),
                                             HospitalDT.Rows[0]["zip_code"].ToString(), String.Empty,
                                             CDACommon.CCDCDAAddressType.WP);

            //for File Participant2
            POCD_MT000040Participant2[] arrFill_Participant;
            // Compares against the enum member's name, so callers must pass
            // CDACommon.SectionName.Encounter.ToString(); any other string, including null, takes
            // the product branch below.
            if (SectionName == CDACommon.SectionName.Encounter.ToString())
            {
                // Encounter branch: the playing entity has classCode PLC and carries the caller's
                // objCode; it becomes the Item of an SDLOC role under a LOC participant.
                POCD_MT000040PlayingEntity playingEntity = CreatePlayingEntity(CDACommon.CCDCDAClassCode.PLC.ToString(), null,
                                                             objCode, null, null, null);
                // All-empty arguments are passed, and the result is used as the role's code; its
                // content depends on CreateCodeCE.
                CE objAwareCode = CreateCodeCE(String.Empty, String.Empty, String.Empty, String.Empty, null, null, null);
             II[] arrTempId = CreateArrID("2.16.840.1.113883.10.20.22.4.32", String.Empty);
             // The location role gets the template id, the hospital address and the telecom built
             // above; realm, scoping entity and type id stay unset.
             arrFill_Participant = CreateParticipant2("LOC",CreateParticipantRole("SDLOC", arrTempId, null, objAwareCode, arrFill_Per_Addr, playingEntity, null, null, arrObjTelephone, null), null, null, null, null, null, null);
            }
            else
            {
                // Non-encounter branch: a manufactured-material (MMAT) entity carrying objCode
                // sits in a MANU role under a CSM participant, with telecom but no address or
                // template id.
                POCD_MT000040PlayingEntity plentity = CreatePlayingEntity(CDACommon.CCDCDAClassCode.MMAT.ToString(), null, objCode, null, null, null);
                arrFill_Participant = CreateParticipant2("CSM", CreateParticipantRole("MANU", null, null, null, null, plentity, null, null, arrObjTelephone, null), null, null, null, null, null, null);
            }

            // CreateParticipant2 always returns a one-element array, so the caller always gets
            // exactly one participant.
            return arrFill_Participant;
        }
        //Use for UDI
        public POCD_MT000040Participant2[] CreateUDI(DataTable dtUDI)
        {
            // Null stays the result only until one of the branches below assigns it; both branches
            // assign a non-null array.
            POCD_MT000040Participant2[] arrDeviceParticipant = null;
            // A non-empty table yields one DEV participant per row; a null or empty table falls to
            // the else branch and yields one default participant.
            if (dtUDI != null && dtUDI.Rows.Count > 0)
            {
                arrDeviceParticipant = new POCD_MT000040Participant2[dtUDI.Rows.Count];
                for (int UdiCount = 0; UdiCount < dtUDI.Rows.Count; UdiCount++)
                {

                    // The product-instance template id has an empty extension and is rebuilt for
                    // every row.
                    II[] productinstance = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProductInstance), String.Empty);
                    // The row's "UDI" column becomes the extension of an id under the
                    // ScopingEntity root, so each device's id differs only by that value.
                    II[] Id = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ScopingEntity), dtUDI.Rows[UdiCount]["UDI"].ToString());

                    // The "Device Code" and "Device Description" columns supply a SNOMED CT code;
                    // these column names, and "UDI", must exist in dtUDI or the indexer throws.
                    CE objCode = CreateCodeCE(dtUDI.Rows[UdiCount]["Device Code"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dtUDI.Rows[UdiCount]["Device Description"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);

                    POCD_MT000040Device objDevice = CreatePlayingDevice(objCode);
                    POCD_MT000040Entity scopeEntity = new POCD_MT000040Entity();
                    scopeEntity.id = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ScopingEntity), String.Empty);
                    // CreateParticipant2 returns a one-element array, and [0] takes its single
                    // participant into this row's slot of the result.
                    arrDeviceParticipant[UdiCount] = CreateParticipant2("DEV", CreateParticipantRole("MANU", productinstance, Id, null, null, objDevice, null, scopeEntity, null, null), null, null, null, null, null, null)[0];
                }
            }
            else
            {
                II[] productinstance = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProductInstance), String.Empty);
                II[] Id = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ScopingEntity),String.Empty);
                // Without rows, a fixed SNOMED CT code with the display name "Implants" is used,
                // and the id has an empty extension.
                CE objCode = CreateCodeCE("40388003", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), "Implants", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);

                POCD_MT000040Device objDevice = CreatePlayingDevice(objCode);
                POCD_MT000040Entity scopeEntity = new POCD_MT000040Entity();
                scopeEntity.id = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ScopingEntity), String.Empty);
                // In the empty case, the one-element array from CreateParticipant2 is returned
                // directly.
                arrDeviceParticipant = CreateParticipant2("DEV", CreateParticipantRole("MANU", productinstance, Id, null, null, objDevice, null, scopeEntity, null, null), null, null, null, null, null, null);
            }
            return arrDeviceParticipant;
        }


        //CreateProcedureSection
        public POCD_MT000040Section CreateProcedureSection()
        {
            // Builds a narrative table with one header row (Procedure, Date) and one body row of
            // fixed values, followed by a procedure entry with a DEV participant.
            II[] arrTempId = CreateArrID("2.16.840.1.113883.10.20.1.12", String.Empty);
            CE objCode = CreateCodeCE("47519-4",
                                    CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), String.Empty,
                                    String.Empty, null, null, null);
            ST Title = CreateTitle("Procedures");
            object[] objItem = new object[1];
            objItem[0] = new object();

            //Table object in section narrative "text"
            string[] strTHValue = new string[1] { "Procedure" };
            string[] strTHValue1 = new string[1] { "Date" };
            // Each header and body cell is built from a single-string array, so each cell holds
            // one text value.
            StrucDocTh TH1 = CreateTblHeadrowTH(strTHValue);
            StrucDocTh TH2 = CreateTblHeadrowTH(strTHValue1);
            object[] TableTH = new object[2] { TH1, TH2 };

            string[] strTDValue = new string[1] { "Total hip replacement, left" };
            string[] strTDValue1 = new string[1] { "1998" };
            StrucDocTd TD1 = CreateTblBodyrowTD(strTDValue);
            StrucDocTd TD2 = CreateTblBodyrowTD(strTDValue1);
            object[] TableTD = new object[2] { TD1, TD2 };

            // The header cells go into one tr wrapped in a thead; the body cells go into one tr
            // wrapped in a single tbody.
            StrucDocTr[] TR = CreateTblHeadrow(TableTH);
            StrucDocTr[] TR1 = CreateTblBodyrow(TableTD);

            StrucDocThead Header = new StrucDocThead();
            Header = CreateHeader(TR);

            StrucDocTbody[] Body = CreateBody(TR1);

            StrucDocTable Table = new StrucDocTable();
            // Only border "1", width "100%", the thead and the tbody are set; every other table
            // attribute is left out because the arguments are empty or null.
            Table = CreateTable("1", "100%", Header, Body, null, String.Empty, String.Empty, String.Empty, null, String.Empty, String.Empty, String.Empty, null);

            StrucDocText TextNarrative = new StrucDocText();
            objItem[0] = Table;

            //Table Value assigned to Text Narrative
            TextNarrative = CreateTextTable(objItem);

            II[] objID = CreateArrID("2.16.840.1.113883.10.20.1.29",String.Empty);

            // Original text carries only a reference to "#Proc1" and no text of its own.
            ED objEDCode = CreateOriginalText(String.Empty, "#Proc1");
            CD objCode1 = CreateCD("7771000", String.Empty, "Left", String.Empty, null, null, null);
            CV objName = CreateCV("272741003", String.Empty, "Laterality", String.Empty, null, null);
            // A single qualifier pairs the name "Laterality" with the value "Left".
            CR[] objQualifier = CreateQualifier(objName, objCode1);

            // The procedure code keeps SNOMED CT as its code system and attaches the original-text
            // reference and the laterality qualifier.
            CD objCode2 = CreateCD("52734007",CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                               "Total hip replacement", String.Empty, objEDCode, objQualifier, null);
            II[] Procedureguid = CreateArrID("e401f340-7be2-11db-9fe1-0800200c9a66", String.Empty);
            CS Status = new CS();
                Status = CreateCodeCS(
                    CDACommon.Statuscode.completed.ToString(), String.Empty, String.Empty, String.Empty, null, null, null);
                 IVL_TS Time = new IVL_TS();
                    Time.value = "1998";

            // AssignedAuthor Id VALUE
            II[] objAssignedAuthorID = CreateArrID("03ca01b0-7be1-11db-9fe1-0800200c9a66", String.Empty);
            
             
            //AssignedAuthor Assigned by ID attribute.
            II[] objDeviceRoleTempID = CreateArrID("2.16.840.1.113883.10.20.1.52", String.Empty);
            POCD_MT000040ParticipantRole objDeviceRole = new POCD_MT000040ParticipantRole();
            // A MANU role with a template id and the assigned-author id, but no playing device,
            // scoping entity or telecom.
            objDeviceRole = CreateParticipantRole("MANU",
                                                  objDeviceRoleTempID, objAssignedAuthorID, null, null, null, null, null, null, null);
            POCD_MT000040Participant2[] ProcedureParticipant = CreateParticipant2("DEV", objDeviceRole, null, null, null, null, null, null);
            
            POCD_MT000040Procedure objProcedure = new POCD_MT000040Procedure();
            
            // The template-id array fills the templateId parameter and Procedureguid fills id; no
            // entry relationships are passed.
            objProcedure = CreateProcedure(objID, objCode2,Status,null,Procedureguid, ProcedureParticipant, Time);//Procedureguid is passing ID

            POCD_MT000040Section objSection = new POCD_MT000040Section();
            
           
            return objSection;
        }
        /// <summary>
        /// Always sets classCode PROC and moodCode EVN; every other argument is copied only when it
        /// is non-null.
        /// </summary>
        public POCD_MT000040Procedure CreateProcedure(II[] objTempID, CD objCode, CS objStatusCode, POCD_MT000040EntryRelationship[] objEntryRelation,
                                                         II[] objID, POCD_MT000040Participant2[] objParticipant, IVL_TS objEffectiveTime)
        {
            POCD_MT000040Procedure Procedure = new POCD_MT000040Procedure();
            Procedure.classCode = CDACommon.CCDCDAClassCode.PROC.ToString();
            Procedure.moodCode = x_DocumentProcedureMood.EVN;

            if (objTempID != null)
                Procedure.templateId = objTempID;
            if (objID != null)
                Procedure.id = objID;
            if (objCode != null)
            {
                // A code whose nullFlavor is "NA" marks the procedure as negated, and the code is
                // still attached either way.
                if (objCode.nullFlavor == "NA")
                {
                    Procedure.negationInd = true;
                    // negationIndSpecified must be true alongside negationInd, or XmlSerializer
                    // leaves the bool attribute out of the output.
                    Procedure.negationIndSpecified = true;
                    Procedure.code = objCode;
                }
                else
                {
                    Procedure.code = objCode;
                }
            }
            if (objStatusCode != null)
                Procedure.statusCode = objStatusCode;
            if (objEntryRelation != null)
                Procedure.entryRelationship = objEntryRelation;
            if (objParticipant != null)
                Procedure.participant = objParticipant;
            if (objEffectiveTime != null)
                Procedure.effectiveTime = objEffectiveTime;

            return Procedure;
        }
        /// <summary>
        /// Returns null when both arguments are null or empty, so callers must accept a null
        /// original text.
        /// </summary>
        public ED CreateOriginalText(String strTextValue, String strRefval)
        {
            ED objOriginalText = null;
            if (!String.IsNullOrEmpty(strRefval) || !String.IsNullOrEmpty(strTextValue))
                objOriginalText = new ED();
            // The reference is built by CreatewithoutArrTelephone with an empty use, so only the
            // reference value is supplied.
            if (!String.IsNullOrEmpty(strRefval))
            {
                TEL objTelephone = new TEL();
                objTelephone = CreatewithoutArrTelephone(strRefval, string.Empty);
                objOriginalText.reference = objTelephone;
            }
            if (!String.IsNullOrEmpty(strTextValue))
            {
                String[] strTextOriginalarr = new string[1] { strTextValue };
                // The text is stored as a one-element string array.
                objOriginalText.Text = strTextOriginalarr;
            }
            return objOriginalText;
        }
        /// <summary>
        /// Always returns a one-element array whose single qualifier holds the given name and
        /// value, even when they are null.
        /// </summary>
        public CR[] CreateQualifier(CV objName, CD objValue)
        {
            CR[] objQualifier = new CR[1];
            objQualifier[0] = new CR();
            objQualifier[0].name = objName;
            objQualifier[0].value = objValue;
             return objQualifier;
        }
        /// <summary>
        /// Empty strings and null objects are skipped, so an unused field stays unset rather than
        /// holding an empty value.
        /// </summary>
        public CV CreateCV(String strCode, String strCodeSys, String strDispName, String strCodesysName, ED objOriginalText, CR[] objQualifier)
        {
            CV objCodeCv = new CV();
            if (!String.IsNullOrEmpty(strCode))
                objCodeCv.code = strCode;
            if (!String.IsNullOrEmpty(strCodeSys))
                objCodeCv.codeSystem = strCodeSys;
            if (!String.IsNullOrEmpty(strDispName))
                objCodeCv.displayName = strDispName;
            if (!String.IsNullOrEmpty(strCodesysName))
                objCodeCv.codeSystemName = strCodesysName;
            if (objOriginalText != null)
                objCodeCv.originalText = objOriginalText;
            if (objQualifier != null)
                objCodeCv.qualifier = objQualifier;
            return objCodeCv;
        }
        /// <summary>
        /// Always returns a one-element array. typeCode is skipped when it is empty, but
        /// contextControlCode is checked only against null, so an empty string is still assigned to
        /// it.
        /// </summary>
        public POCD_MT000040Participant2[] CreateParticipant2(string strTypeCode, POCD_MT000040ParticipantRole objParticipantRole, CS[] objRealmCode, II[] objTemplateId, IVL_TS objTime, POCD_MT000040InfrastructureRoottypeId objTypeId, string objContextControlCode, CE objAwareCode)
        {

            POCD_MT000040Participant2[] objParticipant = new POCD_MT000040Participant2[1];
            objParticipant[0] = new POCD_MT000040Participant2();

            if (!String.IsNullOrEmpty(strTypeCode))
                objParticipant[0].typeCode = strTypeCode;
            if (objParticipantRole != null)
                objParticipant[0].participantRole = objParticipantRole;
            if (objRealmCode != null)
                objParticipant[0].realmCode = objRealmCode;
            if (objTemplateId != null)
                objParticipant[0].templateId = objTemplateId;
            if (objTime != null)
                objParticipant[0].time = objTime;
            if (objTypeId != null)
                objParticipant[0].typeId = objTypeId;
            if (objContextControlCode != null)
                objParticipant[0].contextControlCode = objContextControlCode;
            if (objAwareCode != null)
                objParticipant[0].awarenessCode = objAwareCode;
            return objParticipant;
        }

        /// <summary>
        /// objItem becomes the role's Item; in this code it is a playing entity or a device.
        /// </summary>
        public POCD_MT000040ParticipantRole CreateParticipantRole(string strClassCode, II[] objTemplateID, II[] objID, CE objCode, AD[] objAdd, object objItem, CS[] objRealmCode, POCD_MT000040Entity objEntity, TEL[] objTel, POCD_MT000040InfrastructureRoottypeId objTypeid)
        {
            POCD_MT000040ParticipantRole objParticipantRole = new POCD_MT000040ParticipantRole();

            if (!String.IsNullOrEmpty(strClassCode))
                objParticipantRole.classCode = strClassCode;
            if (objTemplateID != null)
                objParticipantRole.templateId = objTemplateID;
            if (objID != null)
                objParticipantRole.id = objID;
            if (objCode != null)
                objParticipantRole.code = objCode;
            if (objAdd != null)
                objParticipantRole.addr = objAdd;
            if (objItem != null)
                objParticipantRole.Item = objItem;
            if (objRealmCode != null)
                objParticipantRole.realmCode = objRealmCode;
            if (objEntity != null)
                objParticipantRole.scopingEntity = objEntity;
            if (objTel != null)
                objParticipantRole.telecom = objTel;
            if (objTypeid != null)
                objParticipantRole.typeId = objTypeid;
            return objParticipantRole;
        }

        //Used for Playing Entity
        public POCD_MT000040PlayingEntity CreatePlayingEntity(string strClassCode, II[] objTemplateID, CE objCode, CS[] objRealmCode, POCD_MT000040InfrastructureRoottypeId objTypeid, PN[] objName)
        {
            // Copies each argument only when it is non-empty or non-null, onto a new playing
            // entity.
            POCD_MT000040PlayingEntity objPlentity = new POCD_MT000040PlayingEntity();
            if (!String.IsNullOrEmpty(strClassCode))
                objPlentity.classCode = strClassCode;
            if (objTemplateID != null)
                objPlentity.templateId = objTemplateID;
            if (objCode != null)
                objPlentity.code = objCode;
            if (objRealmCode != null)
                objPlentity.realmCode = objRealmCode;
            if (objTypeid != null)
                objPlentity.typeId = objTypeid;
            if (objName != null)
                objPlentity.name = objName;
            return objPlentity;
        }

        //USED FOR CREATE UDI
        public POCD_MT000040Device CreatePlayingDevice(CE Code)
        {
            // A null code returns a device with no code.
            POCD_MT000040Device objDevice = new POCD_MT000040Device();
            if (Code != null)
            { objDevice.code = Code; }
            return objDevice;
        }

        //Create Table 
        public StrucDocTable CreateTable(string strBorder, string strWidth, StrucDocThead objHeader, StrucDocTbody[] objBody, StrucDocTfoot objFooter, string objSummary, string strStyleCode, string strLanguage, object[] objItems, string strID, string objCellspacing, string objCellpadding, StrucDocCaption objCaption)
        {
            // Empty strings and null objects are skipped, so leaving an argument empty omits that
            // table attribute.
            StrucDocTable objTable = new StrucDocTable();

            if (!String.IsNullOrEmpty(strBorder))
                objTable.border = strBorder;
            if (!String.IsNullOrEmpty(strWidth))
                objTable.width = strWidth;
            if (objHeader != null)
                objTable.thead = objHeader;
            if (objBody != null)
                objTable.tbody = objBody;
            if (objFooter != null)
                objTable.tfoot = objFooter;
            if (!String.IsNullOrEmpty(objSummary))
                objTable.summary = objSummary;
            if (!String.IsNullOrEmpty(strStyleCode))
                objTable.styleCode = strStyleCode;
            if (!String.IsNullOrEmpty(strLanguage))
                objTable.language = strLanguage;
            if (objItems != null)
                objTable.Items = objItems;
            if (!String.IsNullOrEmpty(strID))
                objTable.ID = strID;
            if (!String.IsNullOrEmpty(objCellspacing))
                objTable.cellspacing = objCellspacing;
            if (!String.IsNullOrEmpty(objCellpadding))
                objTable.cellpadding = objCellpadding;
            if (objCaption != null)
                objTable.caption = objCaption;
            return objTable;
        }

        //Create Header in Table
        public StrucDocThead CreateHeader(StrucDocTr[] objTR)
        {
            StrucDocThead objHeader = new StrucDocThead();

            // A null row array leaves the thead without rows.
            if (objTR != null)
                objHeader.tr = objTR;
            return objHeader;
        }

        //Create Body in Table
        public StrucDocTbody[] CreateBody(StrucDocTr[] objTR)
        {
            // Always one tbody, which holds every row passed in.
            StrucDocTbody[] objbody = new StrucDocTbody[1];
            objbody[0] = new StrucDocTbody();

            if (objTR != null)
                objbody[0].tr = objTR;
            return objbody;
        }

        //Create Headrow in a Table for header
        public StrucDocTr[] CreateTblHeadrow(object[] TableTH, int val)
        {
            // Creates val rows that all share the same TableTH array, so a change to one row's
            // items shows in every row. A val of 0 gives an empty array, and a negative val makes
            // the array allocation throw OverflowException.
            StrucDocTr[] TR = new StrucDocTr[val];
            for (int i = 0; i < val; i++)
            {
                TR[i] = new StrucDocTr();
                TR[i].Items = TableTH;
            }
            return TR;
        }

        //Create Headrow in a Table
        public StrucDocTr[] CreateTblHeadrow(object[] TableTH)
        {
            // One header row holding all the given cells.
            StrucDocTr[] arrTR = new StrucDocTr[1];
            arrTR[0] = new StrucDocTr();
            arrTR[0].Items = TableTH;
            return arrTR;
        }

        //Create Bodyrow in a Table
        public StrucDocTr[] CreateTblBodyrow(object[] TableTD)
        {
            // One body row holding all the given cells.
            StrucDocTr[] arrTR = new StrucDocTr[1];
            arrTR[0] = new StrucDocTr();
            arrTR[0].Items = TableTD;
            return arrTR;
        }

        //Create Col in a Table
        public StrucDocTd CreateTblBodyrowTD(String[] strValue)
        {
            StrucDocTd TD = new StrucDocTd();
            // The string array becomes the cell's text, with one entry per text node.
            TD.Text = strValue;
            return TD;
        }

        //Create Col in a Table for Header
        public StrucDocTh CreateTblHeadrowTH(String[] strValue, int val)
        {
            StrucDocTh TH = new StrucDocTh();
            // Each pass assigns the same array, so val only decides whether Text is set at all: a
            // val of 0 leaves it unset.
            for (int i = 0; i < val; i++)
            {
                TH.Text = strValue;
            }
            return TH;
        }

        //Create Col in a Table for Header
        public StrucDocTh CreateTblHeadrowTH(String[] strValue)
        {
            // The header cell's text is set to the given array as it stands.
            StrucDocTh TH = new StrucDocTh();
            TH.Text = strValue;
            return TH;
        }
    }
}
