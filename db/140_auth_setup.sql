-- Authorization setup (004 AuthorizationManager's DictionaryItems to
-- ExpensesAndTravel, and AuthorizationManager_.cs): financial accounts, budget account
-- sets and their auxiliary accounting (subsidiary) sets, expense item cases and standards, travel forms,
-- OA servers, OA users and the OA directory, user mapping. XML parameters are the documents of 007's
-- Utility.Serializer (<root><Element>..</Element>...</root>, enums as numbers, bools true/false); the
-- travel forms' documents are built by their caller in the same shape (<root><TravelExpenseBill>..,
-- <root><TravelExpenseDtl>.., <root><TravelExpenseSum>..); the OA directory is what 003's
-- DataSvc.GetAllData returns (<root><Dept><DeptID/><DeptName/><ParentID/></Dept>..</root> and
-- <root><User><UserCode/><UserName/><DeptID/><SIP/></User>..</root>).

-- The organisations (CYOrg), employees (CYEmployee) and users' duties (CYUserDuty) come from db/105 and
-- db/110, the dictionaries (CYDictSort, CYDictItem) from db/130, the budget indicators (BudgeIndicator)
-- from db/350; the procedures below read them when they run.

-- User mapping types (005 CYUserMappingType), read here first; the BPM user mapping procedures keep them.
CREATE TABLE CYUserMappingType (
  UserMappingTypeID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserMappingTypeCode VARCHAR(50), UserMappingTypeName VARCHAR(100), TableName VARCHAR(100), PKeyField VARCHAR(100),
  ListOrder INT NOT NULL DEFAULT 0
);

-- Financial accounts (005 FinancialAccount) of an organisation and year, a tree by PID.
CREATE TABLE FinancialAccount (
  FinancialAccountID VARCHAR(36) NOT NULL PRIMARY KEY,
  FinancialAccountNO VARCHAR(50), FinancialAccountName VARCHAR(200), PID VARCHAR(36),
  IsLowest TINYINT(1) NOT NULL DEFAULT 1, FiscalYear INT, OrgID VARCHAR(36)
);

-- A budget indicator's financial account for a year and organisation (005 BudgeAccountSet); the codes and
-- names are kept as given and read from the indicator and the account where they exist.
CREATE TABLE BudgeAccountSet (
  BudgeAccountSetID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeIndicatorID VARCHAR(36), BudgeIndicatorCode VARCHAR(50), BudgeIndicatorName VARCHAR(200),
  FinancialAccountID VARCHAR(36), FinancialAccountNO VARCHAR(50), FinancialAccountName VARCHAR(200),
  FiscalYear INT NOT NULL DEFAULT 0, OrgID VARCHAR(36), Description VARCHAR(500),
  ContrastSysNO VARCHAR(50), ContrastSysName VARCHAR(200), IsLowest TINYINT(1) NOT NULL DEFAULT 1,
  KEY (BudgeIndicatorID, FiscalYear)
);

-- Auxiliary accounting sorts and their items (the finance system's CY02 tables), by organisation and year.
CREATE TABLE AsstSort (
  AsstSortID VARCHAR(36) NOT NULL PRIMARY KEY,
  AsstSortNO VARCHAR(50), AsstSortName VARCHAR(200), AsstSortListOrder INT NOT NULL DEFAULT 0,
  FiscalYearID VARCHAR(36), FiscalYear INT, OrgID VARCHAR(36)
);

CREATE TABLE AsstItem (
  AsstItemID VARCHAR(36) NOT NULL PRIMARY KEY,
  AsstSortID VARCHAR(36) NOT NULL, AsstItemNO VARCHAR(50), AsstItemName VARCHAR(200), PID VARCHAR(36),
  IsLowest TINYINT(1) NOT NULL DEFAULT 1, LevelCode VARCHAR(100), ListOrder INT NOT NULL DEFAULT 0,
  FiscalYear INT, OrgID VARCHAR(36), KEY (AsstSortID)
);

-- The auxiliary sorts or items of a budget account set (005 AssistSet, XML element SubsidiarySet).
CREATE TABLE SubsidiarySet (
  SubsidiarySetID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeAccountSetID VARCHAR(36) NOT NULL, AsstSortID VARCHAR(36), AsstItemID VARCHAR(36),
  Direction INT NOT NULL DEFAULT 1, MasterOrder INT NOT NULL DEFAULT 0, FiscalYearID VARCHAR(36), FiscalYear INT,
  OrgID VARCHAR(36), Description VARCHAR(500), KEY (BudgeAccountSetID)
);

-- The dictionary sorts that condition an expense item (a dictionary item) in an organisation (005
-- ExpenseItemCase), and its standards (005 ExpenseStand) with one case per condition item (ExpenseStandCase).
CREATE TABLE ExpenseItemCase (
  ExpenseItemCaseID VARCHAR(36) NOT NULL PRIMARY KEY,
  ExpenseItemID VARCHAR(36) NOT NULL, DictItemName VARCHAR(200), DictSortID VARCHAR(36), DictSortName VARCHAR(100),
  ListOrder INT NOT NULL DEFAULT 0, IsDtlStand TINYINT(1) NOT NULL DEFAULT 0, IsCondition TINYINT(1) NOT NULL DEFAULT 0,
  OrgID VARCHAR(36), KEY (ExpenseItemID)
);

CREATE TABLE ExpenseStand (
  ExpenseStandID VARCHAR(36) NOT NULL PRIMARY KEY,
  ExpenseItemID VARCHAR(36) NOT NULL, DictItemName VARCHAR(200), StandSort VARCHAR(50), Stand VARCHAR(200),
  StandTxt VARCHAR(500), StandDictItemIDs VARCHAR(1000), ExpenseStandName VARCHAR(200),
  StandQuota DECIMAL(18,2) NOT NULL DEFAULT 0, CalcUnitName VARCHAR(50), ListOrder INT NOT NULL DEFAULT 0,
  IsDtlStand TINYINT(1) NOT NULL DEFAULT 0, OrgID VARCHAR(36), DictItemIDs VARCHAR(1000), KEY (ExpenseItemID)
);

CREATE TABLE ExpenseStandCase (
  ExpenseStandCaseID VARCHAR(36) NOT NULL PRIMARY KEY,
  ExpenseStandID VARCHAR(36) NOT NULL, DictSortID VARCHAR(36), DictItemID VARCHAR(36) NOT NULL,
  ListOrder INT NOT NULL DEFAULT 0, IsDtlStand TINYINT(1) NOT NULL DEFAULT 0, KEY (ExpenseStandID)
);

-- Travel forms: base information per form instance, details (an expense item with its condition items,
-- days and amount, checked against the standard) and sums per expense item.
CREATE TABLE TravelExpenseBill (
  FormInstanceID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), EmployeeID VARCHAR(36), EmployeeName VARCHAR(50), OrgID VARCHAR(36), DeptID VARCHAR(36),
  TravelReason VARCHAR(500), StartDate DATETIME, EndDate DATETIME, BillDate DATETIME, Remark VARCHAR(500)
);

CREATE TABLE TravelExpenseDtl (
  TravelExpenseDtlID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormInstanceID VARCHAR(36) NOT NULL, ExpenseItemID VARCHAR(36), DictItemIDs VARCHAR(1000),
  StartDate DATETIME, EndDate DATETIME, FromPlace VARCHAR(100), ToPlace VARCHAR(100),
  Days DECIMAL(9,1) NOT NULL DEFAULT 1, Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  ExpenseStandID VARCHAR(36), StandAmount DECIMAL(18,2), ListOrder INT NOT NULL DEFAULT 0, Remark VARCHAR(500),
  KEY (FormInstanceID)
);

CREATE TABLE TravelExpenseSum (
  TravelExpenseSumID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormInstanceID VARCHAR(36) NOT NULL, ExpenseItemID VARCHAR(36),
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0, StandAmount DECIMAL(18,2), Remark VARCHAR(500), KEY (FormInstanceID)
);

-- OA servers of organisations (005 OAServer), the OA directory's departments (OADept) and users (005
-- CYOAUser), each kept with the server it was imported from.
CREATE TABLE OAServer (
  OAServerID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), ServerName VARCHAR(100), OAPlatID VARCHAR(36), OAUrl VARCHAR(500), OAFromUserCode VARCHAR(50),
  OAVer VARCHAR(50), NetModuleID VARCHAR(50)
);

