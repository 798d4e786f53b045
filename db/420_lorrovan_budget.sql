-- Budget sheets (001 RENREVANService's ObjectModel to
-- BudgetSubjects, 002's budget models) on the budget tables of
-- db/370_bpm_budget.sql: budget dimensions and their members, an indicator's dimensions, the beginning
-- budget of a department and year by period, the budget by dimension members, initial spending, budget
-- controls, budget owners (duties) and the quota of a form's dimensions.
-- QueryDim is the period of a budget sheet: 'Month' (Month1..Month12, a value per month), 'Quarter'
-- (Quarter1..Quarter4, months 1-3, 4-6, 7-9, 10-12), anything else the year (YearValue, months 1-12).
-- Values come as text (002's *EA2 models); one that is not a number is refused.

-- The budget tables (BudgeIndicator, BudgeDuty, BudgeValue, BudgeBook) are those of db/350 and db/370,
-- the organisations, duties, users and employees those of the authorization files.

-- Budget dimensions (002 BudgeDim) and the ones of an indicator; BudgeValueCol names the column of the
-- dimension values (BudgeDimMemberID1..10) that holds the dimension's member.
CREATE TABLE BudgeDim (
  BudgeDimID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeDimCode VARCHAR(50), BudgeDimName VARCHAR(100), BudgeValueCol VARCHAR(50), Description VARCHAR(500), AsstSortNO VARCHAR(50)
);

CREATE TABLE BudgeIndicatorDim (
  BudgeIndicatorID VARCHAR(36) NOT NULL, BudgeDimID VARCHAR(36) NOT NULL, BudgeValueCol VARCHAR(50),
  ListOrder INT NOT NULL DEFAULT 0, PRIMARY KEY (BudgeIndicatorID, BudgeDimID)
);

-- The members of a dimension (002 BudgeDimMember), a tree by PID.
CREATE TABLE BudgeDimMember (
  BudgeDimMemberID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeDimID VARCHAR(36) NOT NULL, BudgeDimMemberCode VARCHAR(50), BudgeDimMemberName VARCHAR(200), PID VARCHAR(36),
  ListOrder INT NOT NULL DEFAULT 0, AsstItemNO VARCHAR(50), Description VARCHAR(500), IsLowest TINYINT(1) NOT NULL DEFAULT 1,
  `Level` INT NOT NULL DEFAULT 1, LevelCode VARCHAR(500), IsValid TINYINT(1) NOT NULL DEFAULT 1, KEY (BudgeDimID, PID)
);

-- The budget of an indicator, department and year for a combination of dimension members (002
-- BudgetDimValue, XML element BudgeDimValue), by period.
CREATE TABLE BudgeDimValue (
  BudgeDimValueID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), PreparerID VARCHAR(36), BudgeTaskID VARCHAR(36), BudgeYear INT NOT NULL DEFAULT 0,
  BudgeIndicatorID VARCHAR(36), DeptID VARCHAR(36), IsModify INT NOT NULL DEFAULT 0, QueryDim VARCHAR(20),
  BudgeDimMemberID1 VARCHAR(36), BudgeDimMemberName1 VARCHAR(200), BudgeDimMemberID2 VARCHAR(36), BudgeDimMemberName2 VARCHAR(200),
  BudgeDimMemberID3 VARCHAR(36), BudgeDimMemberName3 VARCHAR(200), BudgeDimMemberID4 VARCHAR(36), BudgeDimMemberName4 VARCHAR(200),
  BudgeDimMemberID5 VARCHAR(36), BudgeDimMemberName5 VARCHAR(200), BudgeDimMemberID6 VARCHAR(36), BudgeDimMemberName6 VARCHAR(200),
  BudgeDimMemberID7 VARCHAR(36), BudgeDimMemberName7 VARCHAR(200), BudgeDimMemberID8 VARCHAR(36), BudgeDimMemberName8 VARCHAR(200),
  BudgeDimMemberID9 VARCHAR(36), BudgeDimMemberName9 VARCHAR(200), BudgeDimMemberID10 VARCHAR(36), BudgeDimMemberName10 VARCHAR(200),
  YearValue DECIMAL(18,2), Quarter1 DECIMAL(18,2), Quarter2 DECIMAL(18,2), Quarter3 DECIMAL(18,2), Quarter4 DECIMAL(18,2),
  Month1 DECIMAL(18,2), Month2 DECIMAL(18,2), Month3 DECIMAL(18,2), Month4 DECIMAL(18,2), Month5 DECIMAL(18,2), Month6 DECIMAL(18,2),
  Month7 DECIMAL(18,2), Month8 DECIMAL(18,2), Month9 DECIMAL(18,2), Month10 DECIMAL(18,2), Month11 DECIMAL(18,2), Month12 DECIMAL(18,2),
  KEY (BudgeIndicatorID, DeptID, BudgeYear)
);

-- How an organisation holds the budget of an indicator (002 BudgeControl): IsControl (with IsValid) makes
-- the indicator controlled (BudgeIndicator.IsCtrl), which the budget check of a form applies.
CREATE TABLE BudgeControl (
  BudgeControlID VARCHAR(36) NOT NULL PRIMARY KEY,
  IsValid TINYINT(1) NOT NULL DEFAULT 1, ListOrder INT NOT NULL DEFAULT 0, CreateOrgID VARCHAR(36), CreateUserID VARCHAR(36),
  UpdateTime DATETIME, OrgID VARCHAR(36), BudgeIndicatorID VARCHAR(36), IsControl TINYINT(1) NOT NULL DEFAULT 0,
  IsAssess TINYINT(1) NOT NULL DEFAULT 0, CtrlOrgID VARCHAR(36), CtrlBudgeIndicatorID VARCHAR(36), CtrlPeriod VARCHAR(20),
  CtrlAllPeriod VARCHAR(20), CtrlIntensity VARCHAR(20), CtrlRate DECIMAL(18,4) NOT NULL DEFAULT 0, Comments VARCHAR(500),
  IsRollPeriod INT NOT NULL DEFAULT 0, IsWarn INT NOT NULL DEFAULT 0, WarnRate DECIMAL(18,4) NOT NULL DEFAULT 0,
  KEY (BudgeIndicatorID), KEY (OrgID)
);

DELIMITER $$

-- A budget value given as text: NULL when empty; not a number is refused.
CREATE FUNCTION BudgeSheetValue(v VARCHAR(50)) RETURNS DECIMAL(18,2) DETERMINISTIC
BEGIN
  IF v IS NULL OR TRIM(v) = '' THEN
    RETURN NULL;
  END IF;
  IF TRIM(v) NOT REGEXP '^-?[0-9]+(\\.[0-9]+)?$' THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A budget value is not a number';
  END IF;
  RETURN CAST(TRIM(v) AS DECIMAL(18,2));
END$$

-- The period of QueryDim: 'Month', 'Quarter' or 'Year'.
CREATE FUNCTION BudgeSheetPeriod(q VARCHAR(20)) RETURNS VARCHAR(10) DETERMINISTIC
  RETURN CASE WHEN q = 'Month' THEN 'Month' WHEN q = 'Quarter' THEN 'Quarter' ELSE 'Year' END$$

CREATE FUNCTION BudgeDimMemberNameOf(id VARCHAR(36), given VARCHAR(200)) RETURNS VARCHAR(200) READS SQL DATA
  RETURN IFNULL((SELECT m.BudgeDimMemberName FROM BudgeDimMember m WHERE m.BudgeDimMemberID = id), given)$$

-- Dimensions and members

CREATE PROCEDURE P1GetBudgeIndicatorDimByBudgeIndicatorID(IN BudgeIndicatorID VARCHAR(36))
  SELECT d.BudgeDimID, d.BudgeDimCode, d.BudgeDimName, IFNULL(i.BudgeValueCol, d.BudgeValueCol) AS BudgeValueCol, d.Description,
    d.AsstSortNO, i.BudgeIndicatorID
  FROM BudgeIndicatorDim i JOIN BudgeDim d ON d.BudgeDimID = i.BudgeDimID
  WHERE i.BudgeIndicatorID = BudgeIndicatorID
  ORDER BY i.ListOrder, IFNULL(i.BudgeValueCol, d.BudgeValueCol)$$

-- Every member of the dimension under PID (all of it when PID is empty), in tree order.
CREATE PROCEDURE P1GetBudgeDimMemberByBudgeDimID(IN PID VARCHAR(36), IN BudgeDimID VARCHAR(36))
  SELECT m.* FROM BudgeDimMember m
  WHERE m.BudgeDimID = BudgeDimID AND (IFNULL(PID, '') = '' OR m.LevelCode LIKE CONCAT((SELECT p.LevelCode FROM BudgeDimMember p WHERE p.BudgeDimMemberID = PID), '.%'))
  ORDER BY m.LevelCode$$

-- The members of the dimension directly under PID (the top ones when it is empty).
CREATE PROCEDURE P1GetBudgeDimMemberByPId(IN BudgeDimID VARCHAR(36), IN p_PID VARCHAR(36))
  SELECT m.* FROM BudgeDimMember m
  WHERE m.BudgeDimID = BudgeDimID AND IFNULL(m.PID, '') = IFNULL(p_PID, '')
  ORDER BY m.ListOrder, m.BudgeDimMemberCode$$

-- The valid members of a dimension; with OnlyPath 'Y' only those with members under them.
CREATE PROCEDURE P1BudgeDimMemberGet(IN BudgeDimID VARCHAR(36), IN OnlyPath VARCHAR(10))
  SELECT m.* FROM BudgeDimMember m
  WHERE m.BudgeDimID = BudgeDimID AND m.IsValid AND (IFNULL(OnlyPath, 'N') <> 'Y' OR NOT m.IsLowest)
  ORDER BY m.LevelCode$$

-- Level and LevelCode (the parent's, '.', the code) of the members under p_ID (all of a dimension's when
-- it is NULL), and IsLowest of each.
CREATE PROCEDURE BudgeDimMemberTreeRefresh(IN p_BudgeDimID VARCHAR(36))
BEGIN
  UPDATE BudgeDimMember m JOIN (
    WITH RECURSIVE t (BudgeDimMemberID, Lvl, Code) AS (
      SELECT r.BudgeDimMemberID, 1, CAST(r.BudgeDimMemberCode AS CHAR(500)) FROM BudgeDimMember r
      WHERE r.BudgeDimID = p_BudgeDimID AND NOT EXISTS (SELECT 1 FROM BudgeDimMember p WHERE p.BudgeDimMemberID = r.PID)
      UNION ALL SELECT c.BudgeDimMemberID, t.Lvl + 1, CONCAT(t.Code, '.', c.BudgeDimMemberCode) FROM BudgeDimMember c JOIN t ON c.PID = t.BudgeDimMemberID)
    SELECT * FROM t) x ON x.BudgeDimMemberID = m.BudgeDimMemberID
  SET m.`Level` = x.Lvl, m.LevelCode = x.Code,
    m.IsLowest = NOT EXISTS (SELECT 1 FROM (SELECT PID FROM BudgeDimMember WHERE BudgeDimID = p_BudgeDimID) c WHERE c.PID = m.BudgeDimMemberID);
END$$

-- Each <BudgeDimMember> is added or changed by its id, under its parent.
CREATE PROCEDURE P1BudgeDimMemberUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/BudgeDimMember)') DO
    SET e = CONCAT('/root/BudgeDimMember[', i, ']');
    INSERT INTO BudgeDimMember (BudgeDimMemberID, BudgeDimID, BudgeDimMemberCode, BudgeDimMemberName, PID, ListOrder, AsstItemNO, Description, IsValid)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/BudgeDimID')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberCode')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName')), WFXmlValue(x, CONCAT(e, '/PID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0), WFXmlValue(x, CONCAT(e, '/AsstItemNO')), WFXmlValue(x, CONCAT(e, '/Description')),
      (IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')), 'true') = 'true'))
    ON DUPLICATE KEY UPDATE BudgeDimID = VALUES(BudgeDimID), BudgeDimMemberCode = VALUES(BudgeDimMemberCode),
      BudgeDimMemberName = VALUES(BudgeDimMemberName), PID = VALUES(PID), ListOrder = VALUES(ListOrder), AsstItemNO = VALUES(AsstItemNO),
      Description = VALUES(Description), IsValid = VALUES(IsValid);
    CALL BudgeDimMemberTreeRefresh(WFXmlValue(x, CONCAT(e, '/BudgeDimID')));
    SET i = i + 1;
  END WHILE;
END$$

-- The members of the comma list with the members under them; a member used by a dimension value stays
-- (and the delete is refused).
CREATE PROCEDURE P1BudgeDimMemberDelete(IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(DeleteIDs, ' ', '');
  DROP TEMPORARY TABLE IF EXISTS BudgeDimMemberGone;
  CREATE TEMPORARY TABLE BudgeDimMemberGone AS
    WITH RECURSIVE t (BudgeDimMemberID, BudgeDimID) AS (
      SELECT m.BudgeDimMemberID, m.BudgeDimID FROM BudgeDimMember m WHERE FIND_IN_SET(m.BudgeDimMemberID, ids)
      UNION SELECT c.BudgeDimMemberID, c.BudgeDimID FROM BudgeDimMember c JOIN t ON c.PID = t.BudgeDimMemberID)
    SELECT * FROM t;
  IF EXISTS (SELECT 1 FROM BudgeDimValue v JOIN BudgeDimMemberGone g ON g.BudgeDimMemberID IN (v.BudgeDimMemberID1, v.BudgeDimMemberID2,
      v.BudgeDimMemberID3, v.BudgeDimMemberID4, v.BudgeDimMemberID5, v.BudgeDimMemberID6, v.BudgeDimMemberID7, v.BudgeDimMemberID8,
      v.BudgeDimMemberID9, v.BudgeDimMemberID10)) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The member has budget values';
  END IF;
  DELETE m FROM BudgeDimMember m JOIN BudgeDimMemberGone g ON g.BudgeDimMemberID = m.BudgeDimMemberID;
  UPDATE BudgeDimMember m SET m.IsLowest = 1
  WHERE m.BudgeDimID IN (SELECT g.BudgeDimID FROM BudgeDimMemberGone g)
    AND NOT EXISTS (SELECT 1 FROM (SELECT PID FROM BudgeDimMember) c WHERE c.PID = m.BudgeDimMemberID);
  DROP TEMPORARY TABLE BudgeDimMemberGone;
END$$

-- Beginning budget by period (BudgeValue rows that are no adjustment)

-- The indicators under PBudgeIndicatorID (the top ones when it is empty) with the department's beginning
-- budget of the year: YearValue all of it, QuarterN the values within the quarter, MonthN the values of
-- that month alone, as far as QueryDim's period goes (a quarterly sheet has no months, a yearly one only
-- YearValue); IsModify while none of it is valid (approved), IsDim when the indicator has dimensions.
CREATE PROCEDURE P1GetBudgeValueBeginning(IN PBudgeIndicatorID VARCHAR(36), IN DeptID VARCHAR(36), IN BudgeYear VARCHAR(10), IN QueryDim VARCHAR(20))
  SELECT b.BudgeIndicatorID AS BaseID, b.BudgeIndicatorName AS Name, b.IsLowest, b.PBudgeIndicatorID AS ParentID, b.BudgeIndicatorID,
    b.CalcUnitID, b.OrgID, b.BudgeSortID, b.BudgeIndicatorCode, b.BudgeIndicatorName, b.BudgeIndicatorFullName, b.PBudgeIndicatorID, b.`Level`,
    b.DataFormat, b.IsCtrl, b.IsValid, b.Remark, MAX(v.BudgeTaskID) AS BudgeTaskID, NOT IFNULL(MAX(v.IsValid), 0) AS IsModify,
    EXISTS (SELECT 1 FROM BudgeIndicatorDim d WHERE d.BudgeIndicatorID = b.BudgeIndicatorID) AS IsDim,
    SUM(v.BudgeValue) AS YearValue,
    IF(BudgeSheetPeriod(QueryDim) <> 'Year', SUM(IF(v.BeginMonth >= 1 AND v.EndMonth <= 3, v.BudgeValue, NULL)), NULL) AS Quarter1,
    IF(BudgeSheetPeriod(QueryDim) <> 'Year', SUM(IF(v.BeginMonth >= 4 AND v.EndMonth <= 6, v.BudgeValue, NULL)), NULL) AS Quarter2,
    IF(BudgeSheetPeriod(QueryDim) <> 'Year', SUM(IF(v.BeginMonth >= 7 AND v.EndMonth <= 9, v.BudgeValue, NULL)), NULL) AS Quarter3,
    IF(BudgeSheetPeriod(QueryDim) <> 'Year', SUM(IF(v.BeginMonth >= 10 AND v.EndMonth <= 12, v.BudgeValue, NULL)), NULL) AS Quarter4,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 1 AND v.EndMonth = 1, v.BudgeValue, NULL)), NULL) AS Month1,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 2 AND v.EndMonth = 2, v.BudgeValue, NULL)), NULL) AS Month2,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 3 AND v.EndMonth = 3, v.BudgeValue, NULL)), NULL) AS Month3,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 4 AND v.EndMonth = 4, v.BudgeValue, NULL)), NULL) AS Month4,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 5 AND v.EndMonth = 5, v.BudgeValue, NULL)), NULL) AS Month5,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 6 AND v.EndMonth = 6, v.BudgeValue, NULL)), NULL) AS Month6,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 7 AND v.EndMonth = 7, v.BudgeValue, NULL)), NULL) AS Month7,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 8 AND v.EndMonth = 8, v.BudgeValue, NULL)), NULL) AS Month8,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 9 AND v.EndMonth = 9, v.BudgeValue, NULL)), NULL) AS Month9,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 10 AND v.EndMonth = 10, v.BudgeValue, NULL)), NULL) AS Month10,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 11 AND v.EndMonth = 11, v.BudgeValue, NULL)), NULL) AS Month11,
    IF(BudgeSheetPeriod(QueryDim) = 'Month', SUM(IF(v.BeginMonth = 12 AND v.EndMonth = 12, v.BudgeValue, NULL)), NULL) AS Month12
  FROM BudgeIndicator b
  LEFT JOIN BudgeValue v ON v.BudgeIndicatorID = b.BudgeIndicatorID AND v.IsAdjust = 0 AND v.DeptID = DeptID AND v.BudgeYear = BudgeYear
  WHERE b.IsValid AND NOT b.IsDeleted AND IFNULL(b.PBudgeIndicatorID, '') = IFNULL(PBudgeIndicatorID, '')
  GROUP BY b.BudgeIndicatorID
  ORDER BY b.BudgeIndicatorCode$$

