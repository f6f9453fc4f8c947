/*
 * Maps a section of a clinical document to the array of II template identifiers for one of its
 * entries, using the kind of entry being built and whether that entry is nested inside another
 * one. One switch on the section picks the template roots, which come from
 * CDACommon.FetchTemplateIdentifier or are written as literals, and each II is built through
 * CreateArrID. Most cases pair an element that carries an extension with one that carries none.
 * Extensions come from members of the partial class such as Aug2015, June2014 and Prt_Extension,
 * or from literal strings. The method writes no field and returns either a new array or null when
 * no case applies.
 */
using System.Web.Hosting;


using Newtonsoft.Json;

namespace CCD
{
    public partial class CDADocCreation
    {
        /// <summary>
        /// Up to four inputs shape the result. The section picks the case, and IsSubEntry picks the
        /// top-level or the nested branch. objEntryChoiseType is read only on the top-level branch
        /// and objSubEntryChoiseType only on the nested branch, and several sections read neither.
        /// Callers must handle null: any combination without a matching case falls through every
        /// switch. For example, Problems with IsSubEntry false and Observation as the entry type
        /// returns the initial null.
        /// </summary>
        public II[] CreateTemplateBasedOnSection(CDACommon.SectionName objSectionName, CDACommon.EntryChoiseType objEntryChoiseType, CDACommon.EntryChoiseType objSubEntryChoiseType, bool IsSubEntry)
        {
            // Stays null unless a case assigns it. None of the switches has a default branch, so
            // sections not listed below also yield null.
            II[] objArrTemplateID=null;
            // Each case assigns a new array, and the elements keep the order in which the case
            // writes them. Wherever both appear, the element with an extension sits ahead of the
            // one without.
            switch (objSectionName)
            {
                // Gives the same single element whatever the choice types or IsSubEntry are. The
                // three-argument CreateArrID overload returns one II, which is stored at index 0.
                case CDACommon.SectionName.ChiefComplaint:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ChiefComplaint), string.Empty,"");
                    break;
                // Results, like most sections below, uses two separate if blocks on IsSubEntry.
                // Because the flag is a bool, exactly one block runs, so the second never
                // overwrites what the first built.
                case CDACommon.SectionName.Results:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            // Organizer is the only top-level type handled here. Example:
                            // (Results, Organizer, any, false) gives two elements: index 0 is the
                            // result-organizer root with the Aug2015 extension, and index 1 is the
                            // same root with an empty extension and label.
                            case CDACommon.EntryChoiseType.Organizer:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Resultorganizer), Aug2015,"");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Resultorganizer), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            // This is the only three-element Results case. Each element has a
                            // different root and no extension, and each gets its own
                            // third-argument label string, in the order written.
                            case CDACommon.EntryChoiseType.Procedure:
                                objArrTemplateID = new II[3];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty,"CCD");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.IHEProcedureactivity), string.Empty,"IHE PCC");
                                objArrTemplateID[2] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HITSPProcedureactivity), string.Empty,"HITSP/C83");
                                break;
                            // A nested Observation under Results gets the pair built on the
                            // result-observation root. Any other sub-entry type, such as Act,
                            // returns null.
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Resultobservation), Aug2015, string.Empty);
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Resultobservation), string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                // AllergyReaction reads neither choice type nor IsSubEntry. It gives the pair with
                // the June2014 element first.
                case CDACommon.SectionName.AllergyReaction:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ReactionObservation), June2014, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ReactionObservation), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.AllergyStatus:
                    objArrTemplateID = new II[1];
                    // Uses the two-argument CreateArrID overload, which returns a whole II[]. That
                    // array replaces the one-element array allocated just before, so the result's
                    // length is set by that overload, not by the allocation.
                    objArrTemplateID = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AlertStatusObservation), string.Empty);
                    break;
                // Like AllergyReaction, SeverityObservation ignores both choice types and
                // IsSubEntry.
                case CDACommon.SectionName.SeverityObservation:
                    objArrTemplateID = new II[2];
                    // The extension here is a literal string, not one of the class's extension
                    // members, so changing those members does not affect this case.
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SeverityObservation), "2017-09-15", string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SeverityObservation), string.Empty, string.Empty);
                    break;
                // A top-level Act yields the allergy-act pair with Aug2015, and a nested
                // Observation yields the allergy-observation pair with June2014. Every other
                // combination returns null.
                case CDACommon.SectionName.Allergies:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Act:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyAct), Aug2015, string.Empty);
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyAct), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyObservation), June2014, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyObservation), string.Empty, "");
                                break;
                        }
                    }
                    break;
                // Only two paths produce IDs here: top-level SubstanceAdministration gives the
                // medication-activity pair, and the nested path gives the medication-information
                // pair. The nested path is keyed on None, so callers must pass
                // EntryChoiseType.None as objSubEntryChoiseType to get it.
                case CDACommon.SectionName.MEdication:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.SubstanceAdministration:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationActivity), June2014, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationActivity), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.None:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationInformation), June2014, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationInformation), string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                // Both branches use the Aug2015 extension. A top-level Act gives the problem-act
                // pair, and a nested Observation gives the problem-observation pair.
                case CDACommon.SectionName.Problems:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Act:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemAct), Aug2015, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemAct), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), Aug2015, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                // Only a top-level call produces IDs. With IsSubEntry true this section falls
                // through to the null result, and objEntryChoiseType is never consulted.
                case CDACommon.SectionName.Purpose:
                    if (IsSubEntry == false)
                    {
                        objArrTemplateID = new II[1];
                        // As with AllergyStatus, the array returned by the two-argument
                        // CreateArrID overload becomes the result and replaces the one-element
                        // array just allocated.
                        objArrTemplateID = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PurposeActivity), string.Empty);
                    }
                    break;
                // MedicationType, MedicationStatus and MedicationSupply produce IDs only for
                // nested calls and return null when IsSubEntry is false. None of them reads either
                // choice type. Here the two elements use different roots, and only the second
                // carries a label.
                case CDACommon.SectionName.MedicationType:
                    if (IsSubEntry == true)
                    {
                        objArrTemplateID = new II[2];
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationType), string.Empty, string.Empty);
                        objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HITSPMedicationType), string.Empty, "HITSP/C83");
                    }
                    break;
                // A single element with no extension and an empty label.
                case CDACommon.SectionName.MedicationStatus:
                    if (IsSubEntry == true)
                    {
                        objArrTemplateID = new II[1];
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationStatusObservation), string.Empty, string.Empty);
                    }
                    break;
                // Three elements, each from a different supply-activity root with no extension,
                // kept in the order written. Each passes its own label string as the third
                // argument.
                case CDACommon.SectionName.MedicationSupply:
                    if (IsSubEntry == true)
                    {
                        objArrTemplateID = new II[3];
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SupplyActivity), string.Empty,"");
                        objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HITSPSupplyActivity), string.Empty,"HITSP C83");
                        objArrTemplateID[2] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.IHESupplyActivity), string.Empty,"IHE PCC");
                    }
                    break;
                // Vitals handles three top-level entry types (Act, Observation, Organizer) and two
                // nested ones (Observation, Organizer). Every handled path gives a two-element
                // array, and any other type returns null.
                case CDACommon.SectionName.Vitals:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Act:
                                objArrTemplateID = new II[2];
                                // The Act case takes its extension from Prt_Extension rather than
                                // from the Aug2015 or June2014 members. EncounterAct is the only
                                // other case that uses Prt_Extension.
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSign), Prt_Extension, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSign), string.Empty, string.Empty);
                                break;
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignObservation), June2014, "");
                                // The top-level Observation passes the label "CCD" on its
                                // unversioned element, while the nested Observation case passes an
                                // empty label. Otherwise the two paths build the same pair.
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignObservation), string.Empty, "CCD");
                                break;
                            case CDACommon.EntryChoiseType.Organizer:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignOrganizer), Aug2015,"");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignOrganizer), string.Empty, string.Empty);
                                break;
                        }
                    }
                    // The nested branch reads objSubEntryChoiseType. Act is not handled here, so a
                    // nested Act returns null.
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignObservation), June2014,"");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignObservation), string.Empty,"");
                                break;
                            // A nested Organizer builds exactly the same pair as the top-level
                            // Organizer case.
                            case CDACommon.EntryChoiseType.Organizer:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignOrganizer), Aug2015,"");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSignOrganizer), string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                // Top-level SubstanceAdministration and nested None produce the same
                // immunization-medication pair with June2014. For those two combinations, the
                // result does not depend on IsSubEntry.
                case CDACommon.SectionName.ImmunizationMedication:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.SubstanceAdministration:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationMedication), June2014, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationMedication), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.None:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationMedication), June2014, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationMedication), string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                // Top-level and nested calls use different roots. The top-level
                // SubstanceAdministration case gives the immunization-act pair with Aug2015, while
                // a nested None gives one element from the Immunization root with no extension.
                case CDACommon.SectionName.Immunization:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.SubstanceAdministration:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationAct), Aug2015, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationAct), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {

                            case CDACommon.EntryChoiseType.None:
                                objArrTemplateID = new II[1];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Immunization), string.Empty, "");
                                break;
                        }
                    }
                    break;
                // The root is passed as a literal instead of going through
                // FetchTemplateIdentifier, so a change to the identifier lookup does not reach
                // this section. The top-level Observation path returns only the versioned element,
                // while the nested Observation path returns the versioned and unversioned pair.
                case CDACommon.SectionName.SocialHistory:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[1];
                                objArrTemplateID[0] = CreateArrID("2.16.840.1.113883.10.20.22.4.78", June2014, "");
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID("2.16.840.1.113883.10.20.22.4.78", June2014,string.Empty);
                                objArrTemplateID[1] = CreateArrID("2.16.840.1.113883.10.20.22.4.78", string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                // A top-level Observation returns the pair, but the nested path returns only the
                // versioned element. Nested None and nested Observation build the same one-element
                // array.
                case CDACommon.SectionName.ProblemStatus:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), Aug2015, string.Empty);
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), string.Empty, string.Empty);
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.None:
                                objArrTemplateID = new II[1];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), Aug2015, string.Empty);
                                break;
                            case CDACommon.EntryChoiseType.Observation:
                                objArrTemplateID = new II[1];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), Aug2015, string.Empty);
                                break;
                        }
                    }
                    break;
                // Both IsSubEntry branches build the same June2014 pair from the
                // procedure-activity root. The result for Procedures therefore depends only on the
                // section, and neither choice type is read.
                case CDACommon.SectionName.Procedures:
                    if (IsSubEntry == true)
                    {
                        objArrTemplateID = new II[2];
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);
                        objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                    }
                    else
                    {
                        objArrTemplateID = new II[2];
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), June2014, string.Empty);
                        objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Procedureactivity), string.Empty, string.Empty);
                    }
                    break;
                // Instructions and PatDecAids both use the Instructions root with no extension, so
                // they produce equal template IDs.
                case CDACommon.SectionName.Instructions:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Instructions), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.Encounter:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Encounter),Aug2015, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Encounter), string.Empty, string.Empty);
                    break;
                // Builds a single element with the Prt_Extension extension and no unversioned
                // companion.
                case CDACommon.SectionName.EncounterAct:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EncounterAct),Prt_Extension, string.Empty);
                    break;
                // Planofcare, FutureApp, DiagnosticTest and FutureScheduledTest all return one
                // element from the PlanOfCareAct root with no extension. Changing that root
                // changes all four sections.
                case CDACommon.SectionName.Planofcare:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanOfCareAct), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.PatDecAids:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Instructions), string.Empty, string.Empty);
                    break;
                // A top-level SubstanceAdministration gives a single medication-activity element
                // without an extension, unlike the June2014 pair the MEdication section builds
                // from the same root. A nested None gives the medication-information pair.
                case CDACommon.SectionName.MedicationAdministered:
                    if (IsSubEntry == false)
                    {
                        switch (objEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.SubstanceAdministration:
                                objArrTemplateID = new II[1];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationActivity), string.Empty, "");
                                break;
                        }
                    }
                    if (IsSubEntry == true)
                    {
                        switch (objSubEntryChoiseType)
                        {
                            case CDACommon.EntryChoiseType.None:
                                objArrTemplateID = new II[2];
                                objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationInformation), June2014, "");
                                objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationInformation), string.Empty, string.Empty);
                                break;
                        }
                    }
                    break;
                case CDACommon.SectionName.FutureApp:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanOfCareAct), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.DiagnosticTest:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanOfCareAct), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.FutureScheduledTest:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanOfCareAct), string.Empty, string.Empty);
                    break;
                // A single element from the encounter-diagnosis root, regardless of the choice
                // types or IsSubEntry.
                case CDACommon.SectionName.EncounterDiagnosis:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EncounterDiagnosis), string.Empty, string.Empty);
                    break;
                // Reached directly by section rather than through the Problems nested path, but
                // builds the same Aug2015 pair as that path.
                case CDACommon.SectionName.ProblemObservation:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), Aug2015, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, string.Empty);
                    break;
                // Only the versioned element is produced here, with no unversioned companion.
                case CDACommon.SectionName.MentalStatus:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MentalStatus), Aug2015, string.Empty);
                    break;
                case CDACommon.SectionName.Goals:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.GoalObservation), string.Empty, string.Empty);
                    break;
                // Uses the HealthAct root with Aug2015, the same single element that the top-level
                // HealthAct case builds.
                case CDACommon.SectionName.HealthConcerns:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HealthAct), Aug2015, string.Empty);
                    break;
                // The one-element array is allocated before branching, so both branches fill index
                // 0. A nested call yields the EntryReference root with no extension, and a
                // top-level call yields the HealthAct root with Aug2015.
                case CDACommon.SectionName.HealthAct:
                    objArrTemplateID = new II[1];
                    if (IsSubEntry == true)
                    {
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.EntryReference), string.Empty, string.Empty);
                    }
                    else
                    {
                        objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.HealthAct), Aug2015, string.Empty);
                    }
                    break;
                // Pair built on the mental-status-observation root, with the Aug2015 element
                // first.
                case CDACommon.SectionName.MentalStatusObservation:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MentalStatusObservation), Aug2015, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MentalStatusObservation), string.Empty, string.Empty);

                    break;
                // PlanofCareObservation, PlanEncounter and PlanMedication each return a June2014
                // pair from a single root.
                case CDACommon.SectionName.PlanofCareObservation:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanofCareObservation), June2014, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanofCareObservation), string.Empty, string.Empty);
                    break;
                // The root here is Indication, not one named after this section.
                case CDACommon.SectionName.PlanEncounter:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Indication), June2014, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Indication), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.PlanMedication:
                    objArrTemplateID = new II[2];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanMedicationActivity), June2014, string.Empty);
                    objArrTemplateID[1] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.PlanMedicationActivity), string.Empty, string.Empty);
                    break;
                // Notes and DiagImgReport use the NoteActivity root with the same literal
                // extension string, so their IDs are identical. As with SeverityObservation, this
                // extension does not come from the class's members.
                case CDACommon.SectionName.Notes:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.NoteActivity), "2016-11-01", string.Empty);
                    break;
                // A single element with no extension and an empty label, independent of the choice
                // types and IsSubEntry.
                case CDACommon.SectionName.ImmunizationRefusalReason:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ImmunizationRefusalReason), string.Empty, string.Empty);
                    break;
                case CDACommon.SectionName.DiagImgReport:
                    objArrTemplateID = new II[1];
                    objArrTemplateID[0] = CreateArrID(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.NoteActivity), "2016-11-01", string.Empty);
                    break;
            }
            // Returns the array built by the matched case, or null when nothing matched, so
            // callers must check before iterating or indexing.
            return objArrTemplateID;

        }
    }
}