CREATE TABLE OADept (
  OADeptID VARCHAR(36) NOT NULL PRIMARY KEY,
  OAServerID VARCHAR(36), OAPlatID VARCHAR(36), DeptID VARCHAR(100) NOT NULL, DeptName VARCHAR(200),
  ParentID VARCHAR(100), DeptFName VARCHAR(1000), ListOrder INT NOT NULL DEFAULT 0, KEY (OAServerID)
);

CREATE TABLE CYOAUser (
  OAUserID VARCHAR(36) NOT NULL PRIMARY KEY,
  OAServerID VARCHAR(36), OAServer VARCHAR(100), OAPlatID VARCHAR(36), OAUrl VARCHAR(500), OAFromUserCode VARCHAR(50),
  NetModuleID VARCHAR(50), OAUserCode VARCHAR(100), OAUserName VARCHAR(100), DeptID VARCHAR(100),
  DeptFName VARCHAR(1000), SIP VARCHAR(100), ListOrder INT NOT NULL DEFAULT 0, ModifyDate DATETIME,
  KEY (OAServerID), KEY (OAUserCode)
);

-- A local user's account in an outside system (005 CYUserMappingEntity, XML element UserMapping): the
-- mapping type (OA, Domain, CRECFIS, WeiXin) and the outside user's id (an OA user's OAUserID, or the
-- outside code itself).
CREATE TABLE CYUserMapping (
  UserMappingID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserID VARCHAR(36) NOT NULL, UserMappingTypeID VARCHAR(36) NOT NULL, MappingUserID VARCHAR(100), ModifyDate DATETIME,
  KEY (UserID), KEY (MappingUserID)
);

DELIMITER $$

-- A date of an XML parameter ("yyyy-MM-dd HH:mm:ss" or XmlSerializer's ISO 8601); NULL for DateTime.MinValue.
CREATE FUNCTION AuthXmlDate(v VARCHAR(50)) RETURNS DATETIME DETERMINISTIC
  RETURN IF(v IS NULL OR v LIKE '0001-01-01%', NULL, CAST(REPLACE(LEFT(v, 19), 'T', ' ') AS DATETIME))$$

-- Whether a row of organisation p_OrgID is the user's: an organisation of one of the user's duties or
-- above it. No user, or a row of no organisation, counts as the user's.
CREATE FUNCTION AuthUserOrg(p_UserID VARCHAR(36), p_OrgID VARCHAR(36)) RETURNS TINYINT(1) READS SQL DATA
  RETURN IFNULL(p_UserID, '') = '' OR IFNULL(p_OrgID, '') = '' OR EXISTS (
    WITH RECURSIVE uo (OrgID) AS (
      SELECT d.OrgID FROM CYUserDuty d WHERE d.UserID = p_UserID
      UNION SELECT o.POrgID FROM CYOrg o JOIN uo ON o.OrgID = uo.OrgID WHERE IFNULL(o.POrgID, '') <> '')
    SELECT 1 FROM uo WHERE uo.OrgID = p_OrgID)$$

-- Financial accounts and budget account sets

-- The user's accounts of a year under PID (the top accounts when PID is empty).
CREATE PROCEDURE P1GetOrgAcct(IN Year INT, IN UserID VARCHAR(36), IN PID VARCHAR(36))
  SELECT f.FinancialAccountID, f.FinancialAccountNO, f.FinancialAccountName, f.PID, f.IsLowest
  FROM FinancialAccount f
  WHERE (Year IS NULL OR f.FiscalYear = Year) AND AuthUserOrg(UserID, f.OrgID)
    AND IFNULL(f.PID, '') = IFNULL(PID, '')
  ORDER BY f.FinancialAccountNO$$

-- True when no other indicator valid at p_BizDate has the code, False when one has (as the other code checks).
CREATE PROCEDURE P1BudgeIndicatorCodeChk(IN p_BudgeIndicatorID VARCHAR(36), IN p_BudgeIndicatorCode VARCHAR(50), IN p_BizDate DATETIME)
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM BudgeIndicator b
    WHERE b.BudgeIndicatorCode = p_BudgeIndicatorCode AND b.BudgeIndicatorID <> IFNULL(p_BudgeIndicatorID, '')
      AND NOT b.IsDeleted AND (b.ExpDate IS NULL OR p_BizDate IS NULL OR b.ExpDate >= p_BizDate));
  SELECT ok;
END$$

-- Paged (p_PageSize given): the user's account sets of the year, ordered by p_OrderField (a column of
-- BudgeAccountSet; descending when p_OrderType), page p_StartRow (from 0), the count in p_RecTotal.
-- By parent (no page size): the user's budget indicators under p_PBudgeIndicatorID (the top ones when
-- it is empty), each with its account set of the year if it has one.
CREATE PROCEDURE P1GetBudgeAccountSet(IN Year INT, IN UserID VARCHAR(36), IN p_PageSize INT, IN p_StartRow INT,
  IN p_OrderField VARCHAR(50), IN p_OrderType TINYINT(1), OUT p_RecTotal INT, IN p_PBudgeIndicatorID VARCHAR(36))
BEGIN
  DECLARE skip INT DEFAULT 0;
  IF p_PageSize IS NULL THEN
    SELECT a.BudgeAccountSetID, b.BudgeIndicatorID, b.BudgeIndicatorCode, b.BudgeIndicatorName,
      a.FinancialAccountID, COALESCE(f.FinancialAccountNO, a.FinancialAccountNO) AS FinancialAccountNO,
      COALESCE(f.FinancialAccountName, a.FinancialAccountName) AS FinancialAccountName,
      IFNULL(a.FiscalYear, Year) AS FiscalYear, IFNULL(a.OrgID, b.OrgID) AS OrgID, a.Description,
      a.ContrastSysNO, a.ContrastSysName, b.IsLowest
    FROM BudgeIndicator b
    LEFT JOIN BudgeAccountSet a ON a.BudgeIndicatorID = b.BudgeIndicatorID AND a.FiscalYear = Year AND AuthUserOrg(UserID, a.OrgID)
    LEFT JOIN FinancialAccount f ON f.FinancialAccountID = a.FinancialAccountID
    WHERE NOT b.IsDeleted AND AuthUserOrg(UserID, b.OrgID) AND IFNULL(b.PBudgeIndicatorID, '') = IFNULL(p_PBudgeIndicatorID, '')
    ORDER BY b.BudgeIndicatorCode;
  ELSE
    SELECT COUNT(*) INTO p_RecTotal FROM BudgeAccountSet a
    WHERE (Year IS NULL OR a.FiscalYear = Year) AND AuthUserOrg(UserID, a.OrgID);
    SET skip = GREATEST(IFNULL(p_StartRow, 0), 0) * p_PageSize;
    SELECT s.* FROM (
      SELECT a.BudgeAccountSetID, a.BudgeIndicatorID, COALESCE(b.BudgeIndicatorCode, a.BudgeIndicatorCode) AS BudgeIndicatorCode,
        COALESCE(b.BudgeIndicatorName, a.BudgeIndicatorName) AS BudgeIndicatorName, a.FinancialAccountID,
        COALESCE(f.FinancialAccountNO, a.FinancialAccountNO) AS FinancialAccountNO,
        COALESCE(f.FinancialAccountName, a.FinancialAccountName) AS FinancialAccountName,
        a.FiscalYear, a.OrgID, a.Description, a.ContrastSysNO, a.ContrastSysName, IFNULL(b.IsLowest, a.IsLowest) AS IsLowest
      FROM BudgeAccountSet a
      LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = a.BudgeIndicatorID
      LEFT JOIN FinancialAccount f ON f.FinancialAccountID = a.FinancialAccountID
      WHERE (Year IS NULL OR a.FiscalYear = Year) AND AuthUserOrg(UserID, a.OrgID)) s
    ORDER BY
      CASE WHEN p_OrderType THEN CASE p_OrderField WHEN 'BudgeIndicatorName' THEN s.BudgeIndicatorName
        WHEN 'FinancialAccountNO' THEN s.FinancialAccountNO WHEN 'FinancialAccountName' THEN s.FinancialAccountName
        WHEN 'ContrastSysNO' THEN s.ContrastSysNO WHEN 'Description' THEN s.Description
        WHEN 'FiscalYear' THEN LPAD(s.FiscalYear, 10, '0') ELSE s.BudgeIndicatorCode END END DESC,
      CASE WHEN NOT IFNULL(p_OrderType, 0) THEN CASE p_OrderField WHEN 'BudgeIndicatorName' THEN s.BudgeIndicatorName
        WHEN 'FinancialAccountNO' THEN s.FinancialAccountNO WHEN 'FinancialAccountName' THEN s.FinancialAccountName
        WHEN 'ContrastSysNO' THEN s.ContrastSysNO WHEN 'Description' THEN s.Description
        WHEN 'FiscalYear' THEN LPAD(s.FiscalYear, 10, '0') ELSE s.BudgeIndicatorCode END END,
      s.BudgeAccountSetID
    LIMIT skip, p_PageSize;
  END IF;
