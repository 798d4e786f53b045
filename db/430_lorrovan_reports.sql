-- Reports and closing forms of 001's RENREVANService.
-- Budget spending: the budget of an indicator, department and year is the sum of its valid budget values
-- (BudgeValue.IsValid); the spending entries are those of the budget files (BudgeSpend: Usage 0 initial
-- spending, 1 occupied while a form's flow runs, 2 spent once approved; ChangeType 1 income, counted
-- against the spending), each in the month of its business date. An indicator filter takes the
-- indicator and every indicator below it. SummaryBy groups by BudgeIndicator (the default), User (the
-- applicant) or Dept.
-- Finance: the entries (Journalizing) of the numbered vouchers (Certificate.VchNO) of db/380, by account
-- number (FinancialAccountNO, its dots left out: 1002.01 and 100201 are one account), the employee of an
-- entry being its assistant item (AsstEntry.AsstItemID).
-- Closing: an application form (the form of an approved workflow instance) is closed by the form that
-- settles it (CloseForm); a closed application's instance has IsClosed.

-- An application closed by a closing form or by CloseWorkFlow.
ALTER TABLE WFInstance ADD COLUMN IF NOT EXISTS IsClosed TINYINT(1) NOT NULL DEFAULT 0;

-- The form that closed an application form.
CREATE TABLE CloseForm (
  AppFormInstanceID VARCHAR(36) NOT NULL PRIMARY KEY,
  SubmitFormInstanceID VARCHAR(36), IsClose TINYINT(1) NOT NULL DEFAULT 0, CloseDT DATETIME,
  KEY (SubmitFormInstanceID)
);

DELIMITER $$

-- Whether indicator p_ID is p_Top or below it.
CREATE FUNCTION RepIndicatorUnder(p_ID VARCHAR(36), p_Top VARCHAR(36)) RETURNS TINYINT(1) NOT DETERMINISTIC READS SQL DATA
BEGIN
  DECLARE o VARCHAR(36) DEFAULT p_ID;
  DECLARE n INT DEFAULT 0;
  WHILE o IS NOT NULL AND n < 100 DO
    IF o = p_Top THEN
      RETURN 1;
    END IF;
    SET o = (SELECT b.PBudgeIndicatorID FROM BudgeIndicator b WHERE b.BudgeIndicatorID = o), n = n + 1;
  END WHILE;
  RETURN 0;
END$$

-- The grouping of a SummaryBy: BudgeIndicator, User or Dept; another name is refused.
CREATE FUNCTION RepSummaryBy(v VARCHAR(50)) RETURNS VARCHAR(20) DETERMINISTIC
BEGIN
  IF NULLIF(v, '') IS NULL OR v IN ('BudgeIndicator', 'Indicator', '费用维度') THEN
    RETURN 'BudgeIndicator';
  ELSEIF v IN ('User', 'Employee', '申请人') THEN
    RETURN 'User';
  ELSEIF v IN ('Dept', 'Department', '部门') THEN
    RETURN 'Dept';
  END IF;
  SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'SummaryBy is BudgeIndicator, User or Dept';
END$$

