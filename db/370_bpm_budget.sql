-- Budgets (017 FormObject's budget models through 009's BudgetManagement, FormObjectManager,
-- BPMObjectManager and BudgetReportManagement; several procedures also serve 001): budget indicators (a
-- tree) and their responsible departments, budget tasks (a budgeting or adjusting request of a
-- workflow instance) with their values, the versions an approved budget flow writes, budget books,
-- the budget check of a form and the budget reports.
-- A value counts once its task's flow is approved (IsValid); the budget of an indicator, department
-- and year is the sum of its valid values (the budgeted one and the adjustments after it).
-- Spending: the lines of the forms (a form row whose data names a budget indicator, with the amount of
-- the row's item marked IsSum; the form's department, creator and business date), spent once the form
-- is completed (approved), occupied while its flow runs, nothing once cancelled; and the budget books
-- (Usage 0 initial spending, 1 occupied, 2 spent; ChangeType 0 pay, 1 income).

-- db/350_bpm_form_data.sql makes BudgeIndicator with the columns it reads; the budget's own columns.
ALTER TABLE BudgeIndicator
  ADD COLUMN IF NOT EXISTS OrgID VARCHAR(36),
  ADD COLUMN IF NOT EXISTS BudgeIndicatorFullName VARCHAR(500),
  ADD COLUMN IF NOT EXISTS `Level` SMALLINT NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS DataFormat VARCHAR(50),
  ADD COLUMN IF NOT EXISTS RangeType INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS LowerLimitValue FLOAT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS UpperLimitValue FLOAT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsCollUp TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsCtrl TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsValid TINYINT(1) NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS IsOverallRationing TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS OutlayPaymentFlag INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS EffDate DATETIME,
  ADD COLUMN IF NOT EXISTS ExpDate DATETIME,
  ADD COLUMN IF NOT EXISTS Remark VARCHAR(500),
  ADD COLUMN IF NOT EXISTS IsLowest TINYINT(1) NOT NULL DEFAULT 1,
  ADD KEY IF NOT EXISTS BudgeIndicatorParent (PBudgeIndicatorID);

-- The department (and duty, user) responsible for an indicator.
CREATE TABLE BudgeDuty (
  BudgeDutyID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), BudgeIndicatorID VARCHAR(36), DeptID VARCHAR(36), DutyID VARCHAR(36), UserID VARCHAR(36),
  KEY (BudgeIndicatorID)
);

-- BudgeTaskType: 0 budgeting, 1 regular adjustment, 2 temporary adjustment.
CREATE TABLE BudgeTask (
  BudgeTaskID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), OrgID VARCHAR(36), BudgeYear SMALLINT NOT NULL DEFAULT 0, BudgeTaskName VARCHAR(200),
  BudgeTaskType INT NOT NULL DEFAULT 0, Description VARCHAR(500), Creator VARCHAR(100), CreateUserID VARCHAR(36),
  CreateDT DATETIME,
  KEY (WFInstanceID)
);

CREATE TABLE BudgeValue (
  BudgeValueID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeTaskID VARCHAR(36), OrgID VARCHAR(36), BudgeIndicatorID VARCHAR(36), DeptID VARCHAR(36),
  BudgeYear SMALLINT NOT NULL DEFAULT 0, BeginMonth SMALLINT NOT NULL DEFAULT 1, EndMonth SMALLINT NOT NULL DEFAULT 12,
  BudgeValue DECIMAL(18,2) NOT NULL DEFAULT 0, UpperLimitValue DOUBLE NOT NULL DEFAULT 0,
  MedianLimitValue DOUBLE NOT NULL DEFAULT 0, LowerLimitValue DOUBLE NOT NULL DEFAULT 0,
  IsAdjust TINYINT(1) NOT NULL DEFAULT 0, DataProperty SMALLINT NOT NULL DEFAULT 0, CreateDT DATETIME,
  Description VARCHAR(500), PreparerID VARCHAR(36), PreparerName VARCHAR(100), IsValid TINYINT(1) NOT NULL DEFAULT 0,
  KEY (BudgeTaskID), KEY (BudgeIndicatorID, DeptID, BudgeYear)
);

-- One row per value an approved budget flow made valid: the budget of its key before (OriginalValue)
-- and after (NewValue); DataVer counts the versions of the key.
CREATE TABLE BudgeValueVer (
  BudgeValueVerID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeValueID VARCHAR(36), WFInstanceID VARCHAR(36), DataVer VARCHAR(20), OriginalValue DECIMAL(18,2) NOT NULL DEFAULT 0,
  NewValue DECIMAL(18,2) NOT NULL DEFAULT 0, Description VARCHAR(500), Creator VARCHAR(100), CreateUserID VARCHAR(36),
  CreateDT DATETIME,
  KEY (BudgeValueID)
);

CREATE TABLE BudgeBook (
  BudgeBookID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFBisTypeID VARCHAR(36), AccOrgID VARCHAR(36), WFInstanceID VARCHAR(36), BudgeIndicatorID VARCHAR(36),
  OrgID VARCHAR(36), FormInstanceID VARCHAR(36), BudgeYear INT NOT NULL DEFAULT 0, BisDate DATETIME,
  BudgeValue DECIMAL(18,2) NOT NULL DEFAULT 0,
  DimMemberID1 VARCHAR(36), DimMemberID2 VARCHAR(36), DimMemberID3 VARCHAR(36), DimMemberID4 VARCHAR(36),
  DimMemberID5 VARCHAR(36), DimMemberID6 VARCHAR(36), DimMemberID7 VARCHAR(36), DimMemberID8 VARCHAR(36),
  DimMemberID9 VARCHAR(36), DimMemberID10 VARCHAR(36),
  ChangeType INT NOT NULL DEFAULT 0, `Usage` INT NOT NULL DEFAULT 0, SourceFormInstanceID VARCHAR(36), RowID VARCHAR(36),
  DataStaus INT NOT NULL DEFAULT 0,
  KEY (BudgeIndicatorID, OrgID, BudgeYear)
);

-- IsSum marks the amount item of a form row (017 FormTemplateItem.IsSum).

-- An indicator as 017's BudgeIndicator reads it: the tree columns of IndicatorBase, the unit's name and
-- the responsible department (its first duty row).
CREATE VIEW BudgeIndicatorInfo AS
SELECT b.*, b.BudgeIndicatorID AS BaseID, b.BudgeIndicatorName AS Name, b.PBudgeIndicatorID AS ParentID,
       c.CalcUnitName, d.BudgeDutyID, o.OrgName AS BudgeDuty
FROM BudgeIndicator b
LEFT JOIN CalcUnit c ON c.CalcUnitID = b.CalcUnitID
LEFT JOIN BudgeDuty d ON d.BudgeDutyID = (SELECT MIN(x.BudgeDutyID) FROM BudgeDuty x WHERE x.BudgeIndicatorID = b.BudgeIndicatorID)
LEFT JOIN CYOrg o ON o.OrgID = d.DeptID;

-- The budget lines of the saved forms (see the head of this file).
CREATE VIEW BudgeFormLine AS
SELECT f.FormInstanceID, f.WFInstanceID, f.CreateDeptID AS DeptID, f.CreateUserID AS UserID, f.Creator,
       i.RowNum, i.DataValue AS BudgeIndicatorID, IFNULL(f.BisDate, f.CreateDT) AS BisDate,
       CASE WHEN TRIM(a.DataValue) REGEXP '^-?[0-9]+(\\.[0-9]+)?$' THEN CAST(TRIM(a.DataValue) AS DECIMAL(18,2)) ELSE 0 END AS Money,
       f.IsCompleted, f.Description
FROM FormInstance f
JOIN FormData i ON i.FormInstanceID = f.FormInstanceID
JOIN BudgeIndicator b ON b.BudgeIndicatorID = i.DataValue
JOIN FormData a ON a.FormInstanceID = i.FormInstanceID AND a.RowNum = i.RowNum
JOIN FormTemplateItem t ON t.FormTemplateItemID = a.FormTemplateItemID AND t.IsSum = 1
LEFT JOIN WFInstance w ON w.WFInstanceID = f.WFInstanceID
WHERE IFNULL(w.WFInstanceStatus, 0) <> 2;

-- Every spending entry: the form lines and the budget books.
CREATE VIEW BudgeSpend AS
SELECT l.FormInstanceID, l.WFInstanceID, l.DeptID, l.UserID, l.Creator, l.BudgeIndicatorID, YEAR(l.BisDate) AS BudgeYear,
       l.BisDate, IF(l.IsCompleted, 2, 1) AS `Usage`, 0 AS ChangeType, l.Money, l.Description
FROM BudgeFormLine l
UNION ALL
SELECT b.FormInstanceID, b.WFInstanceID, b.OrgID, NULL, NULL, b.BudgeIndicatorID, b.BudgeYear,
       b.BisDate, b.`Usage`, b.ChangeType, b.BudgeValue, NULL
FROM BudgeBook b;

DELIMITER $$

-- A date of an XML parameter (007 writes "yyyy-MM-dd HH:mm:ss", XmlSerializer "yyyy-MM-ddTHH:mm:ss.fff+hh:mm").
CREATE FUNCTION BudgeXmlDate(v VARCHAR(50)) RETURNS DATETIME DETERMINISTIC
  RETURN IF(v IS NULL OR v LIKE '0001-01-01%', NULL, CAST(LEFT(REPLACE(v, 'T', ' '), 19) AS DATETIME))$$

