/*
 * Builds one HL7 CDA entryRelationship for the CCD document, choosing what it wraps from two keys:
 * the entry choice type and the section name. Act entries are built by CreateActOnType,
 * Observation entries by CreateCommonObservation, and Supply entries by CreateCommonSupply. Each
 * call gets fixed codes and code systems looked up through CDACommon, plus values read from dr,
 * drFull and RowID. Many sections have a separate branch for a null dr that fills the same builder
 * with empty codes or a fixed reference text instead of row values. The built body is wrapped in a
 * POCD_MT000040EntryRelationship carrying the caller's typeCode, an inversion flag and an optional
 * sequence number. When no branch builds a body, the method returns null.
 */
using System.Data;
using System.Data.SqlClient;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web;
using System.Xml.Serialization;

namespace CCD
{
    /// <summary>
    /// This class contains methods for creating structured document format objects for the CCD document
    /// Standard http://share.hl7.org/ttscribe/cda-release/MainMenuSetup?path=home/_doc/CDAR2_Normative_r2_2005MAY/infrastructure/cda/C32_CDA.html@cp=0
    /// </summary>
    public partial class CDADocCreation
    {
        /// <summary>
        /// This method creates an act and other relationship section to be sent as output to the entryRelationship() method called
        /// for appropriateness
        /// </summary>
        public POCD_MT000040EntryRelationship CreateEntryRelationship(DataRow dr, DataRow drFull, CDACommon.EntryChoiseType objEntryChoiseType, x_ActRelationshipEntryRelationship objx_ActRelationshipEntryRelationship, string RowID, CDACommon.SectionName objSectionName, INT objsequenceNumber)
    {
        // The relationship stays null unless a branch below produces a body. The final null check
        // turns "nothing built" into a null return value rather than an empty relationship.
        POCD_MT000040EntryRelationship objPOCD_MT000040EntryRelationship;
        objPOCD_MT000040EntryRelationship = null;
        // Holds whatever the matching branch builds: an act, an observation or a supply. It is
        // typed object because the three builders return different types and the result ends up in
        // the relationship's Item property. Any branch that leaves it null makes the whole method
        // return null.
        object objActToRelationShipEntryRelationShip;
        objActToRelationShipEntryRelationShip = null;

        // Selects the builder family by entry choice type. Only the Act, Observation and Supply
        // cases contain code that builds anything. Every other case, and the default, leaves the
        // body null.
        switch (objEntryChoiseType)
        {
            // Act entries are built by CreateActOnType. The inner switch on section name picks the
            // codes, and any section name without a case here yields no relationship.
            case CDACommon.EntryChoiseType.Act:
                #region Act
                // Sections not listed here, such as Problems or Allergies, produce nothing when
                // the caller asks for an Act; those names are handled only under the Observation
                // branch further down.
                switch (objSectionName)
                {
                    // HealthAct is one of only two Act cases that hands dr through to
                    // CreateActOnType. It uses the EntryReference template and leaves the code,
                    // code system and display name empty, so any content must come from the row
                    // inside the builder.
                    case CDACommon.SectionName.HealthAct:

                        // The RSON typeCode passed here goes to CreateActOnType only. The
                        // relationship wrapper built at the end takes its typeCode from the
                        // objx_ActRelationshipEntryRelationship parameter instead.
                        objActToRelationShipEntryRelationShip =
                                    CreateActOnType(dr
                                   , string.Empty
                                   , objSectionName
                                   , objEntryChoiseType
                                   , CDACommon.EntryChoiseType.None // entryChoiceOne
                                   , CDACommon.Statuscode.completed.ToString() // status
                                   , string.Empty// colGUID
                                   , string.Empty // colICD9
                                   , string.Empty // colICD9type
                                   , null // interactors
                                   , null // itranslatedcodes
                                   , null // oid
                                   , CDACommon.TemplateIdentifier.EntryReference // templateIdentifier
                                   , string.Empty // theCID
                                   , string.Empty // theOID
                                   , string.Empty
                                   , string.Empty // theCOdeSys
                                   , null // identifiers
                                   , null // texts
                                   , null // translatedCodes
                                   , x_ActRelationshipEntryRelationship.RSON // typeCode
                                   , true // v3
                                   , string.Empty //id
                                   , string.Empty //iTemplateId
                                   , null
                                   , null
                                   , null);
                        break;
                    // Purpose has no dr check and passes null as the row, so it yields the same
                    // act for every call. That act carries the fixed Transferofcare code, display
                    // name and SNOMED CT code system.
                    case CDACommon.SectionName.Purpose:
                        objActToRelationShipEntryRelationShip =
                                    CreateActOnType(null, string.Empty
                                   , objSectionName
                                   , objEntryChoiseType
                                   , CDACommon.EntryChoiseType.None // entryChoiceOne
                                   , CDACommon.Statuscode.completed.ToString() // status
                                   , string.Empty// colGUID
                                   , string.Empty // colICD9
                                   , string.Empty // colICD9type
                                   , null // interactors
                                   , null // itranslatedcodes
                                   , null // oid
                                   , CDACommon.TemplateIdentifier.None // templateIdentifier
                                   , CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Transferofcare) // theCID
                                   , CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT) // theOID
                                   , CDACommon.FetchCommonName(CDACommon.CommonNameCode.Transferofcare) // thedisplayName
                                   , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT) // theCOdeSys
                                   , null // identifiers
                                   , null // texts
                                   , null // translatedCodes
                                   , x_ActRelationshipEntryRelationship.RSON // typeCode
                                   , true // v3
                                   , string.Empty //id
                                   , string.Empty //iTemplateId
                                   , null
                                   , null
                                   , null);
                        break;

