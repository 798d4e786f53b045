-- LORROVAN (001 RENREVANService): meeting, travel, abroad and entertainment applications; organisation and
-- duty reads; cost standards; accounts, assistant items and their settings; a form's temporary voucher.
-- An application is an approved workflow instance (WFInstanceStatus 1, 完成) whose template's code
-- (WFTemplate.WFTemplateCode) tells its kind: CCSQ a travel request (出差申请), ZBHYSQ a meeting that the
-- department hosts (主办会议申请, with its meeting fee), ZDSQ an entertainment (招待费申请), CGSQ a trip
-- abroad (出国申请). Its number is its form's FormInstanceCode; its other values are the values of its
-- form's items (FormData of RowNum 0, the item named by FormTemplateItem.ItemName). An application closed
-- by a closing form or CloseWorkFlow has WFInstance.IsClosed.

-- Cost standards of trips abroad (002 CostStandardEntity): the amount per country and cost type, in the
-- country's currency.
CREATE TABLE CostStandard (
  CostStandardID VARCHAR(36) NOT NULL PRIMARY KEY,
  CountryID VARCHAR(36), CostTypeID VARCHAR(36), CurrencyID VARCHAR(36), CurrencyName VARCHAR(50),
  CostStandard DECIMAL(18,2) NOT NULL DEFAULT 0,
  KEY (CountryID, CostTypeID)
);

-- Assistant items set for budget items and users (002 GroupAndUserAssistSet, XML element AssistSet): per
-- organisation and year, the item of each assistant sort (AsstSort, AsstItem) that a source takes;
-- DataFrom is the kind of source (a budget item sort, a user), BudgeItemID its id.
CREATE TABLE GroupAndUserAssistSet (
  AssistSetID VARCHAR(36) NOT NULL PRIMARY KEY,
  DataFrom VARCHAR(50), BudgeItemSortID VARCHAR(36), BudgeItemSortNO VARCHAR(50), BudgeItemSortName VARCHAR(200),
  BudgeItemID VARCHAR(36), BudgeItemNO VARCHAR(50), BudgeItemName VARCHAR(200), AsstSortID VARCHAR(36),
  AsstItemID VARCHAR(36), FiscalYear INT NOT NULL DEFAULT 0, OrgID VARCHAR(36), Description VARCHAR(500),
  ContrastSysNO VARCHAR(50), ContrastSysName VARCHAR(200),
  KEY (BudgeItemID, OrgID, FiscalYear)
);

-- The finance system's assistant sorts and items and the financial accounts come from db/140_auth_setup.sql;
-- the account titles and the organisations' accounting organisations from db/380_bpm_accounting.sql.

DELIMITER $$

-- The value of a form instance's item (main row) with that item name.
CREATE FUNCTION AppFormValue(p_FormInstanceID VARCHAR(36), p_ItemName VARCHAR(100)) RETURNS VARCHAR(2000) READS SQL DATA
  RETURN (SELECT d.DataValue FROM FormData d JOIN FormTemplateItem t ON t.FormTemplateItemID = d.FormTemplateItemID
          WHERE d.FormInstanceID = p_FormInstanceID AND t.ItemName = p_ItemName AND d.RowNum = 0 LIMIT 1)$$

-- A form value as an amount (0 when empty or not a number).
CREATE FUNCTION AppFormMoney(p_FormInstanceID VARCHAR(36), p_ItemName VARCHAR(100)) RETURNS DECIMAL(18,2) READS SQL DATA
  RETURN (SELECT IF(v REGEXP '^-?[0-9]+(\\.[0-9]+)?$', CAST(v AS DECIMAL(18,2)), 0)
          FROM (SELECT IFNULL(AppFormValue(p_FormInstanceID, p_ItemName), '') AS v) x)$$

-- Applications

-- An employee's travel requests (his users started them): number (DataValue) and name.
CREATE PROCEDURE P1GetTravelRequestCode(IN EmployeeID VARCHAR(36))
  SELECT f.FormInstanceCode AS DataValue, i.WFInstanceName
  FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID JOIN FormInstance f ON f.WFInstanceID = i.WFInstanceID
  JOIN CYUser u ON u.UserID = i.StartUserID
  WHERE t.WFTemplateCode = 'CCSQ' AND i.WFInstanceStatus = 1 AND u.EmployeeID = EmployeeID ORDER BY i.StartDT DESC$$

