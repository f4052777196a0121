-- Made-up PRIROTIA claims for the tests: two claims created in November 2026 (CL-1 failed its
-- validation, its claimed code differing from the dispensed one) and one in October.
INSERT INTO InsurancePlan (InsurancePlanID, PlanName) VALUES ('P-1', 'Gold');
INSERT INTO Patient (PatientID, MRN, EmiratesIDNumber, InsuranceMemberID, InsurancePlanId, FirstName, LastName) VALUES
    (1, 'MRN-1', '784-1980-1234567-1', 'M-77', 'P-1', 'Amal', 'Saeed'),
    (2, 'MRN-2', '784-1981-7654321-2', 'M-78', 'P-1', 'Omar', 'Haddad');
INSERT INTO Claim (ClaimID, ReceiverId, PayerId, Gross, PatientShare, Net, Status, TransactionUniqueId, CreationDate, UpdateDate) VALUES
    ('CL-1', 'A001', 'A001', 50, 10, 40, 21, 'TX-1', '2026-11-02 09:00', '2026-11-02 09:00'),
    ('CL-2', 'A002', 'A002', 30, 0, 30, 1, NULL, '2026-11-20 10:00', '2026-11-20 10:00'),
    ('CL-3', 'A001', 'A001', 20, 0, 20, 1, NULL, '2026-10-15 11:00', '2026-10-15 11:00');
INSERT INTO Encounter (EncounterID, Type, StartDate, StartType, PatientId, ClaimId) VALUES
    ('E-1', '1', '2026-11-02 08:30', '1', 1, 'CL-1'),
    ('E-2', '1', '2026-11-20 09:30', '1', 2, 'CL-2'),
    ('E-3', '1', '2026-10-15 10:30', '1', 1, 'CL-3');
INSERT INTO Activity (ActivityID, fkActivityEncounterID, ActivityStartDate, ActivityType, ActivityCode, Quantity, Clinician, OrderingClinician,
                      RxNumber, FillCounter, ActivityGross, ActivityPatientShare, ActivityNet, DispensedAmount, DispensedCode, DispensedQuantity,
                      DispensedOrderingClinician, FailureReason, FailureDescription) VALUES
    ('A-1', 'E-1', '2026-11-02 08:30', '5', 'B10-0001-00001-01', 1, 'GD1001', 'GD1001', 'RX-1', 0, 50, 10, 40, 45, 'B10-0001-00001-09', 1, 'GD1001', -1, 'Code mismatch'),
    ('A-2', 'E-2', '2026-11-20 09:30', '5', 'B10-0001-00001-02', 2, 'GD1002', 'GD1002', 'RX-2', 0, 30, 0, 30, 28, 'B10-0001-00001-02', 2, 'GD1002', 0, NULL),
    ('A-3', 'E-3', '2026-10-15 10:30', '5', 'B10-0001-00001-03', 1, 'GD1001', 'GD1001', 'RX-3', 1, 20, 0, 20, 20, 'B10-0001-00001-03', 1, 'GD1001', 0, NULL);
INSERT INTO Diagnosis (DiagnosisID, DiagnosisCode, DiagnosisType, fkDiagnosisEncounterID) VALUES
    ('D-1', 'J06.9', 'Principal', 'E-1'),
    ('D-2', 'R50.9', 'Principal', 'E-2'),
    ('D-3', 'J06.9', 'Principal', 'E-3');
INSERT INTO Transactions (UniqueId) VALUES ('TX-1');
INSERT INTO ValidationMessages (UniqueId, Type, RuleId, ObjectName, FieldName, FieldValue, Message, fkTransactionUniqueId, CreationDate) VALUES
    ('V-1', 1, 101, 'Activity', 'Code', 'B10-0001-00001-01', 'The claimed code differs from the dispensed code.', 'TX-1', '2026-11-02 09:05');