-- Names from the root down to the indicator, joined by '/'.
CREATE FUNCTION BudgeIndicatorPathName(id VARCHAR(36)) RETURNS VARCHAR(2000) READS SQL DATA
BEGIN
  DECLARE path VARCHAR(2000) DEFAULT NULL;
  DECLARE n VARCHAR(200);
  DECLARE p VARCHAR(36);
  DECLARE depth INT DEFAULT 0;
  WHILE id IS NOT NULL AND depth < 50 DO
    SET n = NULL, p = NULL;
    SELECT BudgeIndicatorName, PBudgeIndicatorID INTO n, p FROM BudgeIndicator WHERE BudgeIndicatorID = id;
    IF n IS NULL THEN SET id = NULL;
    ELSE SET path = IF(path IS NULL, n, CONCAT(n, '/', path)), id = p, depth = depth + 1;
    END IF;
  END WHILE;
  RETURN path;
END$$

-- Organisation names from the root down to the organisation, joined by '/'.
CREATE FUNCTION BudgeOrgPathName(id VARCHAR(36)) RETURNS VARCHAR(2000) READS SQL DATA
BEGIN
  DECLARE path VARCHAR(2000) DEFAULT NULL;
  DECLARE n VARCHAR(200);
  DECLARE p VARCHAR(36);
  DECLARE depth INT DEFAULT 0;
  WHILE id IS NOT NULL AND depth < 50 DO
    SET n = NULL, p = NULL;
    SELECT OrgName, POrgID INTO n, p FROM CYOrg WHERE OrgID = id;
    IF n IS NULL THEN SET id = NULL;
    ELSE SET path = IF(path IS NULL, n, CONCAT(n, '/', path)), id = p, depth = depth + 1;
    END IF;
  END WHILE;
  RETURN path;
END$$

-- The valid budget of an indicator, department and year.
CREATE FUNCTION BudgeAmount(indicatorID VARCHAR(36), deptID VARCHAR(36), budgeYear INT) RETURNS DECIMAL(18,2) READS SQL DATA
  RETURN (SELECT IFNULL(SUM(v.BudgeValue), 0) FROM BudgeValue v
          WHERE v.IsValid = 1 AND v.BudgeIndicatorID = indicatorID AND v.DeptID = deptID AND v.BudgeYear = budgeYear)$$

-- Indicators

-- Adds each <BudgeIndicator> (a new id when it has none) under its parent: Level one below the parent,
-- the parent no longer lowest. A code another indicator of the organisation uses is refused.
CREATE PROCEDURE P1AddBudgeIndicator(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id, pid, code, org VARCHAR(36);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/BudgeIndicator)') DO
    SET e = CONCAT('/root/BudgeIndicator[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), CAST(UUID() AS CHAR)),
        pid = WFXmlValue(x, CONCAT(e, '/PBudgeIndicatorID')),
        code = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorCode')),
        org = WFXmlValue(x, CONCAT(e, '/OrgID'));
    IF EXISTS (SELECT 1 FROM BudgeIndicator b WHERE b.BudgeIndicatorCode = code AND b.OrgID <=> org) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'BudgeIndicatorCode already used';
    END IF;
    INSERT INTO BudgeIndicator (BudgeIndicatorID, CalcUnitID, OrgID, BudgeSortID, BudgeIndicatorCode, BudgeIndicatorName, BudgeIndicatorFullName, PBudgeIndicatorID, `Level`, DataFormat, RangeType, LowerLimitValue, UpperLimitValue, IsCollUp, IsCtrl, IsValid, IsOverallRationing, OutlayPaymentFlag, IsDeleted, EffDate, ExpDate, Remark, IsLowest)
    VALUES (id,
      WFXmlValue(x, CONCAT(e, '/CalcUnitID')),
      org,
      WFXmlValue(x, CONCAT(e, '/BudgeSortID')),
      code,
      WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorFullName')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName'))),
      pid,
      IFNULL((SELECT p.`Level` + 1 FROM BudgeIndicator p WHERE p.BudgeIndicatorID = pid), 1),
      WFXmlValue(x, CONCAT(e, '/DataFormat')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/RangeType')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/LowerLimitValue')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/UpperLimitValue')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsCollUp')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsCtrl')) = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')), 'true') = 'true',
      (WFXmlValue(x, CONCAT(e, '/IsOverallRationing')) = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/OutlayPaymentFlag')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsDeleted')) = 'true'),
      BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/EffDate'))),
      BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/ExpDate'))),
      WFXmlValue(x, CONCAT(e, '/Remark')),
      1);
    UPDATE BudgeIndicator SET IsLowest = 0 WHERE BudgeIndicatorID = pid;
    SET ids = CONCAT(ids, id, ','), i = i + 1;
  END WHILE;
  SELECT * FROM BudgeIndicatorInfo WHERE FIND_IN_SET(BudgeIndicatorID, ids) ORDER BY BudgeIndicatorCode;
END$$