-- A department's meetings.
CREATE PROCEDURE P1GetMeetingAskRequest(IN DeptID VARCHAR(36))
  SELECT f.FormInstanceCode AS DataValue, i.WFInstanceName
  FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID JOIN FormInstance f ON f.WFInstanceID = i.WFInstanceID
  WHERE t.WFTemplateCode = 'ZBHYSQ' AND i.WFInstanceStatus = 1 AND i.StartDeptID = DeptID ORDER BY i.StartDT DESC$$

-- Every trip abroad.
CREATE PROCEDURE P1GetAbroadAskRequest()
  SELECT f.FormInstanceCode AS DataValue, i.WFInstanceName
  FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID JOIN FormInstance f ON f.WFInstanceID = i.WFInstanceID
  WHERE t.WFTemplateCode = 'CGSQ' AND i.WFInstanceStatus = 1 ORDER BY i.StartDT DESC$$

-- Every meeting with its form's values (items named as MeetingAsk's columns), the applicant's name and
-- date, and whether it is closed.
CREATE PROCEDURE P1GetZbhysqWF()
  SELECT f.FormInstanceCode AS BillNumber, AppFormValue(f.FormInstanceID, 'MeetingName') AS MeetingName,
    AppFormValue(f.FormInstanceID, 'MeetingType') AS MeetingType, AppFormValue(f.FormInstanceID, 'MeetingTypeName') AS MeetingTypeName,
    AppFormValue(f.FormInstanceID, 'MeetingContent') AS MeetingContent, AppFormValue(f.FormInstanceID, 'AcctNO') AS AcctNO,
    AppFormValue(f.FormInstanceID, 'AcctName') AS AcctName, AppFormMoney(f.FormInstanceID, 'AcctYsBln') AS AcctYsBln,
    AppFormMoney(f.FormInstanceID, 'AskFee') AS AskFee, AppFormMoney(f.FormInstanceID, 'AskBln') AS AskBln,
    i.IsClosed AS Closed, IFNULL(e.EmployeeName, u.UserName) AS AskMan, DATE_FORMAT(i.StartDT, '%Y-%m-%d') AS AskDate
  FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID JOIN FormInstance f ON f.WFInstanceID = i.WFInstanceID
  LEFT JOIN CYUser u ON u.UserID = i.StartUserID LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  WHERE t.WFTemplateCode = 'ZBHYSQ' AND i.WFInstanceStatus = 1 ORDER BY i.StartDT DESC$$

-- A department's open applications of a kind: number (DataValue), name, the instance and form, the fee asked.
CREATE PROCEDURE AppOpenApplications(IN p_Code VARCHAR(50), IN p_OrgID VARCHAR(36))
  SELECT f.FormInstanceCode AS DataValue, i.WFInstanceName, i.WFInstanceID, f.FormInstanceID,
    AppFormMoney(f.FormInstanceID, 'AskFee') AS AskFee, i.StartDT
  FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID JOIN FormInstance f ON f.WFInstanceID = i.WFInstanceID
  WHERE t.WFTemplateCode = p_Code AND i.WFInstanceStatus = 1 AND NOT i.IsClosed AND i.StartDeptID = p_OrgID
  ORDER BY i.StartDT DESC$$

CREATE PROCEDURE P1GetDataValueByUsage_1141_zhaodaifei(IN p_orgID VARCHAR(36))
  CALL AppOpenApplications('ZDSQ', p_orgID)$$

CREATE PROCEDURE P1GetDataValueByUsage_1141_huiyifei(IN p_orgID VARCHAR(36))
  CALL AppOpenApplications('ZBHYSQ', p_orgID)$$

-- The application's values for the items of the current form: per item of the current form's template,
-- the value of the application's item of the same name (main row).
CREATE PROCEDURE P1GetDataValueByMapping(IN p_FormInstanceID VARCHAR(36), IN p_MappingFormInstanceID VARCHAR(36))
  SELECT t.FormTemplateItemID, t.ItemName, t.DisplayName, d.DataValue, d.DataName
  FROM FormInstance f JOIN FormTemplateItem t ON t.FormTemplateID = f.FormTemplateID
  JOIN FormInstance m ON m.FormInstanceID = p_MappingFormInstanceID
  JOIN FormTemplateItem mt ON mt.FormTemplateID = m.FormTemplateID AND mt.ItemName = t.ItemName
  JOIN FormData d ON d.FormInstanceID = m.FormInstanceID AND d.FormTemplateItemID = mt.FormTemplateItemID AND d.RowNum = 0
  WHERE f.FormInstanceID = p_FormInstanceID ORDER BY t.ListOrder$$