-- Fills RepSpendRow with the spending entries of a year (every year when empty), indicator (and those
-- below it), department, applicant and months: spent (Usage 0, 2) and occupied (1) amounts, income
-- taken off; with the entry's bill (the workflow instance's number and business type).
CREATE PROCEDURE RepSpendFill(IN p_BudgeYear VARCHAR(10), IN p_BudgeIndicatorID VARCHAR(36), IN p_DeptID VARCHAR(36),
  IN p_UserID VARCHAR(36), IN p_BeginMonth INT, IN p_EndMonth INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS RepSpendRow;
  CREATE TEMPORARY TABLE RepSpendRow AS
  SELECT s.DeptID, o.OrgName AS DeptName, s.BudgeIndicatorID, b.BudgeIndicatorName,
    IFNULL(s.UserID, w.StartUserID) AS UserID, COALESCE(s.Creator, e.EmployeeName, u.UserName) AS EmployeeName,
    s.BudgeYear, MONTH(s.BisDate) AS Mon, s.BisDate, s.WFInstanceID, s.FormInstanceID,
    w.WFInstanceCode AS BillNumber, IFNULL(t.WFBisTypeName, m.WFTemplateName) AS BillType, s.Description,
    CAST(IF(s.`Usage` <> 1, IF(s.ChangeType = 1, -s.Money, s.Money), 0) AS DECIMAL(18,2)) AS SpendMoney,
    CAST(IF(s.`Usage` = 1, IF(s.ChangeType = 1, -s.Money, s.Money), 0) AS DECIMAL(18,2)) AS OccupyMoney
  FROM BudgeSpend s
  LEFT JOIN BudgeIndicator b ON b.BudgeIndicatorID = s.BudgeIndicatorID
  LEFT JOIN CYOrg o ON o.OrgID = s.DeptID
  LEFT JOIN WFInstance w ON w.WFInstanceID = s.WFInstanceID
  LEFT JOIN WFTemplate m ON m.WFTemplateID = w.WFTemplateID
  LEFT JOIN WFBisType t ON t.WFBisTypeID = m.WFBisTypeID
  LEFT JOIN CYUser u ON u.UserID = IFNULL(s.UserID, w.StartUserID)
  LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  WHERE (NULLIF(p_BudgeYear, '') IS NULL OR s.BudgeYear = p_BudgeYear)
    AND (NULLIF(p_BudgeIndicatorID, '') IS NULL OR RepIndicatorUnder(s.BudgeIndicatorID, p_BudgeIndicatorID))
    AND (NULLIF(p_DeptID, '') IS NULL OR s.DeptID = p_DeptID)
    AND (NULLIF(p_UserID, '') IS NULL OR IFNULL(s.UserID, w.StartUserID) = p_UserID)
    AND MONTH(s.BisDate) BETWEEN IFNULL(p_BeginMonth, 1) AND IFNULL(p_EndMonth, 12);
END$$

-- The valid budget of an indicator (and those below it), department (every one when empty) and year
-- in the months p_BeginMonth..p_EndMonth: a value spread evenly over its months, as db/370's
-- BudgeReportRows spreads it.
CREATE FUNCTION RepBudget(p_BudgeIndicatorID VARCHAR(36), p_DeptID VARCHAR(36), p_BudgeYear VARCHAR(10),
  p_BeginMonth INT, p_EndMonth INT) RETURNS DECIMAL(18,2) NOT DETERMINISTIC READS SQL DATA
  RETURN (SELECT IFNULL(SUM(v.BudgeValue * GREATEST(0, LEAST(v.EndMonth, IFNULL(p_EndMonth, 12)) - GREATEST(v.BeginMonth, IFNULL(p_BeginMonth, 1)) + 1)
      / (v.EndMonth - v.BeginMonth + 1)), 0) FROM BudgeValue v
    WHERE v.IsValid AND RepIndicatorUnder(v.BudgeIndicatorID, p_BudgeIndicatorID)
      AND (NULLIF(p_DeptID, '') IS NULL OR v.DeptID = p_DeptID)
      AND (NULLIF(p_BudgeYear, '') IS NULL OR v.BudgeYear = p_BudgeYear))$$

-- Budget spending reports

-- Budget against spending per group of SummaryBy: GroupID, GroupName, BudgeValue (none by applicant),
-- OccupyMoney, SpendMoney, RemainMoney (budget less both).
CREATE PROCEDURE P1ReportOfBudgeSpendSummary(IN p_UserID VARCHAR(36), IN p_SummaryBy VARCHAR(50), IN p_BudgeYear VARCHAR(10),
  IN p_BudgeIndicatorID VARCHAR(36), IN p_DeptID VARCHAR(36))
BEGIN
  DECLARE g VARCHAR(20) DEFAULT RepSummaryBy(p_SummaryBy);
  CALL RepSpendFill(p_BudgeYear, p_BudgeIndicatorID, p_DeptID, p_UserID, 1, 12);
  SELECT x.*, x.BudgeValue - x.OccupyMoney - x.SpendMoney AS RemainMoney FROM (
    SELECT CASE g WHEN 'User' THEN r.UserID WHEN 'Dept' THEN r.DeptID ELSE r.BudgeIndicatorID END AS GroupID,
      MAX(CASE g WHEN 'User' THEN r.EmployeeName WHEN 'Dept' THEN r.DeptName ELSE r.BudgeIndicatorName END) AS GroupName,
      CASE g WHEN 'User' THEN NULL
        WHEN 'Dept' THEN (SELECT IFNULL(SUM(v.BudgeValue), 0) FROM BudgeValue v WHERE v.IsValid AND v.DeptID = r.DeptID
          AND (NULLIF(p_BudgeYear, '') IS NULL OR v.BudgeYear = p_BudgeYear)
          AND (NULLIF(p_BudgeIndicatorID, '') IS NULL OR RepIndicatorUnder(v.BudgeIndicatorID, p_BudgeIndicatorID)))
        ELSE RepBudget(r.BudgeIndicatorID, p_DeptID, p_BudgeYear, 1, 12) END AS BudgeValue,
      SUM(r.OccupyMoney) AS OccupyMoney, SUM(r.SpendMoney) AS SpendMoney
    FROM RepSpendRow r GROUP BY GroupID) x
  ORDER BY x.GroupName;
  DROP TEMPORARY TABLE RepSpendRow;
END$$

-- Spending per month (Month1..Month12) and in all (Total) per group of SummaryBy.
CREATE PROCEDURE P1ReportOfBudgeSpendSummaryby(IN p_UserID VARCHAR(36), IN p_SummaryBy VARCHAR(50), IN p_BudgeYear VARCHAR(10),
  IN p_BudgeIndicatorID VARCHAR(36), IN p_DeptID VARCHAR(36))
BEGIN
  DECLARE g VARCHAR(20) DEFAULT RepSummaryBy(p_SummaryBy);
  CALL RepSpendFill(p_BudgeYear, p_BudgeIndicatorID, p_DeptID, p_UserID, 1, 12);
  SELECT CASE g WHEN 'User' THEN r.UserID WHEN 'Dept' THEN r.DeptID ELSE r.BudgeIndicatorID END AS GroupID,
    MAX(CASE g WHEN 'User' THEN r.EmployeeName WHEN 'Dept' THEN r.DeptName ELSE r.BudgeIndicatorName END) AS GroupName,
    SUM(IF(r.Mon = 1, r.SpendMoney, 0)) AS Month1, SUM(IF(r.Mon = 2, r.SpendMoney, 0)) AS Month2,
    SUM(IF(r.Mon = 3, r.SpendMoney, 0)) AS Month3, SUM(IF(r.Mon = 4, r.SpendMoney, 0)) AS Month4,
    SUM(IF(r.Mon = 5, r.SpendMoney, 0)) AS Month5, SUM(IF(r.Mon = 6, r.SpendMoney, 0)) AS Month6,
    SUM(IF(r.Mon = 7, r.SpendMoney, 0)) AS Month7, SUM(IF(r.Mon = 8, r.SpendMoney, 0)) AS Month8,
    SUM(IF(r.Mon = 9, r.SpendMoney, 0)) AS Month9, SUM(IF(r.Mon = 10, r.SpendMoney, 0)) AS Month10,
    SUM(IF(r.Mon = 11, r.SpendMoney, 0)) AS Month11, SUM(IF(r.Mon = 12, r.SpendMoney, 0)) AS Month12,
    SUM(r.SpendMoney) AS Total
  FROM RepSpendRow r GROUP BY GroupID ORDER BY GroupName;
  DROP TEMPORARY TABLE RepSpendRow;
END$$

-- The expense dimensions of an indicator (its child indicators; the top ones without an indicator),
-- each with its own and its lower indicators' budget, occupied and spent amounts of months
-- BeginMonth..endMonth (1..12 when left out) and what remains.
CREATE PROCEDURE P1ReportOfBudgeSpendDimSummary(IN p_BudgeYear VARCHAR(10), IN p_BudgeIndicatorID VARCHAR(36),
  IN p_DeptID VARCHAR(36), IN BeginMonth VARCHAR(2), IN endMonth VARCHAR(2))
BEGIN
  DECLARE m1 INT DEFAULT IFNULL(NULLIF(BeginMonth, ''), 1);
  DECLARE m2 INT DEFAULT IFNULL(NULLIF(endMonth, ''), 12);
  CALL RepSpendFill(p_BudgeYear, p_BudgeIndicatorID, p_DeptID, NULL, m1, m2);
  SELECT x.*, x.BudgeValue - x.OccupyMoney - x.SpendMoney AS RemainMoney FROM (
    SELECT b.BudgeIndicatorID, b.BudgeIndicatorCode, b.BudgeIndicatorName,
      RepBudget(b.BudgeIndicatorID, p_DeptID, p_BudgeYear, m1, m2) AS BudgeValue,
      (SELECT IFNULL(SUM(r.OccupyMoney), 0) FROM RepSpendRow r WHERE RepIndicatorUnder(r.BudgeIndicatorID, b.BudgeIndicatorID)) AS OccupyMoney,
      (SELECT IFNULL(SUM(r.SpendMoney), 0) FROM RepSpendRow r WHERE RepIndicatorUnder(r.BudgeIndicatorID, b.BudgeIndicatorID)) AS SpendMoney
    FROM BudgeIndicator b
    WHERE IF(NULLIF(p_BudgeIndicatorID, '') IS NULL, NULLIF(b.PBudgeIndicatorID, '') IS NULL, b.PBudgeIndicatorID = p_BudgeIndicatorID)) x
  ORDER BY x.BudgeIndicatorCode, x.BudgeIndicatorName;
  DROP TEMPORARY TABLE RepSpendRow;
END$$

-- The spending entries of a department, indicator, year and months, of a business type (part of its
-- name) and applicant (part of the name), latest first; one page (p_Page from 1, p_Pagesize rows)
-- when p_IsPage. RecTotal: the rows of all pages.
CREATE PROCEDURE P1ReportOfBudgeSpendDetail(IN p_DeptID VARCHAR(36), IN p_BudgeindicatorID VARCHAR(36), IN p_BudgeYear VARCHAR(10),
  IN p_BeginMonth VARCHAR(2), IN p_EndMonth VARCHAR(2), IN p_BillType VARCHAR(100), IN p_BillEmployee VARCHAR(100),
  IN p_Pagesize INT, IN p_Page INT, IN p_IsPage TINYINT(1))
BEGIN
  DECLARE n INT DEFAULT IF(p_IsPage AND IFNULL(p_Pagesize, 0) > 0, p_Pagesize, 2147483647);
  DECLARE k BIGINT DEFAULT IF(p_IsPage, n * (GREATEST(IFNULL(p_Page, 1), 1) - 1), 0);
  DECLARE total INT;
  CALL RepSpendFill(p_BudgeYear, p_BudgeindicatorID, p_DeptID, NULL,
    IFNULL(NULLIF(p_BeginMonth, ''), 1), IFNULL(NULLIF(p_EndMonth, ''), 12));
  DELETE FROM RepSpendRow
  WHERE (NULLIF(p_BillType, '') IS NOT NULL AND IFNULL(BillType, '') NOT LIKE CONCAT('%', p_BillType, '%'))
     OR (NULLIF(p_BillEmployee, '') IS NOT NULL AND IFNULL(EmployeeName, '') NOT LIKE CONCAT('%', p_BillEmployee, '%'));
  SET total = (SELECT COUNT(*) FROM RepSpendRow);
  SELECT r.BisDate, r.BillNumber, r.BillType, r.EmployeeName, r.DeptName, r.BudgeIndicatorName, r.Description,
    r.SpendMoney, r.OccupyMoney, r.DeptID, r.BudgeIndicatorID, r.UserID, r.WFInstanceID, r.FormInstanceID, total AS RecTotal
  FROM RepSpendRow r ORDER BY r.BisDate DESC, r.BillNumber
  LIMIT n OFFSET k;
  DROP TEMPORARY TABLE RepSpendRow;
END$$

-- The spending of an indicator by its budget periods: each period (BeginMonth..EndMonth) of its valid
-- budget values with the budget, the occupied and spent amounts of those months and what remains.
CREATE PROCEDURE P1ReportOfBudgeSpendSummaryByPeriod(IN p_DeptID VARCHAR(36), IN p_BudgeindicatorID VARCHAR(36), IN p_BudgeYear VARCHAR(10))
BEGIN
  CALL RepSpendFill(p_BudgeYear, p_BudgeindicatorID, p_DeptID, NULL, 1, 12);
  SELECT x.*, x.BudgeValue - x.OccupyMoney - x.SpendMoney AS RemainMoney FROM (
    SELECT v.BeginMonth, v.EndMonth, CONCAT(v.BeginMonth, '-', v.EndMonth) AS Period, SUM(v.BudgeValue) AS BudgeValue,
      (SELECT IFNULL(SUM(r.OccupyMoney), 0) FROM RepSpendRow r WHERE r.Mon BETWEEN v.BeginMonth AND v.EndMonth) AS OccupyMoney,
      (SELECT IFNULL(SUM(r.SpendMoney), 0) FROM RepSpendRow r WHERE r.Mon BETWEEN v.BeginMonth AND v.EndMonth) AS SpendMoney
    FROM BudgeValue v
    WHERE v.IsValid AND (NULLIF(p_BudgeindicatorID, '') IS NULL OR RepIndicatorUnder(v.BudgeIndicatorID, p_BudgeindicatorID))
      AND (NULLIF(p_DeptID, '') IS NULL OR v.DeptID = p_DeptID)
      AND (NULLIF(p_BudgeYear, '') IS NULL OR v.BudgeYear = p_BudgeYear)
    GROUP BY v.BeginMonth, v.EndMonth) x
  ORDER BY x.BeginMonth, x.EndMonth;
  DROP TEMPORARY TABLE RepSpendRow;
END$$

-- Finance reports

-- The bank accounts (1002.01 and below) of an organisation (every one when empty) on a date: each
-- account's debit and credit of the date's year up to it, and its balance (debit less credit) then.
CREATE PROCEDURE P9GetOrgnAcct_1002_01_Bln(IN OrgID VARCHAR(36), IN ReportDate VARCHAR(20))
BEGIN
  DECLARE d DATETIME DEFAULT IFNULL(CAST(NULLIF(ReportDate, '') AS DATETIME), NOW());
  DECLARE dayEnd DATETIME DEFAULT DATE(d) + INTERVAL 1 DAY;
  SELECT REPLACE(j.FinancialAccountNO, '.', '') AS FinancialAccountNO, MAX(j.FinancialAccountName) AS FinancialAccountName,
    SUM(IF(c.VchDate >= MAKEDATE(YEAR(d), 1), j.ODMoney, 0)) AS DebitMoney,
    SUM(IF(c.VchDate >= MAKEDATE(YEAR(d), 1), j.OCMoney, 0)) AS CreditMoney,
    SUM(j.ODMoney - j.OCMoney) AS Balance
  FROM Journalizing j JOIN Certificate c ON c.VchID = j.VchID
  WHERE c.VchNO IS NOT NULL AND c.VchDate < dayEnd AND REPLACE(j.FinancialAccountNO, '.', '') LIKE '100201%'
    AND (NULLIF(OrgID, '') IS NULL OR c.OrgID = OrgID)
  GROUP BY REPLACE(j.FinancialAccountNO, '.', '') ORDER BY 1;
END$$

-- The travel expenses (1141, other receivables) of the organisations of a comma list (every one when
-- empty) between two dates: one row per entry with its voucher, employee, debit and credit.
CREATE PROCEDURE P1Report_1141_chailvfei(IN p_StartDT DATETIME, IN p_EndDT DATETIME, IN p_OrgIDs TEXT)
  SELECT c.VchDate, c.VchNO, c.OrgID, o.OrgName, j.FinancialAccountNO, j.FinancialAccountName, j.Summary,
    a.AsstItemID AS EmployeeID, e.EmployeeName, j.ODMoney AS DebitMoney, j.OCMoney AS CreditMoney
  FROM Journalizing j JOIN Certificate c ON c.VchID = j.VchID
  LEFT JOIN CYOrg o ON o.OrgID = c.OrgID
  LEFT JOIN AsstEntry a ON a.AsstEntryID = (SELECT MIN(x.AsstEntryID) FROM AsstEntry x WHERE x.VchEntryID = j.VchEntryID)
  LEFT JOIN CYEmployee e ON e.EmployeeID = a.AsstItemID
  WHERE c.VchNO IS NOT NULL AND REPLACE(j.FinancialAccountNO, '.', '') LIKE '1141%'
    AND (p_StartDT IS NULL OR c.VchDate >= DATE(p_StartDT)) AND (p_EndDT IS NULL OR c.VchDate < DATE(p_EndDT) + INTERVAL 1 DAY)
    AND (NULLIF(p_OrgIDs, '') IS NULL OR FIND_IN_SET(c.OrgID, REPLACE(p_OrgIDs, ' ', '')))
  ORDER BY c.VchDate, c.VchNO, j.ListOrder$$

-- Salaries payable (2211) of the organisations of a comma list (every one when empty) per employee:
-- the balance (credit less debit) before BDate, the debit and credit from BDate to EDate, the balance
-- after.
CREATE PROCEDURE P9GetOrgnAcct_2211_Bln_Detail(IN BDate DATETIME, IN EDate DATETIME, IN OrgID TEXT)
  SELECT x.*, x.BeginBalance + x.CreditMoney - x.DebitMoney AS EndBalance FROM (
    SELECT c.OrgID, MAX(o.OrgName) AS OrgName, a.AsstItemID AS EmployeeID, MAX(e.EmployeeName) AS EmployeeName,
      SUM(IF(BDate IS NOT NULL AND c.VchDate < DATE(BDate), j.OCMoney - j.ODMoney, 0)) AS BeginBalance,
      SUM(IF(BDate IS NULL OR c.VchDate >= DATE(BDate), j.ODMoney, 0)) AS DebitMoney,
      SUM(IF(BDate IS NULL OR c.VchDate >= DATE(BDate), j.OCMoney, 0)) AS CreditMoney
    FROM Journalizing j JOIN Certificate c ON c.VchID = j.VchID
    LEFT JOIN CYOrg o ON o.OrgID = c.OrgID
    LEFT JOIN AsstEntry a ON a.AsstEntryID = (SELECT MIN(z.AsstEntryID) FROM AsstEntry z WHERE z.VchEntryID = j.VchEntryID)
    LEFT JOIN CYEmployee e ON e.EmployeeID = a.AsstItemID
    WHERE c.VchNO IS NOT NULL AND REPLACE(j.FinancialAccountNO, '.', '') LIKE '2211%'
      AND (EDate IS NULL OR c.VchDate < DATE(EDate) + INTERVAL 1 DAY)
      AND (NULLIF(OrgID, '') IS NULL OR FIND_IN_SET(c.OrgID, REPLACE(OrgID, ' ', '')))
    GROUP BY c.OrgID, a.AsstItemID) x
  ORDER BY x.OrgName, x.EmployeeName$$

-- Closing forms

-- The application forms (forms of approved workflow instances) started by p_UserID (every user when
-- empty), by number, applicant name, business line (parts) and closed or not (1/0; empty: both); one
-- page (p_Page from 1; a size of 0 or less: every row). RecTotal: the rows of all pages.
CREATE PROCEDURE P1CloseFormGet(IN p_UserID VARCHAR(36), IN p_Pagesize INT, IN p_Page INT, IN p_AppBillNumber VARCHAR(200),
  IN p_AppEmployeeName VARCHAR(100), IN p_BisLineName VARCHAR(200), IN p_IsClose VARCHAR(10))
BEGIN
  DECLARE n INT DEFAULT IF(IFNULL(p_Pagesize, 0) > 0, p_Pagesize, 2147483647);
  DECLARE k BIGINT DEFAULT n * (GREATEST(IFNULL(p_Page, 1), 1) - 1);
  DROP TEMPORARY TABLE IF EXISTS RepCloseForm;
  CREATE TEMPORARY TABLE RepCloseForm AS
  SELECT f.FormInstanceID AS AppFormInstanceID, IFNULL(f.FormInstanceCode, w.WFInstanceCode) AS AppBillNumber,
    w.WFInstanceID, w.WFInstanceName, w.StartUserID AS AppUserID, IFNULL(e.EmployeeName, u.UserName) AS AppEmployeeName,
    IFNULL(t.WFBisTypeName, m.WFTemplateName) AS BisLineName, f.BisDate, w.EndDT AS ApproveDT, w.IsClosed AS IsClose,
    c.SubmitFormInstanceID, s.FormInstanceCode AS SubmitBillNumber, c.CloseDT
  FROM FormInstance f JOIN WFInstance w ON w.WFInstanceID = f.WFInstanceID
  LEFT JOIN WFTemplate m ON m.WFTemplateID = w.WFTemplateID LEFT JOIN WFBisType t ON t.WFBisTypeID = m.WFBisTypeID
  LEFT JOIN CYUser u ON u.UserID = w.StartUserID LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  LEFT JOIN CloseForm c ON c.AppFormInstanceID = f.FormInstanceID LEFT JOIN FormInstance s ON s.FormInstanceID = c.SubmitFormInstanceID
  WHERE w.WFInstanceStatus = 1
    AND (NULLIF(p_UserID, '') IS NULL OR w.StartUserID = p_UserID)
    AND (NULLIF(p_AppBillNumber, '') IS NULL OR IFNULL(f.FormInstanceCode, w.WFInstanceCode) LIKE CONCAT('%', p_AppBillNumber, '%'))
    AND (NULLIF(p_AppEmployeeName, '') IS NULL OR IFNULL(e.EmployeeName, u.UserName) LIKE CONCAT('%', p_AppEmployeeName, '%'))
    AND (NULLIF(p_BisLineName, '') IS NULL OR IFNULL(t.WFBisTypeName, m.WFTemplateName) LIKE CONCAT('%', p_BisLineName, '%'))
    AND (NULLIF(p_IsClose, '') IS NULL OR w.IsClosed = (LOWER(p_IsClose) IN ('1', 'true')));
  SELECT r.*, (SELECT COUNT(*) FROM RepCloseForm) AS RecTotal FROM RepCloseForm r
  ORDER BY r.ApproveDT DESC, r.AppBillNumber LIMIT n OFFSET k;
  DROP TEMPORARY TABLE RepCloseForm;
END$$

-- Closes the application form by the submitting form (IsClose 1), or opens it again (0).
CREATE PROCEDURE P1CloseFormUpdate(IN p_AppFormInstanceID VARCHAR(36), IN p_SubmitFormInstanceID VARCHAR(36), IN IsClose INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM FormInstance f WHERE f.FormInstanceID = p_AppFormInstanceID) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The application form does not exist';
  END IF;
  INSERT INTO CloseForm (AppFormInstanceID, SubmitFormInstanceID, IsClose, CloseDT)
  VALUES (p_AppFormInstanceID, p_SubmitFormInstanceID, IFNULL(IsClose, 0) <> 0, IF(IFNULL(IsClose, 0) <> 0, NOW(), NULL))
  ON DUPLICATE KEY UPDATE SubmitFormInstanceID = VALUES(SubmitFormInstanceID), IsClose = VALUES(IsClose), CloseDT = VALUES(CloseDT);
  UPDATE WFInstance w JOIN FormInstance f ON f.WFInstanceID = w.WFInstanceID
  SET w.IsClosed = IFNULL(IsClose, 0) <> 0 WHERE f.FormInstanceID = p_AppFormInstanceID;
END$$

-- Closes a workflow instance (isClose) or opens it again: a closed instance has IsClosed, and one still
-- running (waiting 0, in progress 7) ends as closed (8) with its waiting tasks.
CREATE PROCEDURE P1CloseWorkFlow(IN wfInsId VARCHAR(36), IN isClose TINYINT(1))
BEGIN
  IF IFNULL(isClose, 0) THEN
    UPDATE WFTaskInstance t JOIN WFInstance w ON w.WFInstanceID = t.WFInstanceID
    SET t.WFTaskInstanceStatus = 8, t.EndDT = NOW()
    WHERE t.WFInstanceID = wfInsId AND t.WFTaskInstanceStatus IN (0, 7) AND w.WFInstanceStatus IN (0, 7);
    UPDATE WFInstance SET EndDT = NOW(), WFInstanceStatus = 8 WHERE WFInstanceID = wfInsId AND WFInstanceStatus IN (0, 7);
  END IF;
  UPDATE WFInstance SET IsClosed = IFNULL(isClose, 0) WHERE WFInstanceID = wfInsId;
END$$

-- Deletes a detail row of a form item group: the row (RowNum) of the form data p_ID, in the items of
-- the group; only in a form that P_User made (any form when no user is given) and not yet approved.
CREATE PROCEDURE P1DeleteFormDataDtl(IN p_FormItemGroupID VARCHAR(36), IN P_User VARCHAR(36), IN p_ID VARCHAR(36))
BEGIN
  DECLARE fid VARCHAR(36);
  DECLARE rn INT;
  SET fid = (SELECT d.FormInstanceID FROM FormData d WHERE d.FormDataID = p_ID),
    rn = (SELECT d.RowNum FROM FormData d WHERE d.FormDataID = p_ID);
  IF EXISTS (SELECT 1 FROM FormInstance f WHERE f.FormInstanceID = fid
             AND (f.IsCompleted OR (NULLIF(P_User, '') IS NOT NULL AND NOT (f.CreateUserID <=> P_User)))) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The form is approved or not the user''s';
  END IF;
  DELETE d FROM FormData d JOIN FormTemplateItem i ON i.FormTemplateItemID = d.FormTemplateItemID
  WHERE d.FormInstanceID = fid AND d.RowNum = rn AND i.FormItemGroupID = p_FormItemGroupID;
END$$

DELIMITER ;