                    // In this case and the three that follow, dr is only tested for null and never
                    // read; both branches pass null as the row. A row only decides whether the
                    // coded triple (code, SNOMED CT system and display name) is filled or left as
                    // empty strings.
                    case CDACommon.SectionName.Immunization:
                        if (dr!=null)
                        {
                            // The original-text ED is built from RowID the same way in both
                            // branches, so the act can refer back to narrative text even when it
                            // carries no code.
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            // With a row, the act carries the Immunization common-name code and
                            // display name in SNOMED CT, with status completed and the RSON type
                            // code.
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Immunization) // theCID
                                       , CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT) // theOID
                                       , CDACommon.FetchCommonName(CDACommon.CommonNameCode.Immunization) // thedisplayName
                                       , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT) // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);

                        }
                        else
                        {
                            // Without a row, the same act is built with all four coding strings
                            // empty. Only the original text from RowID and the completed status
                            // remain to identify it.
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , string.Empty // theCID
                                       , string.Empty // theOID
                                       , string.Empty // thedisplayName
                                       , string.Empty // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);
                        }
                        break;
                    // Instructions follows the Immunization pattern. A non-null row adds the
                    // Instructions code and display name in SNOMED CT, and a null row leaves the
                    // coding empty.
                    case CDACommon.SectionName.Instructions:
                        if (dr != null)
                        {
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Instructions) // theCID
                                       , CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT) // theOID
                                       , CDACommon.FetchCommonName(CDACommon.CommonNameCode.Instructions) // thedisplayName
                                       , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT) // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);

                        }
                        else  
                        {
                            // Null-row variant for Instructions: same status, type code and
                            // original text as above, but with no code, system or display name.
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , string.Empty // theCID
                                       , string.Empty // theOID
                                       , string.Empty // thedisplayName
                                       , string.Empty // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);
                        }
                        break;
                    // PatDecAids follows the same two-branch pattern. Only the common-name entry
                    // used for the code and display name differs from the Immunization and
                    // Instructions cases.
                    case CDACommon.SectionName.PatDecAids:
                        if (dr != null)
                        {
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                CreateActOnType(null, string.Empty
                                   , objSectionName
                                   , objEntryChoiseType
                                   , CDACommon.EntryChoiseType.None // entryChoiceOne
                                   , CDACommon.Statuscode.completed.ToString() // status
                                   , string.Empty// colGUID
                                   , string.Empty // colICD9
                                   , string.Empty // colICD9type
                                   , null // interactors
                                   , null // itranslatedcodes
                                   , null // oid
                                   , CDACommon.TemplateIdentifier.None // templateIdentifier
                                   , CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.PatDecAids) // theCID
                                   , CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT) // theOID
                                   , CDACommon.FetchCommonName(CDACommon.CommonNameCode.PatDecAids) // thedisplayName
                                   , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT) // theCOdeSys
                                   , orginalTextED // identifiers
                                   , null // texts
                                   , null // translatedCodes
                                   , x_ActRelationshipEntryRelationship.RSON // typeCode
                                   , true // v3
                                   , string.Empty //id
                                   , string.Empty //iTemplateId
                                   , null
                                   , null
                                   , null);

                        }
                        else  
                        {
                            // Null-row variant for PatDecAids: identical apart from the coding
                            // strings, which are all empty here.
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , string.Empty // theCID
                                       , string.Empty // theOID
                                       , string.Empty // thedisplayName
                                       , string.Empty // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);
                        }
                        break;
                    // FutureApp with a row differs from the neighbouring cases. The code stays
                    // empty while the SNOMED CT system and system name are filled, and the display
                    // name comes from the AssessmentPlan common-name entry rather than a FutureApp
                    // one.
                    case CDACommon.SectionName.FutureApp:
                        if (dr != null)
                        {
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , string.Empty // theCID
                                       , CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT) // theOID
                                       , CDACommon.FetchCommonName(CDACommon.CommonNameCode.AssessmentPlan) // thedisplayName
                                       , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT) // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);

                        }
                        else  
                        {
                            // Null-row variant for FutureApp: all coding strings empty, original
                            // text from RowID only.
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                        CreateActOnType(null, string.Empty
                                       , objSectionName
                                       , objEntryChoiseType
                                       , CDACommon.EntryChoiseType.None // entryChoiceOne
                                       , CDACommon.Statuscode.completed.ToString() // status
                                       , string.Empty// colGUID
                                       , string.Empty // colICD9
                                       , string.Empty // colICD9type
                                       , null // interactors
                                       , null // itranslatedcodes
                                       , null // oid
                                       , CDACommon.TemplateIdentifier.None // templateIdentifier
                                       , string.Empty // theCID
                                       , string.Empty // theOID
                                       , string.Empty // thedisplayName
                                       , string.Empty // theCOdeSys
                                       , orginalTextED // identifiers
                                       , null // texts
                                       , null // translatedCodes
                                       , x_ActRelationshipEntryRelationship.RSON // typeCode
                                       , true // v3
                                       , string.Empty //id
                                       , string.Empty //iTemplateId
                                       , null
                                       , null
                                       , null);
                        }

                        
                        break;
                    // The Encounter Act wraps an inner Observation: CreateActOnType is told the
                    // section is EncounterDiagnosis and the entry choice is Observation, with the
                    // SUBJ type code. Unlike most Act cases, dr is passed through in both
                    // branches, so in the else branch the builder receives null.
                    case CDACommon.SectionName.Encounter:
                        if (dr!=null)
                        {
                            POCD_MT000040Author[] objAuthorArr = new POCD_MT000040Author[1];
                            objAuthorArr[0] = new POCD_MT000040Author();
                            if (objAuthorArr != null)
                            {
                                objAuthorArr = CreateNoteAuthor(this.ProviderDT, this.HospitalDT);
                            }
                            // The original text again comes from RowID. It is the same kind of
                            // reference that the Immunization, Instructions, PatDecAids and
                            // FutureApp acts use.
                            ED orginalTextED = CreateOriginalText(string.Empty,RowID);
                            // With a row, the code comes from the EncounterDiagnosis entry and the
                            // display name from the Encounter entry, both in LOINC rather than
                            // SNOMED CT.
                            objActToRelationShipEntryRelationShip =
                                CreateActOnType(dr
                                   , string.Empty
                                   , CDACommon.SectionName.EncounterDiagnosis
                                   , objEntryChoiseType
                                   , CDACommon.EntryChoiseType.Observation // entryChoiceOne
                                   , CDACommon.Statuscode.completed.ToString() // status
                                   , string.Empty// colGUID
                                   , string.Empty // colICD9
                                   , string.Empty // colICD9type
                                   , null // interactors
                                   , null // itranslatedcodes
                                   , null // oid
                                   , CDACommon.TemplateIdentifier.None // templateIdentifier
                                   , CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.EncounterDiagnosis) // theCID
                                   , CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC) // theOID
                                   , CDACommon.FetchCommonName(CDACommon.CommonNameCode.Encounter) // thedisplayName
                                   , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC) // theCOdeSys
                                   , orginalTextED// identifiers
                                   , null // texts
                                   , null // translatedCodes
                                   , x_ActRelationshipEntryRelationship.SUBJ // typeCode
                                   , true // v3
                                   , string.Empty //id
                                   , string.Empty //iTemplateId
                                   , null
                                   , null
                                   , null);
                        }
                        else
                        {
                            // Without a row, the same Act-with-Observation structure is built with
                            // all four coding strings empty, and dr, which is null here, is still
                            // passed to the builder.
                            ED orginalTextED = CreateOriginalText(string.Empty, RowID);
                            objActToRelationShipEntryRelationShip =
                                CreateActOnType(dr
                                   , string.Empty
                                   , CDACommon.SectionName.EncounterDiagnosis
                                   , objEntryChoiseType
                                   , CDACommon.EntryChoiseType.Observation // entryChoiceOne
                                   , CDACommon.Statuscode.completed.ToString() // status
                                   , string.Empty// colGUID
                                   , string.Empty // colICD9
                                   , string.Empty // colICD9type
                                   , null // interactors
                                   , null // itranslatedcodes
                                   , null // oid
                                   , CDACommon.TemplateIdentifier.None // templateIdentifier
                                   , string.Empty // theCID
                                   , string.Empty // theOID
                                   , string.Empty // thedisplayName
                                   , string.Empty // theCOdeSys
                                   , orginalTextED// identifiers
                                   , null // texts
                                   , null // translatedCodes
                                   , x_ActRelationshipEntryRelationship.SUBJ // typeCode
                                   , true // v3
                                   , string.Empty //id
                                   , string.Empty //iTemplateId
                                   , null
                                   , null
                                   , null);
                        }
                        
                        break;
                }
                #endregion
                break;
            // No builder is called for an Encounter entry type, so this case always returns null.
            // The empty region marks where that code would go.
            case CDACommon.EntryChoiseType.Encounter:
                #region Encounter
                #endregion
                break;
            // Observation entries are all built by CreateCommonObservation, which takes a long
            // positional list. Most calls fill only the template id, the coded triple, status,
            // value coding, the reference string in the RowID slot, dates, section name and row,
            // and pass empty strings or null for the rest.
            case CDACommon.EntryChoiseType.Observation:
                #region Observation
                switch (objSectionName)
                {
                    // Problems has three outcomes: a coded problem, a "no known problem"
                    // observation when the row is flagged, or an uncoded placeholder when there is
                    // no row at all.
                    case CDACommon.SectionName.Problems:
                        if (dr != null)
                        {
                            // The flag is compared as text. A boolean column's ToString yields
                            // "True" for true, and a DBNull value yields an empty string, so a
                            // missing flag falls into the coded-problem branch. Reading a column
                            // name the table lacks throws from the DataRow indexer.
                            if (dr["isNKP"].ToString() != "True")
                            {
                                // The value translation carries the problem's text from the
                                // Problem column with an empty code, tagged with the SNOMED CT
                                // system, so only the display text identifies the problem.
                                CD[] valueTranslation = CreateCDArr(string.Empty,
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                 , dr["Problem"].ToString()
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                 , null, null, null);
                                // The observation's code translation pairs a literal LOINC code
                                // with the display text "Condition". All three Problems branches
                                // build this same translation.
                                CD[] codeTranslation = CreateCDArr("75323-6",
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC)
                                 , "Condition"
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC)
                                 , null, null, null);
                                
                                // Creates the problem observation with the ProblemObservation
                                // template and the Condition code. RowID, the Start Date and End
                                // Date column text and the row itself are passed as they are; any
                                // date parsing is left to CreateCommonObservation.
                                objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Condition), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Condition), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, codeTranslation, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, valueTranslation, RowID, dr["Start Date"].ToString(), dr["End Date"].ToString(), objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                            else
                            {
                                // Flagged branch: the value translation keeps the SNOMED CT system
                                // but has no code and no display text.
                                CD[] valueTranslation = CreateCDArr(string.Empty,
                                CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                , string.Empty
                                , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                , null, null, null);
                                CD[] codeTranslation = CreateCDArr("75323-6",
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC)
                                 , "Condition"
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC)
                                 , null, null, null);
                                ED textED = new ED();
                                // The original-text reference becomes the fixed string "#no known
                                // problem" instead of RowID, so the observation points at that
                                // narrative anchor.
                                textED = CreateOriginalText(string.Empty, "#no known problem");
                                // The observation code and display name are empty, and RowID and
                                // both dates are passed as empty strings. The row is still handed
                                // over even though none of its problem columns are read here.
                                objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), textED, null, codeTranslation, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, valueTranslation, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            // With no row at all, the value translation is again empty apart from
                            // the SNOMED CT system.
                            CD[] valueTranslation = CreateCDArr(string.Empty,
                            CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                            , string.Empty
                            , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                            , null, null, null);
                            CD[] codeTranslation = CreateCDArr("75323-6",
                             CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC)
                             , "Condition"
                             , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC)
                             , null, null, null);
                            ED textED = new ED();
                            // The original text is built from two empty strings, so unlike the
                            // flagged branch there is no reference anchor.
                            textED = CreateOriginalText(string.Empty, string.Empty);
                            // The observation code in this branch comes from
                            // FetchProblemStatusCode for Active, not from the Condition entry, and
                            // null is passed as the row.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, CDACommon.FetchProblemStatusCode(CDACommon.ProblemStatusCode.Active), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), textED, null, codeTranslation, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, valueTranslation, string.Empty, string.Empty, string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    // Allergies mirrors Problems: a coded allergy, a "no allergies" observation
                    // when isNKP reads "True", or a no-row variant that also points at
                    // "#noallergies".
                    case CDACommon.SectionName.Allergies:
                        if (dr != null)
                        {
                            if (dr["isNKP"].ToString() != "True")
                            {
                                // The observation code is the ASSERTION entry in the ActCode
                                // system. The display name and the value code both come from the
                                // SNOMED Allergy Type Code column, mapped through
                                // FetchAllergyTypeName and FetchAllergyTypeCode. The value display
                                // is the literal "Drug Allergy". The agent text from
                                // Medication/Agent Allergy, the RowID and the Adverse Event Date
                                // are passed on.
                                objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.ASSERTION), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.ActCode), CDACommon.FetchAllergyTypeName(dr["SNOMED Allergy Type Code"].ToString()), string.Empty, null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchAllergyTypeCode(dr["SNOMED Allergy Type Code"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), "Drug Allergy", CDACommon.FetchCommonName(CDACommon.CommonNameCode.SNOMEDCT), null, null, null, RowID, dr["Adverse Event Date"].ToString(), string.Empty, objSectionName, dr, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Medication/Agent Allergy"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                            else
                            {
                                // When flagged, nearly every coding argument is empty.
                                // "#noallergies" goes in the slot the coded branch uses for RowID,
                                // and null is passed as the row even though dr exists.
                                objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyObservation), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, "#noallergies", string.Empty, string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                        }
                        else
                        {
                            // Without a row, the ASSERTION code and ActCode system are kept and
                            // the SNOMED CT system name is still given. The reference is
                            // "#noallergies" and the row is null.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AllergyObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.ASSERTION), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.ActCode), string.Empty, string.Empty, null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, "#noallergies", string.Empty, string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    // ProblemStatus always produces an observation. With a row its value reflects
                    // the Status column; without a row it defaults to Active.
                    case CDACommon.SectionName.ProblemStatus:
                        if (dr != null)
                        {
                             // The Status column is read twice. It is mapped through
                             // FetchProblemStatus and then FetchProblemStatusCode to get the
                             // SNOMED CT value code, and passed raw as the value's display text.
                             // The code itself is the Status entry in LOINC.
                             objActToRelationShipEntryRelationShip =
                                    CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchProblemStatusCode(CDACommon.FetchProblemStatus(dr["Status"].ToString())), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Status"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        else
                        {
                            // The default reuses the same two mappings. The name of the Active
                            // enum member is turned into a string and fed to FetchProblemStatus,
                            // so that function must accept the enum name for this path to yield
                            // the Active code. The display text is empty.
                            objActToRelationShipEntryRelationShip =
                                    CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchProblemStatusCode(CDACommon.FetchProblemStatus(CDACommon.ProblemStatusCode.Active.ToString())), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    case CDACommon.SectionName.AllergyStatus:
                        // AllergyStatus has no null check, so callers must supply dr. The literal
                        // "55561003" is passed as the second argument, and both the SNOMED CT
                        // value code and its display name are derived from the Status column.
                        objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.AlertStatusObservation) , "55561003", CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchAllergyStatusCode(dr["Status"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchAllergyStatus(dr["Status"].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    case CDACommon.SectionName.AllergyReaction:
                        // AllergyReaction also reads dr unguarded. The value code is empty and the
                        // Reaction column text is its display. The code argument here is taken
                        // from FetchCommonName for ASSERTION, not FetchCommonNameCode as in the
                        // Allergies case.
                        objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ReactionObservation), string.Empty, CDACommon.FetchCommonName(CDACommon.CommonNameCode.ASSERTION), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.ActCode), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Reaction"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    case CDACommon.SectionName.SeverityObservation:
                        // SeverityObservation requires dr. Its second argument is mapped from the
                        // Severity column, the code comes from the SEV entry in ActCode, the
                        // display is the literal "Severity Observation", and the Adverse Event
                        // Date column text is passed in the value display slot.
                        objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SeverityObservation), CDACommon.FetchAllergySeverityTypeCode(dr["Severity"].ToString()), CDACommon.FetchCommonName(CDACommon.CommonNameCode.SEV), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.ActCode), "Severity Observation", CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.ActCode), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Adverse Event Date"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    case CDACommon.SectionName.MedicationType:
                        // MedicationType reads drFull, not dr, so callers must pass the full row
                        // here. The mxd_RxOTC value is mapped to the same SNOMED CT code and name
                        // for both the observation code and its value. The status argument is an
                        // empty string rather than completed.
                        objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationType), string.Empty, CDACommon.FetchMedicationTypeCode(drFull["mxd_RxOTC"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchMedicationTypeName(drFull["mxd_RxOTC"].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchMedicationTypeCode(drFull["mxd_RxOTC"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchMedicationTypeName(drFull["mxd_RxOTC"].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    case CDACommon.SectionName.MedicationStatus:
                        // MedicationStatus requires dr. It maps the Status column to a SNOMED CT
                        // value code and display name, uses the LOINC Status code, and, like
                        // MedicationType, passes an empty status.
                        objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.MedicationStatusObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchMedicationStatusCode(dr["Status"].ToString()), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchMedicationStatus(dr["Status"].ToString()), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        break;
                    // Vitals always produces an observation. Both branches pass RowID, the row
                    // (null in the else branch) and the RxNorm system and system name in the same
                    // later slots.
                    case CDACommon.SectionName.Vitals:
                        if (dr != null)
                        {
                            // With a row, the LOINC Vitals code and display name are filled, and
                            // the literal "N" is passed in the fourth-from-last argument, which
                            // the null-row call leaves empty.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSign), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Vitals), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Vitals), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, RowID, string.Empty, string.Empty, objSectionName, dr, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), null, null, null, string.Empty, string.Empty, string.Empty, "N", string.Empty, string.Empty);
                        }
                        else
                        {
                            // Without a row, the code, system and display name are empty, so the
                            // observation carries only the template, status, RowID and RxNorm
                            // system.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.VitalSign), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, RowID, string.Empty, string.Empty, objSectionName, dr, string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.RxNorm), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.RxNorm), null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }

                        
                        break;
                    // Functional builds a coded observation only when dr is present. The ICD9
                    // column supplies the code of a SNOMED CT-tagged value translation, Functional
                    // Status supplies its display text, and the Date column text is passed as the
                    // start date.
                    case CDACommon.SectionName.Functional:
                        objActToRelationShipEntryRelationShip = new object();
                        if (dr != null)
                        {
                            CD[] valueTranslation = CreateCDArr(dr["ICD9"].ToString(),
                                    CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                    , dr["Functional Status"].ToString()
                                    , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                    , null, null, null);
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Diagnosis), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Diagnosis), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, valueTranslation, RowID, dr["Date"].ToString(), string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    // The Encounter observation uses the ProblemObservation template with the
                    // Complaint code in SNOMED CT.
                    case CDACommon.SectionName.Encounter:
                        if (dr != null)
                        {
                            // The value translation carries the Snomed Desc text with an empty
                            // code, so only the description identifies the encounter finding.
                            CD[] encounter = CreateCDArr(string.Empty,
                                  CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                  , dr["Snomed Desc"].ToString()
                                  , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                  , null, null, null);
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Complaint), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Complaint), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, encounter, RowID, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        else
                        {
                            // Null-row variant: the value translation keeps only the SNOMED CT
                            // system.
                            CD[] encounter = CreateCDArr(string.Empty,
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                 , string.Empty
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                 , null, null, null);
                            ED EncounterED = new ED();
                            // The fixed reference "#Encounter" replaces RowID as the original text
                            // in the null-row branch.
                            EncounterED = CreateOriginalText(string.Empty, "#Encounter");
                            // The code fields are all empty, the original text is the "#Encounter"
                            // reference, and null is passed as the row.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, EncounterED, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, encounter, string.Empty, string.Empty, string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    // EncounterDiagnosis passes SectionName.ProblemObservation to the builder
                    // instead of objSectionName. The inversion switch at the end still sees
                    // EncounterDiagnosis, which is not in its list, so the relationship is not
                    // inverted.
                    case CDACommon.SectionName.EncounterDiagnosis:
                        if (dr != null)
                        {
                            // Unlike the Encounter case, the value translation here carries both
                            // the Snomed Code and the Snomed Desc columns.
                            CD[] encounter = CreateCDArr(dr["Snomed Code"].ToString(),
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                 , dr["Snomed Desc"].ToString()
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                 , null, null, null);
                            // A literal LOINC code paired with the text "Clinical finding" becomes
                            // the observation's code translation. The null-row branch builds the
                            // same translation.
                            CD[] encounterval = CreateCDArr("75321-0",
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC)
                                 , "Clinical finding"
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC)
                                 , null, null, null);

                            // The Date column text goes in the start-date slot, and null rather
                            // than an empty string is passed in the slot after it. RowID and the
                            // row are passed as well.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Complaint), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Complaint), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, encounterval, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, encounter, RowID, dr["Date"].ToString(), null, CDACommon.SectionName.ProblemObservation, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        else
                        {
                            // Null-row variant: the value translation is empty apart from the
                            // SNOMED CT system, while the code translation is kept.
                            CD[] encounter = CreateCDArr(string.Empty,
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT)
                                 , string.Empty
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT)
                                 , null, null, null);
                            CD[] encounterval = CreateCDArr("75321-0",
                                 CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC)
                                 , "Clinical finding"
                                 , CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC)
                                 , null, null, null);
                            ED EncounterED = new ED();
                            EncounterED = CreateOriginalText(string.Empty, "#Encounter");
                            // The original text is "#Encounter", the code fields are empty, and
                            // the section handed over is again ProblemObservation.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemObservation), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, EncounterED, null, encounterval, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, encounter, string.Empty, string.Empty, string.Empty, CDACommon.SectionName.ProblemObservation, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    // EncounterStatus uses the ProblemStatus template and the same Status-column
                    // mapping as ProblemStatus when a row exists.
                    case CDACommon.SectionName.EncounterStatus:
                        if (dr != null)
                        {
                            // As in ProblemStatus, the Status column feeds both the mapped SNOMED
                            // CT value code and the raw display text.
                            objActToRelationShipEntryRelationShip =
                                    CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchProblemStatusCode(CDACommon.FetchProblemStatus(dr["Status"].ToString())), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), dr["Status"].ToString(), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        else
                        {
                            objActToRelationShipEntryRelationShip =
                                    CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.ProblemStatusObservation), string.Empty, CDACommon.FetchCommonNameCode(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.LOINC), CDACommon.FetchCommonName(CDACommon.CommonNameCode.Status), CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.LOINC), null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.FetchProblemStatusCode(CDACommon.FetchProblemStatus(CDACommon.ProblemStatusCode.Active.ToString())), CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null, string.Empty, string.Empty, string.Empty, objSectionName, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            // Clears the observation just built, so with no row this section
                            // yields no relationship and the method returns null.
                            objActToRelationShipEntryRelationShip = null;
                        }
                        break;
                    // Plan of care uses the Indication template in both branches and fills no code
                    // fields.
                    case CDACommon.SectionName.Planofcare:

                        if (dr != null)
                        {
                            // With a row, the Planned Activity column text is passed in the slot
                            // other cases use for RowID, and the section name handed over is
                            // PlanEncounter rather than Planofcare.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Indication), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, dr["Planned Activity"].ToString(), string.Empty, string.Empty, CDACommon.SectionName.PlanEncounter, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        else
                        {
                            // Null-row variant: an empty value translation with the SNOMED CT
                            // system, plus the "#Encounter" original text built below.
                            CD[] encounter = CreateCDArr(string.Empty, CDACommon.FetchCodingSystem(CDACommon.CodingSystemName.SNOMEDCT), string.Empty, CDACommon.FetchCodingSystemName(CDACommon.CodingSystemName.SNOMEDCT), null, null, null);
                            ED EncounterED = new ED();
                            EncounterED = CreateOriginalText(string.Empty, "#Encounter");
                            // Here objSectionName, which is Planofcare, is passed through
                            // unchanged and the row is null.
                            objActToRelationShipEntryRelationShip = CreateCommonObservation(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.Indication), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, EncounterED, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, encounter, string.Empty, string.Empty, string.Empty, objSectionName, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                        }
                        break;
                    // The Immunization observation reads columns by position, not by name (indexes
                    // 3, 4 and 8), so it depends on the row's column order. Only a row whose
                    // column 3 reads exactly "Cancelled" builds anything. Any other status, or a
                    // null row, returns null.
                    case CDACommon.SectionName.Immunization:
                        if (dr != null)
                        {
                            if (dr[3].ToString() == "Cancelled")
                            {
                                // Passes literal template-id and code-system strings along with
                                // the name "HL7 ActNoImmunizationReason". The reason code and
                                // display name are both mapped from column 8, column 4 fills the
                                // reference slot, and the section name is
                                // ImmunizationRefusalReason.
                                objActToRelationShipEntryRelationShip = CreateCommonObservation("2.16.840.1.113883.10.20.22.4.53", string.Empty, CDACommon.FetchImmuniationReasonCode(dr[8].ToString()), "2.16.840.1.113883.5.8", CDACommon.FetchActNoImmunizationReason(dr[8].ToString()), "HL7 ActNoImmunizationReason", null, null, null, CDACommon.Statuscode.completed.ToString(), string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, dr[4].ToString(), string.Empty, string.Empty, CDACommon.SectionName.ImmunizationRefusalReason, dr, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            }
                        }
                        break;
                }
                #endregion
                break;
            // This case and the Organizer, Procedure, RegionOfInterest and SubstanceAdministration
            // cases below contain only empty regions, so each of them returns null.
            case CDACommon.EntryChoiseType.ObservationMedia:
                #region ObservationMedia
                #endregion
                break;
            case CDACommon.EntryChoiseType.Organizer:
                #region Organizer
                #endregion
                break;
            case CDACommon.EntryChoiseType.Procedure:
                #region Procedure
                #endregion
                break;
            case CDACommon.EntryChoiseType.RegionOfInterest:
                #region RegionOfInterest
                #endregion
                break;
            case CDACommon.EntryChoiseType.SubstanceAdministration:
                #region SubstanceAdministration
                #endregion
                break;
            // Supply has a single section case. Any other section name under Supply returns null.
            case CDACommon.EntryChoiseType.Supply:
                #region Supply
                switch (objSectionName)
                {
                    case CDACommon.SectionName.MedicationSupply:
                        // Builds the supply with the SupplyActivity template. The refill count,
                        // dispensed quantity and package unit size are read from drFull as text,
                        // so drFull must be non-null and contain those columns. dr is passed
                        // alongside.
                        objActToRelationShipEntryRelationShip = CreateCommonSupply(CDACommon.FetchTemplateIdentifier(CDACommon.TemplateIdentifier.SupplyActivity), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, string.Empty, string.Empty, dr, drFull["tnx_refill"].ToString(), drFull["tnx_drug_quantity"].ToString(), drFull["DispensePkgUnitSize"].ToString(), string.Empty, string.Empty, string.Empty, string.Empty, null, null, null);
                        break;
                }
                #endregion
                break;
            // Unknown entry choice types fall through here and return null.
            default:
                break;
        }
        // The wrapper is created only when some branch produced a body. Because it is built after
        // the switch, every case shares the same typeCode, inversion and sequence handling.
        if (objActToRelationShipEntryRelationShip != null)
        {
            objPOCD_MT000040EntryRelationship = new POCD_MT000040EntryRelationship();
            // The relationship's type code is always the caller's value. The RSON or SUBJ
            // constants inside the Act branches apply only to what CreateActOnType builds.
            objPOCD_MT000040EntryRelationship.typeCode =
                objx_ActRelationshipEntryRelationship;
            // Inversion depends only on the section name, not on the entry type. An Immunization
            // relationship is therefore inverted whether it holds an act or an observation, while
            // all other sections keep the default false.
            switch (objSectionName)
            {
                case CDACommon.SectionName.Immunization:
                case CDACommon.SectionName.Allergies:
                case CDACommon.SectionName.AllergyStatus:
                case CDACommon.SectionName.AllergyReaction:
                case CDACommon.SectionName.SeverityObservation:
                    objPOCD_MT000040EntryRelationship.inversionInd = true;
                    break;
                default:
                    break;
            }
            // Set for every relationship built, so sections left out of the list above also carry
            // an explicit inversionInd of false. Under the XmlSerializer Specified convention this
            // means the value is written rather than omitted.
            objPOCD_MT000040EntryRelationship.inversionIndSpecified = true;
            // Item receives the body as built, whether it is an act, observation or supply, which
            // is why the body was held as object.
            objPOCD_MT000040EntryRelationship.Item =
                                    objActToRelationShipEntryRelationShip;
            // sequenceNumber is optional. When the caller passes null it is left unset, and
            // otherwise the same INT instance is attached to the relationship.
            if (objsequenceNumber != null)
                objPOCD_MT000040EntryRelationship.sequenceNumber =
                                    objsequenceNumber;
        }
        // Returns null when no branch built a body, including unhandled entry types, unlisted
        // sections, a non-cancelled immunization and EncounterStatus without a row.
        return objPOCD_MT000040EntryRelationship;
    }
}
}
