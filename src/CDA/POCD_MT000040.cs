/*
 * Declares the tree of CDA classes that XmlSerializer turns into and out of a ClinicalDocument
 * element, each class named by XmlType in the urn:hl7-org:v3 namespace and built from HL7 value
 * types such as II, CE and IVL_TS. The serializer writes child elements in field declaration
 * order, so a field's position decides where its element lands. The root reaches the patient
 * through recordTarget, patientRole and patient, and the clinical content through component,
 * structuredBody, a Component3 per section, and each section's entries, which nest further through
 * entryRelationship. Fields typed object take one of their listed classes, enum attributes are
 * always written, and a bool with a Specified companion appears only when that flag is set.
 */
using System.Xml.Serialization;

namespace CCD
{
    // The CDA R2 document classes (POCD_MT000040_SDTC.xsd), shaped as xsd.exe makes them, with only
    // the members this library uses, declared in the schema's element order.
    [XmlType("POCD_MT000040.ClinicalDocument", Namespace = "urn:hl7-org:v3")]
    [XmlRoot("ClinicalDocument", Namespace = "urn:hl7-org:v3", IsNullable = false)]
    public class POCD_MT000040ClinicalDocument
    {
        /// <summary>
        /// Each CS becomes its own realmCode element ahead of typeId; a null array writes none.
        /// </summary>
        [XmlElement("realmCode")] public CS[] realmCode;
        /// <summary>
        /// Held in its own II subclass, so it serializes like any II, with root and extension
        /// attributes.
        /// </summary>
        public POCD_MT000040InfrastructureRoottypeId typeId;
        [XmlElement("templateId")] public II[] templateId;
        public II id;
        public CE code;
        public ST title;
        public TS effectiveTime;
        public CE confidentialityCode;
        public CS languageCode;
        /// <summary>
        /// Each item is one recordTarget element; the patient's data hangs below it in patientRole.
        /// </summary>
        [XmlElement("recordTarget")] public POCD_MT000040RecordTarget[] recordTarget;
        [XmlElement("author")] public POCD_MT000040Author[] author;
        public POCD_MT000040DataEnterer dataEnterer;
        [XmlElement("informant")] public POCD_MT000040Informant12[] informant;
        public POCD_MT000040Custodian custodian;
        [XmlElement("informationRecipient")] public POCD_MT000040InformationRecipient[] informationRecipient;
        public POCD_MT000040LegalAuthenticator legalAuthenticator;
        [XmlElement("authenticator")] public POCD_MT000040Authenticator[] authenticator;
        [XmlElement("participant")] public POCD_MT000040Participant1[] participant;
        [XmlElement("documentationOf")] public POCD_MT000040DocumentationOf[] documentationOf;
        [XmlElement("authorization")] public POCD_MT000040Authorization[] authorization;
        public POCD_MT000040Component1 componentOf;
        /// <summary>
        /// component holds the structuredBody, whose Component3 items each carry one section.
        /// </summary>
        public POCD_MT000040Component2 component;
        /// <summary>
        /// An enum attribute with no DefaultValue, so it is always written; left unset it is
        /// DOCCLIN, the first member.
        /// </summary>
        [XmlAttribute] public ActClinicalDocument classCode;
        /// <summary>
        /// A null string omits the attribute.
        /// </summary>
        [XmlAttribute] public string moodCode;
    }

