/*
 * Declares the HL7 V3 value types that the CDA document classes hold, mapped to XML only through
 * XmlSerializer attributes: each class is an XmlType in the urn:hl7-org:v3 namespace, plain fields
 * become attributes, and XmlText fields carry element content. ANY is the common base, and the
 * others chain down from it (ST from ED, CE from CD, TS and PQ from QTY), so a field declared with
 * a base type can hold any descendant. Where one element can hold several kinds of child, an array
 * of a base type with several XmlElement attributes lets each item's runtime class choose its
 * element name. IVL_TS and IVL_PQ add a parallel enum array for names that share one class.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace CCD
{
    // HL7 V3 data types of the CDA R2 schema (datatypes-base_SDTC.xsd, datatypes.xsd), shaped as
    // xsd.exe makes them, with only the members this library uses. Every type that can stand where
    // a base type is declared is included on ANY, so the serializer writes and reads its xsi:type.
    [XmlType(Namespace = "urn:hl7-org:v3")]
    [XmlInclude(typeof(ED)), XmlInclude(typeof(ST)), XmlInclude(typeof(SC)), XmlInclude(typeof(II)), XmlInclude(typeof(URL)), XmlInclude(typeof(TEL))]
    [XmlInclude(typeof(CD)), XmlInclude(typeof(CE)), XmlInclude(typeof(CV)), XmlInclude(typeof(CO)), XmlInclude(typeof(CS)), XmlInclude(typeof(CR))]
    [XmlInclude(typeof(AD)), XmlInclude(typeof(EN)), XmlInclude(typeof(PN)), XmlInclude(typeof(ON)), XmlInclude(typeof(QTY)), XmlInclude(typeof(INT))]
    [XmlInclude(typeof(SXCM_INT)), XmlInclude(typeof(IVL_INT)), XmlInclude(typeof(PQ)), XmlInclude(typeof(SXCM_PQ)), XmlInclude(typeof(IVL_PQ)), XmlInclude(typeof(IVXB_PQ))]
    [XmlInclude(typeof(TS)), XmlInclude(typeof(IVXB_TS)), XmlInclude(typeof(SXCM_TS)), XmlInclude(typeof(IVL_TS)), XmlInclude(typeof(PIVL_TS))]
    public class ANY
    {
        /// <summary>
        /// A null string leaves the attribute out, so nullFlavor is written only when a value has
        /// been set; every subclass inherits it.
        /// </summary>
        [XmlAttribute] public string nullFlavor;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class ED : ANY
    {
        public TEL reference;
        /// <summary>
        /// XmlText on a string array: on write the items go out one after another as the element's
        /// text, and on read the element's text content lands here.
        /// </summary>
        [XmlText] public string[] Text;
    }

    /// <summary>
    /// ST and SC add no members; they exist as separate type names, so a field declared ST or SC,
    /// or an xsi:type on the wire, maps to them while keeping ED's reference and text.
    /// </summary>
    [XmlType(Namespace = "urn:hl7-org:v3")] public class ST : ED { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class SC : ST { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class CD : ANY
    {
        public ED originalText;
        /// <summary>
        /// Each item is written as its own qualifier element with no wrapping element, in array
        /// order; a null array writes none.
        /// </summary>
        [XmlElement("qualifier")] public CR[] qualifier;
        /// <summary>
        /// translation nests CD within CD, so a code can carry further codes of the same shape to
        /// any depth.
        /// </summary>
        [XmlElement("translation")] public CD[] translation;
        /// <summary>
        /// All four are plain strings: nothing checks that code belongs to codeSystem, and null
        /// ones are left out.
        /// </summary>
        [XmlAttribute] public string code;
        [XmlAttribute] public string codeSystem;
        [XmlAttribute] public string codeSystemName;
        [XmlAttribute] public string displayName;
    }

    /// <summary>
    /// CE, CV, CO and CS form a chain with no added members; each keeps CD's attributes and
    /// children, and the serializer tells them apart only by declared type or xsi:type.
    /// </summary>
    [XmlType(Namespace = "urn:hl7-org:v3")] public class CE : CD { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class CV : CE { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class CO : CV { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class CS : CV { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class CR : ANY
    {
        public CV name;
        public CD value;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class II : ANY
    {
        [XmlAttribute] public string root;
        /// <summary>
        /// root and extension are separate attributes; a null extension is omitted, so an id made
        /// of root alone is written with just a root attribute.
        /// </summary>
        [XmlAttribute] public string extension;
        [XmlAttribute] public string assigningAuthorityName;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class URL : ANY
    {
        [XmlAttribute] public string value;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class TEL : URL
    {
        /// <summary>
        /// A string array as an attribute is written as one space-separated list and split on
        /// whitespace when read, so use = { "HP", "WP" } gives use="HP WP".
        /// </summary>
        [XmlAttribute] public string[] use;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class AD : ANY
    {
        /// <summary>
        /// The element name of each item comes from its runtime class: an adxpcity item is written
        /// as city and an adxpstate item as state, and reading maps each element back to its class.
        /// Items keep array order on the wire. Every item must be one of the listed subclasses; a
        /// plain ADXP has no element name here and fails to serialize.
        /// </summary>
        [XmlElement("delimiter", typeof(adxpdelimiter)), XmlElement("country", typeof(adxpcountry)), XmlElement("state", typeof(adxpstate)), XmlElement("county", typeof(adxpcounty)), XmlElement("city", typeof(adxpcity)), XmlElement("postalCode", typeof(adxppostalCode)),
         XmlElement("streetAddressLine", typeof(adxpstreetAddressLine)), XmlElement("houseNumber", typeof(adxphouseNumber)), XmlElement("houseNumberNumeric", typeof(adxphouseNumberNumeric)), XmlElement("direction", typeof(adxpdirection)), XmlElement("streetName", typeof(adxpstreetName)), XmlElement("streetNameBase", typeof(adxpstreetNameBase)),
         XmlElement("streetNameType", typeof(adxpstreetNameType)), XmlElement("additionalLocator", typeof(adxpadditionalLocator)), XmlElement("unitID", typeof(adxpunitID)), XmlElement("unitType", typeof(adxpunitType)), XmlElement("careOf", typeof(adxpcareOf)), XmlElement("censusTract", typeof(adxpcensusTract)),
         XmlElement("deliveryAddressLine", typeof(adxpdeliveryAddressLine)), XmlElement("deliveryInstallationType", typeof(adxpdeliveryInstallationType)), XmlElement("deliveryInstallationArea", typeof(adxpdeliveryInstallationArea)), XmlElement("deliveryInstallationQualifier", typeof(adxpdeliveryInstallationQualifier)), XmlElement("deliveryMode", typeof(adxpdeliveryMode)), XmlElement("deliveryModeIdentifier", typeof(adxpdeliveryModeIdentifier)),
         XmlElement("buildingNumberSuffix", typeof(adxpbuildingNumberSuffix)), XmlElement("postBox", typeof(adxppostBox)), XmlElement("precinct", typeof(adxpprecinct))]
        public ADXP[] Items;
        [XmlAttribute] public string[] use;
    }

    /// <summary>
    /// ADXP adds nothing to ST; the subclasses below differ only in their type names, which is what
    /// lets the Items mapping above pick an element for each item.
    /// </summary>
    [XmlType(Namespace = "urn:hl7-org:v3")] public class ADXP : ST { }
    [XmlType("adxp.delimiter", Namespace = "urn:hl7-org:v3")] public class adxpdelimiter : ADXP { }
    [XmlType("adxp.country", Namespace = "urn:hl7-org:v3")] public class adxpcountry : ADXP { }
    [XmlType("adxp.state", Namespace = "urn:hl7-org:v3")] public class adxpstate : ADXP { }
    [XmlType("adxp.county", Namespace = "urn:hl7-org:v3")] public class adxpcounty : ADXP { }
    [XmlType("adxp.city", Namespace = "urn:hl7-org:v3")] public class adxpcity : ADXP { }
    [XmlType("adxp.postalCode", Namespace = "urn:hl7-org:v3")] public class adxppostalCode : ADXP { }
    [XmlType("adxp.streetAddressLine", Namespace = "urn:hl7-org:v3")] public class adxpstreetAddressLine : ADXP { }
    [XmlType("adxp.houseNumber", Namespace = "urn:hl7-org:v3")] public class adxphouseNumber : ADXP { }
    [XmlType("adxp.houseNumberNumeric", Namespace = "urn:hl7-org:v3")] public class adxphouseNumberNumeric : ADXP { }
    [XmlType("adxp.direction", Namespace = "urn:hl7-org:v3")] public class adxpdirection : ADXP { }
    [XmlType("adxp.streetName", Namespace = "urn:hl7-org:v3")] public class adxpstreetName : ADXP { }
    [XmlType("adxp.streetNameBase", Namespace = "urn:hl7-org:v3")] public class adxpstreetNameBase : ADXP { }
    [XmlType("adxp.streetNameType", Namespace = "urn:hl7-org:v3")] public class adxpstreetNameType : ADXP { }
    [XmlType("adxp.additionalLocator", Namespace = "urn:hl7-org:v3")] public class adxpadditionalLocator : ADXP { }
    [XmlType("adxp.unitID", Namespace = "urn:hl7-org:v3")] public class adxpunitID : ADXP { }
    [XmlType("adxp.unitType", Namespace = "urn:hl7-org:v3")] public class adxpunitType : ADXP { }
    [XmlType("adxp.careOf", Namespace = "urn:hl7-org:v3")] public class adxpcareOf : ADXP { }
    [XmlType("adxp.censusTract", Namespace = "urn:hl7-org:v3")] public class adxpcensusTract : ADXP { }
    [XmlType("adxp.deliveryAddressLine", Namespace = "urn:hl7-org:v3")] public class adxpdeliveryAddressLine : ADXP { }
    [XmlType("adxp.deliveryInstallationType", Namespace = "urn:hl7-org:v3")] public class adxpdeliveryInstallationType : ADXP { }
    [XmlType("adxp.deliveryInstallationArea", Namespace = "urn:hl7-org:v3")] public class adxpdeliveryInstallationArea : ADXP { }
    [XmlType("adxp.deliveryInstallationQualifier", Namespace = "urn:hl7-org:v3")] public class adxpdeliveryInstallationQualifier : ADXP { }
    [XmlType("adxp.deliveryMode", Namespace = "urn:hl7-org:v3")] public class adxpdeliveryMode : ADXP { }
    [XmlType("adxp.deliveryModeIdentifier", Namespace = "urn:hl7-org:v3")] public class adxpdeliveryModeIdentifier : ADXP { }
    [XmlType("adxp.buildingNumberSuffix", Namespace = "urn:hl7-org:v3")] public class adxpbuildingNumberSuffix : ADXP { }
    [XmlType("adxp.postBox", Namespace = "urn:hl7-org:v3")] public class adxppostBox : ADXP { }
    [XmlType("adxp.precinct", Namespace = "urn:hl7-org:v3")] public class adxpprecinct : ADXP { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class EN : ANY
    {
        /// <summary>
        /// As in AD, the runtime class picks family, given, prefix or suffix for each part, so {
        /// new engiven{...}, new enfamily{...} } is written as a given element followed by a family
        /// element.
        /// </summary>
        [XmlElement("family", typeof(enfamily)), XmlElement("given", typeof(engiven)), XmlElement("prefix", typeof(enprefix)), XmlElement("suffix", typeof(ensuffix))]
        public ENXP[] Items;
        /// <summary>
        /// Text outside any part element, such as a name held whole as one string, is read into and
        /// written from here.
        /// </summary>
        [XmlText] public string[] Text;
        [XmlAttribute] public string[] use;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")] public class PN : EN { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class ON : EN { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class ENXP : ST
    {
        [XmlAttribute] public string partType;
        /// <summary>
        /// qualifier is a space-separated list attribute in the same way as use.
        /// </summary>
        [XmlAttribute] public string[] qualifier;
    }

    [XmlType("en.family", Namespace = "urn:hl7-org:v3")] public class enfamily : ENXP { }
    [XmlType("en.given", Namespace = "urn:hl7-org:v3")] public class engiven : ENXP { }
    [XmlType("en.prefix", Namespace = "urn:hl7-org:v3")] public class enprefix : ENXP { }
    [XmlType("en.suffix", Namespace = "urn:hl7-org:v3")] public class ensuffix : ENXP { }

    /// <summary>
    /// QTY has no members; it is the common base that lets IVL_TS hold both TS and PQ items in one
    /// array.
    /// </summary>
    [XmlType(Namespace = "urn:hl7-org:v3")] public class QTY : ANY { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class INT : QTY
    {
        /// <summary>
        /// Kept as a string, so nothing parses or range-checks the number; whatever text is set is
        /// written as it stands.
        /// </summary>
        [XmlAttribute] public string value;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")] public class SXCM_INT : INT { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class IVL_INT : SXCM_INT { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class PQ : QTY
    {
        /// <summary>
        /// value and unit are separate strings; value="5" unit="mg" comes from setting both, and
        /// neither is parsed or converted.
        /// </summary>
        [XmlAttribute] public string value;
        [XmlAttribute] public string unit;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")] public class SXCM_PQ : PQ { }
    [XmlType(Namespace = "urn:hl7-org:v3")] public class IVXB_PQ : PQ { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class IVL_PQ : SXCM_PQ
    {
        /// <summary>
        /// low and high share IVXB_PQ, and center and width share PQ, so the runtime class cannot
        /// choose the element name; the serializer takes it from ItemsElementName at the same
        /// index. Example: Items = { IVXB_PQ{value="1"}, IVXB_PQ{value="2"} } with ItemsElementName
        /// = { low, high } writes &lt;low value="1"/&gt;&lt;high value="2"/&gt;.
        /// </summary>
        [XmlElement("low", typeof(IVXB_PQ)), XmlElement("high", typeof(IVXB_PQ)), XmlElement("center", typeof(PQ)), XmlElement("width", typeof(PQ)), XmlChoiceIdentifier("ItemsElementName")]
        public PQ[] Items;
        /// <summary>
        /// Needs one entry for each item in Items; reading fills it to match, and XmlIgnore keeps
        /// the array itself out of the XML.
        /// </summary>
        [XmlIgnore] public ItemsChoiceType3[] ItemsElementName;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class TS : QTY
    {
        /// <summary>
        /// The timestamp stays a string such as 20240630, and nothing converts it to or checks it
        /// as a date.
        /// </summary>
        [XmlAttribute] public string value;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")] public class IVXB_TS : TS { }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class SXCM_TS : TS
    {
        /// <summary>
        /// With DefaultValue(I) the serializer omits the attribute whenever the value is I, and the
        /// initializer makes a missing attribute read back as I, so only A, E, H or P ever appear.
        /// The @ is needed because operator is a C# keyword.
        /// </summary>
        [XmlAttribute("operator"), DefaultValue(SetOperator.I)] public SetOperator @operator = SetOperator.I;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class IVL_TS : SXCM_TS
    {
        /// <summary>
        /// Declared as QTY[] because width is a PQ while low, high and center are TS types;
        /// ItemsChoiceType2 names each item as in IVL_PQ, so two IVXB_TS items named { low, high }
        /// give the start and end bounds.
        /// </summary>
        [XmlElement("low", typeof(IVXB_TS)), XmlElement("high", typeof(IVXB_TS)), XmlElement("center", typeof(TS)), XmlElement("width", typeof(PQ)), XmlChoiceIdentifier("ItemsElementName")]
        public QTY[] Items;
        [XmlIgnore] public ItemsChoiceType2[] ItemsElementName;
    }

    [XmlType(Namespace = "urn:hl7-org:v3")]
    public class PIVL_TS : SXCM_TS
    {
        public IVL_TS phase;
        public PQ period;
        /// <summary>
        /// A bool attribute with neither DefaultValue nor a Specified companion, so
        /// institutionSpecified is written on every PIVL_TS, as "false" unless set; the
        /// XmlAttribute name, not the field name, fixes the spelling.
        /// </summary>
        [XmlAttribute("institutionSpecified")] public bool institutionSpecified1;
    }
}
