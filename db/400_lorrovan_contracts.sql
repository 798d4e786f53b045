-- Contracts of 001's RENREVANService: contracts (002 CYContract) with their yearly lines
-- (CYContractDtl), the invoices of a contract (ContractInvoice), the settlement bills of a workflow
-- instance (ContractSettleBill with its lines) and the settlement invoice forms
-- (ContractSettleBillInvoice with its lines), which InsertContractInvoiceRecord turns into contract
-- invoices. XML parameters are <root><Element>..</Element>...</root>, one element per property
-- (dates xs:dateTime or "yyyy-MM-dd HH:mm:ss", DateTime.MinValue meaning none; bools true/false); the
-- element of each procedure is named above it. Timestamp counts the writes of a contract and of its
-- lines: PWebService_Contract hands on the contracts written after the count its caller has.

CREATE TABLE CYContract (
  ContractID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractStatus VARCHAR(50), ContractName VARCHAR(200), ContractNumber VARCHAR(100),
  ContractTypeID VARCHAR(36), ContractTypeName VARCHAR(100), ContractContents TEXT,
  IsReceiving TINYINT(1) NOT NULL DEFAULT 0, IsValid TINYINT(1) NOT NULL DEFAULT 1,
  IsPrimary TINYINT(1) NOT NULL DEFAULT 1, PrimaryContractID VARCHAR(36),
  ContractAmountMoney DECIMAL(18,2), ContractPaidMoney DECIMAL(18,2),
  CreateOrgName VARCHAR(200), CreateOrgID VARCHAR(36), CreateUserID VARCHAR(36), CreateEmployeeName VARCHAR(100),
  SignCustCode VARCHAR(50), SignCustName VARCHAR(200), CustID VARCHAR(36),
  SignedOrgID VARCHAR(36), SignedOrgName VARCHAR(200), SignedUserID VARCHAR(36), SignedEmployeeName VARCHAR(100),
  SignedDT DATETIME, ProjStartDT DATETIME, CreateDT DATETIME, ProjCompletedDT DATETIME,
  CreateOrgLevelCode VARCHAR(200), SignedOrgLevelCode VARCHAR(200), HasAttachment INT,
  `Timestamp` INT NOT NULL DEFAULT 0,
  KEY (ContractNumber), KEY (`Timestamp`)
);

CREATE TABLE CYContractDtl (
  ContractDtlID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractID VARCHAR(36) NOT NULL, PrimaryContractDtlID VARCHAR(36), ContractDtlYear INT NOT NULL DEFAULT 0,
  ReceivingBudgeIndicatorID VARCHAR(36), BudgeIndicatorName VARCHAR(200), ReceivingDT DATETIME,
  EarlyFeeMoney DECIMAL(18,2) NOT NULL DEFAULT 0, ProjectFundMoney DECIMAL(18,2) NOT NULL DEFAULT 0,
  MaintenanceMoney DECIMAL(18,2), QualityGuaranteeMoney DECIMAL(18,2),
  ContractDtlMoney DECIMAL(18,2) NOT NULL DEFAULT 0, ReceivedMoney DECIMAL(18,2) NOT NULL DEFAULT 0,
  KEY (ContractID)
);

CREATE TABLE ContractInvoice (
  ContractInvoiceID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractID VARCHAR(36) NOT NULL, InvoiceItem VARCHAR(200), BillingDT DATETIME,
  InvoiceMoney DECIMAL(18,2) NOT NULL DEFAULT 0, CreateDT DATETIME,
  KEY (ContractID)
);

CREATE TABLE ContractSettleBill (
  ContractSettleBillID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), ContractID VARCHAR(36), SettleBillCode VARCHAR(100), SettleDT DATETIME,
  Remark VARCHAR(500), CreateUserID VARCHAR(36), CreateDT DATETIME,
  KEY (WFInstanceID)
);

CREATE TABLE ContractSettleBillDtl (
  ContractSettleBillDtlID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractSettleBillID VARCHAR(36) NOT NULL, ContractDtlID VARCHAR(36), InvoiceNumber VARCHAR(100),
  InvoiceDT DATETIME, InvoiceMoney DECIMAL(18,2) NOT NULL DEFAULT 0, Remark VARCHAR(500),
  KEY (ContractSettleBillID)
);

CREATE TABLE ContractSettleBillInvoice (
  ContractSettleBillInvoiceID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), ContractID VARCHAR(36), InvoiceItem VARCHAR(200), InvoiceDT DATETIME,
  Remark VARCHAR(500), CreateUserID VARCHAR(36), CreateDT DATETIME,
  KEY (WFInstanceID)
);

CREATE TABLE ContractSettleBillInvoiceDtl (
  ContractSettleBillInvoiceDtlID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractSettleBillInvoiceID VARCHAR(36) NOT NULL, InvoiceNumber VARCHAR(100),
  InvoiceMoney DECIMAL(18,2) NOT NULL DEFAULT 0, Remark VARCHAR(500),
  KEY (ContractSettleBillInvoiceID)
);