-- Changes the columns each <BudgeIndicator> holds; a new parent moves the indicator (Level, IsLowest).
CREATE PROCEDURE P1UpdateBudgeIndicator(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id, code VARCHAR(36);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/BudgeIndicator)') DO
    SET e = CONCAT('/root/BudgeIndicator[', i, ']');
    SET id = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), code = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorCode'));
    IF EXISTS (SELECT 1 FROM BudgeIndicator b JOIN BudgeIndicator s ON s.BudgeIndicatorID = id
               WHERE b.BudgeIndicatorCode = code AND b.OrgID <=> s.OrgID AND b.BudgeIndicatorID <> id) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'BudgeIndicatorCode already used';
    END IF;
    UPDATE BudgeIndicator SET
      CalcUnitID = IF(WFXmlHas(x, CONCAT(e, '/CalcUnitID')), WFXmlValue(x, CONCAT(e, '/CalcUnitID')), CalcUnitID),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      BudgeSortID = IF(WFXmlHas(x, CONCAT(e, '/BudgeSortID')), WFXmlValue(x, CONCAT(e, '/BudgeSortID')), BudgeSortID),
      BudgeIndicatorCode = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorCode')), code, BudgeIndicatorCode),
      BudgeIndicatorName = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorName')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorName')), BudgeIndicatorName),
      BudgeIndicatorFullName = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorFullName')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorFullName')), BudgeIndicatorFullName),
      PBudgeIndicatorID = IF(WFXmlHas(x, CONCAT(e, '/PBudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/PBudgeIndicatorID')), PBudgeIndicatorID),
      DataFormat = IF(WFXmlHas(x, CONCAT(e, '/DataFormat')), WFXmlValue(x, CONCAT(e, '/DataFormat')), DataFormat),
      RangeType = IF(WFXmlHas(x, CONCAT(e, '/RangeType')), IFNULL(WFXmlValue(x, CONCAT(e, '/RangeType')), 0), RangeType),
      LowerLimitValue = IF(WFXmlHas(x, CONCAT(e, '/LowerLimitValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/LowerLimitValue')), 0), LowerLimitValue),
      UpperLimitValue = IF(WFXmlHas(x, CONCAT(e, '/UpperLimitValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/UpperLimitValue')), 0), UpperLimitValue),
      IsCollUp = IF(WFXmlHas(x, CONCAT(e, '/IsCollUp')), (WFXmlValue(x, CONCAT(e, '/IsCollUp')) = 'true'), IsCollUp),
      IsCtrl = IF(WFXmlHas(x, CONCAT(e, '/IsCtrl')), (WFXmlValue(x, CONCAT(e, '/IsCtrl')) = 'true'), IsCtrl),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid),
      IsOverallRationing = IF(WFXmlHas(x, CONCAT(e, '/IsOverallRationing')), (WFXmlValue(x, CONCAT(e, '/IsOverallRationing')) = 'true'), IsOverallRationing),
      OutlayPaymentFlag = IF(WFXmlHas(x, CONCAT(e, '/OutlayPaymentFlag')), IFNULL(WFXmlValue(x, CONCAT(e, '/OutlayPaymentFlag')), 0), OutlayPaymentFlag),
      IsDeleted = IF(WFXmlHas(x, CONCAT(e, '/IsDeleted')), (WFXmlValue(x, CONCAT(e, '/IsDeleted')) = 'true'), IsDeleted),
      EffDate = IF(WFXmlHas(x, CONCAT(e, '/EffDate')), BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/EffDate'))), EffDate),
      ExpDate = IF(WFXmlHas(x, CONCAT(e, '/ExpDate')), BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/ExpDate'))), ExpDate),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), Remark)
    WHERE BudgeIndicatorID = id;
    SET ids = CONCAT(ids, id, ','), i = i + 1;
  END WHILE;
  CALL BudgeIndicatorTreeRefresh();
  SELECT * FROM BudgeIndicatorInfo WHERE FIND_IN_SET(BudgeIndicatorID, ids) ORDER BY BudgeIndicatorCode;
END$$

-- Level and IsLowest of every indicator from its parent and children.
CREATE PROCEDURE BudgeIndicatorTreeRefresh()
BEGIN
  UPDATE BudgeIndicator b SET IsLowest = NOT EXISTS (SELECT 1 FROM (SELECT PBudgeIndicatorID FROM BudgeIndicator) c WHERE c.PBudgeIndicatorID = b.BudgeIndicatorID);
  UPDATE BudgeIndicator b
  JOIN (WITH RECURSIVE t (BudgeIndicatorID, lvl) AS (
          SELECT r.BudgeIndicatorID, 1 FROM BudgeIndicator r
          WHERE r.PBudgeIndicatorID IS NULL OR r.PBudgeIndicatorID = '' OR r.PBudgeIndicatorID NOT IN (SELECT BudgeIndicatorID FROM BudgeIndicator)
          UNION ALL
          SELECT c.BudgeIndicatorID, t.lvl + 1 FROM BudgeIndicator c JOIN t ON c.PBudgeIndicatorID = t.BudgeIndicatorID WHERE t.lvl < 50)
        SELECT BudgeIndicatorID, MIN(lvl) AS lvl FROM t GROUP BY BudgeIndicatorID) n ON n.BudgeIndicatorID = b.BudgeIndicatorID
  SET b.`Level` = n.lvl;
END$$

-- Deletes the indicators of the comma list with their duty rows; a parent left without children becomes
-- lowest. An indicator with budget values or children outside the list stays (the delete then reports
-- no rows). The last statement is the delete, whose row count the caller reads.
CREATE PROCEDURE P1DeleteBudgeIndicator(IN DeleteIDs TEXT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS BudgeIndicatorDel;
  CREATE TEMPORARY TABLE BudgeIndicatorDel (BudgeIndicatorID VARCHAR(36) PRIMARY KEY, PBudgeIndicatorID VARCHAR(36));
  INSERT INTO BudgeIndicatorDel
  SELECT b.BudgeIndicatorID, b.PBudgeIndicatorID FROM BudgeIndicator b
  WHERE FIND_IN_SET(b.BudgeIndicatorID, DeleteIDs)
    AND NOT EXISTS (SELECT 1 FROM BudgeValue v WHERE v.BudgeIndicatorID = b.BudgeIndicatorID)
    AND NOT EXISTS (SELECT 1 FROM BudgeIndicator c WHERE c.PBudgeIndicatorID = b.BudgeIndicatorID AND NOT FIND_IN_SET(c.BudgeIndicatorID, DeleteIDs));
  DELETE d FROM BudgeDuty d JOIN BudgeIndicatorDel x ON x.BudgeIndicatorID = d.BudgeIndicatorID;
  UPDATE BudgeIndicator p JOIN BudgeIndicatorDel x ON x.PBudgeIndicatorID = p.BudgeIndicatorID
  SET p.IsLowest = 1
  WHERE NOT EXISTS (SELECT 1 FROM (SELECT BudgeIndicatorID, PBudgeIndicatorID FROM BudgeIndicator) c
                    WHERE c.PBudgeIndicatorID = p.BudgeIndicatorID AND c.BudgeIndicatorID NOT IN (SELECT BudgeIndicatorID FROM BudgeIndicatorDel));
  DELETE b FROM BudgeIndicator b JOIN BudgeIndicatorDel x ON x.BudgeIndicatorID = b.BudgeIndicatorID;
END$$

-- The indicators a department is responsible for (its duty rows).
CREATE PROCEDURE P1GetBudgeIndicatorByDeptID(IN p_DeptID VARCHAR(36))
  SELECT b.*, d.BudgeDutyID AS BudgeDutyID, o.OrgName AS BudgeDuty
  FROM BudgeIndicatorInfo b JOIN BudgeDuty d ON d.BudgeIndicatorID = b.BudgeIndicatorID
  LEFT JOIN CYOrg o ON o.OrgID = d.DeptID
  WHERE d.DeptID = p_DeptID ORDER BY b.BudgeIndicatorCode$$

-- The children of an indicator that have no valid budget value yet.
CREATE PROCEDURE P1GetBudgeIndicatorByBudgeIndicatorID(IN p_BudgeIndicatorID VARCHAR(36))
  SELECT b.* FROM BudgeIndicatorInfo b
  WHERE b.PBudgeIndicatorID = p_BudgeIndicatorID
    AND NOT EXISTS (SELECT 1 FROM BudgeValue v WHERE v.BudgeIndicatorID = b.BudgeIndicatorID AND v.IsValid = 1)
  ORDER BY b.BudgeIndicatorCode$$

-- The indicator and its ancestors, from the root down.
CREATE PROCEDURE P1GetBudgeIndicatorPathByID(IN p_BudgeIndicatorID VARCHAR(36))
  WITH RECURSIVE t (BudgeIndicatorID, PBudgeIndicatorID, depth) AS (
    SELECT BudgeIndicatorID, PBudgeIndicatorID, 0 FROM BudgeIndicator WHERE BudgeIndicatorID = p_BudgeIndicatorID
    UNION ALL
    SELECT p.BudgeIndicatorID, p.PBudgeIndicatorID, t.depth + 1 FROM BudgeIndicator p JOIN t ON p.BudgeIndicatorID = t.PBudgeIndicatorID
    WHERE t.depth < 50)
  SELECT b.* FROM t JOIN BudgeIndicatorInfo b ON b.BudgeIndicatorID = t.BudgeIndicatorID ORDER BY t.depth DESC$$

-- Duties

-- Saves a duty row (a new id when it has none).
CREATE PROCEDURE P1UpdateBudgeDuty(IN BudgeDutyID VARCHAR(36), IN OrgID VARCHAR(36), IN DeptID VARCHAR(36), IN DutyID VARCHAR(36), IN UserID VARCHAR(36), IN BudgeIndicatorID VARCHAR(36))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM BudgeIndicator b WHERE b.BudgeIndicatorID = BudgeIndicatorID) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'BudgeIndicatorID does not exist';
  END IF;
  INSERT INTO BudgeDuty (BudgeDutyID, OrgID, BudgeIndicatorID, DeptID, DutyID, UserID)
  VALUES (IFNULL(NULLIF(BudgeDutyID, ''), CAST(UUID() AS CHAR)), OrgID, BudgeIndicatorID, DeptID, DutyID, UserID)
  ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), BudgeIndicatorID = VALUES(BudgeIndicatorID), DeptID = VALUES(DeptID),
    DutyID = VALUES(DutyID), UserID = VALUES(UserID);
END$$

CREATE PROCEDURE P1DelBudgeDuty(IN BudgeDutyID TEXT)
  DELETE d FROM BudgeDuty d WHERE FIND_IN_SET(d.BudgeDutyID, BudgeDutyID)$$

-- The responsible departments (duty rows, as approvers) of the indicators of a form (p_IDType true:
-- p_ID is a form instance) or of one indicator (false).
CREATE PROCEDURE P1GetBudgeDutyByID(IN p_ID VARCHAR(36), IN p_IDType TINYINT(1))
  SELECT d.BudgeDutyID AS Resources, b.BudgeIndicatorName AS ResourcesName, 0 AS Type, u.UserName, d.UserID,
         d.OrgID, d.DeptID, o.OrgName, d.DutyID, y.DutyName, 0 AS IsDelete, d.BudgeIndicatorID
  FROM BudgeDuty d JOIN BudgeIndicator b ON b.BudgeIndicatorID = d.BudgeIndicatorID
  LEFT JOIN CYUser u ON u.UserID = d.UserID
  LEFT JOIN CYOrg o ON o.OrgID = d.DeptID
  LEFT JOIN CYDuty y ON y.DutyID = d.DutyID
  WHERE (p_IDType AND d.BudgeIndicatorID IN (SELECT l.BudgeIndicatorID FROM BudgeFormLine l WHERE l.FormInstanceID = p_ID))
     OR (NOT p_IDType AND d.BudgeIndicatorID = p_ID)
  ORDER BY b.BudgeIndicatorCode$$

-- Tasks and values

CREATE PROCEDURE P1GetBudgeYearOfBudgeTask()
  SELECT DISTINCT BudgeYear FROM BudgeTask ORDER BY BudgeYear DESC$$

-- The tasks of a year and type, the first made first (the year's top request).
CREATE PROCEDURE P1GetBudgeTaskInfo(IN p_BudgeYear INT, IN p_BudgeTaskType INT)
  SELECT * FROM BudgeTask
  WHERE BudgeYear = p_BudgeYear AND (p_BudgeTaskType IS NULL OR BudgeTaskType = p_BudgeTaskType)
  ORDER BY CreateDT, BudgeTaskID$$

-- The tasks of the workflow instance of a task instance (or of that instance itself).
CREATE PROCEDURE P1GetBudgeTaskByWFTaskInstanceId(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT t.* FROM BudgeTask t
  WHERE t.WFInstanceID = p_WFTaskInstanceID
     OR t.WFInstanceID = (SELECT k.WFInstanceID FROM WFTaskInstance k WHERE k.WFTaskInstanceID = p_WFTaskInstanceID)
  ORDER BY t.CreateDT$$

-- The columns of 017's BudgetValue.
CREATE VIEW BudgeValueInfo AS
SELECT v.*, b.BudgeIndicatorName, BudgeIndicatorPathName(v.BudgeIndicatorID) AS BudgeIndicatorPath,
       o.OrgName AS DeptName, BudgeOrgPathName(v.DeptID) AS OrgPath, t.WFInstanceID, t.BudgeTaskType
FROM BudgeValue v
LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = v.BudgeIndicatorID
LEFT JOIN CYOrg o ON o.OrgID = v.DeptID
LEFT JOIN BudgeTask t ON t.BudgeTaskID = v.BudgeTaskID$$

-- Saves a task (<BudgeTask>, a new id when it has none) and its values (<BudgeValue>, written anew by
-- id): values wait for the flow's approval (not valid); an adjusting task's values are adjustments.
CREATE PROCEDURE P1AddBudgeTaskInfo(IN p_xmlBudgeTask LONGTEXT, IN p_xmlBudgeValue LONGTEXT)
BEGIN
  DECLARE t LONGTEXT DEFAULT p_xmlBudgeTask;
  DECLARE x LONGTEXT DEFAULT p_xmlBudgeValue;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE taskID VARCHAR(36) DEFAULT IFNULL(WFXmlValue(p_xmlBudgeTask, '/root/BudgeTask[1]/BudgeTaskID'), CAST(UUID() AS CHAR));
  DECLARE taskType INT DEFAULT IFNULL(WFXmlValue(p_xmlBudgeTask, '/root/BudgeTask[1]/BudgeTaskType'), 0);
  DECLARE taskYear INT DEFAULT IFNULL(WFXmlValue(p_xmlBudgeTask, '/root/BudgeTask[1]/BudgeYear'), 0);
  DECLARE indicatorID VARCHAR(36);
  IF ExtractValue(t, 'count(/root/BudgeTask)') = 0 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'BudgeTask missing';
  END IF;
  REPLACE INTO BudgeTask (BudgeTaskID, WFInstanceID, OrgID, BudgeYear, BudgeTaskName, BudgeTaskType, Description, Creator, CreateUserID, CreateDT)
  VALUES (taskID,
    WFXmlValue(t, '/root/BudgeTask[1]/WFInstanceID'),
    WFXmlValue(t, '/root/BudgeTask[1]/OrgID'),
    taskYear,
    WFXmlValue(t, '/root/BudgeTask[1]/BudgeTaskName'),
    taskType,
    WFXmlValue(t, '/root/BudgeTask[1]/Description'),
    WFXmlValue(t, '/root/BudgeTask[1]/Creator'),
    WFXmlValue(t, '/root/BudgeTask[1]/CreateUserID'),
    IFNULL(BudgeXmlDate(WFXmlValue(t, '/root/BudgeTask[1]/CreateDT')), NOW()));
  WHILE i <= ExtractValue(x, 'count(/root/BudgeValue)') DO
    SET e = CONCAT('/root/BudgeValue[', i, ']');
    SET indicatorID = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID'));
    IF NOT EXISTS (SELECT 1 FROM BudgeIndicator b WHERE b.BudgeIndicatorID = indicatorID) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'BudgeIndicatorID does not exist';
    END IF;
    REPLACE INTO BudgeValue (BudgeValueID, BudgeTaskID, OrgID, BudgeIndicatorID, DeptID, BudgeYear, BeginMonth, EndMonth, BudgeValue, UpperLimitValue, MedianLimitValue, LowerLimitValue, IsAdjust, DataProperty, CreateDT, Description, PreparerID, PreparerName, IsValid)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeValueID')), CAST(UUID() AS CHAR)),
      taskID,
      IFNULL(WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(t, '/root/BudgeTask[1]/OrgID')),
      indicatorID,
      WFXmlValue(x, CONCAT(e, '/DeptID')),
      IFNULL(NULLIF(WFXmlValue(x, CONCAT(e, '/BudgeYear')), '0'), taskYear),
      IFNULL(NULLIF(WFXmlValue(x, CONCAT(e, '/BeginMonth')), '0'), 1),
      IFNULL(NULLIF(WFXmlValue(x, CONCAT(e, '/EndMonth')), '0'), 12),
      IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeValue')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/UpperLimitValue')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/MedianLimitValue')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/LowerLimitValue')), 0),
      taskType <> 0 OR WFXmlValue(x, CONCAT(e, '/IsAdjust')) = 'true',
      IFNULL(WFXmlValue(x, CONCAT(e, '/DataProperty')), 0),
      IFNULL(BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/CreateDT'))), NOW()),
      WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/PreparerID')),
      WFXmlValue(x, CONCAT(e, '/PreparerName')),
      0);
    SET i = i + 1;
  END WHILE;
