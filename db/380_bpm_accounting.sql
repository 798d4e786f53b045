-- Accounting (012 BPMObject's voucher and accounting models through 009's BPMObjectManager; 001 reads a
-- form's vouchers): a form template's voucher template, vouchers made from form instances with their
-- entries and the entries' assistant items, bill numbers; accounting organisations and their map to the
-- organisations, settlement modes and the accounts they post to, account titles.
-- A voucher template (FormTemplateVch) names, per voucher data item (VchDataItemCode), the form item
-- (or the fixed DataValue) it is read from: Summary, DebitAcct and CreditAcct (an account's id or
-- number), Money (both sides of a line) or DebitMoney and CreditMoney. A form row (RowNum) with an
-- amount makes one line: a debit entry and a credit entry; the other items fall back to the main row
-- (RowNum 0), then to the template's value. A voucher without a number (VchNO NULL) is temporary: its
-- entries can be changed, and CreateVoucher numbers it once debit and credit balance.

CREATE TABLE FormTemplateVch (
  FormTemplateVchID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFTaskTemplateID VARCHAR(36), FormTemplateID VARCHAR(36) NOT NULL, FormTemplateItemID VARCHAR(36),
  VchDataItemID INT NOT NULL DEFAULT 0, VchDataItemName VARCHAR(100), DataValue VARCHAR(500), VchDataItemCode VARCHAR(50),
  KEY (FormTemplateID)
);

-- Vouchers (012 Certificate) and their entries (012 Journalizing; Direction D debit, C credit).
CREATE TABLE Certificate (
  VchID VARCHAR(36) NOT NULL PRIMARY KEY,
  VchNO INT, FormInstanceID VARCHAR(36), WFTaskInstanceID VARCHAR(36), OrgID VARCHAR(36), AccOrgID VARCHAR(36),
  VchSortNO VARCHAR(20), VchSortName VARCHAR(50), VchDate DATETIME, Attachments INT NOT NULL DEFAULT 0,
  Preparer VARCHAR(100), PreparerID VARCHAR(36), Auditor VARCHAR(100), Tallier VARCHAR(100), AccHandler VARCHAR(100),
  SettlementModesSetID VARCHAR(36), CSummary VARCHAR(500), CreateDT DATETIME,
  KEY (FormInstanceID)
);

CREATE TABLE Journalizing (
  VchEntryID VARCHAR(36) NOT NULL PRIMARY KEY,
  VchID VARCHAR(36) NOT NULL, ListOrder INT NOT NULL DEFAULT 0, Summary VARCHAR(500),
  FinancialAccountID VARCHAR(36), FinancialAccountNO VARCHAR(50), FinancialAccountName VARCHAR(200),
  Acct VARCHAR(200), AcctID VARCHAR(36), AcctCodes VARCHAR(200), BillType VARCHAR(50), TransNo VARCHAR(50),
  SettNO VARCHAR(50), SettModeID VARCHAR(36), SettModeName VARCHAR(100), BillDate DATETIME,
  OCMoney DECIMAL(18,2) NOT NULL DEFAULT 0, ODMoney DECIMAL(18,2) NOT NULL DEFAULT 0, CurrencyID VARCHAR(20),
  ExRate DECIMAL(18,6) NOT NULL DEFAULT 1, Direction VARCHAR(1),
  KEY (VchID)
);

-- The assistant items of an entry: the employee (AsstItemID), department, project, customer, supplier.
CREATE TABLE AsstEntry (
  AsstEntryID VARCHAR(36) NOT NULL PRIMARY KEY,
  VchEntryID VARCHAR(36) NOT NULL, AsstItemID VARCHAR(36), DeptID VARCHAR(36), ProjectID VARCHAR(36),
  CustID VARCHAR(36), SupplierID VARCHAR(36),
  KEY (VchEntryID)
);

-- Bill number sequences: one per business type code and month.
CREATE TABLE BillNumberSeq (
  SeqKey VARCHAR(60) NOT NULL PRIMARY KEY,
  SeqValue INT NOT NULL DEFAULT 0
);

-- Accounting organisations (of the accounting system) and the organisation each is mapped to.
CREATE TABLE AccOrg (
  AccOrgID VARCHAR(36) NOT NULL PRIMARY KEY,
  AccOrgCode VARCHAR(50), AccOrgName VARCHAR(200), AccOrgSort INT NOT NULL DEFAULT 0, PAccOrgID VARCHAR(36),
  FiscalYear VARCHAR(10), IsLowest TINYINT(1) NOT NULL DEFAULT 1, ListOrder INT
);

CREATE TABLE OrgAccOrgMap (
  OrgID VARCHAR(36) NOT NULL PRIMARY KEY,
  AccOrgID VARCHAR(36) NOT NULL, FiscalYear VARCHAR(10)
);

-- Settlement modes (012 SettlementModeItem, a dictionary) and the account each posts to per
-- organisation and year (012 SettlementModeSet).
CREATE TABLE SettlementModeItem (
  DictItemID VARCHAR(36) NOT NULL PRIMARY KEY,
  DictItemCode VARCHAR(50), DictItemName VARCHAR(100), ListOrder INT NOT NULL DEFAULT 0, LevelCode VARCHAR(200),
  CashBankType VARCHAR(20)
);

CREATE TABLE SettlementModeSet (
  SettlementModeSetID VARCHAR(36) NOT NULL PRIMARY KEY,
  DataFrom VARCHAR(50), SettlementModeID VARCHAR(36) NOT NULL, CashBankType VARCHAR(20), FinancialAccountID VARCHAR(36),
  FiscalYear SMALLINT NOT NULL DEFAULT 0, OrgID VARCHAR(36), Description VARCHAR(500), ContrastSysNO VARCHAR(50),
  ContrastSysName VARCHAR(100), VchSortCode VARCHAR(20),
  UNIQUE KEY (OrgID, FiscalYear, SettlementModeID)
);

-- Account titles of an accounting organisation and year (012 AccountTitle): a tree by PID.
CREATE TABLE AccountTitle (
  AcctID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgnID VARCHAR(36), FiscalYear INT NOT NULL DEFAULT 0, AcctNO VARCHAR(50), AcctName VARCHAR(200),
  AcctFullName VARCHAR(500), PID VARCHAR(36), IsLowest TINYINT(1) NOT NULL DEFAULT 1,
  KEY (OrgnID, FiscalYear)
);

-- A settlement mode posts to a financial account (005 FinancialAccount, db/140), or else to an account title.

DELIMITER $$

-- Voucher templates

CREATE PROCEDURE P1GetFormTemplateVch(IN p_WFTaskTemplateID VARCHAR(36), IN p_FormTemplateID VARCHAR(36))
  SELECT v.*, t.ItemName FROM FormTemplateVch v LEFT JOIN FormTemplateItem t ON t.FormTemplateItemID = v.FormTemplateItemID
  WHERE (IFNULL(p_FormTemplateID, '') = '' OR v.FormTemplateID = p_FormTemplateID)
    AND (IFNULL(p_WFTaskTemplateID, '') = '' OR v.WFTaskTemplateID = p_WFTaskTemplateID)
  ORDER BY v.VchDataItemID, v.VchDataItemCode$$

-- Saves each <FormTemplateVch> (written anew by id; a new id when it has none); a code that is not a
-- voucher data item is refused.
CREATE PROCEDURE P1AddFormTemplateVch(IN p_xml LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xml;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE code VARCHAR(50);
  WHILE i <= ExtractValue(x, 'count(/root/FormTemplateVch)') DO
    SET e = CONCAT('/root/FormTemplateVch[', i, ']');
    SET code = WFXmlValue(x, CONCAT(e, '/VchDataItemCode'));
    IF IFNULL(code, '') NOT IN ('Summary', 'DebitAcct', 'CreditAcct', 'Money', 'DebitMoney', 'CreditMoney') THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'VchDataItemCode is not a voucher data item';
    END IF;
    REPLACE INTO FormTemplateVch (FormTemplateVchID, WFTaskTemplateID, FormTemplateID, FormTemplateItemID, VchDataItemID, VchDataItemName, DataValue, VchDataItemCode)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/FormTemplateVchID')), CAST(UUID() AS CHAR)),
      WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateID')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateItemID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/VchDataItemID')), 0),
      WFXmlValue(x, CONCAT(e, '/VchDataItemName')),
      WFXmlValue(x, CONCAT(e, '/DataValue')),
      code);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteFormTemplateVch(IN p_IDs TEXT)
  DELETE FROM FormTemplateVch WHERE FIND_IN_SET(FormTemplateVchID, p_IDs)$$