END$$

-- One row per <BudgeAccountSet>; the codes and names missing from it are taken from the indicator and the
-- account.
CREATE PROCEDURE P1AddBudgeAccountSet(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/BudgeAccountSet)') DO
    SET e = CONCAT('/root/BudgeAccountSet[', i, ']');
    INSERT INTO BudgeAccountSet (BudgeAccountSetID, BudgeIndicatorID, BudgeIndicatorCode, BudgeIndicatorName, FinancialAccountID,
      FinancialAccountNO, FinancialAccountName, FiscalYear, OrgID, Description, ContrastSysNO, ContrastSysName, IsLowest)
    SELECT IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeAccountSetID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')),
      COALESCE(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorCode')), (SELECT b.BudgeIndicatorCode FROM BudgeIndicator b WHERE b.BudgeIndicatorID = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')))),
      COALESCE(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')), (SELECT b.BudgeIndicatorName FROM BudgeIndicator b WHERE b.BudgeIndicatorID = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')))),
      WFXmlValue(x, CONCAT(e, '/FinancialAccountID')),
      COALESCE(WFXmlValue(x, CONCAT(e, '/FinancialAccountNO')), (SELECT f.FinancialAccountNO FROM FinancialAccount f WHERE f.FinancialAccountID = WFXmlValue(x, CONCAT(e, '/FinancialAccountID')))),
      COALESCE(WFXmlValue(x, CONCAT(e, '/FinancialAccountName')), (SELECT f.FinancialAccountName FROM FinancialAccount f WHERE f.FinancialAccountID = WFXmlValue(x, CONCAT(e, '/FinancialAccountID')))),
      IFNULL(WFXmlValue(x, CONCAT(e, '/FiscalYear')), 0), WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/ContrastSysNO')), WFXmlValue(x, CONCAT(e, '/ContrastSysName')),
      (IFNULL(WFXmlValue(x, CONCAT(e, '/IsLowest')), 'true') = 'true');
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1UpdateBudgeAccountSet(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/BudgeAccountSet)') DO
    SET e = CONCAT('/root/BudgeAccountSet[', i, ']');
    UPDATE BudgeAccountSet SET
      BudgeIndicatorID = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), BudgeIndicatorID),
      BudgeIndicatorCode = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorCode')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorCode')), BudgeIndicatorCode),
      BudgeIndicatorName = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorName')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')), BudgeIndicatorName),
      FinancialAccountID = IF(WFXmlHas(x, CONCAT(e, '/FinancialAccountID')), WFXmlValue(x, CONCAT(e, '/FinancialAccountID')), FinancialAccountID),
      FinancialAccountNO = IF(WFXmlHas(x, CONCAT(e, '/FinancialAccountNO')), WFXmlValue(x, CONCAT(e, '/FinancialAccountNO')), FinancialAccountNO),
      FinancialAccountName = IF(WFXmlHas(x, CONCAT(e, '/FinancialAccountName')), WFXmlValue(x, CONCAT(e, '/FinancialAccountName')), FinancialAccountName),
      FiscalYear = IF(WFXmlHas(x, CONCAT(e, '/FiscalYear')), IFNULL(WFXmlValue(x, CONCAT(e, '/FiscalYear')), 0), FiscalYear),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      ContrastSysNO = IF(WFXmlHas(x, CONCAT(e, '/ContrastSysNO')), WFXmlValue(x, CONCAT(e, '/ContrastSysNO')), ContrastSysNO),
      ContrastSysName = IF(WFXmlHas(x, CONCAT(e, '/ContrastSysName')), WFXmlValue(x, CONCAT(e, '/ContrastSysName')), ContrastSysName),
      IsLowest = IF(WFXmlHas(x, CONCAT(e, '/IsLowest')), (WFXmlValue(x, CONCAT(e, '/IsLowest')) = 'true'), IsLowest)
    WHERE BudgeAccountSetID = WFXmlValue(x, CONCAT(e, '/BudgeAccountSetID'));
    SET i = i + 1;
  END WHILE;
END$$

-- The account sets of the comma list, with their subsidiary sets.
CREATE PROCEDURE P1DeleteBudgeAccountSet(IN DeleteIDs TEXT)
BEGIN
  DELETE FROM SubsidiarySet WHERE FIND_IN_SET(BudgeAccountSetID, REPLACE(DeleteIDs, ' ', ''));
  DELETE FROM BudgeAccountSet WHERE FIND_IN_SET(BudgeAccountSetID, REPLACE(DeleteIDs, ' ', ''));
END$$

-- Auxiliary accounting

-- The subsidiary sets of an account set, with their sorts and items.
CREATE PROCEDURE P1GetSubsidiarySet(IN BudgeAccountSetID VARCHAR(36))
  SELECT IFNULL(s.AsstItemID, s.AsstSortID) AS NodeID, IFNULL(t.AsstItemNO, r.AsstSortNO) AS NodeCode,
    IFNULL(t.AsstItemName, r.AsstSortName) AS NodeName, IF(s.AsstItemID IS NULL, 'AsstSort', 'AsstItem') AS NodeType,
    s.MasterOrder, IFNULL(t.LevelCode, r.AsstSortNO) AS LevelCode, s.Direction, s.SubsidiarySetID, s.BudgeAccountSetID,
    IF(s.AsstItemID IS NULL, NOT EXISTS (SELECT 1 FROM AsstItem c WHERE c.AsstSortID = s.AsstSortID), t.IsLowest) AS IsLowest,
    s.AsstSortID, r.AsstSortNO, r.AsstSortName, r.AsstSortListOrder, s.AsstItemID, t.AsstItemNO, t.AsstItemName,
    s.FiscalYearID, s.FiscalYear, s.OrgID, s.Description
  FROM SubsidiarySet s
  LEFT JOIN AsstSort r ON r.AsstSortID = s.AsstSortID
  LEFT JOIN AsstItem t ON t.AsstItemID = s.AsstItemID
  WHERE s.BudgeAccountSetID = BudgeAccountSetID
  ORDER BY s.MasterOrder, r.AsstSortListOrder, t.LevelCode$$

