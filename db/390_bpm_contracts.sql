-- Contracts, their items and payments, and the number sequences (009 ContractManagement and
-- BPMObjectManager.Vouchers's GenerateContractNumber and GetSequenceNumber).
-- ContractStatus: 0 entered, 1 released (ReleaseContract). PaidAmount, on a contract and on an item,
-- is the sum of the payment items against it (their PayableAmount) and what PayMentContractItem
-- adds; an item's PaymentStatus is 1 once a payment names it.

CREATE TABLE Contract (
  ContractID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), ContractCode VARCHAR(100), ContractName VARCHAR(200), ContractType VARCHAR(50),
  InitContractAmount DECIMAL(18,2) NOT NULL DEFAULT 0, ContractAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  ContractContent TEXT, ContractPrepayment DECIMAL(18,2) NOT NULL DEFAULT 0,
  PartyAUnitsID VARCHAR(36), PartyAUnitsCode VARCHAR(50), PartyAUnitsName VARCHAR(200), PartyAUnitsMaster VARCHAR(100),
  PartyAUnitsOperator VARCHAR(100), PartyBUnitsID VARCHAR(36), PartyBUnitsCode VARCHAR(50), PartyBUnitsName VARCHAR(200),
  PartyBUnitsMaster VARCHAR(100), PartyBUnitsBank VARCHAR(100), PartyBUnitsBankName VARCHAR(200), PartyBBankAccount VARCHAR(100),
  CreateUserID VARCHAR(36), Creator VARCHAR(100), CreateDT DATETIME, CreateDeptID VARCHAR(36), Description VARCHAR(500),
  PaymentCondition VARCHAR(200), DictItemID VARCHAR(36), DictItemName VARCHAR(200), AsstItemName VARCHAR(200),
  ContractStatus SMALLINT NOT NULL DEFAULT 0, InputMode TINYINT(1) NOT NULL DEFAULT 0, SetPriceMode VARCHAR(50),
  SetPriceModeName VARCHAR(100), IsFundsUse TINYINT(1) NOT NULL DEFAULT 0, IsGreateIinterest TINYINT(1) NOT NULL DEFAULT 0,
  BudgeIndicatorID VARCHAR(36), BudgeIndicatorName VARCHAR(200), PaidAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  UNIQUE KEY (ContractCode), KEY (WFInstanceID)
);

CREATE TABLE ContractItem (
  ContractItemID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractID VARCHAR(36), BudgeIndicatorID VARCHAR(36), BudgeIndicatorName VARCHAR(200), ContractItemName VARCHAR(200),
  CalcUnitID VARCHAR(36), CalcUnitName VARCHAR(100), ContractItemPrice DECIMAL(18,2) NOT NULL DEFAULT 0,
  ContractItemQty DECIMAL(18,4) NOT NULL DEFAULT 0, ContractItemAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  AfterModifyPrice DECIMAL(18,2) NOT NULL DEFAULT 0, AfterModifyQty DECIMAL(18,4) NOT NULL DEFAULT 0,
  AfterModifyAmount DECIMAL(18,2) NOT NULL DEFAULT 0, Description VARCHAR(500), PaymentStatus INT NOT NULL DEFAULT 0,
  PaidAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  KEY (ContractID)
);

CREATE TABLE ContractPayment (
  ContractPaymentID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractID VARCHAR(36), ContractPaymentCode VARCHAR(100), PaymentDt DATETIME, OperatorID VARCHAR(36),
  Operator VARCHAR(100), OperatorDeptID VARCHAR(36), CreateDT DATETIME, Description VARCHAR(500), WFInstanceID VARCHAR(36),
  KEY (ContractID), KEY (WFInstanceID)
);

CREATE TABLE ContractPaymentItem (
  ContractPaymentItemID VARCHAR(36) NOT NULL PRIMARY KEY,
  ContractPaymentID VARCHAR(36), ContractItemID VARCHAR(36), ContractID VARCHAR(36), DictItemID VARCHAR(36),
  DictItemName VARCHAR(200), Memo VARCHAR(200), PayableAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  DenominatedAmount DECIMAL(18,2) NOT NULL DEFAULT 0, ChargeAmount DECIMAL(18,2) NOT NULL DEFAULT 0,
  PayActullyAmount DECIMAL(18,2) NOT NULL DEFAULT 0, DebitRetentions DECIMAL(18,2) NOT NULL DEFAULT 0,
  DebitTax DECIMAL(18,2) NOT NULL DEFAULT 0, Description VARCHAR(500), PaymentDt DATETIME,
  BudgeIndicatorID VARCHAR(36), BudgeIndicatorName VARCHAR(200),
  KEY (ContractPaymentID), KEY (ContractID)
);

-- The last number drawn of each code's sequence.
CREATE TABLE FlowNumber (
  FlowCode VARCHAR(50) NOT NULL PRIMARY KEY,
  CurrentNumber BIGINT NOT NULL DEFAULT 0
);

DELIMITER $$

