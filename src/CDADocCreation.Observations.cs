/*
 * Builds the observation, procedure and supply objects of a CDA clinical document from
 * section-specific codes and the columns of a DataRow. CreateCommonObservation is the main path:
 * it chooses the template, code, text reference, effective time, value and author by section. A
 * switch then adds nested entry relationships, participants, interpretation codes and reference
 * ranges, and CreateObservation assembles the result and sets the mood. The
 * CreateAct…/CreateObservation…EntryRelationship helpers each wrap one CreateEntryRelationship
 * call for a fixed section and are themselves called from CreateCommonObservation, so one row can
 * produce nested statements. Procedures run CreateCommonProcedure then CreateProcedure, and
 * supplies run CreateCommonSupply then CreateSupply. All of these read class state such as
 * ProviderDT, HospitalDT, the connection and mode fields, and CDACommon.Prt_Age.
 */
using CCD.DAL;
using System;
using System.Data;
namespace CCD
{
    public partial class CDADocCreation
    {
        #region Entry Relationship

        #region Entry - Problem Status
        /// <summary>
        /// Wraps one REFR relationship holding an observation for the ProblemStatus section, built
        /// from the same row and RowID as its parent. It is returned as a one-element array that
        /// can be assigned straight to entryRelationship. CreateCommonObservation calls it for the
        /// Problems, Encounter, ProblemObservation and Functional sections, so all four nest the
        /// same kind of status statement.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateActProblemsEntryRelationshipObservation(DataRow dr, string RowID)
        {
            // One slot only, because a problem carries a single status relationship.
            POCD_MT000040EntryRelationship[] objActProblemsEntryArr = new POCD_MT000040EntryRelationship[1];

            // Problem Status
            objActProblemsEntryArr[0] = CreateEntryRelationship(dr,
             null,
             CDACommon.EntryChoiseType.Observation,
             x_ActRelationshipEntryRelationship.REFR,
             RowID,
             CDACommon.SectionName.ProblemStatus, null);

            return objActProblemsEntryArr;
        }
        #endregion Entry - Problem Status
        #region Entry - Allergy Status
        /// <summary>
        /// Called from the Allergies case of CreateCommonObservation when a row is present. The
        /// nested observation is linked with the SUBJ type rather than REFR, and it is built for
        /// the AllergyReaction section from the same row and RowID.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateActAllergyEntryRelationshipObservation(DataRow dr, string RowID)
        {
            POCD_MT000040EntryRelationship[] objActAllergyEntryArr = new POCD_MT000040EntryRelationship[2];
            // Allergy Status
            objActAllergyEntryArr[0] = CreateEntryRelationship(dr,
            null,
            CDACommon.EntryChoiseType.Observation,
            x_ActRelationshipEntryRelationship.SUBJ, RowID, CDACommon.SectionName.AllergyReaction, null);


            return objActAllergyEntryArr;
        }
        #endregion Entry - Allergy Status

        /// <summary>
        /// All three entries share the row, RowID, the SUBJ type and the Observation entry choice.
        /// Only the section name differs between the calls, and that name is what gives each nested
        /// statement its meaning.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateActFunctionalStatusEntryRelationshipObservation(DataRow dr, string RowID)
        {
            // All three slots are filled: allergy status, severity and reaction, from the same
            // row.
            POCD_MT000040EntryRelationship[] objActAllergyEntryArr = new POCD_MT000040EntryRelationship[3];

            // Allergy Status
            objActAllergyEntryArr[0] = CreateEntryRelationship(dr,
            null,
            CDACommon.EntryChoiseType.Observation,
             x_ActRelationshipEntryRelationship.SUBJ, RowID, CDACommon.SectionName.AllergyStatus, null);
            // Severity
            objActAllergyEntryArr[1] = CreateEntryRelationship(dr,
                null,
                CDACommon.EntryChoiseType.Observation,
                 x_ActRelationshipEntryRelationship.SUBJ, RowID, CDACommon.SectionName.SeverityObservation, null);
            // Reaction
            objActAllergyEntryArr[2] = CreateEntryRelationship(dr,
             null,
             CDACommon.EntryChoiseType.Observation,
              x_ActRelationshipEntryRelationship.SUBJ, RowID, CDACommon.SectionName.AllergyReaction, null);

            return objActAllergyEntryArr;
        }
        #region Entry - Vital
        /// <summary>
        /// Wraps a single REFR observation relationship for the Vitals section, keyed by the same
        /// RowID so its text can point back to the narrative row.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateActVitalEntryRelationshipObservation(DataRow dr, string RowID)
        {
            POCD_MT000040EntryRelationship[] objActVitalEntryArr = new POCD_MT000040EntryRelationship[1];

            objActVitalEntryArr[0] = CreateEntryRelationship(dr,
             null,
             CDACommon.EntryChoiseType.Observation,
             x_ActRelationshipEntryRelationship.REFR,
             RowID,
             CDACommon.SectionName.Vitals, null);

            return objActVitalEntryArr;
        }
        #endregion Entry - Vital
        #region Entry - Encounter
        /// <summary>
        /// This is the only helper here that passes the Act entry choice. The nested Encounter
        /// statement is therefore built as an act, not as an observation.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateActEncounterEntryRelationship(DataRow dr, string RowID)
        {
            POCD_MT000040EntryRelationship[] objEncounterArr = new POCD_MT000040EntryRelationship[1];

            // Encounter Diagnosis
            objEncounterArr[0] = CreateEntryRelationship(dr,
             null,
             CDACommon.EntryChoiseType.Act,
             x_ActRelationshipEntryRelationship.REFR,
             RowID,
             CDACommon.SectionName.Encounter, null);

            return objEncounterArr;
        }
        #endregion Entry - Encounter
        #region Entry - Observation Encounter
        /// <summary>
        /// Takes the same inputs as CreateActEncounterEntryRelationship but passes the Observation
        /// entry choice, so the nested Encounter statement becomes an observation.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateObservationEncounterEntryRelationship(DataRow dr, string RowID)
        {
            POCD_MT000040EntryRelationship[] objEncounterArr = new POCD_MT000040EntryRelationship[1];

            // Encounter Diagnosis
            objEncounterArr[0] = CreateEntryRelationship(dr,
             null,
             CDACommon.EntryChoiseType.Observation,
             x_ActRelationshipEntryRelationship.REFR,
             RowID,
             CDACommon.SectionName.Encounter, null);

            return objEncounterArr;
        }
        #endregion Entry - Encounter
        /// <summary>
        /// Same one-slot REFR pattern as the helpers above, for the Planofcare section.
        /// </summary>
        public POCD_MT000040EntryRelationship[] CreateObservationPlanEncounterEntryRelationship(DataRow dr, string RowID)
        {
            POCD_MT000040EntryRelationship[] arrEntryRelationship = new POCD_MT000040EntryRelationship[1];
            arrEntryRelationship[0] = CreateEntryRelationship(dr, null, CDACommon.EntryChoiseType.Observation, x_ActRelationshipEntryRelationship.REFR, RowID, CDACommon.SectionName.Planofcare, null);
            return arrEntryRelationship;
        }