-- The user's auxiliary sorts of a year (PID empty), the top items of a sort (PID a sort) or the items under
-- an item (PID an item), each with its subsidiary set of the budget account set BudgeIndicatorID (or of
-- the indicator's account sets of that year) when it has one; Direction 1 (本方, 005's MoneyFlowDirection
-- has no 0) when it has none.
CREATE PROCEDURE P1GetCY02AsstSort(IN UserID VARCHAR(36), IN Year INT, IN BudgeIndicatorID VARCHAR(36), IN PID VARCHAR(36))
BEGIN
  IF IFNULL(PID, '') = '' THEN
    SELECT r.AsstSortID AS NodeID, r.AsstSortNO AS NodeCode, r.AsstSortName AS NodeName, 'AsstSort' AS NodeType,
      r.AsstSortListOrder AS MasterOrder, r.AsstSortNO AS LevelCode, IFNULL(s.Direction, 1) AS Direction, s.SubsidiarySetID, s.BudgeAccountSetID,
      NOT EXISTS (SELECT 1 FROM AsstItem c WHERE c.AsstSortID = r.AsstSortID) AS IsLowest,
      r.AsstSortID, r.AsstSortNO, r.AsstSortName, r.AsstSortListOrder, NULL AS AsstItemID, NULL AS AsstItemNO, NULL AS AsstItemName,
      r.FiscalYearID, r.FiscalYear, r.OrgID, s.Description
    FROM AsstSort r
    LEFT JOIN SubsidiarySet s ON s.AsstSortID = r.AsstSortID AND s.AsstItemID IS NULL
      AND s.BudgeAccountSetID IN (SELECT a.BudgeAccountSetID FROM BudgeAccountSet a
        WHERE a.BudgeAccountSetID = BudgeIndicatorID OR (a.BudgeIndicatorID = BudgeIndicatorID AND a.FiscalYear = Year))
    WHERE (Year IS NULL OR r.FiscalYear = Year) AND AuthUserOrg(UserID, r.OrgID)
    ORDER BY r.AsstSortListOrder, r.AsstSortNO;
  ELSE
    SELECT t.AsstItemID AS NodeID, t.AsstItemNO AS NodeCode, t.AsstItemName AS NodeName, 'AsstItem' AS NodeType,
      t.ListOrder AS MasterOrder, t.LevelCode, IFNULL(s.Direction, 1) AS Direction, s.SubsidiarySetID, s.BudgeAccountSetID, t.IsLowest,
      r.AsstSortID, r.AsstSortNO, r.AsstSortName, r.AsstSortListOrder, t.AsstItemID, t.AsstItemNO, t.AsstItemName,
      r.FiscalYearID, t.FiscalYear, t.OrgID, s.Description
    FROM AsstItem t
    JOIN AsstSort r ON r.AsstSortID = t.AsstSortID
    LEFT JOIN SubsidiarySet s ON s.AsstItemID = t.AsstItemID
      AND s.BudgeAccountSetID IN (SELECT a.BudgeAccountSetID FROM BudgeAccountSet a
        WHERE a.BudgeAccountSetID = BudgeIndicatorID OR (a.BudgeIndicatorID = BudgeIndicatorID AND a.FiscalYear = Year))
    WHERE (t.PID = PID OR (t.AsstSortID = PID AND IFNULL(t.PID, '') = ''))
      AND (Year IS NULL OR t.FiscalYear = Year) AND AuthUserOrg(UserID, t.OrgID)
    ORDER BY t.ListOrder, t.LevelCode, t.AsstItemNO;
  END IF;
END$$

-- The <SubsidiarySet> rows become the whole subsidiary set of each budget account set they name.
CREATE PROCEDURE P1UpdateSubsidiarySet(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE n INT DEFAULT ExtractValue(x, 'count(/root/SubsidiarySet)');
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= n DO
    DELETE FROM SubsidiarySet WHERE BudgeAccountSetID = WFXmlValue(x, CONCAT('/root/SubsidiarySet[', i, ']/BudgeAccountSetID'));
    SET i = i + 1;
  END WHILE;
  SET i = 1;
  WHILE i <= n DO
    SET e = CONCAT('/root/SubsidiarySet[', i, ']');
    INSERT INTO SubsidiarySet (SubsidiarySetID, BudgeAccountSetID, AsstSortID, AsstItemID, Direction, MasterOrder, FiscalYearID, FiscalYear, OrgID, Description)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/SubsidiarySetID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/BudgeAccountSetID')),
      COALESCE(WFXmlValue(x, CONCAT(e, '/AsstSortID')), (SELECT t.AsstSortID FROM AsstItem t WHERE t.AsstItemID = WFXmlValue(x, CONCAT(e, '/AsstItemID')))),
      WFXmlValue(x, CONCAT(e, '/AsstItemID')), IFNULL(WFXmlValue(x, CONCAT(e, '/Direction')), 1),
      IFNULL(WFXmlValue(x, CONCAT(e, '/MasterOrder')), 0), WFXmlValue(x, CONCAT(e, '/FiscalYearID')),
      WFXmlValue(x, CONCAT(e, '/FiscalYear')), WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/Description')));
    SET i = i + 1;
  END WHILE;
END$$

-- Expense items, cases and standards

-- The expense items (dictionary items) under PID: an item, or a dictionary sort for its top items; the top
-- items of every sort when PID is empty.
CREATE PROCEDURE P1ExpenseItemGet(IN PID VARCHAR(36))
  SELECT i.DictItemID, i.DictItemCode, i.DictSortID, i.DictItemName, i.DictItemSName, i.DispName, i.PID, i.ListOrder,
    i.IsLowest, i.Level, i.LevelCode, i.IsEnable, i.Remark
  FROM CYDictItem i
  WHERE IF(IFNULL(PID, '') = '', IFNULL(i.PID, '') = '', i.PID = PID OR (i.DictSortID = PID AND IFNULL(i.PID, '') = ''))
  ORDER BY i.ListOrder, i.LevelCode, i.DictItemCode$$

CREATE PROCEDURE P1ExpenseItemCaseGet(IN ExpenseItemID VARCHAR(36), IN Orgid VARCHAR(36))
  SELECT c.ExpenseItemCaseID, c.ExpenseItemID, COALESCE(i.DictItemName, c.DictItemName) AS DictItemName, c.DictSortID,
    COALESCE(s.DictSortName, c.DictSortName) AS DictSortName, c.ListOrder, c.IsDtlStand, c.IsCondition, c.OrgID
  FROM ExpenseItemCase c
  LEFT JOIN CYDictItem i ON i.DictItemID = c.ExpenseItemID
  LEFT JOIN CYDictSort s ON s.DictSortID = c.DictSortID
  WHERE (IFNULL(ExpenseItemID, '') = '' OR c.ExpenseItemID = ExpenseItemID) AND (IFNULL(Orgid, '') = '' OR c.OrgID = Orgid)
  ORDER BY c.ListOrder, c.DictSortID$$

-- Each <ExpenseItemCase>: the case with its id changes, one without an id (or with a new one) is added.
CREATE PROCEDURE P1ExpenseItemCaseUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ExpenseItemCase)') DO
    SET e = CONCAT('/root/ExpenseItemCase[', i, ']');
    INSERT INTO ExpenseItemCase (ExpenseItemCaseID, ExpenseItemID, DictItemName, DictSortID, DictSortName, ListOrder, IsDtlStand, IsCondition, OrgID)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/ExpenseItemCaseID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/ExpenseItemID')),
      WFXmlValue(x, CONCAT(e, '/DictItemName')), WFXmlValue(x, CONCAT(e, '/DictSortID')), WFXmlValue(x, CONCAT(e, '/DictSortName')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0), (WFXmlValue(x, CONCAT(e, '/IsDtlStand')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsCondition')) = 'true'), WFXmlValue(x, CONCAT(e, '/OrgID')))
    ON DUPLICATE KEY UPDATE ExpenseItemID = VALUES(ExpenseItemID), DictItemName = VALUES(DictItemName), DictSortID = VALUES(DictSortID),
      DictSortName = VALUES(DictSortName), ListOrder = VALUES(ListOrder), IsDtlStand = VALUES(IsDtlStand),
      IsCondition = VALUES(IsCondition), OrgID = VALUES(OrgID);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1ExpenseItemCaseDelete(IN DeleteIDs TEXT)
  DELETE FROM ExpenseItemCase WHERE FIND_IN_SET(ExpenseItemCaseID, REPLACE(DeleteIDs, ' ', ''))$$

-- StandDictItemIDs: the condition items of the standard's cases.
CREATE PROCEDURE P1ExpenseStandGet(IN ExpenseItemID VARCHAR(36), IN Orgid VARCHAR(36))
  SELECT s.ExpenseStandID, s.ExpenseItemID, COALESCE(i.DictItemName, s.DictItemName) AS DictItemName, s.StandSort, s.Stand,
    s.StandTxt, IFNULL((SELECT GROUP_CONCAT(c.DictItemID ORDER BY c.ListOrder, c.DictItemID) FROM ExpenseStandCase c
      WHERE c.ExpenseStandID = s.ExpenseStandID), s.StandDictItemIDs) AS StandDictItemIDs,
    s.ExpenseStandName, s.StandQuota, s.CalcUnitName, s.ListOrder, s.IsDtlStand, s.OrgID, s.DictItemIDs
  FROM ExpenseStand s
  LEFT JOIN CYDictItem i ON i.DictItemID = s.ExpenseItemID
  WHERE (IFNULL(ExpenseItemID, '') = '' OR s.ExpenseItemID = ExpenseItemID) AND (IFNULL(Orgid, '') = '' OR s.OrgID = Orgid)
  ORDER BY s.ListOrder, s.ExpenseStandName$$

-- Each <ExpenseStand> is added or changed by its id, with its cases: those of <ExpenseStandCaseInfo>, or
-- else one per item of StandDictItemIDs (or DictItemIDs).
CREATE PROCEDURE P1ExpenseStandUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE j INT;
  DECLARE e VARCHAR(100);
  DECLARE c VARCHAR(200);
  DECLARE sid VARCHAR(36);
  DECLARE ids VARCHAR(1000);
  WHILE i <= ExtractValue(x, 'count(/root/ExpenseStand)') DO
    SET e = CONCAT('/root/ExpenseStand[', i, ']');
    SET sid = IFNULL(WFXmlValue(x, CONCAT(e, '/ExpenseStandID')), CAST(UUID() AS CHAR(36)));
    SET ids = REPLACE(COALESCE(WFXmlValue(x, CONCAT(e, '/StandDictItemIDs')), WFXmlValue(x, CONCAT(e, '/DictItemIDs')), ''), ' ', '');
    INSERT INTO ExpenseStand (ExpenseStandID, ExpenseItemID, DictItemName, StandSort, Stand, StandTxt, StandDictItemIDs, ExpenseStandName,
      StandQuota, CalcUnitName, ListOrder, IsDtlStand, OrgID, DictItemIDs)
    VALUES (sid, WFXmlValue(x, CONCAT(e, '/ExpenseItemID')), WFXmlValue(x, CONCAT(e, '/DictItemName')), WFXmlValue(x, CONCAT(e, '/StandSort')),
      WFXmlValue(x, CONCAT(e, '/Stand')), WFXmlValue(x, CONCAT(e, '/StandTxt')), NULLIF(ids, ''),
      WFXmlValue(x, CONCAT(e, '/ExpenseStandName')), IFNULL(WFXmlValue(x, CONCAT(e, '/StandQuota')), 0),
      WFXmlValue(x, CONCAT(e, '/CalcUnitName')), IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsDtlStand')) = 'true'), WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/DictItemIDs')))
    ON DUPLICATE KEY UPDATE ExpenseItemID = VALUES(ExpenseItemID), DictItemName = VALUES(DictItemName), StandSort = VALUES(StandSort),
      Stand = VALUES(Stand), StandTxt = VALUES(StandTxt), StandDictItemIDs = VALUES(StandDictItemIDs),
      ExpenseStandName = VALUES(ExpenseStandName), StandQuota = VALUES(StandQuota), CalcUnitName = VALUES(CalcUnitName),
      ListOrder = VALUES(ListOrder), IsDtlStand = VALUES(IsDtlStand), OrgID = VALUES(OrgID), DictItemIDs = VALUES(DictItemIDs);
    DELETE FROM ExpenseStandCase WHERE ExpenseStandID = sid;
    SET j = 1;
    IF WFXmlHas(x, CONCAT(e, '/ExpenseStandCaseInfo/ExpenseStandCase')) THEN
      WHILE j <= ExtractValue(x, CONCAT('count(', e, '/ExpenseStandCaseInfo/ExpenseStandCase)')) DO
        SET c = CONCAT(e, '/ExpenseStandCaseInfo/ExpenseStandCase[', j, ']');
        INSERT INTO ExpenseStandCase (ExpenseStandCaseID, ExpenseStandID, DictSortID, DictItemID, ListOrder, IsDtlStand)
        VALUES (IFNULL(WFXmlValue(x, CONCAT(c, '/ExpenseStandCaseID')), CAST(UUID() AS CHAR(36))), sid, WFXmlValue(x, CONCAT(c, '/DictSortID')),
          WFXmlValue(x, CONCAT(c, '/DictItemID')), IFNULL(WFXmlValue(x, CONCAT(c, '/ListOrder')), j),
          (WFXmlValue(x, CONCAT(c, '/IsDtlStand')) = 'true'));
        SET j = j + 1;
      END WHILE;
      UPDATE ExpenseStand SET StandDictItemIDs = (SELECT GROUP_CONCAT(k.DictItemID ORDER BY k.ListOrder, k.DictItemID)
        FROM ExpenseStandCase k WHERE k.ExpenseStandID = sid) WHERE ExpenseStandID = sid;
    ELSE
      WHILE ids <> '' AND j <= 1 + LENGTH(ids) - LENGTH(REPLACE(ids, ',', '')) DO
        INSERT INTO ExpenseStandCase (ExpenseStandCaseID, ExpenseStandID, DictSortID, DictItemID, ListOrder, IsDtlStand)
        SELECT CAST(UUID() AS CHAR(36)), sid, (SELECT d.DictSortID FROM CYDictItem d WHERE d.DictItemID = SUBSTRING_INDEX(SUBSTRING_INDEX(ids, ',', j), ',', -1)),
          SUBSTRING_INDEX(SUBSTRING_INDEX(ids, ',', j), ',', -1), j, (WFXmlValue(x, CONCAT(e, '/IsDtlStand')) = 'true')
        FROM DUAL WHERE SUBSTRING_INDEX(SUBSTRING_INDEX(ids, ',', j), ',', -1) <> '';
        SET j = j + 1;
      END WHILE;
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1ExpenseStandDelete(IN DeleteIDs TEXT)
BEGIN
  DELETE FROM ExpenseStandCase WHERE FIND_IN_SET(ExpenseStandID, REPLACE(DeleteIDs, ' ', ''));
  DELETE FROM ExpenseStand WHERE FIND_IN_SET(ExpenseStandID, REPLACE(DeleteIDs, ' ', ''));