-- Numbering: the next number of the code's sequence (1 on its first use), as SheetNo. The row's
-- lock makes two callers draw two numbers.
CREATE PROCEDURE P0GetNewFlowNumber(IN p_sCode VARCHAR(50))
BEGIN
  INSERT INTO FlowNumber (FlowCode, CurrentNumber) VALUES (p_sCode, LAST_INSERT_ID(1))
    ON DUPLICATE KEY UPDATE CurrentNumber = LAST_INSERT_ID(CurrentNumber + 1);
  SELECT CAST(LAST_INSERT_ID() AS CHAR) AS SheetNo;
END$$

-- The column of a table that an order field names (NULL when it has none).
CREATE FUNCTION ContractOrderColumn(p_Table VARCHAR(64), p_Field VARCHAR(100)) RETURNS VARCHAR(64) READS SQL DATA
  RETURN (SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = p_Table
    AND COLUMN_NAME = p_Field)$$

-- Contracts

-- Saves the items at e of x (ContractItems/ContractItem) under the contract: a new id is added, an
-- item already there changes (what was paid against it stays).
CREATE PROCEDURE ContractItemsSave(IN x LONGTEXT, IN e VARCHAR(200), IN p_ContractID VARCHAR(36))
BEGIN
  DECLARE j INT DEFAULT 1;
  DECLARE f VARCHAR(300);
  WHILE j <= ExtractValue(x, CONCAT('count(', e, ')')) DO
    SET f = CONCAT(e, '[', j, ']');
    INSERT INTO ContractItem (ContractItemID, ContractID, BudgeIndicatorID, BudgeIndicatorName, ContractItemName, CalcUnitID, CalcUnitName, ContractItemPrice, ContractItemQty, ContractItemAmount, AfterModifyPrice, AfterModifyQty, AfterModifyAmount, Description, PaymentStatus)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(f, '/ContractItemID')), CAST(UUID() AS CHAR(36))),
      IFNULL(p_ContractID, WFXmlValue(x, CONCAT(f, '/ContractID'))),
      WFXmlValue(x, CONCAT(f, '/BudgeIndicatorID')),
      WFXmlValue(x, CONCAT(f, '/BudgeIndicatorName')),
      WFXmlValue(x, CONCAT(f, '/ContractItemName')),
      WFXmlValue(x, CONCAT(f, '/CalcUnitID')),
      WFXmlValue(x, CONCAT(f, '/CalcUnitName')),
      IFNULL(WFXmlValue(x, CONCAT(f, '/ContractItemPrice')), 0),
      IFNULL(WFXmlValue(x, CONCAT(f, '/ContractItemQty')), 0),
      IFNULL(WFXmlValue(x, CONCAT(f, '/ContractItemAmount')), 0),
      IFNULL(WFXmlValue(x, CONCAT(f, '/AfterModifyPrice')), 0),
      IFNULL(WFXmlValue(x, CONCAT(f, '/AfterModifyQty')), 0),
      IFNULL(WFXmlValue(x, CONCAT(f, '/AfterModifyAmount')), 0),
      WFXmlValue(x, CONCAT(f, '/Description')),
      IFNULL(WFXmlValue(x, CONCAT(f, '/PaymentStatus')), 0))
    ON DUPLICATE KEY UPDATE ContractID = VALUES(ContractID), BudgeIndicatorID = VALUES(BudgeIndicatorID),
      BudgeIndicatorName = VALUES(BudgeIndicatorName), ContractItemName = VALUES(ContractItemName),
      CalcUnitID = VALUES(CalcUnitID), CalcUnitName = VALUES(CalcUnitName), ContractItemPrice = VALUES(ContractItemPrice),
      ContractItemQty = VALUES(ContractItemQty), ContractItemAmount = VALUES(ContractItemAmount),
      AfterModifyPrice = VALUES(AfterModifyPrice), AfterModifyQty = VALUES(AfterModifyQty),
      AfterModifyAmount = VALUES(AfterModifyAmount), Description = VALUES(Description),
      PaymentStatus = GREATEST(PaymentStatus, VALUES(PaymentStatus));
    SET j = j + 1;
  END WHILE;
END$$