-- The voucher template of a workflow instance's form for a task template, each row with the form's
-- value for its item (the main row's, else the first row's; the template's value for a fixed item).
CREATE PROCEDURE P1GetVchDataItem(IN p_WFTaskTemplateID VARCHAR(36), IN p_WFInstanceID VARCHAR(36))
  SELECT v.FormTemplateVchID, v.WFTaskTemplateID, v.FormTemplateID, v.FormTemplateItemID, v.VchDataItemID, v.VchDataItemName,
         v.VchDataItemCode, t.ItemName,
         IFNULL((SELECT d.DataValue FROM FormData d WHERE d.FormInstanceID = f.FormInstanceID AND d.FormTemplateItemID = v.FormTemplateItemID
                 ORDER BY d.RowNum LIMIT 1), v.DataValue) AS DataValue
  FROM FormInstance f JOIN FormTemplateVch v ON v.FormTemplateID = f.FormTemplateID
  LEFT JOIN FormTemplateItem t ON t.FormTemplateItemID = v.FormTemplateItemID
  WHERE f.WFInstanceID = p_WFInstanceID
    AND (IFNULL(p_WFTaskTemplateID, '') = '' OR IFNULL(v.WFTaskTemplateID, '') IN ('', p_WFTaskTemplateID))
  ORDER BY v.VchDataItemID, v.VchDataItemCode$$

-- Vouchers

-- Builds the temporary voucher of a form instance at a task instance (see the head of this file),
-- replacing the form's earlier temporary voucher. Refused when the form has a numbered voucher, when
-- no line has an amount, or when debit and credit do not balance.
CREATE PROCEDURE P1CreateTmpVch(IN WFTaskInstanceID VARCHAR(36), IN FormInstanceID VARCHAR(36), IN Preparer VARCHAR(100))
BEGIN
  DECLARE vchID VARCHAR(36) DEFAULT CAST(UUID() AS CHAR);
  DECLARE formID VARCHAR(36) DEFAULT FormInstanceID;
  DECLARE taskID VARCHAR(36) DEFAULT WFTaskInstanceID;
  DECLARE tmplID, taskTmplID, orgID, accOrgID, employeeID VARCHAR(36);
  DECLARE debit, credit DECIMAL(18,2);
  SELECT f.FormTemplateID, f.CreateDeptID, IFNULL(u.EmployeeID, f.CreateUserID) INTO tmplID, orgID, employeeID
  FROM FormInstance f LEFT JOIN CYUser u ON u.UserID = f.CreateUserID WHERE f.FormInstanceID = formID;
  IF tmplID IS NULL THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'FormInstanceID does not exist';
  END IF;
  IF EXISTS (SELECT 1 FROM Certificate c WHERE c.FormInstanceID = formID AND c.VchNO IS NOT NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The form already has a voucher';
  END IF;
  SET taskTmplID = (SELECT k.WFTaskTemplateID FROM WFTaskInstance k WHERE k.WFTaskInstanceID = taskID);
  SET accOrgID = (SELECT m.AccOrgID FROM OrgAccOrgMap m WHERE m.OrgID = orgID);
  DROP TEMPORARY TABLE IF EXISTS VchValue;
  CREATE TEMPORARY TABLE VchValue AS
  SELECT r.RowNum, v.VchDataItemCode,
         IF(v.VchDataItemCode LIKE '%Money',
            (SELECT d.DataValue FROM FormData d WHERE d.FormInstanceID = formID AND d.FormTemplateItemID = v.FormTemplateItemID AND d.RowNum = r.RowNum LIMIT 1),
            IFNULL(IFNULL((SELECT d.DataValue FROM FormData d WHERE d.FormInstanceID = formID AND d.FormTemplateItemID = v.FormTemplateItemID AND d.RowNum = r.RowNum LIMIT 1),
                          (SELECT d.DataValue FROM FormData d WHERE d.FormInstanceID = formID AND d.FormTemplateItemID = v.FormTemplateItemID AND d.RowNum = 0 LIMIT 1)),
                   IF(v.FormTemplateItemID IS NULL OR v.FormTemplateItemID = '', v.DataValue, NULL))) AS DataValue
  FROM (SELECT DISTINCT d.RowNum FROM FormData d WHERE d.FormInstanceID = formID) r
  JOIN FormTemplateVch v ON v.FormTemplateID = tmplID AND IFNULL(v.WFTaskTemplateID, '') IN ('', IFNULL(taskTmplID, ''));
  DROP TEMPORARY TABLE IF EXISTS VchLine;
  CREATE TEMPORARY TABLE VchLine AS
  SELECT RowNum, MAX(IF(VchDataItemCode = 'Summary', DataValue, NULL)) AS Summary,
         MAX(IF(VchDataItemCode = 'DebitAcct', DataValue, NULL)) AS DebitAcct,
         MAX(IF(VchDataItemCode = 'CreditAcct', DataValue, NULL)) AS CreditAcct,
         IFNULL(MAX(IF(VchDataItemCode = 'DebitMoney' AND DataValue REGEXP '^-?[0-9]+(\\.[0-9]+)?$', CAST(DataValue AS DECIMAL(18,2)), NULL)),
                MAX(IF(VchDataItemCode = 'Money' AND DataValue REGEXP '^-?[0-9]+(\\.[0-9]+)?$', CAST(DataValue AS DECIMAL(18,2)), NULL))) AS DebitMoney,
         IFNULL(MAX(IF(VchDataItemCode = 'CreditMoney' AND DataValue REGEXP '^-?[0-9]+(\\.[0-9]+)?$', CAST(DataValue AS DECIMAL(18,2)), NULL)),
                MAX(IF(VchDataItemCode = 'Money' AND DataValue REGEXP '^-?[0-9]+(\\.[0-9]+)?$', CAST(DataValue AS DECIMAL(18,2)), NULL))) AS CreditMoney
  FROM VchValue GROUP BY RowNum
  HAVING IFNULL(DebitMoney, 0) <> 0 OR IFNULL(CreditMoney, 0) <> 0;
  SELECT IFNULL(SUM(DebitMoney), 0), IFNULL(SUM(CreditMoney), 0) INTO debit, credit FROM VchLine;
  IF debit = 0 AND credit = 0 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No line of the form has an amount';
  END IF;
  IF debit <> credit THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Debit and credit do not balance';
  END IF;
  DELETE a FROM AsstEntry a JOIN Journalizing j ON j.VchEntryID = a.VchEntryID JOIN Certificate c ON c.VchID = j.VchID WHERE c.FormInstanceID = formID;
  DELETE j FROM Journalizing j JOIN Certificate c ON c.VchID = j.VchID WHERE c.FormInstanceID = formID;
  DELETE c FROM Certificate c WHERE c.FormInstanceID = formID;
  INSERT INTO Certificate (VchID, FormInstanceID, WFTaskInstanceID, OrgID, AccOrgID, VchSortNO, VchSortName, VchDate, Attachments, Preparer, CSummary, CreateDT)
  VALUES (vchID, formID, taskID, orgID, accOrgID, '记', '记账凭证', CURDATE(), 0, Preparer,
          (SELECT l.Summary FROM VchLine l ORDER BY l.RowNum LIMIT 1), NOW());
  INSERT INTO Journalizing (VchEntryID, VchID, ListOrder, Summary, FinancialAccountID, FinancialAccountNO, FinancialAccountName, Acct, AcctID, AcctCodes, ODMoney, OCMoney, CurrencyID, ExRate, Direction)
  SELECT CAST(UUID() AS CHAR), vchID, l.RowNum * 2 + s.n, l.Summary, a.AcctID, IFNULL(a.AcctNO, IF(s.n = 0, l.DebitAcct, l.CreditAcct)),
         a.AcctFullName, a.AcctFullName, a.AcctID, IFNULL(a.AcctNO, IF(s.n = 0, l.DebitAcct, l.CreditAcct)),
         IF(s.n = 0, IFNULL(l.DebitMoney, 0), 0), IF(s.n = 1, IFNULL(l.CreditMoney, 0), 0), 'RMB', 1, IF(s.n = 0, 'D', 'C')
  FROM VchLine l JOIN (SELECT 0 AS n UNION ALL SELECT 1) s
  LEFT JOIN AccountTitle a ON a.AcctID = (SELECT t.AcctID FROM AccountTitle t
                                          WHERE t.AcctID = IF(s.n = 0, l.DebitAcct, l.CreditAcct)
                                             OR (t.AcctNO = IF(s.n = 0, l.DebitAcct, l.CreditAcct) AND t.OrgnID <=> accOrgID)
                                          ORDER BY t.AcctID = IF(s.n = 0, l.DebitAcct, l.CreditAcct) DESC, t.FiscalYear DESC LIMIT 1)
  WHERE IF(s.n = 0, IFNULL(l.DebitMoney, 0), IFNULL(l.CreditMoney, 0)) <> 0;
  INSERT INTO AsstEntry (AsstEntryID, VchEntryID, AsstItemID, DeptID)
  SELECT CAST(UUID() AS CHAR), j.VchEntryID, employeeID, orgID FROM Journalizing j WHERE j.VchID = vchID;
END$$

-- Numbers a temporary voucher: the next number of its organisation, year and voucher sort. Refused when
-- it is already numbered, does not exist or does not balance.
CREATE PROCEDURE P1CreateA2Vch(IN p_VchID VARCHAR(36))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM Certificate WHERE VchID = p_VchID AND VchNO IS NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No temporary voucher with this VchID';
  END IF;
  IF (SELECT SUM(ODMoney) <> SUM(OCMoney) FROM Journalizing WHERE VchID = p_VchID) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Debit and credit do not balance';
  END IF;
  UPDATE Certificate c
  JOIN (SELECT IFNULL(MAX(n.VchNO), 0) + 1 AS NextNO FROM Certificate n JOIN Certificate s ON s.VchID = p_VchID
        WHERE n.OrgID <=> s.OrgID AND YEAR(n.VchDate) = YEAR(s.VchDate) AND n.VchSortNO <=> s.VchSortNO AND n.VchNO IS NOT NULL) x
  SET c.VchNO = x.NextNO, c.Tallier = c.Preparer
  WHERE c.VchID = p_VchID;
END$$

-- The columns of 012 Certificate (and 002 Certificates) for a voucher; no VchDateX (012 has only its getter).
CREATE VIEW CertificateInfo AS
SELECT c.*, a.AccOrgName, t.FormTemplateName AS TitleName, f.WFInstanceID
FROM Certificate c
LEFT JOIN AccOrg a ON a.AccOrgID = c.AccOrgID
LEFT JOIN FormInstance f ON f.FormInstanceID = c.FormInstanceID
LEFT JOIN FormTemplate t ON t.FormTemplateID = f.FormTemplateID$$

-- The vouchers of a form instance (temporary and numbered).
CREATE PROCEDURE P1GetVchListByFormInstanceID(IN p_FormInstanceID VARCHAR(36))
  SELECT * FROM CertificateInfo WHERE FormInstanceID = p_FormInstanceID ORDER BY CreateDT$$

CREATE PROCEDURE P1GetVchEntry(IN p_VchID VARCHAR(36))
  SELECT * FROM Journalizing WHERE VchID = p_VchID ORDER BY ListOrder$$

-- The entries of the vouchers of a workflow instance's forms made at a task of the task template (all
-- tasks when NULL).
CREATE PROCEDURE P1GetWFEntryInfo(IN p_WFInstanceID VARCHAR(36), IN p_WFTaskTempleteID VARCHAR(36))
  SELECT j.* FROM Journalizing j JOIN CertificateInfo c ON c.VchID = j.VchID
  LEFT JOIN WFTaskInstance k ON k.WFTaskInstanceID = c.WFTaskInstanceID
  WHERE c.WFInstanceID = p_WFInstanceID AND (IFNULL(p_WFTaskTempleteID, '') = '' OR k.WFTaskTemplateID = p_WFTaskTempleteID)
  ORDER BY c.CreateDT, j.ListOrder$$

-- Changes the columns each <TmpA2VchEntry> (012 Journalizing) holds, on an entry of a temporary voucher.
CREATE PROCEDURE P1UpdateTmpA2VchEntry(IN p_TmpA2VchEntry LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_TmpA2VchEntry;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/TmpA2VchEntry)') DO
    SET e = CONCAT('/root/TmpA2VchEntry[', i, ']');
    SET id = WFXmlValue(x, CONCAT(e, '/VchEntryID'));
    IF NOT EXISTS (SELECT 1 FROM Journalizing j JOIN Certificate c ON c.VchID = j.VchID WHERE j.VchEntryID = id AND c.VchNO IS NULL) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No entry of a temporary voucher with this VchEntryID';
    END IF;
    UPDATE Journalizing SET
      Summary = IF(WFXmlHas(x, CONCAT(e, '/Summary')), WFXmlValue(x, CONCAT(e, '/Summary')), Summary),
      FinancialAccountID = IF(WFXmlHas(x, CONCAT(e, '/FinancialAccountID')), WFXmlValue(x, CONCAT(e, '/FinancialAccountID')), FinancialAccountID),
      FinancialAccountNO = IF(WFXmlHas(x, CONCAT(e, '/FinancialAccountNO')), WFXmlValue(x, CONCAT(e, '/FinancialAccountNO')), FinancialAccountNO),
      FinancialAccountName = IF(WFXmlHas(x, CONCAT(e, '/FinancialAccountName')), WFXmlValue(x, CONCAT(e, '/FinancialAccountName')), FinancialAccountName),
      Acct = IF(WFXmlHas(x, CONCAT(e, '/Acct')), WFXmlValue(x, CONCAT(e, '/Acct')), Acct),
      AcctID = IF(WFXmlHas(x, CONCAT(e, '/AcctID')), WFXmlValue(x, CONCAT(e, '/AcctID')), AcctID),
      AcctCodes = IF(WFXmlHas(x, CONCAT(e, '/AcctCodes')), WFXmlValue(x, CONCAT(e, '/AcctCodes')), AcctCodes),
      BillType = IF(WFXmlHas(x, CONCAT(e, '/BillType')), WFXmlValue(x, CONCAT(e, '/BillType')), BillType),
      TransNo = IF(WFXmlHas(x, CONCAT(e, '/TransNo')), WFXmlValue(x, CONCAT(e, '/TransNo')), TransNo),
      SettNO = IF(WFXmlHas(x, CONCAT(e, '/SettNO')), WFXmlValue(x, CONCAT(e, '/SettNO')), SettNO),
      SettModeID = IF(WFXmlHas(x, CONCAT(e, '/SettModeID')), WFXmlValue(x, CONCAT(e, '/SettModeID')), SettModeID),
      SettModeName = IF(WFXmlHas(x, CONCAT(e, '/SettModeName')), WFXmlValue(x, CONCAT(e, '/SettModeName')), SettModeName),
      BillDate = IF(WFXmlHas(x, CONCAT(e, '/BillDate')), BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/BillDate'))), BillDate),
      OCMoney = IF(WFXmlHas(x, CONCAT(e, '/OCMoney')), IFNULL(WFXmlValue(x, CONCAT(e, '/OCMoney')), 0), OCMoney),
      ODMoney = IF(WFXmlHas(x, CONCAT(e, '/ODMoney')), IFNULL(WFXmlValue(x, CONCAT(e, '/ODMoney')), 0), ODMoney),
      CurrencyID = IF(WFXmlHas(x, CONCAT(e, '/CurrencyID')), WFXmlValue(x, CONCAT(e, '/CurrencyID')), CurrencyID),
      ExRate = IF(WFXmlHas(x, CONCAT(e, '/ExRate')), IFNULL(NULLIF(WFXmlValue(x, CONCAT(e, '/ExRate')), '0'), 1), ExRate),
      Direction = IF(WFXmlHas(x, CONCAT(e, '/Direction')), WFXmlValue(x, CONCAT(e, '/Direction')), Direction)
    WHERE VchEntryID = id;
    SET i = i + 1;
  END WHILE;
END$$

-- The assistant items of an entry, with the employee's and department's names.
CREATE PROCEDURE P1GetAsstEntry(IN p_VchEntryID VARCHAR(36))
  SELECT a.*, (SELECT MIN(u.UserName) FROM CYUser u WHERE a.AsstItemID IN (u.EmployeeID, u.UserID)) AS AsstItemName, o.OrgName AS DeptName
  FROM AsstEntry a LEFT JOIN CYOrg o ON o.OrgID = a.DeptID
  WHERE a.VchEntryID = p_VchEntryID$$

-- Sets one assistant item column (ColName, one of AsstEntry's item columns) of an entry of a
-- temporary voucher.
CREATE PROCEDURE P1UpdateTmpA2AsstEntry(IN AsstEntryID VARCHAR(36), IN ColName VARCHAR(64), IN AsstItemID VARCHAR(36))
BEGIN
  IF ColName IN ('AsstEntryID', 'VchEntryID') OR NOT EXISTS (SELECT 1 FROM information_schema.COLUMNS
      WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'AsstEntry' AND COLUMN_NAME = ColName) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ColName is not an assistant item column';
  END IF;
  IF NOT EXISTS (SELECT 1 FROM AsstEntry a JOIN Journalizing j ON j.VchEntryID = a.VchEntryID JOIN Certificate c ON c.VchID = j.VchID
                 WHERE a.AsstEntryID = AsstEntryID AND c.VchNO IS NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No assistant entry of a temporary voucher with this AsstEntryID';
  END IF;
  SET @BudgeAsstSql = CONCAT('UPDATE AsstEntry SET `', ColName, '` = ? WHERE AsstEntryID = ?'), @BudgeAsstItem = AsstItemID, @BudgeAsstEntry = AsstEntryID;
  PREPARE s FROM @BudgeAsstSql;
  EXECUTE s USING @BudgeAsstItem, @BudgeAsstEntry;
  DEALLOCATE PREPARE s;
END$$

-- The numbered vouchers of a workflow instance's forms, of one task instance (or of the task
-- instances of one task template) when given.
CREATE PROCEDURE P1PrintVch(IN WFInstanceID VARCHAR(36), IN WFTaskInstanceID VARCHAR(36))
  SELECT c.* FROM CertificateInfo c LEFT JOIN WFTaskInstance k ON k.WFTaskInstanceID = c.WFTaskInstanceID
  WHERE c.WFInstanceID = WFInstanceID AND c.VchNO IS NOT NULL
    AND (IFNULL(WFTaskInstanceID, '') = '' OR WFTaskInstanceID IN (c.WFTaskInstanceID, k.WFTaskTemplateID))
  ORDER BY c.VchNO$$

CREATE PROCEDURE P1PrintVchEntry(IN WFInstanceID VARCHAR(36), IN WFTaskInstanceID VARCHAR(36))
  SELECT j.* FROM Journalizing j JOIN CertificateInfo c ON c.VchID = j.VchID
  LEFT JOIN WFTaskInstance k ON k.WFTaskInstanceID = c.WFTaskInstanceID
  WHERE c.WFInstanceID = WFInstanceID AND c.VchNO IS NOT NULL
    AND (IFNULL(WFTaskInstanceID, '') = '' OR WFTaskInstanceID IN (c.WFTaskInstanceID, k.WFTaskTemplateID))
  ORDER BY c.VchNO, j.ListOrder$$

-- The next bill number of a workflow instance: its business type's code (BILL without one), the month
-- and the month's next number of that code, e.g. FYBX2026120001. The counter is raised in one statement,
-- so no two calls get the same number.
CREATE PROCEDURE P0NewBillNumberGet(IN WFInstanceID VARCHAR(36))
BEGIN
  DECLARE prefix VARCHAR(60) DEFAULT CONCAT(IFNULL((SELECT b.WFBisTypeCode FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID
                                                    JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID WHERE i.WFInstanceID = WFInstanceID), 'BILL'),
                                            DATE_FORMAT(NOW(), '%Y%m'));
  INSERT INTO BillNumberSeq (SeqKey, SeqValue) VALUES (prefix, LAST_INSERT_ID(1))
  ON DUPLICATE KEY UPDATE SeqValue = LAST_INSERT_ID(SeqValue + 1);
  SELECT CONCAT(prefix, LPAD(LAST_INSERT_ID(), 4, '0')) AS BillNumber;
END$$

-- Accounting organisations

-- The accounting organisations under PID (all when NULL) whose code or name holds KeyWords.
CREATE PROCEDURE P2AccOrgGet(IN PID VARCHAR(36), IN KeyWords VARCHAR(100))
  SELECT a.AccOrgID, a.AccOrgCode, a.AccOrgName, CONCAT(a.AccOrgCode, ' ', a.AccOrgName) AS AccOrgCodeName, a.AccOrgSort,
         a.PAccOrgID AS POrgID, a.ListOrder, a.IsLowest, a.FiscalYear
  FROM AccOrg a
  WHERE (IFNULL(PID, '') = '' OR a.PAccOrgID = PID)
    AND (IFNULL(KeyWords, '') = '' OR a.AccOrgCode LIKE CONCAT('%', KeyWords, '%') OR a.AccOrgName LIKE CONCAT('%', KeyWords, '%'))
  ORDER BY a.ListOrder, a.AccOrgCode$$

-- The organisations under POrgID with the accounting organisation each is mapped to.
CREATE PROCEDURE P1AccOrgGet(IN POrgID VARCHAR(36))
  SELECT o.OrgID, o.OrgCode, o.OrgName, o.OrgSort, a.AccOrgID, a.AccOrgName, a.AccOrgCode,
         CONCAT(a.AccOrgCode, ' ', a.AccOrgName) AS AccOrgCodeName, a.AccOrgSort, o.POrgID, o.ListOrder, o.IsLowest, m.FiscalYear
  FROM CYOrg o LEFT JOIN OrgAccOrgMap m ON m.OrgID = o.OrgID LEFT JOIN AccOrg a ON a.AccOrgID = m.AccOrgID
  WHERE IFNULL(POrgID, '') = '' OR o.POrgID = POrgID ORDER BY o.ListOrder, o.OrgCode$$

-- Maps each <AccOrg>'s organisation to its accounting organisation (which must exist).
CREATE PROCEDURE P1AccOrgUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE acc VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/AccOrg)') DO
    SET e = CONCAT('/root/AccOrg[', i, ']');
    SET acc = WFXmlValue(x, CONCAT(e, '/AccOrgID'));
    IF NOT EXISTS (SELECT 1 FROM AccOrg a WHERE a.AccOrgID = acc) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'AccOrgID does not exist';
    END IF;
    REPLACE INTO OrgAccOrgMap (OrgID, AccOrgID, FiscalYear)
    VALUES (WFXmlValue(x, CONCAT(e, '/OrgID')), acc, WFXmlValue(x, CONCAT(e, '/FiscalYear')));
    SET i = i + 1;
  END WHILE;
END$$

-- Removes the maps of the organisations of the comma list.
CREATE PROCEDURE P1AccOrgDelete(IN DeleteIDs TEXT)
  DELETE FROM OrgAccOrgMap WHERE FIND_IN_SET(OrgID, DeleteIDs)$$

-- The mapped organisations with their accounting organisations.
CREATE PROCEDURE P1GetMappedAccOrg()
  SELECT o.OrgID, o.OrgCode, o.OrgName, o.OrgSort, a.AccOrgID, a.AccOrgName, a.AccOrgCode,
         CONCAT(a.AccOrgCode, ' ', a.AccOrgName) AS AccOrgCodeName, a.AccOrgSort, o.POrgID, o.ListOrder, o.IsLowest, m.FiscalYear
  FROM OrgAccOrgMap m JOIN AccOrg a ON a.AccOrgID = m.AccOrgID LEFT JOIN CYOrg o ON o.OrgID = m.OrgID
  ORDER BY a.AccOrgCode, o.OrgCode$$

-- Settlement modes and accounts

CREATE PROCEDURE P1GetSettlementMode()
  SELECT * FROM SettlementModeItem ORDER BY ListOrder, DictItemCode$$

-- The settlement modes of an organisation and year with the account each posts to (a financial account
-- or an account title).
CREATE PROCEDURE P1GetSettlementModeSet(IN OrgID VARCHAR(36), IN FiscalYear INT)
  SELECT s.SettlementModeSetID, s.DataFrom, s.SettlementModeID, i.DictItemCode AS SettlementModeNO, i.DictItemName AS SettlementModeName,
         IFNULL(s.CashBankType, i.CashBankType) AS CashBankType, s.FinancialAccountID, IFNULL(f.FinancialAccountNO, a.AcctNO) AS FinancialAccountNO,
         IFNULL(f.FinancialAccountName, a.AcctFullName) AS FinancialAccountName, s.FiscalYear, s.OrgID, s.Description, s.ContrastSysNO, s.ContrastSysName, s.VchSortCode
  FROM SettlementModeSet s LEFT JOIN SettlementModeItem i ON i.DictItemID = s.SettlementModeID
  LEFT JOIN FinancialAccount f ON f.FinancialAccountID = s.FinancialAccountID
  LEFT JOIN AccountTitle a ON a.AcctID = s.FinancialAccountID
  WHERE (IFNULL(OrgID, '') = '' OR s.OrgID = OrgID) AND (FiscalYear IS NULL OR FiscalYear = 0 OR s.FiscalYear = FiscalYear)
  ORDER BY i.ListOrder, i.DictItemCode$$

-- Saves each <SettlementModeSet> (by id, or by organisation, year and mode; a new id when it has none);
-- the mode must be a settlement mode.
CREATE PROCEDURE P1SettlementModeSetUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE mode, id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/SettlementModeSet)') DO
    SET e = CONCAT('/root/SettlementModeSet[', i, ']');
    SET mode = WFXmlValue(x, CONCAT(e, '/SettlementModeID')), id = WFXmlValue(x, CONCAT(e, '/SettlementModeSetID'));
    IF NOT EXISTS (SELECT 1 FROM SettlementModeItem m WHERE m.DictItemID = mode) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'SettlementModeID is not a settlement mode';
    END IF;
    DELETE FROM SettlementModeSet WHERE SettlementModeSetID = id
      OR (OrgID <=> WFXmlValue(x, CONCAT(e, '/OrgID')) AND FiscalYear = IFNULL(WFXmlValue(x, CONCAT(e, '/FiscalYear')), 0) AND SettlementModeID = mode);
    INSERT INTO SettlementModeSet (SettlementModeSetID, DataFrom, SettlementModeID, CashBankType, FinancialAccountID, FiscalYear, OrgID, Description, ContrastSysNO, ContrastSysName, VchSortCode)
    VALUES (IFNULL(id, CAST(UUID() AS CHAR)),
      WFXmlValue(x, CONCAT(e, '/DataFrom')),
      mode,
      WFXmlValue(x, CONCAT(e, '/CashBankType')),
      WFXmlValue(x, CONCAT(e, '/FinancialAccountID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/FiscalYear')), 0),
      WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/ContrastSysNO')),
      WFXmlValue(x, CONCAT(e, '/ContrastSysName')),
      WFXmlValue(x, CONCAT(e, '/VchSortCode')));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteMappedSettlementMode(IN ID TEXT)
  DELETE FROM SettlementModeSet WHERE FIND_IN_SET(SettlementModeSetID, ID)$$

-- The account titles of an accounting organisation and year under PID (each filter all when NULL).
CREATE PROCEDURE P1GetAccountTitle(IN PID VARCHAR(36), IN `Year` INT, IN OrgnID VARCHAR(36))
  SELECT t.AcctID, t.OrgnID, t.AcctNO, t.AcctFullName, a.AccOrgName AS OrgnName, t.PID, t.IsLowest
  FROM AccountTitle t LEFT JOIN AccOrg a ON a.AccOrgID = t.OrgnID
  WHERE (IFNULL(PID, '') = '' OR t.PID = PID) AND (`Year` IS NULL OR `Year` = 0 OR t.FiscalYear = `Year`)
    AND (IFNULL(OrgnID, '') = '' OR t.OrgnID = OrgnID)
  ORDER BY t.AcctNO$$

DELIMITER ;