END$$

-- Travel standards and forms

-- The standard of an expense item in an organisation that the condition items (a comma list) meet: every
-- case of it is among them; the one with the most cases, then the highest quota. NULL when none does.
CREATE FUNCTION AuthTravelStandID(p_ExpenseItemID VARCHAR(36), p_OrgID VARCHAR(36), p_DictItemIDs VARCHAR(1000))
  RETURNS VARCHAR(36) READS SQL DATA
  RETURN (SELECT s.ExpenseStandID FROM ExpenseStand s
    WHERE s.ExpenseItemID = p_ExpenseItemID AND (IFNULL(p_OrgID, '') = '' OR IFNULL(s.OrgID, '') IN ('', p_OrgID))
      AND NOT EXISTS (SELECT 1 FROM ExpenseStandCase c WHERE c.ExpenseStandID = s.ExpenseStandID
        AND NOT FIND_IN_SET(c.DictItemID, REPLACE(IFNULL(p_DictItemIDs, ''), ' ', '')))
    ORDER BY (SELECT COUNT(*) FROM ExpenseStandCase c WHERE c.ExpenseStandID = s.ExpenseStandID) DESC,
      IFNULL(s.OrgID, '') = '', s.StandQuota DESC
    LIMIT 1)$$

-- The standards of an expense item (in an organisation) that the form's condition items (DictItemIDs, a
-- comma list) meet, the most particular first; every standard of the item when no items are given.
CREATE PROCEDURE P1DictItemTravelGet(IN ExpenseItemID VARCHAR(36), IN OrgID VARCHAR(36), IN DictItemIDs VARCHAR(1000))
  SELECT s.ExpenseStandID, s.ExpenseItemID, COALESCE(i.DictItemName, s.DictItemName) AS DictItemName, s.ExpenseStandName,
    s.StandSort, s.Stand, s.StandTxt, s.StandDictItemIDs, s.StandQuota, s.CalcUnitName, s.OrgID
  FROM ExpenseStand s
  LEFT JOIN CYDictItem i ON i.DictItemID = s.ExpenseItemID
  WHERE (IFNULL(ExpenseItemID, '') = '' OR s.ExpenseItemID = ExpenseItemID)
    AND (IFNULL(OrgID, '') = '' OR IFNULL(s.OrgID, '') IN ('', OrgID))
    AND (DictItemIDs IS NULL OR NOT EXISTS (SELECT 1 FROM ExpenseStandCase c WHERE c.ExpenseStandID = s.ExpenseStandID
      AND NOT FIND_IN_SET(c.DictItemID, REPLACE(DictItemIDs, ' ', ''))))
  ORDER BY (SELECT COUNT(*) FROM ExpenseStandCase c WHERE c.ExpenseStandID = s.ExpenseStandID) DESC, s.StandQuota DESC, s.ListOrder$$