-- The count a write returns is of the rows it changed (a contract and its items).
CREATE PROCEDURE P1AddContract(IN p_xmlContract LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlContract;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/Contract)') DO
    SET e = CONCAT('/root/Contract[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/ContractID')), CAST(UUID() AS CHAR(36)));
    INSERT INTO Contract (ContractID, WFInstanceID, ContractCode, ContractName, ContractType, InitContractAmount, ContractAmount, ContractContent, ContractPrepayment, PartyAUnitsID, PartyAUnitsCode, PartyAUnitsName, PartyAUnitsMaster, PartyAUnitsOperator, PartyBUnitsID, PartyBUnitsCode, PartyBUnitsName, PartyBUnitsMaster, PartyBUnitsBank, PartyBUnitsBankName, PartyBBankAccount, CreateUserID, Creator, CreateDT, CreateDeptID, Description, PaymentCondition, DictItemID, DictItemName, AsstItemName, ContractStatus, InputMode, SetPriceMode, SetPriceModeName, IsFundsUse, IsGreateIinterest, BudgeIndicatorID, BudgeIndicatorName)
    VALUES (id,
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/ContractCode')),
      WFXmlValue(x, CONCAT(e, '/ContractName')),
      WFXmlValue(x, CONCAT(e, '/ContractType')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/InitContractAmount')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ContractAmount')), 0),
      WFXmlValue(x, CONCAT(e, '/ContractContent')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ContractPrepayment')), 0),
      WFXmlValue(x, CONCAT(e, '/PartyAUnitsID')),
      WFXmlValue(x, CONCAT(e, '/PartyAUnitsCode')),
      WFXmlValue(x, CONCAT(e, '/PartyAUnitsName')),
      WFXmlValue(x, CONCAT(e, '/PartyAUnitsMaster')),
      WFXmlValue(x, CONCAT(e, '/PartyAUnitsOperator')),
      WFXmlValue(x, CONCAT(e, '/PartyBUnitsID')),
      WFXmlValue(x, CONCAT(e, '/PartyBUnitsCode')),
      WFXmlValue(x, CONCAT(e, '/PartyBUnitsName')),
      WFXmlValue(x, CONCAT(e, '/PartyBUnitsMaster')),
      WFXmlValue(x, CONCAT(e, '/PartyBUnitsBank')),
      WFXmlValue(x, CONCAT(e, '/PartyBUnitsBankName')),
      WFXmlValue(x, CONCAT(e, '/PartyBBankAccount')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      WFXmlValue(x, CONCAT(e, '/Creator')),
      IFNULL(FormXmlDate(x, CONCAT(e, '/CreateDT')), NOW()),
      WFXmlValue(x, CONCAT(e, '/CreateDeptID')),
      WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/PaymentCondition')),
      WFXmlValue(x, CONCAT(e, '/DictItemID')),
      WFXmlValue(x, CONCAT(e, '/DictItemName')),
      WFXmlValue(x, CONCAT(e, '/AsstItemName')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ContractStatus')), 0),
      (WFXmlValue(x, CONCAT(e, '/InputMode')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/SetPriceMode')),
      WFXmlValue(x, CONCAT(e, '/SetPriceModeName')),
      (WFXmlValue(x, CONCAT(e, '/IsFundsUse')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsGreateIinterest')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')),
      WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')));
    CALL ContractItemsSave(x, CONCAT(e, '/ContractItems/ContractItem'), id);
    SET i = i + 1;
  END WHILE;
END$$

-- Changes each contract of the XML (the elements it holds); with ContractItems, the contract's
-- items become those it lists (unpaid items it leaves out are removed).
CREATE PROCEDURE P1UpdateContract(IN p_xmlContract LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlContract;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/Contract)') DO
    SET e = CONCAT('/root/Contract[', i, ']');
    SET id = WFXmlValue(x, CONCAT(e, '/ContractID'));
    UPDATE Contract SET
      WFInstanceID = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceID')), WFXmlValue(x, CONCAT(e, '/WFInstanceID')), WFInstanceID),
      ContractCode = IF(WFXmlHas(x, CONCAT(e, '/ContractCode')), WFXmlValue(x, CONCAT(e, '/ContractCode')), ContractCode),
      ContractName = IF(WFXmlHas(x, CONCAT(e, '/ContractName')), WFXmlValue(x, CONCAT(e, '/ContractName')), ContractName),
      ContractType = IF(WFXmlHas(x, CONCAT(e, '/ContractType')), WFXmlValue(x, CONCAT(e, '/ContractType')), ContractType),
      InitContractAmount = IF(WFXmlHas(x, CONCAT(e, '/InitContractAmount')), IFNULL(WFXmlValue(x, CONCAT(e, '/InitContractAmount')), 0), InitContractAmount),
      ContractAmount = IF(WFXmlHas(x, CONCAT(e, '/ContractAmount')), IFNULL(WFXmlValue(x, CONCAT(e, '/ContractAmount')), 0), ContractAmount),
      ContractContent = IF(WFXmlHas(x, CONCAT(e, '/ContractContent')), WFXmlValue(x, CONCAT(e, '/ContractContent')), ContractContent),
      ContractPrepayment = IF(WFXmlHas(x, CONCAT(e, '/ContractPrepayment')), IFNULL(WFXmlValue(x, CONCAT(e, '/ContractPrepayment')), 0), ContractPrepayment),
      PartyAUnitsID = IF(WFXmlHas(x, CONCAT(e, '/PartyAUnitsID')), WFXmlValue(x, CONCAT(e, '/PartyAUnitsID')), PartyAUnitsID),
      PartyAUnitsCode = IF(WFXmlHas(x, CONCAT(e, '/PartyAUnitsCode')), WFXmlValue(x, CONCAT(e, '/PartyAUnitsCode')), PartyAUnitsCode),
      PartyAUnitsName = IF(WFXmlHas(x, CONCAT(e, '/PartyAUnitsName')), WFXmlValue(x, CONCAT(e, '/PartyAUnitsName')), PartyAUnitsName),
      PartyAUnitsMaster = IF(WFXmlHas(x, CONCAT(e, '/PartyAUnitsMaster')), WFXmlValue(x, CONCAT(e, '/PartyAUnitsMaster')), PartyAUnitsMaster),
      PartyAUnitsOperator = IF(WFXmlHas(x, CONCAT(e, '/PartyAUnitsOperator')), WFXmlValue(x, CONCAT(e, '/PartyAUnitsOperator')), PartyAUnitsOperator),
      PartyBUnitsID = IF(WFXmlHas(x, CONCAT(e, '/PartyBUnitsID')), WFXmlValue(x, CONCAT(e, '/PartyBUnitsID')), PartyBUnitsID),
      PartyBUnitsCode = IF(WFXmlHas(x, CONCAT(e, '/PartyBUnitsCode')), WFXmlValue(x, CONCAT(e, '/PartyBUnitsCode')), PartyBUnitsCode),
      PartyBUnitsName = IF(WFXmlHas(x, CONCAT(e, '/PartyBUnitsName')), WFXmlValue(x, CONCAT(e, '/PartyBUnitsName')), PartyBUnitsName),
      PartyBUnitsMaster = IF(WFXmlHas(x, CONCAT(e, '/PartyBUnitsMaster')), WFXmlValue(x, CONCAT(e, '/PartyBUnitsMaster')), PartyBUnitsMaster),
      PartyBUnitsBank = IF(WFXmlHas(x, CONCAT(e, '/PartyBUnitsBank')), WFXmlValue(x, CONCAT(e, '/PartyBUnitsBank')), PartyBUnitsBank),
      PartyBUnitsBankName = IF(WFXmlHas(x, CONCAT(e, '/PartyBUnitsBankName')), WFXmlValue(x, CONCAT(e, '/PartyBUnitsBankName')), PartyBUnitsBankName),
      PartyBBankAccount = IF(WFXmlHas(x, CONCAT(e, '/PartyBBankAccount')), WFXmlValue(x, CONCAT(e, '/PartyBBankAccount')), PartyBBankAccount),
      CreateUserID = IF(WFXmlHas(x, CONCAT(e, '/CreateUserID')), WFXmlValue(x, CONCAT(e, '/CreateUserID')), CreateUserID),
      Creator = IF(WFXmlHas(x, CONCAT(e, '/Creator')), WFXmlValue(x, CONCAT(e, '/Creator')), Creator),
      CreateDT = IFNULL(FormXmlDate(x, CONCAT(e, '/CreateDT')), CreateDT),
      CreateDeptID = IF(WFXmlHas(x, CONCAT(e, '/CreateDeptID')), WFXmlValue(x, CONCAT(e, '/CreateDeptID')), CreateDeptID),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      PaymentCondition = IF(WFXmlHas(x, CONCAT(e, '/PaymentCondition')), WFXmlValue(x, CONCAT(e, '/PaymentCondition')), PaymentCondition),
      DictItemID = IF(WFXmlHas(x, CONCAT(e, '/DictItemID')), WFXmlValue(x, CONCAT(e, '/DictItemID')), DictItemID),
      DictItemName = IF(WFXmlHas(x, CONCAT(e, '/DictItemName')), WFXmlValue(x, CONCAT(e, '/DictItemName')), DictItemName),
      AsstItemName = IF(WFXmlHas(x, CONCAT(e, '/AsstItemName')), WFXmlValue(x, CONCAT(e, '/AsstItemName')), AsstItemName),
      ContractStatus = IF(WFXmlHas(x, CONCAT(e, '/ContractStatus')), IFNULL(WFXmlValue(x, CONCAT(e, '/ContractStatus')), 0), ContractStatus),
      InputMode = IF(WFXmlHas(x, CONCAT(e, '/InputMode')), (WFXmlValue(x, CONCAT(e, '/InputMode')) = 'true'), InputMode),
      SetPriceMode = IF(WFXmlHas(x, CONCAT(e, '/SetPriceMode')), WFXmlValue(x, CONCAT(e, '/SetPriceMode')), SetPriceMode),
      SetPriceModeName = IF(WFXmlHas(x, CONCAT(e, '/SetPriceModeName')), WFXmlValue(x, CONCAT(e, '/SetPriceModeName')), SetPriceModeName),
      IsFundsUse = IF(WFXmlHas(x, CONCAT(e, '/IsFundsUse')), (WFXmlValue(x, CONCAT(e, '/IsFundsUse')) = 'true'), IsFundsUse),
      IsGreateIinterest = IF(WFXmlHas(x, CONCAT(e, '/IsGreateIinterest')), (WFXmlValue(x, CONCAT(e, '/IsGreateIinterest')) = 'true'), IsGreateIinterest),
      BudgeIndicatorID = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), BudgeIndicatorID),
      BudgeIndicatorName = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorName')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')), BudgeIndicatorName)
    WHERE ContractID = id;
    IF WFXmlHas(x, CONCAT(e, '/ContractItems')) THEN
      DELETE FROM ContractItem WHERE ContractID = id AND PaidAmount = 0
        AND NOT FIND_IN_SET(ContractItemID, REPLACE(ExtractValue(x, CONCAT(e, '/ContractItems/ContractItem/ContractItemID')), ' ', ','));
      CALL ContractItemsSave(x, CONCAT(e, '/ContractItems/ContractItem'), id);
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- A contract by its id (GetContractByID); ids are separated by ',' or ';'.
CREATE PROCEDURE P1GetContractByID(IN p_ContractIDs TEXT)
  SELECT * FROM Contract WHERE FIND_IN_SET(ContractID, REPLACE(p_ContractIDs, ';', ',')) ORDER BY ContractCode$$