        #endregion Entry Relationship

        #region Common Observation - Medication Status, Problem Status, Encounter Diagnosis, Result, Order ...
        /// <summary>
        ///  Common method to create observation
        /// </summary>
        /// <param name="strRoot"></param>
        /// <param name="strExtensions"></param>
        /// <param name="strCode"></param>
        /// <param name="strCodeSys"></param>
        /// <param name="strDispName"></param>
        /// <param name="strCodesysName"></param>
        /// <param name="objOriginalText"></param>
        /// <param name="objQualifier"></param>
        /// <param name="translation"></param>
        /// <param name="strStatusCode"></param>
        /// <param name="strStatusCodeSys"></param>
        /// <param name="strStatusDispName"></param>
        /// <param name="strStatusCodesysName"></param>
        /// <param name="objStatusOriginalText"></param>
        /// <param name="objStatusQualifier"></param>
        /// <param name="Statustranslation"></param>
        /// <param name="strValueCode"></param>
        /// <param name="strValueCodeSys"></param>
        /// <param name="strValueDispName"></param>
        /// <param name="strValueCodesysName"></param>
        /// <param name="objValueOriginalText"></param>
        /// <param name="objValueQualifier"></param>
        /// <param name="Valuetranslation"></param>
        /// <param name="RowID"></param>
        /// <param name="EffectiveLow"></param>
        /// <param name="EffectiveHigh"></param>
        /// <returns></returns>	
        public POCD_MT000040Observation CreateCommonObservation(  
            
            //Value
            string strRoot, string strExtensions,
          string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation,
          string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName, ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation,
          string strValueCode, string strValueCodeSys, string strValueDispName, string strValueCodesysName, ED objValueOriginalText, CR[] objValueQualifier, CD[] Valuetranslation,
         string RowID,
         string EffectiveLow,
        string EffectiveHigh, CDACommon.SectionName objSectionName, DataRow dr,

        //ParticipantCode
        string strParticipantCode, string strParticipantCodeSys, string strParticipantDispName, string strParticipantCodesysName, ED objParticipantOriginalText, CR[] objParticipantQualifier, CD[] Participanttranslation,
                string strRefrenceRange1, string strRefrenceRange2, string strReferencerangeUnit, string strInterpretationCode, string strResultValueType,
                string CarePlanTitle)
        {
            // This instance is replaced by CreateObservation's result at the end. Each step in
            // between branches on objSectionName, so adding a section means checking the code, the
            // effective time, the value chain, the author block and the closing switch.
            POCD_MT000040Observation objObservationObject = new POCD_MT000040Observation();
            //ID
            II[] objID = CreateArrID(string.Empty, string.Empty);
            //Template ID
            II[] objTemplateID = CreateTemplateBasedOnSection(objSectionName, CDACommon.EntryChoiseType.None, CDACommon.EntryChoiseType.Observation, true);
            //CD - Code
            CD objCode = null; ;
            // For Results with no code, a code element is still emitted, holding empty values and
            // the status original text. This keeps the observation's code present even when the
            // lab supplied none.
            if (objSectionName == CDACommon.SectionName.Results)
                if (string.IsNullOrEmpty(strCode))
                    objCode = CreateCD(string.Empty, string.Empty, "", string.Empty, objStatusOriginalText, null, null);
                else
                    objCode = CreateCD(strCode, strCodeSys, strDispName, strCodesysName, objOriginalText, objQualifier, translation);
            else
            {
                // Sections other than Results always take the code fields exactly as passed.
                objCode = CreateCD(strCode, strCodeSys, strDispName, strCodesysName, objOriginalText, objQualifier, translation);
            }

            //CS - Code
            CS objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys, strStatusDispName, strStatusCodesysName, objStatusOriginalText, objStatusQualifier, Statustranslation);
            //ED - Text
            ED Text = null;
            // A RowID of "0" is treated like a missing one, so no text reference is written.
            // CreateCommonProcedure below checks only for empty and does write a reference for
            // "0".
            if (!string.IsNullOrEmpty(RowID) && RowID != "0")
                Text = CreateTextReference(RowID);
            //EffectiveTime
            IVL_TS objEffectiveTime = new IVL_TS();
            // Results and Vitals use only EffectiveHigh as a single point in time. SocialHistory
            // always gets an empty time. Every other section builds a low/high interval, and the
            // status code is passed along to that builder.
            if (objSectionName == CDACommon.SectionName.Results)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            else if (objSectionName == CDACommon.SectionName.Vitals)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            else if (objSectionName == CDACommon.SectionName.SocialHistory)
                objEffectiveTime = CreateEffectiveTime(string.Empty);

            else
                objEffectiveTime = CreateEffectiveTime(EffectiveLow, EffectiveHigh, true, strStatusCode);
            // Stays null unless a branch below sets it, and a null value is left off the
            // observation by CreateObservation.
            ANY[] objValue = null;

            POCD_MT000040Author[] objAuthor;
            // These stay null unless the section switch further down fills them, and
            // CreateObservation skips each null part.
            POCD_MT000040EntryRelationship[] objEntryRelationship = null;
            POCD_MT000040Participant2[] objParticipant = null;
            CE[] InterpretationCode = null;
            POCD_MT000040ReferenceRange[] objreferenceRange = null;