-- Each <TravelExpenseBill> is added or changed by its FormInstanceID.
CREATE PROCEDURE P1TravelExpenseBillUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/TravelExpenseBill)') DO
    SET e = CONCAT('/root/TravelExpenseBill[', i, ']');
    INSERT INTO TravelExpenseBill (FormInstanceID, WFInstanceID, EmployeeID, EmployeeName, OrgID, DeptID, TravelReason, StartDate, EndDate, BillDate, Remark)
    VALUES (WFXmlValue(x, CONCAT(e, '/FormInstanceID')), WFXmlValue(x, CONCAT(e, '/WFInstanceID')), WFXmlValue(x, CONCAT(e, '/EmployeeID')),
      WFXmlValue(x, CONCAT(e, '/EmployeeName')), WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/DeptID')),
      WFXmlValue(x, CONCAT(e, '/TravelReason')), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/StartDate'))),
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/EndDate'))), IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/BillDate'))), NOW()),
      WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE WFInstanceID = VALUES(WFInstanceID), EmployeeID = VALUES(EmployeeID), EmployeeName = VALUES(EmployeeName),
      OrgID = VALUES(OrgID), DeptID = VALUES(DeptID), TravelReason = VALUES(TravelReason), StartDate = VALUES(StartDate),
      EndDate = VALUES(EndDate), BillDate = VALUES(BillDate), Remark = VALUES(Remark);
    SET i = i + 1;
  END WHILE;
END$$

-- Each <TravelExpenseDtl> is added or changed by its id and checked against the standard of its expense
-- item, its form's organisation and its condition items: StandAmount = the quota times the days. Report
-- is empty when every detail keeps to its standard, otherwise one line per detail above it (at most 200
-- characters, the size the caller reads).
CREATE PROCEDURE P1TravelExpenseDtlUpdate(IN `xml` LONGTEXT, OUT Report VARCHAR(200))
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE did VARCHAR(36);
  DECLARE sid VARCHAR(36);
  DECLARE msg TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/TravelExpenseDtl)') DO
    SET e = CONCAT('/root/TravelExpenseDtl[', i, ']');
    SET did = IFNULL(WFXmlValue(x, CONCAT(e, '/TravelExpenseDtlID')), CAST(UUID() AS CHAR(36)));
    SET sid = AuthTravelStandID(WFXmlValue(x, CONCAT(e, '/ExpenseItemID')),
      (SELECT b.OrgID FROM TravelExpenseBill b WHERE b.FormInstanceID = WFXmlValue(x, CONCAT(e, '/FormInstanceID'))),
      WFXmlValue(x, CONCAT(e, '/DictItemIDs')));
    INSERT INTO TravelExpenseDtl (TravelExpenseDtlID, FormInstanceID, ExpenseItemID, DictItemIDs, StartDate, EndDate, FromPlace, ToPlace,
      Days, Amount, ExpenseStandID, StandAmount, ListOrder, Remark)
    SELECT did, WFXmlValue(x, CONCAT(e, '/FormInstanceID')), WFXmlValue(x, CONCAT(e, '/ExpenseItemID')), WFXmlValue(x, CONCAT(e, '/DictItemIDs')),
      AuthXmlDate(WFXmlValue(x, CONCAT(e, '/StartDate'))), AuthXmlDate(WFXmlValue(x, CONCAT(e, '/EndDate'))),
      WFXmlValue(x, CONCAT(e, '/FromPlace')), WFXmlValue(x, CONCAT(e, '/ToPlace')), IFNULL(WFXmlValue(x, CONCAT(e, '/Days')), 1),
      IFNULL(WFXmlValue(x, CONCAT(e, '/Amount')), 0), sid,
      (SELECT s.StandQuota * IFNULL(WFXmlValue(x, CONCAT(e, '/Days')), 1) FROM ExpenseStand s WHERE s.ExpenseStandID = sid),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), i), WFXmlValue(x, CONCAT(e, '/Remark'))
    ON DUPLICATE KEY UPDATE FormInstanceID = VALUES(FormInstanceID), ExpenseItemID = VALUES(ExpenseItemID), DictItemIDs = VALUES(DictItemIDs),
      StartDate = VALUES(StartDate), EndDate = VALUES(EndDate), FromPlace = VALUES(FromPlace), ToPlace = VALUES(ToPlace),
      Days = VALUES(Days), Amount = VALUES(Amount), ExpenseStandID = VALUES(ExpenseStandID), StandAmount = VALUES(StandAmount),
      ListOrder = VALUES(ListOrder), Remark = VALUES(Remark);
    SET msg = CONCAT(msg, IFNULL((SELECT CONCAT(IF(msg = '', '', '\n'), d.ListOrder, ' ', s.ExpenseStandName, ': ', d.Amount, ' > ', d.StandAmount)
      FROM TravelExpenseDtl d JOIN ExpenseStand s ON s.ExpenseStandID = d.ExpenseStandID
      WHERE d.TravelExpenseDtlID = did AND d.Amount > d.StandAmount), ''));
    SET i = i + 1;
  END WHILE;
  SET Report = LEFT(msg, 200);
END$$

-- Each <TravelExpenseSum> is added or changed by its id; an amount left out is the sum of the form's
-- details of the expense item, and so is the standard amount.
CREATE PROCEDURE P1TravelExpenseSumUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE f VARCHAR(36);
  DECLARE item VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/TravelExpenseSum)') DO
    SET e = CONCAT('/root/TravelExpenseSum[', i, ']');
    SET f = WFXmlValue(x, CONCAT(e, '/FormInstanceID'));
    SET item = WFXmlValue(x, CONCAT(e, '/ExpenseItemID'));
    INSERT INTO TravelExpenseSum (TravelExpenseSumID, FormInstanceID, ExpenseItemID, Amount, StandAmount, Remark)
    SELECT IFNULL(WFXmlValue(x, CONCAT(e, '/TravelExpenseSumID')), CAST(UUID() AS CHAR(36))), f, item,
      COALESCE(WFXmlValue(x, CONCAT(e, '/Amount')), SUM(d.Amount), 0),
      COALESCE(WFXmlValue(x, CONCAT(e, '/StandAmount')), SUM(d.StandAmount)), WFXmlValue(x, CONCAT(e, '/Remark'))
    FROM (SELECT 1) one LEFT JOIN TravelExpenseDtl d ON d.FormInstanceID = f AND d.ExpenseItemID <=> item
    ON DUPLICATE KEY UPDATE FormInstanceID = VALUES(FormInstanceID), ExpenseItemID = VALUES(ExpenseItemID), Amount = VALUES(Amount),
      StandAmount = VALUES(StandAmount), Remark = VALUES(Remark);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1TravelExpenseDtlDelete(IN DeleteIDs TEXT)
  DELETE FROM TravelExpenseDtl WHERE FIND_IN_SET(TravelExpenseDtlID, REPLACE(DeleteIDs, ' ', ''))$$

-- The three reads of a travel form take the same parameters (GetTravelFormInfo gives each the same list).
CREATE PROCEDURE P1TravelExpenseBillGet(IN FormInstanceID VARCHAR(36), IN WFInstanceID VARCHAR(36))
  SELECT b.* FROM TravelExpenseBill b
  WHERE (IFNULL(FormInstanceID, '') = '' OR b.FormInstanceID = FormInstanceID)
    AND (IFNULL(WFInstanceID, '') = '' OR b.WFInstanceID = WFInstanceID)
  ORDER BY b.BillDate$$

CREATE PROCEDURE P1TravelExpenseDtlGet(IN FormInstanceID VARCHAR(36), IN WFInstanceID VARCHAR(36))
  SELECT d.*, s.ExpenseStandName, s.StandQuota, s.CalcUnitName, i.DictItemName
  FROM TravelExpenseDtl d
  LEFT JOIN ExpenseStand s ON s.ExpenseStandID = d.ExpenseStandID
  LEFT JOIN CYDictItem i ON i.DictItemID = d.ExpenseItemID
  WHERE (IFNULL(FormInstanceID, '') = '' OR d.FormInstanceID = FormInstanceID)
    AND (IFNULL(WFInstanceID, '') = '' OR d.FormInstanceID IN (SELECT b.FormInstanceID FROM TravelExpenseBill b WHERE b.WFInstanceID = WFInstanceID))
  ORDER BY d.FormInstanceID, d.ListOrder$$