-- The contract of a code (GetContractByCode; ExistCode asks whether there is one).
CREATE PROCEDURE P1GetContractByContractCode(IN p_ContractCode VARCHAR(100))
  SELECT * FROM Contract WHERE ContractCode = p_ContractCode$$

-- The contract of a code once it is in force: released, or its approval flow completed.
CREATE PROCEDURE P1GetCompletedContract(IN p_ContractCode VARCHAR(100))
  SELECT c.* FROM Contract c
  WHERE c.ContractCode = p_ContractCode
    AND (c.ContractStatus = 1 OR EXISTS (SELECT 1 FROM WFInstance w WHERE w.WFInstanceID = c.WFInstanceID AND w.WFInstanceStatus = 1))$$

CREATE PROCEDURE P1GetContractByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT * FROM Contract WHERE WFInstanceID = p_WFInstanceID ORDER BY CreateDT, ContractCode$$

-- A page of contracts: those whose code starts with p_ContractCode (all when empty), of the status
-- and input mode when given; ordered by p_OrderField (a column of Contract, else the creation
-- time), descending when p_OrderType is 1; p_PageSize rows from row p_StartRow (0 first; every row
-- when no size); p_RecTotal the count of all that match.
CREATE PROCEDURE P1GetContractByContractCodePage(IN p_InputMode TINYINT(1), IN p_ContractStatus INT,
  IN p_ContractCode VARCHAR(100), IN p_StartRow INT, IN p_PageSize INT, IN p_OrderField VARCHAR(100),
  IN p_OrderType INT, INOUT p_RecTotal INT)
