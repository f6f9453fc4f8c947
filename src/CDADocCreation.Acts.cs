/*
 * Builds CDA entry objects from DataRow data and a section name: acts, encounters, substance
 * administrations, and the consumable with its manufactured product. The "OnType" methods read row
 * columns and use the section to choose template ids, codes, effective times, authors and
 * negation. They then pass these parts to the plain builder overloads, CreateAct and
 * CreateSubstanceAdministration. Those overloads set only the non-null arguments and replace a
 * missing code with a CD carrying nullFlavor NA. The medication path runs
 * CreateSubstanceAdministrationOnType, then CreateConsumable, then CreateManufacturedProduct, with
 * the same two rows, RowID and section handed down each step. Note authors come from this
 * instance's ProviderDT and HospitalDT tables.
 */
using System;
using System.Data;
using System.Linq;

namespace CCD
{
    public partial class CDADocCreation
    {
        #region Act

        /// <summary>
        ///  Create POCD_MT000040Act
        /// </summary>
        /// <param name="objTempID"></param>
        /// <param name="objID"></param>
        /// <param name="objCode"></param>
        /// <param name="objStatusCode"></param>
        /// <param name="objEffectiveTime"></param>
        /// <param name="objEntryRelation"></param>
        /// <param name="objSectionName"></param>
        /// <param name="objText"></param>
        /// <param name="objAuthor"></param>
        /// <returns></returns>
        public POCD_MT000040Act CreateAct(II[] objTempID, II[] objID, CD objCode, CS objStatusCode, IVL_TS objEffectiveTime,
             POCD_MT000040EntryRelationship[] objEntryRelation, CDACommon.SectionName objSectionName,
             ED objText, POCD_MT000040Author[] objAuthor)
        {

            POCD_MT000040Act objAct = new POCD_MT000040Act();

            // Initialization
            objAct.classCode = x_ActClassDocumentEntryAct.ACT;

            // Four sections produce a request (RQO) mood: plan of care, future appointment,
            // diagnostic test and future scheduled test. Every other section value, HealthAct
            // included, produces an event (EVN). So a planned entry depends entirely on the
            // section passed in, not on any date or status.
            if (objSectionName == CDACommon.SectionName.Planofcare ||
                    objSectionName == CDACommon.SectionName.FutureApp ||
                    objSectionName == CDACommon.SectionName.DiagnosticTest ||
                    objSectionName == CDACommon.SectionName.FutureScheduledTest)///Planned condition
            {
                objAct.moodCode = x_DocumentActMood.RQO;
            }
            else
                objAct.moodCode = x_DocumentActMood.EVN;

            // Each optional part is assigned only when it is supplied, so a null argument leaves
            // that property untouched by this method rather than overwriting it with null.
            if (objTempID != null)
                objAct.templateId = objTempID;
            if (objID != null)
                objAct.id = objID;

            // A missing code is still given a code element. A new CD holding only nullFlavor NA
            // takes its place, so every act returned here has a code.
            if (objCode != null)
                objAct.code = objCode;
            else
            {
                objCode = new CD();
                objCode.nullFlavor = "NA";
                objAct.code = objCode;
            }

            if (objStatusCode != null)
                objAct.statusCode = objStatusCode;
            if (objEffectiveTime != null)
                objAct.effectiveTime = objEffectiveTime;
            if (objEntryRelation != null)
                objAct.entryRelationship = objEntryRelation;

            if (objText != null)
                objAct.text = objText;

            if (objAuthor != null)
                objAct.author = objAuthor;

            return objAct;
        }

        /// <summary>
        ///  Create POCD_MT000040Act
        /// </summary>
        /// <param name="objTempID"></param>
        /// <param name="objID"></param>
        /// <param name="objCode"></param>
        /// <param name="objStatusCode"></param>
        /// <param name="objEffectiveTime"></param>
        /// <param name="objEntryRelation"></param>
        /// <returns></returns>
        public POCD_MT000040Act CreateAct(II[] objTempID, II[] objID, CD objCode, CS objStatusCode, IVL_TS objEffectiveTime,
             POCD_MT000040EntryRelationship[] objEntryRelation)
        {

            POCD_MT000040Act objAct = new POCD_MT000040Act();

            // Initialization
            objAct.classCode = x_ActClassDocumentEntryAct.ACT;
            // This overload has no section, text or author. Its mood is therefore always EVN, and
            // text and author are never set, even for plan-of-care content.
            objAct.moodCode = x_DocumentActMood.EVN;

            if (objTempID != null)
                objAct.templateId = objTempID;
            if (objID != null)
                objAct.id = objID;

            if (objCode != null)
                objAct.code = objCode;
            else
            {
                // As in the nine-argument overload, a null code becomes a CD with nullFlavor NA,
                // so the act always carries a code element.
                objCode = new CD();
                objCode.nullFlavor = "NA";
                objAct.code = objCode;
            }

            if (objStatusCode != null)
                objAct.statusCode = objStatusCode;
            if (objEffectiveTime != null)
                objAct.effectiveTime = objEffectiveTime;
            if (objEntryRelation != null)
                objAct.entryRelationship = objEntryRelation;

            return objAct;
        }