DELIMITER $$

-- A date element: "yyyy-MM-dd HH:mm:ss" or xs:dateTime (fraction and offset dropped); NULL when empty,
-- absent or DateTime.MinValue.
CREATE FUNCTION LVXmlDate(x LONGTEXT, path VARCHAR(300)) RETURNS DATETIME DETERMINISTIC
BEGIN
  DECLARE v VARCHAR(40) DEFAULT LEFT(REPLACE(WFXmlValue(x, path), 'T', ' '), 19);
  RETURN IF(v IS NULL OR v LIKE '0001-01-01%', NULL, CAST(v AS DATETIME));
END$$

-- A yes/no filter given as text (true/false, 1/0); NULL when empty.
CREATE FUNCTION LVBool(v VARCHAR(10)) RETURNS TINYINT(1) DETERMINISTIC
  RETURN IF(NULLIF(v, '') IS NULL, NULL, LOWER(v) IN ('true', '1'))$$

-- The next value of the contracts' write count.
CREATE FUNCTION LVContractTimestamp() RETURNS INT NOT DETERMINISTIC READS SQL DATA
  RETURN (SELECT IFNULL(MAX(`Timestamp`), 0) + 1 FROM CYContract)$$

-- Contracts

-- "True" (a TINYINT(1) column) when another contract holds the number; the contract's own id is not
-- a clash. An empty number clashes with nothing.
CREATE PROCEDURE P1A1ContractJudge(IN ContractNumber VARCHAR(100), IN ContractID VARCHAR(36))
BEGIN
  DECLARE IsExist TINYINT(1) DEFAULT 0;
  IF NULLIF(ContractNumber, '') IS NOT NULL THEN
    SET IsExist = EXISTS(SELECT 1 FROM CYContract c WHERE c.ContractNumber = ContractNumber
                         AND (NULLIF(ContractID, '') IS NULL OR c.ContractID <> ContractID));
  END IF;
  SELECT IsExist;
END$$

CREATE PROCEDURE P1ContractGet(IN p_ContractID VARCHAR(36))
  SELECT * FROM CYContract c
  WHERE NULLIF(p_ContractID, '') IS NULL OR c.ContractID = p_ContractID
  ORDER BY c.SignedDT DESC, c.ContractNumber$$

CREATE PROCEDURE P1ContractDtlGet(IN p_ContractID VARCHAR(36))
  SELECT * FROM CYContractDtl d
  WHERE NULLIF(p_ContractID, '') IS NULL OR d.ContractID = p_ContractID
  ORDER BY d.ContractID, d.ContractDtlYear, d.ReceivingDT$$

-- The contract of a form, with the sums of its lines and of its invoices.
CREATE PROCEDURE P1ContractInfoGet(IN p_ContractID VARCHAR(36))
  SELECT c.*,
    (SELECT IFNULL(SUM(d.ContractDtlMoney), 0) FROM CYContractDtl d WHERE d.ContractID = c.ContractID) AS ContractDtlMoney,
    (SELECT IFNULL(SUM(d.ReceivedMoney), 0) FROM CYContractDtl d WHERE d.ContractID = c.ContractID) AS ReceivedMoney,
    (SELECT IFNULL(SUM(v.InvoiceMoney), 0) FROM ContractInvoice v WHERE v.ContractID = c.ContractID) AS InvoicedMoney
  FROM CYContract c
  WHERE NULLIF(p_ContractID, '') IS NULL OR c.ContractID = p_ContractID
  ORDER BY c.SignedDT DESC, c.ContractNumber$$

-- The contracts of GetContractList's filters (each left out or empty means all): an organisation
-- that made or signed them (or one above it, by level code), number and name (parts), type, status,
-- customer, receiving, valid, signed between two dates. With the sum of the invoices of each.
CREATE PROCEDURE P1ContractListGet(IN p_OrgID VARCHAR(36), IN p_OrgLevelCode VARCHAR(200),
  IN p_ContractNumber VARCHAR(100), IN p_ContractName VARCHAR(200), IN p_ContractTypeID VARCHAR(36),
  IN p_ContractStatus VARCHAR(50), IN p_CustID VARCHAR(36), IN p_IsReceiving VARCHAR(10),
  IN p_IsValid VARCHAR(10), IN p_SignedBeginDT DATETIME, IN p_SignedEndDT DATETIME)
  SELECT c.*,
    (SELECT IFNULL(SUM(v.InvoiceMoney), 0) FROM ContractInvoice v WHERE v.ContractID = c.ContractID) AS InvoicedMoney
  FROM CYContract c
  WHERE (NULLIF(p_OrgID, '') IS NULL OR c.CreateOrgID = p_OrgID OR c.SignedOrgID = p_OrgID)
    AND (NULLIF(p_OrgLevelCode, '') IS NULL OR c.CreateOrgLevelCode LIKE CONCAT(p_OrgLevelCode, '%')
         OR c.SignedOrgLevelCode LIKE CONCAT(p_OrgLevelCode, '%'))
    AND (NULLIF(p_ContractNumber, '') IS NULL OR c.ContractNumber LIKE CONCAT('%', p_ContractNumber, '%'))
    AND (NULLIF(p_ContractName, '') IS NULL OR c.ContractName LIKE CONCAT('%', p_ContractName, '%'))
    AND (NULLIF(p_ContractTypeID, '') IS NULL OR c.ContractTypeID = p_ContractTypeID)
    AND (NULLIF(p_ContractStatus, '') IS NULL OR c.ContractStatus = p_ContractStatus)
    AND (NULLIF(p_CustID, '') IS NULL OR c.CustID = p_CustID)
    AND (LVBool(p_IsReceiving) IS NULL OR c.IsReceiving = LVBool(p_IsReceiving))
    AND (LVBool(p_IsValid) IS NULL OR c.IsValid = LVBool(p_IsValid))
    AND (p_SignedBeginDT IS NULL OR c.SignedDT >= p_SignedBeginDT)
    AND (p_SignedEndDT IS NULL OR c.SignedDT <= p_SignedEndDT)
  ORDER BY c.SignedDT DESC, c.ContractNumber$$