BEGIN
  SELECT COUNT(*) INTO p_RecTotal FROM Contract
  WHERE (IFNULL(p_ContractCode, '') = '' OR ContractCode LIKE CONCAT(p_ContractCode, '%'))
    AND (p_ContractStatus IS NULL OR ContractStatus = p_ContractStatus)
    AND (p_InputMode IS NULL OR InputMode = p_InputMode);
  SET @contract_sql = CONCAT('SELECT * FROM Contract WHERE (IFNULL(?, '''') = '''' OR ContractCode LIKE CONCAT(?, ''%''))',
    ' AND (? IS NULL OR ContractStatus = ?) AND (? IS NULL OR InputMode = ?) ORDER BY `',
    IFNULL(ContractOrderColumn('Contract', p_OrderField), 'CreateDT'), IF(p_OrderType = 1, '` DESC', '`'),
    ', ContractID LIMIT ? OFFSET ?');
  SET @contract_code = p_ContractCode, @contract_status = p_ContractStatus, @contract_mode = p_InputMode,
      @contract_size = IF(IFNULL(p_PageSize, 0) > 0, p_PageSize, 2147483647), @contract_start = GREATEST(IFNULL(p_StartRow, 0), 0);
  PREPARE contract_stmt FROM @contract_sql;
  EXECUTE contract_stmt USING @contract_code, @contract_code, @contract_status, @contract_status, @contract_mode, @contract_mode,
    @contract_size, @contract_start;
  DEALLOCATE PREPARE contract_stmt;
END$$

-- A page of all contracts (GetPageContracts).
CREATE PROCEDURE P1GetContractPage(IN p_StartRow INT, IN p_PageSize INT, IN p_OrderField VARCHAR(100),
  IN p_OrderType INT, INOUT p_RecTotal INT)
  CALL P1GetContractByContractCodePage(NULL, NULL, NULL, p_StartRow, p_PageSize, p_OrderField, p_OrderType, p_RecTotal)$$