END$$

-- An approved budget flow: each value of its tasks not yet valid becomes valid, with a version row
-- (the key's budget before and after). An approved budgeting value replaces the key's earlier values;
-- an adjustment adds to them. p_RecTotal: the number of versions written.
CREATE PROCEDURE P1AddBudgeValueVerByWFInstanceID(IN p_WFInstanceID VARCHAR(36), OUT p_RecTotal INT)
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE vid, ind, dept, creator, creatorID VARCHAR(100);
  DECLARE yr, adjust INT;
  DECLARE amount, prior DECIMAL(18,2);
  DECLARE cur CURSOR FOR
    SELECT v.BudgeValueID, v.BudgeIndicatorID, v.DeptID, v.BudgeYear, v.IsAdjust OR t.BudgeTaskType <> 0, v.BudgeValue, t.Creator, t.CreateUserID
    FROM BudgeValue v JOIN BudgeTask t ON t.BudgeTaskID = v.BudgeTaskID
    WHERE t.WFInstanceID = p_WFInstanceID AND v.IsValid = 0 ORDER BY v.CreateDT, v.BudgeValueID;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  SET p_RecTotal = 0;
  OPEN cur;
  next_value: LOOP
    FETCH cur INTO vid, ind, dept, yr, adjust, amount, creator, creatorID;
    IF done THEN LEAVE next_value; END IF;
    SET prior = BudgeAmount(ind, dept, yr);
    IF NOT adjust THEN
      UPDATE BudgeValue SET IsValid = 0 WHERE IsValid = 1 AND BudgeIndicatorID = ind AND DeptID <=> dept AND BudgeYear = yr;
    END IF;
    UPDATE BudgeValue SET IsValid = 1 WHERE BudgeValueID = vid;
    INSERT INTO BudgeValueVer (BudgeValueVerID, BudgeValueID, WFInstanceID, DataVer, OriginalValue, NewValue, Creator, CreateUserID, CreateDT)
    VALUES (CAST(UUID() AS CHAR), vid, p_WFInstanceID,
      (SELECT COUNT(*) + 1 FROM BudgeValueVer r JOIN BudgeValue w ON w.BudgeValueID = r.BudgeValueID
       WHERE w.BudgeIndicatorID = ind AND w.DeptID <=> dept AND w.BudgeYear = yr),
      prior, BudgeAmount(ind, dept, yr), creator, creatorID, NOW());
    SET p_RecTotal = p_RecTotal + 1;
  END LOOP;
  CLOSE cur;
END$$

-- Changes the columns each <BudgeValue> holds.
CREATE PROCEDURE P1UpdateBudgeValue(IN p_xmlBudgeValue LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlBudgeValue;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/BudgeValue)') DO
    SET e = CONCAT('/root/BudgeValue[', i, ']');
    UPDATE BudgeValue SET
      BudgeTaskID = IF(WFXmlHas(x, CONCAT(e, '/BudgeTaskID')), WFXmlValue(x, CONCAT(e, '/BudgeTaskID')), BudgeTaskID),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      BudgeIndicatorID = IF(WFXmlHas(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), BudgeIndicatorID),
      DeptID = IF(WFXmlHas(x, CONCAT(e, '/DeptID')), WFXmlValue(x, CONCAT(e, '/DeptID')), DeptID),
      BudgeYear = IF(WFXmlHas(x, CONCAT(e, '/BudgeYear')) AND WFXmlValue(x, CONCAT(e, '/BudgeYear')) <> '0', WFXmlValue(x, CONCAT(e, '/BudgeYear')), BudgeYear),
      BeginMonth = IF(WFXmlHas(x, CONCAT(e, '/BeginMonth')) AND WFXmlValue(x, CONCAT(e, '/BeginMonth')) <> '0', WFXmlValue(x, CONCAT(e, '/BeginMonth')), BeginMonth),
      EndMonth = IF(WFXmlHas(x, CONCAT(e, '/EndMonth')) AND WFXmlValue(x, CONCAT(e, '/EndMonth')) <> '0', WFXmlValue(x, CONCAT(e, '/EndMonth')), EndMonth),
      BudgeValue = IF(WFXmlHas(x, CONCAT(e, '/BudgeValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeValue')), 0), BudgeValue),
      UpperLimitValue = IF(WFXmlHas(x, CONCAT(e, '/UpperLimitValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/UpperLimitValue')), 0), UpperLimitValue),
      MedianLimitValue = IF(WFXmlHas(x, CONCAT(e, '/MedianLimitValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/MedianLimitValue')), 0), MedianLimitValue),
      LowerLimitValue = IF(WFXmlHas(x, CONCAT(e, '/LowerLimitValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/LowerLimitValue')), 0), LowerLimitValue),
      IsAdjust = IF(WFXmlHas(x, CONCAT(e, '/IsAdjust')), (WFXmlValue(x, CONCAT(e, '/IsAdjust')) = 'true'), IsAdjust),
      DataProperty = IF(WFXmlHas(x, CONCAT(e, '/DataProperty')), IFNULL(WFXmlValue(x, CONCAT(e, '/DataProperty')), 0), DataProperty),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      PreparerID = IF(WFXmlHas(x, CONCAT(e, '/PreparerID')), WFXmlValue(x, CONCAT(e, '/PreparerID')), PreparerID),
      PreparerName = IF(WFXmlHas(x, CONCAT(e, '/PreparerName')), WFXmlValue(x, CONCAT(e, '/PreparerName')), PreparerName),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid)
    WHERE BudgeValueID = WFXmlValue(x, CONCAT(e, '/BudgeValueID'));
    SET i = i + 1;
  END WHILE;
