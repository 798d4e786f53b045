-- BPM instances (009 BPMObjectManager): instance lists, the to-do and done lists, approval history,
-- countersign outcome, child flows, administration, the work calendar and time-outs. The instances
-- and tasks are those of db/200 that the engine writes.

-- A child flow started from a step of its parent (012 SubWFInstance: SubWFInstanceID is the child
-- instance, WFInstanceID the parent).
CREATE TABLE SubWFInstance (
  SubWFInstanceID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFInstanceID VARCHAR(36), IsCallBack TINYINT(1) NOT NULL DEFAULT 0, CallBackTag VARCHAR(200),
  Description VARCHAR(500),
  KEY (WFInstanceID)
);

-- The work calendar: the days that UpdateHolidays marks as working days or holidays for an
-- organisation ('' for all). A day without a row of its organisation or of '' is a working day
-- from Monday to Friday.
CREATE TABLE WorkCalendar (
  OrgID VARCHAR(36) NOT NULL DEFAULT '', CalendarDate DATE NOT NULL, IsWorkDay TINYINT(1) NOT NULL,
  PRIMARY KEY (OrgID, CalendarDate)
);

-- A task with the names of its instance, business type and starter, and its step's flags
-- (012 WFTaskInstanceExt).
CREATE VIEW WFTaskInstanceExtView AS
  SELECT k.WFTaskInstanceID, k.PWFTaskInstanceID, k.PreWFTaskInstanceID, k.WFTaskInstanceName, k.WFTaskInstanceStatus,
         t.WFBisTypeID, b.WFBisTypeName, k.WFTaskInstanceType, k.WFInstanceID, i.WFInstanceName, su.UserName,
         k.StartDT, k.EndDT, i.ExpirationDT, k.SuccessMsg AS WFTaskOptionValue, k.Operator, k.OperatorID, i.ExpirationInt,
         IFNULL(tt.IsJumpSelf, 0) AS IsJumpSelf, IFNULL(tt.IsDynamicNext, 0) AS IsDynamicNext, IFNULL(tt.IsDynamicSign, 0) AS IsDynamicSign,
         k.IsSendSMS, k.IsSendOAMsg, k.BookMark, k.Description, k.ApprovalOpinion, k.UserID, k.OrgID, k.DutyID, se.EmployeeName,
         i.Priority, i.WFTemplateID, i.StartUserID, i.StartDeptID, i.WFInstanceStatus, k.WFTaskTemplateID, tt.WFTaskTemplateName
  FROM WFTaskInstance k JOIN WFInstance i ON i.WFInstanceID = k.WFInstanceID
  LEFT JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID LEFT JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID
  LEFT JOIN WFTaskTemplate tt ON tt.WFTaskTemplateID = k.WFTaskTemplateID
  LEFT JOIN CYUser su ON su.UserID = i.StartUserID LEFT JOIN CYEmployee se ON se.EmployeeID = su.EmployeeID;

-- An instance with its starter's organisation and name and its business type (012 WFInstance).
CREATE VIEW WFInstanceView AS
  SELECT i.*, o.OrgName, se.EmployeeName, t.WFBisTypeID, b.WFBisTypeName
  FROM WFInstance i LEFT JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID
  LEFT JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID LEFT JOIN CYOrg o ON o.OrgID = i.StartDeptID
  LEFT JOIN CYUser su ON su.UserID = i.StartUserID LEFT JOIN CYEmployee se ON se.EmployeeID = su.EmployeeID;

DELIMITER $$

-- Whether a task is addressed to the user: to the user by id, or (no user named) to an
-- organisation and duty that the user holds; an org or duty given narrows to it.
CREATE FUNCTION WFTaskForUser(k_UserID VARCHAR(36), k_OrgID VARCHAR(36), k_DutyID VARCHAR(36),
  p_UserID VARCHAR(36), p_OrgID VARCHAR(36), p_DutyID VARCHAR(36)) RETURNS TINYINT(1) READS SQL DATA
  RETURN (IFNULL(p_OrgID, '') = '' OR k_OrgID = p_OrgID) AND (IFNULL(p_DutyID, '') = '' OR k_DutyID = p_DutyID)
    AND (k_UserID = p_UserID OR (IFNULL(k_UserID, '') = '' AND EXISTS (SELECT 1 FROM CYUserDuty d
      WHERE d.UserID = p_UserID AND d.OrgID = k_OrgID AND d.DutyID = k_DutyID)))$$