    [XmlType("POCD_MT000040.InfrastructureRoot.typeId", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040InfrastructureRoottypeId : II { }

    [XmlType("POCD_MT000040.Act", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Act
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CD code;
        public ED text;
        public CS statusCode;
        public IVL_TS effectiveTime;
        [XmlElement("author")] public POCD_MT000040Author[] author;
        /// <summary>
        /// Lets an act contain further acts, observations and other entries, so the tree can nest
        /// to any depth.
        /// </summary>
        [XmlElement("entryRelationship")] public POCD_MT000040EntryRelationship[] entryRelationship;
        [XmlAttribute] public x_ActClassDocumentEntryAct classCode;
        /// <summary>
        /// Both are always written; unset they are ACT and INT, so an act recorded as an event
        /// needs moodCode set to EVN.
        /// </summary>
        [XmlAttribute] public x_DocumentActMood moodCode;
    }

    [XmlType("POCD_MT000040.AssignedAuthor", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040AssignedAuthor
    {
        [XmlElement("id")] public II[] id;
        public CE code;
        [XmlElement("addr")] public AD[] addr;
        [XmlElement("telecom")] public TEL[] telecom;
        /// <summary>
        /// Either a POCD_MT000040Person, written as assignedPerson, or a
        /// POCD_MT000040AuthoringDevice, written as assignedAuthoringDevice; any other class fails
        /// to serialize, and reading yields whichever element appears.
        /// </summary>
        [XmlElement("assignedPerson", typeof(POCD_MT000040Person)), XmlElement("assignedAuthoringDevice", typeof(POCD_MT000040AuthoringDevice))] public object Item;
        public POCD_MT000040Organization representedOrganization;
    }

    [XmlType("POCD_MT000040.AssignedEntity", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040AssignedEntity
    {
        [XmlElement("id")] public II[] id;
        public CE code;
        [XmlElement("addr")] public AD[] addr;
        [XmlElement("telecom")] public TEL[] telecom;
        public POCD_MT000040Person assignedPerson;
        public POCD_MT000040Organization representedOrganization;
    }

    [XmlType("POCD_MT000040.AssociatedEntity", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040AssociatedEntity
    {
        public CE code;
        [XmlElement("addr")] public AD[] addr;
        [XmlElement("telecom")] public TEL[] telecom;
        public POCD_MT000040Person associatedPerson;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.RelatedEntity", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040RelatedEntity
    {
        public CE code;
        [XmlElement("addr")] public AD[] addr;
        [XmlElement("telecom")] public TEL[] telecom;
        public POCD_MT000040Person relatedPerson;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.AssignedCustodian", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040AssignedCustodian
    {
        public POCD_MT000040CustodianOrganization representedCustodianOrganization;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.CustodianOrganization", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040CustodianOrganization
    {
        [XmlElement("id")] public II[] id;
        /// <summary>
        /// Unlike POCD_MT000040Organization, name, telecom and addr here are single elements, so
        /// only one value of each fits.
        /// </summary>
        public ON name;
        public TEL telecom;
        public AD addr;
        [XmlAttribute] public string classCode;
        [XmlAttribute] public string determinerCode;
    }

    [XmlType("POCD_MT000040.Author", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Author
    {
        [XmlElement("templateId")] public II[] templateId;
        public TS time;
        public POCD_MT000040AssignedAuthor assignedAuthor;
    }

    [XmlType("POCD_MT000040.AuthoringDevice", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040AuthoringDevice
    {
        public SC manufacturerModelName;
        public SC softwareName;
    }

    [XmlType("POCD_MT000040.Authenticator", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Authenticator
    {
        public TS time;
        public CS signatureCode;
        public POCD_MT000040AssignedEntity assignedEntity;
    }

    [XmlType("POCD_MT000040.Authorization", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Authorization
    {
        public POCD_MT000040Consent consent;
    }

    [XmlType("POCD_MT000040.Component1", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Component1
    {
        public POCD_MT000040EncompassingEncounter encompassingEncounter;
    }

    [XmlType("POCD_MT000040.Component2", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Component2
    {
        /// <summary>
        /// Typed object with structuredBody as the only listed choice, so the value must be a
        /// POCD_MT000040StructuredBody.
        /// </summary>
        [XmlElement("structuredBody", typeof(POCD_MT000040StructuredBody))] public object Item;
        /// <summary>
        /// Always written; unset it is COMP.
        /// </summary>
        [XmlAttribute] public ActRelationshipHasComponent typeCode;
        /// <summary>
        /// With no DefaultValue the attribute is always written, as "true" from the initializer
        /// unless changed.
        /// </summary>
        [XmlAttribute] public bool contextConductionInd = true;
    }

    [XmlType("POCD_MT000040.Component3", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Component3
    {
        public POCD_MT000040Section section;
        [XmlAttribute] public ActRelationshipHasComponent typeCode;
        [XmlAttribute] public bool contextConductionInd = true;
    }

    [XmlType("POCD_MT000040.Component4", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Component4
    {
        /// <summary>
        /// Takes a POCD_MT000040Observation or a POCD_MT000040Procedure, written as observation or
        /// procedure.
        /// </summary>
        [XmlElement("observation", typeof(POCD_MT000040Observation)), XmlElement("procedure", typeof(POCD_MT000040Procedure))] public object Item;
    }

    [XmlType("POCD_MT000040.Consumable", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Consumable
    {
        public POCD_MT000040ManufacturedProduct manufacturedProduct;
    }

    [XmlType("POCD_MT000040.Criterion", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Criterion
    {
        [XmlElement("templateId")] public II[] templateId;
        public CD code;
        /// <summary>
        /// Declared as ANY, so a subtype is written with an xsi:type naming its class, for example
        /// xsi:type="CD" for a CD; only types in ANY's XmlInclude list can be read back.
        /// </summary>
        public ANY value;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.Custodian", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Custodian
    {
        public POCD_MT000040AssignedCustodian assignedCustodian;
        [XmlAttribute] public string typeCode;
    }

    [XmlType("POCD_MT000040.DataEnterer", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040DataEnterer
    {
        public TS time;
        public POCD_MT000040AssignedEntity assignedEntity;
    }

    [XmlType("POCD_MT000040.Device", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Device
    {
        public CE code;
    }

    [XmlType("POCD_MT000040.DocumentationOf", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040DocumentationOf
    {
        public POCD_MT000040ServiceEvent serviceEvent;
    }

    [XmlType("POCD_MT000040.EncompassingEncounter", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040EncompassingEncounter
    {
        [XmlElement("id")] public II[] id;
        public IVL_TS effectiveTime;
        public POCD_MT000040ResponsibleParty responsibleParty;
        [XmlElement("encounterParticipant")] public POCD_MT000040EncounterParticipant[] encounterParticipant;
        public POCD_MT000040Location location;
    }

    [XmlType("POCD_MT000040.Encounter", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Encounter
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CD code;
        public ED text;
        public CS statusCode;
        public IVL_TS effectiveTime;
        [XmlElement("performer")] public POCD_MT000040Performer2[] performer;
        [XmlElement("participant")] public POCD_MT000040Participant2[] participant;
        [XmlElement("entryRelationship")] public POCD_MT000040EntryRelationship[] entryRelationship;
        /// <summary>
        /// nullFlavor and classCode are plain strings, omitted when null.
        /// </summary>
        [XmlAttribute] public string nullFlavor;
        [XmlAttribute] public string classCode;
        /// <summary>
        /// Always written; unset it is INT.
        /// </summary>
        [XmlAttribute] public x_DocumentEncounterMood moodCode;
    }

    [XmlType("POCD_MT000040.EncounterParticipant", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040EncounterParticipant
    {
        public POCD_MT000040AssignedEntity assignedEntity;
        /// <summary>
        /// Always written; unset it is ADM.
        /// </summary>
        [XmlAttribute] public x_EncounterParticipant typeCode;
    }

    [XmlType("POCD_MT000040.Entity", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Entity
    {
        [XmlElement("id")] public II[] id;
    }

    [XmlType("POCD_MT000040.Entry", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Entry
    {
        /// <summary>
        /// The runtime class of Item picks one of seven element names, and reading sets Item to the
        /// matching class, so code reading it tests its type before casting.
        /// </summary>
        [XmlElement("act", typeof(POCD_MT000040Act)), XmlElement("encounter", typeof(POCD_MT000040Encounter)), XmlElement("observation", typeof(POCD_MT000040Observation)), XmlElement("organizer", typeof(POCD_MT000040Organizer)), XmlElement("procedure", typeof(POCD_MT000040Procedure)), XmlElement("substanceAdministration", typeof(POCD_MT000040SubstanceAdministration)), XmlElement("supply", typeof(POCD_MT000040Supply))]
        public object Item;
        /// <summary>
        /// Always written; unset it is COMP.
        /// </summary>
        [XmlAttribute] public x_ActRelationshipEntry typeCode;
    }

    [XmlType("POCD_MT000040.EntryRelationship", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040EntryRelationship
    {
        public INT sequenceNumber;
        /// <summary>
        /// Same seven choices as in POCD_MT000040Entry.
        /// </summary>
        [XmlElement("act", typeof(POCD_MT000040Act)), XmlElement("encounter", typeof(POCD_MT000040Encounter)), XmlElement("observation", typeof(POCD_MT000040Observation)), XmlElement("organizer", typeof(POCD_MT000040Organizer)), XmlElement("procedure", typeof(POCD_MT000040Procedure)), XmlElement("substanceAdministration", typeof(POCD_MT000040SubstanceAdministration)), XmlElement("supply", typeof(POCD_MT000040Supply))]
        public object Item;
        /// <summary>
        /// Always written; unset it is XCRPT, the first member, so each relationship needs its
        /// typeCode set, such as SUBJ or RSON.
        /// </summary>
        [XmlAttribute] public x_ActRelationshipEntryRelationship typeCode;
        [XmlAttribute] public bool inversionInd;
        /// <summary>
        /// inversionInd is written only while this flag is true, and reading sets the flag when the
        /// attribute is present; setting inversionInd alone leaves it out.
        /// </summary>
        [XmlIgnore] public bool inversionIndSpecified;
    }

    [XmlType("POCD_MT000040.HealthCareFacility", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040HealthCareFacility
    {
        [XmlElement("id")] public II[] id;
        public POCD_MT000040Organization serviceProviderOrganization;
    }

    [XmlType("POCD_MT000040.Informant12", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Informant12
    {
        /// <summary>
        /// Takes a POCD_MT000040AssignedEntity or a POCD_MT000040RelatedEntity, written as
        /// assignedEntity or relatedEntity.
        /// </summary>
        [XmlElement("assignedEntity", typeof(POCD_MT000040AssignedEntity)), XmlElement("relatedEntity", typeof(POCD_MT000040RelatedEntity))] public object Item;
    }

    [XmlType("POCD_MT000040.InformationRecipient", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040InformationRecipient
    {
        public POCD_MT000040IntendedRecipient intendedRecipient;
    }

    [XmlType("POCD_MT000040.IntendedRecipient", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040IntendedRecipient
    {
        public POCD_MT000040Person informationRecipient;
        public POCD_MT000040Organization receivedOrganization;
    }

    [XmlType("POCD_MT000040.Consent", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Consent
    {
        [XmlElement("id")] public II[] id;
        public CE code;
        public CS statusCode;
    }

    [XmlType("POCD_MT000040.LanguageCommunication", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040LanguageCommunication
    {
        public CS languageCode;
    }

    [XmlType("POCD_MT000040.LegalAuthenticator", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040LegalAuthenticator
    {
        public TS time;
        public CS signatureCode;
        public POCD_MT000040AssignedEntity assignedEntity;
        /// <summary>
        /// Both strings are omitted when null.
        /// </summary>
        [XmlAttribute] public string typeCode;
        [XmlAttribute] public string contextControlCode;
    }

    [XmlType("POCD_MT000040.Location", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Location
    {
        public POCD_MT000040HealthCareFacility healthCareFacility;
    }

    [XmlType("POCD_MT000040.ManufacturedProduct", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040ManufacturedProduct
    {
        [XmlElement("templateId")] public II[] templateId;
        /// <summary>
        /// manufacturedMaterial is the only listed choice, so Item must be a POCD_MT000040Material.
        /// </summary>
        [XmlElement("manufacturedMaterial", typeof(POCD_MT000040Material))] public object Item;
        [XmlAttribute] public RoleClassManufacturedProduct classCode;
        /// <summary>
        /// classCode appears only while this is true; otherwise no classCode is written, even
        /// though the field holds MANU by default.
        /// </summary>
        [XmlIgnore] public bool classCodeSpecified;
    }

    [XmlType("POCD_MT000040.Material", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Material
    {
        public CE code;
        public EN name;
        public ST lotNumberText;
    }

    [XmlType("POCD_MT000040.Observation", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Observation
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CD code;
        public ED text;
        public CS statusCode;
        public IVL_TS effectiveTime;
        /// <summary>
        /// Each item is a value element whose xsi:type comes from its runtime class: a PQ gives
        /// xsi:type="PQ" with value and unit attributes, a CD gives xsi:type="CD" with code
        /// attributes. Reading recreates that class, so each item's type is checked before use.
        /// </summary>
        [XmlElement("value")] public ANY[] value;
        [XmlElement("interpretationCode")] public CE[] interpretationCode;
        [XmlElement("author")] public POCD_MT000040Author[] author;
        [XmlElement("participant")] public POCD_MT000040Participant2[] participant;
        [XmlElement("entryRelationship")] public POCD_MT000040EntryRelationship[] entryRelationship;
        [XmlElement("referenceRange")] public POCD_MT000040ReferenceRange[] referenceRange;
        [XmlAttribute] public string classCode;
        /// <summary>
        /// Always written; unset it is INT.
        /// </summary>
        [XmlAttribute] public x_ActMoodDocumentObservation moodCode;
    }

    [XmlType("POCD_MT000040.ObservationRange", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040ObservationRange
    {
        public ED text;
        /// <summary>
        /// Declared as ANY, so the range value carries an xsi:type, as with Observation.value.
        /// </summary>
        public ANY value;
    }

    [XmlType("POCD_MT000040.ReferenceRange", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040ReferenceRange
    {
        public POCD_MT000040ObservationRange observationRange;
    }

    [XmlType("POCD_MT000040.Organization", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Organization
    {
        [XmlElement("id")] public II[] id;
        /// <summary>
        /// name, telecom and addr repeat here, one element per item.
        /// </summary>
        [XmlElement("name")] public ON[] name;
        [XmlElement("telecom")] public TEL[] telecom;
        [XmlElement("addr")] public AD[] addr;
    }

    [XmlType("POCD_MT000040.Organizer", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Organizer
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CD code;
        public CS statusCode;
        public IVL_TS effectiveTime;
        [XmlElement("component")] public POCD_MT000040Component4[] component;
        /// <summary>
        /// Always written; unset it is BATTERY.
        /// </summary>
        [XmlAttribute] public x_ActClassDocumentEntryOrganizer classCode;
        [XmlAttribute] public string moodCode;
    }

    [XmlType("POCD_MT000040.Participant1", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Participant1
    {
        public POCD_MT000040AssociatedEntity associatedEntity;
        [XmlAttribute] public string typeCode;
    }

    [XmlType("POCD_MT000040.Participant2", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Participant2
    {
        [XmlElement("realmCode")] public CS[] realmCode;
        public POCD_MT000040InfrastructureRoottypeId typeId;
        [XmlElement("templateId")] public II[] templateId;
        /// <summary>
        /// An interval, so the participation time is given through IVL_TS low and high items.
        /// </summary>
        public IVL_TS time;
        public CE awarenessCode;
        public POCD_MT000040ParticipantRole participantRole;
        [XmlAttribute] public string typeCode;
        [XmlAttribute] public string contextControlCode;
    }

    [XmlType("POCD_MT000040.ParticipantRole", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040ParticipantRole
    {
        [XmlElement("realmCode")] public CS[] realmCode;
        public POCD_MT000040InfrastructureRoottypeId typeId;
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CE code;
        [XmlElement("addr")] public AD[] addr;
        [XmlElement("telecom")] public TEL[] telecom;
        /// <summary>
        /// Takes a POCD_MT000040Device or a POCD_MT000040PlayingEntity, written as playingDevice or
        /// playingEntity.
        /// </summary>
        [XmlElement("playingDevice", typeof(POCD_MT000040Device)), XmlElement("playingEntity", typeof(POCD_MT000040PlayingEntity))] public object Item;
        public POCD_MT000040Entity scopingEntity;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.Patient", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Patient
    {
        [XmlElement("name")] public PN[] name;
        public CE administrativeGenderCode;
        public TS birthTime;
        public CE maritalStatusCode;
        public CE raceCode;
        /// <summary>
        /// Same element name as raceCode but in the urn:hl7-org:sdtc namespace, so the serializer
        /// keeps them apart by namespace: the v3 raceCode fills the single field above, and each
        /// sdtc raceCode becomes an item here. The field needs another name because a class cannot
        /// hold two fields called raceCode.
        /// </summary>
        [XmlElement("raceCode", Namespace = "urn:hl7-org:sdtc")] public CE[] raceCode1;
        public CE ethnicGroupCode;
        [XmlElement("languageCommunication")] public POCD_MT000040LanguageCommunication[] languageCommunication;
    }

    [XmlType("POCD_MT000040.PatientRole", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040PatientRole
    {
        [XmlElement("id")] public II[] id;
        [XmlElement("addr")] public AD[] addr;
        [XmlElement("telecom")] public TEL[] telecom;
        public POCD_MT000040Patient patient;
        public POCD_MT000040Organization providerOrganization;
    }

    [XmlType("POCD_MT000040.Performer1", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Performer1
    {
        [XmlElement("templateId")] public II[] templateId;
        public POCD_MT000040AssignedEntity assignedEntity;
        /// <summary>
        /// Always written; unset it is PRF.
        /// </summary>
        [XmlAttribute] public x_ServiceEventPerformer typeCode;
    }

    [XmlType("POCD_MT000040.Performer2", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Performer2
    {
        public POCD_MT000040AssignedEntity assignedEntity;
        /// <summary>
        /// Always written; unset it is PRF.
        /// </summary>
        [XmlAttribute] public ParticipationPhysicalPerformer typeCode;
    }

    [XmlType("POCD_MT000040.Person", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Person
    {
        [XmlElement("name")] public PN[] name;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.PlayingEntity", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040PlayingEntity
    {
        [XmlElement("realmCode")] public CS[] realmCode;
        public POCD_MT000040InfrastructureRoottypeId typeId;
        [XmlElement("templateId")] public II[] templateId;
        public CE code;
        [XmlElement("name")] public PN[] name;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.Precondition", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Precondition
    {
        public POCD_MT000040Criterion criterion;
        [XmlAttribute] public string typeCode;
    }

    [XmlType("POCD_MT000040.Procedure", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Procedure
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CD code;
        public ED text;
        public CS statusCode;
        public IVL_TS effectiveTime;
        [XmlElement("performer")] public POCD_MT000040Performer2[] performer;
        [XmlElement("author")] public POCD_MT000040Author[] author;
        [XmlElement("participant")] public POCD_MT000040Participant2[] participant;
        [XmlElement("entryRelationship")] public POCD_MT000040EntryRelationship[] entryRelationship;
        [XmlAttribute] public string classCode;
        /// <summary>
        /// Always written; unset it is INT.
        /// </summary>
        [XmlAttribute] public x_DocumentProcedureMood moodCode;
        [XmlAttribute] public bool negationInd;
        /// <summary>
        /// negationInd is written only while this is true, as with inversionInd.
        /// </summary>
        [XmlIgnore] public bool negationIndSpecified;
    }

    [XmlType("POCD_MT000040.RecordTarget", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040RecordTarget
    {
        public POCD_MT000040PatientRole patientRole;
    }

    [XmlType("POCD_MT000040.ResponsibleParty", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040ResponsibleParty
    {
        public POCD_MT000040AssignedEntity assignedEntity;
    }

    /// <summary>
    /// IsNullable=true on the XmlRoot matters only when a Section is serialized as the root; a null
    /// Section is then written as an element with xsi:nil.
    /// </summary>
    [XmlType("POCD_MT000040.Section", Namespace = "urn:hl7-org:v3")]
    [XmlRoot(Namespace = "urn:hl7-org:v3", IsNullable = true)]
    public class POCD_MT000040Section
    {
        [XmlElement("templateId")] public II[] templateId;
        public CE code;
        public ST title;
        public StrucDocText text;
        [XmlElement("informant")] public POCD_MT000040Informant12[] informant;
        /// <summary>
        /// Each item is one entry element, in array order.
        /// </summary>
        [XmlElement("entry")] public POCD_MT000040Entry[] entry;
        [XmlAttribute] public string nullFlavor;
    }

    [XmlType("POCD_MT000040.ServiceEvent", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040ServiceEvent
    {
        public IVL_TS effectiveTime;
        [XmlElement("performer")] public POCD_MT000040Performer1[] performer;
        [XmlAttribute] public string classCode;
    }

    [XmlType("POCD_MT000040.StructuredBody", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040StructuredBody
    {
        /// <summary>
        /// Each item becomes one component element holding one section.
        /// </summary>
        [XmlElement("component")] public POCD_MT000040Component3[] component;
        [XmlAttribute] public string classCode;
        [XmlAttribute] public string moodCode;
    }

    [XmlType("POCD_MT000040.SubstanceAdministration", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040SubstanceAdministration
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CD code;
        public ED text;
        public CS statusCode;
        /// <summary>
        /// Declared SXCM_TS, so an IVL_TS or PIVL_TS item is written with xsi:type naming its
        /// class, and a plain SXCM_TS with none; several times go out as repeated effectiveTime
        /// elements.
        /// </summary>
        [XmlElement("effectiveTime")] public SXCM_TS[] effectiveTime;
        public CE routeCode;
        /// <summary>
        /// An interval quantity, so a single dose or a low to high range is written through IVL_PQ
        /// Items and their names.
        /// </summary>
        public IVL_PQ doseQuantity;
        public IVL_PQ rateQuantity;
        public POCD_MT000040Consumable consumable;
        [XmlElement("performer")] public POCD_MT000040Performer2[] performer;
        [XmlElement("author")] public POCD_MT000040Author[] author;
        [XmlElement("entryRelationship")] public POCD_MT000040EntryRelationship[] entryRelationship;
        [XmlAttribute] public string classCode;
        /// <summary>
        /// Always written; unset it is INT.
        /// </summary>
        [XmlAttribute] public x_DocumentSubstanceMood moodCode;
        [XmlAttribute] public bool negationInd;
        /// <summary>
        /// negationInd is written only while this is true, as in POCD_MT000040Procedure.
        /// </summary>
        [XmlIgnore] public bool negationIndSpecified;
    }

    [XmlType("POCD_MT000040.Supply", Namespace = "urn:hl7-org:v3")]
    public class POCD_MT000040Supply
    {
        [XmlElement("templateId")] public II[] templateId;
        [XmlElement("id")] public II[] id;
        public CS statusCode;
        /// <summary>
        /// Repeated SXCM_TS elements, written with xsi:type for subclasses as in
        /// SubstanceAdministration.
        /// </summary>
        [XmlElement("effectiveTime")] public SXCM_TS[] effectiveTime;
        public IVL_INT repeatNumber;
        public PQ quantity;
        /// <summary>
        /// Always written; unset it is SPLY.
        /// </summary>
        [XmlAttribute] public ActClassSupply classCode;
        /// <summary>
        /// Always written; unset it is INT.
        /// </summary>
        [XmlAttribute] public x_DocumentSubstanceMood moodCode;
    }
}
