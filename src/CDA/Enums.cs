namespace CCD
{
    // Code values of the CDA R2 schema (voc.xsd) used as attribute values, in the schema's order,
    // and the element choices of IVL_TS and IVL_PQ, as xsd.exe names them.
    public enum ActRelationshipHasComponent { COMP, ARR, CTRLV, DEP }
    public enum x_ActRelationshipEntryRelationship { XCRPT, COMP, RSON, SPRT, CAUS, GEVL, MFST, REFR, SAS, SUBJ }
    public enum x_ActRelationshipEntry { COMP, DRIV }
    public enum x_ActClassDocumentEntryAct { ACT, ACCM, CONS, CTTEVENT, INC, INFRM, PCPR, REG, SPCTRT }
    public enum x_DocumentActMood { INT, APT, ARQ, DEF, EVN, PRMS, PRP, RQO }
    public enum x_ActClassDocumentEntryOrganizer { BATTERY, CLUSTER }
    public enum x_ActMoodDocumentObservation { INT, DEF, EVN, GOL, PRMS, PRP, RQO }
    public enum x_DocumentEncounterMood { INT, APT, ARQ, EVN, PRMS, PRP, RQO }
    public enum x_DocumentProcedureMood { INT, APT, ARQ, DEF, EVN, PRMS, PRP, RQO }
    public enum x_DocumentSubstanceMood { INT, EVN, PRMS, PRP, RQO }
    public enum ActClassSupply { SPLY, DIET }
    public enum ActClinicalDocument { DOCCLIN, CDALVLONE }
    public enum ParticipationPhysicalPerformer { PRF, DIST, PPRF, SPRF }
    public enum x_EncounterParticipant { ADM, ATND, CON, DIS, REF }
    public enum x_ServiceEventPerformer { PRF, PPRF, SPRF }
    public enum RoleClassManufacturedProduct { MANU, THER }
    public enum SetOperator { A, E, H, I, P }
    public enum ItemsChoiceType2 { center, high, low, width }
    public enum ItemsChoiceType3 { center, high, low, width }
}
