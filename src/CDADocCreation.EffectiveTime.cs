/*
 * Builds HL7 CDA data-type values for a C-CDA document: IVL_TS intervals from low and high
 * strings, a PIVL_TS periodic time, and IVL_PQ observation ranges, each marking a missing bound
 * with nullFlavor UNK. It also formats the current local date as digit strings, turns feet and
 * inches into a centimetre string, and reduces DataTables to distinct rows or grouped aggregates.
 * In the interval builders, an empty bound becomes UNK, and a set bound is either passed through
 * DBOperation's date parser or copied as given. The Items array, read against a fixed low/high
 * element-name array, decides which bounds are written. The PIVL_TS builder reuses
 * CreateEffectiveTime for its phase.
 */
using System;
using System.Collections.Generic;
using CCD.DAL;
using System.Data.SqlClient;
using System.Data;

namespace CCD
{
    public partial class CDADocCreation
    {
       /// <summary>
        ///  Creates all of the elements for an Effective Time stamp (start time and
        /// end time)
        /// </summary>
        /// <returns>EFFECTIVE_TIME element for C-CDA document</returns>
        public IVL_TS CreateEffectiveTime(string LowValue, string HighValue,bool isUseDateFunction,string StrStatusCode,string SectionName)
        {
            // Only the exact text "N/A" counts as missing. It, an empty string and null all lead
            // to nullFlavor UNK below, while "n/a" or a blank space is kept as a value.
            if(LowValue == "N/A")
                   LowValue = string.Empty;
            if(HighValue == "N/A")
                   HighValue = string.Empty;
               IVL_TS effectiveTimeSpan = null;
               QTY[] effentryOrder = null;
               effectiveTimeSpan = new IVL_TS();
               IVXB_TS low = new IVXB_TS();
               // The low bound is always created and always goes first in Items. It carries either
               // a value or UNK, never both.
               if (!string.IsNullOrEmpty(LowValue))
               {
                   // When isUseDateFunction is true, the string goes through
                   // DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM. Otherwise it is
                   // copied into value unchanged.
                   if (isUseDateFunction)
                       low.value = DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(LowValue);
                   else
                       low.value = LowValue;
               }
               else
                   low.nullFlavor = "UNK";
               IVXB_TS high = new IVXB_TS();
               // A non-empty high value sends both bounds, whatever the status or section.
               if (!string.IsNullOrEmpty(HighValue))
               {
                   if (isUseDateFunction)
                       high.value = DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(HighValue);
                   else
                       high.value = HighValue;
                   effentryOrder = new QTY[] { low, high };

               }
               else if (!string.IsNullOrEmpty(StrStatusCode))
               {
                   if (StrStatusCode == "completed")
                   {
                       // high gets UNK after it is placed in the array; the array holds that same
                       // object, so the flag still reaches the output.
                       effentryOrder = new QTY[] { low, high };
                       high.nullFlavor = "UNK";
                   }
                   else if (StrStatusCode == "55561003")
                   {
                       high.nullFlavor = "UNK";
                       effentryOrder = new QTY[] { low, high };
                   }
                   else
                       effentryOrder = new QTY[] { low };
                   // Only inside this branch does the Medication section override the status
                   // result by always adding an UNK high. With status "active" the items become {
                   // low, high UNK } instead of { low }. A Medication call with both high and
                   // status empty never gets here.
                   if (SectionName == CDACommon.SectionName.MEdication.ToString())
                   {
                       high.nullFlavor = "UNK";
                       effentryOrder = new QTY[] { low, high };
                   }
               }
               // The name array always lists low then high and is matched to Items by position, so
               // a one-item Items is written as low. Items stays null when the high value and the
               // status are both empty.
               ItemsChoiceType2[] effItemsElementName = new ItemsChoiceType2[2] { ItemsChoiceType2.low, ItemsChoiceType2.high };
               effectiveTimeSpan.ItemsElementName = effItemsElementName;
               effectiveTimeSpan.Items = effentryOrder;

               return effectiveTimeSpan;
        }
        /// <summary>
        /// Follows the same rules as the overload above but takes no section. When the high value
        /// is empty, only "completed" keeps an UNK high, and any other non-empty status, 55561003
        /// included, sends low alone.
        /// </summary>
        public IVL_TS CreateEffectiveTime(string LowValue, string HighValue, bool isUseDateFunction, string StrStatusCode)
        {
            if (LowValue == "N/A")
                LowValue = string.Empty;
            if (HighValue == "N/A")
                HighValue = string.Empty;
            IVL_TS effectiveTimeSpan = null;
            QTY[] effentryOrder = null;
            effectiveTimeSpan = new IVL_TS();
            IVXB_TS low = new IVXB_TS();
            if (!string.IsNullOrEmpty(LowValue))
            {
                if (isUseDateFunction)
                    low.value = DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(LowValue);
                else
                    low.value = LowValue;
            }
            else
                low.nullFlavor = "UNK";
            IVXB_TS high = new IVXB_TS();
            if (!string.IsNullOrEmpty(HighValue))
            {
                if (isUseDateFunction)
                    high.value = DBOperation.EF_Date_Parse_MMDDYYYY_2_CCYYMMDDHHMMSSMMM(HighValue);
                else
                    high.value = HighValue;
                effentryOrder = new QTY[] { low, high };

            }
            else if (!string.IsNullOrEmpty(StrStatusCode))
            {
                if (StrStatusCode == "completed")
                {
                    effentryOrder = new QTY[] { low, high };
                    high.nullFlavor = "UNK";
                }
                else
                    effentryOrder = new QTY[] { low };
            }
            ItemsChoiceType2[] effItemsElementName = new ItemsChoiceType2[2] { ItemsChoiceType2.low, ItemsChoiceType2.high };
            effectiveTimeSpan.ItemsElementName = effItemsElementName;
            effectiveTimeSpan.Items = effentryOrder;
            return effectiveTimeSpan;
        }
            /// <summary>
            /// Builds a periodic time from an optional phase interval and an optional period, and
            /// returns null when neither ends up set.
            /// </summary>
            public PIVL_TS CreateEffectiveTime(string LowValue, string HighValue, string periodUnit, string periodValue, bool institutionSpecified,bool isCreatePhase)
            {
                PIVL_TS effectiveTime = new PIVL_TS();
                IVL_TS effectivePhase = null;
                // The phase is built only when isCreatePhase is true and at least one of low and
                // high is non-empty. It comes from the three-argument CreateEffectiveTime with
                // false.
                if (isCreatePhase)
                {
                    if (!string.IsNullOrEmpty(LowValue) || !string.IsNullOrEmpty(HighValue))
                    {
                        effectivePhase = new IVL_TS();
                        effectivePhase = CreateEffectiveTime(LowValue, HighValue,false);
                    }
                }
                PQ effectivePeriod = null;
                if (!string.IsNullOrEmpty(periodUnit) && !string.IsNullOrEmpty(periodValue))
                {
                    // PRN and UD count as no period. Example: unit "h" and value "8" give a period
                    // of 8 h, while unit "PRN" gives none and, without a phase, the method returns
                    // null.
                    if (periodUnit == "PRN" || periodUnit == "UD")
                        effectivePeriod =null ;
                    else
                    {
                        effectivePeriod = new PQ();
                        effectivePeriod.unit = periodUnit;
                        effectivePeriod.value = periodValue;
                    }
                }
                // institutionSpecified and operator A are set only when something was built.
                // Otherwise the PIVL_TS made above is dropped and null is returned, so callers
                // must check for null.
                if (effectivePeriod != null || effectivePhase != null)
                {
                    effectiveTime.institutionSpecified1 = institutionSpecified;
                    if (effectivePeriod != null)
                        effectiveTime.period = effectivePeriod;
                    if (effectivePhase != null)
                        effectiveTime.phase = effectivePhase;
                    effectiveTime.@operator =  SetOperator.A;
                }
                else
                    effectiveTime = null;
                return effectiveTime;
            }