-- Whether a text holds the key words (empty key words: every text).
CREATE FUNCTION WFHasKeyWords(txt TEXT, p_KeyWords VARCHAR(200)) RETURNS TINYINT(1) DETERMINISTIC
  RETURN IFNULL(p_KeyWords, '') = '' OR INSTR(IFNULL(txt, ''), p_KeyWords) > 0$$

-- One page of the rows in the temporary table WFPage, ordered by a column of p_View (the view
-- those rows come from; another name orders by p_Default), ascending when p_Asc; page numbers
-- start at 1, a page size of 0 or less gives every row.
CREATE PROCEDURE WFPageSelect(IN p_View VARCHAR(64), IN p_OrderField VARCHAR(64), IN p_Default VARCHAR(64),
  IN p_Asc TINYINT(1), IN p_PageIndex INT, IN p_PageSize INT)
BEGIN
  DECLARE f VARCHAR(64) DEFAULT p_Default;
  SELECT COLUMN_NAME INTO f FROM information_schema.COLUMNS
  WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = p_View AND COLUMN_NAME = TRIM(p_OrderField) LIMIT 1;
  SET @wfPageSize = IF(IFNULL(p_PageSize, 0) <= 0, 2147483647, p_PageSize);
  SET @wfPageOffset = (GREATEST(IFNULL(p_PageIndex, 1), 1) - 1) * IF(IFNULL(p_PageSize, 0) <= 0, 0, p_PageSize);
  SET @wfPageSql = CONCAT('SELECT * FROM WFPage ORDER BY `', f, '` ', IF(IFNULL(p_Asc, 1), 'ASC', 'DESC'), ', 1 LIMIT ? OFFSET ?');
  PREPARE wfPage FROM @wfPageSql;
  EXECUTE wfPage USING @wfPageSize, @wfPageOffset;
  DEALLOCATE PREPARE wfPage;
END$$

-- Instances

-- The instances the user started (all when no user is given), newest first.
CREATE PROCEDURE P1GetWFInstance(IN p_UserID VARCHAR(36))
  SELECT * FROM WFInstanceView WHERE IFNULL(p_UserID, '') = '' OR StartUserID = p_UserID
  ORDER BY StartDT DESC$$