        /// <summary>
        /// CreateActOnType
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="RowID"></param>
        /// <param name="objSectionName"></param>
        /// <param name="objEntryChoiseType"></param>
        /// <param name="objSubEntryChoiseType"></param>
        /// <param name="strStatusCode"></param>
        /// <param name="strStatusCodeSys"></param>
        /// <param name="strStatusDispName"></param>
        /// <param name="strStatusCodesysName"></param>
        /// <param name="objStatusOriginalText"></param>
        /// <param name="objStatusQualifier"></param>
        /// <param name="Statustranslation"></param>
        /// <param name="objTemplateIdentifier"></param>
        /// <param name="strCode"></param>
        /// <param name="strCodeSys"></param>
        /// <param name="strDispName"></param>
        /// <param name="strCodesysName"></param>
        /// <param name="objOriginalText"></param>
        /// <param name="objQualifier"></param>
        /// <param name="translation"></param>
        /// <param name="objx_ActRelationshipEntryRelationship"></param>
        /// <param name="IsSubEntry"></param>
        /// <param name="EffectiveLow"></param>
        /// <param name="EffectiveHigh"></param>
        /// <param name="objSequenceNumber"></param>
        /// <param name="fulldt"></param>
        /// <param name="objAuthor"></param>
        /// <returns></returns>
        public POCD_MT000040Act CreateActOnType(DataRow dr, string RowID, CDACommon.SectionName objSectionName,
            CDACommon.EntryChoiseType objEntryChoiseType, CDACommon.EntryChoiseType objSubEntryChoiseType,
            string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName,
            ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation,
            CDACommon.TemplateIdentifier objTemplateIdentifier, string strCode, string strCodeSys,
            string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation,
            x_ActRelationshipEntryRelationship objx_ActRelationshipEntryRelationship, bool IsSubEntry,
            string EffectiveLow, string EffectiveHigh, INT objSequenceNumber, DataTable fulldt, POCD_MT000040Author[] objAuthor)
        {

            POCD_MT000040Act objAct = new POCD_MT000040Act();

            II[] objID;

            // Health act entries get an id built from a fixed root string. All other sections pass
            // an empty root and extension to CreateArrID.
            if (objSectionName == CDACommon.SectionName.HealthAct)
            {

                objID = CreateArrID("4eab0e52-dd7d-4285-99eb-72d32ddb195c", string.Empty);
            }
            else
            {
                objID = CreateArrID(string.Empty, string.Empty);
            }

            // text>reference 
            ED objReferenceText = null;

            // A text reference is built only for a real row id. Null, empty and "0" all leave the
            // text null, so CreateAct skips assigning it.
            if (!string.IsNullOrEmpty(RowID) && RowID != "0")
            {
                objReferenceText = new ED();
                objReferenceText = CreateTextReference(RowID);
            }

            // Template ids depend on the section, both entry choice types and IsSubEntry. The same
            // section can therefore yield different templates when used as a sub-entry.
            II[] objTemplateID = CreateTemplateBasedOnSection(objSectionName, objEntryChoiseType, objSubEntryChoiseType, IsSubEntry);

            CD objCode;
            // Health act entries carry no real code: the CD holds only nullFlavor NP. For that
            // section the strCode, strCodeSys, display, original text, qualifier and translation
            // arguments are all ignored.
            if (objSectionName == CDACommon.SectionName.HealthAct)
            {
                objCode = new CD();
                objCode.nullFlavor = "NP";
            }
            else
            {
                objCode = CreateCD(strCode, strCodeSys, strDispName, strCodesysName,
                objOriginalText, objQualifier, translation);
            }


            // The status code is always built from the status arguments, whatever the section,
            // including its original text, qualifiers and translations.
            CS objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys, strStatusDispName, strStatusCodesysName,
                objStatusOriginalText, objStatusQualifier, Statustranslation);


            IVL_TS objEffectiveTime = new IVL_TS();
            // Results, immunization and notes call the single-argument CreateEffectiveTime with
            // EffectiveHigh only, so EffectiveLow is ignored for them. Every other section gets a
            // low/high interval from CreateEffectiveTimeWithHigh with both values.
            if (objSectionName == CDACommon.SectionName.Results)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            else if (objSectionName == CDACommon.SectionName.Immunization)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            else if (objSectionName == CDACommon.SectionName.Notes)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);

            else
                objEffectiveTime = CreateEffectiveTimeWithHigh(EffectiveLow, EffectiveHigh, true);



            // Problems and encounter diagnosis always end with no author. For other sections a
            // non-null objAuthor works only as a flag: its contents are dropped and replaced by a
            // note author built from ProviderDT and HospitalDT. A null objAuthor stays null.
            if (objSectionName != CDACommon.SectionName.Problems && objSectionName != CDACommon.SectionName.EncounterDiagnosis)
            {
                if (objAuthor != null)
                {
                    objAuthor = CreateNoteAuthor(this.ProviderDT, this.HospitalDT);
                }
            }
            else { objAuthor = null; }


            POCD_MT000040EntryRelationship[] objEntryRelation = null;
            // Health acts take their relationships from fulldt, one per row in row order, and dr
            // is not used. A null fulldt, or one with zero rows, leaves entryRelationship null.
            if (objSectionName == CDACommon.SectionName.HealthAct)
            {
                if (fulldt != null)
                {
                    if (fulldt.Rows.Count > 0)
                    {
                        objEntryRelation = new POCD_MT000040EntryRelationship[fulldt.Rows.Count];
                        for (int x = 0; x < fulldt.Rows.Count; x++)
                        {
                            // Every call gets the same RowID, sub-entry type, relationship type,
                            // section and sequence number; only the row changes from one entry to
                            // the next.
                            objEntryRelation[x] = CreateEntryRelationship(fulldt.Rows[x],
                                null, objSubEntryChoiseType, objx_ActRelationshipEntryRelationship, RowID,
                                objSectionName, objSequenceNumber);
                        }

                    }
                }
            }
            else
            {
                // Other sections always get exactly one entry relationship, built from dr, even
                // when dr carries little data.
                objEntryRelation = new POCD_MT000040EntryRelationship[1];
                objEntryRelation[0] = CreateEntryRelationship(dr,
                        null, objSubEntryChoiseType, objx_ActRelationshipEntryRelationship, RowID,
                        objSectionName, objSequenceNumber);
            }


