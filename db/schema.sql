-- The clinic database as far as this library uses it: the error log, the export log, documents
-- from outside, and one procedure for each one that src/ calls. Batches are separated by GO.
-- Procedure bodies are plain SQL that SQL Server and SQLite (stubs/sql-server) both run; every
-- parameter has a default (NULL but for @OnScreenShow), so a caller may leave any one out.

CREATE TABLE CCD_ErrorLog (
    ErrorID int IDENTITY(1,1) PRIMARY KEY,
    PatID nvarchar(50), ProviderID nvarchar(50), ClientID nvarchar(50), HospitalID nvarchar(50),
    SectionName nvarchar(200), ErrorDesc nvarchar(max), CCDMode nvarchar(50), SPName nvarchar(200),
    CCDGenFrom nvarchar(50), FromDate datetime, ToDate datetime, ChartID nvarchar(50),
    ChartDate datetime, OnScreenShow bit, IsResolved bit NOT NULL, Created_by nvarchar(50),
    Created_on datetime NOT NULL, Modified_on datetime, Comment nvarchar(max)
)
GO
CREATE TABLE ExportToCCD (
    ETC_ID int IDENTITY(1,1) PRIMARY KEY,
    ETC_ACTION nvarchar(50), ETC_STATUS nvarchar(50), ETC_NOTE nvarchar(max),
    ETC_CREATEDBY nvarchar(50), ETC_CREATEDON datetime NOT NULL, ETC_MODIFIEDBY nvarchar(50),
    cp_id nvarchar(50), pat_id nvarchar(50), ETC_ExportReason nvarchar(500),
    ETC_ExportToName nvarchar(200), ETC_ExportToType nvarchar(50), ETC_ExportToAddress nvarchar(500),
    ETC_ExportToCity nvarchar(100), ETC_ExportToState nvarchar(50), ETC_ExportToZip nvarchar(20),
    ETC_ExportToPhone nvarchar(50), ETC_ExportToFax nvarchar(50), Prov_id nvarchar(50),
    UserID nvarchar(50)
)
GO
-- Sections of a document from outside that the clinic takes in, by LOINC section code.
CREATE TABLE CCD_Module (
    Module nvarchar(50) PRIMARY KEY, SectionCode nvarchar(20), active bit NOT NULL, Hidden bit NOT NULL
)
GO
INSERT INTO CCD_Module (Module, SectionCode, active, Hidden) VALUES
    ('Allergy', '48765-2', 1, 0), ('Medication', '10160-0', 1, 0), ('Problem', '11450-4', 1, 0),
    ('Immunization', '11369-6', 1, 0), ('VitalSign', '8716-3', 1, 0), ('Procedure', '47519-4', 1, 0),
    ('Result', '30954-2', 1, 0)
GO
CREATE TABLE CCD_OutSideDocument (
    UniqID int IDENTITY(1,1) PRIMARY KEY, DocumentXml nvarchar(max), Imported_on datetime NOT NULL
)
GO
-- One row for each module found in an outside document, until it is taken into the chart. The
-- clinic keeps one table a module; here one table holds them all and Module names the table.
CREATE TABLE CCD_OutSideData (
    AutoID int IDENTITY(1,1) PRIMARY KEY, UniqID int NOT NULL, Module nvarchar(50) NOT NULL,
    IsInserted bit NOT NULL, Inserted_on datetime
)
GO
CREATE TABLE CCD_RecordTarget (
    RecordTargetID int IDENTITY(1,1) PRIMARY KEY, RecordTargetXml nvarchar(max), Created_on datetime NOT NULL
)
GO

CREATE PROCEDURE EP_CCD_Insert_ErrorLog
    @PatID nvarchar(50) = NULL, @ProviderID nvarchar(50) = NULL, @ClientID nvarchar(50) = NULL,
    @HospitalID nvarchar(50) = NULL, @SectionName nvarchar(200) = NULL, @ErrorDesc nvarchar(max) = NULL,
    @CCDMode nvarchar(50) = NULL, @SPName nvarchar(200) = NULL, @CCDGenFrom nvarchar(50) = NULL,
    @FromDate datetime = NULL, @ToDate datetime = NULL, @ChartID nvarchar(50) = NULL,
    @ChartDate datetime = NULL, @OnScreenShow bit = 1, @Created_by nvarchar(50) = NULL,
    @Comment nvarchar(max) = NULL, @ErrorID int = NULL OUTPUT
AS
INSERT INTO CCD_ErrorLog (PatID, ProviderID, ClientID, HospitalID, SectionName, ErrorDesc, CCDMode,
    SPName, CCDGenFrom, FromDate, ToDate, ChartID, ChartDate, OnScreenShow, IsResolved, Created_by,
    Created_on, Comment)