            /// <summary>
            /// A missing value becomes UNK, and its unit is then ignored.
            /// </summary>
            public IVL_PQ CreateObservationRangeValue(string strLowValue, string strHighValue, string strLowUnit, string strHighUnit)
            {
                // Both bounds are always returned, in low, high order. Example: low "4.5" with
                // unit "g/dL" and an empty high with unit "g/dL" give low 4.5 g/dL and high UNK
                // with no unit.
                IVL_PQ rngObservation = new IVL_PQ();
                IVXB_PQ lowOb = new IVXB_PQ();
                IVXB_PQ highOb = new IVXB_PQ();
                if (!string.IsNullOrEmpty(strLowValue))
                {
                    lowOb.value = strLowValue;
                    if (!string.IsNullOrEmpty(strLowUnit))
                        lowOb.unit =strLowUnit;
                }
                else
                    lowOb.nullFlavor = "UNK";
                if (!string.IsNullOrEmpty(strHighValue))
                {
                    highOb.value = strHighValue;
                    if (!string.IsNullOrEmpty(strHighUnit))
                        highOb.unit = strHighUnit;
                }
                else
                    highOb.nullFlavor = "UNK";

                ItemsChoiceType3[] rngObservationyItemsElementName = new ItemsChoiceType3[2] { ItemsChoiceType3.low, ItemsChoiceType3.high };
                rngObservation.ItemsElementName = rngObservationyItemsElementName;
                PQ[] rngObservationEntryOrder = new PQ[] { lowOb, highOb };
                rngObservation.Items = rngObservationEntryOrder;
                return rngObservation;
            }