-- The instances the user started, paged; p_strWhere holds key words of the instance or business
-- type name (not SQL), p_OrderType is PagingClass.Descending.
CREATE PROCEDURE P1GetWFInstancePage(IN p_UserID VARCHAR(36), IN p_PageIndex INT, IN p_PageSize INT,
  IN p_OrderField VARCHAR(64), IN p_OrderType TINYINT(1), IN p_strWhere VARCHAR(200), INOUT p_RecTotal INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE WFPage AS
    SELECT * FROM WFInstanceView WHERE (IFNULL(p_UserID, '') = '' OR StartUserID = p_UserID)
      AND WFHasKeyWords(CONCAT_WS(' ', WFInstanceName, WFBisTypeName), p_strWhere);
  SELECT COUNT(*) INTO p_RecTotal FROM WFPage;
  CALL WFPageSelect('WFInstanceView', p_OrderField, 'StartDT', NOT IFNULL(p_OrderType, 0), p_PageIndex, p_PageSize);
  DROP TEMPORARY TABLE WFPage;
END$$

-- The instances the user started, filtered and paged (p_OrderType true: ascending);
-- p_WFInstanceStatus an EnumWFStatus number; dates on the instance's start.
CREATE PROCEDURE P1WFInstanceInitiatedGet(IN p_UserID VARCHAR(36), IN p_OrgID VARCHAR(36), IN p_WFBisTypeID VARCHAR(36),
  IN p_DutyID VARCHAR(36), IN p_WFInstanceStatus INT, IN p_StartDT DATETIME, IN p_EndDT DATETIME, IN p_strKeyWords VARCHAR(200),
  IN p_PageIndex INT, IN p_PageSize INT, IN p_OrderField VARCHAR(64), IN p_OrderType TINYINT(1), OUT p_RecTotal INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE WFPage AS
    SELECT * FROM WFInstanceView WHERE StartUserID = p_UserID
      AND (IFNULL(p_OrgID, '') = '' OR StartDeptID = p_OrgID) AND (IFNULL(p_DutyID, '') = '' OR StartDutyID = p_DutyID)
      AND (IFNULL(p_WFBisTypeID, '') = '' OR WFBisTypeID = p_WFBisTypeID)
      AND (p_WFInstanceStatus IS NULL OR WFInstanceStatus = p_WFInstanceStatus)
      AND (p_StartDT IS NULL OR StartDT >= p_StartDT) AND (p_EndDT IS NULL OR StartDT <= p_EndDT)
      AND WFHasKeyWords(CONCAT_WS(' ', WFInstanceName, WFBisTypeName), p_strKeyWords);
  SELECT COUNT(*) INTO p_RecTotal FROM WFPage;
  CALL WFPageSelect('WFInstanceView', p_OrderField, 'StartDT', p_OrderType, p_PageIndex, p_PageSize);
  DROP TEMPORARY TABLE WFPage;
END$$

-- The administrator's list: instances whose name holds the text, running (p_WFType true: not
-- completed, cancelled or closed) or ended.
CREATE PROCEDURE P1GetWFInstancePageByMaintain(IN p_WFInstanceName VARCHAR(500), IN p_WFType TINYINT(1))
  SELECT * FROM WFInstanceView WHERE WFHasKeyWords(WFInstanceName, p_WFInstanceName)
    AND (WFInstanceStatus NOT IN (1, 2, 8)) = IFNULL(p_WFType, 1)
  ORDER BY StartDT DESC$$

-- The test instances (IsTestData).
CREATE PROCEDURE sp_TestTaskInstance()
  SELECT * FROM WFInstanceView WHERE IsTestData = 1 ORDER BY StartDT DESC$$

-- Instances go with their tasks, forms, events and child flow records.
CREATE PROCEDURE P1DeleteWFInstance(IN p_WFInstanceIDs TEXT)
BEGIN
  DELETE d FROM FormData d JOIN FormInstance f ON f.FormInstanceID = d.FormInstanceID WHERE FIND_IN_SET(f.WFInstanceID, p_WFInstanceIDs);
  DELETE FROM FormInstance WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  DELETE FROM WFTaskInstanceEvent WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  DELETE FROM ExtendedTaskEvent WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  DELETE FROM WFInstanceEvent WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  DELETE FROM WFTaskInstance WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  DELETE FROM SubWFInstance WHERE FIND_IN_SET(SubWFInstanceID, p_WFInstanceIDs) OR FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  DELETE FROM WFInstance WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
END$$

-- A child flow: its record, and the child instance marked as the parent's sub-instance.
CREATE PROCEDURE P1AddSubWFInstance(IN p_xmlSubWFInstance LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlSubWFInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/SubWFInstance)') DO
    SET e = CONCAT('/root/SubWFInstance[', i, ']');
    INSERT INTO SubWFInstance (SubWFInstanceID, WFInstanceID, IsCallBack, CallBackTag, Description)
    VALUES (WFXmlValue(x, CONCAT(e, '/SubWFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      (WFXmlValue(x, CONCAT(e, '/IsCallBack')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/CallBackTag')),
      WFXmlValue(x, CONCAT(e, '/Description')));
    UPDATE WFInstance SET IsSubWFInstance = 1, PWFInstanceID = WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      IsCallBack = (WFXmlValue(x, CONCAT(e, '/IsCallBack')) = 'true'),
      CallBackTag = IFNULL(WFXmlValue(x, CONCAT(e, '/CallBackTag')), CallBackTag)
    WHERE WFInstanceID = WFXmlValue(x, CONCAT(e, '/SubWFInstanceID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Around a task: CurrentCount, the waiting tasks beside it under the same parent task (itself
-- included); ChildCount, the waiting tasks under it (added signers, countersigns).
CREATE PROCEDURE P1GetCurrentAndChildWFTaskCount(IN WFTaskInstanceID VARCHAR(36), IN ParentWFTaskInstanceID VARCHAR(36),
  OUT CurrentCount INT, OUT ChildCount INT)
BEGIN
  SELECT COUNT(*) INTO CurrentCount FROM WFTaskInstance k
  WHERE k.WFTaskInstanceStatus = 0 AND k.WFInstanceID = (SELECT c.WFInstanceID FROM WFTaskInstance c WHERE c.WFTaskInstanceID = WFTaskInstanceID)
    AND IFNULL(k.PWFTaskInstanceID, '') = IFNULL(ParentWFTaskInstanceID, '');
  SELECT COUNT(*) INTO ChildCount FROM WFTaskInstance k WHERE k.WFTaskInstanceStatus = 0 AND k.PWFTaskInstanceID = WFTaskInstanceID;
END$$

-- The instances of a template still in progress (等待).
CREATE PROCEDURE P1WFInstanceInUseCountGet(IN WFTemplateID VARCHAR(36), OUT Counts INT)
  SELECT COUNT(*) INTO Counts FROM WFInstance i WHERE i.WFTemplateID = WFTemplateID AND i.WFInstanceStatus = 0$$

-- The administrator sets the status of instances; the command (its reason) is kept as an event
-- of each instance.
CREATE PROCEDURE P1RemainUpdateWFInstanceStatus(IN p_WFInstanceIDs TEXT, IN p_NStatus INT, IN p_cmd VARCHAR(500))
BEGIN
  INSERT INTO WFInstanceEvent (WFInstanceEventID, WFInstanceID, RecordNumber, EventState, TraceLevel, Reason, CreateDT)
  SELECT UUID(), WFInstanceID, 0, CONCAT('Status ', WFInstanceStatus, '->', p_NStatus), 0, p_cmd, NOW()
  FROM WFInstance WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
  UPDATE WFInstance SET WFInstanceStatus = p_NStatus,
    EndDT = IF(p_NStatus IN (1, 2, 8), IFNULL(EndDT, NOW()), EndDT)
  WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs);
END$$

-- The administrator removes the open (waiting or paused) tasks of instances; handled ones stay.
CREATE PROCEDURE P1RemainWFTaskInstanceByID(IN p_WFInstanceIDs TEXT)
  DELETE FROM WFTaskInstance WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs) AND WFTaskInstanceStatus IN (0, 4)$$