VALUES (@PatID, @ProviderID, @ClientID, @HospitalID, @SectionName, @ErrorDesc, @CCDMode,
    @SPName, @CCDGenFrom, @FromDate, @ToDate, @ChartID, @ChartDate, @OnScreenShow, 0, @Created_by,
    getdate(), @Comment);
SET @ErrorID = SCOPE_IDENTITY();
GO

-- The errors not yet resolved.
CREATE PROCEDURE EP_CCD_Get_ErrorsList
    @PatID nvarchar(50) = NULL, @ProviderID nvarchar(50) = NULL, @ClientID nvarchar(50) = NULL,
    @HospitalID nvarchar(50) = NULL, @CCDMode nvarchar(50) = NULL, @CCDGenFrom nvarchar(50) = NULL
AS
SELECT * FROM CCD_ErrorLog
WHERE IsResolved = 0 AND (@PatID IS NULL OR PatID = @PatID)
    AND (@ProviderID IS NULL OR ProviderID = @ProviderID) AND (@ClientID IS NULL OR ClientID = @ClientID)
    AND (@HospitalID IS NULL OR HospitalID = @HospitalID) AND (@CCDMode IS NULL OR CCDMode = @CCDMode)
    AND (@CCDGenFrom IS NULL OR CCDGenFrom = @CCDGenFrom)
ORDER BY ErrorID;
GO

CREATE PROCEDURE EP_CCD_UpdateStatusofErrors
    @PatID nvarchar(50) = NULL, @ProviderID nvarchar(50) = NULL, @ClientID nvarchar(50) = NULL,
    @HospitalID nvarchar(50) = NULL, @CCDMode nvarchar(50) = NULL, @CCDGenFrom nvarchar(50) = NULL,
    @ChartID nvarchar(50) = NULL
AS
UPDATE CCD_ErrorLog SET IsResolved = 1, Modified_on = getdate()
WHERE IsResolved = 0 AND (@PatID IS NULL OR PatID = @PatID)
    AND (@ProviderID IS NULL OR ProviderID = @ProviderID) AND (@ClientID IS NULL OR ClientID = @ClientID)
    AND (@HospitalID IS NULL OR HospitalID = @HospitalID) AND (@CCDMode IS NULL OR CCDMode = @CCDMode)
    AND (@CCDGenFrom IS NULL OR CCDGenFrom = @CCDGenFrom) AND (@ChartID IS NULL OR ChartID = @ChartID);
GO

-- Every error logged between two times, resolved or not.
CREATE PROCEDURE EP_CCD_SearchErrorLog
    @CCDMode nvarchar(50) = NULL, @CCDGenFrom nvarchar(50) = NULL, @FromDate datetime = NULL,
    @ToDate datetime = NULL, @ClientID nvarchar(50) = NULL, @HospID nvarchar(50) = NULL
AS
SELECT * FROM CCD_ErrorLog
WHERE (@CCDMode IS NULL OR CCDMode = @CCDMode) AND (@CCDGenFrom IS NULL OR CCDGenFrom = @CCDGenFrom)
    AND (@FromDate IS NULL OR Created_on >= @FromDate) AND (@ToDate IS NULL OR Created_on <= @ToDate)
    AND (@ClientID IS NULL OR ClientID = @ClientID) AND (@HospID IS NULL OR HospitalID = @HospID)
ORDER BY ErrorID;
GO

CREATE PROCEDURE EP_C_ExportCCD_insert
    @ETC_ACTION nvarchar(50) = NULL, @ETC_STATUS nvarchar(50) = NULL, @ETC_NOTE nvarchar(max) = NULL,
    @ETC_CREATEDBY nvarchar(50) = NULL, @ETC_MODIFIEDBY nvarchar(50) = NULL, @cp_id nvarchar(50) = NULL,
    @pat_id nvarchar(50) = NULL, @ETC_ExportToType nvarchar(50) = NULL, @ETC_ExportToName nvarchar(200) = NULL,
    @ETC_ExportReason nvarchar(500) = NULL, @ETC_ExportToAddress nvarchar(500) = NULL,
    @ETC_ExportToCity nvarchar(100) = NULL, @ETC_ExportToState nvarchar(50) = NULL,
    @ETC_ExportToZip nvarchar(20) = NULL, @ETC_ExportToPhone nvarchar(50) = NULL,
    @ETC_ExportToFax nvarchar(50) = NULL, @Prov_id nvarchar(50) = NULL, @UserID nvarchar(50) = NULL