CREATE PROCEDURE P1TravelExpenseSumGet(IN FormInstanceID VARCHAR(36), IN WFInstanceID VARCHAR(36))
  SELECT m.*, i.DictItemName
  FROM TravelExpenseSum m
  LEFT JOIN CYDictItem i ON i.DictItemID = m.ExpenseItemID
  WHERE (IFNULL(FormInstanceID, '') = '' OR m.FormInstanceID = FormInstanceID)
    AND (IFNULL(WFInstanceID, '') = '' OR m.FormInstanceID IN (SELECT b.FormInstanceID FROM TravelExpenseBill b WHERE b.WFInstanceID = WFInstanceID))
  ORDER BY m.FormInstanceID, m.ExpenseItemID$$

-- OA servers, OA users and the OA directory

CREATE PROCEDURE P1OAServerGet(IN OAPlatID VARCHAR(36))
  SELECT s.OAServerID, s.OrgID, o.OrgCode, o.OrgName, o.OrgSName, s.ServerName, s.OAPlatID, s.OAUrl, s.OAFromUserCode, s.OAVer, s.NetModuleID
  FROM OAServer s LEFT JOIN CYOrg o ON o.OrgID = s.OrgID
  WHERE IFNULL(OAPlatID, '') = '' OR s.OAPlatID = OAPlatID
  ORDER BY s.ServerName$$

-- Each <OAServer> is added or changed by its id (a new id when it has none).
CREATE PROCEDURE P1OAServerUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/OAServer)') DO
    SET e = CONCAT('/root/OAServer[', i, ']');
    INSERT INTO OAServer (OAServerID, OrgID, ServerName, OAPlatID, OAUrl, OAFromUserCode, OAVer, NetModuleID)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/OAServerID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/ServerName')),
      WFXmlValue(x, CONCAT(e, '/OAPlatID')), WFXmlValue(x, CONCAT(e, '/OAUrl')), WFXmlValue(x, CONCAT(e, '/OAFromUserCode')),
      WFXmlValue(x, CONCAT(e, '/OAVer')), WFXmlValue(x, CONCAT(e, '/NetModuleID')))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), ServerName = VALUES(ServerName), OAPlatID = VALUES(OAPlatID), OAUrl = VALUES(OAUrl),
      OAFromUserCode = VALUES(OAFromUserCode), OAVer = VALUES(OAVer), NetModuleID = VALUES(NetModuleID);
    SET i = i + 1;
  END WHILE;
END$$

-- The servers of the comma list, with the directory imported from them and the mappings to its users.
CREATE PROCEDURE P1OAServerDelete(IN DeleteIDs TEXT)
BEGIN
  DELETE FROM CYUserMapping WHERE MappingUserID IN (SELECT u.OAUserID FROM CYOAUser u WHERE FIND_IN_SET(u.OAServerID, REPLACE(DeleteIDs, ' ', '')));
  DELETE FROM OADept WHERE FIND_IN_SET(OAServerID, REPLACE(DeleteIDs, ' ', ''));
  DELETE FROM CYOAUser WHERE FIND_IN_SET(OAServerID, REPLACE(DeleteIDs, ' ', ''));
  DELETE FROM OAServer WHERE FIND_IN_SET(OAServerID, REPLACE(DeleteIDs, ' ', ''));
END$$

-- The OA directory of a server replaces its local copy: departments (with their full names, from the top
-- department down) and users; a user already there keeps its OAUserID (and so its mappings), one no
-- longer there goes with its mappings.
CREATE PROCEDURE P9OADeptUserUpdate(IN OAServerID VARCHAR(36), IN OADeptXml LONGTEXT, IN OAUserXml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE codes TEXT DEFAULT '';
  DECLARE code VARCHAR(100);
  DECLARE dept VARCHAR(100);
  DELETE FROM OADept WHERE OADept.OAServerID = OAServerID;
  WHILE i <= ExtractValue(IFNULL(OADeptXml, ''), 'count(/root/Dept)') DO
    SET e = CONCAT('/root/Dept[', i, ']');
    INSERT INTO OADept (OADeptID, OAServerID, OAPlatID, DeptID, DeptName, ParentID, ListOrder)
    SELECT CAST(UUID() AS CHAR(36)), OAServerID, (SELECT s.OAPlatID FROM OAServer s WHERE s.OAServerID = OAServerID),
      WFXmlValue(OADeptXml, CONCAT(e, '/DeptID')), WFXmlValue(OADeptXml, CONCAT(e, '/DeptName')),
      WFXmlValue(OADeptXml, CONCAT(e, '/ParentID')), i;
    SET i = i + 1;
  END WHILE;
  UPDATE OADept d JOIN (
    WITH RECURSIVE p (DeptID, FName) AS (
      SELECT t.DeptID, CAST(t.DeptName AS CHAR(1000)) FROM OADept t
      WHERE t.OAServerID = OAServerID AND NOT EXISTS (SELECT 1 FROM OADept u WHERE u.OAServerID = OAServerID AND u.DeptID = t.ParentID)
      UNION ALL SELECT t.DeptID, CONCAT(p.FName, '/', t.DeptName) FROM OADept t JOIN p ON t.ParentID = p.DeptID
      WHERE t.OAServerID = OAServerID)
    SELECT * FROM p) f ON f.DeptID = d.DeptID
  SET d.DeptFName = f.FName WHERE d.OAServerID = OAServerID;
  SET i = 1;
  WHILE i <= ExtractValue(IFNULL(OAUserXml, ''), 'count(/root/User)') DO
    SET e = CONCAT('/root/User[', i, ']');
    SET code = WFXmlValue(OAUserXml, CONCAT(e, '/UserCode'));
    SET dept = WFXmlValue(OAUserXml, CONCAT(e, '/DeptID'));
    IF code IS NOT NULL THEN
      SET codes = CONCAT(codes, ',', code);
      IF EXISTS (SELECT 1 FROM CYOAUser u WHERE u.OAServerID = OAServerID AND u.OAUserCode = code) THEN
        UPDATE CYOAUser u SET u.OAUserName = WFXmlValue(OAUserXml, CONCAT(e, '/UserName')), u.DeptID = dept,
          u.SIP = WFXmlValue(OAUserXml, CONCAT(e, '/SIP')), u.ListOrder = i, u.ModifyDate = NOW()
        WHERE u.OAServerID = OAServerID AND u.OAUserCode = code;
      ELSE
        INSERT INTO CYOAUser (OAUserID, OAServerID, OAUserCode, OAUserName, DeptID, SIP, ListOrder, ModifyDate)
        VALUES (CAST(UUID() AS CHAR(36)), OAServerID, code, WFXmlValue(OAUserXml, CONCAT(e, '/UserName')), dept, WFXmlValue(OAUserXml, CONCAT(e, '/SIP')), i, NOW());
      END IF;
    END IF;
    SET i = i + 1;
  END WHILE;
  DELETE FROM CYUserMapping WHERE MappingUserID IN (SELECT u.OAUserID FROM CYOAUser u
    WHERE u.OAServerID = OAServerID AND NOT FIND_IN_SET(u.OAUserCode, codes));
  DELETE FROM CYOAUser WHERE CYOAUser.OAServerID = OAServerID AND NOT FIND_IN_SET(CYOAUser.OAUserCode, codes);
  UPDATE CYOAUser u JOIN OAServer s ON s.OAServerID = u.OAServerID
  LEFT JOIN OADept d ON d.OAServerID = u.OAServerID AND d.DeptID = u.DeptID
  SET u.OAServer = s.ServerName, u.OAPlatID = s.OAPlatID, u.OAUrl = s.OAUrl, u.OAFromUserCode = s.OAFromUserCode,
    u.NetModuleID = s.NetModuleID, u.DeptFName = d.DeptFName
  WHERE u.OAServerID = OAServerID;
END$$

-- The OA user that the user is mapped to (a mapping whose outside user is an OA user).
CREATE PROCEDURE P1OAUserGet(IN UserID VARCHAR(36))
  SELECT o.OAUserID, o.OAUrl, o.OAFromUserCode, o.NetModuleID, o.OAServer, o.OAPlatID, o.OAUserCode, o.OAUserName, o.DeptFName,
    o.ListOrder, o.ModifyDate
  FROM CYOAUser o JOIN CYUserMapping m ON m.MappingUserID = o.OAUserID
  WHERE m.UserID = UserID
  ORDER BY m.ModifyDate DESC$$

-- One OA user per <OAUser>; its server is the one of its OAPlatID when it names none.
CREATE PROCEDURE P1OAUserAdd(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/OAUser)') DO
    SET e = CONCAT('/root/OAUser[', i, ']');
    INSERT INTO CYOAUser (OAUserID, OAServerID, OAServer, OAPlatID, OAUrl, OAFromUserCode, NetModuleID, OAUserCode, OAUserName, DeptFName, ListOrder, ModifyDate)
    SELECT IFNULL(WFXmlValue(x, CONCAT(e, '/OAUserID')), CAST(UUID() AS CHAR(36))),
      (SELECT s.OAServerID FROM OAServer s WHERE s.OAPlatID = WFXmlValue(x, CONCAT(e, '/OAPlatID')) ORDER BY s.OAServerID LIMIT 1),
      WFXmlValue(x, CONCAT(e, '/OAServer')), WFXmlValue(x, CONCAT(e, '/OAPlatID')), WFXmlValue(x, CONCAT(e, '/OAUrl')),
      WFXmlValue(x, CONCAT(e, '/OAFromUserCode')), WFXmlValue(x, CONCAT(e, '/NetModuleID')), WFXmlValue(x, CONCAT(e, '/OAUserCode')),
      WFXmlValue(x, CONCAT(e, '/OAUserName')), WFXmlValue(x, CONCAT(e, '/DeptFName')), IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      IFNULL(AuthXmlDate(WFXmlValue(x, CONCAT(e, '/ModifyDate'))), NOW());
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1OAUserUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/OAUser)') DO
    SET e = CONCAT('/root/OAUser[', i, ']');
    UPDATE CYOAUser SET
      OAServer = IF(WFXmlHas(x, CONCAT(e, '/OAServer')), WFXmlValue(x, CONCAT(e, '/OAServer')), OAServer),
      OAPlatID = IF(WFXmlHas(x, CONCAT(e, '/OAPlatID')), WFXmlValue(x, CONCAT(e, '/OAPlatID')), OAPlatID),
      OAUrl = IF(WFXmlHas(x, CONCAT(e, '/OAUrl')), WFXmlValue(x, CONCAT(e, '/OAUrl')), OAUrl),
      OAFromUserCode = IF(WFXmlHas(x, CONCAT(e, '/OAFromUserCode')), WFXmlValue(x, CONCAT(e, '/OAFromUserCode')), OAFromUserCode),
      NetModuleID = IF(WFXmlHas(x, CONCAT(e, '/NetModuleID')), WFXmlValue(x, CONCAT(e, '/NetModuleID')), NetModuleID),
      OAUserCode = IF(WFXmlHas(x, CONCAT(e, '/OAUserCode')), WFXmlValue(x, CONCAT(e, '/OAUserCode')), OAUserCode),
      OAUserName = IF(WFXmlHas(x, CONCAT(e, '/OAUserName')), WFXmlValue(x, CONCAT(e, '/OAUserName')), OAUserName),
      DeptFName = IF(WFXmlHas(x, CONCAT(e, '/DeptFName')), WFXmlValue(x, CONCAT(e, '/DeptFName')), DeptFName),
      ListOrder = IF(WFXmlHas(x, CONCAT(e, '/ListOrder')), IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0), ListOrder),
      ModifyDate = NOW()
    WHERE OAUserID = WFXmlValue(x, CONCAT(e, '/OAUserID'));
    SET i = i + 1;
  END WHILE;
