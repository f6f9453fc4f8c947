/*
 * Carries the settings for building one clinical document (connection string, mode, date range,
 * chart, patient and provider identifiers, source tables and a set of bool section flags) and
 * supplies helpers that turn plain strings into the CCD schema's address and name objects.
 * Settings arrive through one of four constructors or later through the property setters. Every
 * address helper passes through a CreateCoreAddress overload that builds the ADXP parts, then
 * wraps them in AD objects tagged with an address-use value. Every name helper passes through
 * CreateName or CreateNameWithQual, which fix the part order, then wraps the parts in PN or ON
 * objects. None of the helpers read the instance fields, so they can be called in any order on any
 * instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CCD;
using System.Net.Http;

namespace CCD
{
    public partial class CDADocCreation
    {
        /// <summary>
        /// Backing field for prt_ConnectionString. Every constructor assigns it, so it is the one
        /// setting each instance starts with.
        /// </summary>
        private string ConnString;
        /// <summary>
        /// Backing field for Prt_Mode, set only by the seven- and eight-parameter constructors.
        /// CreatePatientName compares its own Mode parameter, which hides this field inside that
        /// method, not this value.
        /// </summary>
        private string Mode;
        /// <summary>
        /// Backing field for Prt_Extension. No constructor sets it, so it stays null until a caller
        /// assigns the property.
        /// </summary>
        string ext;
        private string LexiConnString;
        /// <summary>
        /// Patient, provider and CPID values are plain pass-through properties over private fields
        /// declared further down. No constructor sets them, so they read null until assigned.
        /// </summary>
        public string Prt_PatientID { 
            get { return _PatientID;}
            set { _PatientID = value; }
        }
        public string Prt_ProviderID
        {
            get { return _ProviderID; }
            set { _ProviderID = value; }
        }
        public string Prt_CPID
        {
            get { return _CPID; }
            set { _CPID = value; }
        }
   
        public string prt_ConnectionString {
            get { return ConnString; }
            set { ConnString = value; }
        }
        public string Prt_Mode
        {
            get { return Mode; }
            set { Mode = value; }
        }
        public string Prt_Extension
        {
            get { return ext; }
            set { ext = value; }
        }
        /// <summary>
        /// Section switches. All start false, and only _IsNotes is set by a constructor (the
        /// four-parameter one), so any other section must be turned on through its Is... property
        /// after construction.
        /// </summary>
        bool _ReferalCCD = false;
        bool _Medication = false;
        bool _ProblemList = false;
        bool _VitalSign = false;
        bool _SocialHistory = false;
        bool _immunization = false;
        bool _Allergy = false;
        bool _Lab = false;
        bool _LabTest = false;
        bool _planofcare = false;
        bool _FunctionalStatus = false;
        bool _CognitiveStatus = false;
        bool _reasonforreferral = false;
        bool _procedures = false;
        bool _Encounter = false;
        bool _Instruction = false;
        bool _IsChiefComplaint = false;
        bool _DiagnosticTest = false;
        bool _MedAdminister = false;
        bool _FutureAppointment = false;
        bool _FutureScheduledTest = false;
        bool _PatDecAids = false;
        bool _MentalStatus = false;
        bool _Goals = false;
        bool _HealthConcerns = false;
        bool _IsUDI = false;
        bool _ISAssessment = false;
        bool _IsDiagImgReport = false;
        bool _IsNotes = false;
        /// <summary>
        /// Starts as an empty string, not null, so prt_CCDGeneratefrom reads empty on instances
        /// made by the one- or four-parameter constructors, which never set it.
        /// </summary>
        string _CCDGeneration = string.Empty;
        public bool ISReferalCCD
        {
            get { return _ReferalCCD; }
            set { _ReferalCCD = value; }
        }
        public bool IsSocialHistory {
            get { return _SocialHistory; }
            set { _SocialHistory = value; }
        }
        public bool IsMedication {
            get { return _Medication; }
            set { _Medication = value; }
        }
        public bool IsProblemList {
            get { return _ProblemList; }
            set { _ProblemList = value; }
        }
        public bool IsVitalSign {
            get { return _VitalSign; }
            set { _VitalSign = value; }
        }
        
        public bool IsImmunization
        {
            get { return _immunization; }
            set { _immunization = value; }
        }
        public bool IsAllergy
        {
            get { return _Allergy; }
            set { _Allergy = value; }
        }
        public bool IsFunctionalStatus
        {
            get { return _FunctionalStatus; }
            set { _FunctionalStatus = value; }
        }
        public bool IsCognitiveStatus {
            get { return _CognitiveStatus; }
            set { _CognitiveStatus = value; }
        }
        public bool IsPlanofCare
        {
            get { return _planofcare; }
            set { _planofcare = value; }
        }
        public bool IsReasonforReferral
        {
            get { return _reasonforreferral;}
            set { _reasonforreferral = value; }
        }
        public bool IsProcedures 
        {
            get { return _procedures; }
            set { _procedures = value; }
        }
        public bool IsLab
        {
            get { return _Lab; }
            set { _Lab = value; }
        }
        public bool IsLabTest {
            get { return _LabTest; }
            set { _LabTest = value; }
        }
        public bool IsDiagImgReport
        {
            get { return _IsDiagImgReport; }
            set { _IsDiagImgReport = value; }
        }
        
        public bool IsInstruction
        {
            get { return _Instruction; }
            set { _Instruction = value; }
        }
        public bool IsEncounter
        {
            get { return _Encounter; }
            set { _Encounter = value; }
        }
        public bool IsChiefComplaint
        {
            get { return _IsChiefComplaint; }
            set { _IsChiefComplaint = value; }
        }

        /// <summary>
        /// FromDate and ToDate wrap _frmdate and _todate. Unless a date-taking constructor or the
        /// setter runs, both hold default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public DateTime FromDate
        {
            get { return _frmdate; }
            set { _frmdate = value; }
        }
        public DateTime ToDate
        {
            get { return _todate; }
            set { _todate = value; }
        }
        public bool IsFutureAppointment
        {
            get { return _FutureAppointment; }
            set { _FutureAppointment = value; }
        }
        public bool IsFutureScheduledTest
        {
            get { return _FutureScheduledTest; }
            set { _FutureScheduledTest = value; }
        }
        public bool IsPatDecAids
        {
            get { return _PatDecAids; }
            set { _PatDecAids = value; }
        }
        public bool IsMedAdminister
        {
            get { return _MedAdminister; }
            set { _MedAdminister = value; }
        }
        public bool IsDiagnosticTest
        {
            get { return _DiagnosticTest; }
            set { _DiagnosticTest = value; }
        }
        public bool IsMentalStatus
        {
            get { return _MentalStatus; }
            set { _MentalStatus = value; }
        }
        public bool IsGoals{
            get { return _Goals; }
            set { _Goals = value; }
        }
        public bool IsHealthConcerns {
            get { return _HealthConcerns; }
            set { _HealthConcerns = value; }
        }
        public bool ISUDI
        {
            get { return _IsUDI; }
            set { _IsUDI = value; }
        }
        public bool IsAssessment
        {
            get { return _ISAssessment; }
            set { _ISAssessment = value; }
        }
        public bool IsClinicalNotes
        {
            get { return _IsNotes; }
            set { _IsNotes = value; }
        }
        /// <summary>
        /// Source tables handed in by the caller. Nothing in this class fills or reads them, and
        /// each is null until its property is set.
        /// </summary>
        private DataTable _portalprov;
        private DataTable _ProviderDT;
        private DataTable _OfficeProviderDT;
        private DataTable _HospitalDT;
        private DataTable _PatientDT;
        public DataTable PortalProv{
            get { return _portalprov; }
            set { _portalprov = value; }
        }
        public DataTable HospitalDT{
            get { return _HospitalDT; }
            set { _HospitalDT = value; }
        }
        public DataTable PatientDT{
            get { return _PatientDT; }
            set { _PatientDT = value; }
        }
        public DataTable ProviderDT{
            get { return _ProviderDT; }
            set { _ProviderDT = value; }
        }
        public DataTable OfficeProviderDT{
            get { return _OfficeProviderDT; }
            set { _OfficeProviderDT = value; }
        }
        private DateTime _frmdate;
        private DateTime _todate;

        /// <summary>
        /// Identifier and chart strings are kept as text and are null until set. Chart ID and chart
        /// date are also set by the seven- and eight-parameter constructors, and _MultipleChartID
        /// by the four-parameter one.
        /// </summary>
        private string _PatientID; 
        private string _ProviderID;
        private string _CPID;
        private string _SelectedCheckboxList; 
        private string _ChartID; 
        private string _ChartDate;
        private string _MultipleChartID;        
        private string _CreatedBy; 


        public string SelectedCheckboxList
        {
            get { return _SelectedCheckboxList; }
            set { _SelectedCheckboxList = value; }
        }

        public string prt_CCDGeneratefrom
        {
            get { return _CCDGeneration; }
            set { _CCDGeneration = value; }
        }
        public string prt_ChartID
        {
            get { return _ChartID; }
            set { _ChartID = value; }
        }
        public string prt_ChartDate
        {
            get { return _ChartDate; }
            set { _ChartDate = value; }
        }
        public string prt_CreatedBy
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; }
        }
        public string prt_MultipleChartID
        {
            get { return _MultipleChartID; }
            set { _MultipleChartID = value; }
        }

        /// <summary>
        /// Gets a data table name dtcnt
        /// </summary>
        DataTable dtcnt = new DataTable();
        string Aug2015 = "2015-08-01";
        string June2014 = "2014-06-09";
       
        /// <summary>
        /// Minimal constructor: only the connection string is stored. Mode, dates, chart values and
        /// all section flags keep their defaults.
        /// </summary>
        public CDADocCreation(string ConnectionString)
        {
            
            prt_ConnectionString = ConnectionString;
        }
        /// <summary>
        /// Stores the connection string, the clinical-notes flag and the multiple-chart value. Mode
        /// and chart ID stay null, and both dates stay DateTime.MinValue.
        /// </summary>
        public CDADocCreation(string ConnectionString, string LexiConnectionString, bool isNotes, string MultipleChartID)
        {
            prt_ConnectionString = ConnectionString;
            IsClinicalNotes = isNotes;
            prt_MultipleChartID = MultipleChartID;
            
        }

        /// <summary>
        /// Full setup for a date-bounded build. If either date string fails to parse, construction
        /// fails with an exception and no instance is returned.
        /// </summary>
        public CDADocCreation(string ConnectionString, string Mode, string CCDGenFrom, string FromDate, string ToDate, string ChartID, string ChartDate)
        {       
            prt_ConnectionString = ConnectionString;
            Prt_Mode = Mode;
            prt_CCDGeneratefrom = CCDGenFrom;
            // Convert.ToDateTime parses with the current culture, so the same day-and-month text
            // can give different dates on machines with different culture settings. A null string
            // gives DateTime.MinValue and an unparsable one throws FormatException. Nothing checks
            // that FromDate comes before ToDate.
            this.FromDate = Convert.ToDateTime(FromDate);
            this.ToDate = Convert.ToDateTime(ToDate);
            prt_ChartID = ChartID;
            prt_ChartDate = ChartDate;
            

        }

        /// <summary>
        /// Sets the same fields in the same way as the seven-parameter constructor, so the same
        /// parsing rules and exceptions apply to FromDate and ToDate.
        /// </summary>
        public CDADocCreation(string ConnectionString, string LexiConnectionString, string Mode, string CCDGenFrom, string FromDate, string ToDate, string ChartID, string ChartDate)
        {
            prt_ConnectionString = ConnectionString;
            Prt_Mode = Mode;
            prt_CCDGeneratefrom = CCDGenFrom;
            this.FromDate = Convert.ToDateTime(FromDate);
            this.ToDate = Convert.ToDateTime(ToDate);
            prt_ChartID = ChartID;
            prt_ChartDate = ChartDate;
 
        }
        /// <summary>
        /// Builds the ADXP parts of a simple address. Street, city, state and postal code each
        /// become one part that carries the value, or carries nullFlavor UNK and no text when the
        /// value is null or empty. These four parts are therefore always present, in that order.
        /// The country part is added fifth only when a country is given.
        /// </summary>
        public ADXP[] CreateCoreAddress(string strAddressLine, string strCity, string strState, string strPostCode, string strCountry)
        {

            global::CCD.adxpstreetAddressLine obj = new global::CCD.adxpstreetAddressLine();
            global::CCD.adxpcity objcity = new global::CCD.adxpcity();
            global::CCD.adxpstate objstate = new global::CCD.adxpstate();
            global::CCD.adxppostalCode objpost = new global::CCD.adxppostalCode();
            global::CCD.adxpcountry objcountry = new global::CCD.adxpcountry();
            global::CCD.adxpcounty objcounty = new global::CCD.adxpcounty();
            // Only the street line is trimmed, and only at its end. A street value made only of
            // spaces is not empty, so it passes the check and becomes a part whose text is an
            // empty string.
            if (!string.IsNullOrEmpty (strAddressLine)){obj.Text = new string[] { strAddressLine.TrimEnd() } ;}else{obj.nullFlavor = "UNK";}
            if (!string.IsNullOrEmpty(strCity)) { objcity.Text = new string[] {strCity}; } else { objcity.nullFlavor = "UNK"; }
            if (!string.IsNullOrEmpty(strState)) { objstate.Text = new string[] { strState }; } else { objstate.nullFlavor = "UNK"; }
            if (!string.IsNullOrEmpty(strPostCode)) { objpost.Text = new string[] { strPostCode }; } else { objpost.nullFlavor = "UNK"; }
            if (!string.IsNullOrEmpty(strCountry)) { objcountry.Text = new string[] { strCountry }; } else { objcountry.nullFlavor = "UNK"; }
            ADXP[] ADXPObj = null;
            // Example: street "X ", city "C", empty state, postal "P" and empty country give four
            // parts: street X, city C, state UNK and postal P. The same call with country "US"
            // gives five parts, the fifth holding US.
            if (string.IsNullOrEmpty(strCountry))
            {
            ADXPObj = new ADXP[] { obj,objcity, objstate, objpost };
            }else{
                 ADXPObj = new ADXP[] { obj, objcity, objstate, objpost, objcountry};
            }        
            

            return ADXPObj;
        }
     
        /// <summary>
        /// Wraps the simple address parts in a one-element AD array. Use holds the enum member's
        /// name from ToString, so renaming a CCDCDAAddressType member changes the emitted use
        /// value.
        /// </summary>
        public AD[] CreateAddress(string strAddressLine, string strCity, string strState, string strPostCode, string strCountry, CDACommon.CCDCDAAddressType objCCDCDAAddressType)
        {
            ADXP[] ADXPObj = new ADXP[6];
             ADXPObj = CreateCoreAddress(strAddressLine, strCity, strState, strPostCode, strCountry);
            AD[] ADObj = new AD[1];
            ADObj[0] = new AD();
            ADObj[0].use = new string[] { objCCDCDAAddressType.ToString() };
            ADObj[0].Items = ADXPObj;

            return ADObj;

          
        }
        /// <summary>
        /// Returns an AD array of length i + 1 in which only the last slot is filled and earlier
        /// slots are null. The use array is also length i + 1 with only its last entry set.
        /// Example: i = 2 gives [null, null, address] with use [null, null, type name]. Each call
        /// builds a fresh array, so results from separate calls are not joined here.
        /// </summary>
        public AD[] CreateMultiAddress(string strAddressLine, string strCity, string strState, string strPostCode, string strCountry, CDACommon.CCDCDAAddressType objCCDCDAAddressType, int i)
        {
            ADXP[] ADXPObj = new ADXP[6];
            ADXPObj = CreateCoreAddress(strAddressLine, strCity, strState, strPostCode, strCountry);
            // i must be zero or more. With i = -1 the array has length zero, and writing slot -1
            // throws IndexOutOfRangeException.
            AD[] ADObj = new AD[i+1];
            ADObj[i] = new AD();
            string[] UseList = new string[i + 1];
            UseList[i] = objCCDCDAAddressType.ToString();
            ADObj[i].use = UseList;
            ADObj[i].Items = ADXPObj;

            return ADObj;


        }
        /// <summary>
        /// Same as CreateAddress but returns the single AD itself instead of a one-element array.
        /// </summary>
        public AD CreateAddresswithoutarray(string strAddressLine, string strCity, string strState, string strPostCode, string strCountry, CDACommon.CCDCDAAddressType objCCDCDAAddressType)
        {
            ADXP[] ADXPObj = new ADXP[6];
            ADXPObj = CreateCoreAddress(strAddressLine, strCity, strState, strPostCode, strCountry);
            AD ADObj =new AD();
            ADObj.use = new string[] { objCCDCDAAddressType.ToString() };
            ADObj.Items = ADXPObj;

            return ADObj;


        }
        /// <summary>
        /// Builds all 27 address parts with no empty check. Every part gets a one-entry Text array
        /// holding the argument exactly as passed, null or empty included, and no nullFlavor is
        /// set, unlike the five-argument overload.
        /// </summary>
        public ADXP[] CreateCoreAddress(string strAddressLine, string strCity, string strState, string strPostCode, string strCountry,
            string strCounty, string strDelimiter, string strHouseNumber, string strHouseNumberNumeric, string strDirection,
            string strStreetName, string strStreetNameBase, string strStreetNameType, string strAdditionalLocator, string strUnitID,
            string strUnitType, string strCareOf, string strCensusTract, string strDeliveryAddressLine, string strDeliveryInstallationType,
            string strDeliveryInstallationArea, string strDeliveryInstallationQualifier, string strDeliveryMode, string strDeliveryModeIdentifier,
            string strBuildingNumberSuffix, string strPostBox, string strPrecinct)
        {

            global::CCD.adxpstreetAddressLine obj = new global::CCD.adxpstreetAddressLine();
            global::CCD.adxpcity objcity = new global::CCD.adxpcity();
            global::CCD.adxpstate objstate = new global::CCD.adxpstate();
            global::CCD.adxppostalCode objpost = new global::CCD.adxppostalCode();
            global::CCD.adxpcountry objcountry = new global::CCD.adxpcountry();
            global::CCD.adxpcounty objcounty = new global::CCD.adxpcounty();

            global::CCD.adxpdelimiter objdelimiter = new global::CCD.adxpdelimiter();
            global::CCD.adxphouseNumber objhouseno = new global::CCD.adxphouseNumber();
            global::CCD.adxphouseNumberNumeric objhousenumeric = new global::CCD.adxphouseNumberNumeric();
            global::CCD.adxpdirection objdirection = new global::CCD.adxpdirection();
            global::CCD.adxpstreetName objstreetname = new global::CCD.adxpstreetName();
            global::CCD.adxpstreetNameBase objstreetbase = new global::CCD.adxpstreetNameBase();
            global::CCD.adxpstreetNameType objstreettype = new global::CCD.adxpstreetNameType();
            global::CCD.adxpadditionalLocator objadditionallocator = new global::CCD.adxpadditionalLocator();
            global::CCD.adxpunitID objunitid = new global::CCD.adxpunitID();
            global::CCD.adxpunitType objtype = new global::CCD.adxpunitType();
            global::CCD.adxpcareOf objcareof = new global::CCD.adxpcareOf();
            global::CCD.adxpcensusTract objcensustract = new global::CCD.adxpcensusTract();
            global::CCD.adxpdeliveryAddressLine objdeliveryaddressline = new global::CCD.adxpdeliveryAddressLine();
            global::CCD.adxpdeliveryInstallationType objinsttype = new global::CCD.adxpdeliveryInstallationType();
            global::CCD.adxpdeliveryInstallationArea objinstallarea = new global::CCD.adxpdeliveryInstallationArea();
            global::CCD.adxpdeliveryInstallationQualifier objinstallquali = new global::CCD.adxpdeliveryInstallationQualifier();
            global::CCD.adxpdeliveryMode objdeliverymode = new global::CCD.adxpdeliveryMode();
            global::CCD.adxpdeliveryModeIdentifier objdeliverymodeidentifier = new global::CCD.adxpdeliveryModeIdentifier();
            global::CCD.adxpbuildingNumberSuffix objbsuffix = new global::CCD.adxpbuildingNumberSuffix();
            global::CCD.adxppostBox objpostbox = new global::CCD.adxppostBox();
            global::CCD.adxpprecinct objprecinct = new global::CCD.adxpprecinct();

            // The street line is not trimmed here, unlike in the five-argument overload.
            obj.Text = new string[] { strAddressLine };
            objcity.Text = new string[] { strCity };
            objstate.Text = new string[] { strState };
            objpost.Text = new string[] { strPostCode };
            objcountry.Text = new string[] { strCountry };
            objcounty.Text = new string[] { strCounty };
            
            objdelimiter.Text = new string[] { strDelimiter };
            objhouseno.Text = new string[] { strHouseNumber };
            objhousenumeric.Text = new string[] { strHouseNumberNumeric };
            objdirection.Text = new string[] { strDirection };
            objstreetname.Text = new string[] { strStreetName };
            objstreetbase.Text = new string[] { strStreetNameBase };
            objstreettype.Text = new string[] { strStreetNameType };
            objadditionallocator.Text = new string[] { strAdditionalLocator };
            objunitid.Text = new string[] { strUnitID };
            objtype.Text = new string[] { strUnitType };
            objcareof.Text = new string[] { strCareOf };
            objcensustract.Text = new string[] { strCensusTract };
            objdeliveryaddressline.Text = new string[] { strDeliveryAddressLine };
            objinsttype.Text = new string[] { strDeliveryInstallationType };
            objinstallarea.Text = new string[] { strDeliveryInstallationArea };
            objinstallquali.Text = new string[] { strDeliveryInstallationQualifier };
            objdeliverymode.Text = new string[] { strDeliveryMode };
            objdeliverymodeidentifier.Text = new string[] { strDeliveryModeIdentifier };
            objbsuffix.Text = new string[] { strBuildingNumberSuffix };
            objpostbox.Text = new string[] { strPostBox };
            objprecinct.Text = new string[] { strPrecinct };

            // Fixed order: the six basic parts (street, city, state, postal code, country, county)
            // come first, then the detailed parts in parameter order, so the array always has 27
            // entries.
            ADXP[] ADXPObj = new ADXP[] { obj, objcity, objstate, objpost, objcountry, objcounty
            , objdelimiter, objhouseno, objhousenumeric, objdirection, objstreetname, objstreetbase, objstreettype, objadditionallocator, 
            objunitid, objtype , objcareof, objcensustract, objdeliveryaddressline, objinsttype , objinstallarea, objinstallquali, 
            objdeliverymode, objdeliverymodeidentifier, objbsuffix, objpostbox, objprecinct };

            return ADXPObj;
        }
        /// <summary>
        /// Wraps the 27 parts in a one-element AD array with the enum name as its use, as the
        /// five-argument CreateAddress does.
        /// </summary>
        public AD[] CreateAddress(string strAddressLine, string strCity, string strState, string strPostCode, string strCountry,
            string strCounty, string strDelimiter, string strHouseNumber, string strHouseNumberNumeric, string strDirection,
            string strStreetName, string strStreetNameBase, string strStreetNameType, string strAdditionalLocator, string strUnitID,
            string strUnitType, string strCareOf, string strCensusTract, string strDeliveryAddressLine, string strDeliveryInstallationType,
            string strDeliveryInstallationArea, string strDeliveryInstallationQualifier, string strDeliveryMode, string strDeliveryModeIdentifier,
            string strBuildingNumberSuffix, string strPostBox, string strPrecinct,CDACommon.CCDCDAAddressType objCCDCDAAddressType)
        {
            ADXP[] ADXPObj = new ADXP[27];
            ADXPObj = CreateCoreAddress(strAddressLine, strCity, strState, strPostCode, strCountry,
            strCounty, strDelimiter, strHouseNumber, strHouseNumberNumeric, strDirection,
             strStreetName, strStreetNameBase, strStreetNameType, strAdditionalLocator, strUnitID,
            strUnitType, strCareOf, strCensusTract, strDeliveryAddressLine, strDeliveryInstallationType,
            strDeliveryInstallationArea, strDeliveryInstallationQualifier, strDeliveryMode, strDeliveryModeIdentifier,
            strBuildingNumberSuffix, strPostBox, strPrecinct);
            AD[] ADObj = new AD[1];
            ADObj[0] = new AD();
            ADObj[0].use = new string[] { objCCDCDAAddressType.ToString() };
            ADObj[0].Items = ADXPObj;

            return ADObj;
            
           
        }

        /// <summary>
        /// Builds the name parts for one person or organization name. Suffix, prefix, given, middle
        /// and family each yield a part only when the value is non-empty. A suffix or prefix also
        /// gets its matching sc... code as partType when that code is non-empty. The middle name is
        /// emitted as a second given part. A fixed table of presence combinations then sets the
        /// output order, and any combination the table does not list gives null.
        /// </summary>
        public ENXP[] CreateName(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily, string sMiddle)
        {

            // Each one-slot holder stays null unless its value is non-empty, and that null is the
            // presence test used later when Text is attached.
            string[] suffixText = new string[1];
            ensuffix objxmlsuffix = null;
            if (!string.IsNullOrEmpty(sSuffix))
            {
                objxmlsuffix = new ensuffix();
                suffixText[0] = sSuffix;
                // Without a code, the suffix part carries text only and no partType.
                if (!string.IsNullOrEmpty(scSuffix)) objxmlsuffix.partType = scSuffix;
            }


            string[] prefixText = new string[1];
            enprefix objxmlprx = null;
            if (!string.IsNullOrEmpty(sPrefix))
            {
                prefixText[0] = sPrefix;
                objxmlprx = new enprefix();
                if (!string.IsNullOrEmpty(scPrefix)) objxmlprx.partType = scPrefix;
            }

            // The given holder has two slots but only the first is filled, so the given part's
            // Text always carries a trailing null entry.
            string[] givenText = new string[2];
            engiven objxmlgvlst1 = null; engiven objxmlgvlst2 = null;
            if (!string.IsNullOrEmpty(sGiven))
            {
                objxmlgvlst1 = new engiven();
                givenText[0] = sGiven;
            }


            string[] middleText = new string[1];
            if (!string.IsNullOrEmpty(sMiddle))
            {
                // The middle name uses the given-name element type, so in the output it reads as a
                // second given part placed after the family part.
                objxmlgvlst2 = new engiven();
                middleText[0] = sMiddle;
            }


            string[] familyText = new string[1];
            enfamily objxmlfmlst = null;
            if (!string.IsNullOrEmpty(sFamily))
            {
                 objxmlfmlst = new enfamily();
                familyText[0] = sFamily;
            }
            // Each holder's first slot is non-null exactly when its part object was created above,
            // so these assignments never reach a null part.
            if (suffixText[0] != null) objxmlsuffix.Text = suffixText;
            if (prefixText[0] != null) objxmlprx.Text = prefixText;
            if (givenText[0] != null) objxmlgvlst1.Text = givenText;
            if (middleText[0] != null) objxmlgvlst2.Text = middleText;
            if (familyText[0] != null) objxmlfmlst.Text = familyText;

            // When present, parts come in this order: suffix, prefix, given, family, middle. Every
            // branch that includes the middle part also needs a given part, so a middle name
            // without a given name never reaches the output. Example: prefix "Dr", given "G" and
            // family "F", with no suffix or middle, match the prefix-given-family branch and
            // return [prefix, given, family]. A prefix plus a given name with no family matches no
            // branch and returns null.
            ENXP[] ENXPObjArr = null;
            if (objxmlsuffix != null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlprx, objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix != null && objxmlprx == null && objxmlgvlst1 == null && objxmlfmlst == null)
                ENXPObjArr = new ENXP[] { objxmlsuffix };
            else if (objxmlsuffix == null && objxmlprx != null && objxmlgvlst1 == null && objxmlfmlst == null)
                ENXPObjArr = new ENXP[] { objxmlprx };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst == null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1, objxmlgvlst2 };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 == null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlfmlst };
            else if (objxmlsuffix != null && objxmlprx != null && objxmlgvlst1 == null && objxmlfmlst == null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlprx };
            else if (objxmlsuffix != null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix != null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix == null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlprx, objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix == null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlprx, objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix != null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 == null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlprx, objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst == null && objxmlgvlst2 == null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1 };

            // Null when no branch matched or every value was empty. The wrappers below pass this
            // result straight into Items.
            return ENXPObjArr;

        }

        /// <summary>
        /// Uses the same part building and ordering table as CreateName, except that a present
        /// given part also gets a qualifier array holding Qual. A null Qual still yields a
        /// one-entry array containing null.
        /// </summary>
        public ENXP[] CreateNameWithQual(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily, string sMiddle,string Qual)
        {

            string[] suffixText = new string[1];
            ensuffix objxmlsuffix = null;
            if (!string.IsNullOrEmpty(sSuffix))
            {
                objxmlsuffix = new ensuffix();
                suffixText[0] = sSuffix;
                if (!string.IsNullOrEmpty(scSuffix)) objxmlsuffix.partType = scSuffix;
            }
            
           
            string[] prefixText = new string[1];
            enprefix objxmlprx = null;
            if (!string.IsNullOrEmpty(sPrefix))
            {
                prefixText[0] = sPrefix;
                objxmlprx = new enprefix();
                if (!string.IsNullOrEmpty(scPrefix)) objxmlprx.partType = scPrefix;
            }


            string[] givenText = new string[2];
            engiven objxmlgvlst1 = null;
            if (!string.IsNullOrEmpty(sGiven))
            {   
                objxmlgvlst1 = new engiven();         
               givenText[0] = sGiven;
            }
            
            string[] middleText = new string[1];
            engiven objxmlgvlst2 = null;
            if (!string.IsNullOrEmpty(sMiddle))
            {
                objxmlgvlst2 = new engiven();                 
                middleText[0] = sMiddle;
            }


            string[] familyText = new string[1];
            enfamily objxmlfmlst = null ;
            if (!string.IsNullOrEmpty(sFamily))
            {
                objxmlfmlst = new enfamily();
                familyText[0] = sFamily;
                
                
            }

            if (objxmlsuffix != null) objxmlsuffix.Text = suffixText;
            if (objxmlprx != null) objxmlprx.Text = prefixText;
            // The qualifier goes on the given part only. The middle, family, prefix and suffix
            // parts are left unqualified.
            if (givenText[0] != null) {
                objxmlgvlst1.Text = givenText;
                objxmlgvlst1.qualifier = new string[] { Qual };
            }
            if (objxmlgvlst2 != null) objxmlgvlst2.Text = middleText;
            if (objxmlfmlst != null) objxmlfmlst.Text = familyText;
            ENXP[] ENXPObjArr = null;
            // Lists the same presence combinations as CreateName in a different sequence and gives
            // the same order for each. Unmatched combinations again return null.
            if (objxmlsuffix != null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlprx, objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix != null && objxmlprx == null && objxmlgvlst1 == null && objxmlfmlst == null)
                ENXPObjArr = new ENXP[] { objxmlsuffix };
            else if (objxmlsuffix == null && objxmlprx != null && objxmlgvlst1 == null && objxmlfmlst == null)
                ENXPObjArr = new ENXP[] { objxmlprx };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst == null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1, objxmlgvlst2 };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 == null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlfmlst };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix == null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlprx, objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix != null && objxmlprx != null && objxmlgvlst1 == null && objxmlfmlst == null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlprx };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix != null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 != null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlgvlst1, objxmlfmlst, objxmlgvlst2 };
            else if (objxmlsuffix == null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlprx, objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix != null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst != null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix != null && objxmlprx != null && objxmlgvlst1 != null && objxmlfmlst != null && objxmlgvlst2 == null)
                ENXPObjArr = new ENXP[] { objxmlsuffix, objxmlprx, objxmlgvlst1, objxmlfmlst };
            else if (objxmlsuffix == null && objxmlprx == null && objxmlgvlst1 != null && objxmlfmlst == null && objxmlgvlst2 == null)
                ENXPObjArr = new ENXP[] { objxmlgvlst1 };
            
            

            return ENXPObjArr ;
        }


        /// <summary>
        /// Builds one PN per row of dtPrescriber. In Clinical mode, each row's Prov_Name goes into
        /// the prefix slot while the given and family arguments stay as passed. In any other mode,
        /// ProviderFirstName and ProviderLastName replace the given and family arguments and the
        /// prefix argument stays. Example: two rows in a non-Clinical mode give two PN entries,
        /// each holding that row's first and last name.
        /// </summary>
        public PN[] CreatePatientName(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily, string sUse,DataTable dtPrescriber,string Mode)
        {
            string[] useList = null;
            if (!string.IsNullOrEmpty(sUse))
            {
               useList = new string[] { sUse };
                
            }

            PN[] PNObj =null;
            // A null table, or one with no rows, gives null rather than an empty array.
            if (dtPrescriber != null)
            {
                if (dtPrescriber.Rows.Count > 0)
                {
                    PNObj = new PN[dtPrescriber.Rows.Count];
                    for (int i = 0; i < dtPrescriber.Rows.Count; i++)
                    {
                        PNObj[i] = new PN();
                        // Mode is matched against the enum member's name with ordinary string
                        // equality, so it must equal the text of CDACommon.XMLType.Clinical
                        // exactly, case included.
                        if (Mode == CDACommon.XMLType.Clinical.ToString())
                        {
                            // Cells are read with ToString, so a DBNull cell becomes an empty
                            // string and CreateName then leaves that part out. A missing column
                            // throws ArgumentException.
                            sPrefix = dtPrescriber.Rows[i]["Prov_Name"].ToString();
                        }
                        else
                        {
                            sGiven = dtPrescriber.Rows[i]["ProviderFirstName"].ToString();
                            sFamily = dtPrescriber.Rows[i]["ProviderLastName"].ToString();
                        }
                        PNObj[i].Items = CreateName(scSuffix, scPrefix, sSuffix, sPrefix, sGiven, sFamily, string.Empty);
                        // All entries share one use array instance, so changing an element of it
                        // on one PN changes it on every PN.
                        if (useList != null) PNObj[i].use = useList;
                    }
                }
            }
            return PNObj;
        }
        /// <summary>
        /// Always returns a one-element array, even when every name value is empty. In that case
        /// its Items is null because CreateName matched nothing.
        /// </summary>
        public PN[] CreatePatientName(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily, string sUse,string SMiddle)
        {
            string[] useList = null;
            if (!string.IsNullOrEmpty(sUse))
            {
                useList = new string[] { sUse };

            }

            PN[] PNObj = new PN[1];
           
                PNObj[0] = new PN();
                PNObj[0].Items = CreateName(scSuffix, scPrefix, sSuffix, sPrefix, sGiven, sFamily,SMiddle);
                if (useList != null) PNObj[0].use = useList;
            
            return PNObj;
        }
        /// <summary>
        /// Returns two slots. Slot 0 holds the current name. Slot 1 holds the previous name when
        /// PrevName is non-empty and is null otherwise.
        /// </summary>
        public PN[] CreatePatientPREVName(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily, string sUse, string SMiddle,string PrevName)
        {

            string[] useList = null;
            string[] prevNameUseList = null;
            if (!string.IsNullOrEmpty(sUse))
            {
                useList = new string[] { sUse };
            }

            
            PN[] PNObj = new PN[2];

            PNObj[0] = new PN();
            PNObj[0].Items = CreateName(scSuffix, scPrefix, sSuffix, sPrefix, sGiven, sFamily, SMiddle);
            if (!string.IsNullOrEmpty(PrevName))
            {
                PNObj[1] = new PN();
                // The previous name reuses suffix, prefix, family and middle from the current name
                // but puts PrevName in the given slot, qualified BR through CreateNameWithQual.
                PNObj[1].Items = CreateNameWithQual(scSuffix, scPrefix, sSuffix, sPrefix, PrevName, sFamily, SMiddle,"BR");
                prevNameUseList = new string[] { "L" };
                // The L use on the previous name is set only when sUse is non-empty. With an empty
                // sUse, neither name gets a use.
                if (useList != null) { PNObj[1].use = prevNameUseList; }
            }
            if (useList != null)
            {
                PNObj[0].use = useList;
                if (!string.IsNullOrEmpty(PrevName))
                {
                    PNObj[1].use = prevNameUseList;
                }
            }

            return PNObj;
        }
       

        /// <summary>
        /// Organization names reuse the person name parts; no middle name is passed.
        /// </summary>
        public ON[] CreateOrganizationName(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily)
        {
            // Always one ON entry. Its Items is null when the supplied combination of parts
            // matches nothing in CreateName.
            ON[] ONObj = new ON[1];
            ONObj[0] = new ON();
            ONObj[0].Items = CreateName(scSuffix, scPrefix, sSuffix, sPrefix, sGiven, sFamily, string.Empty);

            return ONObj;
 
        }

        /// <summary>
        /// Returns the ON itself instead of a one-element array and is otherwise the same as
        /// CreateOrganizationName.
        /// </summary>
        public ON CreateOrganizationNameWithoutArray(string scSuffix, string scPrefix, string sSuffix, string sPrefix, string sGiven, string sFamily)
        {
            ON ONObj = new ON();
            ONObj.Items = CreateName(scSuffix, scPrefix, sSuffix, sPrefix, sGiven, sFamily, string.Empty);

            return ONObj;

        }

    }
}