            /// <summary>
            /// Returns the local time as yyyyMMddHHmmss, for example 2:05:09 on 3 July of year Y
            /// gives "Y0703140509" when the hour is 14. Every part comes from one reading of
            /// DateTime.Now.
            /// </summary>
            public string FetchCurrentDate()
            {
                string strCurrentDate = string.Empty;
                string strYear = string.Empty;
                string strMonth = string.Empty;
                string strDay = string.Empty;
                string strHour = string.Empty;
                string strMinute = string.Empty;
                string strSecond = string.Empty;
                DateTime dtNow = DateTime.Now;
                strYear = dtNow.Year.ToString();
                // Each field below 10 gets one leading zero, so month 7 gives "07" and 12 stays
                // "12"; the year is used as is.
                if (dtNow.Month.ToString().Length < 2)
                    strMonth = "0" + dtNow.Month.ToString();
                else
                    strMonth = dtNow.Month.ToString();
                if (dtNow.Day.ToString().Length < 2)
                    strDay = "0" + dtNow.Day.ToString();
                else
                    strDay = dtNow.Day.ToString();
                if (dtNow.Hour.ToString().Length < 2)
                    strHour = "0" + dtNow.Hour.ToString();
                else
                    strHour = dtNow.Hour.ToString();
                if (dtNow.Minute.ToString().Length < 2)
                    strMinute = "0" + dtNow.Minute.ToString();
                else
                    strMinute = dtNow.Minute.ToString();
                if (dtNow.Second.ToString().Length < 2)
                    strSecond = "0" + dtNow.Second.ToString();
                else
                    strSecond = dtNow.Second.ToString();
                strCurrentDate = strYear + strMonth + strDay + strHour + strMinute + strSecond;
                return strCurrentDate;
            }
            /// <summary>
            /// Returns the local date as yyyyMMdd with the same zero padding, so 5 March of year Y
            /// gives "Y0305".
            /// </summary>
            public string FetchCurrentDateWithoutTime()
            {
                string strCurrentDate = string.Empty;
                string strYear = string.Empty;
                string strMonth = string.Empty;
                string strDay = string.Empty;
                DateTime dtNow = DateTime.Now;
                strYear = dtNow.Year.ToString();
                if (dtNow.Month.ToString().Length < 2)
                    strMonth = "0" + dtNow.Month.ToString();
                else
                    strMonth = dtNow.Month.ToString();
                if (dtNow.Day.ToString().Length < 2)
                    strDay = "0" + dtNow.Day.ToString();
                else
                    strDay = dtNow.Day.ToString();
              
                strCurrentDate = strYear + strMonth + strDay;
                return strCurrentDate;
            }
            /// <summary>
            /// Returns one row per distinct value of the single column groupByColumnNames. Every
            /// other column named in the comma-separated columnNamesInDt holds dt.Compute of
            /// typeOfCalculation over the rows sharing that value. Example: rows (A,2), (A,3) and
            /// (B,5) with "Grp,Qty", "Grp" and "Sum" give A 5 and B 5.
            /// </summary>
            private System.Data.DataTable GetGroupedBy(
            System.Data.DataTable dt, 
            string columnNamesInDt,
            string groupByColumnNames,
            string typeOfCalculation)
            {
            
                // An empty column list or an empty group column returns dt itself rather than a
                // new table.
                if(columnNamesInDt == string.Empty || groupByColumnNames == string.Empty)
                {
                    return dt;
                }
                else
                {
                    System.Data.DataTable ReturnedValue = dt.DefaultView.ToTable(true,groupByColumnNames);

                    // Names are split on commas without trimming, so "Grp, Qty" yields " Qty" with
                    // a leading space, which must then match a column name exactly.
                    string[] columnNamesAsArray = columnNamesInDt.Split(',');
                    for(int i = 0; i < columnNamesAsArray.Length; i++)
                    {
                        if(columnNamesAsArray[i] != groupByColumnNames)
                        {
                            // A column added by name alone is string-typed, so the computed
                            // aggregates are stored as text.
                            ReturnedValue.Columns.Add(columnNamesAsArray[i]);                   
                        }
                    } 

                    for(int i = 0; i < ReturnedValue.Rows.Count; i++)
                    {
                        for(int j = 0; j < columnNamesAsArray.Length; j++)
                        {
                            if(columnNamesAsArray[j] != groupByColumnNames)
                            {
                                // Single quotes in the group value are doubled so that a value
                                // like it's stays one string literal in the filter, which compares
                                // it as text against the group column.
                                ReturnedValue.Rows[i][columnNamesAsArray[j]] = dt.Compute(typeOfCalculation + 
                                    "(" + columnNamesAsArray[j] + ")", 
                                    groupByColumnNames + " = '" + 
                                    ReturnedValue.Rows[i][groupByColumnNames].ToString().Replace("'", "''") + "'");
                            }
                        }
                    }
                 
                    return ReturnedValue;
                }
            }