END$$

-- The valid values of a year, of an organisation or department (all when NULL).
CREATE PROCEDURE P1GetBudgeValueByBudgeYear(IN p_BudgeYear INT, IN p_OrgID VARCHAR(36))
  SELECT * FROM BudgeValueInfo
  WHERE IsValid = 1 AND BudgeYear = p_BudgeYear AND (IFNULL(p_OrgID, '') = '' OR p_OrgID IN (OrgID, DeptID))
  ORDER BY DeptID, BudgeIndicatorPath$$

-- The values of the workflow instance of a task instance, of a department (all when NULL).
CREATE PROCEDURE P1GetBudgeValueByDeptIDWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36), IN p_DeptID VARCHAR(36))
  SELECT * FROM BudgeValueInfo
  WHERE (WFInstanceID = p_WFTaskInstanceID
         OR WFInstanceID = (SELECT k.WFInstanceID FROM WFTaskInstance k WHERE k.WFTaskInstanceID = p_WFTaskInstanceID))
    AND (IFNULL(p_DeptID, '') = '' OR DeptID = p_DeptID)
  ORDER BY DeptID, BudgeIndicatorPath$$

CREATE PROCEDURE P1GetBudgeValueByWFInstanceIDBudgeIndicatorID(IN p_WFInstanceID VARCHAR(36), IN p_BudgeIndicatorID VARCHAR(36))
  SELECT * FROM BudgeValueInfo
  WHERE WFInstanceID = p_WFInstanceID AND (IFNULL(p_BudgeIndicatorID, '') = '' OR BudgeIndicatorID = p_BudgeIndicatorID)
  ORDER BY DeptID$$

-- The values of a workflow instance summed per indicator and year.
CREATE PROCEDURE P1GetAcctBudgeValueByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT BudgeIndicatorID, MIN(BudgeIndicatorName) AS BudgeIndicatorName, MIN(BudgeIndicatorPath) AS BudgeIndicatorPath,
         BudgeYear, MIN(BeginMonth) AS BeginMonth, MAX(EndMonth) AS EndMonth, SUM(BudgeValue) AS BudgeValue,
         MIN(BudgeTaskID) AS BudgeTaskID, MIN(IsValid) AS IsValid
  FROM BudgeValueInfo WHERE WFInstanceID = p_WFInstanceID
  GROUP BY BudgeIndicatorID, BudgeYear ORDER BY BudgeIndicatorPath$$

-- The adjustments of a year, indicator and department (each filter all when NULL).
CREATE PROCEDURE P1GetBudgeAdjust(IN p_BudgeYear VARCHAR(10), IN p_BudgeIndicatorID VARCHAR(36), IN p_DeptID VARCHAR(36))
  SELECT t.Creator, v.CreateDT, v.DeptName AS OrgName, v.BudgeIndicatorName, CAST(v.BudgeValue AS CHAR) AS BudgeValue,
         v.Description AS Remark
  FROM BudgeValueInfo v JOIN BudgeTask t ON t.BudgeTaskID = v.BudgeTaskID
  WHERE v.IsAdjust = 1 AND (IFNULL(p_BudgeYear, '') = '' OR v.BudgeYear = p_BudgeYear)
    AND (IFNULL(p_BudgeIndicatorID, '') = '' OR v.BudgeIndicatorID = p_BudgeIndicatorID)
    AND (IFNULL(p_DeptID, '') = '' OR v.DeptID = p_DeptID)
  ORDER BY v.CreateDT$$

-- Every value of a department, year and indicator, the oldest first (valid or replaced).
CREATE PROCEDURE P1ReportBudgeValueHistory(IN p_DeptID VARCHAR(36), IN p_BudgeYear INT, IN p_BudgeIndicatorID VARCHAR(36))
  SELECT * FROM BudgeValueInfo
  WHERE DeptID = p_DeptID AND BudgeYear = p_BudgeYear AND BudgeIndicatorID = p_BudgeIndicatorID
  ORDER BY CreateDT, BudgeValueID$$

-- Whether an indicator of a workflow instance's budget (its task values or its forms' lines) is
-- rationed as a whole: 'True' or 'False', as the caller parses it.
CREATE PROCEDURE P1GetBudgeOverallRationingByWFInstanceID(IN p_WFInstanceID VARCHAR(36), OUT p_IsOverallRationing VARCHAR(5))
  SET p_IsOverallRationing = IF(EXISTS (
      SELECT 1 FROM BudgeIndicator b
      WHERE b.IsOverallRationing = 1 AND (
        b.BudgeIndicatorID IN (SELECT v.BudgeIndicatorID FROM BudgeValue v JOIN BudgeTask t ON t.BudgeTaskID = v.BudgeTaskID WHERE t.WFInstanceID = p_WFInstanceID)
        OR b.BudgeIndicatorID IN (SELECT l.BudgeIndicatorID FROM BudgeFormLine l WHERE l.WFInstanceID = p_WFInstanceID))),
    'True', 'False')$$

-- Books

-- Saves each <BudgeBook> (written anew by id; a new id when it has none).
CREATE PROCEDURE P1BudgeBookUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE bis DATETIME;
  WHILE i <= ExtractValue(x, 'count(/root/BudgeBook)') DO
    SET e = CONCAT('/root/BudgeBook[', i, ']');
    SET bis = BudgeXmlDate(WFXmlValue(x, CONCAT(e, '/BisDate')));
    REPLACE INTO BudgeBook (BudgeBookID, WFBisTypeID, AccOrgID, WFInstanceID, BudgeIndicatorID, OrgID, FormInstanceID, BudgeYear, BisDate, BudgeValue, DimMemberID1, DimMemberID2, DimMemberID3, DimMemberID4, DimMemberID5, DimMemberID6, DimMemberID7, DimMemberID8, DimMemberID9, DimMemberID10, ChangeType, `Usage`, SourceFormInstanceID, RowID, DataStaus)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeBookID')), CAST(UUID() AS CHAR)),
      WFXmlValue(x, CONCAT(e, '/WFBisTypeID')),
      WFXmlValue(x, CONCAT(e, '/AccOrgID')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BaseID'))),
      WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/FormInstanceID')),
      IFNULL(NULLIF(WFXmlValue(x, CONCAT(e, '/BudgeYear')), '0'), YEAR(bis)),
      bis,
      IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeValue')), 0),
      WFXmlValue(x, CONCAT(e, '/DimMemberID1')), WFXmlValue(x, CONCAT(e, '/DimMemberID2')),
      WFXmlValue(x, CONCAT(e, '/DimMemberID3')), WFXmlValue(x, CONCAT(e, '/DimMemberID4')),
      WFXmlValue(x, CONCAT(e, '/DimMemberID5')), WFXmlValue(x, CONCAT(e, '/DimMemberID6')),
      WFXmlValue(x, CONCAT(e, '/DimMemberID7')), WFXmlValue(x, CONCAT(e, '/DimMemberID8')),
      WFXmlValue(x, CONCAT(e, '/DimMemberID9')), WFXmlValue(x, CONCAT(e, '/DimMemberID10')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ChangeType')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/Usage')), 0),
      WFXmlValue(x, CONCAT(e, '/SourceFormInstanceID')),
      WFXmlValue(x, CONCAT(e, '/RowID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/DataStaus')), 0));
    SET i = i + 1;
  END WHILE;
END$$