END$$

-- The OA users of the comma list, and the mappings to them.
CREATE PROCEDURE P1OAUserDelete(IN DeleteIDs TEXT)
BEGIN
  DELETE FROM CYUserMapping WHERE FIND_IN_SET(MappingUserID, REPLACE(DeleteIDs, ' ', ''));
  DELETE FROM CYOAUser WHERE FIND_IN_SET(OAUserID, REPLACE(DeleteIDs, ' ', ''));
END$$

-- User mapping

CREATE PROCEDURE P1GetUserMapping(IN UserID VARCHAR(36), IN UserMappingTypeCode VARCHAR(50))
  SELECT m.UserMappingID, m.UserID, m.UserMappingTypeID, m.MappingUserID, m.ModifyDate
  FROM CYUserMapping m LEFT JOIN CYUserMappingType t ON t.UserMappingTypeID = m.UserMappingTypeID
  WHERE (IFNULL(UserID, '') = '' OR m.UserID = UserID)
    AND (IFNULL(UserMappingTypeCode, '') = '' OR t.UserMappingTypeCode = UserMappingTypeCode)
  ORDER BY m.UserID, t.ListOrder$$

-- Each <UserMapping> (004's CYUserMappingEntity, 009's CYUserORM) sets the user's outside account of the
-- type: the row of its id, or else of the user and type, changes; without a MappingUserID it is removed.
CREATE PROCEDURE P1UpdateUserMapping(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE mid VARCHAR(36);
  DECLARE uid VARCHAR(36);
  DECLARE tid VARCHAR(36);
  DECLARE ext VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/UserMapping)') DO
    SET e = CONCAT('/root/UserMapping[', i, ']');
    SET uid = WFXmlValue(x, CONCAT(e, '/UserID'));
    SET tid = WFXmlValue(x, CONCAT(e, '/UserMappingTypeID'));
    SET ext = WFXmlValue(x, CONCAT(e, '/MappingUserID'));
    SET mid = COALESCE((SELECT m.UserMappingID FROM CYUserMapping m WHERE m.UserMappingID = WFXmlValue(x, CONCAT(e, '/UserMappingID'))),
      (SELECT m.UserMappingID FROM CYUserMapping m WHERE m.UserID = uid AND m.UserMappingTypeID = tid LIMIT 1));
    IF ext IS NULL THEN
      DELETE FROM CYUserMapping WHERE UserMappingID = mid;
    ELSEIF mid IS NULL THEN
      INSERT INTO CYUserMapping (UserMappingID, UserID, UserMappingTypeID, MappingUserID, ModifyDate)
      VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/UserMappingID')), CAST(UUID() AS CHAR(36))), uid, tid, ext, NOW());
    ELSE
      UPDATE CYUserMapping SET UserID = IFNULL(uid, UserID), UserMappingTypeID = IFNULL(tid, UserMappingTypeID),
        MappingUserID = ext, ModifyDate = NOW()
      WHERE UserMappingID = mid;
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- The user mapped to an outside user of a mapping type (004 passes the OA platform too, 009 does not):
-- the outside code is the mapping's MappingUserID, or the code of the OA user it names (of a server of
-- that platform when one is given). UserID and EmployeeName stay NULL when there is none.
CREATE PROCEDURE P1ExternalUserGet(IN ExternalUserCode VARCHAR(100), IN UserMappingTypeCode VARCHAR(50), IN OAPlatID VARCHAR(36),
  OUT UserID VARCHAR(36), OUT EmployeeName VARCHAR(50))
BEGIN
  SET UserID = NULL, EmployeeName = NULL;
  SELECT m.UserID, IFNULL(p.EmployeeName, u.UserName) INTO UserID, EmployeeName
  FROM CYUserMapping m
  JOIN CYUserMappingType t ON t.UserMappingTypeID = m.UserMappingTypeID
  LEFT JOIN CYOAUser o ON o.OAUserID = m.MappingUserID
  LEFT JOIN CYUser u ON u.UserID = m.UserID
  LEFT JOIN CYEmployee p ON p.EmployeeID = u.EmployeeID
  WHERE t.UserMappingTypeCode = UserMappingTypeCode
    AND IF(IFNULL(OAPlatID, '') = '', m.MappingUserID = ExternalUserCode OR o.OAUserCode = ExternalUserCode,
      o.OAUserCode = ExternalUserCode AND o.OAPlatID = OAPlatID)
  ORDER BY m.ModifyDate DESC
  LIMIT 1;
END$$

DELIMITER ;