AS
INSERT INTO ExportToCCD (ETC_ACTION, ETC_STATUS, ETC_NOTE, ETC_CREATEDBY, ETC_CREATEDON, ETC_MODIFIEDBY,
    cp_id, pat_id, ETC_ExportReason, ETC_ExportToName, ETC_ExportToType, ETC_ExportToAddress,
    ETC_ExportToCity, ETC_ExportToState, ETC_ExportToZip, ETC_ExportToPhone, ETC_ExportToFax, Prov_id, UserID)
VALUES (@ETC_ACTION, @ETC_STATUS, @ETC_NOTE, @ETC_CREATEDBY, getdate(), @ETC_MODIFIEDBY,
    @cp_id, @pat_id, @ETC_ExportReason, @ETC_ExportToName, @ETC_ExportToType, @ETC_ExportToAddress,
    @ETC_ExportToCity, @ETC_ExportToState, @ETC_ExportToZip, @ETC_ExportToPhone, @ETC_ExportToFax, @Prov_id, @UserID);
GO

CREATE PROCEDURE EP_C_ExportCCD_select @cp_id nvarchar(50) = NULL, @pat_id nvarchar(50) = NULL
AS
SELECT * FROM ExportToCCD WHERE cp_id = @cp_id AND pat_id = @pat_id ORDER BY ETC_ID;
GO

CREATE PROCEDURE pr_insertRecordTarget @strXML nvarchar(max) = NULL
AS
INSERT INTO CCD_RecordTarget (RecordTargetXml, Created_on) VALUES (@strXML, getdate());
GO

-- Stores a document from outside with one pending row for each module whose section it has, and
-- returns the document's UniqID.
CREATE PROCEDURE EP_CCD_ImportintoPrisalix @Str nvarchar(max) = NULL
AS
DECLARE @UniqID int;
INSERT INTO CCD_OutSideDocument (DocumentXml, Imported_on) VALUES (@Str, getdate());
SET @UniqID = SCOPE_IDENTITY();
INSERT INTO CCD_OutSideData (UniqID, Module, IsInserted)
    SELECT @UniqID, Module, 0 FROM CCD_Module
    WHERE active = 1 AND Hidden = 0 AND @Str LIKE CONCAT('%code="', SectionCode, '"%');
SELECT UniqID, Imported_on FROM CCD_OutSideDocument WHERE UniqID = @UniqID;
GO

CREATE PROCEDURE EP_CCD_GetPatientList
AS
SELECT d.UniqID, d.Imported_on, COUNT(x.AutoID) AS Modules,
    SUM(CASE WHEN x.IsInserted = 0 THEN 1 ELSE 0 END) AS Pending
FROM CCD_OutSideDocument d LEFT JOIN CCD_OutSideData x ON x.UniqID = d.UniqID
GROUP BY d.UniqID, d.Imported_on ORDER BY d.UniqID;
GO

CREATE PROCEDURE EP_CCD_GetOUTSideData @UniquID int = NULL
AS
SELECT UniqID, DocumentXml, Imported_on FROM CCD_OutSideDocument WHERE UniqID = @UniquID;
GO

-- Documents with modules still to insert (@RemainingtoInsert = 1), or with all inserted (0).
CREATE PROCEDURE EP_CCD_GetOUTSideSucceOrPendingData @RemainingtoInsert bit = NULL
AS
SELECT d.UniqID, d.Imported_on FROM CCD_OutSideDocument d
WHERE @RemainingtoInsert = CASE WHEN EXISTS (SELECT 1 FROM CCD_OutSideData x
    WHERE x.UniqID = d.UniqID AND x.IsInserted = 0) THEN 1 ELSE 0 END
ORDER BY d.UniqID;
GO

CREATE PROCEDURE EP_CCD_NoInsertedOutSideData @UniqID int = NULL, @Module nvarchar(50) = NULL
AS
SELECT AutoID, UniqID, Module FROM CCD_OutSideData
WHERE UniqID = @UniqID AND Module = @Module AND IsInserted = 0 ORDER BY AutoID;
GO

CREATE PROCEDURE EP_CCD_UpdateNoInsertedOutSideData
    @TableName nvarchar(50) = NULL, @UniqID int = NULL, @AutoID int = NULL
AS
UPDATE CCD_OutSideData SET IsInserted = 1, Inserted_on = getdate()
WHERE Module = @TableName AND UniqID = @UniqID AND AutoID = @AutoID AND IsInserted = 0;
GO

-- The rows of a table as FOR XML AUTO gives them (<alias col="value" .../>). SQL Server needs
-- dynamic SQL for this; the stand-in gives GenerateXml as a function.
CREATE PROCEDURE EP_GenerateXml
    @tableName nvarchar(128) = NULL, @tableAlias nvarchar(128) = NULL, @orderByCol nvarchar(128) = NULL
AS
SELECT GenerateXml(@tableName, @tableAlias, @orderByCol) AS XmlData;
GO