-- The web service's read: the contracts of an organisation (made or signed there; empty: all), of
-- one id, receiving or not, written after p_Timestamp; then their lines; then the count to pass
-- next time (Timestamp).
CREATE PROCEDURE PWebService_Contract(IN P_OrgID VARCHAR(36), IN p_ContractID VARCHAR(36),
  IN p_Timestamp INT, IN p_IsReceiving VARCHAR(10))
BEGIN
  SELECT c.* FROM CYContract c
  WHERE (NULLIF(P_OrgID, '') IS NULL OR c.CreateOrgID = P_OrgID OR c.SignedOrgID = P_OrgID)
    AND (NULLIF(p_ContractID, '') IS NULL OR c.ContractID = p_ContractID)
    AND (LVBool(p_IsReceiving) IS NULL OR c.IsReceiving = LVBool(p_IsReceiving))
    AND c.`Timestamp` > IFNULL(p_Timestamp, 0)
  ORDER BY c.`Timestamp`;
  SELECT d.* FROM CYContractDtl d JOIN CYContract c ON c.ContractID = d.ContractID
  WHERE (NULLIF(P_OrgID, '') IS NULL OR c.CreateOrgID = P_OrgID OR c.SignedOrgID = P_OrgID)
    AND (NULLIF(p_ContractID, '') IS NULL OR c.ContractID = p_ContractID)
    AND (LVBool(p_IsReceiving) IS NULL OR c.IsReceiving = LVBool(p_IsReceiving))
    AND c.`Timestamp` > IFNULL(p_Timestamp, 0)
  ORDER BY c.`Timestamp`, d.ContractDtlYear, d.ReceivingDT;
  SELECT IFNULL(MAX(c.`Timestamp`), 0) AS `Timestamp` FROM CYContract c;
END$$

