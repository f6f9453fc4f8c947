/*
 * Builds the array of CDA entry objects for one clinical document section from a DataTable of
 * rows. For each row it picks an act, encounter, observation, organizer, procedure or substance
 * administration, based on the entry kind and section name it is given. When dt has rows,
 * CreateEntry sizes the array by section, fills one slot per row through the type-specific builder
 * methods, tags most slots DRIV, and then adds section-wide entries from dtAllInfo. When dt has no
 * rows it builds a single placeholder entry meaning "no information", or returns null for sections
 * that get no entry at all. dtAllInfo, dtPrescriber and dtOrganization only feed some of the
 * builders, and a null dt makes the result null.
 */
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace CCD
{
    public partial class CDADocCreation
    {
        #region Entries...
        /// <summary>
        /// Returns null in several cases: dt is null, the section gets no array (Assessments and
        /// LabTest with rows, five sections with no rows), or an empty-table case sets entry back
        /// to null. A non-null array can still hold null elements: HealthConcerns slots past dt's
        /// row count, or the SocialHistory extra slot when dtAllInfo is empty. Callers should
        /// expect both a null array and null elements. objsubEntryChoiseType and
        /// objTemplateIdentifier are passed on to the builders unchanged, except where a case
        /// supplies its own template identifier, as the HealthConcerns and Notes acts do.
        /// </summary>
        public POCD_MT000040Entry[] CreateEntry(DataTable dt, DataTable dtAllInfo, DataTable dtPrescriber, DataTable dtOrganization, CDACommon.EntryChoiseType objEntryChoiseType, CDACommon.SectionName objSectionName, CDACommon.EntryChoiseType objsubEntryChoiseType, CDACommon.TemplateIdentifier objTemplateIdentifier)
        {
            // Stays null unless a section case below allocates it, and it is the method's return
            // value, so every path that never allocates returns null.
            POCD_MT000040Entry[] entry = null;
            // In the row loop this one-element array only serves the non-null test before
            // CreateNoteAuthor and is replaced on the first row. In the empty-table branch it is
            // never replaced, so the immunization and medication placeholders there receive this
            // array holding one blank author.
            POCD_MT000040Author[] author = new POCD_MT000040Author[1];
            author[0] = new POCD_MT000040Author();
            // Combined with a one-based row number to form text anchors. With a name N, row 0 gets
            // "#N1" and row 1 gets "#N2". Most act, encounter and substance administration cases
            // build their references this way.
            string ReferenceidName = CreateReferenceIDName(objSectionName);

            // A null table skips all work and the method returns null.
            if (dt != null)
            {
                // With rows, one entry per row is built in the loop. With none, the else branch
                // builds at most one placeholder entry.
                if (dt.Rows.Count > 0)
                {
                    if (objSectionName == CDACommon.SectionName.HealthConcerns)
                    {
                        // HealthConcerns sizes the array to the larger of dt and dtAllInfo. For
                        // example, dt with 3 rows and dtAllInfo with 5 gives 5 slots. The loop
                        // still runs over dt rows and reads dtAllInfo.Rows[i] where dtAllInfo has
                        // it. Slots past dt.Rows.Count stay null, except slot 0, which is replaced
                        // after the loop.
                        if (dtAllInfo == null || dt.Rows.Count > dtAllInfo.Rows.Count) entry = new POCD_MT000040Entry[dt.Rows.Count];
                        else if (dtAllInfo.Rows.Count > dt.Rows.Count) entry = new POCD_MT000040Entry[dtAllInfo.Rows.Count];
                        else entry = new POCD_MT000040Entry[dt.Rows.Count];
                    }
                    else if (objSectionName == CDACommon.SectionName.SocialHistory)
                    {
                        // SocialHistory gets one slot more than dt has rows. The extra slot takes
                        // the sex-assigned-at-birth observation added after the loop at index
                        // dt.Rows.Count.
                        entry = new POCD_MT000040Entry[dt.Rows.Count + 1];
                    }
                    else if (objSectionName == CDACommon.SectionName.Results)
                    {
                        // Results get a single slot. Only row 0 fills it, which matches the
                        // organizer case that builds once, from dtAllInfo row 0.
                        entry = new POCD_MT000040Entry[1];
                    }
                    else if (objSectionName == CDACommon.SectionName.Assessments || objSectionName == CDACommon.SectionName.LabTest)
                    {
                    }
                    else
                    {
                        // Every other section gets exactly one slot per row, so the entry[i]
                        // writes in the loop stay in range.
                        entry = new POCD_MT000040Entry[dt.Rows.Count];
                    }

                    // Each pass creates the slot where the section has one, refreshes the author,
                    // builds item through the entry-kind switch, stores it, and finally sets
                    // typeCode. Creating the slot must come first, because both the Item store and
                    // the typeCode write dereference entry[i].
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Assessments and LabTest never create a slot here. No array was allocated
                        // for them, so writing entry[i] would throw a NullReferenceException.
                        if (objSectionName == CDACommon.SectionName.Assessments || objSectionName == CDACommon.SectionName.LabTest)
                        {
                        }
                        else if (objSectionName == CDACommon.SectionName.Results)
                        {
                            // Only row 0 gets a Results slot, because the array has length one and
                            // entry[1] would be out of range.
                            if (i == 0)
                            {
                                entry[i] = new POCD_MT000040Entry();
                            }
                        }
                        else
                        {
                            // Sized sections always have room at index i. The array has
                            // dt.Rows.Count slots or more: more for SocialHistory, and possibly
                            // more for HealthConcerns.
                            entry[i] = new POCD_MT000040Entry();
                        }
                        // item starts as null. When no case below assigns it, the null check
                        // stores nothing in entry[i].Item.
                        object item = null;
                        // author is non-null on the first row, so CreateNoteAuthor runs. If it
                        // ever returns null, later rows skip the call and keep passing null to the
                        // builders.
                        if (author != null)
                        {
                            author = CreateNoteAuthor(ProviderDT, HospitalDT);
                        }

                        // The entry kind picks the builder family, and inside most kinds the
                        // section name picks the columns and codes. Any kind or section without a
                        // matching case leaves item null, and the slot then keeps no Item.
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Act:
                                // Each act case passes the whole row to CreateActOnType, plus a
                                // code, a coding system, a display text and dates. A column name
                                // missing from dt throws ArgumentException from the DataRow
                                // indexer. A DBNull value becomes an empty string through
                                // ToString.
                                switch (objSectionName)
                                {
                                    case CDACommon.SectionName.FutureScheduledTest:
                                        // Future scheduled tests use code "NA" in SNOMED CT. The
                                        // Test Name column is the text, Order Date is the date,
                                        // and there is no row reference.
                                        item = CreateActOnType(dt.Rows[i], string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, "NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Test Name"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Order Date"].ToString(), string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.Instructions:
                                        // Same pattern as future scheduled tests, with Clinical
                                        // Instructions as the text and Date as the date.
                                        item = CreateActOnType(dt.Rows[i], string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, "NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Clinical Instructions"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Date"].ToString(), string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.PatDecAids:
                                        // Same pattern, with the PatientDecAids column as the text
                                        // and Date as the date.
                                        item = CreateActOnType(dt.Rows[i], string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, "NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["PatientDecAids"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Date"].ToString(), string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.ReasonforReferral:
                                        // Referral acts carry a row anchor and completed status
                                        // but no code or text. RefDate goes through
                                        // Convert.ToString, which turns DBNull into an empty
                                        // string.
                                        item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, System.Convert.ToString(dt.Rows[i]["RefDate"]), string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.Planofcare:
                                        // Plan of care acts take Planned Activity as the text and
                                        // Planned Date as the date, under code "NA" in SNOMED CT.
                                        item = CreateActOnType(dt.Rows[i], string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, "NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Planned Activity"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Planned Date"].ToString(), string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.HealthConcerns:
                                        // HealthConcerns acts take their concern text and date
                                        // from dtAllInfo rather than dt, using the same row index
                                        // i. A row that dtAllInfo lacks is read from dt, which has
                                        // the same columns.
                                        DataRow drConcern = dtAllInfo != null && i < dtAllInfo.Rows.Count ? dtAllInfo.Rows[i] : dt.Rows[i];
                                        // The act always uses the HealthAct template, whatever
                                        // objTemplateIdentifier says, with the health-concerns
                                        // LOINC common code and the Concern text from the chosen
                                        // row.
                                        item = CreateActOnType(drConcern, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.TemplateIdentifier.HealthAct, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.HealthConcerns), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), drConcern["Concern"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, drConcern["Date"].ToString(), string.Empty, null, null, author);
                                        break;


                                    case CDACommon.SectionName.Allergies:


                                        // isNKP is read with Convert.ToBoolean. It accepts boolean
                                        // values or the strings "True" and "False", but throws on
                                        // DBNull or on a string such as "1". The act gets a row
                                        // anchor, a status mapped from the Status column by
                                        // FetchAllergyStatusCodeonStatus, the CONC code and
                                        // system, fixed text, and Adverse Event Date. Unlike most
                                        // act cases, the author argument is null.
                                        if (System.Convert.ToBoolean(dt.Rows[i]["isNKP"]))
                                        {
                                            item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.FetchAllergyStatusCodeonStatus(dt.Rows[i]["Status"].ToString()), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.CONC), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CONC), "Allergies and Adverse Reactions", string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Adverse Event Date"].ToString(), string.Empty, null, null, null);
                                        }
                                        else
                                        {
                                            item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.FetchAllergyStatusCodeonStatus(dt.Rows[i]["Status"].ToString()), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.CONC), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CONC), "Allergies and Adverse Reactions", string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Adverse Event Date"].ToString(), string.Empty, null, null, null);
                                        }
                                        break;
                                    case CDACommon.SectionName.Problems:
                                        // The sequence number is filled only for a
                                        // no-known-problem row, with value "0". Ordinary problem
                                        // rows pass null in that position.
                                        INT sequenceNumber = new INT();
                                        if (System.Convert.ToBoolean(dt.Rows[i]["isNKP"]))
                                        {
                                            sequenceNumber.value = "0";
                                            // A no-known-problem row uses the literal text "No
                                            // known Problem" where other rows pass an anchor, and
                                            // gets no code and no dates.
                                            item = CreateActOnType(dt.Rows[i], "No known Problem", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, sequenceNumber, null, author);
                                        }
                                        else
                                        {
                                            // An ordinary problem row becomes a CONC concern act
                                            // with display "Concern", dated from Start Date to End
                                            // Date and referenced by its row anchor.
                                            item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.CONC), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CONC), "Concern", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CONC), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Start Date"].ToString(), dt.Rows[i]["End Date"].ToString(), null, null, author);
                                        }

                                        break;
                                    case CDACommon.SectionName.Vitals:
                                        // Vitals acts pass only the row, its anchor and completed
                                        // status. Any column reading happens inside
                                        // CreateActOnType.
                                        item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.ChiefComplaint:
                                        // Chief complaint acts are built like vitals acts: the
                                        // whole row, a row anchor and completed status.
                                        item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.Procedures:
                                        if (objSectionName == CDACommon.SectionName.UDI)
                                        {
                                            II[] Udiid = null;
                                            Udiid = new II[2];
                                            Udiid[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                                            Udiid[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);

                                            CD UdiCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                                            ED Ureference = null;
                                            CS UdiCS = CreateCodeCS(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                                            IVL_TS EffectiveTime = new IVL_TS();
                                            EffectiveTime = CreateEffectiveTime(string.Empty);
                                            II[] UDIID = CreateArrID(string.Empty, string.Empty);
                                            POCD_MT000040Performer2[] PerformerArray = CreatePerformer2(null);
                                            POCD_MT000040Participant2[] UdiParticipant = CreateUDI(dt);
                                            item = CreateProcedure(Udiid, UdiCode, UdiCS, Ureference, EffectiveTime, UDIID, null, UdiParticipant);
                                        }

                                        if (objSectionName == CDACommon.SectionName.Procedures)
                                        {
                                            II[] Pocid = null;
                                            Pocid = new II[2];
                                            // Procedure rows become procedure activities with two
                                            // template IDs on the same template. The one with the
                                            // June2014 extension comes first, which is the reverse
                                            // of the UDI case.
                                            Pocid[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);
                                            Pocid[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                                            // Snomed Code and Snomed Desc supply the procedure
                                            // code and display, and Date supplies the effective
                                            // time.
                                            CD CODE = CreateCD(dt.Rows[i]["Snomed Code"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Snomed Desc"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                            CS proccedureActivity = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                            IVL_TS EffectiveTime = new IVL_TS();
                                            EffectiveTime = CreateEffectiveTime(dt.Rows[i]["Date"].ToString());
                                            II[] PocidId = CreateArrID(string.Empty, string.Empty);
                                            POCD_MT000040Performer2[] PerformerArray = CreatePerformer2(null);
                                            ED references = new ED();
                                            // references starts as an empty ED. An empty reference
                                            // name therefore still passes a non-null ED, not null.
                                            if (!string.IsNullOrEmpty(ReferenceidName)) references = CreateTextReference("#" + ReferenceidName + System.Convert.ToString(i + 1));
                                            // The participant list comes from all of dtAllInfo,
                                            // not from the current row, so every procedure entry
                                            // in the section gets the same device participants.
                                            POCD_MT000040Participant2[] Participant = CreateUDI(dtAllInfo);
                                            item = CreateProcedure(Pocid, CODE, proccedureActivity, references, EffectiveTime, PocidId, null, Participant);
                                        }
                                        break;
                                    case CDACommon.SectionName.FutureApp:
                                        // Future appointment acts follow the vitals pattern: the
                                        // row, a row anchor and completed status, with no code or
                                        // dates passed here.
                                        item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, author);
                                        break;
                                    case CDACommon.SectionName.DiagnosticTest:
                                        // Diagnostic tests reuse the future-test pattern, with
                                        // Date instead of Order Date.
                                        item = CreateActOnType(dt.Rows[i], string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, "NA", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Test Name"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, dt.Rows[i]["Date"].ToString(), string.Empty, null, null, author);
                                        break;
                                    #region Notes
                                    case CDACommon.SectionName.Notes:
                                        CD[] noteTypeCode = null;
                                        // Each note gets its own LOINC type translation from
                                        // ClinicalNoteID and TemplateName. It is passed next to
                                        // the generic note code.
                                        noteTypeCode = CreateCDArr(dt.Rows[i]["ClinicalNoteID"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), dt.Rows[i]["TemplateName"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                                        // Notes use the NoteActivity template and the literal
                                        // status "completed". ChartDatetime goes in the second
                                        // date position and the first date stays empty.
                                        item = CreateActOnType(dt.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.TemplateIdentifier.NoteActivity, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.NoteSubPart), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Note", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, noteTypeCode, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, dt.Rows[i]["ChartDatetime"].ToString(), null, null, author);
                                        break;
                                    case CDACommon.SectionName.DiagImgReport:
                                        CD[] DCD = null;
                                        // Imaging reports use one fixed LOINC translation with its
                                        // display text for every row, instead of a per-row note
                                        // type.
                                        DCD = CreateCDArr("18748-4", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Diagnostic Imagine Report", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                                        // The reference argument here is the DP_PanelName value
                                        // itself, not a "#" anchor. ChartDate fills the second
                                        // date position. These entries are stored, but the
                                        // typeCode switch below skips them.
                                        item = CreateActOnType(dt.Rows[i], dt.Rows[i]["DP_PanelName"].ToString(), objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.TemplateIdentifier.NoteActivity, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.NoteSubPart), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Note", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, DCD, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, dt.Rows[i]["ChartDate"].ToString(), null, null, author);
                                        break;
                                    #endregion
                                }
                                break;
                            case CDACommon.EntryChoiseType.Encounter:
                                // The Encounter kind builds something only for the Encounter
                                // section. For other sections item stays null and the slot keeps
                                // no Item.
                                if (objSectionName == CDACommon.SectionName.Encounter)
                                {
                                    II[] encounterId = new II[2];
                                    encounterId[0] = new II();
                                    // Two template IDs on the encounter template. The first has
                                    // the Aug2015 extension and the second has none.
                                    encounterId[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EncounterAct), Aug2015, string.Empty);
                                    encounterId[1] = new II();
                                    encounterId[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EncounterAct), string.Empty, string.Empty);
                                    II[] ids = CreateArrID(string.Empty, string.Empty);
                                    ED enreference = null;
                                    // The original text points at the row anchor, for example
                                    // "#N1" for the first row.
                                    enreference = CreateOriginalText(string.Empty, "#" + ReferenceidName + System.Convert.ToString(i + 1));
                                    // The encounter code is the CPT4 common code with display
                                    // "Encounter".
                                    CD code = CreateCD(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.CPT4), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), "Encounter", CDACommon.FetchCommonName(CDACommon.CommonNameCode.CPT4), null, null, null);
                                    CS stcode = new CS();
                                    stcode = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                    IVL_TS effTime = new IVL_TS();
                                    effTime = CreateEffectiveTime(dt.Rows[i]["Date"].ToString());
                                    // The row is passed whole, so CreateEncounteronType can read
                                    // further columns itself. The effective time comes from the
                                    // row's Date column, and the status argument is null.
                                    item = CreateEncounteronType(encounterId, ids, code, null, enreference, effTime, objSectionName, dt.Rows[i]);
                                }

                                break;
                            case CDACommon.EntryChoiseType.Observation:
                                // Each observation case chooses its own template, code and
                                // reference style, so anchors differ between the cases below.
                                switch (objSectionName)
                                {
                                    #region 2014Scope
                                    case CDACommon.SectionName.Planofcare:
                                        // Plan of care observation rows branch on Planned Title.
                                        // Lab, Plan and Diagnostic become observations, Medication
                                        // becomes a substance administration, and Appointment
                                        // becomes a planned encounter. Any other title leaves item
                                        // null.
                                        if (dt.Rows[i]["Planned Title"].ToString() == "Lab" || dt.Rows[i]["Planned Title"].ToString() == "Plan" || dt.Rows[i]["Planned Title"].ToString() == "Diagnostic")
                                        {
                                            item = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanofCareObservation), string.Empty, dt.Rows[i]["Planned Code"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), dt.Rows[i]["Planned Activity"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.ProblemStatusCode.Active.ToString().ToLower(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, dt.Rows[i]["Planned Date"].ToString(), string.Empty, CDACommon.SectionName.PlanofCareObservation, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, dt.Rows[i]["Planned Title"].ToString());
                                        }
                                        if (dt.Rows[i]["Planned Title"].ToString() == "Medication")
                                        {
                                            // Medication plans become substance administrations
                                            // under the PlanMedication section name, with status
                                            // "active" and no dtAllInfo row.
                                            item = CreateSubstanceAdministrationOnType(dt.Rows[i], null, "#" + ReferenceidName + System.Convert.ToString(i + 1), CDACommon.SectionName.PlanMedication, "active", string.Empty, string.Empty, string.Empty, null, null, null, author);
                                        }
                                        if (dt.Rows[i]["Planned Title"].ToString() == "Appointment")
                                        {
                                            II[] encounterId = new II[2];
                                            encounterId[0] = new II();
                                            // Planned appointments use the PlanEncounter template,
                                            // with the June2014 extension first.
                                            encounterId[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanEncounter), June2014, string.Empty);
                                            encounterId[1] = new II();
                                            encounterId[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanEncounter), string.Empty, string.Empty);
                                            II[] ids = CreateArrID(string.Empty, string.Empty);
                                            // FetchAppintmentType maps the Planned Type text to a
                                            // SNOMED CT code, and the text itself becomes the
                                            // display name.
                                            CD code = CreateCD(CDACommon.FetchAppintmentType(dt.Rows[i]["Planned Type"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Planned Type"].ToString(), CDACommon.FetchCommonName(CDACommon.CommonNameCode.SNOMEDCT), null, null, null);
                                            CS stcode = new CS();
                                            stcode = CreateCodeCS("active", string.Empty, string.Empty, string.Empty, null, null, null);
                                            IVL_TS effTime = new IVL_TS();
                                            // Unlike the other effective times here, this call
                                            // passes an extra empty string and the true flag along
                                            // with Planned Date.
                                            effTime = CreateEffectiveTime(dt.Rows[i]["Planned Date"].ToString(),string.Empty,true);
                                            // This case passes the "active" status code, while the
                                            // Encounter section case passes null for it.
                                            item = CreateEncounteronType(encounterId, ids, code, stcode, null, effTime, objSectionName, dt.Rows[i]);
                                        }

                                        break;
                                    case CDACommon.SectionName.Functional:
                                        // The Functional Status text becomes a SNOMED CT
                                        // translation with a null code.
                                        CD[] functionalStatus = CreateCDArr(null, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Functional Status"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                        // Uses the problem observation template with the Complaint
                                        // code. The reference is "#" plus the reference name
                                        // alone, so every functional-status row points at the same
                                        // anchor.
                                        item = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Complaint), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Complaint), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, functionalStatus, "#" + ReferenceidName, dt.Rows[i]["Date"].ToString(), string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                        break;
                                    case CDACommon.SectionName.MentalStatus:
                                        // Cognitive status text becomes a SNOMED CT value
                                        // translation. A fixed LOINC code with display "Cognitive
                                        // function" is built next and passed in a separate
                                        // position.
                                        CD[] cognitiveStatus = CreateCDArr(null, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["CognitiveStatus"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                        CD[] cognitiveFunction = CreateCDArr("75275-8", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Cognitive function", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                                        // The reference is "#" plus the one-based row number
                                        // without the reference name, so row 0 gives "#1". The
                                        // section passed on is MentalStatusObservation, not
                                        // objSectionName.
                                        item = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MentalStatusObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Cognitivefunctionfinding), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Cognitivefunctionfinding), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, cognitiveFunction, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, cognitiveStatus, "#" + (i + 1).ToString(), dt.Rows[i]["Date"].ToString(), string.Empty, CDACommon.SectionName.MentalStatusObservation, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                        break;
                                    case CDACommon.SectionName.Goals:
                                        // Goals get the goal observation template with fixed LOINC
                                        // display text. The Goal column is passed as a value, and
                                        // each row gets its own anchor such as "#N1".
                                        item = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.GoalObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.GoalObservation), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Resident's overall goal established during assessment process", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.ProblemStatusCode.Active.ToString().ToLower(), string.Empty, string.Empty, string.Empty, null, null, null, dt.Rows[i]["Goal"].ToString(), string.Empty, string.Empty, string.Empty, null, null, null, "#" + ReferenceidName + (i + 1).ToString(), dt.Rows[i]["Date"].ToString(), string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                        break;
                                    #endregion
                                    case CDACommon.SectionName.HealthConcerns:
                                        // Health-concern observations all share one anchor, "#"
                                        // plus the reference name, and take only Date from the
                                        // row.
                                        item = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HealthObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.HealthObservation), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Health Status", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, "#" + ReferenceidName, dt.Rows[i]["Date"].ToString(), string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                        break;
                                    case CDACommon.SectionName.SocialHistory:
                                        II[] Sid = new II[2];
                                        Sid[0] = new II();
                                        // Smoking status uses two template IDs on the same fixed
                                        // template OID, with the June2014 extension first.
                                        Sid[0] = CreateArrID("2.16.840.1.113883.10.20.22.4.78", June2014, string.Empty);
                                        Sid[1] = new II();
                                        Sid[1] = CreateArrID("2.16.840.1.113883.10.20.22.4.78", string.Empty, string.Empty);
                                        II[] nullFlavorId = new II[1];
                                        nullFlavorId[0] = new II();
                                        // A single id with nullFlavor "NI" is also passed to the
                                        // observation.
                                        nullFlavorId[0].nullFlavor = "NI";

                                        ED Sref = null;
                                        Sref = CreateOriginalText(string.Empty, "#" + ReferenceidName + System.Convert.ToString(i + 1));
                                        // The observation code is a fixed LOINC code with its
                                        // display text. The row supplies only the coded value and
                                        // the date.
                                        CD smokingStatusCode = CreateCD("72166-2", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Tobacco smoking status NHIS", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                                        CS statusCode = new CS();
                                        statusCode = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                        IVL_TS SeffTime = null;
                                        // DBNull prints as an empty string, so both a DBNull and
                                        // an empty Date take the first branch.
                                        if (string.IsNullOrEmpty(dt.Rows[i]["Date"].ToString()))
                                        {
                                            SeffTime = CreateEffectiveTime(string.Empty);
                                        }
                                        else
                                        {
                                            SeffTime = CreateEffectiveTime(dt.Rows[i]["Date"].ToString());
                                        }
                                        ANY[] tValue = null;

                                        // The SNOMEDCT and Description columns supply the coded
                                        // value of the observation.
                                        CD transl = CreateCD(dt.Rows[i]["SNOMEDCT"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dt.Rows[i]["Description"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                        // The value array is built only when CreateCD returns an
                                        // object. Otherwise tValue stays null.
                                        if (transl != null) tValue = new ANY[] { transl };
                                        // The author is passed here, while the birth-sex
                                        // observation added after the loop gets none.
                                        item = CreateObservation(Sid, smokingStatusCode, statusCode, Sref, SeffTime, tValue, null, null, nullFlavorId, null, null, author, null, string.Empty);
                                        break;
                                    case CDACommon.SectionName.SeverityObservation:
                                        break;
                                    case CDACommon.SectionName.ProblemObservation:
                                        break;

                                }
                                break;
                            case CDACommon.EntryChoiseType.ObservationMedia:

                                break;
                            case CDACommon.EntryChoiseType.Organizer:
                                // Both stay empty in every organizer call below. They only fill
                                // the argument positions.
                                string normalval = string.Empty;
                                string comments = string.Empty;

                                // When dtAllInfo has rows, organizers are built only on the first
                                // iteration, from dtAllInfo row 0. Later rows keep a null item,
                                // so nothing is stored for them.
                                if (dtAllInfo != null && dtAllInfo.Rows.Count > 0)
                                {
                                    if (i == 0)
                                    {

                                        // No dt row is passed. Every value comes from dtAllInfo
                                        // row 0: LOINC and CPT codes, service text, order and
                                        // review dates, units, observed value, abnormal flag,
                                        // value type and ProcClass. The prescriber and
                                        // organization tables are passed along with them.
                                        item = CreateorganizerOnSectionName(null, dtAllInfo.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, dtAllInfo.Rows[i]["LoincCode"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), dtAllInfo.Rows[i]["cobr_universal_service_identifier_text"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, false, dtAllInfo.Rows[i]["order_date"].ToString(), dtAllInfo.Rows[i]["cltm_res_rev_datetime"].ToString(), normalval, comments, dtAllInfo.Rows[i]["cobx_units_text"].ToString(), dtAllInfo.Rows[i]["cobx_observation_value"].ToString(), dtPrescriber, dtOrganization, dtAllInfo.Rows[i]["ResultCPTCode"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), dtAllInfo.Rows[i]["cobr_universal_service_identifier_text"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CPT4), null, null, null, dtAllInfo.Rows[i]["cobx_abnormal_flags"].ToString(), dtAllInfo.Rows[i]["cobx_observation_value_type"].ToString(), dtAllInfo.Rows[i]["ProcClass"].ToString());
                                    }
                                }
                                else
                                {
                                    // Without dtAllInfo rows, each dt row gets its own organizer.
                                    if (objSectionName == CDACommon.SectionName.Vitals)
                                    {
                                        CD[] translation = CreateCDArr("74728-7", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Condition", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null);
                                        // Vitals anchors are "#vit" plus the zero-based row index,
                                        // so row 0 gives "#vit0", unlike the one-based anchors
                                        // elsewhere. The Vitals column goes in the second date
                                        // position, and a fixed LOINC "Condition" translation is
                                        // added.
                                        item = CreateorganizerOnSectionName(dt.Rows[i], null, "#vit" + System.Convert.ToString(i), objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, CDACommon.FetchResultTYpeCode(CDACommon.ResultTypeCode.VitalSign), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, translation, false, string.Empty, dt.Rows[i]["Vitals"].ToString(), normalval, comments, string.Empty, string.Empty, dtPrescriber, dtOrganization, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty);
                                    }
                                    else if (objSectionName == CDACommon.SectionName.Allergies)
                                    {
                                        // Allergy organizers take their RxNorm code from the
                                        // cptal_Rxcui column, with no display text.
                                        item = CreateorganizerOnSectionName(dt.Rows[i], null, "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, dt.Rows[i]["cptal_Rxcui"].ToString(), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), null, null, null, false, string.Empty, string.Empty, normalval, comments, string.Empty, string.Empty, dtPrescriber, dtOrganization, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CPT4), null, null, null, string.Empty, string.Empty, string.Empty);
                                    }
                                    else
                                    {
                                        // Any other section gets an organizer with an empty LOINC
                                        // code, carrying only the row anchor.
                                        item = CreateorganizerOnSectionName(dt.Rows[i], null, "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, false, string.Empty, string.Empty, normalval, comments, string.Empty, string.Empty, dtPrescriber, dtOrganization, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CPT4), null, null, null, string.Empty, string.Empty, string.Empty);
                                    }
                                }

                                break;
                            case CDACommon.EntryChoiseType.Procedure:
                                // Only the UDI section builds a procedure here. For other sections
                                // item stays null.
                                if (objSectionName == CDACommon.SectionName.UDI)
                                {
                                    II[] Udiid = null;
                                    Udiid = new II[2];
                                    // The UDI procedure lists the template ID without extension
                                    // first and the June2014 one second.
                                    Udiid[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                                    Udiid[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);

                                    CD UdiCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                                    // The device's procedure code is unknown, not "NA", which
                                    // CreateProcedure would write as a negated procedure.
                                    UdiCode.nullFlavor = "UNK";
                                    // Status code, effective time and ids are all blank. Only the
                                    // participants from CreateUDI carry data, and CreateUDI
                                    // receives the whole of dt, not the current row.
                                    CS UdiCS = CreateCodeCS(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                                    IVL_TS EffectiveTime = new IVL_TS();
                                    EffectiveTime = CreateEffectiveTime(string.Empty);
                                    II[] UDIID = CreateArrID(string.Empty, string.Empty);
                                    POCD_MT000040Performer2[] PerformerArray = CreatePerformer2(null);
                                    ED UdiReference = null;
                                    // When dt has several rows, each slot gets a procedure built
                                    // from the same table, so the device participants repeat in
                                    // every slot.
                                    POCD_MT000040Participant2[] UdiParticipant = CreateUDI(dt);
                                    item = CreateProcedure(Udiid, UdiCode, UdiCS, UdiReference, EffectiveTime, UDIID, null, UdiParticipant);
                                }

                                break;
                            case CDACommon.EntryChoiseType.RegionOfInterest:
                                break;
                            case CDACommon.EntryChoiseType.SubstanceAdministration:
                                // With dtAllInfo rows, each dt row is paired with the dtAllInfo
                                // row at the same index. dtAllInfo therefore needs at least as
                                // many rows as dt, because indexing past its end throws
                                // IndexOutOfRangeException.
                                if (dtAllInfo != null && dtAllInfo.Rows.Count > 0)
                                {
                                    if (objSectionName == CDACommon.SectionName.MEdication)
                                    {
                                        // For MEdication the status comes from the paired row's
                                        // Status column. Other sections use completed.
                                        item = CreateSubstanceAdministrationOnType(dt.Rows[i], dtAllInfo.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, dtAllInfo.Rows[i]["Status"].ToString(), string.Empty, string.Empty, string.Empty, null, null, null, author);
                                    }
                                    else
                                    {
                                        item = CreateSubstanceAdministrationOnType(dt.Rows[i], dtAllInfo.Rows[i], "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, author);
                                    }
                                }
                                else
                                {
                                    ED enreference = new ED();
                                    // This original text gets the bare one-based number, for
                                    // example "1", while the reference argument gets "#N1". It
                                    // goes in the position that the other calls leave null.
                                    enreference = CreateOriginalText(string.Empty, System.Convert.ToString(i + 1));
                                    item = CreateSubstanceAdministrationOnType(dt.Rows[i], null, "#" + ReferenceidName + System.Convert.ToString(i + 1), objSectionName, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, enreference, null, null, author);
                                }

                                break;
                            case CDACommon.EntryChoiseType.Supply:
                                break;
                            case CDACommon.EntryChoiseType.None:
                                break;
                        }
                        // Only a built item is stored. A null item leaves the slot with no Item,
                        // but the slot itself still exists and still gets its typeCode.
                        if (item != null)
                        {

                            // Chief complaint stores its item directly, with the same effect as
                            // the general branch.
                            if (objSectionName == CDACommon.SectionName.ChiefComplaint)
                            {
                                entry[i].Item = item;
                            }
                            else
                            {
                                // Assessments and LabTest have no array, so nothing is stored for
                                // them.
                                if (objSectionName == CDACommon.SectionName.Assessments || objSectionName == CDACommon.SectionName.LabTest)
                                {
                                }
                                else if (objSectionName == CDACommon.SectionName.Results)
                                {
                                    // Results store only row 0's organizer, the single one built
                                    // from dtAllInfo.
                                    if (i == 0)
                                    {
                                        entry[i].Item = item;
                                    }
                                }
                                else
                                {
                                    entry[i].Item = item;
                                }
                            }



                        }
                        // Every slot outside the four listed sections is tagged DRIV. Assessments
                        // and LabTest must be skipped because entry is null for them, and Results
                        // because rows past 0 have no slot. DiagImgReport slots exist but get no
                        // typeCode.
                        switch (objSectionName)
                        {
                            case CDACommon.SectionName.Assessments:
                            case CDACommon.SectionName.Results:
                            case CDACommon.SectionName.LabTest:
                            case CDACommon.SectionName.DiagImgReport:
                                break;
                            default:
                                entry[i].typeCode = x_ActRelationshipEntry.DRIV;
                                break;
                        }
                    }
                    // Section-wide entries need at least one dtAllInfo row. Without one,
                    // SocialHistory's extra slot stays null and HealthConcerns keeps the act the
                    // loop built for row 0.
                    if (dtAllInfo != null && dtAllInfo.Rows.Count > 0)
                    {
                        if (objSectionName == CDACommon.SectionName.SocialHistory)
                        {

                            II[] templateId = new II[1];
                            templateId[0] = new II();
                            templateId[0] = CreateArrID("2.16.840.1.113883.10.20.22.4.200", "2016-06-01", string.Empty);
                            ED cref = null;
                            // The "#BirthSexInfo" anchor goes in the original text and is also
                            // passed as the code's reference.
                            cref = CreateOriginalText("#BirthSexInfo", string.Empty);
                            CD StCode = CreateCD("76689-9", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Sex Assigned At Birth", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), cref, null, null);
                            CS stcode = new CS();
                            stcode = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                            IVL_TS seffTime = null;
                            // Only dtAllInfo row 0 is read, and its Date picks the effective time
                            // the same way as the smoking case.
                            if (string.IsNullOrEmpty(dtAllInfo.Rows[0]["Date"].ToString()))
                            {
                                seffTime = CreateEffectiveTime(string.Empty);
                            }
                            else
                            {
                                seffTime = CreateEffectiveTime(dtAllInfo.Rows[0]["Date"].ToString());
                            }
                            ANY[] tValue = null;
                            // Birth Sex supplies the code, in a fixed code system OID.
                            // FetchGenderName supplies the display text, and the system name is
                            // empty.
                            CD transl = CreateCD(dtAllInfo.Rows[0]["Birth Sex"].ToString(), "2.16.840.1.113883.5.1", CDACommon.FetchGenderName(dtAllInfo.Rows[0]["Birth Sex"].ToString()), "", null, null, null);
                            if (transl != null) tValue = new ANY[] { transl };
                            // This observation gets no author and no null-flavor id, unlike the
                            // smoking status observation.
                            POCD_MT000040Observation hxsocialHistoryObservation = CreateObservation(templateId, StCode, stcode, cref, seffTime, tValue, null, null, null, null, null, null, null, string.Empty);
                            // The birth sex entry goes in the extra slot reserved after the dt
                            // rows, at index dt.Rows.Count. This entry gets no typeCode assignment.
                            entry[dt.Rows.Count] = new POCD_MT000040Entry();
                            entry[dt.Rows.Count].Item = hxsocialHistoryObservation;
                        }

                        // Slot 0 is replaced only when dtAllInfo has rows, so in that case the act
                        // the loop built for row 0 is discarded.
                        if (objSectionName == CDACommon.SectionName.HealthConcerns)
                        {
                            entry[0] = new POCD_MT000040Entry();
                            // The new act gets the HealthAct section name and template, no row, no
                            // text, and all of dtAllInfo in the table position. The fresh slot is
                            // not tagged DRIV, since the typeCode loop has already finished.
                            entry[0].Item = CreateActOnType(null, string.Empty, CDACommon.SectionName.HealthAct, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.TemplateIdentifier.HealthAct, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.HealthConcerns), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, dtAllInfo, author);
                        }
                    }
                }
                else
                {
                    // With no rows, these five sections leave entry null and nothing below
                    // allocates it, so the method returns null for them. Every other section gets
                    // one slot for a placeholder.
                    switch (objSectionName)
                    {
                        case CDACommon.SectionName.Assessments:
                        case CDACommon.SectionName.LabTest:
                        case CDACommon.SectionName.DiagImgReport:
                        case CDACommon.SectionName.Planofcare:
                        case CDACommon.SectionName.Notes:
                            break;
                        default:
                            entry = new POCD_MT000040Entry[1];
                            entry[0] = new POCD_MT000040Entry();

                            break;
                    }
                    // Holds the placeholder. It is stored in slot 0 only if both it and entry are
                    // non-null after the switch.
                    object item = null;
                    switch (objEntryChoiseType)
                    {
                        case CDACommon.EntryChoiseType.Act:
                            switch (objSectionName)
                            {
                                case CDACommon.SectionName.Allergies:
                                    // No allergies: a CONC act referencing "noallergies" with
                                    // completed status and no author.
                                    item = CreateActOnType(null, "noallergies", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, "CONC", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CONC), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CONC), null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.Problems:
                                    INT nknoProb = new INT();
                                    nknoProb.value = "0";
                                    // No problems: like a no-known-problem row, with sequence
                                    // number "0" and the text "noproblems".
                                    item = CreateActOnType(null, "noproblems", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, nknoProb, null, null);
                                    break;
                                case CDACommon.SectionName.Purpose:
                                    // Purpose is built the same way with or without rows. It is
                                    // coded with the documentation-procedure SNOMED CT common code
                                    // and linked with RSON instead of SUBJ.
                                    item = CreateActOnType(null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.DocumentationProcedure), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.DocumentationProcedure), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, x_ActRelationshipEntryRelationship.RSON, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.Planofcare:
                                    item = CreateActOnType(null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.RSON, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.Functional:
                                    item = null;
                                    // Setting entry to null makes the method return null for
                                    // Functional when there are no rows, so no placeholder is
                                    // produced.
                                    entry = null;
                                    break;
                                case CDACommon.SectionName.ReasonforReferral:
                                    item = null;
                                    // ReasonforReferral with no rows also returns null instead of
                                    // a placeholder.
                                    entry = null;
                                    break;
                                case CDACommon.SectionName.HealthConcerns:
                                    item = CreateActOnType(null, "No HealthConcerns", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.TemplateIdentifier.HealthAct, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.Notes:
                                    item = null;
                                    // Notes with no rows return null as well. Notes are already in
                                    // the list that skips allocation above.
                                    entry = null;
                                    break;
                                case CDACommon.SectionName.Procedures:
                                    if (objSectionName == CDACommon.SectionName.UDI)
                                    {
                                        II[] Udiid = null;
                                        Udiid = new II[2];
                                        Udiid[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);
                                        Udiid[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);

                                        CD UdiCode = CreateCD(null, null, null, null, null, null, null);
                                        CS UdiCS = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                        IVL_TS EffectiveTime = new IVL_TS();
                                        EffectiveTime = CreateEffectiveTime(string.Empty, string.Empty, false);
                                        II[] UDIID = CreateArrID(string.Empty, string.Empty);
                                        POCD_MT000040Performer2[] PerformerArray = CreatePerformer2(null);
                                        II[] ID = null;
                                        ID = new II[1];
                                        ID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProductInstance), string.Empty, string.Empty);
                                        II[] manufactureModelName = CreateArrID("2.16.840.1.113883.3.3719", string.Empty);
                                        manufactureModelName[0].nullFlavor = "NA";
                                        POCD_MT000040ParticipantRole Masterrole = new POCD_MT000040ParticipantRole();
                                        CE Playingdevice = CreateCodeCE("40388003", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), "Implant", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                        POCD_MT000040Device device = CreatePlayingDevice(Playingdevice);
                                        POCD_MT000040Entity Entity = new POCD_MT000040Entity();
                                        Entity.id = CreateArrID("2.16.840.1.113883.3.3719", string.Empty);
                                        Masterrole = CreateParticipantRole("MANU", ID, manufactureModelName, null, null, device, null, Entity, null, null);
                                        POCD_MT000040Participant2[] Participant = CreateParticipant2("DEV", Masterrole, null, null, null, null, null, null);
                                        item = CreateProcedure(Udiid, UdiCode, UdiCS, null, manufactureModelName, Participant, EffectiveTime);
                                    }
                                    // An empty Procedures section gets a placeholder procedure:
                                    // null code, completed status and a blank effective time. It
                                    // also gets a device participant built from the
                                    // ProductInstance template, a manufacturer model id with
                                    // nullFlavor "NA", and a device with a blank SNOMED CT code.
                                    // This calls the seven-argument CreateProcedure overload.
                                    if (objSectionName == CDACommon.SectionName.Procedures)
                                    {
                                        II[] Pocid = null;
                                        Pocid = new II[2];
                                        Pocid[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);
                                        Pocid[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                                        CD CODE = CreateCD(null, null, null, null, null, null, null);
                                        CS proccedureActivity = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                        IVL_TS EffectiveTime = new IVL_TS();
                                        EffectiveTime = CreateEffectiveTime(string.Empty, string.Empty, false);
                                        II[] PocidId = CreateArrID(string.Empty, string.Empty);
                                        POCD_MT000040Performer2[] PerformerArray = CreatePerformer2(null);
                                        ED references = null;
                                        II[] ID = null;
                                        ID = new II[1];
                                        ID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProductInstance), string.Empty, string.Empty);
                                        // CreateArrID with two arguments returns an array, so the
                                        // "NA" null flavor is set on its first element.
                                        II[] manufactureModelName = CreateArrID("2.16.840.1.113883.3.3719", string.Empty);
                                        manufactureModelName[0].nullFlavor = "NA";
                                        POCD_MT000040ParticipantRole Masterrole = new POCD_MT000040ParticipantRole();
                                        CE Playingdevice = CreateCodeCE(string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                        POCD_MT000040Device device = CreatePlayingDevice(Playingdevice);
                                        POCD_MT000040Entity Entity = new POCD_MT000040Entity();
                                        Entity.id = CreateArrID("2.16.840.1.113883.3.3719", string.Empty);
                                        // The role is built with class code "MANU" and wrapped in
                                        // a participant of type "DEV".
                                        Masterrole = CreateParticipantRole("MANU", ID, manufactureModelName, null, null, device, null, Entity, null, null);
                                        POCD_MT000040Participant2[] Participant = CreateParticipant2("DEV", Masterrole, null, null, null, null, null, null);
                                        item = CreateProcedure(Pocid, CODE, proccedureActivity, null, manufactureModelName, Participant, EffectiveTime);
                                    }
                                    break;
                                case CDACommon.SectionName.Instructions:
                                    // Instructions, decision aids and future appointments put "#No
                                    // ..." text in the reference position. Instructions links with
                                    // RSON and the other two with SUBJ.
                                    item = CreateActOnType(null, "#No Instructions", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.RSON, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.PatDecAids:
                                    item = CreateActOnType(null, "#No Aids", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.FutureApp:
                                    item = CreateActOnType(null, "#No Future Appointment", objSectionName, objEntryChoiseType, objsubEntryChoiseType, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.FutureScheduledTest:
                                    // Future tests, diagnostic tests and chief complaints pass no
                                    // reference text and no code at all.
                                    item = CreateActOnType(null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.DiagnosticTest:
                                    item = CreateActOnType(null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;
                                case CDACommon.SectionName.ChiefComplaint:
                                    item = CreateActOnType(null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, x_ActRelationshipEntryRelationship.SUBJ, false, string.Empty, string.Empty, null, null, null);
                                    break;

                                case CDACommon.SectionName.MEdication:
                                    break;
                                case CDACommon.SectionName.Encounter:
                                    break;
                                case CDACommon.SectionName.EncounterAct:
                                    break;
                                case CDACommon.SectionName.MedicationAdministered:
                                    break;
                                case CDACommon.SectionName.DateandLocationofVisit:
                                    break;
                                case CDACommon.SectionName.EncounterDiagnosis:
                                    break;
                                case CDACommon.SectionName.EncounterStatus:
                                    break;
                                case CDACommon.SectionName.MentalStatus:
                                    break;
                                case CDACommon.SectionName.Goals:
                                    break;
                            }
                            break;
                        case CDACommon.EntryChoiseType.Encounter:

                            // An encounter with no rows keeps the same IDs and CPT4 code as a row
                            // encounter. It has no original text, a blank effective time with the
                            // true flag, and a null row.
                            if (objSectionName == CDACommon.SectionName.Encounter)
                            {
                                II[] encounterId = new II[2];
                                encounterId[0] = new II();
                                encounterId[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EncounterAct), Aug2015, string.Empty);
                                encounterId[1] = new II();
                                encounterId[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EncounterAct), string.Empty, string.Empty);
                                II[] ids = CreateArrID(string.Empty, string.Empty);
                                ED enreference = null;
                                CD code = CreateCD(CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.CPT4), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), "Encounter", CDACommon.FetchCommonName(CDACommon.CommonNameCode.CPT4), enreference, null, null);
                                CS stcode = new CS();
                                stcode = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                IVL_TS effTime = new IVL_TS();
                                effTime = CreateEffectiveTime(string.Empty, string.Empty, true);
                                item = CreateEncounteronType(encounterId, ids, code, null, enreference, effTime, objSectionName, null);
                            }
                            break;
                        case CDACommon.EntryChoiseType.Observation:
                            // With no rows, SocialHistory still produces the sex-assigned-at-birth
                            // observation. It is read from PatientDT row 0 and ToDate instead of
                            // dtAllInfo, so PatientDT must have a row or Rows[0] throws. No
                            // smoking-status observation is built in this case.
                            if (objSectionName == CDACommon.SectionName.SocialHistory)
                            {
                                II[] Sid = new II[1];
                                Sid[0] = new II();
                                Sid[0] = CreateArrID("2.16.840.1.113883.10.20.22.4.200", "2016-06-01", string.Empty);
                                ED Sref = null;
                                Sref = CreateOriginalText("#BirthSexInfo", string.Empty);
                                CD birthSexCode = CreateCD("76689-9", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), "Sex Assigned At Birth", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), Sref, null, null);
                                CS statusCode = new CS();
                                statusCode = CreateCodeCS(CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null);
                                IVL_TS SeffTime = null;
                                SeffTime = CreateEffectiveTime(ToDate.ToString());
                                ANY[] tValue = null;
                                CD transl = CreateCD(PatientDT.Rows[0]["mpt_pat_sex"].ToString(), "2.16.840.1.113883.5.1", CDACommon.FetchGenderName(PatientDT.Rows[0]["mpt_pat_sex"].ToString()), "", null, null, null);
                                if (transl != null) tValue = new ANY[] { transl };
                                POCD_MT000040Observation hxsocialHistoryObservation = CreateObservation(Sid, birthSexCode, statusCode, Sref, SeffTime, tValue, null, null, null, null, null, null, null, string.Empty);
                                // Slot 0 already exists from the default allocation above. It is
                                // replaced by a fresh entry holding the observation, and the
                                // shared store below writes the same object into it again.
                                entry[0] = new POCD_MT000040Entry();
                                entry[0].Item = hxsocialHistoryObservation;

                                item = hxsocialHistoryObservation;
                            }
                            else if (objSectionName == CDACommon.SectionName.MentalStatus)
                            {
                                item = null;
                                // MentalStatus with no rows returns null instead of a placeholder.
                                entry = null;
                            }
                            else if (objSectionName == CDACommon.SectionName.Goals)
                            {
                                item = null;
                                // Goals with no rows return null.
                                entry = null;
                            }
                            else if (objSectionName == CDACommon.SectionName.HealthConcerns)
                            {
                                item = null;
                                // HealthConcerns returns null here only for the Observation kind.
                                // With the Act kind it gets the "No HealthConcerns" act instead.
                                entry = null;
                            }
                            else if (objSectionName == CDACommon.SectionName.Functional)
                            {
                                item = null;
                                // Functional with no rows returns null for the Observation kind
                                // too.
                                entry = null;
                            }
                            else if (objSectionName == CDACommon.SectionName.Allergies)
                            {
                                CD[] valueTranslation = CreateCDArr(null, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                                // Allergies under the Observation kind get a medication allergy
                                // observation with an empty SNOMED CT translation. Its reference
                                // is the bare reference name, with no "#".
                                item = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationAllergy), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Allergies), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Diagnosis), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, valueTranslation, ReferenceidName, string.Empty, string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                            break;
                        case CDACommon.EntryChoiseType.ObservationMedia:
                            break;
                        case CDACommon.EntryChoiseType.Organizer:

                            // The Results placeholder is an organizer with "#NoResults" original
                            // text and the code "UNK" with display "No Information" in CPT4.
                            if (objSectionName == CDACommon.SectionName.Results)
                            {
                                ED originalText = new ED();
                                originalText = CreateOriginalText(string.Empty, "#NoResults");
                                item = CreateorganizerOnSectionName(null, null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, originalText, null, null, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, dtPrescriber, dtOrganization, "UNK", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), "No Information", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CPT4), null, null, null, string.Empty, string.Empty, string.Empty);
                            }
                            // The Vitals placeholder uses the same "UNK" and "No Information" CPT4
                            // code.
                            if (objSectionName == CDACommon.SectionName.Vitals)
                            {
                                ED originalText = new ED();
                                originalText = CreateOriginalText(string.Empty, "#No Vital Sign");
                                item = CreateorganizerOnSectionName(null, null, string.Empty, objSectionName, objEntryChoiseType, objsubEntryChoiseType, "completed", string.Empty, string.Empty, string.Empty, null, null, null, objTemplateIdentifier, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, dtPrescriber, dtOrganization, "UNK", CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.CPT4), "No Information", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.CPT4), null, null, null, string.Empty, string.Empty, string.Empty);
                            }

                            break;
                        case CDACommon.EntryChoiseType.Procedure:
                            // UDI with no rows builds the same procedure as the row case, but the
                            // code keeps no "UNK" null flavor, and CreateUDI receives the empty
                            // dt.
                            if (objSectionName == CDACommon.SectionName.UDI)
                            {
                                II[] Udiid = null;
                                Udiid = new II[2];
                                Udiid[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                                Udiid[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);

                                CD UdiCode = CreateCD(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                                CS UdiCS = CreateCodeCS(string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                                IVL_TS EffectiveTime = new IVL_TS();
                                EffectiveTime = CreateEffectiveTime(string.Empty);
                                II[] UDIID = CreateArrID(string.Empty, string.Empty);
                                POCD_MT000040Performer2[] PerformerArray = CreatePerformer2(null);
                                ED UdiReference = null;
                                POCD_MT000040Participant2[] UdiParticipant = CreateUDI(dt);
                                item = CreateProcedure(Udiid, UdiCode, UdiCS, UdiReference, EffectiveTime, UDIID, null, UdiParticipant);
                            }
                            break;
                        case CDACommon.EntryChoiseType.RegionOfInterest:
                            break;

                        case CDACommon.EntryChoiseType.SubstanceAdministration:
                            if (objSectionName == CDACommon.SectionName.Immunization)
                            {
                                // Immunizations reference "#noImmunization". Every other section
                                // passes "nomeds", without "#".
                                item = CreateSubstanceAdministrationOnType(null, null, "#noImmunization", objSectionName, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, author);
                            }
                            else
                            {
                                item = CreateSubstanceAdministrationOnType(null, null, "nomeds", objSectionName, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, author);
                            }
                            break;
                        case CDACommon.EntryChoiseType.Supply:
                            break;
                    }

                    if (item != null)
                    {
                        // entry can be null here after the cases that cleared it, so the store
                        // checks both values.
                        if (entry != null) entry[0].Item = item;
                    }
                    if (entry != null)
                    {
                        // Whenever an array exists, its single slot is tagged DRIV, even if no
                        // item was stored in it.
                        entry[0].typeCode = x_ActRelationshipEntry.DRIV;
                    }
                }
            }
            // The result is null, an array that may contain null slots, or a fully filled array,
            // depending on the section and tables traced above.
            return entry;
        }
        #endregion

    }
}