-- Cost standards of a country and cost type (an empty one: all).
CREATE PROCEDURE P1CostStandardGet(IN p_CountryID VARCHAR(36), IN p_CostTypeID VARCHAR(36))
  SELECT c.CurrencyID, c.CurrencyName, c.CostStandard FROM CostStandard c
  WHERE (IFNULL(p_CountryID, '') = '' OR c.CountryID = p_CountryID) AND (IFNULL(p_CostTypeID, '') = '' OR c.CostTypeID = p_CostTypeID)
  ORDER BY c.CurrencyID$$

-- Organisation and duty reads

-- The employees holding a duty of that name in the user's legal organisation (everywhere when no user is
-- given), where they hold it.
CREATE PROCEDURE P1GetEmployeeByDutyID(IN dutyName VARCHAR(100), IN UserID VARCHAR(36))
  SELECT d.DutyName, o.OrgName, e.EmployeeName, e.PhoneCode, e.EMail
  FROM CYUserDuty ud JOIN CYDuty d ON d.DutyID = ud.DutyID JOIN CYUser u ON u.UserID = ud.UserID
  JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = ud.OrgID
  WHERE (IFNULL(dutyName, '') = '' OR d.DutyName = dutyName)
    AND (IFNULL(UserID, '') = '' OR CYLegalOrgID(ud.OrgID) IN (SELECT CYLegalOrgID(x.OrgID) FROM CYUserDuty x WHERE x.UserID = UserID
      UNION SELECT CYLegalOrgID(xe.OrgID) FROM CYUser xu JOIN CYEmployee xe ON xe.EmployeeID = xu.EmployeeID WHERE xu.UserID = UserID))
  ORDER BY o.LevelCode, e.ListOrder, e.EmployeeName$$

-- An org's full name: the names from its legal organisation down to it (its own name when it has none;
-- NULL for an unknown org).
CREATE PROCEDURE P1OrgFullNameGet(IN OrgID VARCHAR(36))
  SELECT GROUP_CONCAT(a.OrgName ORDER BY a.LevelCode SEPARATOR '') AS OrgFullName
  FROM CYOrg o JOIN CYOrg a ON a.OrgID = o.OrgID OR o.LevelCode LIKE CONCAT(a.LevelCode, '%')
  LEFT JOIN CYOrg b ON b.OrgID = CYLegalOrgID(o.OrgID)
  WHERE o.OrgID = OrgID AND (b.OrgID IS NULL AND a.OrgID = o.OrgID OR a.LevelCode LIKE CONCAT(b.LevelCode, '%'))$$

-- Accounts, assistant items, their settings and a form's temporary voucher

-- Makes the form instance's temporary voucher as P1CreateTmpVch (db/380_bpm_accounting.sql) does, with
-- the user as its preparer and the voucher date given; merged, the entries of one account and direction
-- become one (the first, with their sums).
CREATE PROCEDURE P1FormTmpVchCreate(IN FormInstanceID VARCHAR(36), IN IsMerge TINYINT(1), IN UserID VARCHAR(36), IN VchDate DATETIME)
BEGIN
  DECLARE formID VARCHAR(36) DEFAULT FormInstanceID;
  DECLARE vchID VARCHAR(36);
  DECLARE preparer VARCHAR(100);
  SELECT IFNULL(e.EmployeeName, u.UserName) INTO preparer FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  WHERE u.UserID = UserID;
  CALL P1CreateTmpVch(NULL, formID, preparer);
  SELECT c.VchID INTO vchID FROM Certificate c WHERE c.FormInstanceID = formID AND c.VchNO IS NULL LIMIT 1;
  UPDATE Certificate c SET c.VchDate = IFNULL(VchDate, c.VchDate), c.PreparerID = UserID WHERE c.VchID = vchID;
  IF IsMerge THEN
    UPDATE Journalizing j JOIN (SELECT k.Direction, IFNULL(k.AcctID, k.FinancialAccountNO) AS Acct, MIN(k.ListOrder) AS ListOrder,
        SUM(k.ODMoney) AS ODMoney, SUM(k.OCMoney) AS OCMoney FROM Journalizing k WHERE k.VchID = vchID
        GROUP BY k.Direction, IFNULL(k.AcctID, k.FinancialAccountNO)) g
      ON j.Direction <=> g.Direction AND IFNULL(j.AcctID, j.FinancialAccountNO) <=> g.Acct AND j.ListOrder = g.ListOrder
    SET j.ODMoney = g.ODMoney, j.OCMoney = g.OCMoney WHERE j.VchID = vchID;
    DELETE FROM AsstEntry WHERE VchEntryID IN (SELECT j.VchEntryID FROM Journalizing j WHERE j.VchID = vchID
      AND EXISTS (SELECT 1 FROM Journalizing k WHERE k.VchID = vchID AND k.Direction <=> j.Direction
        AND IFNULL(k.AcctID, k.FinancialAccountNO) <=> IFNULL(j.AcctID, j.FinancialAccountNO) AND k.ListOrder < j.ListOrder));
    DELETE FROM Journalizing WHERE Journalizing.VchID = vchID
      AND EXISTS (SELECT 1 FROM Journalizing k WHERE k.VchID = vchID AND k.Direction <=> Journalizing.Direction
        AND IFNULL(k.AcctID, k.FinancialAccountNO) <=> IFNULL(Journalizing.AcctID, Journalizing.FinancialAccountNO)
        AND k.ListOrder < Journalizing.ListOrder);
  END IF;