-- <Contract>* (CYContract)
CREATE PROCEDURE P1ContractAdd(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE ts INT;
  WHILE i <= ExtractValue(x, 'count(/root/Contract)') DO
    SET e = CONCAT('/root/Contract[', i, ']');
    SET ts = LVContractTimestamp();
    IF WFXmlValue(x, CONCAT(e, '/ContractID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractID is missing';
    END IF;
    INSERT INTO CYContract (ContractID, ContractStatus, ContractName, ContractNumber, ContractTypeID,
      ContractTypeName, ContractContents, IsReceiving, IsValid, IsPrimary, PrimaryContractID,
      ContractAmountMoney, ContractPaidMoney, CreateOrgName, CreateOrgID, CreateUserID, CreateEmployeeName,
      SignCustCode, SignCustName, CustID, SignedOrgID, SignedOrgName, SignedUserID, SignedEmployeeName,
      SignedDT, ProjStartDT, CreateDT, ProjCompletedDT, CreateOrgLevelCode, SignedOrgLevelCode,
      HasAttachment, `Timestamp`)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractID')),
      WFXmlValue(x, CONCAT(e, '/ContractStatus')),
      WFXmlValue(x, CONCAT(e, '/ContractName')),
      WFXmlValue(x, CONCAT(e, '/ContractNumber')),
      WFXmlValue(x, CONCAT(e, '/ContractTypeID')),
      WFXmlValue(x, CONCAT(e, '/ContractTypeName')),
      WFXmlValue(x, CONCAT(e, '/ContractContents')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsReceiving')) = 'true', 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true', 1),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsPrimary')) = 'true', 1),
      WFXmlValue(x, CONCAT(e, '/PrimaryContractID')),
      WFXmlValue(x, CONCAT(e, '/ContractAmountMoney')),
      WFXmlValue(x, CONCAT(e, '/ContractPaidMoney')),
      WFXmlValue(x, CONCAT(e, '/CreateOrgName')),
      WFXmlValue(x, CONCAT(e, '/CreateOrgID')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      WFXmlValue(x, CONCAT(e, '/CreateEmployeeName')),
      WFXmlValue(x, CONCAT(e, '/SignCustCode')),
      WFXmlValue(x, CONCAT(e, '/SignCustName')),
      WFXmlValue(x, CONCAT(e, '/CustID')),
      WFXmlValue(x, CONCAT(e, '/SignedOrgID')),
      WFXmlValue(x, CONCAT(e, '/SignedOrgName')),
      WFXmlValue(x, CONCAT(e, '/SignedUserID')),
      WFXmlValue(x, CONCAT(e, '/SignedEmployeeName')),
      LVXmlDate(x, CONCAT(e, '/SignedDT')),
      LVXmlDate(x, CONCAT(e, '/ProjStartDT')),
      IFNULL(LVXmlDate(x, CONCAT(e, '/CreateDT')), NOW()),
      LVXmlDate(x, CONCAT(e, '/ProjCompletedDT')),
      WFXmlValue(x, CONCAT(e, '/CreateOrgLevelCode')),
      WFXmlValue(x, CONCAT(e, '/SignedOrgLevelCode')),
      WFXmlValue(x, CONCAT(e, '/HasAttachment')),
      ts);
    SET i = i + 1;
  END WHILE;
END$$

-- <Contract>* (CYContract): changes the contract of each ContractID in the elements it holds.
CREATE PROCEDURE P1ContractUpdate(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE ts INT;
  WHILE i <= ExtractValue(x, 'count(/root/Contract)') DO
    SET e = CONCAT('/root/Contract[', i, ']');
    SET ts = LVContractTimestamp();
    UPDATE CYContract SET
      ContractStatus = IF(WFXmlHas(x, CONCAT(e, '/ContractStatus')), WFXmlValue(x, CONCAT(e, '/ContractStatus')), ContractStatus),
      ContractName = IF(WFXmlHas(x, CONCAT(e, '/ContractName')), WFXmlValue(x, CONCAT(e, '/ContractName')), ContractName),
      ContractNumber = IF(WFXmlHas(x, CONCAT(e, '/ContractNumber')), WFXmlValue(x, CONCAT(e, '/ContractNumber')), ContractNumber),
      ContractTypeID = IF(WFXmlHas(x, CONCAT(e, '/ContractTypeID')), WFXmlValue(x, CONCAT(e, '/ContractTypeID')), ContractTypeID),
      ContractTypeName = IF(WFXmlHas(x, CONCAT(e, '/ContractTypeName')), WFXmlValue(x, CONCAT(e, '/ContractTypeName')), ContractTypeName),
      ContractContents = IF(WFXmlHas(x, CONCAT(e, '/ContractContents')), WFXmlValue(x, CONCAT(e, '/ContractContents')), ContractContents),
      IsReceiving = IF(WFXmlHas(x, CONCAT(e, '/IsReceiving')), IFNULL(WFXmlValue(x, CONCAT(e, '/IsReceiving')) = 'true', 0), IsReceiving),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true', 0), IsValid),
      IsPrimary = IF(WFXmlHas(x, CONCAT(e, '/IsPrimary')), IFNULL(WFXmlValue(x, CONCAT(e, '/IsPrimary')) = 'true', 0), IsPrimary),
      PrimaryContractID = IF(WFXmlHas(x, CONCAT(e, '/PrimaryContractID')), WFXmlValue(x, CONCAT(e, '/PrimaryContractID')), PrimaryContractID),
      ContractAmountMoney = IF(WFXmlHas(x, CONCAT(e, '/ContractAmountMoney')), WFXmlValue(x, CONCAT(e, '/ContractAmountMoney')), ContractAmountMoney),
      ContractPaidMoney = IF(WFXmlHas(x, CONCAT(e, '/ContractPaidMoney')), WFXmlValue(x, CONCAT(e, '/ContractPaidMoney')), ContractPaidMoney),
      CreateOrgName = IF(WFXmlHas(x, CONCAT(e, '/CreateOrgName')), WFXmlValue(x, CONCAT(e, '/CreateOrgName')), CreateOrgName),
      CreateOrgID = IF(WFXmlHas(x, CONCAT(e, '/CreateOrgID')), WFXmlValue(x, CONCAT(e, '/CreateOrgID')), CreateOrgID),
      CreateUserID = IF(WFXmlHas(x, CONCAT(e, '/CreateUserID')), WFXmlValue(x, CONCAT(e, '/CreateUserID')), CreateUserID),
      CreateEmployeeName = IF(WFXmlHas(x, CONCAT(e, '/CreateEmployeeName')), WFXmlValue(x, CONCAT(e, '/CreateEmployeeName')), CreateEmployeeName),
      SignCustCode = IF(WFXmlHas(x, CONCAT(e, '/SignCustCode')), WFXmlValue(x, CONCAT(e, '/SignCustCode')), SignCustCode),
      SignCustName = IF(WFXmlHas(x, CONCAT(e, '/SignCustName')), WFXmlValue(x, CONCAT(e, '/SignCustName')), SignCustName),
      CustID = IF(WFXmlHas(x, CONCAT(e, '/CustID')), WFXmlValue(x, CONCAT(e, '/CustID')), CustID),
      SignedOrgID = IF(WFXmlHas(x, CONCAT(e, '/SignedOrgID')), WFXmlValue(x, CONCAT(e, '/SignedOrgID')), SignedOrgID),
      SignedOrgName = IF(WFXmlHas(x, CONCAT(e, '/SignedOrgName')), WFXmlValue(x, CONCAT(e, '/SignedOrgName')), SignedOrgName),
      SignedUserID = IF(WFXmlHas(x, CONCAT(e, '/SignedUserID')), WFXmlValue(x, CONCAT(e, '/SignedUserID')), SignedUserID),
      SignedEmployeeName = IF(WFXmlHas(x, CONCAT(e, '/SignedEmployeeName')), WFXmlValue(x, CONCAT(e, '/SignedEmployeeName')), SignedEmployeeName),
      SignedDT = IF(WFXmlHas(x, CONCAT(e, '/SignedDT')), LVXmlDate(x, CONCAT(e, '/SignedDT')), SignedDT),
      ProjStartDT = IF(WFXmlHas(x, CONCAT(e, '/ProjStartDT')), LVXmlDate(x, CONCAT(e, '/ProjStartDT')), ProjStartDT),
      CreateDT = IF(WFXmlHas(x, CONCAT(e, '/CreateDT')), IFNULL(LVXmlDate(x, CONCAT(e, '/CreateDT')), CreateDT), CreateDT),
      ProjCompletedDT = IF(WFXmlHas(x, CONCAT(e, '/ProjCompletedDT')), LVXmlDate(x, CONCAT(e, '/ProjCompletedDT')), ProjCompletedDT),
      CreateOrgLevelCode = IF(WFXmlHas(x, CONCAT(e, '/CreateOrgLevelCode')), WFXmlValue(x, CONCAT(e, '/CreateOrgLevelCode')), CreateOrgLevelCode),
      SignedOrgLevelCode = IF(WFXmlHas(x, CONCAT(e, '/SignedOrgLevelCode')), WFXmlValue(x, CONCAT(e, '/SignedOrgLevelCode')), SignedOrgLevelCode),
      HasAttachment = IF(WFXmlHas(x, CONCAT(e, '/HasAttachment')), WFXmlValue(x, CONCAT(e, '/HasAttachment')), HasAttachment),
      `Timestamp` = ts
    WHERE ContractID = WFXmlValue(x, CONCAT(e, '/ContractID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Deletes the contracts of the comma list with their lines and invoices.
CREATE PROCEDURE P1ContractDelete(IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(IFNULL(DeleteIDs, ''), ' ', '');
  DELETE FROM CYContractDtl WHERE FIND_IN_SET(ContractID, ids);
  DELETE FROM ContractInvoice WHERE FIND_IN_SET(ContractID, ids);
  DELETE FROM CYContract WHERE FIND_IN_SET(ContractID, ids);
END$$

-- <ContractDtl>* (CYContractDtl): the lines of a contract (ContractID), written again when an id is there.
CREATE PROCEDURE P1ContractDtlAdd(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE c VARCHAR(36);
  DECLARE ts INT;
  WHILE i <= ExtractValue(x, 'count(/root/ContractDtl)') DO
    SET e = CONCAT('/root/ContractDtl[', i, ']');
    SET c = WFXmlValue(x, CONCAT(e, '/ContractID'));
    IF c IS NULL OR WFXmlValue(x, CONCAT(e, '/ContractDtlID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractDtlID or ContractID is missing';
    END IF;
    REPLACE INTO CYContractDtl (ContractDtlID, ContractID, PrimaryContractDtlID, ContractDtlYear,
      ReceivingBudgeIndicatorID, BudgeIndicatorName, ReceivingDT, EarlyFeeMoney, ProjectFundMoney,
      MaintenanceMoney, QualityGuaranteeMoney, ContractDtlMoney, ReceivedMoney)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractDtlID')), c,
      WFXmlValue(x, CONCAT(e, '/PrimaryContractDtlID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ContractDtlYear')), 0),
      WFXmlValue(x, CONCAT(e, '/ReceivingBudgeIndicatorID')),
      WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')),
      LVXmlDate(x, CONCAT(e, '/ReceivingDT')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/EarlyFeeMoney')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ProjectFundMoney')), 0),
      WFXmlValue(x, CONCAT(e, '/MaintenanceMoney')),
      WFXmlValue(x, CONCAT(e, '/QualityGuaranteeMoney')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ContractDtlMoney')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ReceivedMoney')), 0));
    SET ts = LVContractTimestamp();
    UPDATE CYContract SET `Timestamp` = ts WHERE ContractID = c;
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1ContractDtlDelete(IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(IFNULL(DeleteIDs, ''), ' ', '');
  DECLARE ts INT DEFAULT LVContractTimestamp();
  UPDATE CYContract c SET c.`Timestamp` = ts
  WHERE c.ContractID IN (SELECT d.ContractID FROM CYContractDtl d WHERE FIND_IN_SET(d.ContractDtlID, ids));
  DELETE FROM CYContractDtl WHERE FIND_IN_SET(ContractDtlID, ids);
END$$

-- Invoices of a contract

CREATE PROCEDURE P1ContractInvoiceGet(IN p_ContractID VARCHAR(36))
  SELECT v.*, c.ContractName, c.ContractNumber FROM ContractInvoice v LEFT JOIN CYContract c ON c.ContractID = v.ContractID
  WHERE NULLIF(p_ContractID, '') IS NULL OR v.ContractID = p_ContractID
  ORDER BY v.BillingDT, v.CreateDT$$

-- <ContractInvoice>* (ContractInvoiceID, InvoiceItem, ContractID, BillingDT, InvoiceMoney): adds the
-- invoices whose id is new and changes the others.
CREATE PROCEDURE P1ContractInvoiceAddUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ContractInvoice)') DO
    SET e = CONCAT('/root/ContractInvoice[', i, ']');
    IF WFXmlValue(x, CONCAT(e, '/ContractInvoiceID')) IS NULL OR WFXmlValue(x, CONCAT(e, '/ContractID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractInvoiceID or ContractID is missing';
    END IF;
    INSERT INTO ContractInvoice (ContractInvoiceID, ContractID, InvoiceItem, BillingDT, InvoiceMoney, CreateDT)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractInvoiceID')),
      WFXmlValue(x, CONCAT(e, '/ContractID')),
      WFXmlValue(x, CONCAT(e, '/InvoiceItem')),
      LVXmlDate(x, CONCAT(e, '/BillingDT')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/InvoiceMoney')), 0),
      NOW())
    ON DUPLICATE KEY UPDATE
      ContractID = VALUES(ContractID),
      InvoiceItem = IF(WFXmlHas(x, CONCAT(e, '/InvoiceItem')), VALUES(InvoiceItem), InvoiceItem),
      BillingDT = IF(WFXmlHas(x, CONCAT(e, '/BillingDT')), VALUES(BillingDT), BillingDT),
      InvoiceMoney = IF(WFXmlHas(x, CONCAT(e, '/InvoiceMoney')), VALUES(InvoiceMoney), InvoiceMoney);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1ContractInvoiceDelete(IN DeleteIDs TEXT)
  DELETE FROM ContractInvoice WHERE FIND_IN_SET(ContractInvoiceID, REPLACE(IFNULL(DeleteIDs, ''), ' ', ''))$$

-- Settlement bills of a workflow instance

-- The bill with its contract and the sum of its lines' invoices (SettleMoney).
CREATE PROCEDURE P1ContractSettleBillGet(IN WFInstanceID VARCHAR(36))
  SELECT b.*, c.ContractName, c.ContractNumber, c.ContractAmountMoney,
    (SELECT IFNULL(SUM(d.InvoiceMoney), 0) FROM ContractSettleBillDtl d WHERE d.ContractSettleBillID = b.ContractSettleBillID) AS SettleMoney
  FROM ContractSettleBill b LEFT JOIN CYContract c ON c.ContractID = b.ContractID
  WHERE NULLIF(WFInstanceID, '') IS NULL OR b.WFInstanceID = WFInstanceID
  ORDER BY b.CreateDT$$

CREATE PROCEDURE P1ContractSettleBillDtlGet(IN WFInstanceID VARCHAR(36))
  SELECT d.*, b.WFInstanceID, b.ContractID, l.ContractDtlYear, l.ContractDtlMoney
  FROM ContractSettleBillDtl d JOIN ContractSettleBill b ON b.ContractSettleBillID = d.ContractSettleBillID
  LEFT JOIN CYContractDtl l ON l.ContractDtlID = d.ContractDtlID
  WHERE NULLIF(WFInstanceID, '') IS NULL OR b.WFInstanceID = WFInstanceID
  ORDER BY d.InvoiceDT, d.InvoiceNumber$$

-- <ContractSettleBill>* (ContractSettleBillID, WFInstanceID, ContractID, SettleBillCode, SettleDT,
-- Remark, CreateUserID): adds the bills whose id is new and changes the others.
CREATE PROCEDURE P1ContractSettleBillUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ContractSettleBill)') DO
    SET e = CONCAT('/root/ContractSettleBill[', i, ']');
    IF WFXmlValue(x, CONCAT(e, '/ContractSettleBillID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractSettleBillID is missing';
    END IF;
    INSERT INTO ContractSettleBill (ContractSettleBillID, WFInstanceID, ContractID, SettleBillCode, SettleDT,
      Remark, CreateUserID, CreateDT)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractSettleBillID')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/ContractID')),
      WFXmlValue(x, CONCAT(e, '/SettleBillCode')),
      LVXmlDate(x, CONCAT(e, '/SettleDT')),
      WFXmlValue(x, CONCAT(e, '/Remark')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      IFNULL(LVXmlDate(x, CONCAT(e, '/CreateDT')), NOW()))
    ON DUPLICATE KEY UPDATE
      WFInstanceID = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceID')), VALUES(WFInstanceID), WFInstanceID),
      ContractID = IF(WFXmlHas(x, CONCAT(e, '/ContractID')), VALUES(ContractID), ContractID),
      SettleBillCode = IF(WFXmlHas(x, CONCAT(e, '/SettleBillCode')), VALUES(SettleBillCode), SettleBillCode),
      SettleDT = IF(WFXmlHas(x, CONCAT(e, '/SettleDT')), VALUES(SettleDT), SettleDT),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), VALUES(Remark), Remark),
      CreateUserID = IF(WFXmlHas(x, CONCAT(e, '/CreateUserID')), VALUES(CreateUserID), CreateUserID);
    SET i = i + 1;
  END WHILE;
END$$

-- <ContractSettleBillDtl>* (ContractSettleBillDtlID, ContractSettleBillID or the bill's WFInstanceID,
-- ContractDtlID, InvoiceNumber, InvoiceDT, InvoiceMoney, Remark): adds new lines, changes the others.
CREATE PROCEDURE P1ContractSettleBillDtlUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE b VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/ContractSettleBillDtl)') DO
    SET e = CONCAT('/root/ContractSettleBillDtl[', i, ']');
    SET b = IFNULL(WFXmlValue(x, CONCAT(e, '/ContractSettleBillID')),
      (SELECT s.ContractSettleBillID FROM ContractSettleBill s
       WHERE s.WFInstanceID = WFXmlValue(x, CONCAT(e, '/WFInstanceID')) ORDER BY s.CreateDT LIMIT 1));
    IF b IS NULL OR WFXmlValue(x, CONCAT(e, '/ContractSettleBillDtlID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractSettleBillDtlID or its bill is missing';
    END IF;
    INSERT INTO ContractSettleBillDtl (ContractSettleBillDtlID, ContractSettleBillID, ContractDtlID,
      InvoiceNumber, InvoiceDT, InvoiceMoney, Remark)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractSettleBillDtlID')), b,
      WFXmlValue(x, CONCAT(e, '/ContractDtlID')),
      WFXmlValue(x, CONCAT(e, '/InvoiceNumber')),
      LVXmlDate(x, CONCAT(e, '/InvoiceDT')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/InvoiceMoney')), 0),
      WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE
      ContractSettleBillID = VALUES(ContractSettleBillID),
      ContractDtlID = IF(WFXmlHas(x, CONCAT(e, '/ContractDtlID')), VALUES(ContractDtlID), ContractDtlID),
      InvoiceNumber = IF(WFXmlHas(x, CONCAT(e, '/InvoiceNumber')), VALUES(InvoiceNumber), InvoiceNumber),
      InvoiceDT = IF(WFXmlHas(x, CONCAT(e, '/InvoiceDT')), VALUES(InvoiceDT), InvoiceDT),
      InvoiceMoney = IF(WFXmlHas(x, CONCAT(e, '/InvoiceMoney')), VALUES(InvoiceMoney), InvoiceMoney),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), VALUES(Remark), Remark);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1ContractSettleBillDtlDelete(IN DeleteIDs TEXT)
  DELETE FROM ContractSettleBillDtl WHERE FIND_IN_SET(ContractSettleBillDtlID, REPLACE(IFNULL(DeleteIDs, ''), ' ', ''))$$

-- Settlement invoice forms (GetContractBillFormInfo's keys: WFInstanceID, ContractSettleBillInvoiceID)

-- The form with its contract and the sum of its lines (InvoiceMoney).
CREATE PROCEDURE P1ContractSettleBillInvoiceGet(IN WFInstanceID VARCHAR(36), IN ContractSettleBillInvoiceID VARCHAR(36))
  SELECT f.*, c.ContractName, c.ContractNumber,
    (SELECT IFNULL(SUM(d.InvoiceMoney), 0) FROM ContractSettleBillInvoiceDtl d
     WHERE d.ContractSettleBillInvoiceID = f.ContractSettleBillInvoiceID) AS InvoiceMoney
  FROM ContractSettleBillInvoice f LEFT JOIN CYContract c ON c.ContractID = f.ContractID
  WHERE (NULLIF(WFInstanceID, '') IS NULL OR f.WFInstanceID = WFInstanceID)
    AND (NULLIF(ContractSettleBillInvoiceID, '') IS NULL OR f.ContractSettleBillInvoiceID = ContractSettleBillInvoiceID)
  ORDER BY f.CreateDT$$

CREATE PROCEDURE P1ContractSettleBillInvoiceDtlGet(IN WFInstanceID VARCHAR(36), IN ContractSettleBillInvoiceID VARCHAR(36))
  SELECT d.*, f.WFInstanceID, f.ContractID
  FROM ContractSettleBillInvoiceDtl d
  JOIN ContractSettleBillInvoice f ON f.ContractSettleBillInvoiceID = d.ContractSettleBillInvoiceID
  WHERE (NULLIF(WFInstanceID, '') IS NULL OR f.WFInstanceID = WFInstanceID)
    AND (NULLIF(ContractSettleBillInvoiceID, '') IS NULL OR f.ContractSettleBillInvoiceID = ContractSettleBillInvoiceID)
  ORDER BY d.InvoiceNumber$$

-- <ContractSettleBillInvoice>* (ContractSettleBillInvoiceID, WFInstanceID, ContractID, InvoiceItem,
-- InvoiceDT, Remark, CreateUserID): a form saved again changes its row.
CREATE PROCEDURE P1ContractSettleBillInvoiceAdd(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ContractSettleBillInvoice)') DO
    SET e = CONCAT('/root/ContractSettleBillInvoice[', i, ']');
    IF WFXmlValue(x, CONCAT(e, '/ContractSettleBillInvoiceID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractSettleBillInvoiceID is missing';
    END IF;
    INSERT INTO ContractSettleBillInvoice (ContractSettleBillInvoiceID, WFInstanceID, ContractID, InvoiceItem,
      InvoiceDT, Remark, CreateUserID, CreateDT)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractSettleBillInvoiceID')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/ContractID')),
      WFXmlValue(x, CONCAT(e, '/InvoiceItem')),
      LVXmlDate(x, CONCAT(e, '/InvoiceDT')),
      WFXmlValue(x, CONCAT(e, '/Remark')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      IFNULL(LVXmlDate(x, CONCAT(e, '/CreateDT')), NOW()))
    ON DUPLICATE KEY UPDATE
      WFInstanceID = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceID')), VALUES(WFInstanceID), WFInstanceID),
      ContractID = IF(WFXmlHas(x, CONCAT(e, '/ContractID')), VALUES(ContractID), ContractID),
      InvoiceItem = IF(WFXmlHas(x, CONCAT(e, '/InvoiceItem')), VALUES(InvoiceItem), InvoiceItem),
      InvoiceDT = IF(WFXmlHas(x, CONCAT(e, '/InvoiceDT')), VALUES(InvoiceDT), InvoiceDT),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), VALUES(Remark), Remark),
      CreateUserID = IF(WFXmlHas(x, CONCAT(e, '/CreateUserID')), VALUES(CreateUserID), CreateUserID);
    SET i = i + 1;
  END WHILE;
END$$

-- <ContractSettleBillInvoiceDtl>* (ContractSettleBillInvoiceDtlID, ContractSettleBillInvoiceID or the
-- form's WFInstanceID, InvoiceNumber, InvoiceMoney, Remark): a line saved again changes its row.
CREATE PROCEDURE P1ContractSettleBillInvoiceDtlAdd(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE f VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/ContractSettleBillInvoiceDtl)') DO
    SET e = CONCAT('/root/ContractSettleBillInvoiceDtl[', i, ']');
    SET f = IFNULL(WFXmlValue(x, CONCAT(e, '/ContractSettleBillInvoiceID')),
      (SELECT s.ContractSettleBillInvoiceID FROM ContractSettleBillInvoice s
       WHERE s.WFInstanceID = WFXmlValue(x, CONCAT(e, '/WFInstanceID')) ORDER BY s.CreateDT LIMIT 1));
    IF f IS NULL OR WFXmlValue(x, CONCAT(e, '/ContractSettleBillInvoiceDtlID')) IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ContractSettleBillInvoiceDtlID or its form is missing';
    END IF;
    INSERT INTO ContractSettleBillInvoiceDtl (ContractSettleBillInvoiceDtlID, ContractSettleBillInvoiceID,
      InvoiceNumber, InvoiceMoney, Remark)
    VALUES (WFXmlValue(x, CONCAT(e, '/ContractSettleBillInvoiceDtlID')), f,
      WFXmlValue(x, CONCAT(e, '/InvoiceNumber')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/InvoiceMoney')), 0),
      WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE
      ContractSettleBillInvoiceID = VALUES(ContractSettleBillInvoiceID),
      InvoiceNumber = IF(WFXmlHas(x, CONCAT(e, '/InvoiceNumber')), VALUES(InvoiceNumber), InvoiceNumber),
      InvoiceMoney = IF(WFXmlHas(x, CONCAT(e, '/InvoiceMoney')), VALUES(InvoiceMoney), InvoiceMoney),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), VALUES(Remark), Remark);
    SET i = i + 1;
  END WHILE;
END$$

-- DeleteContractBillDetailsInfo's key contractBillInvoiceDetailId: one line id or a comma list.
CREATE PROCEDURE P1ContractSettleBillInvoiceDtlDelete(IN ContractBillInvoiceDetailId TEXT)
  DELETE FROM ContractSettleBillInvoiceDtl
  WHERE FIND_IN_SET(ContractSettleBillInvoiceDtlID, REPLACE(IFNULL(ContractBillInvoiceDetailId, ''), ' ', ''))$$

DELIMITER ;