-- Each <BudgeValue> (002 BudgetValueEA2) becomes the beginning budget of its indicator, department and
-- year: one row per month, quarter or the year (QueryDim) that has a value, replacing what the key had
-- unless that is valid (approved) already, which is refused.
CREATE PROCEDURE P1BudgeValueUpdate(IN `xml` LONGTEXT, IN QueryDim VARCHAR(20))
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE k INT;
  DECLARE e VARCHAR(100);
  DECLARE period VARCHAR(10) DEFAULT BudgeSheetPeriod(QueryDim);
  DECLARE ind VARCHAR(36);
  DECLARE dept VARCHAR(36);
  DECLARE yr INT;
  DECLARE amount DECIMAL(18,2);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  WHILE i <= ExtractValue(x, 'count(/root/BudgeValue)') DO
    SET e = CONCAT('/root/BudgeValue[', i, ']');
    SET ind = WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), dept = WFXmlValue(x, CONCAT(e, '/DeptID')), yr = WFXmlValue(x, CONCAT(e, '/BudgeYear'));
    IF EXISTS (SELECT 1 FROM BudgeValue v WHERE v.BudgeIndicatorID = ind AND v.DeptID <=> dept AND v.BudgeYear = yr AND v.IsAdjust = 0 AND v.IsValid) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The beginning budget is approved already';
    END IF;
    DELETE FROM BudgeValue WHERE BudgeIndicatorID = ind AND DeptID <=> dept AND BudgeYear = yr AND IsAdjust = 0;
    SET k = 1;
    WHILE k <= CASE period WHEN 'Month' THEN 12 WHEN 'Quarter' THEN 4 ELSE 1 END DO
      SET amount = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/', CASE period WHEN 'Month' THEN CONCAT('Month', k) WHEN 'Quarter' THEN CONCAT('Quarter', k) ELSE 'YearValue' END)));
      IF amount IS NOT NULL THEN
        INSERT INTO BudgeValue (BudgeValueID, BudgeTaskID, OrgID, BudgeIndicatorID, DeptID, BudgeYear, BeginMonth, EndMonth, BudgeValue, IsAdjust,
          DataProperty, CreateDT, Description, PreparerID, PreparerName, IsValid)
        VALUES (CAST(UUID() AS CHAR(36)), WFXmlValue(x, CONCAT(e, '/BudgeTaskID')), WFXmlValue(x, CONCAT(e, '/OrgID')), ind, dept, yr,
          CASE period WHEN 'Month' THEN k WHEN 'Quarter' THEN 3 * k - 2 ELSE 1 END, CASE period WHEN 'Month' THEN k WHEN 'Quarter' THEN 3 * k ELSE 12 END,
          amount, 0, IFNULL(WFXmlValue(x, CONCAT(e, '/DataProperty')), 0), NOW(), WFXmlValue(x, CONCAT(e, '/Description')),
          WFXmlValue(x, CONCAT(e, '/PreparerID')), WFXmlValue(x, CONCAT(e, '/PreparerName')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'));
      END IF;
      SET k = k + 1;
    END WHILE;
    SET i = i + 1;
  END WHILE;
  COMMIT;
END$$

-- The department's beginning budget of the year in QueryDim's periods that is not valid (approved) yet.
CREATE PROCEDURE P1BudgeValueDelete(IN DeptID VARCHAR(36), IN BudgeYear VARCHAR(10), IN QueryDim VARCHAR(20))
  DELETE FROM BudgeValue
  WHERE BudgeValue.DeptID = DeptID AND BudgeValue.BudgeYear = BudgeYear AND IsAdjust = 0 AND NOT IsValid
    AND CASE BudgeSheetPeriod(QueryDim) WHEN 'Month' THEN BeginMonth = EndMonth WHEN 'Quarter' THEN EndMonth - BeginMonth = 2
      ELSE BeginMonth = 1 AND EndMonth = 12 END$$

-- Budget by dimension members

-- The indicator's budget rows of the department and year by member combination, with the members'
-- names and QueryDim's period columns (YearValue always).
CREATE PROCEDURE P1GetBudgeDimValueBeginning(IN BudgeIndicatorID VARCHAR(36), IN DeptID VARCHAR(36), IN BudgeYear VARCHAR(10), IN QueryDim VARCHAR(20))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS BudgeDimSheet;
  CREATE TEMPORARY TABLE BudgeDimSheet AS
  SELECT v.BudgeDimValueID, v.OrgID, v.PreparerID, v.BudgeTaskID, v.BudgeYear, v.BudgeIndicatorID, v.DeptID, v.IsModify,
    v.BudgeDimMemberID1, BudgeDimMemberNameOf(v.BudgeDimMemberID1, v.BudgeDimMemberName1) AS BudgeDimMemberName1,
    v.BudgeDimMemberID2, BudgeDimMemberNameOf(v.BudgeDimMemberID2, v.BudgeDimMemberName2) AS BudgeDimMemberName2,
    v.BudgeDimMemberID3, BudgeDimMemberNameOf(v.BudgeDimMemberID3, v.BudgeDimMemberName3) AS BudgeDimMemberName3,
    v.BudgeDimMemberID4, BudgeDimMemberNameOf(v.BudgeDimMemberID4, v.BudgeDimMemberName4) AS BudgeDimMemberName4,
    v.BudgeDimMemberID5, BudgeDimMemberNameOf(v.BudgeDimMemberID5, v.BudgeDimMemberName5) AS BudgeDimMemberName5,
    v.BudgeDimMemberID6, BudgeDimMemberNameOf(v.BudgeDimMemberID6, v.BudgeDimMemberName6) AS BudgeDimMemberName6,
    v.BudgeDimMemberID7, BudgeDimMemberNameOf(v.BudgeDimMemberID7, v.BudgeDimMemberName7) AS BudgeDimMemberName7,
    v.BudgeDimMemberID8, BudgeDimMemberNameOf(v.BudgeDimMemberID8, v.BudgeDimMemberName8) AS BudgeDimMemberName8,
    v.BudgeDimMemberID9, BudgeDimMemberNameOf(v.BudgeDimMemberID9, v.BudgeDimMemberName9) AS BudgeDimMemberName9,
    v.BudgeDimMemberID10, BudgeDimMemberNameOf(v.BudgeDimMemberID10, v.BudgeDimMemberName10) AS BudgeDimMemberName10,
    v.YearValue, v.Quarter1, v.Quarter2, v.Quarter3, v.Quarter4, v.Month1, v.Month2, v.Month3, v.Month4, v.Month5, v.Month6,
    v.Month7, v.Month8, v.Month9, v.Month10, v.Month11, v.Month12
  FROM BudgeDimValue v
  WHERE v.BudgeIndicatorID = BudgeIndicatorID AND (IFNULL(DeptID, '') = '' OR v.DeptID = DeptID) AND v.BudgeYear = BudgeYear;
  CASE BudgeSheetPeriod(QueryDim)
    WHEN 'Month' THEN ALTER TABLE BudgeDimSheet DROP COLUMN Quarter1, DROP COLUMN Quarter2, DROP COLUMN Quarter3, DROP COLUMN Quarter4;
    WHEN 'Quarter' THEN ALTER TABLE BudgeDimSheet DROP COLUMN Month1, DROP COLUMN Month2, DROP COLUMN Month3, DROP COLUMN Month4,
      DROP COLUMN Month5, DROP COLUMN Month6, DROP COLUMN Month7, DROP COLUMN Month8, DROP COLUMN Month9, DROP COLUMN Month10,
      DROP COLUMN Month11, DROP COLUMN Month12;
    ELSE ALTER TABLE BudgeDimSheet DROP COLUMN Quarter1, DROP COLUMN Quarter2, DROP COLUMN Quarter3, DROP COLUMN Quarter4,
      DROP COLUMN Month1, DROP COLUMN Month2, DROP COLUMN Month3, DROP COLUMN Month4, DROP COLUMN Month5, DROP COLUMN Month6,
      DROP COLUMN Month7, DROP COLUMN Month8, DROP COLUMN Month9, DROP COLUMN Month10, DROP COLUMN Month11, DROP COLUMN Month12;
  END CASE;
  SELECT * FROM BudgeDimSheet ORDER BY BudgeDimMemberName1, BudgeDimMemberName2, BudgeDimMemberName3;
  DROP TEMPORARY TABLE BudgeDimSheet;
END$$

-- Each <BudgeDimValue> replaces the row of its indicator (BudgeIndicatorID when it names none),
-- department, year and members; it keeps QueryDim's period values and their sum as YearValue (the given
-- YearValue for the year).
CREATE PROCEDURE P1BudgeDimValueUpdate(IN `xml` LONGTEXT, IN BudgeIndicatorID VARCHAR(36), IN QueryDim VARCHAR(20))
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE period VARCHAR(10) DEFAULT BudgeSheetPeriod(QueryDim);
  DECLARE ind VARCHAR(36);
  DECLARE id VARCHAR(36);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  WHILE i <= ExtractValue(x, 'count(/root/BudgeDimValue)') DO
    SET e = CONCAT('/root/BudgeDimValue[', i, ']');
    SET ind = IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), BudgeIndicatorID);
    SET id = CAST(UUID() AS CHAR(36));
    DELETE FROM BudgeDimValue WHERE BudgeDimValue.BudgeIndicatorID = ind AND DeptID <=> WFXmlValue(x, CONCAT(e, '/DeptID'))
      AND BudgeYear = IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeYear')), 0)
      AND BudgeDimMemberID1 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID1')) AND BudgeDimMemberID2 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID2'))
      AND BudgeDimMemberID3 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID3')) AND BudgeDimMemberID4 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID4'))
      AND BudgeDimMemberID5 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID5')) AND BudgeDimMemberID6 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID6'))
      AND BudgeDimMemberID7 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID7')) AND BudgeDimMemberID8 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID8'))
      AND BudgeDimMemberID9 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID9')) AND BudgeDimMemberID10 <=> WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID10'));
    INSERT INTO BudgeDimValue (BudgeDimValueID, OrgID, PreparerID, BudgeTaskID, BudgeYear, BudgeIndicatorID, DeptID, IsModify, QueryDim,
      BudgeDimMemberID1, BudgeDimMemberName1, BudgeDimMemberID2, BudgeDimMemberName2, BudgeDimMemberID3, BudgeDimMemberName3,
      BudgeDimMemberID4, BudgeDimMemberName4, BudgeDimMemberID5, BudgeDimMemberName5, BudgeDimMemberID6, BudgeDimMemberName6,
      BudgeDimMemberID7, BudgeDimMemberName7, BudgeDimMemberID8, BudgeDimMemberName8, BudgeDimMemberID9, BudgeDimMemberName9,
      BudgeDimMemberID10, BudgeDimMemberName10, YearValue)
    VALUES (id, WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/PreparerID')), WFXmlValue(x, CONCAT(e, '/BudgeTaskID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeYear')), 0), ind, WFXmlValue(x, CONCAT(e, '/DeptID')), IFNULL(WFXmlValue(x, CONCAT(e, '/IsModify')), 0), period,
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID1')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName1')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID2')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName2')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID3')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName3')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID4')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName4')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID5')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName5')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID6')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName6')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID7')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName7')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID8')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName8')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID9')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName9')),
      WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID10')), WFXmlValue(x, CONCAT(e, '/BudgeDimMemberName10')),
      IF(period = 'Year', BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/YearValue'))), NULL));
    IF period = 'Quarter' THEN
      UPDATE BudgeDimValue SET Quarter1 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Quarter1'))), Quarter2 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Quarter2'))),
        Quarter3 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Quarter3'))), Quarter4 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Quarter4')))
      WHERE BudgeDimValueID = id;
      UPDATE BudgeDimValue SET YearValue = IFNULL(Quarter1, 0) + IFNULL(Quarter2, 0) + IFNULL(Quarter3, 0) + IFNULL(Quarter4, 0) WHERE BudgeDimValueID = id;
    ELSEIF period = 'Month' THEN
      UPDATE BudgeDimValue SET Month1 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month1'))), Month2 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month2'))),
        Month3 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month3'))), Month4 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month4'))),
        Month5 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month5'))), Month6 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month6'))),
        Month7 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month7'))), Month8 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month8'))),
        Month9 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month9'))), Month10 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month10'))),
        Month11 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month11'))), Month12 = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month12')))
      WHERE BudgeDimValueID = id;
      UPDATE BudgeDimValue SET YearValue = IFNULL(Month1, 0) + IFNULL(Month2, 0) + IFNULL(Month3, 0) + IFNULL(Month4, 0) + IFNULL(Month5, 0)
        + IFNULL(Month6, 0) + IFNULL(Month7, 0) + IFNULL(Month8, 0) + IFNULL(Month9, 0) + IFNULL(Month10, 0) + IFNULL(Month11, 0) + IFNULL(Month12, 0),
        Quarter1 = IFNULL(Month1, 0) + IFNULL(Month2, 0) + IFNULL(Month3, 0), Quarter2 = IFNULL(Month4, 0) + IFNULL(Month5, 0) + IFNULL(Month6, 0),
        Quarter3 = IFNULL(Month7, 0) + IFNULL(Month8, 0) + IFNULL(Month9, 0), Quarter4 = IFNULL(Month10, 0) + IFNULL(Month11, 0) + IFNULL(Month12, 0)
      WHERE BudgeDimValueID = id;
    END IF;
    SET i = i + 1;
  END WHILE;
  COMMIT;