END$$

-- The account titles of an accounting organisation (or of the one an organisation is mapped to) and year
-- whose codes are in the comma list (all when it is empty).
CREATE PROCEDURE P1VchAcctGet(IN AcctCodes TEXT, IN AccOrgID VARCHAR(36), IN FiscalYear INT)
  SELECT a.AcctNO AS AcctCode, a.AcctName, a.AcctFullName, a.AcctID, CONCAT(a.AcctNO, ' ', a.AcctName) AS AcctCodeName, a.PID, a.IsLowest
  FROM AccountTitle a
  WHERE (a.OrgnID = AccOrgID OR a.OrgnID = (SELECT m.AccOrgID FROM OrgAccOrgMap m WHERE m.OrgID = AccOrgID))
    AND (FiscalYear IS NULL OR a.FiscalYear = FiscalYear)
    AND (IFNULL(AcctCodes, '') = '' OR FIND_IN_SET(a.AcctNO, REPLACE(AcctCodes, ' ', '')))
  ORDER BY a.AcctNO$$

-- One level (under PID; the top accounts when it is empty) of the financial accounts of the year, of the
-- org (or of the orgs where the user holds duties and their legal organisations when no org is given),
-- those of the user's orgs only when a user is given.
CREATE PROCEDURE P1OrgAcctTreeGet(IN Year VARCHAR(10), IN UserID VARCHAR(36), IN OrgID VARCHAR(36), IN PID VARCHAR(36))
  SELECT f.FinancialAccountID, f.FinancialAccountNO, f.FinancialAccountName, f.PID, f.IsLowest
  FROM FinancialAccount f
  WHERE (IFNULL(Year, '') = '' OR f.FiscalYear = Year) AND IFNULL(f.PID, '') = IFNULL(PID, '')
    AND (IFNULL(OrgID, '') = '' OR f.OrgID = OrgID)
    AND (IFNULL(UserID, '') = '' OR f.OrgID IN (SELECT d.OrgID FROM CYUserDuty d WHERE d.UserID = UserID
         UNION SELECT CYLegalOrgID(d.OrgID) FROM CYUserDuty d WHERE d.UserID = UserID))
  ORDER BY f.FinancialAccountNO$$

-- One level (under PID; the top items when it is empty) of the assistant items of the sort numbered
-- AsstSortNO, of the organisation and year.
CREATE PROCEDURE P1GetCY02AsstItemNew(IN FiscalYear INT, IN BPMOrgID VARCHAR(36), IN PID VARCHAR(36), IN AsstSortNO VARCHAR(50))
  SELECT i.AsstItemID, i.AsstItemNO, i.AsstItemName, i.PID, i.IsLowest, i.LevelCode, s.AsstSortID, s.AsstSortNO, s.AsstSortName
  FROM AsstItem i JOIN AsstSort s ON s.AsstSortID = i.AsstSortID
  WHERE s.AsstSortNO = AsstSortNO AND (FiscalYear IS NULL OR i.FiscalYear = FiscalYear)
    AND (IFNULL(BPMOrgID, '') = '' OR i.OrgID = BPMOrgID) AND IFNULL(i.PID, '') = IFNULL(PID, '')
  ORDER BY i.ListOrder, i.AsstItemNO$$