-- Contracts and their items, payments and payment items go together.
CREATE PROCEDURE P1DeleteContract(IN p_ContractIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(p_ContractIDs, ';', ',');
  DELETE FROM ContractPaymentItem WHERE FIND_IN_SET(ContractID, ids)
    OR ContractPaymentID IN (SELECT ContractPaymentID FROM ContractPayment WHERE FIND_IN_SET(ContractID, ids));
  DELETE FROM ContractPayment WHERE FIND_IN_SET(ContractID, ids);
  DELETE FROM ContractItem WHERE FIND_IN_SET(ContractID, ids);
  DELETE FROM Contract WHERE FIND_IN_SET(ContractID, ids);
END$$

-- Marks the contracts released (ContractStatus 1); the count is of those it changed.
CREATE PROCEDURE P1ReleaseContract(IN p_ContractIDs TEXT)
  UPDATE Contract SET ContractStatus = 1 WHERE FIND_IN_SET(ContractID, REPLACE(p_ContractIDs, ';', ',')) AND ContractStatus <> 1$$

-- Contract items

-- A page of a contract's items, as P1GetContractByContractCodePage pages (by the item's order
-- field, else its name); the unit's name from CalcUnit when the item holds none.
CREATE PROCEDURE P1GetContractItemByContractIDPage(IN p_ContractID VARCHAR(36), IN p_StartRow INT, IN p_PageSize INT,
  IN p_OrderField VARCHAR(100), IN p_OrderType INT, INOUT p_RecTotal INT)
BEGIN
  SELECT COUNT(*) INTO p_RecTotal FROM ContractItem WHERE ContractID = p_ContractID;
  SET @contract_sql = CONCAT('SELECT i.*, IFNULL(i.CalcUnitName, u.CalcUnitName) AS CalcUnitName FROM ContractItem i',
    ' LEFT JOIN CalcUnit u ON u.CalcUnitID = i.CalcUnitID WHERE i.ContractID = ? ORDER BY i.`',
    IFNULL(ContractOrderColumn('ContractItem', p_OrderField), 'ContractItemName'), IF(p_OrderType = 1, '` DESC', '`'),
    ', i.ContractItemID LIMIT ? OFFSET ?');
  SET @contract_id = p_ContractID,
      @contract_size = IF(IFNULL(p_PageSize, 0) > 0, p_PageSize, 2147483647), @contract_start = GREATEST(IFNULL(p_StartRow, 0), 0);
  PREPARE contract_stmt FROM @contract_sql;
  EXECUTE contract_stmt USING @contract_id, @contract_size, @contract_start;
  DEALLOCATE PREPARE contract_stmt;
END$$

-- Adds the items of <root><ContractItem>…</root>.
CREATE PROCEDURE P1AddContractItem(IN p_xmlContractItem LONGTEXT)
  CALL ContractItemsSave(p_xmlContractItem, '/root/ContractItem', NULL)$$