-- Sends a waiting task back: it is closed (退回), and the task before it (its PreWFTaskInstanceID,
-- else the instance's last handled task) waits again.
CREATE PROCEDURE P1GetBackWFTaskInstanceByID(IN p_WFTaskInstanceID VARCHAR(36))
BEGIN
  DECLARE v_Instance, v_Pre VARCHAR(36);
  SELECT WFInstanceID, PreWFTaskInstanceID INTO v_Instance, v_Pre FROM WFTaskInstance
  WHERE WFTaskInstanceID = p_WFTaskInstanceID AND WFTaskInstanceStatus = 0;
  IF v_Instance IS NOT NULL THEN
    IF NOT EXISTS (SELECT 1 FROM WFTaskInstance WHERE WFTaskInstanceID = v_Pre AND WFInstanceID = v_Instance AND WFTaskInstanceStatus = 1) THEN
      SELECT WFTaskInstanceID INTO v_Pre FROM WFTaskInstance
      WHERE WFInstanceID = v_Instance AND WFTaskInstanceStatus = 1 AND WFTaskInstanceID <> p_WFTaskInstanceID
      ORDER BY EndDT DESC LIMIT 1;
    END IF;
    UPDATE WFTaskInstance SET WFTaskInstanceStatus = 8, EndDT = NOW(), SuccessMsg = '退回' WHERE WFTaskInstanceID = p_WFTaskInstanceID;
    UPDATE WFTaskInstance SET WFTaskInstanceStatus = 0, EndDT = NULL WHERE WFTaskInstanceID = v_Pre;
  END IF;
END$$

-- Tasks

-- The waiting tasks addressed to the user.
CREATE PROCEDURE P1GetWFTaskInstance(IN p_UserID VARCHAR(36))
  SELECT k.* FROM WFTaskInstance k
  WHERE k.WFTaskInstanceStatus = 0 AND WFTaskForUser(k.UserID, k.OrgID, k.DutyID, p_UserID, NULL, NULL)
  ORDER BY k.StartDT$$

CREATE PROCEDURE P1GetWFTaskInstanceExt(IN p_UserID VARCHAR(36))
  SELECT * FROM WFTaskInstanceExtView v
  WHERE v.WFTaskInstanceStatus = 0 AND WFTaskForUser(v.UserID, v.OrgID, v.DutyID, p_UserID, NULL, NULL)
  ORDER BY v.StartDT$$

-- The to-do list paged as 015 documents it: p_PageSize the page number, p_PageRow the rows per
-- page; p_strWhere (and p_strKeyWords) key words of the instance, task, business type or starter.
CREATE PROCEDURE P1GetWFTaskInstanceExtPageByKeyWords(IN p_UserID VARCHAR(36), IN p_PageSize INT, IN p_PageRow INT,
  IN p_OrderField VARCHAR(64), IN p_OrderType TINYINT(1), IN p_strWhere VARCHAR(200), IN p_strKeyWords VARCHAR(200), OUT p_RecTotal INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE WFPage AS
    SELECT * FROM WFTaskInstanceExtView v
    WHERE v.WFTaskInstanceStatus = 0 AND WFTaskForUser(v.UserID, v.OrgID, v.DutyID, p_UserID, NULL, NULL)
      AND WFHasKeyWords(CONCAT_WS(' ', v.WFInstanceName, v.WFTaskInstanceName, v.WFBisTypeName, v.EmployeeName, v.UserName), p_strWhere)
      AND WFHasKeyWords(CONCAT_WS(' ', v.WFInstanceName, v.WFTaskInstanceName, v.WFBisTypeName, v.EmployeeName, v.UserName), p_strKeyWords);
  SELECT COUNT(*) INTO p_RecTotal FROM WFPage;
  CALL WFPageSelect('WFTaskInstanceExtView', p_OrderField, 'StartDT', p_OrderType, p_PageSize, p_PageRow);
  DROP TEMPORARY TABLE WFPage;
END$$

CREATE PROCEDURE P1GetWFTaskInstanceExtPage(IN p_UserID VARCHAR(36), IN p_PageSize INT, IN p_PageRow INT,
  IN p_OrderField VARCHAR(64), IN p_OrderType TINYINT(1), IN p_strWhere VARCHAR(200), OUT p_RecTotal INT)
  CALL P1GetWFTaskInstanceExtPageByKeyWords(p_UserID, p_PageSize, p_PageRow, p_OrderField, p_OrderType, p_strWhere, NULL, p_RecTotal)$$

-- The to-do list: waiting tasks addressed to the user (in the org and duty when given), filtered
-- by business type, the starter's organisation, the task's start and key words; paged
-- (p_OrderType true: ascending).
CREATE PROCEDURE P1WFTaskInstanceTodoGet(IN p_UserID VARCHAR(36), IN p_OrgID VARCHAR(36), IN p_WFBisTypeID VARCHAR(36),
  IN p_DutyID VARCHAR(36), IN p_StartOrgID VARCHAR(36), IN p_StartDT DATETIME, IN p_EndDT DATETIME, IN p_strKeyWords VARCHAR(200),
  IN p_PageIndex INT, IN p_PageSize INT, IN p_OrderField VARCHAR(64), IN p_OrderType TINYINT(1), OUT p_RecTotal INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE WFPage AS
    SELECT * FROM WFTaskInstanceExtView v
    WHERE v.WFTaskInstanceStatus = 0 AND WFTaskForUser(v.UserID, v.OrgID, v.DutyID, p_UserID, p_OrgID, p_DutyID)
      AND (IFNULL(p_WFBisTypeID, '') = '' OR v.WFBisTypeID = p_WFBisTypeID)
      AND (IFNULL(p_StartOrgID, '') = '' OR v.StartDeptID = p_StartOrgID)
      AND (p_StartDT IS NULL OR v.StartDT >= p_StartDT) AND (p_EndDT IS NULL OR v.StartDT <= p_EndDT)
      AND WFHasKeyWords(CONCAT_WS(' ', v.WFInstanceName, v.WFTaskInstanceName, v.WFBisTypeName, v.EmployeeName, v.UserName), p_strKeyWords);
  SELECT COUNT(*) INTO p_RecTotal FROM WFPage;
  CALL WFPageSelect('WFTaskInstanceExtView', p_OrderField, 'StartDT', p_OrderType, p_PageIndex, p_PageSize);
  DROP TEMPORARY TABLE WFPage;
END$$

-- The done list: tasks the user completed (as operator, or as the addressee when no operator is
-- kept), in the org and duty when given; dates on the task's end.
CREATE PROCEDURE P1WFTaskInstanceHandledGet(IN p_UserID VARCHAR(36), IN p_OrgID VARCHAR(36), IN p_WFBisTypeID VARCHAR(36),
  IN p_DutyID VARCHAR(36), IN p_StartOrgID VARCHAR(36), IN p_StartDT DATETIME, IN p_EndDT DATETIME, IN p_strKeyWords VARCHAR(200),
  IN p_PageIndex INT, IN p_PageSize INT, IN p_OrderField VARCHAR(64), IN p_OrderType TINYINT(1), OUT p_RecTotal INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE WFPage AS
    SELECT * FROM WFTaskInstanceExtView v
    WHERE v.WFTaskInstanceStatus = 1 AND IFNULL(NULLIF(v.OperatorID, ''), v.UserID) = p_UserID
      AND (IFNULL(p_OrgID, '') = '' OR v.OrgID = p_OrgID) AND (IFNULL(p_DutyID, '') = '' OR v.DutyID = p_DutyID)
      AND (IFNULL(p_WFBisTypeID, '') = '' OR v.WFBisTypeID = p_WFBisTypeID)
      AND (IFNULL(p_StartOrgID, '') = '' OR v.StartDeptID = p_StartOrgID)
      AND (p_StartDT IS NULL OR v.EndDT >= p_StartDT) AND (p_EndDT IS NULL OR v.EndDT <= p_EndDT)
      AND WFHasKeyWords(CONCAT_WS(' ', v.WFInstanceName, v.WFTaskInstanceName, v.WFBisTypeName, v.EmployeeName, v.UserName), p_strKeyWords);
  SELECT COUNT(*) INTO p_RecTotal FROM WFPage;
  CALL WFPageSelect('WFTaskInstanceExtView', p_OrderField, 'EndDT', p_OrderType, p_PageIndex, p_PageSize);
  DROP TEMPORARY TABLE WFPage;
END$$

-- A task to handle, with its instance, step and starter.
CREATE PROCEDURE P1WFTaskInstanceInfoGet(IN WFTaskInstanceID VARCHAR(36))
  SELECT v.*, i.WFInstanceCode, i.StartDeptID, i.StartDutyID, o.OrgName AS StartOrgName
  FROM WFTaskInstanceExtView v JOIN WFInstance i ON i.WFInstanceID = v.WFInstanceID LEFT JOIN CYOrg o ON o.OrgID = i.StartDeptID
  WHERE v.WFTaskInstanceID = WFTaskInstanceID$$

-- A task takes the status; it ends unless it waits again.
CREATE PROCEDURE P1UpdateWFTaskInstanceStatusByID(IN p_WFTaskInstanceID VARCHAR(36), IN p_NStatus INT)
  UPDATE WFTaskInstance SET WFTaskInstanceStatus = p_NStatus, EndDT = IF(p_NStatus = 0, NULL, IFNULL(EndDT, NOW()))
  WHERE WFTaskInstanceID = p_WFTaskInstanceID$$

-- The approval history of the task's instance: its handled tasks in the order they ended.
CREATE PROCEDURE P1GetApproveHistoryByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT k.ApprovalOpinion, k.SuccessMsg, o.OrgName, d.DutyName AS UserDutyName, k.Operator, k.EndDT,
         k.Description AS Remark, k.WFTaskInstanceName, k.WFTaskInstanceStatus
  FROM WFTaskInstance c JOIN WFTaskInstance k ON k.WFInstanceID = c.WFInstanceID
  LEFT JOIN CYOrg o ON o.OrgID = k.OrgID LEFT JOIN CYDuty d ON d.DutyID = k.DutyID
  WHERE c.WFTaskInstanceID = p_WFTaskInstanceID AND k.WFTaskInstanceStatus = 1
  ORDER BY k.EndDT, k.StartDT$$

-- The countersign outcome of the tasks under a parent task (the summary rows left out): the rule
-- (SignCheck) and PassPercentage of the summary's task template, or of the countersign step's
-- when the summary's has none. 简单多数: more than half agree; 一票通过: one agrees;
-- 一票否决: none disagrees; 条件表决: the share agreeing reaches PassPercentage. 同意 or 驳回;
-- 继续 when there is no rule or no task.
CREATE PROCEDURE P1WFTaskInstanceChk(IN p_PWFTaskInstanceID VARCHAR(36), IN p_WFTaskTemplateID VARCHAR(36), OUT p_RetCode VARCHAR(20))
BEGIN
  DECLARE v_Check, v_Percent, v_Total, v_Agree INT DEFAULT 0;
  SELECT COUNT(*), IFNULL(SUM(SuccessMsg = '同意'), 0) INTO v_Total, v_Agree FROM WFTaskInstance
  WHERE PWFTaskInstanceID = p_PWFTaskInstanceID AND WFTaskInstanceType <> 21 AND WFTaskInstanceStatus = 1;
  SELECT SignCheck, PassPercentage INTO v_Check, v_Percent FROM WFTaskTemplate WHERE WFTaskTemplateID = p_WFTaskTemplateID;
  IF v_Check = 0 THEN
    SELECT t.SignCheck, t.PassPercentage INTO v_Check, v_Percent FROM WFTaskInstance k JOIN WFTaskTemplate t ON t.WFTaskTemplateID = k.WFTaskTemplateID
    WHERE k.PWFTaskInstanceID = p_PWFTaskInstanceID AND k.WFTaskInstanceType <> 21 AND t.SignCheck <> 0 LIMIT 1;
  END IF;
  SET p_RetCode = CASE
    WHEN v_Total = 0 OR v_Check NOT IN (1, 2, 3, 4) THEN '继续'
    WHEN v_Check = 1 THEN IF(v_Agree * 2 > v_Total, '同意', '驳回')
    WHEN v_Check = 2 THEN IF(v_Agree > 0, '同意', '驳回')
    WHEN v_Check = 3 THEN IF(v_Agree = v_Total, '同意', '驳回')
    ELSE IF(v_Agree * 100 >= v_Percent * v_Total, '同意', '驳回') END;
END$$

-- Work calendar

-- Whether a day is a working day for the organisation.
CREATE FUNCTION WFIsWorkDay(p_OrgID VARCHAR(36), d DATE) RETURNS TINYINT(1) READS SQL DATA
  RETURN IFNULL((SELECT c.IsWorkDay FROM WorkCalendar c WHERE c.CalendarDate = d AND c.OrgID IN (IFNULL(p_OrgID, ''), '')
                 ORDER BY c.OrgID = '' LIMIT 1), DAYOFWEEK(d) NOT IN (1, 7))$$

-- The working time between two moments in the unit of a time limit (D/天: the working days after
-- the first day up to the last; H/小时: the hours, less 24 for each whole day between them that is
-- not a working day).
CREATE FUNCTION WFWorkingTime(p_OrgID VARCHAR(36), p_From DATETIME, p_To DATETIME, p_Unit VARCHAR(10)) RETURNS INT READS SQL DATA
BEGIN
  DECLARE d DATE DEFAULT DATE(p_From) + INTERVAL 1 DAY;
  DECLARE n, off INT DEFAULT 0;
  WHILE d <= DATE(p_To) DO
    IF WFIsWorkDay(p_OrgID, d) THEN SET n = n + 1; ELSEIF d < DATE(p_To) THEN SET off = off + 1; END IF;
    SET d = d + INTERVAL 1 DAY;
  END WHILE;
  RETURN IF(p_Unit IN ('H', '小时', '时'), GREATEST(TIMESTAMPDIFF(HOUR, p_From, p_To) - 24 * off, 0), n);
END$$

-- The holidays (days that are not working days) of the organisation between two dates.
CREATE PROCEDURE P1CalendarHolidayGet(IN OrgID VARCHAR(36), IN StartDate DATETIME, IN EndDate DATETIME)
  WITH RECURSIVE days (d) AS (SELECT DATE(StartDate) UNION ALL SELECT d + INTERVAL 1 DAY FROM days WHERE d < DATE(EndDate))
  SELECT d AS Holiday FROM days WHERE NOT WFIsWorkDay(OrgID, d) ORDER BY d$$

-- The days between two dates become working days or holidays for the organisation.
CREATE PROCEDURE P1CalendarUpdate(IN OrgID VARCHAR(36), IN StartDate DATETIME, IN EndDate DATETIME, IN IsWorkDay TINYINT(1))
  INSERT INTO WorkCalendar (OrgID, CalendarDate, IsWorkDay)
  WITH RECURSIVE days (d) AS (SELECT DATE(StartDate) UNION ALL SELECT d + INTERVAL 1 DAY FROM days WHERE d < DATE(EndDate))
  SELECT IFNULL(OrgID, ''), d, IFNULL(IsWorkDay, 0) FROM days
  ON DUPLICATE KEY UPDATE IsWorkDay = VALUES(IsWorkDay)$$

-- Time-outs: a task has waited (or, once handled, took) longer than its step's TimeLimit in
-- TimeLimitUnit, counted over the working days of its organisation's calendar.

-- The waiting tasks timed out now, of the organisation (all when none is given).
CREATE PROCEDURE P1TimeOutTaskListGet(IN OrgID VARCHAR(36))
  SELECT v.WFTaskInstanceID, v.WFTaskInstanceName, v.WFInstanceID, v.WFInstanceName, v.WFBisTypeName, v.UserID, v.OrgID, v.DutyID,
         v.StartDT, t.TimeLimit, t.TimeLimitUnit, t.OverTimeOperate, WFWorkingTime(v.OrgID, v.StartDT, NOW(), t.TimeLimitUnit) AS UsedTime
  FROM WFTaskInstanceExtView v JOIN WFTaskTemplate t ON t.WFTaskTemplateID = v.WFTaskTemplateID
  WHERE v.WFTaskInstanceStatus = 0 AND t.TimeLimit > 0 AND (IFNULL(OrgID, '') = '' OR v.OrgID = OrgID)
    AND WFWorkingTime(v.OrgID, v.StartDT, NOW(), t.TimeLimitUnit) > t.TimeLimit
  ORDER BY v.StartDT$$

-- The tasks started between two dates that timed out, waiting or handled.
CREATE PROCEDURE P1TimeOutTaskQuery(IN OrgID VARCHAR(36), IN p_StartDate DATETIME, IN p_EndDate DATETIME)
  SELECT v.WFTaskInstanceID, v.WFTaskInstanceName, v.WFTaskInstanceStatus, v.WFInstanceID, v.WFInstanceName, v.WFBisTypeName,
         v.UserID, v.OrgID, v.DutyID, v.Operator, v.StartDT, v.EndDT, t.TimeLimit, t.TimeLimitUnit, t.OverTimeOperate,
         WFWorkingTime(v.OrgID, v.StartDT, IFNULL(v.EndDT, NOW()), t.TimeLimitUnit) AS UsedTime
  FROM WFTaskInstanceExtView v JOIN WFTaskTemplate t ON t.WFTaskTemplateID = v.WFTaskTemplateID
  WHERE v.WFTaskInstanceStatus IN (0, 1) AND t.TimeLimit > 0 AND (IFNULL(OrgID, '') = '' OR v.OrgID = OrgID)
    AND (p_StartDate IS NULL OR v.StartDT >= p_StartDate) AND (p_EndDate IS NULL OR v.StartDT <= p_EndDate)
    AND WFWorkingTime(v.OrgID, v.StartDT, IFNULL(v.EndDT, NOW()), t.TimeLimitUnit) > t.TimeLimit
  ORDER BY v.StartDT$$

DELIMITER ;
