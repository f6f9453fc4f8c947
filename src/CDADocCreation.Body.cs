/*
 * Builds the array of body components for a clinical summary document: a purpose section in slot
 * 0, plus one component for each row of dtFinalData whose Section_Name matches a handled section.
 * The first pass hands each row's name and IsTrue text to SetClientRightWiseProp. The second pass
 * reads the class's Is… flags to choose, for each section, between fetching its rows through
 * objAPI and building it from an empty table. Every section is made by CreateCommonSection from a
 * section name, two entry types and a template identifier. The Is… flags, FromDate, ToDate and
 * prt_MultipleChartID are members of the partial class that this method reads and does not set.
 */
using System;
using System.Linq;
using System.Data;
using CCD;
using CCD.DAL;


namespace CCD
{
    public partial class CDADocCreation
    {
        #region Component3 Logic

        /// <summary>
        /// Creates the body components for the sections listed in the final section data.
        /// </summary>
        public POCD_MT000040Component3[] CreateComponent3(DataTable dtOrganization, DataTable dtPrescriber, String PATID, String PROVIDERID, string CPID, string VISITID,
            string SummaryPurpose, DataTable dtFinalData, global::CCD.DAL.CDAApIMethods objAPI)
        {
            // p is assigned here but nothing below reads it.
            POCD_MT000040Section p = new POCD_MT000040Section();
            p = CreateProcedureSection();
            // strSecName is used only by the first loop, to carry each row's name into
            // SetClientRightWiseProp.
            String strSecName = string.Empty;

            // A null or empty dtFinalData skips both loops. The method then returns all 50 slots
            // null, slot 0 included, because the purpose section is only built inside the row
            // loop.
            if (dtFinalData != null && dtFinalData.Rows.Count > 0)
            {
                for (int j = 0; j < dtFinalData.Rows.Count; j++)
                {
                    strSecName = dtFinalData.Rows[j]["Section_Name"].ToString();
                    // This runs for every row before any section is built, so any state it changes
                    // is already in place when the second loop reads IsMedication, IsProblemList
                    // and the other flags. The IsTrue column is passed on as text and is not
                    // parsed here.
                    SetClientRightWiseProp(strSecName, dtFinalData.Rows[j]["IsTrue"].ToString());
                }
            }

            // The array starts with 50 slots, and any slot that no section fills stays null.
            // Slot 0 holds the purpose section. The section for row i of dtFinalData goes to slot i + 1.
            // Extra note sections use slots from dtFinalData.Rows.Count + 1 upward, growing the array
            // when they pass its end.
            POCD_MT000040Component3[] o = new POCD_MT000040Component3[50];
            // Rows are handled in table order, so the order of rows in dtFinalData decides the
            // order of the sections after the purpose section in the returned array.
            if (dtFinalData != null && dtFinalData.Rows.Count > 0)
            {
                // Each matching branch moves i forward to write slot i + 1 and then moves it back.
                // As a result, i equals the row index again at every Section_Name test and at the
                // loop's own increment.
                for (int i = 0; i < dtFinalData.Rows.Count; i++)
                {
                    // Slot 0 is replaced on every pass. The purpose section is therefore built
                    // once per row, and only the one built for the last row is kept. It is built
                    // from an empty table, with no second table and with Act as both entry types.
                    o[0] = new POCD_MT000040Component3();
                    DataTable dtPurpose = new DataTable();
                    
                    o[0].section = CreateCommonSection(dtOrganization, dtPrescriber,
                  dtPurpose
                  , null, CDACommon.SectionName.Purpose, CDACommon.EntryChoiseType.Act,
                  CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.PurposeActivity, SummaryPurpose, objAPI);
                    // Most filled components get contextConductionInd true and typeCode COMP. When
                    // a flag is set but its fetch comes back empty, the Functional Status, Reason
                    // for Referral, Health Concerns, Assessments, UDI, Lab Test and Diagnostic
                    // Imaging sections set neither value. Reason for Referral also sets neither
                    // without its flag. An empty flagged Clinical Notes section sets only
                    // contextConductionInd.
                    o[0].contextConductionInd = true;
                    o[0].typeCode = ActRelationshipHasComponent.COMP;

                    // Medication, Allergy, Results, Immunization, Procedures, Goals, Assessments
                    // and UDI are matched against the enum member's ToString() text. The other
                    // sections are matched against GetccdStringValue of the member, so a
                    // Section_Name must equal whichever form its own test uses.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Medication.ToString())
                    {
                        if (IsMedication == true)
                        {
                            // Moving i forward puts this row's section in slot i + 1, just after
                            // the purpose section. The matching i-- must come before the next
                            // test, because every later test reads dtFinalData.Rows[i]. Without
                            // it, the following tests would read the next row, the for loop would
                            // skip a row, and on the last row Rows[i] would be out of range.
                            i++;
                            o[i] = new POCD_MT000040Component3();

                            // CPID must be at least six characters long. Its first three and next
                            // three characters go to separate parameters, and Substring throws
                            // ArgumentOutOfRangeException on a shorter value. The same split is
                            // used by every fetch below.
                            DataTable dtMedication = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Medication,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);

                            // FetchMedicationData uses the same identifiers and date range, and
                            // its table becomes the second data table given to
                            // CreateCommonSection.
                            DataTable dtMeds = objAPI.FetchMedicationData(CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false);

                            // The fetched data is used only when both tables are non-null. If
                            // either is null, the section is built from an empty table with no
                            // second table, so one null result also discards the other result.
                            if ((dtMedication != null) && (dtMeds != null))
                            {
                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtMedication,
                                dtMeds, CDACommon.SectionName.MEdication, CDACommon.EntryChoiseType.SubstanceAdministration,
                                CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                            else
                            {
                                dtMedication = new DataTable(); ;

                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtMedication,
                                null, CDACommon.SectionName.MEdication, CDACommon.EntryChoiseType.SubstanceAdministration,
                                CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                        else
                        {
                            // This branch is reached when IsMedication is not true. The section is
                            // still emitted, built from an empty table, so an unset flag gives an
                            // empty Medication section rather than no section. The other sections
                            // follow the same pattern.
                            if (IsMedication == false)
                            {
                                i++;
                                DataTable dtEmpMedication = new DataTable();

                                o[i] = new POCD_MT000040Component3();
                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEmpMedication,
                                null, CDACommon.SectionName.MEdication, CDACommon.EntryChoiseType.SubstanceAdministration,
                                CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    // Problem List is built with Act as the first entry type, Observation as the
                    // second, and the ProblemAct template, whether its data is fetched or its
                    // table is empty.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ProblemList))
                    {
                        if (IsProblemList == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            // Each section fetch passes the section's enum member, the two CPID
                            // parts, PATID, PROVIDERID and the shared FromDate/ToDate range. Most
                            // fetches pass false and an empty string as the last two arguments.
                            DataTable dtProblem = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.ProblemList,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtProblem,
                            null, CDACommon.SectionName.Problems, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.ProblemAct, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            if (IsProblemList == false)
                            {
                                i++;
                                o[i] = new POCD_MT000040Component3();
                                DataTable dtEmpProblem = new DataTable();

                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEmpProblem,
                                null, CDACommon.SectionName.Problems, CDACommon.EntryChoiseType.Act,
                                CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.ProblemAct, SummaryPurpose, objAPI);

                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    // Allergy uses the same entry types and ProblemAct template as Problem List;
                    // only the section name and the fetched section differ.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Allergy.ToString())
                    {
                        if (IsAllergy == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            DataTable dtAllergy = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Allergy,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtAllergy,
                            null, CDACommon.SectionName.Allergies, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.ProblemAct, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            if (IsAllergy == false)
                            {
                                i++;
                                o[i] = new POCD_MT000040Component3();
                                DataTable dtEmpAllergy = new DataTable();

                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEmpAllergy,
                                null, CDACommon.SectionName.Allergies, CDACommon.EntryChoiseType.Act,
                                CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.ProblemAct, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Results.ToString())
                    {
                        if (IsLab == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            // Results is the only fetch that passes IsDiagImgReport instead of
                            // false as the boolean argument, here and in FetchLabData below. This
                            // section's data therefore depends on the Diagnostic Imaging flag as
                            // well as on IsLab.
                            DataTable dtResult = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Results,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, IsDiagImgReport, string.Empty);
                            // The lab table becomes the second data table, with Organizer as the
                            // first entry type and Observation as the second under the
                            // Resultssection template.
                            DataTable dtLab = objAPI.FetchLabData(CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, IsDiagImgReport);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtResult,
                            dtLab, CDACommon.SectionName.Results, CDACommon.EntryChoiseType.Organizer,
                            CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.Resultssection, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            if (IsLab == false)
                            {
                                i++;
                                DataTable dtEmpLab = new DataTable();
                                o[i] = new POCD_MT000040Component3();

                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEmpLab,
                                null, CDACommon.SectionName.Results, CDACommon.EntryChoiseType.Organizer,
                                CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.Resultssection, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    // Vital Signs uses Organizer and Observation entry types with the VitalSign
                    // template in both branches; only the data table changes with the flag.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.VitalSign))
                    {
                        if (IsVitalSign == true)
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();
                            DataTable dtVital = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.VitalSign,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtVital,
                            null, CDACommon.SectionName.Vitals, CDACommon.EntryChoiseType.Organizer,
                            CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.VitalSign, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            if (IsVitalSign == false)
                            {
                                i++;
                                DataTable dtEmpVital = new DataTable();
                                o[i] = new POCD_MT000040Component3();
                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEmpVital,
                                null, CDACommon.SectionName.Vitals, CDACommon.EntryChoiseType.Organizer,
                                CDACommon.EntryChoiseType.Observation, CDACommon.TemplateIdentifier.VitalSign, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    // Immunization is built with SubstanceAdministration as its only entry type
                    // (the second is None) and the Immunization template.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Immunization.ToString())
                    {
                        if (IsImmunization == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            DataTable dtImmunization = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Immunization,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtImmunization,
                            null, CDACommon.SectionName.Immunization, CDACommon.EntryChoiseType.SubstanceAdministration,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Immunization, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            if (IsImmunization == false)
                            {
                                i++;
                                DataTable dtEmpImmunization = new DataTable();
                                o[i] = new POCD_MT000040Component3();
                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEmpImmunization,
                                null, CDACommon.SectionName.Immunization, CDACommon.EntryChoiseType.SubstanceAdministration,
                                CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Immunization, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    // Either the Social History name or the Smoking Status and Tobacco Use name
                    // leads here, and both fetch the SocialHistory data. A table that lists both
                    // names gets two Social History sections, one in each row's slot.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.SocialHistory)
                        || dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.SmokingStatusandTobaccoUse))
                    {
                        if (IsSocialHistory == true)
                        {
                            DataTable dtSocialHist = new DataTable();
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtSocialHist = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.SocialHistory,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            // The fetched table is passed as both the first and the second data
                            // table.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtSocialHist,
                            dtSocialHist, CDACommon.SectionName.SocialHistory, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.SocialHistory, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            if (IsSocialHistory == false)
                            {
                                i++;
                                DataTable dtEmpSocialHist = new DataTable();
                                o[i] = new POCD_MT000040Component3();
                                o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                                dtEmpSocialHist, null, CDACommon.SectionName.SocialHistory, CDACommon.EntryChoiseType.Observation,
                                CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.SocialHistory, SummaryPurpose, objAPI);
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;

                                i--;
                            }
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.FunctionalStatus))
                    {
                        // dtFunc starts empty and is replaced only under the flag, so the
                        // unflagged branch builds Functional Status from this empty table.
                        DataTable dtFunc = new DataTable();

                        if (IsFunctionalStatus == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtFunc = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.FunctionalStatus,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtFunc,
                            null, CDACommon.SectionName.Functional, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.FunctionalStatus, SummaryPurpose, objAPI);
                            // The check comes after the section is built. A null or row-less
                            // result marks the section nullFlavor NI and leaves
                            // contextConductionInd and typeCode unset on the component; only a
                            // result with rows gets COMP.
                            if (dtFunc == null || dtFunc.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtFunc, null, CDACommon.SectionName.Functional,
                            CDACommon.EntryChoiseType.Observation, CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.FunctionalStatus, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    // Either the Cognitive Status name or the Mental Status name leads here. Both
                    // fetch CognitiveStatus data and build a MentalStatus section with the
                    // MentalStatus template.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.CognitiveStatus)
                        || dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.MentalStatus))
                    {
                        DataTable dtCognitive = new DataTable();
                        if (IsCognitiveStatus == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtCognitive = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.CognitiveStatus,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtCognitive,
                            null, CDACommon.SectionName.MentalStatus, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.MentalStatus, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtCognitive, null, CDACommon.SectionName.MentalStatus, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.MentalStatus, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ChiefComplaint))
                    {
                        DataTable dtChiefComp = new DataTable();

                        if (IsChiefComplaint == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            // Chief Complaint is built with Act entries in both positions and the
                            // ReasonforReferral template identifier, in both branches.
                            dtChiefComp = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.ChiefComplaint,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtChiefComp,
                            null, CDACommon.SectionName.ChiefComplaint, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.ReasonforReferral, SummaryPurpose, objAPI);

                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            // Without the flag, Chief Complaint passes null as its data table
                            // rather than an empty DataTable. It is the only unflagged section
                            // here that does so.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, null,
                            null, CDACommon.SectionName.ChiefComplaint, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.ReasonforReferral, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    // Either the Care Plan name or the Plan of Treatment name leads here, and both
                    // fetch CarePlan data into a Planofcare section.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.CarePlan)
                        || dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.PlanofTreatment))
                    {
                        if (IsPlanofCare == true)
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();
                            DataTable dtCareplan = new DataTable();
                            dtCareplan = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.CarePlan,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtCareplan,
                            null, CDACommon.SectionName.Planofcare, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Planofcare, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            DataTable dtEmpPlanofCare = new DataTable();
                            // Without the flag, Plan of Care uses Act as both entry types, while
                            // the fetched version above uses Observation and None. The template is
                            // Planofcare in both cases.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtEmpPlanofCare, null, CDACommon.SectionName.Planofcare, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Planofcare, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Procedures.ToString())
                    {
                        if (IsProcedures == true)
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();
                            DataTable dtProc = new DataTable();
                            DataTable dtUDI = new DataTable();
                            dtProc = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Procedures,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            // Procedures also fetches the UDI data and passes it as the second
                            // data table. A UDI row elsewhere in dtFinalData fetches the same data
                            // again for its own section.
                            dtUDI = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.UDI,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtProc,
                            dtUDI, CDACommon.SectionName.Procedures, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Procedures, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            DataTable dtEmpProc = new DataTable();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtEmpProc, null, CDACommon.SectionName.Procedures, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Procedures, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    // Encounter uses the Encounter entry type in both positions and the Encounter
                    // template, with or without the flag.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.EncounterDiagnosis))
                    {
                        if (IsEncounter == true)
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();
                            DataTable dtEncounter = new DataTable();
                            dtEncounter = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.EncounterDiagnosis,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtEncounter,
                            null, CDACommon.SectionName.Encounter, CDACommon.EntryChoiseType.Encounter,
                            CDACommon.EntryChoiseType.Encounter, CDACommon.TemplateIdentifier.Encounter, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            DataTable dtEncounter = new DataTable();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtEncounter, null, CDACommon.SectionName.Encounter, CDACommon.EntryChoiseType.Encounter,
                            CDACommon.EntryChoiseType.Encounter, CDACommon.TemplateIdentifier.Encounter, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    // Clinical Instructions is built with Act entries in both positions and the
                    // Instructions template in both branches.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ClinicalInstructions))
                    {
                        if (IsInstruction == true)
                        {
                            i++;

                            DataTable dtInstruction = new DataTable();
                            o[i] = new POCD_MT000040Component3();
                            dtInstruction = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.ClinicalInstructions,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtInstruction,
                            null, CDACommon.SectionName.Instructions, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            DataTable dtEmpInstruction = new DataTable();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtEmpInstruction, null, CDACommon.SectionName.Instructions, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }


                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ReasonforReferral))
                    {
                        DataTable dtReasonforReferral = new DataTable();

                        if (IsReasonforReferral == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtReasonforReferral = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.ReasonforReferral,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtReasonforReferral, null, CDACommon.SectionName.ReasonforReferral, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.ReasonforReferral, SummaryPurpose, objAPI);

                            // An empty or null referral result gets nullFlavor NI and no COMP
                            // settings, the same handling as Functional Status.
                            if (dtReasonforReferral == null || dtReasonforReferral.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            // Without the flag, the table is the empty one created above, and the
                            // second entry type is None instead of Act. The row check below
                            // therefore sets nullFlavor NI, and this section gets no COMP
                            // settings.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtReasonforReferral,
                            null, CDACommon.SectionName.ReasonforReferral, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.ReasonforReferral, SummaryPurpose, objAPI);

                            if (dtReasonforReferral == null || dtReasonforReferral.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.FutureAppointments))
                    {
                        // Neither branch fetches data, so Future Appointments is always built from
                        // this empty table. The flag only decides whether the AssessmentandPlan or
                        // the Instructions template identifier is used.
                        DataTable dtFutureAppoint = new DataTable();

                        if (IsFutureAppointment == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtFutureAppoint,
                            null, CDACommon.SectionName.FutureApp, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.AssessmentandPlan, SummaryPurpose, objAPI);
                           
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtFutureAppoint,
                            null, CDACommon.SectionName.FutureApp, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }


                    // Patient Decision Aids uses Act entries and the Instructions template in both
                    // branches; only the data table depends on IsPatDecAids.
                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.PatientDecisionAids))
                    {
                        DataTable dtDecAids = new DataTable();

                        if (IsPatDecAids == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtDecAids = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.PatientDecisionAids,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtDecAids,
                            null, CDACommon.SectionName.PatDecAids, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                     
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtDecAids,
                            null, CDACommon.SectionName.PatDecAids, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.FutureScheduledTests))
                    {
                        DataTable dtFutureScheduledTest = new DataTable();

                        // Future Scheduled Tests takes its slot and creates its component before
                        // checking the flag, and both branches share the COMP settings and the i--
                        // below. The flag chooses between fetched data with the Planofcare
                        // template and the empty table with the Instructions template.
                        i++;
                        o[i] = new POCD_MT000040Component3();

                        if (IsFutureScheduledTest == true)
                        {
                            dtFutureScheduledTest = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.FutureScheduledTests,
                               CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtFutureScheduledTest,
                            null, CDACommon.SectionName.FutureScheduledTest, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Planofcare, SummaryPurpose, objAPI);
                        }
                        else
                        {
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtFutureScheduledTest,
                            null, CDACommon.SectionName.FutureScheduledTest, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                        }
                        o[i].contextConductionInd = true;
                        o[i].typeCode = ActRelationshipHasComponent.COMP;

                        i--;
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticTestsPending))
                    {
                        DataTable dtDiagTestPending = new DataTable();

                        // Diagnostic Tests Pending follows the same choice: fetched data with the
                        // Planofcare template under the flag, and the empty table with the
                        // Instructions template otherwise.
                        if (IsDiagnosticTest == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtDiagTestPending = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.DiagnosticTestsPending,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtDiagTestPending,
                            null, CDACommon.SectionName.DiagnosticTest, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Planofcare, SummaryPurpose, objAPI);
                           
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtDiagTestPending,
                            null, CDACommon.SectionName.DiagnosticTest, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.MedicationsAdministered))
                    {
                        DataTable dtMedAdm = new DataTable();

                        if (IsMedAdminister == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtMedAdm = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.MedicationsAdministered,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            // With the flag, Medications Administered uses None as the second
                            // entry type; without it, the second entry type is Act. The
                            // Instructions template is used in both cases.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtMedAdm,
                            null, CDACommon.SectionName.MedicationAdministered, CDACommon.EntryChoiseType.SubstanceAdministration,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);

                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtMedAdm, null, CDACommon.SectionName.MedicationAdministered, CDACommon.EntryChoiseType.SubstanceAdministration,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.Instructions, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            i--;
                        }
                    }


                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Goals.ToString())
                    {
                        DataTable dtGoals = new DataTable();

                        if (IsGoals == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtGoals = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Goals,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtGoals,
                            null, CDACommon.SectionName.Goals, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Goals,SummaryPurpose, objAPI);
                            // Goals sets COMP before the emptiness check. Unlike Functional
                            // Status, an empty Goals section keeps contextConductionInd and
                            // typeCode and also gets nullFlavor NI.
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtGoals == null || dtGoals.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtGoals,
                            null, CDACommon.SectionName.Goals, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Goals, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtGoals == null || dtGoals.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.HealthConcerns))
                    {
                        DataTable dtHealthConcerns = new DataTable();
                        DataTable dtHealthObservations = new DataTable();

                        if (IsHealthConcerns == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();

                            dtHealthObservations = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.HealthObservations,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);

                            dtHealthConcerns = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.HealthConcerns,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);

                            // dtHealthConcerns is passed as both the first and the second data
                            // table. When it has no rows, the section gets nullFlavor NI and no
                            // COMP settings.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtHealthConcerns,
                            dtHealthConcerns, CDACommon.SectionName.HealthConcerns, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.Act, CDACommon.TemplateIdentifier.HealthConcerns, SummaryPurpose, objAPI);
                            if (dtHealthConcerns == null || dtHealthConcerns.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }
                            i--;
                        }
                        else
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();
                            // Without the flag, the entry types become Observation and None
                            // instead of Act and Act. The empty table also makes the check below
                            // set nullFlavor NI, while COMP stays set.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtHealthConcerns,
                            null, CDACommon.SectionName.HealthConcerns, CDACommon.EntryChoiseType.Observation,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.HealthConcerns,SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtHealthConcerns == null || dtHealthConcerns.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.Assessments.ToString())
                    {
                        DataTable dtHealthRisk = new DataTable();

                        if (IsAssessment == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtHealthRisk = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.Assessments,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            // Assessments uses None for both entry types and the Assessment
                            // template, with or without its data.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtHealthRisk,
                            null, CDACommon.SectionName.Assessments, CDACommon.EntryChoiseType.None,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Assessment, SummaryPurpose, objAPI);
                            if (dtHealthRisk == null || dtHealthRisk.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtHealthRisk, null, CDACommon.SectionName.Assessments, CDACommon.EntryChoiseType.None,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Assessment, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtHealthRisk == null || dtHealthRisk.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == CDADocCreation.CCD.UDI.ToString())
                    {
                        DataTable dtUDI = new DataTable();

                        if (ISUDI == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtUDI = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.UDI,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            // UDI is built with Procedure as its only entry type and the UDI
                            // template. Under the flag, an empty result gets NI without COMP;
                            // without the flag, COMP is set and the empty table adds NI.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtUDI,
                            null, CDACommon.SectionName.UDI, CDACommon.EntryChoiseType.Procedure,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.UDI, SummaryPurpose, objAPI);

                            if (dtUDI == null || dtUDI.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtUDI, null, CDACommon.SectionName.UDI, CDACommon.EntryChoiseType.Procedure,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.UDI, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtUDI == null || dtUDI.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.LaboratoryTests))
                    {
                        DataTable dtLabTest = new DataTable();
                        if (IsLabTest == true)
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();
                            dtLabTest = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.LaboratoryTests,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            // Lab Test uses None for both entry types and for the template, so
                            // only the data table, the NI marking and the COMP settings depend on
                            // IsLabTest.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtLabTest,
                            null, CDACommon.SectionName.LabTest, CDACommon.EntryChoiseType.None,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                            if (dtLabTest == null || dtLabTest.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                        else
                        {
                            i++;

                            o[i] = new POCD_MT000040Component3();

                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtLabTest, null, CDACommon.SectionName.LabTest, CDACommon.EntryChoiseType.None,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;


                            if (dtLabTest == null || dtLabTest.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.DiagnosticImagineReport))
                    {
                        DataTable dtDiagImgReport = new DataTable();

                        if (IsDiagImgReport == true)
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            dtDiagImgReport = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.DiagnosticImagineReport,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, string.Empty);
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtDiagImgReport,
                            null, CDACommon.SectionName.DiagImgReport, CDACommon.EntryChoiseType.Act,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.DiagImgReport, SummaryPurpose, objAPI);
                            if (dtDiagImgReport == null || dtDiagImgReport.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            else
                            {
                                o[i].contextConductionInd = true;
                                o[i].typeCode = ActRelationshipHasComponent.COMP;
                            }

                            i--;
                        }
                        else
                        {
                            i++;
                            o[i] = new POCD_MT000040Component3();

                            // Without the flag, Diagnostic Imaging uses None as the first entry
                            // type and None as the template, instead of Act and DiagImgReport. The
                            // empty table then gets nullFlavor NI, with COMP still set.
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
                            dtDiagImgReport, null, CDACommon.SectionName.DiagImgReport, CDACommon.EntryChoiseType.None,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtDiagImgReport == null || dtDiagImgReport.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }

                            i--;
                        }
                    }

                    if (dtFinalData.Rows[i]["Section_Name"].ToString() == global::CCD.DAL.ExtensionClassccd.GetccdStringValue(CDADocCreation.CCD.ClinicalNotes))
                    {
                        DataTable dtClinicalNotes = new DataTable();

                        if (IsClinicalNotes == true)
                        {
                        	// count captures the number of dtFinalData rows before any note sections are
                        	// placed. Every note template after the first goes to o[count + i1].
                        	// For example, with 3 rows and 2 templates, the first template goes to
                        	// o[i + 1] and the second to o[4].
                        	int count=dtFinalData.Rows.Count;
                            // Clinical Notes is the only fetch that passes prt_MultipleChartID as
                            // the last argument; every other fetch passes an empty string.
                            dtClinicalNotes = objAPI.FetchCCDSectionsData(CDADocCreation.CCD.ClinicalNotes,
                                CPID.Substring(0, 3), PATID, CPID.Substring(3, 3), PROVIDERID, FromDate, ToDate, false, prt_MultipleChartID);
							// With no note rows, a single Notes section is built with None entry
							// types and template. It is marked with contextConductionInd but gets
							// neither a typeCode nor a nullFlavor, unlike the unflagged branch
							// below.
							if (dtClinicalNotes == null || dtClinicalNotes.Rows.Count <= 0)
                            {
								i++;
								o[i] = new POCD_MT000040Component3();
								o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtClinicalNotes,
								null, CDACommon.SectionName.Notes, CDACommon.EntryChoiseType.None,
								CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
								o[i].contextConductionInd = true;
								i--;
							}
							else
							{
								var distColumns = new[] { "TemplateName" };
 
								// GetDistinctRecords is called with the TemplateName column. Each
								// row of its result drives one Notes section, which holds the
								// fetched notes that share that TemplateName.
								var distVal = GetDistinctRecords(dtClinicalNotes, distColumns);
								
								DataTable dtClinicalNotesNew=null;
								
								for (int i1 = 0; i1 < distVal.Rows.Count; i1++)
								{
									// A new table with the same six string columns is built for
									// each template, so the section built from it receives only
									// these columns, whatever else the fetched table holds.
									dtClinicalNotesNew=new DataTable();
									dtClinicalNotesNew.Columns.Add("ChartDatetime", typeof(string));
									dtClinicalNotesNew.Columns.Add("Prov_name", typeof(string));
									dtClinicalNotesNew.Columns.Add("NoteTemplateType", typeof(string));
									dtClinicalNotesNew.Columns.Add("Category", typeof(string));
									dtClinicalNotesNew.Columns.Add("ClinicalNoteID", typeof(string));
									dtClinicalNotesNew.Columns.Add("TemplateName", typeof(string));
									// Single quotes in the template name are doubled so the name
									// stays one string literal inside the Select filter. For
									// example, Pt's Note becomes [TemplateName] = 'Pt''s Note'.
									var rows=dtClinicalNotes.Select("[TemplateName] = '" + distVal.Rows[i1]["TemplateName"].ToString().Replace("'", "''") + "'");
									
									DataTable dtNewRows=new DataTable();
									// CopyToDataTable throws on an empty row sequence, so it runs
									// only when Select found rows. If none match, the template
									// still gets a Notes section, built from the empty six-column
									// table.
									if(rows!=null && rows.Count()>0)
									{
										dtNewRows=rows.CopyToDataTable();
										if(dtNewRows!=null && dtNewRows.Rows.Count>0)
										{
											for(int j=0;j<dtNewRows.Rows.Count;j++)
											{
												// ImportRow copies each row's values into the
												// columns whose names match and keeps the row's
												// state; AcceptChanges then marks the imported rows
												// Unchanged.
												dtClinicalNotesNew.ImportRow(dtNewRows.Rows[j]);
												dtClinicalNotesNew.AcceptChanges();
											}
										}
									}
									
									// The first template takes this row's normal slot, i + 1.
									// Later templates go beyond the slots for the dtFinalData rows, so
									// they do not overwrite another row's section.
									if(i1==0)
									{
										// The same forward-and-back step on i as in the other
										// sections returns i to the current row before the next
										// Section_Name test.
										i++;

										o[i] = new POCD_MT000040Component3();
										o[i].section = CreateCommonSection(dtOrganization, dtPrescriber,
										dtClinicalNotesNew, null, CDACommon.SectionName.Notes, CDACommon.EntryChoiseType.Act,
										CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Notes, SummaryPurpose, objAPI);
										o[i].contextConductionInd = true;
										o[i].typeCode = ActRelationshipHasComponent.COMP;

										i--;
									}
									else
									{
										// When the slot passes the end, the array grows to exactly
										// count + i1 + 1 entries. For example, with 49 rows and a
										// second template, count + i1 is 50, which equals the
										// starting length, so the array grows to 51.
										if (count + i1 >= o.Length)
											Array.Resize(ref o, count + i1 + 1);
										// Extra templates do not move i, so the remaining rows
										// still fill slots 1 to Rows.Count. A later Clinical Notes
										// row with several templates would write its extra
										// templates to these same count + i1 slots.
										o[count+i1]=new POCD_MT000040Component3();
										o[count+i1].section = CreateCommonSection(dtOrganization, dtPrescriber,
										dtClinicalNotesNew, null, CDACommon.SectionName.Notes, CDACommon.EntryChoiseType.Act,
										CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.Notes, SummaryPurpose, objAPI);
										o[count+i1].contextConductionInd = true;
										o[count+i1].typeCode = ActRelationshipHasComponent.COMP;
									}
								}
							}  
                            
                            
						}
                        else
                        {
                            // Without the flag, dtClinicalNotes is still the empty table created
                            // above. The check below therefore marks this Notes section nullFlavor
                            // NI, after COMP has been set.
                            i++;
                            o[i] = new POCD_MT000040Component3();
                            o[i].section = CreateCommonSection(dtOrganization, dtPrescriber, dtClinicalNotes,
                            null, CDACommon.SectionName.Notes, CDACommon.EntryChoiseType.None,
                            CDACommon.EntryChoiseType.None, CDACommon.TemplateIdentifier.None, SummaryPurpose, objAPI);
                            o[i].contextConductionInd = true;
                            o[i].typeCode = ActRelationshipHasComponent.COMP;

                            if (dtClinicalNotes == null || dtClinicalNotes.Rows.Count <= 0)
                            {
                                o[i].section.nullFlavor = "NI";
                            }
                            i--;
                        }
                    }
                }
            }


            // The array is returned as is: its length is 50 unless the Clinical Notes branch grew
            // it, and slots that no section filled are not trimmed.
            return o;
        }
        #endregion
    }
}
