/*
 * Maps the HL7 v3 narrative text of a section onto classes that XmlSerializer reads and writes. A
 * StrucDocText holds paragraphs, content and tables, a table holds header and body rows, and each
 * row holds td or th cells with their text. Every type carries a schema type name in the
 * urn:hl7-org:v3 namespace. Where an object array lists several XmlElement choices, the runtime
 * type of each item decides which element name is written.
 */
using System.Xml.Serialization;

namespace CCD
{
    // The CDA narrative block (NarrativeBlock.xsd), shaped as xsd.exe makes it, with only the
    // members this library uses. Mixed content keeps its text in Text and its elements in Items.
    [XmlType("StrucDoc.Text", Namespace = "urn:hl7-org:v3")]
    public class StrucDocText
    {
        /// <summary>
        /// When read, each child element becomes an object of the class mapped to its name, so code
        /// walking Items must test the type of every item.
        /// </summary>
        [XmlElement("content", typeof(StrucDocContent)), XmlElement("paragraph", typeof(StrucDocParagraph)), XmlElement("table", typeof(StrucDocTable))] public object[] Items;
        /// <summary>
        /// XmlText on a string array collects the text runs between child elements here, apart from
        /// Items, so the order of text relative to elements is not kept.
        /// </summary>
        [XmlText] public string[] Text;
    }

    [XmlType("StrucDoc.Table", Namespace = "urn:hl7-org:v3")]
    public class StrucDocTable
    {
        public StrucDocCaption caption;
        /// <summary>
        /// Both col and colgroup elements land in this one array, each written with the name that
        /// matches its class.
        /// </summary>
        [XmlElement("col", typeof(StrucDocCol)), XmlElement("colgroup", typeof(StrucDocColgroup))] public object[] Items;
        public StrucDocThead thead;
        public StrucDocTfoot tfoot;
        /// <summary>
        /// Without an array wrapper attribute, each tbody is written as a sibling element, so a
        /// table can hold several bodies.
        /// </summary>
        [XmlElement("tbody")] public StrucDocTbody[] tbody;
        [XmlAttribute] public string ID;
        [XmlAttribute] public string language;
        [XmlAttribute] public string styleCode;
        [XmlAttribute] public string summary;
        [XmlAttribute] public string width;
        [XmlAttribute] public string border;
        [XmlAttribute] public string cellspacing;
        [XmlAttribute] public string cellpadding;
    }

    [XmlType("StrucDoc.Thead", Namespace = "urn:hl7-org:v3")]
    public class StrucDocThead
    {
        [XmlElement("tr")] public StrucDocTr[] tr;
    }

    [XmlType("StrucDoc.Tbody", Namespace = "urn:hl7-org:v3")]
    public class StrucDocTbody
    {
        [XmlElement("tr")] public StrucDocTr[] tr;
    }

    [XmlType("StrucDoc.Tr", Namespace = "urn:hl7-org:v3")]
    public class StrucDocTr
    {
        /// <summary>
        /// A row can mix td and th cells in one array, so readers must check each item's type.
        /// </summary>
        [XmlElement("td", typeof(StrucDocTd)), XmlElement("th", typeof(StrucDocTh))] public object[] Items;
    }

    [XmlType("StrucDoc.Td", Namespace = "urn:hl7-org:v3")]
    public class StrucDocTd
    {
        [XmlText] public string[] Text;
        [XmlAttribute] public string ID;
    }

    [XmlType("StrucDoc.Th", Namespace = "urn:hl7-org:v3")]
    public class StrucDocTh
    {
        [XmlText] public string[] Text;
    }

    [XmlType("StrucDoc.Content", Namespace = "urn:hl7-org:v3")]
    public class StrucDocContent
    {
        [XmlText] public string[] Text;
    }

    [XmlType("StrucDoc.Paragraph", Namespace = "urn:hl7-org:v3")]
    public class StrucDocParagraph
    {
        [XmlText] public string[] Text;
    }

    /// <summary>
    /// These types have no members, so only the bare element is written, and on reading, any
    /// attributes or children of such an element are dropped.
    /// </summary>
    [XmlType("StrucDoc.Caption", Namespace = "urn:hl7-org:v3")] public class StrucDocCaption { }
    [XmlType("StrucDoc.Col", Namespace = "urn:hl7-org:v3")] public class StrucDocCol { }
    [XmlType("StrucDoc.Colgroup", Namespace = "urn:hl7-org:v3")] public class StrucDocColgroup { }
    [XmlType("StrucDoc.Tfoot", Namespace = "urn:hl7-org:v3")] public class StrucDocTfoot { }
    [XmlType("StrucDoc.List", Namespace = "urn:hl7-org:v3")] public class StrucDocList { }
    [XmlType("StrucDoc.Br", Namespace = "urn:hl7-org:v3")] public class StrucDocBr { }
}