-- Changes the items of <root><ContractItem>…</root> that are there (the elements each holds).
CREATE PROCEDURE P1UpdateContractItem(IN p_xmlContractItem LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlContractItem;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ContractItem)') DO
    SET e = CONCAT('/root/ContractItem[', i, ']');
    UPDATE ContractItem SET
      ContractID = IF(WFXmlHas(x, CONCAT(e, '/ContractID')), WFXmlValue(x, CONCAT(e, '/ContractID')), ContractID),
      BudgeIndicatorID = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), BudgeIndicatorID),
      BudgeIndicatorName = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorName')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')), BudgeIndicatorName),
      ContractItemName = IF(WFXmlHas(x, CONCAT(e, '/ContractItemName')), WFXmlValue(x, CONCAT(e, '/ContractItemName')), ContractItemName),
      CalcUnitID = IF(WFXmlHas(x, CONCAT(e, '/CalcUnitID')), WFXmlValue(x, CONCAT(e, '/CalcUnitID')), CalcUnitID),
      CalcUnitName = IF(WFXmlHas(x, CONCAT(e, '/CalcUnitName')), WFXmlValue(x, CONCAT(e, '/CalcUnitName')), CalcUnitName),
      ContractItemPrice = IF(WFXmlHas(x, CONCAT(e, '/ContractItemPrice')), IFNULL(WFXmlValue(x, CONCAT(e, '/ContractItemPrice')), 0), ContractItemPrice),
      ContractItemQty = IF(WFXmlHas(x, CONCAT(e, '/ContractItemQty')), IFNULL(WFXmlValue(x, CONCAT(e, '/ContractItemQty')), 0), ContractItemQty),
      ContractItemAmount = IF(WFXmlHas(x, CONCAT(e, '/ContractItemAmount')), IFNULL(WFXmlValue(x, CONCAT(e, '/ContractItemAmount')), 0), ContractItemAmount),
      AfterModifyPrice = IF(WFXmlHas(x, CONCAT(e, '/AfterModifyPrice')), IFNULL(WFXmlValue(x, CONCAT(e, '/AfterModifyPrice')), 0), AfterModifyPrice),
      AfterModifyQty = IF(WFXmlHas(x, CONCAT(e, '/AfterModifyQty')), IFNULL(WFXmlValue(x, CONCAT(e, '/AfterModifyQty')), 0), AfterModifyQty),
      AfterModifyAmount = IF(WFXmlHas(x, CONCAT(e, '/AfterModifyAmount')), IFNULL(WFXmlValue(x, CONCAT(e, '/AfterModifyAmount')), 0), AfterModifyAmount),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description)
    WHERE ContractItemID = WFXmlValue(x, CONCAT(e, '/ContractItemID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Removes items; what was paid against them leaves the contract's paid sum.
CREATE PROCEDURE P1DeleteContractItem(IN p_ContractItemIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(p_ContractItemIDs, ';', ',');
  UPDATE Contract c JOIN (SELECT ContractID, SUM(PaidAmount) AS Paid FROM ContractItem WHERE FIND_IN_SET(ContractItemID, ids)
    GROUP BY ContractID) i ON i.ContractID = c.ContractID
  SET c.PaidAmount = c.PaidAmount - i.Paid WHERE i.Paid <> 0;
  DELETE FROM ContractItem WHERE FIND_IN_SET(ContractItemID, ids);
END$$

-- Adds an amount to what has been paid on an item and on its contract.
CREATE PROCEDURE P1PayContractItem(IN p_ContractItemID VARCHAR(36), IN p_PayMoney DECIMAL(18,2))
BEGIN
  UPDATE Contract c JOIN ContractItem i ON i.ContractID = c.ContractID
  SET c.PaidAmount = c.PaidAmount + p_PayMoney WHERE i.ContractItemID = p_ContractItemID;
  UPDATE ContractItem SET PaidAmount = PaidAmount + p_PayMoney, PaymentStatus = 1 WHERE ContractItemID = p_ContractItemID;
END$$

-- Payments

-- Adds each payment of the XML with its items (Items/ContractPaymentItem); each item's
-- PayableAmount adds to what has been paid on its contract item and contract, and marks the item
-- paid. A payment without a code draws the next of the ContractPayment sequence.
CREATE PROCEDURE P1AddContractPayment(IN p_xmlContractPayment LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlContractPayment;
  DECLARE i, j INT DEFAULT 1;
  DECLARE e, f VARCHAR(200);
  DECLARE id, contractId, itemId VARCHAR(36);
  DECLARE amount DECIMAL(18,2);
  WHILE i <= ExtractValue(x, 'count(/root/ContractPayment)') DO
    SET e = CONCAT('/root/ContractPayment[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/ContractPaymentID')), CAST(UUID() AS CHAR(36)));
    SET contractId = WFXmlValue(x, CONCAT(e, '/ContractID'));
    INSERT INTO ContractPayment (ContractPaymentID, ContractID, ContractPaymentCode, PaymentDt, OperatorID, Operator, OperatorDeptID, CreateDT, Description, WFInstanceID)
    VALUES (id, contractId,
      IFNULL(WFXmlValue(x, CONCAT(e, '/ContractPaymentCode')), ContractPaymentNumber()),
      FormXmlDate(x, CONCAT(e, '/PaymentDt')),
      WFXmlValue(x, CONCAT(e, '/OperatorID')),
      WFXmlValue(x, CONCAT(e, '/Operator')),
      WFXmlValue(x, CONCAT(e, '/OperatorDeptID')),
      IFNULL(FormXmlDate(x, CONCAT(e, '/CreateDT')), NOW()),
      WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')));
    SET j = 1;
    WHILE j <= ExtractValue(x, CONCAT('count(', e, '/Items/ContractPaymentItem)')) DO
      SET f = CONCAT(e, '/Items/ContractPaymentItem[', j, ']');
      SET itemId = WFXmlValue(x, CONCAT(f, '/ContractItemID'));
      SET amount = IFNULL(WFXmlValue(x, CONCAT(f, '/PayableAmount')), 0);
      INSERT INTO ContractPaymentItem (ContractPaymentItemID, ContractPaymentID, ContractItemID, ContractID, DictItemID, DictItemName, Memo, PayableAmount, DenominatedAmount, ChargeAmount, PayActullyAmount, DebitRetentions, DebitTax, Description, PaymentDt, BudgeIndicatorID, BudgeIndicatorName)
      VALUES (IFNULL(WFXmlValue(x, CONCAT(f, '/ContractPaymentItemID')), CAST(UUID() AS CHAR(36))), id, itemId,
        IFNULL(WFXmlValue(x, CONCAT(f, '/ContractID')), contractId),
        WFXmlValue(x, CONCAT(f, '/DictItemID')),
        WFXmlValue(x, CONCAT(f, '/DictItemName')),
        WFXmlValue(x, CONCAT(f, '/Memo')),
        amount,
        IFNULL(WFXmlValue(x, CONCAT(f, '/DenominatedAmount')), 0),
        IFNULL(WFXmlValue(x, CONCAT(f, '/ChargeAmount')), 0),
        IFNULL(WFXmlValue(x, CONCAT(f, '/PayActullyAmount')), 0),
        IFNULL(WFXmlValue(x, CONCAT(f, '/DebitRetentions')), 0),
        IFNULL(WFXmlValue(x, CONCAT(f, '/DebitTax')), 0),
        WFXmlValue(x, CONCAT(f, '/Description')),
        IFNULL(FormXmlDate(x, CONCAT(f, '/PaymentDt')), FormXmlDate(x, CONCAT(e, '/PaymentDt'))),
        WFXmlValue(x, CONCAT(f, '/BudgeIndicatorID')),
        WFXmlValue(x, CONCAT(f, '/BudgeIndicatorName')));
      UPDATE Contract SET PaidAmount = PaidAmount + amount
      WHERE ContractID = IFNULL(WFXmlValue(x, CONCAT(f, '/ContractID')), contractId);
      UPDATE ContractItem SET PaidAmount = PaidAmount + amount, PaymentStatus = 1 WHERE ContractItemID = itemId;
      SET j = j + 1;
    END WHILE;
    SET i = i + 1;
  END WHILE;
END$$

-- The next payment code: the ContractPayment sequence's number.
CREATE FUNCTION ContractPaymentNumber() RETURNS VARCHAR(20) MODIFIES SQL DATA
BEGIN
  INSERT INTO FlowNumber (FlowCode, CurrentNumber) VALUES ('ContractPayment', LAST_INSERT_ID(1))
    ON DUPLICATE KEY UPDATE CurrentNumber = LAST_INSERT_ID(CurrentNumber + 1);
  RETURN CAST(LAST_INSERT_ID() AS CHAR);
END$$

-- Takes payment items off what has been paid on their contract items and contracts; an item that
-- no payment names any more is unpaid again (PaymentStatus 0).
CREATE PROCEDURE ContractPaymentItemsUndo(IN p_Where TEXT)
BEGIN
  UPDATE Contract c JOIN (SELECT ContractID, SUM(PayableAmount) AS Paid FROM ContractPaymentItem
    WHERE FIND_IN_SET(ContractPaymentItemID, p_Where) GROUP BY ContractID) p ON p.ContractID = c.ContractID
  SET c.PaidAmount = c.PaidAmount - p.Paid;
  UPDATE ContractItem i JOIN (SELECT ContractItemID, SUM(PayableAmount) AS Paid FROM ContractPaymentItem
    WHERE FIND_IN_SET(ContractPaymentItemID, p_Where) GROUP BY ContractItemID) p ON p.ContractItemID = i.ContractItemID
  SET i.PaidAmount = i.PaidAmount - p.Paid;
  DELETE FROM ContractPaymentItem WHERE FIND_IN_SET(ContractPaymentItemID, p_Where);
  UPDATE ContractItem i SET i.PaymentStatus = 0
  WHERE i.PaymentStatus = 1 AND i.PaidAmount = 0 AND NOT EXISTS (SELECT 1 FROM ContractPaymentItem p WHERE p.ContractItemID = i.ContractItemID);
END$$

CREATE PROCEDURE P1DeleteContractPaymentItem(IN p_ContractPaymentItemIDs TEXT)
  CALL ContractPaymentItemsUndo(REPLACE(p_ContractPaymentItemIDs, ';', ','))$$

-- Payments go with their items.
CREATE PROCEDURE P1DeleteContractPayment(IN p_ContractPaymentIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(p_ContractPaymentIDs, ';', ',');
  DECLARE items TEXT;
  SELECT GROUP_CONCAT(ContractPaymentItemID) INTO items FROM ContractPaymentItem WHERE FIND_IN_SET(ContractPaymentID, ids);
  CALL ContractPaymentItemsUndo(IFNULL(items, ''));
  DELETE FROM ContractPayment WHERE FIND_IN_SET(ContractPaymentID, ids);
END$$

CREATE PROCEDURE P1GetContractPaymentByContractID(IN p_ContractID VARCHAR(36))
  SELECT * FROM ContractPayment WHERE ContractID = p_ContractID ORDER BY CreateDT, ContractPaymentCode$$

CREATE PROCEDURE P1GetContractPaymentByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT * FROM ContractPayment WHERE WFInstanceID = p_WFInstanceID ORDER BY CreateDT, ContractPaymentCode$$

CREATE PROCEDURE P1GetContractPaymentItemByContractPaymentID(IN p_ContractPaymentID VARCHAR(36))
  SELECT * FROM ContractPaymentItem WHERE ContractPaymentID = p_ContractPaymentID ORDER BY ContractItemID, ContractPaymentItemID$$

-- The payment items of all the contract's payments.
CREATE PROCEDURE P1GetContractPaymentItemByContractID(IN p_ContractID VARCHAR(36))
  SELECT i.* FROM ContractPaymentItem i LEFT JOIN ContractPayment p ON p.ContractPaymentID = i.ContractPaymentID
  WHERE i.ContractID = p_ContractID OR p.ContractID = p_ContractID ORDER BY p.CreateDT, i.ContractItemID, i.ContractPaymentItemID$$

-- The payment items of the payments of a workflow instance.
CREATE PROCEDURE P1GetContractPaymentItemByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT i.* FROM ContractPaymentItem i JOIN ContractPayment p ON p.ContractPaymentID = i.ContractPaymentID
  WHERE p.WFInstanceID = p_WFInstanceID ORDER BY p.CreateDT, i.ContractItemID, i.ContractPaymentItemID$$

DELIMITER ;
