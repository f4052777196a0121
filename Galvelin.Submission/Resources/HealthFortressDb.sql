-- PRIROTIA's claims database (HealthFortress) for MySQL/MariaDB: the tables and columns the
-- SqlQueries resource reads and writes, written for this project. Run it in an empty database;
-- the server needs lower_case_table_names=1 (see README.md).
CREATE TABLE Claim (
    ClaimID VARCHAR(50) NOT NULL PRIMARY KEY,
    SequenceNumber VARCHAR(50),
    ReceiverId VARCHAR(50),
    PayerId VARCHAR(50),
    TpaId VARCHAR(50),
    Gross DECIMAL(18, 2) NOT NULL DEFAULT 0,
    PatientShare DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Net DECIMAL(18, 2) NOT NULL DEFAULT 0,
    Status INT NOT NULL DEFAULT 0,
    StatusDescription VARCHAR(500),
    LastSubmissionDate DATETIME,
    TransactionUniqueId VARCHAR(50),
    CreationDate DATETIME,
    UpdateDate DATETIME,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE Patient (
    PatientID INT NOT NULL PRIMARY KEY,
    MRN VARCHAR(50),
    EmiratesIDNumber VARCHAR(50),
    InsuranceMemberID VARCHAR(50),
    InsurancePlanId VARCHAR(50),
    FirstName VARCHAR(100),
    LastName VARCHAR(100)
);

CREATE TABLE InsurancePlan (
    InsurancePlanID VARCHAR(50) NOT NULL PRIMARY KEY,
    PlanName VARCHAR(200)
);

CREATE TABLE Encounter (
    EncounterID VARCHAR(50) NOT NULL PRIMARY KEY,
    Type VARCHAR(10),
    StartDate DATETIME,
    EndDate DATETIME,
    StartType VARCHAR(10),
    EndType VARCHAR(10),
    PatientId INT NOT NULL,
    ClaimId VARCHAR(50) NOT NULL
);

CREATE TABLE Activity (
    ActivityID VARCHAR(50) NOT NULL PRIMARY KEY,
    fkActivityEncounterID VARCHAR(50) NOT NULL,
    ActivityStartDate DATETIME NOT NULL,
    ActivityType VARCHAR(10),
    ActivityCode VARCHAR(50),
    Quantity DECIMAL(18, 4) NOT NULL DEFAULT 0,
    Clinician VARCHAR(50),
    OrderingClinician VARCHAR(50),
    RxNumber VARCHAR(50),
    FillCounter INT,
    ActivityGross DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ActivityUnitGross DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ActivityPatientShare DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ActivityUnitPatientShare DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ActivityNet DECIMAL(18, 2) NOT NULL DEFAULT 0,
    ActivityUnitNet DECIMAL(18, 2) NOT NULL DEFAULT 0,
    PriorAuthorizationID VARCHAR(50),
    PaymentAmount DECIMAL(18, 2) NOT NULL DEFAULT 0,
    DispensedAmount DECIMAL(18, 2),
    DispensedCode VARCHAR(50),
    DispensedQuantity DECIMAL(18, 4),
    DispensedOrderingClinician VARCHAR(50),
    FailureReason INT NOT NULL DEFAULT 0,
    FailureDescription VARCHAR(500),
    UpdateDate DATETIME
);

CREATE TABLE Diagnosis (
    DiagnosisID VARCHAR(50) NOT NULL PRIMARY KEY,
    DiagnosisCode VARCHAR(50),
    DiagnosisType VARCHAR(20),
    fkDiagnosisEncounterID VARCHAR(50) NOT NULL,
    CreationDate DATETIME,
    UpdateDate DATETIME,
    IsDeleted BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE Transactions (
    UniqueId VARCHAR(50) NOT NULL PRIMARY KEY
);

CREATE TABLE ValidationMessages (
    UniqueId VARCHAR(50) NOT NULL PRIMARY KEY,
    Type INT NOT NULL,
    RuleId INT,
    ObjectName VARCHAR(100),
    FieldName VARCHAR(100),
    FieldValue VARCHAR(500),
    AdditionalReference VARCHAR(500),
    Message VARCHAR(2000),
    fkTransactionUniqueId VARCHAR(50),
    CreationDate DATETIME
);