            if (objSectionName == CDACommon.SectionName.Results)
            {
                // The type is compared with the enum name as text, so only the exact string "NM"
                // gives a numeric PQ value. Any other type, including null or empty, falls through
                // to a string value.
                if (strResultValueType == CDACommon.ResultValue.NM.ToString())
                {

                    PQ objValueNumberResult = new PQ();
                    // An empty numeric result is emitted with null flavor "NI" and no unit. The
                    // unit is attached only when there is a value.
                    if (!string.IsNullOrEmpty(strValueCode) )
                    {
                        // The value string is copied as it is, without numeric parsing. A value
                        // such as "12.5" is stored unchanged, and a unit is added only when one
                        // was supplied.
                        objValueNumberResult.value = strValueCode;
                        if (!string.IsNullOrEmpty(strReferencerangeUnit))
                            objValueNumberResult.unit = strReferencerangeUnit;
                    }
                    else
                        objValueNumberResult.nullFlavor = "NI";
                    // The numeric value is wrapped in a one-element array, because the
                    // observation's value field holds an array of ANY.
                    objValue = new ANY[] { objValueNumberResult };
                }
                else
                {
                    // Non-numeric results keep the unit inside the text instead of in a separate
                    // field. For example, value "Positive" with unit "mg/dL" becomes the string
                    // "Positive mg/dL", and an empty value becomes an ST with null flavor "NI".
                    ST objValueStringResult = new ST();
                    if (!string.IsNullOrEmpty(strValueCode))
                    {
                        if (!string.IsNullOrEmpty(strReferencerangeUnit))
                            objValueStringResult = CreateTitle(strValueCode + " " + strReferencerangeUnit);
                        else
                            objValueStringResult = CreateTitle(strValueCode);
                    }
                    else
                        objValueStringResult.nullFlavor = "NI";
                    objValue = new ANY[] { objValueStringResult };
                }
            }
            else if (objSectionName == CDACommon.SectionName.Goals)
            {
                // Goals use the same text rule as non-numeric results. Value "150" with unit "lbs"
                // becomes "150 lbs", and a missing value gives null flavor "NI".
                ST objGoalsString = new ST();
                if (!string.IsNullOrEmpty(strValueCode))
                {
                    if (!string.IsNullOrEmpty(strReferencerangeUnit))
                        objGoalsString = CreateTitle(strValueCode + " " + strReferencerangeUnit);
                    else
                        objGoalsString = CreateTitle(strValueCode);
                }
                else
                    objGoalsString.nullFlavor = "NI";
                objValue = new ANY[] { objGoalsString };
            }
            else  if (objSectionName == CDACommon.SectionName.HealthConcerns)
            {
                // Health concerns always get a CD with null flavor "NI", and every value argument
                // is ignored.
                CD ValueCode = new CD();
                ValueCode.nullFlavor = "NI";
                objValue = new ANY[] { ValueCode };
            }
            else if (objSectionName == CDACommon.SectionName.AllergyStatus)
            {
               // Allergy status always carries this one fixed SNOMED CT code with no display name,
               // whatever the row holds.
               CE objcode= CreateCodeCE("55561003", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                                string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT),
                                null, null, null);
               if (objcode != null)
                   objValue = new ANY[] { objcode };
            }
            else if (objSectionName == CDACommon.SectionName.AllergyReaction)
            {
                CD ValueCode = null;
                if (dr != null)
                {
                    // The reaction text from the row's Reaction column serves twice: it is mapped
                    // to a code through FetchAllergyReactionCode, and it is also used unchanged as
                    // the display name. The row must have a Reaction column, or the DataRow
                    // indexer throws.
                    ValueCode = CreateCD(CDACommon.FetchAllergyReactionCode(dr["Reaction"].ToString()).ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Reaction"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
                else
                {
                    // Without a row, an all-empty CD is still produced, so a reaction observation
                    // always has a value slot.
                    ValueCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            else if (objSectionName == CDACommon.SectionName.SeverityObservation)
            {
                if (dr != null)
                {
                    // Severity follows the reaction pattern. The Severity column is mapped through
                    // FetchAllergySeverityTypeCode for the code and used unchanged for the display
                    // name, in SNOMED CT.
                    CD ValueCode = CreateCD(CDACommon.FetchAllergySeverityTypeCode(dr["Severity"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                        dr["Severity"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);

                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
                else
                {
                    // Without a row, severity gets an all-empty CD instead of no value.
                    CD ValueCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            #region Social History
            else if (objSectionName == CDACommon.SectionName.SocialHistory)
            {
                // For social history, the code is read from the row's SNOMEDCT column and no
                // display name is given. Without a row, the value is an all-empty CD.
                if (dr != null)
                {
                    // Value code
                    CD ValueCode = CreateCD(dr["SNOMEDCT"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty,
                    CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
                else
                {
                    // Value code
                    CD ValueCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            #endregion Social History            
            #region Problems
            else if (objSectionName == CDACommon.SectionName.Problems)
            {
                // isNKP is compared as text with "True", which is how a boolean column converts
                // through ToString. When it matches, or when no row is given, the value is the
                // Active problem status code rather than the problem's own code.
                if (dr != null)
                {
                    // NULL Flavor
                    if (dr["isNKP"].ToString() != "True")
                    {
                        // A normal problem takes its code from the "Snomed Code" column and its
                        // display name from the "Problem" column.
                        CD ValueCode = CreateCD(dr["Snomed Code"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Problem"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                        if (ValueCode != null)
                            objValue = new ANY[] { ValueCode };
                    }
                    else
                    {
                        // Value code
                        CD ValueCode = CreateCD(CDACommon.FetchProblemStatusCode(CDACommon.ProblemStatusCode.Active), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty,
                        CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                        if (ValueCode != null)
                            objValue = new ANY[] { ValueCode };
                    }
                }
                else
                {
                    // Value code
                    CD ValueCode = CreateCD(CDACommon.FetchProblemStatusCode(CDACommon.ProblemStatusCode.Active), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty,
                   CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    // With no row, Problems falls back to the same Active status code used for
                    // rows flagged isNKP.
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            else if (objSectionName == CDACommon.SectionName.ProblemObservation)
            {
                if (dr != null)
                {
                    // ProblemObservation reads the same code column as Problems but takes its
                    // display name from "Snomed Desc", and it has no isNKP check.
                    CD ValueCode = CreateCD(dr["Snomed Code"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Snomed Desc"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
                else
                {
                    // Value code
                    CD ValueCode = CreateCD(CDACommon.FetchProblemStatusCode(CDACommon.ProblemStatusCode.Active), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty,
                   CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            #endregion Problems
            #region Encounters
            else if (objSectionName == CDACommon.SectionName.Encounter)
            {
                CE ValueCode = null;
                if (dr != null)
                {
                    // With a row, the Encounter value is the same fixed SNOMED CT code as the
                    // allergy status, and nothing from the row is read into it.
                    ValueCode = CreateCodeCE("55561003", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                           string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT),
                           null, null, null);

                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                        
                }
                else
                {
                    // Without a row, the Encounter value is an all-empty CE, so the value slot is
                    // still filled.
                    ValueCode = CreateCodeCE(string.Empty, string.Empty,
                        string.Empty, string.Empty,
                        null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            #endregion Encounter
            else if (objSectionName == CDACommon.SectionName.Vitals)
            {
                // Vital units are chosen here by display name, not by the code, so a vital is
                // matched only if strDispName is spelled exactly as listed.
                if (!string.IsNullOrEmpty(strValueCode))
                {
                    PQ objVitalValue = CreatePQ(strValueCode);
                    // The unit is picked by exact, case-sensitive match on the display name.
                    // Unlisted names keep whatever unit CreatePQ set. A Body Height in feet and
                    // inches (5'7") is converted to cm; any other height is sent as it is, in cm.
                    if (strDispName == "Body Height")
                    {
                        string[] FeetInchCmvalues = new string[2];
                        // Split on the apostrophe, e.g. 5'7" gives ["5", "7\""]. Trimming quotes
                        // and spaces leaves "7", and the "0" prefix turns an empty inch part such
                        // as 5' into 0. A feet part that is not an integer, such as 5.5', makes
                        // Convert.ToInt32 throw.
                        FeetInchCmvalues = strValueCode.Split('\'');
                        objVitalValue.unit = "cm";
                        objVitalValue.value = strValueCode;
                        // The helper's text ends in " cm", which is stripped so that only the
                        // number is stored in value.
                        if (FeetInchCmvalues.Length > 1)
                            objVitalValue.value = fn_get_Centimeter_from_FootInch(Convert.ToInt32(FeetInchCmvalues[0]), Convert.ToInt32("0" + FeetInchCmvalues[1].Trim('"', ' '))).Replace(" cm", string.Empty);
                    }

                    else if (strDispName == "Body Weight")
                    {
                        // Weight is stored as given and labelled kg. No pound-to-kilogram
                        // conversion is done, so the caller must already supply kilograms.
                        objVitalValue.unit = "kg";
                        objVitalValue.value = strValueCode;

                    }

                    else if (strDispName == "Body Mass Index")
                    {
                        // The unit depends on the age in CDACommon.Prt_Age: 21 and over gives
                        // kg/m2, while 20 and under gives "%". An age that cannot be converted to
                        // an integer makes Convert.ToInt32 throw.
                        if (Convert.ToInt32(CDACommon.Prt_Age) > 20)
                        {
                            objVitalValue.unit = "kg/m2";
                        }
                        else
                        {
                            objVitalValue.unit = "%";
                        }
                        objVitalValue.value = strValueCode;
                    }

                    else if (strDispName == "Systolic blood pressure")
                    {
                        // Both blood pressure readings use the UCUM-style unit mm[Hg], with the
                        // value unchanged.
                        objVitalValue.unit = "mm[Hg]";
                        objVitalValue.value = strValueCode;

                    }

                    else if (strDispName == "Diastolic blood pressure")
                    {
                        objVitalValue.unit = "mm[Hg]";
                        objVitalValue.value = strValueCode;

                    }

                    else if (strDispName == "Body Temperature")
                    {
                        // Temperature is labelled Cel, and no Fahrenheit conversion takes place.
                        objVitalValue.unit = "Cel";
                        objVitalValue.value = strValueCode;

                    }
                    else if (strDispName == "Respiratory Rate" || strDispName == "Heart Rate")
                    {
                        // Rates are counts per minute, written as "/min".
                        objVitalValue.unit = "/min";
                        objVitalValue.value = strValueCode;

                    }
                    else if (strDispName == "Oxygen Saturation" || strDispName == "Inhaled Oxygen Concentration" || strDispName == "O2" || strDispName == "Weight for Length Percentile"
                        || strDispName == "Head Occipital frontal Circumference Percentile")
                    {
                        // These percentage-type vitals all share the "%" unit. The matching is
                        // exact, so a different casing falls to the else branch.
                        objVitalValue.unit = "%";
                        objVitalValue.value = strValueCode;

                    }
                    else
                    {
                        // Any vital whose name is not listed keeps whatever unit CreatePQ
                        // produced, with the raw value.
                        objVitalValue.value = strValueCode;
                    }
                    if (objVitalValue != null)
                        objValue = new ANY[] { objVitalValue};
                }
                else
                {
                    // A vital with no value still gets a bare PQ, with no value, unit or null
                    // flavor, so the value slot is never missing for Vitals.
                    PQ objVitalValue = new PQ();
                    objValue = new ANY[] { objVitalValue};

                }
            }
            #region Allergies
            else  if (objSectionName == CDACommon.SectionName.Allergies)
            {
                if (dr == null)
                {
                    // Without a row, an allergy gets a fixed generic SNOMED CT allergy code and
                    // display name instead of an empty value.
                    CD ValueCode = CreateCD("419199007", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), "Allergy to substance (disorder)", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                    
                }
                else
                {
                    CD[] BTranslations = null;
                    // When no translations are passed, CreateCDArr builds them from the same value
                    // fields. The emitted CD then carries a translation that repeats its own code.
                    if (Valuetranslation == null)
                        BTranslations = CreateCDArr(strValueCode, strValueCodeSys, strValueDispName, strValueCodesysName, objValueOriginalText, objValueQualifier, Valuetranslation);
                    else
                        BTranslations = Valuetranslation;
                    // The allergy value is set even if the translation array is null, unlike the
                    // default branch below.
                    CD ValueCode = CreateCD(strValueCode, strValueCodeSys, strValueDispName, strValueCodesysName, objValueOriginalText, objValueQualifier, BTranslations);
                    if (ValueCode != null)
                        objValue = new ANY[] { ValueCode };
                }
            }
            #endregion Allergies
            else
            {
                // Default branch for all other sections. It uses the same translation fallback as
                // Allergies.
                CD[] BTranslations = null;
                if (Valuetranslation == null)
                    BTranslations = CreateCDArr(strValueCode, strValueCodeSys, strValueDispName, strValueCodesysName, objValueOriginalText, objValueQualifier, Valuetranslation);
                else
                    BTranslations = Valuetranslation;
                // Here the value is emitted only when a translation array exists, either passed in
                // or built by CreateCDArr. When it is null, the observation has no value.
                if (BTranslations != null)
                {
                    
                        CD ValueCode = CreateCD(strValueCode, strValueCodeSys, strValueDispName, strValueCodesysName, objValueOriginalText, objValueQualifier, BTranslations);
                        if (ValueCode != null)
                            objValue = new ANY[] { ValueCode };
                }
            }
            // For ImmunizationRefusalReason this one-slot array is never replaced, so it is passed
            // on with its slot null.
            objAuthor = new POCD_MT000040Author[1];
            if (objSectionName != CDACommon.SectionName.ImmunizationRefusalReason)
            {
                //Author
                if (objSectionName == CDACommon.SectionName.Results)
                {
                    objAuthor[0] = new POCD_MT000040Author();
                    CDAApIMethods objCommon;
                    // Lab results need an author drawn through CDAApIMethods, which is built from
                    // the class's connection string, mode, source, date range, chart and creator
                    // fields. FromDate and ToDate are turned into strings with Convert.ToString.
                    objCommon = new CDAApIMethods(prt_ConnectionString, Prt_Mode, prt_CCDGeneratefrom,Convert.ToString(FromDate), Convert.ToString( ToDate), prt_ChartID, prt_ChartDate, prt_CreatedBy);

                    // The returned array replaces the one allocated above.
                    objAuthor = CreateLabResultAuthor(ProviderDT, HospitalDT, objCommon);
                }
                else
                {
                    objAuthor[0] = new POCD_MT000040Author();
                    // Every section except Results and ImmunizationRefusalReason takes its author
                    // from CreateNoteAuthor, built from ProviderDT and HospitalDT.
                    objAuthor = CreateNoteAuthor(ProviderDT, HospitalDT);
                }
            }
             InterpretationCode = null;
             objreferenceRange = null;

             #region Check_SEction
                    // Sections that have no case here get no entry relationships, participants,
                    // interpretation codes or reference ranges.
                    switch( objSectionName)
                    {
                        #region Medication Status
                        case CDACommon.SectionName.MEdication:
                            // The medication participant's code is empty and only its coding
                            // system is set to RxNorm. The participant's display name is placed in
                            // the name passed to CreatePatientName, together with the fixed SFX
                            // and PFX arguments.
                            CE objMedStatusParticipant = CreateCodeCE(string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm),
                                string.Empty, string.Empty, null, null, null);
                            objParticipant = CreateParticipant(objMedStatusParticipant,
                                CreatePatientName("SFX", "PFX", string.Empty, strParticipantDispName, string.Empty,
                                    string.Empty, string.Empty, string.Empty), string.Empty);
                            break;
                        #endregion Medication Status
                        #region Problem Status
                        // Problems & Problem Status
                        case CDACommon.SectionName.Problems:
                            // A problem with a row nests a ProblemStatus observation. Without a
                            // row, no relationship is added.
                            if (dr != null)
                                objEntryRelationship = CreateActProblemsEntryRelationshipObservation(dr, RowID);
                            break;
                        #endregion Problem Status
                        #region Allergy Reaction
                        //Allergy-Reaction
                        case CDACommon.SectionName.AllergyReaction:
                            if (dr != null)
                            {
                                // Severity
                                POCD_MT000040EntryRelationship[] objSeverityArr = new POCD_MT000040EntryRelationship[2];
                                // A reaction with a row nests a SUBJ severity observation built
                                // from the same row, so the severity value comes from its Severity
                                // column.
                                objSeverityArr[0] = CreateEntryRelationship(dr,
                                    null,
                                    CDACommon.EntryChoiseType.Observation,
                                    x_ActRelationshipEntryRelationship.SUBJ, RowID, CDACommon.SectionName.SeverityObservation, null);

                                objEntryRelationship = objSeverityArr;
                            }
                            break;
                        #endregion Allergy Reaction
                        #region Allergy Status
                        //Allergy-Status
                        case CDACommon.SectionName.Allergies:
                            if (dr != null)
                            {
                                // The allergy gets its nested SUBJ relationships first. Then the
                                // participant is chosen by which code column is filled.
                                objEntryRelationship = CreateActAllergyEntryRelationshipObservation(dr, RowID);
                                // The RxNorm Code column is checked first, and the Snomedct column
                                // is used only when it is empty. The row must contain both columns
                                // and "Medication/Agent Allergy", or the DataRow indexer throws.
                                if (!string.IsNullOrEmpty(dr["RxNorm Code"].ToString()))
                                {
                                    CE objAllergyProdStatusParticipant = CreateCodeCE(dr["RxNorm Code"].ToString(), strParticipantCodeSys, strParticipantDispName,
                                        strParticipantCodesysName, Text, objParticipantQualifier, Participanttranslation);
                                    // The participant is built only when the first template ID's
                                    // root equals this fixed value. Otherwise objParticipant stays
                                    // null.
                                    if (objTemplateID[0].root.ToString() == "2.16.840.1.113883.10.20.22.4.7")
                                    {
                                        // The code system here is always RxNorm, and the display
                                        // name comes from the row's "Medication/Agent Allergy"
                                        // column rather than strParticipantDispName.
                                        CE objAllergyProductStatusParticipant = CreateCodeCE(dr["RxNorm Code"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm),
                                      dr["Medication/Agent Allergy"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm),
                                      null, null, null);
                                        objParticipant = CreateParticipant(objAllergyProductStatusParticipant,
                                            CreatePatientName("SFX", "PFX", string.Empty, strParticipantDispName,
                                                string.Empty, string.Empty, string.Empty, string.Empty),
                                            string.Empty);
                                    }
                                }
                                else
                                {
                                    // When there is no RxNorm code, the participant takes its code
                                    // from the Snomedct column, and the code system switches to
                                    // SNOMED CT.
                                    CE objAllergyProdStatusParticipant = CreateCodeCE(dr["Snomedct"].ToString(), strParticipantCodeSys, strParticipantDispName,
                                        strParticipantCodesysName, Text, objParticipantQualifier, Participanttranslation);
                                    if (objTemplateID[0].root.ToString() == "2.16.840.1.113883.10.20.22.4.7")
                                    {
                                        CE objAllergyProductStatusParticipant = CreateCodeCE(dr["Snomedct"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT),
                                     dr["Medication/Agent Allergy"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT),
                                     null, null, null);
                                        objParticipant = CreateParticipant(objAllergyProductStatusParticipant,
                                            CreatePatientName("SFX", "PFX", string.Empty, strParticipantDispName,
                                                string.Empty, string.Empty, string.Empty, string.Empty),
                                            string.Empty);
                                    }
                                }
                            }
                            else
                            {
                                // Without a row, the participant has an empty code and the name
                                // "No Information". It is built whatever the template ID is.
                                CE objAllergyProdStatusParticipant1 = CreateCodeCE(string.Empty, strParticipantCodeSys, strParticipantDispName,
                                        strParticipantCodesysName, null, objParticipantQualifier, Participanttranslation);
                                objParticipant = CreateParticipant(objAllergyProdStatusParticipant1,
                                            CreatePatientName("SFX", "PFX", string.Empty, "No Information",
                                                string.Empty, string.Empty, string.Empty, string.Empty),
                                            string.Empty);
                            }
                            break;
                        #endregion Allergy Status
                        #region Results
                        // Results
                        case CDACommon.SectionName.Results:
                            // A result without an interpretation defaults to "N", while a vital
                            // without one gets an interpretation code with null flavor "UNK".
                            InterpretationCode = new CE[1];

                            // The interpretation code system is fixed. An empty
                            // strInterpretationCode falls back to "N" for results.
                            if (!string.IsNullOrEmpty(strInterpretationCode))
                                InterpretationCode[0] = CreateCodeCE(strInterpretationCode, "2.16.840.1.113883.5.83",
                                    string.Empty, string.Empty, null, null, null);
                            else
                                InterpretationCode[0] = CreateCodeCE("N", "2.16.840.1.113883.5.83",
                                    string.Empty, string.Empty, null, null, null);

                            // A reference range is added only when at least one of the two range
                            // strings is non-empty.
                            if (!string.IsNullOrEmpty(strRefrenceRange1) || !string.IsNullOrEmpty(strRefrenceRange2))
                            {
                                //Reference Range
                                if (!string.IsNullOrEmpty(strRefrenceRange1))
                                {
                                    // The reference range is written as "low-high" and split on
                                    // '-'. Text without a dash leaves the range unset. A minus sign
                                    // that starts a bound is kept, so "-5-10" gives -5 and 10.
                                    string[] ReferenceRangevalues = System.Text.RegularExpressions.Regex.Split(strRefrenceRange1, "(?<!^|-)-");
                                    // A range string without a separating dash, such as "5", gives
                                    // one piece, so no range is set. "5--3" splits at the first
                                    // dash only and gives 5 and -3.
                                    if (ReferenceRangevalues.Length > 1)
                                        objreferenceRange = CreateReferenceRange(Text, ReferenceRangevalues[0], ReferenceRangevalues[1], strReferencerangeUnit, strReferencerangeUnit);
                                }
                                else
                                {
                                    // Reached only when range 1 is empty and range 2 is not.
                                    // CreateReferenceRange then writes an "UNK" low and range 2 as
                                    // the high bound.
                                    objreferenceRange = CreateReferenceRange(Text, strRefrenceRange1, strRefrenceRange2, strReferencerangeUnit, strReferencerangeUnit);
                                }
                            }
                            break;
                        #endregion Results
                        #region Vitals
                        case CDACommon.SectionName.Vitals:
                            // For vitals, a missing interpretation code gives a CE built from
                            // all-empty arguments rather than a default code.
                            InterpretationCode = new CE[1];
                            if (!string.IsNullOrEmpty(strInterpretationCode))
                                InterpretationCode[0] = CreateCodeCE(strInterpretationCode, "2.16.840.1.113883.5.83",
                                    string.Empty, string.Empty, null, null, null);
                            else
                                InterpretationCode[0] = CreateCodeCE(string.Empty, string.Empty,
                                    string.Empty, string.Empty, null, null, null);
                            break;
                        #endregion Vitals
                        #region Encounter
                        //Encounter
                        case CDACommon.SectionName.Encounter:
                            // Encounters nest the same ProblemStatus relationship as Problems, and
                            // only when a row is present.
                            if (dr != null)
                                objEntryRelationship = CreateActProblemsEntryRelationshipObservation(dr, RowID);
                            break;
                        #endregion Encounter
                        #region Problem-Observation
                        case CDACommon.SectionName.ProblemObservation:
                            // Problem observations also nest a ProblemStatus relationship when a
                            // row is present.
                            if (dr != null)
                                objEntryRelationship = CreateActProblemsEntryRelationshipObservation(dr, RowID);
                            break;
                        #endregion Problem-Observation
                        #region Functional Status
                        case CDACommon.SectionName.Functional:
                            // Unlike the cases above, this call is made without checking whether
                            // dr is null.
                            objEntryRelationship = CreateActProblemsEntryRelationshipObservation(dr, RowID);
                            break;
                        #endregion Functional Status
                    }
             #endregion Check_SEction
                    // The section name is passed as its enum text, because CreateObservation
                    // compares strings to pick the mood and to decide whether to drop the value.
                    // CarePlanTitle only matters for PlanofCareObservation.
                    objObservationObject = CreateObservation(objTemplateID,//II
                    objCode,// CD 
                    objStatusCode, //CS
                    Text, //ED
                    objEffectiveTime, //IVL_TS
                    objValue, //ANY[]
                    objEntryRelationship, //POCD_MT000040EntryRelationship
                    objParticipant,
                    objID,
                   InterpretationCode,
                    objreferenceRange, //POCD_MT000040ReferenceRange
                    objAuthor,
                 objSectionName.ToString(), CarePlanTitle
                    );
            // The returned observation may lack value, author contents or relationships, depending
            // on the section.
            return objObservationObject;
        }
        #endregion Common Observation  - Medication Status, Problem Status, Encounter Diagnosis, Result, Order ...

        #region Refrence Range

        public POCD_MT000040ReferenceRange[] CreateReferenceRange(ED Text, string strLowValue, string strHighValue, string strLowUnit, string strHighUnit)
        {

            // Always exactly one reference range, whose observationRange holds the text reference
            // and, where possible, the value.
            POCD_MT000040ReferenceRange[] objReferenceRange = new POCD_MT000040ReferenceRange[1];

            // The text is assigned even when null, so the range can point to the same narrative
            // row as its observation.
            POCD_MT000040ObservationRange objObservationRange = new POCD_MT000040ObservationRange();
            //text
            objObservationRange.text = Text;
            // With both bounds empty, the range is left with no value. With only one empty,
            // CreateObservationRangeValue receives the empty bound as it is, with the same unit
            // for both sides.
            if (!string.IsNullOrEmpty(strLowValue) || !string.IsNullOrEmpty(strHighValue))
                //value
                objObservationRange.value = CreateObservationRangeValue(strLowValue,
                                                                        strHighValue,
                                                                        strLowUnit,
                                                                        strHighUnit);

            // The range element is created after the observation range is complete and then linked
            // to it.
            objReferenceRange[0] = new POCD_MT000040ReferenceRange();

            objReferenceRange[0].observationRange = objObservationRange;

            return objReferenceRange;
        }


        #endregion Refrence Range

        public POCD_MT000040Observation CreateObservation(
            II[] objTemplateID,
            CD objCode,
            CS objStatusCode,
            ED objText,
            IVL_TS objEffectiveTime,
            ANY[] objValue,
            POCD_MT000040EntryRelationship[] objEntryRelationship,
            POCD_MT000040Participant2[] objParticipant,
            II[] objID,
            CE[] objInterpretationCode,
            POCD_MT000040ReferenceRange[] objreferenceRange,
            POCD_MT000040Author[] objAuthor,string SectionName, string Title
            )
        {

            // The mood is decided first from SectionName, which must be the exact enum text passed
            // by CreateCommonObservation, and then each part is copied only when it is non-null.
            POCD_MT000040Observation objObservation = new POCD_MT000040Observation();

            // Allow the Value of ClassCode for Observation to Default to OBS
            objObservation.classCode = "OBS";
            // Temp fix to provide support for Goals division
            if (SectionName == CDACommon.SectionName.Goals.ToString())
            {
                // Goals are written with mood GOL.
                objObservation.moodCode = x_ActMoodDocumentObservation.GOL;
                
            }
            // Temp fix to provide support for Goals division

            else if (SectionName == CDACommon.SectionName.PlanofCareObservation.ToString())
            {
                // For plan-of-care observations the mood comes from Title. A null, empty or
                // unlisted title assigns no mood at all, not EVN.
                if (!string.IsNullOrEmpty(Title))
                {
                    // "Lab" gives a request mood (RQO). The check is exact and case-sensitive.
                    if (Title == "Lab")
                    {
                        objObservation.moodCode = x_ActMoodDocumentObservation.RQO;
                    }
                     // Plan, Appointment, Medication and Diagnostic titles give intent mood (INT).
                     // The titles never overlap with "Lab", so only one of the two checks can
                     // match.
                     if (Title == "Plan" || Title == "Appointment" || Title == "Medication" || Title == "Diagnostic")
                    {
                        objObservation.moodCode = x_ActMoodDocumentObservation.INT;
                    }

                }
            }
            else
            {
                // Set MoodCode value to to default EVN = Event
                objObservation.moodCode = x_ActMoodDocumentObservation.EVN;
            }



            // if TempId Exists, then Assign to objObservation.templateId
            if (objTemplateID != null)
                objObservation.templateId = objTemplateID;

            // if CodeObject Exists, then Assign to objObservation.Code
            if (objCode != null)
                objObservation.code = objCode;

            // if Status Code Exists, then Assign to objObservation.statusCode
            if (objStatusCode != null)
                objObservation.statusCode = objStatusCode;

            // if Text Code Exists, then Assign to objObservation.text
            if (objText != null)
                objObservation.text = objText;

            // if effectiveTime Code Exists, then Assign to objObservation.effectiveTime
            if (objEffectiveTime != null)
                objObservation.effectiveTime = objEffectiveTime;


            // if value Code Exists, then Assign to objObservation.value
            if (SectionName == CDACommon.SectionName.PlanofCareObservation.ToString())
            {
            }
            else
            {
                // Plan-of-care observations never carry a value, even when one was built. Every
                // other section copies the value when it is present.
                if (objValue != null)
                    objObservation.value = objValue;
            }


            // if objEntryRelationshipArray Exisit, then Assign to objObservation.EntryRelationship
            if (objEntryRelationship != null)
                objObservation.entryRelationship = objEntryRelationship;

            // if objParticipantArray Exisit, then Assign to objObservation.participant
            if (objParticipant != null)
                objObservation.participant = objParticipant;

            // if IDObj Exisit, then Assign to objObservation.id
            if (objID != null)
                objObservation.id = objID;

            // if objInterpretationCodeObj Exisit, then Assign to objObservation.interpretationCode
            if (objInterpretationCode != null)
                objObservation.interpretationCode = objInterpretationCode;

            // if objreferenceRangeObj Exisit, then Assign to objObservation.referenceRange
            if (objreferenceRange != null)
                objObservation.referenceRange = objreferenceRange;

            // if objAuthor Exisit, then Assign to objObservation.author
            if (objAuthor != null)
                objObservation.author = objAuthor;


            return objObservation;
        }

        #region Common Procedure - Result, Order ...
        public POCD_MT000040Procedure CreateCommonProcedure(string strRoot, string strExtensions,
            string strCode, string strCodeSys, string strDispName, string strCodesysName, ED objOriginalText, CR[] objQualifier, CD[] translation,
            string strStatusCode, string strStatusCodeSys, string strStatusDispName, string strStatusCodesysName, ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation,
        string RowID,
        string EffectiveLow,
        string EffectiveHigh, CDACommon.SectionName objSectionName, POCD_MT000040AssignedEntity objSEPAssignedEntity)
        {
            // Replaced by CreateProcedure's result. The steps before it only prepare the parts.
            POCD_MT000040Procedure objProcedureObject = new POCD_MT000040Procedure();
            //ID
            II[] objID = CreateArrID(string.Empty, string.Empty);
            //Template ID
            II[] objTemplateID = CreateTemplateBasedOnSection(objSectionName, CDACommon.EntryChoiseType.None, CDACommon.EntryChoiseType.Procedure, true);
            //CD - Code

            string[] strSplitCode = null;
            CD objCode;

            // For Results, the code may arrive as several pieces joined by "001", and only the
            // last piece is kept. For example, "ABC001XYZ" gives "XYZ". A null strCode makes Split
            // throw.
            if (objSectionName == CDACommon.SectionName.Results)
            {
                // The separator is a string, so the array overload of Split with
                // RemoveEmptyEntries is needed and empty pieces are dropped.
                string[] Seperator = { "001" };
                strSplitCode = strCode.Split(Seperator, StringSplitOptions.RemoveEmptyEntries);
                // A code that is exactly "001" splits into no pieces, so neither branch runs and
                // the code stays "001". A code without the separator is only trimmed.
                if (strSplitCode.Length == 1)
                    strCode = strSplitCode[0].ToString().Trim();
                else if (strSplitCode.Length != 0) strCode = strSplitCode[strSplitCode.Length - 1].ToString().Trim();
                // A blank result code becomes "UNK", so the procedure never has an empty code
                // value.
                if (string.IsNullOrEmpty(strCode))
                    strCode = "UNK";
            }
            // Sections other than Results pass their code through untouched.
            objCode = CreateCD(strCode, strCodeSys, strDispName, strCodesysName, objOriginalText, objQualifier, translation);

            //CS - Code
            CS objStatusCode = CreateCodeCS(strStatusCode, strStatusCodeSys, strStatusDispName, strStatusCodesysName,
            objStatusOriginalText, objStatusQualifier, Statustranslation);
            //ED - Text
            ED Text = null;
            // Only empty is treated as missing here, so a RowID of "0" still produces a text
            // reference.
            if (!string.IsNullOrEmpty(RowID))
                Text = CreateTextReference(RowID);
            //EffectiveTime
            IVL_TS objEffectiveTime = new IVL_TS();
            // Same time rule as observations, except that SocialHistory is not singled out and so
            // gets a low/high interval.
            if (objSectionName == CDACommon.SectionName.Results)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            else if (objSectionName == CDACommon.SectionName.Vitals)
                objEffectiveTime = CreateEffectiveTime(EffectiveHigh);
            else
                objEffectiveTime = CreateEffectiveTime(EffectiveLow, EffectiveHigh, true, strStatusCode);

            //Performer
            POCD_MT000040Performer2[] objPerformed;
            // The performer comes entirely from the assigned entity passed in, which
            // CreatePerformer2 wraps.
            objPerformed = CreatePerformer2(objSEPAssignedEntity);

            // Procedures built this way never get participants, since null is passed for them.
            objProcedureObject = CreateProcedure(objTemplateID,//II
            objCode,// CD 
            objStatusCode, //CS
            Text, //ED
            objEffectiveTime, //IVL_TS
            objID,
            objPerformed,
            null
            );
            return objProcedureObject;
        }
        #endregion Common Procedure - Result, Order ...

        #region Procedure
        public POCD_MT000040Procedure CreateProcedure(
        II[] objTemplateID,
        CD objCode,
        CS objStatusCode,
        ED objText,
        IVL_TS objEffectiveTime,
        II[] objID, POCD_MT000040Performer2[] objperformer, POCD_MT000040Participant2[] objParticipant)
        {
            // The class code PROC and the mood EVN are fixed, so every procedure built here is a
            // performed event.
            POCD_MT000040Procedure objProcedure = new POCD_MT000040Procedure();

            // Set ClassCode for Procedure to PROC
            objProcedure.classCode = "PROC";
            // Set MoodCode value to to default EVN = Event
            objProcedure.moodCode = x_DocumentProcedureMood.EVN;
            // if TempId Exists, then Assign to objObservation.templateId
            if (objTemplateID != null)
                objProcedure.templateId = objTemplateID;

            // if CodeObject Exists, then Assign to objObservation.Code
            if (objCode.nullFlavor == "NA")
            {
                // A code with null flavor "NA" marks the procedure as not done: negationInd is set
                // together with its Specified flag so that the serializer writes it. objCode must
                // not be null, because its nullFlavor is read first.
                objProcedure.negationInd = true;
                objProcedure.negationIndSpecified = true;
                objProcedure.code = objCode;
            }
            else
            {
                // Any other code is copied without setting negation.
                objProcedure.code = objCode;
            }
            // if Status Code Exists, then Assign to objObservation.statusCode
            if (objStatusCode != null)
                objProcedure.statusCode = objStatusCode;

            // if Text Code Exists, then Assign to objObservation.text
            if (objText != null)
                objProcedure.text = objText;

            // if effectiveTime Code Exists, then Assign to objObservation.effectiveTime
            if (objEffectiveTime != null)
                objProcedure.effectiveTime = objEffectiveTime;


            // if IDObj Exisit, then Assign to objObservation.id
            if (objID != null)
                objProcedure.id = objID;

            // if performer Exist, then Assign to objProcedure.Performer
            if (objperformer != null)
                objProcedure.performer = objperformer;

            // if participant Exist, then Assign to objProcedure.Participant
            if (objParticipant != null)
                objProcedure.participant = objParticipant;
            //Author
            POCD_MT000040Author[] objAuthor = new POCD_MT000040Author[1];
            objAuthor[0] = new POCD_MT000040Author();
            if (objAuthor != null)
            {
                // The author always comes from CreateNoteAuthor using ProviderDT and HospitalDT,
                // and it replaces the array allocated just above.
                objAuthor = CreateNoteAuthor(ProviderDT, HospitalDT);
                // if objAuthor Exisit, then Assign to objObservation.author
                objProcedure.author = objAuthor;
            }

            return objProcedure;
        }
        #endregion Procedure

        #region Common Supplies
        public POCD_MT000040Supply CreateCommonSupply(string strRoot, string strExtensions,
        string strValueCode, string strValueCodeSys, string strValueDispName, string strValueCodesysName,
        ED objValueOriginalText, CR[] objValueQualifier, CD[] Valuetranslation, string EffectiveLow, string EffectiveHigh,
        DataRow dr, string RepeatNumber, string QtyValue, string QtyUnit, string strStatusCode, string strStatusCodeSys,
            string strStatusDispName, string strStatusCodesysName, ED objStatusOriginalText, CR[] objStatusQualifier, CD[] Statustranslation)
        {
            // Returns null when neither a refill count nor a quantity is given, so callers must be
            // ready for no supply.
            POCD_MT000040Supply objSupply = null;

            // Either field alone is enough to build the supply.
            if (!string.IsNullOrEmpty(RepeatNumber) || !string.IsNullOrEmpty(QtyValue))
            {
                objSupply = new POCD_MT000040Supply();

                //Template ID
                II[] objTemplateID = CreateTemplateBasedOnSection(CDACommon.SectionName.MedicationSupply, CDACommon.EntryChoiseType.None,
                CDACommon.EntryChoiseType.None, true);
                // The ID and template are built the same way as for observations, with the
                // template fixed to the MedicationSupply section.
                II[] objID = CreateArrID(string.Empty, string.Empty);
                // Uses the NA-aware status builder, unlike observations and procedures, which use
                // CreateCodeCS.
                CS objStatusCode = CreateCodeCSWithNA(strStatusCode, strStatusCodeSys, strStatusDispName, strStatusCodesysName,
                objStatusOriginalText, objStatusQualifier, Statustranslation);
                SXCM_TS[] objEffectiveTime = new SXCM_TS[1];
                // The supply's effective time is a one-element array holding a single interval
                // from CreateEffectiveTimeWithHigh.
                objEffectiveTime[0] = CreateEffectiveTimeWithHigh(EffectiveLow, EffectiveHigh, true);
                PQ objQuantity = null;
                // The quantity is left null when no value is given, and CreateSupply then omits
                // it.
                if (!string.IsNullOrEmpty(QtyValue))
                {
                    objQuantity = new PQ();
                    // The unit is wrapped in braces, so "tablet" becomes "{tablet}". A missing
                    // unit is written as "UNK".
                    if (!string.IsNullOrEmpty(QtyUnit))
                        objQuantity.unit = "{" + QtyUnit + "}";
                    else
                        objQuantity.unit = "UNK";
                    objQuantity.value = QtyValue;
                }

                IVL_INT objRepeatNumber = new IVL_INT();
                if (!string.IsNullOrEmpty(RepeatNumber))
                {
                    // The repeat number counts the first fill plus refills, so "2" refills becomes
                    // "3". A non-numeric value such as "two" makes int.Parse throw.
                    objRepeatNumber.value = (1 + int.Parse(RepeatNumber)).ToString();
                }
                else
                {
                    // With no refill count, a single fill is assumed.
                    objRepeatNumber.value = "1";
                }

                // The supply built above is replaced by CreateSupply's result.
                objSupply = CreateSupply(objTemplateID, objID, objStatusCode, objEffectiveTime, objQuantity, objRepeatNumber);
            }
            return objSupply;
        }
        #endregion Common Supplies

        public POCD_MT000040Supply CreateSupply(II[] objTemplateID,
        II[] objID,
       CS objStatusCode,
        SXCM_TS[] objEffectiveTime, PQ objQuantity, IVL_INT objRepeatNumber)
        {
            // The class code SPLY and the mood INT are fixed, so the supply always describes an
            // intended supply, not a completed one.
            POCD_MT000040Supply objSupply = new POCD_MT000040Supply();

            // Set ClassCode for Supply to SPLY
            objSupply.classCode = ActClassSupply.SPLY;
            // Set MoodCode value to INT = Intent
            objSupply.moodCode = x_DocumentSubstanceMood.INT;
            // if TempId Exists, then Assign to objObservation.templateId
            if (objTemplateID != null)
                objSupply.templateId = objTemplateID;

            // if IDObj Exisit, then Assign to objObservation.id
            if (objID != null)
                objSupply.id = objID;

            // if Status Code Exists, then Assign to objObservation.statusCode
            if (objStatusCode != null)
                objSupply.statusCode = objStatusCode;

            // if effectiveTime Code Exists, then Assign to objObservation.effectiveTime
            if (objEffectiveTime != null)
                objSupply.effectiveTime = objEffectiveTime;

            // The quantity and repeat number follow the same rule as the other parts: each is
            // copied only when it is non-null.
            if (objQuantity != null)
                objSupply.quantity = objQuantity;

            if (objRepeatNumber != null)
                objSupply.repeatNumber = objRepeatNumber;

            return objSupply;
        }
    }
}