            // The section is passed on so that CreateAct can pick the mood. For example,
            // Planofcare becomes RQO, while HealthAct and Results become EVN.
            objAct = CreateAct(objTemplateID, objID, objCode, objStatusCode, objEffectiveTime,
                objEntryRelation, objSectionName, objReferenceText, objAuthor);

            return objAct;
        }


        #endregion

        #region Encounter
        /// <summary>
        ///  CreateEncounteronType
        /// </summary>
        /// <param name="templateIdField"></param>
        /// <param name="idField"></param>
        /// <param name="codeField"></param>
        /// <param name="statusCodeField"></param>
        /// <param name="textField"></param>
        /// <param name="effectiveTimeField"></param>
        /// <param name="objSectionName"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        public POCD_MT000040Encounter CreateEncounteronType(II[] templateIdField, II[] idField, CD codeField,
           CS statusCodeField, ED textField, IVL_TS effectiveTimeField, CDACommon.SectionName objSectionName, DataRow dr)
        {
            POCD_MT000040Encounter cdaEncounter = new POCD_MT000040Encounter();

            // Initialization
            cdaEncounter.classCode = "ENC";
            // The mood starts as EVN and is switched to INT below only for plan-of-care sections.
            cdaEncounter.moodCode = x_DocumentEncounterMood.EVN;

            if (templateIdField != null)
                cdaEncounter.templateId = templateIdField;
            if (idField != null)
                cdaEncounter.id = idField;

            // With no code, the code property stays unset and nullFlavor NA is placed on the
            // encounter itself. CreateAct differs here: it gives the code element the nullFlavor.
            if (codeField != null)
                cdaEncounter.code = codeField;
            else
                cdaEncounter.nullFlavor = "NA";


            if (statusCodeField != null)
                cdaEncounter.statusCode = statusCodeField;
            if (effectiveTimeField != null)
                cdaEncounter.effectiveTime = effectiveTimeField;
            if (textField != null)
                cdaEncounter.text = textField;

            // Plan-of-care encounters become intended (INT) and take their relationships from the
            // plan-encounter observation builder. All other sections use the act-based builder.
            // Both read dr and pass an empty string as the second argument.
            if (objSectionName == CDACommon.SectionName.Planofcare)
            {
                cdaEncounter.moodCode = x_DocumentEncounterMood.INT;
                cdaEncounter.entryRelationship = this.CreateObservationPlanEncounterEntryRelationship(dr, string.Empty);
            }
            else
            {
                cdaEncounter.entryRelationship = this.CreateActEncounterEntryRelationship(dr, string.Empty);
            }

            POCD_MT000040AssignedEntity objAssignedEntity = new POCD_MT000040AssignedEntity();

            // The performer's assigned entity is built from the section name alone, with both
            // other inputs null.
            objAssignedEntity = CreateAssignedEntity(null, null, objSectionName);
            POCD_MT000040Performer2[] objPerformer = CreatePerformer2(objAssignedEntity);
            // The performer array is created from the same assigned entity, so every encounter
            // gets a performer whatever dr holds.
            cdaEncounter.performer = CreatePerformer2(objAssignedEntity);
            // participant

            CE objParticipantRoleCode = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
            // The participant gets an empty coded role and the Encounter section name as text,
            // whichever section was passed in.
            cdaEncounter.participant = CreateParticipant(objParticipantRoleCode, null, CDACommon.SectionName.Encounter.ToString());

            return cdaEncounter;
        }

        #endregion
        #region Substance Administration

        /// <summary>
        /// CreateSubstanceAdministrationOnType
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="drFull"></param>
        /// <param name="RowID"></param>
        /// <param name="objSectionName"></param>
        /// <param name="strStatusCode"></param>
        /// <param name="strStatusCodeSys"></param>
        /// <param name="strStatusDispName"></param>
        /// <param name="strStatusCodesysName"></param>
        /// <param name="objStatusOriginalText"></param>
        /// <param name="objStatusQualifier"></param>
        /// <param name="Statustranslation"></param>
        /// <param name="objAuthor"></param>
        /// <returns></returns>
        public POCD_MT000040SubstanceAdministration CreateSubstanceAdministrationOnType(DataRow dr, DataRow drFull, string RowID,
            CDACommon.SectionName objSectionName, string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName,
            ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation, POCD_MT000040Author[] objAuthor)
        {
            POCD_MT000040SubstanceAdministration objSubstanceAdministration = new POCD_MT000040SubstanceAdministration();

            // The template lookup fixes the entry type to SubstanceAdministration, the sub-entry
            // type to None and IsSubEntry to false, so the result depends only on the section.
            II[] objTempID = CreateTemplateBasedOnSection(objSectionName, CDACommon.EntryChoiseType.SubstanceAdministration, CDACommon.EntryChoiseType.None, false);

            II[] objSubstanceAdministrationID = CreateArrID(string.Empty, string.Empty);

            CD objCode = null;

            // With a row, immunization gets the IMMUNIZ code from the ActCode system, reusing the
            // status display name as its display text. Every other case, including each case with
            // a null row, gets a CD built from four empty strings.
            if (dr != null)
            {
                switch (objSectionName)
                {
                    // 5
                    case CDACommon.SectionName.Immunization:
                        objCode = CreateCD("IMMUNIZ", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.ActCode),
                        strStatusDispName, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.ActCode));
                        break;
                    default:
                        objCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                }
            }
            else
            {
                switch (objSectionName)
                {
                    // 1
                    case CDACommon.SectionName.MedicationAdministered:
                        objCode = CreateCD(string.Empty, string.Empty,string.Empty, string.Empty);
                        break;
                    default:
                        objCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                }
            }

            CS objStatusCode;
            // Immunization and medication-administered status codes are built without original
            // text. Other sections pass objStatusOriginalText through to the status code.
            switch (objSectionName)
            {
                // 5
                case CDACommon.SectionName.Immunization:
                    objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys, strStatusDispName,
                        strStatusCodesysName, null, objStatusQualifier, Statustranslation);
                    break;
                case CDACommon.SectionName.MedicationAdministered:
                    objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys, strStatusDispName,
                        strStatusCodesysName, null, objStatusQualifier, Statustranslation);
                    break;
                default:
                    objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys, strStatusDispName,
             strStatusCodesysName, objStatusOriginalText, objStatusQualifier, Statustranslation);
                    break;
            }


            // text = reference
            if (!string.IsNullOrEmpty(RowID) && RowID != "0")
                objStatusOriginalText = CreateTextReference(RowID);


            SXCM_TS[] objEffectiveTime = null;
            // With a row, the section picks the date columns. Any section not listed below leaves
            // effectiveTime null, so the builder omits it.
            if (dr != null)
            {
                // Medication rows get two times. The first is a Start Date/End Date interval that
                // also takes the status code and section name. The second is periodic, parsed from
                // drFull's QtyPeriod column by the CDACommon helpers. drFull must be non-null
                // here, or the indexer access fails.
                if (objSectionName.ToString() == CDACommon.SectionName.MEdication.ToString())
                {
                    objEffectiveTime = new SXCM_TS[2];
                    objEffectiveTime[0] = CreateEffectiveTime(dr["Start Date"].ToString(), dr["End Date"].ToString(), true, strStatusCode, objSectionName.ToString());
                    objEffectiveTime[1] = CreateEffectiveTime(
                             CDACommon.FetchDrugPeriodTime(drFull["QtyPeriod"].ToString()),
                             string.Empty,
                              CDACommon.FetchDrugPeriodUnit(drFull["QtyPeriod"].ToString()),
                             CDACommon.FetchDrugPeriodValue(drFull["QtyPeriod"].ToString()),
                             CDACommon.IsinstitutionSpecified(drFull["QtyPeriod"].ToString()),
                                 CDACommon.IsPhaseInclude(drFull["QtyPeriod"].ToString()));

                }
                else if (objSectionName.ToString() == "Immunization")
                {
                    // Immunization uses a single time from the Administration Date column.
                    objEffectiveTime = new SXCM_TS[1];
                    objEffectiveTime[0] = CreateEffectiveTime(dr["Administration Date"].ToString());
                }
                else if (objSectionName.ToString() == CDACommon.SectionName.PlanMedication.ToString())
                {
                    objEffectiveTime = new SXCM_TS[1];
                    // Plan medication puts Planned Date in the low end with an empty high.
                    objEffectiveTime[0] = CreateEffectiveTimeWithHigh(dr["Planned Date"].ToString(), string.Empty, true);
                }
                else if (objSectionName.ToString() == CDACommon.SectionName.MedicationAdministered.ToString())
                {
                    objEffectiveTime = new SXCM_TS[1];
                    // Medication administered puts the Date column in the low end with an empty
                    // high.
                    objEffectiveTime[0] = CreateEffectiveTimeWithHigh(dr["Date"].ToString(), string.Empty, true);
                }
            }
            else
            {
                objEffectiveTime = new SXCM_TS[2];
                // Without a row, the effective time is built from empty start and end dates plus
                // the status code.
                objEffectiveTime[0] = CreateEffectiveTime(string.Empty, string.Empty, true, strStatusCode);
            }


            IVL_PQ objDoseQty = null;
            // With drFull, qty1 is used only for the medication section. The value is qty1 and the
            // unit is DispensePkgUnitSize in braces: qty1 "2" with size "tablet" gives value 2 and
            // unit "{tablet}". A missing qty1 column or an empty value gives nullFlavor NI. A
            // filled qty1 in another section leaves the IVL_PQ empty. Without drFull the dose is
            // UNK.
            if (drFull != null)
            {
                objDoseQty = new IVL_PQ();
                if (drFull.Table.Columns.Contains("qty1"))
                {
                    if (!string.IsNullOrEmpty(drFull["qty1"].ToString()))
                    {
                            if (objSectionName.ToString() == CDACommon.SectionName.MEdication.ToString())
                        {
                            objDoseQty.value = drFull["qty1"].ToString();
                            objDoseQty.unit = "{" + drFull["DispensePkgUnitSize"].ToString() + "}";
                        }
                    }
                    else
                        objDoseQty.nullFlavor = "NI";
                }
                else
                    objDoseQty.nullFlavor = "NI";
            }
            else
            {
                objDoseQty = new IVL_PQ();
                objDoseQty.nullFlavor = "UNK";
            }


            CE objRouteCode = null;

            // With drFull, only medication gets a route code, built from empty strings; other
            // sections leave it null. Without drFull, a route code from empty strings is always
            // set.
            if (drFull != null)
            {
                if (objSectionName.ToString() == CDACommon.SectionName.MEdication.ToString())
                {
                    objRouteCode = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                }
            }
            else
                objRouteCode = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);

            // The consumable is built from the same two rows, RowID and section, so the product's
            // code and name follow the same null-row rules as this method.
            POCD_MT000040Consumable objConsumable = CreateConsumable(dr, drFull, RowID, objSectionName);

                // As in CreateActOnType, a non-null author only signals that a note author from
                // ProviderDT and HospitalDT should be built. A null author stays null.
                if (objAuthor != null)
            {
                objAuthor = CreateNoteAuthor(this.ProviderDT, this.HospitalDT);
            }

            POCD_MT000040EntryRelationship[] objEntryRelation = null;

            if (drFull != null && dr != null)
            {
                objEntryRelation = new POCD_MT000040EntryRelationship[3];
            }
            else
            {
                // When either row is missing, only immunization gets an entry relationship: one
                // SUBJ observation built for the Immunization section. Other sections keep
                // entryRelationship null.
                switch (objSectionName)
                {
                    // 5
                    case CDACommon.SectionName.Immunization:
                        objEntryRelation = new POCD_MT000040EntryRelationship[1];
                        objEntryRelation[0] = CreateEntryRelationship
                            (dr, drFull, CDACommon.EntryChoiseType.Observation,
                            x_ActRelationshipEntryRelationship.SUBJ, string.Empty, CDACommon.SectionName.Immunization, null);
                        break;
                }
            }

            // Rate quantity is always present, carrying only nullFlavor NA.
            IVL_PQ objRate = new IVL_PQ();
            objRate.nullFlavor = "NA";

            // Performer, participant and precondition are passed as null. By this point
            // objStatusOriginalText has been replaced by a text reference when RowID is set and
            // not "0", and it becomes the entry's text. The status code was built earlier, so it
            // does not receive that reference.
            objSubstanceAdministration = CreateSubstanceAdministration(objTempID, objSubstanceAdministrationID,
                objCode, objStatusCode, objEffectiveTime, objEntryRelation, objConsumable, objDoseQty, objRouteCode,
                objRate, null, null, null, objStatusOriginalText, objAuthor);

            // Negation is written explicitly only for immunization (false) and medication (true only
            // with no row or for a row flagged "isNKP"); negationIndSpecified must be set as well,
            // or the flag is left out of the output.
            if (objSectionName == CDACommon.SectionName.Immunization)
            {
                objSubstanceAdministration.negationInd = false;
                objSubstanceAdministration.negationIndSpecified = true;
            }

            if (objSectionName == CDACommon.SectionName.MEdication)
            {
                // The null check comes first so that a missing row yields true without reading
                // isNKP. A row gives true only when its isNKP value prints exactly as "True".
                objSubstanceAdministration.negationInd = dr == null || dr["isNKP"].ToString() == "True";
                objSubstanceAdministration.negationIndSpecified = true;
            } if (objSectionName == CDACommon.SectionName.PlanMedication)
            {
                // Plan medication overrides the EVN mood set by the builder with INT. The negation
                // flag is left unset for this section.
                objSubstanceAdministration.moodCode = x_DocumentSubstanceMood.INT;
            }
            return objSubstanceAdministration;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="objTempID"></param>
        /// <param name="objSubstanceAdministrationID"></param>
        /// <param name="objCode"></param>
        /// <param name="objStatusCode"></param>
        /// <param name="objEffectiveTime"></param>
        /// <param name="objEntryRelation"></param>
        /// <param name="objConsumable"></param>
        /// <param name="objDoseQty"></param>
        /// <param name="objRouteCode"></param>
        /// <param name="objRateQty"></param>
        /// <param name="objServiceEventPerformer"></param>
        /// <param name="objText"></param>
        /// <param name="objAuthor"></param>
        /// <returns></returns>
        public POCD_MT000040SubstanceAdministration CreateSubstanceAdministration(II[] objTempID, II[] objSubstanceAdministrationID,
            CD objCode, CS objStatusCode, SXCM_TS[] objEffectiveTime, POCD_MT000040EntryRelationship[] objEntryRelation, POCD_MT000040Consumable objConsumable,
            IVL_PQ objDoseQty, CE objRouteCode, IVL_PQ objRateQty, POCD_MT000040Performer2[] objServiceEventPerformer, ED objText, POCD_MT000040Author[] objAuthor)
        {

            // Assembles the entry from finished parts: class SBADM, mood EVN, each optional part
            // assigned only when not null, and a null code replaced by a CD with nullFlavor NA.
            POCD_MT000040SubstanceAdministration objSubstanceAdministration = new POCD_MT000040SubstanceAdministration();

            // Initializatio
            objSubstanceAdministration.classCode = "SBADM";
            objSubstanceAdministration.moodCode = x_DocumentSubstanceMood.EVN;

            if (objTempID != null)
                objSubstanceAdministration.templateId = objTempID;
            if (objSubstanceAdministrationID != null)
                objSubstanceAdministration.id = objSubstanceAdministrationID;

            if (objCode != null)
                objSubstanceAdministration.code = objCode;
            else
            {
                objCode = new CD();
                objCode.nullFlavor = "NA";
                objSubstanceAdministration.code = objCode;
            }

            if (objStatusCode != null)
                objSubstanceAdministration.statusCode = objStatusCode;
            if (objEffectiveTime != null)
                objSubstanceAdministration.effectiveTime = objEffectiveTime;
            if (objEntryRelation != null)
                objSubstanceAdministration.entryRelationship = objEntryRelation;
            if (objConsumable != null)
                objSubstanceAdministration.consumable = objConsumable;

            if (objAuthor != null)
                objSubstanceAdministration.author = objAuthor;
            // A performer array is assigned here when supplied.
            if (objServiceEventPerformer != null)
                objSubstanceAdministration.performer = objServiceEventPerformer;
            if (objText != null)
                objSubstanceAdministration.text = objText;
            if (objDoseQty != null)
                objSubstanceAdministration.doseQuantity = objDoseQty;
            if (objRouteCode != null)
                objSubstanceAdministration.routeCode = objRouteCode;
            if (objRateQty != null)
                objSubstanceAdministration.rateQuantity = objRateQty;

            return objSubstanceAdministration;

        }

        /// <summary>
        /// CreateSubstanceAdministration
        /// </summary>
        /// <param name="objTempID"></param>
        /// <param name="objSubstanceAdministrationID"></param>
        /// <param name="objCode"></param>
        /// <param name="objStatusCode"></param>
        /// <param name="objEffectiveTime"></param>
        /// <param name="objEntryRelation"></param>
        /// <param name="objConsumable"></param>
        /// <param name="objDoseQty"></param>
        /// <param name="objRouteCode"></param>
        /// <param name="objRateQty"></param>
        /// <param name="objServiceEventPerformer"></param>
        /// <param name="objParticipant"></param>
        /// <param name="objPrecondition"></param>
        /// <param name="objText"></param>
        /// <param name="objAuthor"></param>
        /// <returns></returns>
        public POCD_MT000040SubstanceAdministration CreateSubstanceAdministration(II[] objTempID, II[] objSubstanceAdministrationID,
                    CD objCode, CS objStatusCode, SXCM_TS[] objEffectiveTime, POCD_MT000040EntryRelationship[] objEntryRelation, POCD_MT000040Consumable objConsumable,
                    IVL_PQ objDoseQty, CE objRouteCode, IVL_PQ objRateQty, POCD_MT000040Performer2[] objServiceEventPerformer, POCD_MT000040Participant2[] objParticipant,
                    POCD_MT000040Precondition[] objPrecondition, ED objText, POCD_MT000040Author[] objAuthor)
        {
            // Builds the entry the same way as the thirteen-argument overload: class SBADM, mood
            // EVN, a null code becomes nullFlavor NA, and the other parts are assigned only when
            // not null.
            POCD_MT000040SubstanceAdministration objSubstanceAdministration = new POCD_MT000040SubstanceAdministration();

            // Initializatio
            objSubstanceAdministration.classCode = "SBADM";
            objSubstanceAdministration.moodCode = x_DocumentSubstanceMood.EVN;

            if (objTempID != null)
                objSubstanceAdministration.templateId = objTempID;
            if (objSubstanceAdministrationID != null)
                objSubstanceAdministration.id = objSubstanceAdministrationID;

            if (objCode != null)
                objSubstanceAdministration.code = objCode;
            else
            {
                objCode = new CD();
                objCode.nullFlavor = "NA";
                objSubstanceAdministration.code = objCode;
            }

            if (objStatusCode != null)
                objSubstanceAdministration.statusCode = objStatusCode;
            if (objEffectiveTime != null)
                objSubstanceAdministration.effectiveTime = objEffectiveTime;
            if (objEntryRelation != null)
                objSubstanceAdministration.entryRelationship = objEntryRelation;
            if (objConsumable != null)
                objSubstanceAdministration.consumable = objConsumable;


            if (objAuthor != null)
                objSubstanceAdministration.author = objAuthor;
            if (objDoseQty != null)
                objSubstanceAdministration.doseQuantity = objDoseQty;
            if (objRouteCode != null)
                objSubstanceAdministration.routeCode = objRouteCode;
            if (objRateQty != null)
                objSubstanceAdministration.rateQuantity = objRateQty;
            if (objText != null)
                objSubstanceAdministration.text = objText;
            return objSubstanceAdministration;

        }


        #endregion

        #region Consumable

        /// <summary>
        /// CreateConsumable
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="drFull"></param>
        /// <param name="RowID"></param>
        /// <param name="SectionName"></param>
        /// <returns></returns>
        public POCD_MT000040Consumable CreateConsumable(DataRow dr, DataRow drFull, string RowID, CDACommon.SectionName SectionName)
        {
            // The consumable's only content is the manufactured product, so every row-driven
            // choice happens in CreateManufacturedProduct.
            POCD_MT000040Consumable objConsumable = new POCD_MT000040Consumable();

            POCD_MT000040ManufacturedProduct objManufacturedProduct = new POCD_MT000040ManufacturedProduct();
            objManufacturedProduct = CreateManufacturedProduct(dr, drFull, RowID, SectionName);

            objConsumable.manufacturedProduct = objManufacturedProduct;
            return objConsumable;
        }

        /// <summary>
        /// CreateManufacturedProduct
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="drFull"></param>
        /// <param name="RowID"></param>
        /// <param name="SectionName"></param>
        /// <returns></returns>
        public POCD_MT000040ManufacturedProduct CreateManufacturedProduct(DataRow dr, DataRow drFull, string RowID, CDACommon.SectionName SectionName)
        {
            POCD_MT000040ManufacturedProduct objManufacturedProduct = new POCD_MT000040ManufacturedProduct();

            // Under XML serialization the Specified flag must be true, or the MANU class code is
            // left out of the output.
            objManufacturedProduct.classCodeSpecified = true;
            objManufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;

            II[] objTempID = null;
            // Medication and medication administered share the medication product template with
            // IsSubEntry true. Immunization uses the immunization-medication section's template.
            // Plan medication gets two ids with the same root, the first with an extension field
            // and the second with none. Any other section gets no template.
            switch (SectionName)
            {
                // 1 
                case CDACommon.SectionName.MEdication:
                    objTempID = CreateTemplateBasedOnSection(CDACommon.SectionName.MEdication, CDACommon.EntryChoiseType.SubstanceAdministration, CDACommon.EntryChoiseType.None, true);
                    break;
                // 3 
                case CDACommon.SectionName.Immunization:
                    objTempID = CreateTemplateBasedOnSection(CDACommon.SectionName.ImmunizationMedication, CDACommon.EntryChoiseType.SubstanceAdministration, CDACommon.EntryChoiseType.None, true);
                    break;
                // 4 
                case CDACommon.SectionName.MedicationAdministered:
                    objTempID = CreateTemplateBasedOnSection(CDACommon.SectionName.MEdication, CDACommon.EntryChoiseType.SubstanceAdministration, CDACommon.EntryChoiseType.None, true);
                    break;
                // 6
                case CDACommon.SectionName.PlanMedication:
                    objTempID = new II[2];
                    objTempID[0] = CreateArrID("2.16.840.1.113883.10.20.22.4.23", June2014, string.Empty);
                    objTempID[1] = CreateArrID("2.16.840.1.113883.10.20.22.4.23", string.Empty, string.Empty);
                    break;
                default:
                    break;
            }

            POCD_MT000040Material objMaterial = new POCD_MT000040Material();
            ED originalText = null;
            CD[] translation = null;
            CE tranCode = null;

            EN name;


            // When both rows are present, only the medication section fills in code data. Other
            // sections with both rows leave tranCode null, so the material's code is null.
            if (dr != null && drFull != null)
            {
                if (SectionName == CDACommon.SectionName.MEdication)
                {
                    // The original text takes Brand Name with an empty reference argument, unlike
                    // the other sections, which pass RowID.
                    originalText = CreateOriginalText(dr["Brand Name"].ToString(), string.Empty);

                    // The RxNorm code is read from the row's first column by position, not by
                    // name, so the column order of the source table matters.
                    string rxNormCode = dr[0].ToString();

                    if (!string.IsNullOrEmpty(rxNormCode))
                    {
                        // A non-empty code produces an RxNorm translation and an RxNorm material
                        // code, both using Brand Name as the display name.
                        translation = CreateCDArr(rxNormCode, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Brand Name"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm));
                        tranCode = CreateCodeCE(rxNormCode, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Brand Name"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm));
                        if (dr["isNKP"].ToString() == "True")
                        {
                            // When the row is flagged "isNKP" the RxNorm translation and code set
                            // just above are replaced: the translation becomes the SNOMED CT "drug
                            // or medication" concept and the material code carries only nullFlavor
                            // "OTH", so the rxNormCode value is dropped from the output.
                            translation = CreateCDArr("410942007", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), "drug or medication", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT));
                            CE codeNKP = new CE();
                            codeNKP.nullFlavor = "OTH";
                            tranCode = codeNKP;
                        }
                    }
                    else
                    {
                        // With no code, a normal row gets code "NA" in RxNorm with the brand-name
                        // original text and the RxNorm translation. An isNKP row gets code "OTH"
                        // with an empty display and the SNOMED CT translation.
                        if (dr["isNKP"].ToString() != "True")
                        {
                            translation = CreateCDArr("NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Brand Name"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm));
                            tranCode = CreateCodeCE("NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Brand Name"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, translation);
                        }
                        else
                        {
                            translation = CreateCDArr("410942007", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), "drug or medication", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT));
                            tranCode = CreateCodeCE("OTH", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), "", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, translation);
                        }
                    }
                }
            }
            else
            {

                // From here on at most one row is present, and the section alone decides how the
                // material code is formed.
                if (SectionName == CDACommon.SectionName.Immunization)
                {
                    if (dr != null)
                    {
                        // An immunization row flagged isNKP gets a code built from empty strings
                        // and a lot number of nullFlavor NA.
                        if (dr["isNKP"].ToString() == "True")
                        {
                            tranCode = CreateCodeCE(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                            ST lotID = new ST();
                            lotID.nullFlavor = "NA";
                            objMaterial.lotNumberText = lotID;
                        }
                        else
                        {
                            // The vaccine name becomes original text with a RowID reference, and
                            // the CVX code column supplies the code in the CVX system. The
                            // translation is still null at this point.
                            originalText = CreateOriginalText(Convert.ToString(dr["Vaccine"]), RowID);

                            tranCode = CreateCodeCE(Convert.ToString(dr["CVX code"]),
                                CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CVX), Convert.ToString(dr["Vaccine"]),
                                CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CVX), originalText, null, translation);
                            ST lotID = new ST();

                            string[] lotarray = new string[1];
                            // The lot number is set only when the column is non-empty. An empty
                            // lot leaves lotNumberText unset rather than giving it nullFlavor NA.
                            if (!string.IsNullOrEmpty(Convert.ToString(dr["Lot Number"])))
                            {
                                lotarray[0] = Convert.ToString(dr["Lot Number"]);
                                lotID.Text = lotarray;
                                objMaterial.lotNumberText = lotID;
                            }
                        }
                    }
                    else
                    {
                        // With no immunization row, the code has only the display text "NO
                        // Immunization" and a CVX translation, and the lot number is NA.
                        originalText = CreateOriginalText(string.Empty, RowID);
                        translation = CreateCDArr("71181003", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CVX), "", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CVX));
                        tranCode = CreateCodeCE(string.Empty, string.Empty, "NO Immunization", string.Empty, null, null, translation);
                        ST lotID = new ST();
                        lotID.nullFlavor = "NA";
                        objMaterial.lotNumberText = lotID;
                    }
                }
                else if (SectionName == CDACommon.SectionName.PlanMedication)
                {
                    if (dr != null)
                    {
                        // Plan medication uses Planned Code as the RxNorm code and Planned
                        // Activity as the display, with Planned Text as original text. An empty
                        // code falls back to "NA" with a translation. A null row leaves tranCode
                        // null.
                        originalText = CreateOriginalText(dr["Planned Text"].ToString(), RowID);

                        string rxNormCode = dr["Planned Code"].ToString();

                        if (!string.IsNullOrEmpty(rxNormCode))
                        {
                            tranCode = CreateCodeCE(rxNormCode,
                                CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Planned Activity"]),
                                CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, null);
                        }
                        else
                        {
                            translation = CreateCDArr("NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Planned Activity"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm));
                            tranCode = CreateCodeCE("NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Planned Activity"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, translation);
                        }
                    }
                }
                else if (SectionName == CDACommon.SectionName.MedicationAdministered)
                {
                    if (dr != null)
                    {
                        // Medication administered uses the RxNorm Code column and the Medication
                        // column as display. An empty code falls back to "NA"; both cases carry a
                        // translation.
                        originalText = CreateOriginalText(dr["Medication"].ToString(), RowID);

                        string rxNormCode = dr["RxNorm Code"].ToString();


                        if (!string.IsNullOrEmpty(rxNormCode))
                        {
                            translation = CreateCDArr(rxNormCode, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Medication"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm));
                            tranCode = CreateCodeCE(rxNormCode,
                                CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Medication"]),
                                CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, translation);
                        }
                        else
                        {
                            translation = CreateCDArr("NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Medication"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm));
                            tranCode = CreateCodeCE("NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), Convert.ToString(dr["Medication"]), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, translation);
                        }
                        // The isNKP check runs after the code is built and overrides it. The
                        // original text loses the medication text, keeping only the RowID
                        // reference, and the code becomes nullFlavor OTH.
                        if (dr["isNKP"].ToString() == "True")
                        {

                            originalText = CreateOriginalText(string.Empty, RowID);
                            CE codeNKP = new CE();
                            codeNKP.nullFlavor = "OTH";
                            tranCode = codeNKP;
                        }
                    }
                    else
                    {
                        // With no row, both the code and the display are "UNK" in RxNorm, with a
                        // reference-only original text.
                        originalText = CreateOriginalText(string.Empty, RowID);
                        tranCode = CreateCodeCE("UNK", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), "UNK",
                                      CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, null);
                    }
                }
                else if (SectionName == CDACommon.SectionName.MEdication)
                {
                    // Medication reaches this branch only when one of its two rows is missing. It
                    // always yields nullFlavor OTH, whatever isNKP holds.
                    originalText = CreateOriginalText(string.Empty, RowID);
                    CE codeNKP = new CE();
                    codeNKP.nullFlavor = "OTH";
                    tranCode = codeNKP;
                }
                else
                {
                    // Any other section falls back to code "UNK" in RxNorm with a reference-only
                    // original text.
                    originalText = CreateOriginalText(string.Empty, RowID);
                    tranCode = CreateCodeCE("UNK", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), "UNK",
                                  CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), originalText, null, null);
                }
            }

            name = null;
            // The name comes from Generic Name for medication (dropped when empty), from Vaccine
            // for immunization not flagged isNKP, and from Medication for medication administered.
            // A null dr gives no name. Other sections with a row, plan medication included, keep
            // an EN whose Text is never set.
            if (dr != null)
            {
                name = new EN();

                string[] objData = new string[1];
                if (SectionName == CDACommon.SectionName.MEdication)
                {
                    objData[0] = dr["Generic Name"].ToString();
                    if (objData[0] != "")
                    {
                        name.Text = objData;
                    }
                    else
                    { name = null; }
                }
                else if (SectionName == CDACommon.SectionName.Immunization)
                {
                    if (dr["isNKP"].ToString() != "True")
                    {
                        objData[0] = dr["Vaccine"].ToString();
                        name.Text = objData;
                    }
                    else
                    { name = null; }
                }
                else if (SectionName == CDACommon.SectionName.MedicationAdministered)
                {
                    objData[0] = dr["Medication"].ToString();
                    name.Text = objData;
                }
            }

            // The code is assigned even when it is null, which happens for plan medication without
            // a row and for non-medication sections given both rows.
            objMaterial.code = tranCode;


            if (name != null) objMaterial.name = name;
            // The material is always attached as the product's Item; the template ids are attached
            // only when the section assigned some.
            if (objTempID != null)
                objManufacturedProduct.templateId = objTempID;
            if (objMaterial != null)
                objManufacturedProduct.Item = objMaterial;

            return objManufacturedProduct;
        }

        #endregion
    }
}