-- The initial spending of a year (books of Usage 0) of an organisation or department: one row per
-- indicator (under PBudgeIndicatorID when given) with its book (BudgeValue 0 when it has none) and the
-- months the amount fell in (Month1..Month12, 001's BudgeBookEA2).
CREATE PROCEDURE P1BudgeInitSpendGet(IN BudgeYear INT, IN OrgID VARCHAR(36), IN PBudgeIndicatorID VARCHAR(36), IN DeptID VARCHAR(36), IN IsDim VARCHAR(10))
  SELECT b.BudgeIndicatorID AS BaseID, b.BudgeIndicatorName AS Name, b.IsLowest, b.PBudgeIndicatorID AS ParentID,
         k.BudgeBookID, k.WFBisTypeID, k.AccOrgID, k.WFInstanceID, b.BudgeIndicatorID, b.PBudgeIndicatorID,
         IFNULL(NULLIF(OrgID, ''), DeptID) AS OrgID, IFNULL(NULLIF(OrgID, ''), DeptID) AS SpendOrgID, k.FormInstanceID,
         BudgeYear AS BudgeYear, k.BisDate, IFNULL(k.BudgeValue, 0) AS BudgeValue, k.ChangeType, IFNULL(k.`Usage`, 0) AS `Usage`,
         k.SourceFormInstanceID, k.RowID, k.DataStaus, b.BudgeIndicatorName, b.BudgeIndicatorFullName,
         BudgeIndicatorPathName(b.BudgeIndicatorID) AS BudgeIndicatorPath, BudgeOrgPathName(IFNULL(NULLIF(OrgID, ''), DeptID)) AS OrgPath,
         IsDim = '1' OR IsDim = 'true' AS IsDim,
         IF(MONTH(k.BisDate) = 1, k.BudgeValue, NULL) AS Month1, IF(MONTH(k.BisDate) = 2, k.BudgeValue, NULL) AS Month2,
         IF(MONTH(k.BisDate) = 3, k.BudgeValue, NULL) AS Month3, IF(MONTH(k.BisDate) = 4, k.BudgeValue, NULL) AS Month4,
         IF(MONTH(k.BisDate) = 5, k.BudgeValue, NULL) AS Month5, IF(MONTH(k.BisDate) = 6, k.BudgeValue, NULL) AS Month6,
         IF(MONTH(k.BisDate) = 7, k.BudgeValue, NULL) AS Month7, IF(MONTH(k.BisDate) = 8, k.BudgeValue, NULL) AS Month8,
         IF(MONTH(k.BisDate) = 9, k.BudgeValue, NULL) AS Month9, IF(MONTH(k.BisDate) = 10, k.BudgeValue, NULL) AS Month10,
         IF(MONTH(k.BisDate) = 11, k.BudgeValue, NULL) AS Month11, IF(MONTH(k.BisDate) = 12, k.BudgeValue, NULL) AS Month12,
         k.DimMemberID1, k.DimMemberID2, k.DimMemberID3, k.DimMemberID4, k.DimMemberID5,
         k.DimMemberID6, k.DimMemberID7, k.DimMemberID8, k.DimMemberID9, k.DimMemberID10
  FROM BudgeIndicator b
  LEFT JOIN BudgeBook k ON k.BudgeIndicatorID = b.BudgeIndicatorID AND k.`Usage` = 0 AND k.BudgeYear = BudgeYear
                       AND (IFNULL(NULLIF(OrgID, ''), DeptID) IS NULL OR k.OrgID = IFNULL(NULLIF(OrgID, ''), DeptID))
  WHERE b.IsValid = 1 AND (IFNULL(PBudgeIndicatorID, '') = '' OR b.PBudgeIndicatorID = PBudgeIndicatorID)
  ORDER BY b.BudgeIndicatorCode, k.BisDate$$

-- The check of a form against the budget left. The request: the rows of 001's <FormData> document
-- (p_xmlBudgeRequest) or of a saved form's data (p_FormInstanceID), each row with a budget indicator
-- and the amount of its IsSum item; the department and year are the form's. For each indicator,
-- department and year: BudgeValue the valid budget, DataValue what approved forms (other than this)
-- and the books have spent, FormDataValue what this form asks, TotalDataValue the two together,
-- BeyondBudge what is left after the form, IsChecked whether it is enough (or the indicator is not
-- controlled). The first result set has a row per form row (001 reads it, ErrorType 3 enough, 2 not),
-- the second a row per indicator, department and year (009 reads it).
CREATE PROCEDURE P1BudgeValueChk(IN p_FormInstanceID VARCHAR(36), IN p_xmlBudgeRequest LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlBudgeRequest;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE formID VARCHAR(36);
  DROP TEMPORARY TABLE IF EXISTS BudgeChkData;
  CREATE TEMPORARY TABLE BudgeChkData (FormInstanceID VARCHAR(36), RowNum INT, FormTemplateItemID VARCHAR(36), DataValue VARCHAR(2000));
  IF IFNULL(p_FormInstanceID, '') <> '' THEN
    INSERT INTO BudgeChkData SELECT FormInstanceID, RowNum, FormTemplateItemID, DataValue FROM FormData WHERE FormInstanceID = p_FormInstanceID;
  END IF;
  WHILE i <= IFNULL(ExtractValue(x, 'count(/root/FormData)'), 0) DO
    SET e = CONCAT('/root/FormData[', i, ']');
    INSERT INTO BudgeChkData VALUES (WFXmlValue(x, CONCAT(e, '/FormInstanceID')), IFNULL(WFXmlValue(x, CONCAT(e, '/RowNum')), 0),
      WFXmlValue(x, CONCAT(e, '/FormTemplateItemID')), WFXmlValue(x, CONCAT(e, '/DataValue')));
    SET i = i + 1;
  END WHILE;
  SET formID = IFNULL(NULLIF(p_FormInstanceID, ''), (SELECT MIN(FormInstanceID) FROM BudgeChkData));
  DROP TEMPORARY TABLE IF EXISTS BudgeChkAmount;
  CREATE TEMPORARY TABLE BudgeChkAmount AS
  SELECT a.RowNum, SUM(CASE WHEN TRIM(a.DataValue) REGEXP '^-?[0-9]+(\\.[0-9]+)?$' THEN CAST(TRIM(a.DataValue) AS DECIMAL(18,2)) ELSE 0 END) AS Money
  FROM BudgeChkData a JOIN FormTemplateItem t ON t.FormTemplateItemID = a.FormTemplateItemID AND t.IsSum = 1
  GROUP BY a.RowNum;
  DROP TEMPORARY TABLE IF EXISTS BudgeChkLine;
  CREATE TEMPORARY TABLE BudgeChkLine AS
  SELECT d.RowNum, d.DataValue AS BudgeIndicatorID, f.CreateDeptID AS DeptID,
         YEAR(IFNULL(IFNULL(f.BisDate, f.CreateDT), NOW())) AS BudgeYear, IFNULL(m.Money, 0) AS Money
  FROM BudgeChkData d JOIN BudgeIndicator b ON b.BudgeIndicatorID = d.DataValue
  LEFT JOIN BudgeChkAmount m ON m.RowNum = d.RowNum
  LEFT JOIN FormInstance f ON f.FormInstanceID = formID;
  DROP TEMPORARY TABLE IF EXISTS BudgeChkKey;
  CREATE TEMPORARY TABLE BudgeChkKey AS
  SELECT l.BudgeIndicatorID, l.DeptID, l.BudgeYear, SUM(l.Money) AS FormDataValue,
         BudgeAmount(l.BudgeIndicatorID, l.DeptID, l.BudgeYear) AS BudgeValue,
         (SELECT IFNULL(SUM(IF(s.ChangeType = 1, -s.Money, s.Money)), 0) FROM BudgeSpend s
          WHERE s.BudgeIndicatorID = l.BudgeIndicatorID AND s.DeptID <=> l.DeptID AND s.BudgeYear = l.BudgeYear
            AND s.`Usage` IN (0, 2) AND NOT (s.FormInstanceID <=> formID)) AS DataValue
  FROM BudgeChkLine l GROUP BY l.BudgeIndicatorID, l.DeptID, l.BudgeYear;
  SELECT k.BudgeIndicatorID, b.BudgeIndicatorName, k.BudgeYear, k.DeptID AS OrgID, k.DeptID, o.OrgName,
         l.Money AS FormDataValue, k.DataValue + k.FormDataValue AS TotalDataValue, k.DataValue, k.BudgeValue,
         k.BudgeValue - k.DataValue - k.FormDataValue AS BeyondBudge,
         (b.IsCtrl = 0 OR k.BudgeValue - k.DataValue - k.FormDataValue >= 0) AS IsChecked,
         IF(b.IsCtrl = 0 OR k.BudgeValue - k.DataValue - k.FormDataValue >= 0, '3', '2') AS ErrorType
  FROM BudgeChkLine l
  JOIN BudgeChkKey k ON k.BudgeIndicatorID = l.BudgeIndicatorID AND k.DeptID <=> l.DeptID AND k.BudgeYear = l.BudgeYear
  JOIN BudgeIndicator b ON b.BudgeIndicatorID = k.BudgeIndicatorID
  LEFT JOIN CYOrg o ON o.OrgID = k.DeptID
  ORDER BY l.RowNum;
  SELECT k.BudgeIndicatorID, b.BudgeIndicatorName, k.BudgeYear, k.DeptID AS OrgID, k.DeptID, o.OrgName,
         k.FormDataValue, k.DataValue + k.FormDataValue AS TotalDataValue, k.DataValue, k.BudgeValue,
         k.BudgeValue - k.DataValue - k.FormDataValue AS BeyondBudge,
         (b.IsCtrl = 0 OR k.BudgeValue - k.DataValue - k.FormDataValue >= 0) AS IsChecked,
         IF(b.IsCtrl = 0 OR k.BudgeValue - k.DataValue - k.FormDataValue >= 0, '3', '2') AS ErrorType
  FROM BudgeChkKey k JOIN BudgeIndicator b ON b.BudgeIndicatorID = k.BudgeIndicatorID
  LEFT JOIN CYOrg o ON o.OrgID = k.DeptID
  ORDER BY b.BudgeIndicatorCode;
END$$

-- Reports

-- The rows the reports sum, into the temporary table BudgeRepRow: a valid budget value spread evenly
-- over its months, and each spending entry in the month of its date. Filters (each all when NULL or
-- empty): the year, comma lists of departments, indicators and users (the user's id or employee id:
-- then only their spending, budget has no user), the months.
CREATE PROCEDURE BudgeReportRows(IN p_BudgeYear INT, IN p_DeptIDs TEXT, IN p_IndicatorIDs TEXT, IN p_UserIDs TEXT, IN p_BeginMonth INT, IN p_EndMonth INT)
BEGIN
  DECLARE m1 INT DEFAULT IFNULL(NULLIF(p_BeginMonth, 0), 1);
  DECLARE m2 INT DEFAULT IFNULL(NULLIF(p_EndMonth, 0), 12);
  DROP TEMPORARY TABLE IF EXISTS BudgeRepRow;
  CREATE TEMPORARY TABLE BudgeRepRow (
    DeptID VARCHAR(36), BudgeIndicatorID VARCHAR(36), UserID VARCHAR(36), EmployeeID VARCHAR(36), UserName VARCHAR(100),
    BudgeYear INT, Mon INT, BisDate DATETIME, Summary VARCHAR(500), `Usage` INT,
    BudgetMoney DECIMAL(18,4) NOT NULL DEFAULT 0, BeginningMoney DECIMAL(18,4) NOT NULL DEFAULT 0, AdjustMoney DECIMAL(18,4) NOT NULL DEFAULT 0,
    SpendPayMoney DECIMAL(18,2) NOT NULL DEFAULT 0, SpendIncomeMoney DECIMAL(18,2) NOT NULL DEFAULT 0,
    OccupyPayMoney DECIMAL(18,2) NOT NULL DEFAULT 0, OccupyIncomeMoney DECIMAL(18,2) NOT NULL DEFAULT 0);
  INSERT INTO BudgeRepRow (DeptID, BudgeIndicatorID, BudgeYear, Mon, BudgetMoney, BeginningMoney, AdjustMoney)
  SELECT v.DeptID, v.BudgeIndicatorID, v.BudgeYear, n.m,
         v.BudgeValue / (v.EndMonth - v.BeginMonth + 1),
         IF(v.IsAdjust, 0, v.BudgeValue / (v.EndMonth - v.BeginMonth + 1)),
         IF(v.IsAdjust, v.BudgeValue / (v.EndMonth - v.BeginMonth + 1), 0)
  FROM BudgeValue v
  JOIN (SELECT 1 AS m UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5 UNION ALL SELECT 6
        UNION ALL SELECT 7 UNION ALL SELECT 8 UNION ALL SELECT 9 UNION ALL SELECT 10 UNION ALL SELECT 11 UNION ALL SELECT 12) n
    ON n.m BETWEEN v.BeginMonth AND v.EndMonth AND n.m BETWEEN m1 AND m2
  WHERE v.IsValid = 1 AND IFNULL(p_UserIDs, '') = '' AND (p_BudgeYear IS NULL OR v.BudgeYear = p_BudgeYear)
    AND (IFNULL(p_DeptIDs, '') = '' OR FIND_IN_SET(v.DeptID, p_DeptIDs))
    AND (IFNULL(p_IndicatorIDs, '') = '' OR FIND_IN_SET(v.BudgeIndicatorID, p_IndicatorIDs));
  INSERT INTO BudgeRepRow (DeptID, BudgeIndicatorID, UserID, EmployeeID, UserName, BudgeYear, Mon, BisDate, Summary, `Usage`,
                           SpendPayMoney, SpendIncomeMoney, OccupyPayMoney, OccupyIncomeMoney)
  SELECT s.DeptID, s.BudgeIndicatorID, s.UserID, u.EmployeeID, IFNULL(s.Creator, u.UserName), s.BudgeYear, MONTH(s.BisDate), s.BisDate,
         s.Description, s.`Usage`,
         IF(s.`Usage` <> 1 AND s.ChangeType <> 1, s.Money, 0), IF(s.`Usage` <> 1 AND s.ChangeType = 1, s.Money, 0),
         IF(s.`Usage` = 1 AND s.ChangeType <> 1, s.Money, 0), IF(s.`Usage` = 1 AND s.ChangeType = 1, s.Money, 0)
  FROM BudgeSpend s LEFT JOIN CYUser u ON u.UserID = s.UserID
  WHERE (p_BudgeYear IS NULL OR s.BudgeYear = p_BudgeYear) AND MONTH(s.BisDate) BETWEEN m1 AND m2
    AND (IFNULL(p_DeptIDs, '') = '' OR FIND_IN_SET(s.DeptID, p_DeptIDs))
    AND (IFNULL(p_IndicatorIDs, '') = '' OR FIND_IN_SET(s.BudgeIndicatorID, p_IndicatorIDs))
    AND (IFNULL(p_UserIDs, '') = '' OR FIND_IN_SET(s.UserID, p_UserIDs) OR FIND_IN_SET(u.EmployeeID, p_UserIDs));
END$$

-- Budget, spending (executed: pay less income), occupied (by running flows) and what is left of a year's
-- departments (comma list), by p_AggregateType: Org (default), Indicator, User or Month (CountTypeColumn
-- names the group). Budget has no user: the User rows carry none.
CREATE PROCEDURE P1BudgeReportAggregate(IN p_AggregateType VARCHAR(50), IN p_BudgeYear VARCHAR(10), IN p_DeptID TEXT)
BEGIN
  DECLARE t VARCHAR(20) DEFAULT CASE WHEN p_AggregateType IN ('Indicator', 'Subject', 'BudgeIndicator') THEN 'Indicator'
                                     WHEN p_AggregateType IN ('User', 'Employee') THEN 'User'
                                     WHEN p_AggregateType = 'Month' THEN 'Month' ELSE 'Org' END;
  CALL BudgeReportRows(NULLIF(p_BudgeYear, ''), p_DeptID, NULL, NULL, NULL, NULL);
  SELECT CAST(SUM(r.BudgetMoney) AS DECIMAL(18,2)) AS BudgetMoney,
         IF(t = 'Org', MIN(o.OrgName), NULL) AS OrgName, IF(t = 'User', MIN(r.UserName), NULL) AS UserName,
         IF(t = 'Indicator', MIN(b.BudgeIndicatorName), NULL) AS BudgetSubject,
         SUM(r.SpendPayMoney - r.SpendIncomeMoney) AS SpendMoney,
         CAST(SUM(r.BudgetMoney) - SUM(r.SpendPayMoney - r.SpendIncomeMoney) - SUM(r.OccupyPayMoney - r.OccupyIncomeMoney) AS DECIMAL(18,2)) AS SurplusMoney,
         CASE t WHEN 'Org' THEN MIN(o.OrgName) WHEN 'Indicator' THEN MIN(b.BudgeIndicatorName) WHEN 'User' THEN MIN(r.UserName)
                ELSE CONCAT(MIN(r.BudgeYear), '-', LPAD(MIN(r.Mon), 2, '0')) END AS CountTypeColumn,
         SUM(r.OccupyPayMoney - r.OccupyIncomeMoney) AS OccupyMoney, SUM(r.OccupyIncomeMoney) AS OccupyIncomeMoney,
         SUM(r.OccupyPayMoney) AS OccupyPayMoney, SUM(r.SpendIncomeMoney) AS SpendIncomeMoney, SUM(r.SpendPayMoney) AS SpendPayMoney
  FROM BudgeRepRow r
  LEFT JOIN CYOrg o ON o.OrgID = r.DeptID
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = r.BudgeIndicatorID
  WHERE t <> 'User' OR r.UserID IS NOT NULL
  GROUP BY CASE t WHEN 'Org' THEN r.DeptID WHEN 'Indicator' THEN r.BudgeIndicatorID WHEN 'User' THEN r.UserID ELSE r.Mon END
  ORDER BY CountTypeColumn;
END$$

-- The spending entries of a year's departments (comma list), of p_AccountingType Spend (executed),
-- Occupy (occupied) or both, with the budget of their indicator and department, and what is left of it
-- after each entry (in date order).
CREATE PROCEDURE P1BudgeReportAccounting(IN p_AccountingType VARCHAR(50), IN p_BudgeYear VARCHAR(10), IN p_DeptID TEXT)
BEGIN
  CALL BudgeReportRows(NULLIF(p_BudgeYear, ''), p_DeptID, NULL, NULL, NULL, NULL);
  SELECT k.BudgetMoney, o.OrgName, r.UserName, b.BudgeIndicatorName AS BudgetSubject, r.Summary AS BizDescription,
         IF(r.`Usage` = 1, 'Occupy', 'Spend') AS RecordTypeColumn, r.BisDate AS `DateTime`,
         r.SpendPayMoney - r.SpendIncomeMoney AS SpendMoney,
         k.BudgetMoney - SUM(r.SpendPayMoney - r.SpendIncomeMoney + r.OccupyPayMoney - r.OccupyIncomeMoney)
           OVER (PARTITION BY r.DeptID, r.BudgeIndicatorID ORDER BY r.BisDate ROWS UNBOUNDED PRECEDING) AS SurplusMoney,
         DATE_FORMAT(r.BisDate, '%Y-%m') AS AcctYM, r.OccupyPayMoney - r.OccupyIncomeMoney AS OccupyMoney,
         r.OccupyIncomeMoney, r.OccupyPayMoney, r.SpendIncomeMoney, r.SpendPayMoney
  FROM BudgeRepRow r
  JOIN (SELECT DeptID, BudgeIndicatorID, BudgeYear, CAST(SUM(BudgetMoney) AS DECIMAL(18,2)) AS BudgetMoney FROM BudgeRepRow
        WHERE `Usage` IS NULL GROUP BY DeptID, BudgeIndicatorID, BudgeYear) k
    ON k.DeptID <=> r.DeptID AND k.BudgeIndicatorID = r.BudgeIndicatorID AND k.BudgeYear = r.BudgeYear
  LEFT JOIN CYOrg o ON o.OrgID = r.DeptID
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = r.BudgeIndicatorID
  WHERE r.`Usage` IS NOT NULL
    AND (IFNULL(p_AccountingType, '') NOT IN ('Spend', 'Occupy') OR (p_AccountingType = 'Occupy') = (r.`Usage` = 1))
  ORDER BY r.BisDate;
END$$

-- The spending entries of users and departments (comma lists, all when empty) between two dates.
CREATE PROCEDURE P1BudgeReportBizDetail(IN p_UserID TEXT, IN p_BeginDT VARCHAR(30), IN p_EndDT VARCHAR(30), IN p_DeptID TEXT)
BEGIN
  CALL BudgeReportRows(NULL, p_DeptID, NULL, p_UserID, NULL, NULL);
  SELECT r.BisDate AS `DateTime`, r.UserName AS EmployeeName, r.Summary, o.OrgName,
         r.OccupyPayMoney - r.OccupyIncomeMoney AS OccupyMoney, IF(r.`Usage` = 1, r.BisDate, NULL) AS OccupyDT,
         r.SpendPayMoney - r.SpendIncomeMoney AS SpendMoney, IF(r.`Usage` <> 1, r.BisDate, NULL) AS SpendDT,
         r.OccupyIncomeMoney, r.OccupyPayMoney, r.SpendIncomeMoney, r.SpendPayMoney, b.BudgeIndicatorName
  FROM BudgeRepRow r
  LEFT JOIN CYOrg o ON o.OrgID = r.DeptID
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = r.BudgeIndicatorID
  WHERE r.`Usage` IS NOT NULL
    AND (IFNULL(p_BeginDT, '') = '' OR r.BisDate >= BudgeXmlDate(p_BeginDT))
    AND (IFNULL(p_EndDT, '') = '' OR r.BisDate <= BudgeXmlDate(p_EndDT))
  ORDER BY r.BisDate;
END$$

-- A year's budget per indicator and department (p_DimensionOrg Summary: per indicator over the
-- departments): the budgeted value, the adjustments, spending, occupied and what is left. Filters: comma
-- lists of indicators and departments; p_UserID the indicators the user is responsible for when
-- p_IsBudgeDuty is 1, else that user's spending. Also 001's GetBudgetQuery (the same parameters).
CREATE PROCEDURE P1ReportGenerateBudgeSummary(IN p_BudgeIndicatorID TEXT, IN p_BudgeYear VARCHAR(10), IN p_DeptID TEXT, IN p_UserID VARCHAR(36), IN p_DimensionOrg VARCHAR(50), IN p_IsBudgeDuty VARCHAR(10))
BEGIN
  DECLARE duty TINYINT(1) DEFAULT IFNULL(p_IsBudgeDuty, '') IN ('1', 'true', 'True');
  DECLARE summary TINYINT(1) DEFAULT IFNULL(p_DimensionOrg, '') = 'Summary';
  CALL BudgeReportRows(NULLIF(p_BudgeYear, ''), p_DeptID, p_BudgeIndicatorID, IF(duty, NULL, p_UserID), NULL, NULL);
  SELECT SUM(r.SpendPayMoney - r.SpendIncomeMoney) AS SpendMoney, CAST(SUM(r.BudgetMoney) AS DECIMAL(18,2)) AS BudgeMoney,
         CAST(SUM(r.BudgetMoney) - SUM(r.SpendPayMoney - r.SpendIncomeMoney) - SUM(r.OccupyPayMoney - r.OccupyIncomeMoney) AS DECIMAL(18,2)) AS SurplusMoney,
         MIN(r.BudgeYear) AS BudgeYear, MIN(r.Mon) AS BeginMonth, MAX(r.Mon) AS EndMontn,
         r.BudgeIndicatorID, MIN(b.BudgeIndicatorName) AS BudgeIndicatorName,
         IF(summary, NULL, r.DeptID) AS OrgID, IF(summary, NULL, MIN(o.OrgName)) AS OrgName,
         CAST(SUM(r.BeginningMoney) AS DECIMAL(18,2)) AS BudgeValueBeginning, CAST(SUM(r.AdjustMoney) AS DECIMAL(18,2)) AS BudgeValueAdjust,
         CAST(SUM(r.BudgetMoney) - SUM(r.SpendPayMoney - r.SpendIncomeMoney) - SUM(r.OccupyPayMoney - r.OccupyIncomeMoney) AS DECIMAL(18,2)) AS BudgeValueRemain,
         SUM(r.SpendPayMoney) AS SpendPayMoney, SUM(r.OccupyIncomeMoney) AS OccupyIncomeMoney, SUM(r.OccupyPayMoney) AS OccupyPayMoney,
         SUM(r.SpendIncomeMoney) AS SpendIncomeMoney, IF(summary, 'Summary', 'Org') AS CountTypeColumn, MIN(b.IsLowest) AS IsLowest
  FROM BudgeRepRow r
  LEFT JOIN CYOrg o ON o.OrgID = r.DeptID
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = r.BudgeIndicatorID
  WHERE NOT duty OR EXISTS (SELECT 1 FROM BudgeDuty d WHERE d.BudgeIndicatorID = r.BudgeIndicatorID AND d.UserID = p_UserID)
  GROUP BY r.BudgeIndicatorID, IF(summary, NULL, r.DeptID)
  ORDER BY MIN(b.BudgeIndicatorCode), OrgName;
END$$

-- A year's budget, spending and occupied per department and indicator between two months, also per
-- employee (p_EmployeeID or p_DimensionEmployee given) and per month (p_DimensionTime other than Year).
-- Filters: comma lists of departments and indicators, the employee (user or employee id). 009's
-- GetBudgetReport (BudgetReport) and SearchDepartMonthCostBudget (BudgetQuery), 001's
-- SearchDepartMonthCostBudget.
CREATE PROCEDURE P1ReportGenerateBudgeStage(IN p_DeptID TEXT, IN p_BudgeYear VARCHAR(10), IN p_BudgeIndicatorID TEXT, IN p_EmployeeID VARCHAR(36), IN p_BudgeStartMonth INT, IN p_BudgeEndMonth INT, IN p_DimensionEmployee VARCHAR(50), IN p_DimensionTime VARCHAR(50))
BEGIN
  DECLARE byEmployee TINYINT(1) DEFAULT IFNULL(p_EmployeeID, '') <> '' OR IFNULL(p_DimensionEmployee, '') <> '';
  DECLARE byMonth TINYINT(1) DEFAULT IFNULL(p_DimensionTime, 'Year') NOT IN ('Year', '');
  CALL BudgeReportRows(NULLIF(p_BudgeYear, ''), p_DeptID, p_BudgeIndicatorID, p_EmployeeID, p_BudgeStartMonth, p_BudgeEndMonth);
  SELECT r.DeptID AS OrgID, MIN(o.OrgName) AS OrgName, IF(byEmployee, MIN(IFNULL(r.EmployeeID, r.UserID)), NULL) AS EmployeeID,
         IF(byEmployee, MIN(r.UserName), NULL) AS EmployeeName, r.BudgeIndicatorID, MIN(b.BudgeIndicatorName) AS BudgeIndicatorName,
         MIN(r.BudgeYear) AS BudgeYear, MIN(r.Mon) AS BeginMonth, MAX(r.Mon) AS EndMonth, MAX(r.Mon) AS EndMontn,
         CAST(SUM(r.BudgetMoney) AS DECIMAL(18,2)) AS BudgeMoney, SUM(r.SpendPayMoney - r.SpendIncomeMoney) AS SpendMoney,
         CAST(SUM(r.BudgetMoney) - SUM(r.SpendPayMoney - r.SpendIncomeMoney) - SUM(r.OccupyPayMoney - r.OccupyIncomeMoney) AS DECIMAL(18,2)) AS SurplusMoney,
         CAST(SUM(r.BeginningMoney) AS DECIMAL(18,2)) AS BudgeValueBeginning, CAST(SUM(r.AdjustMoney) AS DECIMAL(18,2)) AS BudgeValueAdjust,
         CAST(SUM(r.BudgetMoney) - SUM(r.SpendPayMoney - r.SpendIncomeMoney) - SUM(r.OccupyPayMoney - r.OccupyIncomeMoney) AS DECIMAL(18,2)) AS BudgeValueRemain,
         SUM(r.SpendPayMoney) AS SpendPayMoney, SUM(r.SpendIncomeMoney) AS SpendIncomeMoney,
         SUM(r.OccupyPayMoney) AS OccupyPayMoney, SUM(r.OccupyIncomeMoney) AS OccupyIncomeMoney,
         IF(byMonth, 'Month', 'Year') AS CountTypeColumn, MIN(b.IsLowest) AS IsLowest
  FROM BudgeRepRow r
  LEFT JOIN CYOrg o ON o.OrgID = r.DeptID
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = r.BudgeIndicatorID
  GROUP BY r.DeptID, r.BudgeIndicatorID, IF(byEmployee, r.UserID, NULL), IF(byMonth, r.Mon, NULL)
  ORDER BY OrgName, MIN(b.BudgeIndicatorCode), EmployeeName, BeginMonth;
END$$

-- The imprest (备用金) an employee of an organisation still holds: the debit less the credit of the
-- entries of the organisation's numbered vouchers on the imprest account (code 1221…) whose employee assistant
-- item is the employee (db/380_bpm_accounting.sql).
CREATE PROCEDURE P1BYJBlnGet(IN p_OrgID VARCHAR(36), IN EmployeeID VARCHAR(36))
  SELECT IFNULL(SUM(n.ODMoney - n.OCMoney), 0) AS Balance
  FROM Journalizing n JOIN Certificate v ON v.VchID = n.VchID
  WHERE v.OrgID = p_OrgID AND v.VchNO IS NOT NULL AND n.AcctCodes LIKE '1221%'
    AND EXISTS (SELECT 1 FROM AsstEntry a WHERE a.VchEntryID = n.VchEntryID AND a.AsstItemID = EmployeeID)$$

DELIMITER ;