END$$

-- The <BudgeDimValue> row of its indicator, department, year and members.
CREATE PROCEDURE P1BudgeDimValueDelete(IN `xml` LONGTEXT, IN QueryDim VARCHAR(20))
  DELETE FROM BudgeDimValue WHERE BudgeIndicatorID = WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeIndicatorID')
    AND DeptID <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/DeptID') AND BudgeYear = IFNULL(WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeYear'), 0)
    AND (IFNULL(QueryDim, '') = '' OR BudgeDimValue.QueryDim = BudgeSheetPeriod(QueryDim))
    AND BudgeDimMemberID1 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID1') AND BudgeDimMemberID2 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID2')
    AND BudgeDimMemberID3 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID3') AND BudgeDimMemberID4 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID4')
    AND BudgeDimMemberID5 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID5') AND BudgeDimMemberID6 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID6')
    AND BudgeDimMemberID7 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID7') AND BudgeDimMemberID8 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID8')
    AND BudgeDimMemberID9 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID9') AND BudgeDimMemberID10 <=> WFXmlValue(`xml`, '/root/BudgeDimValue[1]/BudgeDimMemberID10')$$

-- Initial spending: budget books of Usage 0 (db/370's P1BudgeInitSpendGet reads them), one per month

-- Each <BudgeBook> (002 BudgeBookEA2) replaces the initial spending of its indicator, organisation
-- (SpendOrgID, else OrgID), year and (with IsDim 1/true) dimension members by a book per month that has
-- an amount.
CREATE PROCEDURE P1BudgeInitSpendUpdate(IN `XML` LONGTEXT, IN IsDim VARCHAR(10))
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE k INT;
  DECLARE e VARCHAR(100);
  DECLARE ind VARCHAR(36);
  DECLARE org VARCHAR(36);
  DECLARE yr INT;
  DECLARE dims TINYINT(1) DEFAULT IFNULL(IsDim, '') IN ('1', 'true');
  DECLARE amount DECIMAL(18,2);
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  WHILE i <= ExtractValue(x, 'count(/root/BudgeBook)') DO
    SET e = CONCAT('/root/BudgeBook[', i, ']');
    SET ind = IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BaseID')));
    SET org = IFNULL(WFXmlValue(x, CONCAT(e, '/SpendOrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')));
    SET yr = IFNULL(NULLIF(WFXmlValue(x, CONCAT(e, '/BudgeYear')), '0'), YEAR(NOW()));
    CALL BudgeInitSpendRemove(x, e, ind, org, yr, dims);
    SET k = 1;
    WHILE k <= 12 DO
      SET amount = BudgeSheetValue(WFXmlValue(x, CONCAT(e, '/Month', k)));
      IF amount IS NOT NULL THEN
        INSERT INTO BudgeBook (BudgeBookID, WFBisTypeID, AccOrgID, BudgeIndicatorID, OrgID, BudgeYear, BisDate, BudgeValue, DimMemberID1, DimMemberID2,
          DimMemberID3, DimMemberID4, DimMemberID5, DimMemberID6, DimMemberID7, DimMemberID8, DimMemberID9, DimMemberID10, ChangeType, `Usage`, DataStaus)
        VALUES (CAST(UUID() AS CHAR(36)), WFXmlValue(x, CONCAT(e, '/WFBisTypeID')), WFXmlValue(x, CONCAT(e, '/AccOrgID')), ind, org, yr,
          MAKEDATE(yr, 1) + INTERVAL (k - 1) MONTH, amount,
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID1')), WFXmlValue(x, CONCAT(e, '/DimMemberID1'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID2')), WFXmlValue(x, CONCAT(e, '/DimMemberID2'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID3')), WFXmlValue(x, CONCAT(e, '/DimMemberID3'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID4')), WFXmlValue(x, CONCAT(e, '/DimMemberID4'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID5')), WFXmlValue(x, CONCAT(e, '/DimMemberID5'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID6')), WFXmlValue(x, CONCAT(e, '/DimMemberID6'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID7')), WFXmlValue(x, CONCAT(e, '/DimMemberID7'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID8')), WFXmlValue(x, CONCAT(e, '/DimMemberID8'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID9')), WFXmlValue(x, CONCAT(e, '/DimMemberID9'))), NULL),
          IF(dims, IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID10')), WFXmlValue(x, CONCAT(e, '/DimMemberID10'))), NULL),
          IFNULL(WFXmlValue(x, CONCAT(e, '/ChangeType')), 0), 0, IFNULL(WFXmlValue(x, CONCAT(e, '/DataStaus')), 0));
      END IF;
      SET k = k + 1;
    END WHILE;
    SET i = i + 1;
  END WHILE;
  COMMIT;
END$$

-- Removes the initial spending of the element e of x (with its dimension members when dims).
CREATE PROCEDURE BudgeInitSpendRemove(IN x LONGTEXT, IN e VARCHAR(100), IN ind VARCHAR(36), IN org VARCHAR(36), IN yr INT, IN dims TINYINT(1))
  DELETE FROM BudgeBook WHERE `Usage` = 0 AND BudgeIndicatorID = ind AND OrgID <=> org AND BudgeYear = yr
    AND (NOT dims OR (DimMemberID1 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID1')), WFXmlValue(x, CONCAT(e, '/DimMemberID1')))
      AND DimMemberID2 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID2')), WFXmlValue(x, CONCAT(e, '/DimMemberID2')))
      AND DimMemberID3 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID3')), WFXmlValue(x, CONCAT(e, '/DimMemberID3')))
      AND DimMemberID4 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID4')), WFXmlValue(x, CONCAT(e, '/DimMemberID4')))
      AND DimMemberID5 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID5')), WFXmlValue(x, CONCAT(e, '/DimMemberID5')))
      AND DimMemberID6 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID6')), WFXmlValue(x, CONCAT(e, '/DimMemberID6')))
      AND DimMemberID7 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID7')), WFXmlValue(x, CONCAT(e, '/DimMemberID7')))
      AND DimMemberID8 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID8')), WFXmlValue(x, CONCAT(e, '/DimMemberID8')))
      AND DimMemberID9 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID9')), WFXmlValue(x, CONCAT(e, '/DimMemberID9')))
      AND DimMemberID10 <=> IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDimMemberID10')), WFXmlValue(x, CONCAT(e, '/DimMemberID10')))))$$

-- The initial spending of the <BudgeBook>'s indicator, organisation, year and dimension members.
CREATE PROCEDURE P1BudgeInitSpendDelete(IN `XML` LONGTEXT)
  CALL BudgeInitSpendRemove(`XML`, '/root/BudgeBook[1]',
    IFNULL(WFXmlValue(`XML`, '/root/BudgeBook[1]/BudgeIndicatorID'), WFXmlValue(`XML`, '/root/BudgeBook[1]/BaseID')),
    IFNULL(WFXmlValue(`XML`, '/root/BudgeBook[1]/SpendOrgID'), WFXmlValue(`XML`, '/root/BudgeBook[1]/OrgID')),
    IFNULL(NULLIF(WFXmlValue(`XML`, '/root/BudgeBook[1]/BudgeYear'), '0'), YEAR(NOW())), 1)$$

-- The quota of a form's budget (002 DimParameter, <Parameters> with <Dims><Dim>): for the indicator, the
-- organisation (department) and the year of BisDate, the valid beginning budget and adjustments and what
-- is spent and occupied: with dimension members (each Dim's Value a member), the member combinations'
-- budget (BudgeDimValue) and the books of those members; without, the values and every spending (db/370's
-- BudgeSpend when it is there, else the books). BudgeUsedDetail 1 keeps to the month of BisDate; the
-- form SelfFormInstanceID itself is not counted.
CREATE PROCEDURE P1BudgeQuotaGet(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE ind VARCHAR(36) DEFAULT WFXmlValue(x, '/root/Parameters/BudgeIndicatorID');
  DECLARE org VARCHAR(36) DEFAULT WFXmlValue(x, '/root/Parameters/OrgID');
  DECLARE bis DATETIME DEFAULT IFNULL(AuthXmlDate(WFXmlValue(x, '/root/Parameters/BisDate')), NOW());
  DECLARE self VARCHAR(36) DEFAULT WFXmlValue(x, '/root/Parameters/SelfFormInstanceID');
  DECLARE m1 INT DEFAULT IF(WFXmlValue(x, '/root/Parameters/BudgeUsedDetail') = '1', MONTH(bis), 1);
  DECLARE m2 INT DEFAULT IF(WFXmlValue(x, '/root/Parameters/BudgeUsedDetail') = '1', MONTH(bis), 12);
  DECLARE n INT DEFAULT ExtractValue(x, 'count(/root/Parameters/Dims/Dim[Value != ""])');
  DECLARE members TEXT DEFAULT '';
  DECLARE i INT DEFAULT 1;
  DECLARE beginning DECIMAL(18,2) DEFAULT 0;
  DECLARE adjust DECIMAL(18,2) DEFAULT 0;
  DECLARE spent DECIMAL(18,2) DEFAULT 0;
  DECLARE occupied DECIMAL(18,2) DEFAULT 0;
  WHILE i <= n DO
    SET members = CONCAT(members, ',', WFXmlValue(x, CONCAT('/root/Parameters/Dims/Dim[Value != ""][', i, ']/Value')));
    SET i = i + 1;
  END WHILE;
  IF n > 0 THEN
    SELECT IFNULL(SUM(CASE WHEN m1 = m2 THEN CASE m1 WHEN 1 THEN v.Month1 WHEN 2 THEN v.Month2 WHEN 3 THEN v.Month3 WHEN 4 THEN v.Month4
        WHEN 5 THEN v.Month5 WHEN 6 THEN v.Month6 WHEN 7 THEN v.Month7 WHEN 8 THEN v.Month8 WHEN 9 THEN v.Month9 WHEN 10 THEN v.Month10
        WHEN 11 THEN v.Month11 ELSE v.Month12 END ELSE v.YearValue END), 0) INTO beginning
    FROM BudgeDimValue v
    WHERE v.BudgeIndicatorID = ind AND v.DeptID <=> org AND v.BudgeYear = YEAR(bis)
      AND n = (SELECT COUNT(DISTINCT d.Member) FROM (SELECT SUBSTRING_INDEX(SUBSTRING_INDEX(members, ',', k.k + 1), ',', -1) AS Member
          FROM (SELECT 1 AS k UNION SELECT 2 UNION SELECT 3 UNION SELECT 4 UNION SELECT 5 UNION SELECT 6 UNION SELECT 7 UNION SELECT 8 UNION SELECT 9 UNION SELECT 10) k
          WHERE k.k <= n) d
        WHERE d.Member IN (v.BudgeDimMemberID1, v.BudgeDimMemberID2, v.BudgeDimMemberID3, v.BudgeDimMemberID4, v.BudgeDimMemberID5,
          v.BudgeDimMemberID6, v.BudgeDimMemberID7, v.BudgeDimMemberID8, v.BudgeDimMemberID9, v.BudgeDimMemberID10));
    SELECT IFNULL(SUM(IF(b.`Usage` IN (0, 2), IF(b.ChangeType = 1, -b.BudgeValue, b.BudgeValue), 0)), 0),
      IFNULL(SUM(IF(b.`Usage` = 1, IF(b.ChangeType = 1, -b.BudgeValue, b.BudgeValue), 0)), 0) INTO spent, occupied
    FROM BudgeBook b
    WHERE b.BudgeIndicatorID = ind AND b.OrgID <=> org AND b.BudgeYear = YEAR(bis) AND MONTH(b.BisDate) BETWEEN m1 AND m2
      AND NOT (IFNULL(b.FormInstanceID, '') <=> IFNULL(self, '-')) AND NOT (IFNULL(b.SourceFormInstanceID, '') <=> IFNULL(self, '-'))
      AND n = (SELECT COUNT(DISTINCT d.Member) FROM (SELECT SUBSTRING_INDEX(SUBSTRING_INDEX(members, ',', k.k + 1), ',', -1) AS Member
          FROM (SELECT 1 AS k UNION SELECT 2 UNION SELECT 3 UNION SELECT 4 UNION SELECT 5 UNION SELECT 6 UNION SELECT 7 UNION SELECT 8 UNION SELECT 9 UNION SELECT 10) k
          WHERE k.k <= n) d
        WHERE d.Member IN (b.DimMemberID1, b.DimMemberID2, b.DimMemberID3, b.DimMemberID4, b.DimMemberID5,
          b.DimMemberID6, b.DimMemberID7, b.DimMemberID8, b.DimMemberID9, b.DimMemberID10));
  ELSE
    SELECT IFNULL(SUM(IF(v.IsAdjust, 0, v.BudgeValue * (LEAST(v.EndMonth, m2) - GREATEST(v.BeginMonth, m1) + 1) / (v.EndMonth - v.BeginMonth + 1))), 0),
      IFNULL(SUM(IF(v.IsAdjust, v.BudgeValue * (LEAST(v.EndMonth, m2) - GREATEST(v.BeginMonth, m1) + 1) / (v.EndMonth - v.BeginMonth + 1), 0)), 0)
      INTO beginning, adjust
    FROM BudgeValue v
    WHERE v.IsValid AND v.BudgeIndicatorID = ind AND v.DeptID <=> org AND v.BudgeYear = YEAR(bis) AND v.BeginMonth <= m2 AND v.EndMonth >= m1;
    IF EXISTS (SELECT 1 FROM information_schema.TABLES t WHERE t.TABLE_SCHEMA = DATABASE() AND t.TABLE_NAME = 'BudgeSpend') THEN
      PREPARE q FROM 'SELECT IFNULL(SUM(IF(s.`Usage` IN (0, 2), IF(s.ChangeType = 1, -s.Money, s.Money), 0)), 0),
          IFNULL(SUM(IF(s.`Usage` = 1, IF(s.ChangeType = 1, -s.Money, s.Money), 0)), 0) INTO @BudgeQuotaSpent, @BudgeQuotaOccupied
        FROM BudgeSpend s WHERE s.BudgeIndicatorID = ? AND s.DeptID <=> ? AND s.BudgeYear = ? AND MONTH(s.BisDate) BETWEEN ? AND ?
          AND NOT (IFNULL(s.FormInstanceID, '''') <=> IFNULL(?, ''-''))';
      EXECUTE q USING ind, org, YEAR(bis), m1, m2, self;
      DEALLOCATE PREPARE q;
      SET spent = @BudgeQuotaSpent, occupied = @BudgeQuotaOccupied;
    ELSE
      SELECT IFNULL(SUM(IF(b.`Usage` IN (0, 2), IF(b.ChangeType = 1, -b.BudgeValue, b.BudgeValue), 0)), 0),
        IFNULL(SUM(IF(b.`Usage` = 1, IF(b.ChangeType = 1, -b.BudgeValue, b.BudgeValue), 0)), 0) INTO spent, occupied
      FROM BudgeBook b
      WHERE b.BudgeIndicatorID = ind AND b.OrgID <=> org AND b.BudgeYear = YEAR(bis) AND MONTH(b.BisDate) BETWEEN m1 AND m2
        AND NOT (IFNULL(b.FormInstanceID, '') <=> IFNULL(self, '-'));
    END IF;
  END IF;
  SELECT org AS OrgID, ind AS BudgeIndicatorID, YEAR(bis) AS BudgeYear, beginning AS BudgeValueBeginning, adjust AS BudgeValueAdjust,
    spent + occupied AS BudgeValueCost, beginning + adjust - spent - occupied AS BudgeValueRemain, m1 AS BeginMonth, m2 AS EndMonth,
    spent AS SpendPayMoney, occupied AS OccupyPayMoney;
END$$

-- Budget controls

-- The controls of the indicator (or the control of that id), of the organisation p_POrgID or those
-- under it, of the user's organisations; with the names, the indicator's IsLowest and the organisation's
-- parent.
CREATE PROCEDURE P1BudgeControlGet(IN p_BudgeIndicatorID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_POrgID VARCHAR(36))
  SELECT c.BudgeControlID, c.IsValid, c.ListOrder, c.CreateOrgID, c.CreateUserID, c.UpdateTime, c.OrgID, o.OrgName, c.BudgeIndicatorID,
    b.BudgeIndicatorName, c.IsControl, c.IsAssess, c.CtrlOrgID, c.CtrlBudgeIndicatorID, c.CtrlPeriod, c.CtrlAllPeriod, c.CtrlIntensity,
    c.CtrlRate, c.Comments, IFNULL(b.IsLowest, 1) AS IsLowest, o.POrgID, c.IsRollPeriod, c.IsWarn, c.WarnRate
  FROM BudgeControl c
  LEFT JOIN CYOrg o ON o.OrgID = c.OrgID
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = c.BudgeIndicatorID
  WHERE (IFNULL(p_BudgeIndicatorID, '') = '' OR p_BudgeIndicatorID IN (c.BudgeIndicatorID, c.BudgeControlID))
    AND (IFNULL(p_POrgID, '') = '' OR p_POrgID IN (c.OrgID, o.POrgID)) AND AuthUserOrg(p_UserID, c.OrgID)
  ORDER BY c.ListOrder, b.BudgeIndicatorCode$$

-- Each <BudgeControl> is added or changed by its id (UpdateTime now); the indicator it controls
-- (CtrlBudgeIndicatorID, else its own) is controlled while a valid control of it says IsControl.
CREATE PROCEDURE P1BudgeControlUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE ind VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/BudgeControl)') DO
    SET e = CONCAT('/root/BudgeControl[', i, ']');
    INSERT INTO BudgeControl (BudgeControlID, IsValid, ListOrder, CreateOrgID, CreateUserID, UpdateTime, OrgID, BudgeIndicatorID, IsControl, IsAssess,
      CtrlOrgID, CtrlBudgeIndicatorID, CtrlPeriod, CtrlAllPeriod, CtrlIntensity, CtrlRate, Comments, IsRollPeriod, IsWarn, WarnRate)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeControlID')), CAST(UUID() AS CHAR(36))), (IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')), 'true') = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0), WFXmlValue(x, CONCAT(e, '/CreateOrgID')), WFXmlValue(x, CONCAT(e, '/CreateUserID')), NOW(),
      WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), (WFXmlValue(x, CONCAT(e, '/IsControl')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsAssess')) = 'true'), WFXmlValue(x, CONCAT(e, '/CtrlOrgID')), WFXmlValue(x, CONCAT(e, '/CtrlBudgeIndicatorID')),
      WFXmlValue(x, CONCAT(e, '/CtrlPeriod')), WFXmlValue(x, CONCAT(e, '/CtrlAllPeriod')), WFXmlValue(x, CONCAT(e, '/CtrlIntensity')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/CtrlRate')), 0), WFXmlValue(x, CONCAT(e, '/Comments')), IFNULL(WFXmlValue(x, CONCAT(e, '/IsRollPeriod')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsWarn')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/WarnRate')), 0))
    ON DUPLICATE KEY UPDATE IsValid = VALUES(IsValid), ListOrder = VALUES(ListOrder), CreateOrgID = VALUES(CreateOrgID), CreateUserID = VALUES(CreateUserID),
      UpdateTime = VALUES(UpdateTime), OrgID = VALUES(OrgID), BudgeIndicatorID = VALUES(BudgeIndicatorID), IsControl = VALUES(IsControl),
      IsAssess = VALUES(IsAssess), CtrlOrgID = VALUES(CtrlOrgID), CtrlBudgeIndicatorID = VALUES(CtrlBudgeIndicatorID), CtrlPeriod = VALUES(CtrlPeriod),
      CtrlAllPeriod = VALUES(CtrlAllPeriod), CtrlIntensity = VALUES(CtrlIntensity), CtrlRate = VALUES(CtrlRate), Comments = VALUES(Comments),
      IsRollPeriod = VALUES(IsRollPeriod), IsWarn = VALUES(IsWarn), WarnRate = VALUES(WarnRate);
    SET ind = IFNULL(WFXmlValue(x, CONCAT(e, '/CtrlBudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')));
    UPDATE BudgeIndicator b SET b.IsCtrl = EXISTS (SELECT 1 FROM BudgeControl c
      WHERE IFNULL(c.CtrlBudgeIndicatorID, c.BudgeIndicatorID) = ind AND c.IsValid AND c.IsControl)
    WHERE b.BudgeIndicatorID = ind;
    SET i = i + 1;
  END WHILE;
END$$

-- Budget owners (BudgeDuty rows, 002 BudgeMainDuty)

-- The owners of an indicator (every one when it is empty) in the user's organisations, with the names.
CREATE PROCEDURE P1BudgeDutyGet(IN p_BudgeIndicatorID VARCHAR(36), IN p_UserID VARCHAR(36))
  SELECT d.BudgeDutyID, d.OrgID, d.BudgeIndicatorID, d.DeptID, d.DutyID, d.UserID, b.BudgeIndicatorName, o.OrgName AS DeptName, t.DutyName,
    e.EmployeeName
  FROM BudgeDuty d
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = d.BudgeIndicatorID
  LEFT JOIN CYOrg o ON o.OrgID = d.DeptID
  LEFT JOIN CYDuty t ON t.DutyID = d.DutyID
  LEFT JOIN CYUser u ON u.UserID = d.UserID
  LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  WHERE (IFNULL(p_BudgeIndicatorID, '') = '' OR d.BudgeIndicatorID = p_BudgeIndicatorID) AND AuthUserOrg(p_UserID, IFNULL(d.OrgID, d.DeptID))
  ORDER BY b.BudgeIndicatorCode, o.OrgName$$

CREATE PROCEDURE P1BudgeDutyUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/BudgeMainDuty)') DO
    SET e = CONCAT('/root/BudgeMainDuty[', i, ']');
    INSERT INTO BudgeDuty (BudgeDutyID, OrgID, BudgeIndicatorID, DeptID, DutyID, UserID)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/BudgeDutyID')), CAST(UUID() AS CHAR(36))), WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/BudgeIndicatorID')), WFXmlValue(x, CONCAT(e, '/DeptID')), WFXmlValue(x, CONCAT(e, '/DutyID')), WFXmlValue(x, CONCAT(e, '/UserID')))
    ON DUPLICATE KEY UPDATE OrgID = VALUES(OrgID), BudgeIndicatorID = VALUES(BudgeIndicatorID), DeptID = VALUES(DeptID), DutyID = VALUES(DutyID),
      UserID = VALUES(UserID);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1BudgeDutyDelete(IN DeleteIDs TEXT)
  DELETE FROM BudgeDuty WHERE FIND_IN_SET(BudgeDutyID, REPLACE(DeleteIDs, ' ', ''))$$

DELIMITER ;