            /// <summary>
            /// Returns the height in centimetres as text, or an empty string when foot is 0, even
            /// if inch is not. Example: 5 and 10 give 70 inches, and 70 × 2.54 = 177.8, so "177.8
            /// cm". The decimal mark follows the current culture.
            /// </summary>
            public string fn_get_Centimeter_from_FootInch(int foot, int inch)
            {
                string strCentimeter = string.Empty;
                if (foot != 0)
                {
                    int footInches = 0;
                    int totalInches = 0;
                    footInches = foot * 12;
                    if (inch != 0)
                    {
                        totalInches = footInches + inch;
                        strCentimeter = Convert.ToString(totalInches * 2.54) + " cm";
                    }
                    else
                    {
                        strCentimeter = Convert.ToString(footInches * 2.54) + " cm";
                    }
                }
                return strCentimeter;
            }

            /// <summary>
            /// Returns a new table that holds each distinct combination of the named columns once.
            /// The rows are taken through dt's default view, so any sort or filter set on that view
            /// applies.
            /// </summary>
            public static System.Data.DataTable GetDistinctRecords(System.Data.DataTable dt, string[] Columns)
            {
                System.Data.DataTable dtDistinct = new System.Data.DataTable();
                dtDistinct = dt.DefaultView.ToTable(true, Columns);
                return dtDistinct;
            }

        /// <summary>
        /// Section names for the document. Members with StringValue carry a spaced label beside the
        /// identifier, and the others carry none. Because the enum is nested, it is referenced as
        /// CDADocCreation.CCD.
        /// </summary>
        public enum CCD
        {

            Medication, Results,
            [StringValue("Vital Sign")]
            VitalSign,
            Immunization,
            [StringValue("Problem List")]
            ProblemList,
            Allergy,
            [StringValue("Social History")]
            SocialHistory,
            [StringValue("Functional Status")]
            FunctionalStatus,
            [StringValue("Chief Complaint")]
            ChiefComplaint,
            [StringValue("Care Plan")]
            CarePlan,
            Procedures,
            [StringValue("Encounter Diagnosis")]
            EncounterDiagnosis,
            [StringValue("Clinical instructions")]
            ClinicalInstructions,
            [StringValue("Reason for Referral")]
            ReasonforReferral,
            [StringValue("Diagnostic Tests Pending")]
            DiagnosticTestsPending,
            [StringValue("Medications Administered")]
            MedicationsAdministered,
            [StringValue("Future Appointments")]
            FutureAppointments,
            [StringValue("Future Scheduled Tests")] 
            FutureScheduledTests,
            [StringValue("Patient Decision Aids")]
            PatientDecisionAids,
            [StringValue("Mental Status")]
            MentalStatus,
            Goals,
            [StringValue("Health Concerns")]
            HealthConcerns,
            [StringValue("Smoking Status and Tobacco Use")]
            SmokingStatusandTobaccoUse,
            [StringValue("Cognitive Status")]
            CognitiveStatus,
            UDI,
            Assessments,
            [StringValue("Plan of Treatment")]
            PlanofTreatment,
            [StringValue("Laboratory Tests")]
            LaboratoryTests,
            [StringValue("Diagnostic Imaging Report")]
            DiagnosticImagineReport,
            [StringValue("Health Observations")]
            HealthObservations,
            [StringValue("Clinical Notes")]
            ClinicalNotes,
            FreeTextAllergy, FreeTextMedication, FreeTextProblem,FreeTextImmunization,FreeTextLab,FreeTextPlan,FreeTextUDI,FreeTextDiagImagine,FreeTextProcedure
        }
    }
}