-- The assistant items set for a source (BudgeItemID DataValue; all sources when empty), org and year.
CREATE PROCEDURE P1AssistSetGet(IN DataValue VARCHAR(36), IN OrgID VARCHAR(36), IN FiscalYear INT)
  SELECT a.AssistSetID, a.DataFrom, a.BudgeItemSortID, a.BudgeItemSortNO, a.BudgeItemSortName, a.BudgeItemID, a.BudgeItemNO,
    a.BudgeItemName, a.AsstSortID, s.AsstSortNO, s.AsstSortName, IFNULL(s.AsstSortListOrder, 0) AS AsstSortListOrder,
    a.AsstItemID, i.AsstItemNO, i.AsstItemName, a.FiscalYear, a.OrgID, a.Description, a.ContrastSysNO, a.ContrastSysName
  FROM GroupAndUserAssistSet a LEFT JOIN AsstSort s ON s.AsstSortID = a.AsstSortID LEFT JOIN AsstItem i ON i.AsstItemID = a.AsstItemID
  WHERE (IFNULL(DataValue, '') = '' OR a.BudgeItemID = DataValue) AND (IFNULL(OrgID, '') = '' OR a.OrgID = OrgID)
    AND (FiscalYear IS NULL OR a.FiscalYear = FiscalYear)
  ORDER BY a.BudgeItemNO, AsstSortListOrder$$

-- Every assistant sort of the org and year, with the item set in it for the source DataValue of the kind
-- DataType (AssistSetID and the item empty where none is set).
CREATE PROCEDURE P2CY02AsstItemGet(IN DataType VARCHAR(50), IN Year INT, IN OrgID VARCHAR(36), IN DataValue VARCHAR(36))
  SELECT a.AssistSetID, IFNULL(a.DataFrom, DataType) AS DataFrom, a.BudgeItemSortID, a.BudgeItemSortNO, a.BudgeItemSortName,
    IFNULL(a.BudgeItemID, DataValue) AS BudgeItemID, a.BudgeItemNO, a.BudgeItemName, s.AsstSortID, s.AsstSortNO, s.AsstSortName,
    s.AsstSortListOrder, a.AsstItemID, i.AsstItemNO, i.AsstItemName, IFNULL(s.FiscalYear, Year) AS FiscalYear,
    IFNULL(s.OrgID, OrgID) AS OrgID, a.Description, a.ContrastSysNO, a.ContrastSysName
  FROM AsstSort s
  LEFT JOIN GroupAndUserAssistSet a ON a.AsstSortID = s.AsstSortID AND a.BudgeItemID = DataValue AND a.FiscalYear = Year
    AND a.OrgID <=> OrgID AND (IFNULL(DataType, '') = '' OR a.DataFrom = DataType)
  LEFT JOIN AsstItem i ON i.AsstItemID = a.AsstItemID
  WHERE (Year IS NULL OR s.FiscalYear IS NULL OR s.FiscalYear = Year) AND (IFNULL(OrgID, '') = '' OR s.OrgID IS NULL OR s.OrgID = OrgID)
  ORDER BY s.AsstSortListOrder, s.AsstSortNO$$

-- Saves the <AssistSet> items of the XML: a known AssistSetID is changed, a new one added (a missing id
-- gets a new one); an item without an AsstItemID removes the setting.
CREATE PROCEDURE P1AssistSetUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/AssistSet)') DO
    SET e = CONCAT('/root/AssistSet[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/AssistSetID')), CONCAT(UUID()));
    IF WFXmlValue(x, CONCAT(e, '/AsstItemID')) IS NULL THEN
      DELETE FROM GroupAndUserAssistSet WHERE AssistSetID = id;
    ELSE
      REPLACE INTO GroupAndUserAssistSet (AssistSetID, DataFrom, BudgeItemSortID, BudgeItemSortNO, BudgeItemSortName, BudgeItemID,
        BudgeItemNO, BudgeItemName, AsstSortID, AsstItemID, FiscalYear, OrgID, Description, ContrastSysNO, ContrastSysName)
      VALUES (id, WFXmlValue(x, CONCAT(e, '/DataFrom')), WFXmlValue(x, CONCAT(e, '/BudgeItemSortID')),
        WFXmlValue(x, CONCAT(e, '/BudgeItemSortNO')), WFXmlValue(x, CONCAT(e, '/BudgeItemSortName')), WFXmlValue(x, CONCAT(e, '/BudgeItemID')),
        WFXmlValue(x, CONCAT(e, '/BudgeItemNO')), WFXmlValue(x, CONCAT(e, '/BudgeItemName')), WFXmlValue(x, CONCAT(e, '/AsstSortID')),
        WFXmlValue(x, CONCAT(e, '/AsstItemID')), IFNULL(WFXmlValue(x, CONCAT(e, '/FiscalYear')), 0), WFXmlValue(x, CONCAT(e, '/OrgID')),
        WFXmlValue(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/ContrastSysNO')), WFXmlValue(x, CONCAT(e, '/ContrastSysName')));
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

DELIMITER ;
