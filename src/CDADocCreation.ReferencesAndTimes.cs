/*
 * Shared helpers for building narrative text references, section-specific reference-ID prefixes
 * and CDA effective times. Dates given in the MMDDYYYY form named by DBOperation's parser are
 * converted through that parser. Missing dates become nullFlavor "UNK" instead of being left out.
 */
using System;

namespace CCD
{
    /// <summary>
    /// This part function used as CommonFunction
    /// 
    /// </summary>
    public partial class CDADocCreation
    {
        //For Reference Id in Text
        public ED CreateTextReference(String RowID)
        {
            // The given row id becomes the reference value of a new ED; no text is set.
            ED textreference = new ED();
            TEL value = new TEL();
            value.value = RowID;
            textreference.reference = value;
            return textreference;
        }
        //For Reference ID Generation
        public String CreateReferenceIDName(CDACommon.SectionName objSectionName)
        {
            // Any section not listed below returns an empty string, and the caller then gets an
            // empty prefix.
            string ReturnValue = String.Empty;
            switch (objSectionName)
            {
                case CDACommon.SectionName.Problems:
                    ReturnValue = "Problem";
                    break;
                case CDACommon.SectionName.MEdication:
                    ReturnValue = "Medication";
                    break;
                case CDACommon.SectionName.Allergies:
                    ReturnValue = "Allergy";
                    break;
                case CDACommon.SectionName.Results:
                    ReturnValue = "Results";
                    break;
                case CDACommon.SectionName.Vitals:
                    ReturnValue = "Vitals";
                    break;
                case CDACommon.SectionName.Immunization:
                    ReturnValue = "Immunization";
                    break;
                case CDACommon.SectionName.SocialHistory:
                    ReturnValue = "Soc";
                    break;
                case CDACommon.SectionName.Functional:
                    ReturnValue = "Fun";
                    break;
                case CDACommon.SectionName.ChiefComplaint:
                    ReturnValue = "chiefComplaint";
                    break;
                case CDACommon.SectionName.HealthConcerns:
                    ReturnValue = "HealthConcerns";
                    break;
                case CDACommon.SectionName.Assessments:
                    ReturnValue = "Assessments";
                    break;
                case CDACommon.SectionName.Procedures:
                    // Procedures map to "Proc", while Results and Vitals keep their full names, so
                    // prefixes are not uniformly shortened.
                    ReturnValue = "Proc";
                    break;
                case CDACommon.SectionName.Goals:
                    ReturnValue = "Goal";
                    break;
                case CDACommon.SectionName.Encounter:
                    ReturnValue = "Enc";
                    break;
                case CDACommon.SectionName.Notes:
                    ReturnValue = "Note";
                    break;
                case CDACommon.SectionName.Planofcare:
                    ReturnValue = "CarePlan";
                    break;
                case CDACommon.SectionName.MentalStatus:
                    ReturnValue = "Cog";
                    break;
                case CDACommon.SectionName.UDI:
                    ReturnValue = "UDI";
                    break;
                case CDACommon.SectionName.ReasonforReferral:
                    ReturnValue = "ReasonforReferral";
                    break;
                case CDACommon.SectionName.LabTest:
                    ReturnValue = "LabTest";
                    break;  
                case CDACommon.SectionName.DiagImgReport:
                    ReturnValue = "DiagImgReport";
                    break;

            }
            return ReturnValue;
        }
        //Create Effective Time
        public IVL_TS CreateEffectiveTimeSocial(string strValue)
        {
            // A non-empty value is converted by the DBOperation date parser; an empty or null
            // value gives nullFlavor UNK and no value.
            IVL_TS refeffTime = new IVL_TS();
            if (!String.IsNullOrEmpty(strValue))
                refeffTime.value = DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(strValue);
            else
                refeffTime.nullFlavor = "UNK";
            return refeffTime;
        }

        //Create Effective Time
        public IVL_TS CreateEffectiveTime(String LowValue, String HighValue, bool isUseDateFunction)
        {
            // low is always present: the converted or raw LowValue, or nullFlavor UNK when
            // LowValue is empty. high is included only when HighValue is non-empty.
            IVL_TS IvlTime = null;

            IvlTime = new IVL_TS();
            IVXB_TS low = new IVXB_TS();
            // isUseDateFunction decides between conversion through DBOperation and copying the
            // string as given, for example ("20140101", "", false) gives a single low with value
            // "20140101".
            if (!String.IsNullOrEmpty(LowValue))
                if (isUseDateFunction)
                    low.value = DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(LowValue);
                else
                    low.value = LowValue;
            else
                low.nullFlavor = "UNK";
            IVXB_TS high = new IVXB_TS();
            if (!String.IsNullOrEmpty(HighValue))
                if (isUseDateFunction)
                    high.value = DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(HighValue);
                else
                    high.value = HighValue;
            ItemsChoiceType2[] ItemChoices = new ItemsChoiceType2[2];
            ItemChoices[0] = ItemsChoiceType2.low;
            ItemChoices[1] = ItemsChoiceType2.high;
            IvlTime.ItemsElementName = ItemChoices;
            QTY[] ItemsValues = null;
            // Items holds low alone when HighValue is empty, otherwise low then high, in the same
            // order as the names in ItemsElementName.
            if (String.IsNullOrEmpty(HighValue))
                ItemsValues = new QTY[] { low };
            else
                ItemsValues = new QTY[] { low, high };
            IvlTime.Items = ItemsValues;
            return IvlTime;
        }

        //Create Effective Time
        public IVL_TS CreateEffectiveTimeWithHigh(String LowValue, String HighValue, bool isUseDateFunction)
        {
            // Both low and high are always emitted; an empty bound becomes nullFlavor UNK.
            IVL_TS IvlTime = null;

            IvlTime = new IVL_TS();
            IVXB_TS low = new IVXB_TS();
            if (!String.IsNullOrEmpty(LowValue))
                if (isUseDateFunction)
                {
                    // "N/A" maps to UNK only when isUseDateFunction is true; with false, "N/A" is
                    // copied into the value as given.
                    if (LowValue == "N/A")
                    {
                        low.nullFlavor = "UNK";
                    }
                    else
                    {
                        low.value = DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(LowValue);
                    }
                }
                else
                    low.value = LowValue;
            else
                low.nullFlavor = "UNK";
            IVXB_TS high = new IVXB_TS();
            if (!String.IsNullOrEmpty(HighValue))
                if (isUseDateFunction)
                {
                    if (HighValue == "N/A")
                    {
                        high.nullFlavor = "UNK";
                    }
                    else
                    {
                        high.value = DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(HighValue);
                    }
                }
                else
                    high.value = HighValue;
            else
                high.nullFlavor = "UNK";
            ItemsChoiceType2[] ItemChoices = new ItemsChoiceType2[2];
            ItemChoices[0] = ItemsChoiceType2.low;
            ItemChoices[1] = ItemsChoiceType2.high;
            IvlTime.ItemsElementName = ItemChoices;
            // Two items in the same order as ItemsElementName, low and then high.
            QTY[] ItemsValues = new QTY[] { low, high };

            IvlTime.Items = ItemsValues;
            return IvlTime;
        }

        //Create Effective Time
        public IVL_TS CreateEffectiveTime(String strValue)
        {
            // Sets a single point value, without low or high, using the same conversion and UNK
            // rule as CreateEffectiveTimeSocial.
            IVL_TS refeffTime = new IVL_TS();
            if (!String.IsNullOrEmpty(strValue))
                refeffTime.value = DAL.DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(strValue);
            else
                refeffTime.nullFlavor = "UNK";
            return refeffTime;
        }

    }
}
