-- Procedures of the workflow path (008's engine and 006's activities through 009 and 003), with the
-- names, parameters and result columns their callers use. XML parameters are the documents of 007's
-- Utility.Serializer: <root><Item>..</Item>...</root>, one element per property, enums as numbers,
-- bools true/false, dates "yyyy-MM-dd HH:mm:ss"; a property left null has no element.

DELIMITER $$

-- The text of the element at path in an XML parameter, entities decoded; NULL when empty or absent.
CREATE FUNCTION WFXmlValue(x LONGTEXT, path VARCHAR(300)) RETURNS LONGTEXT DETERMINISTIC
  RETURN NULLIF(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(x, path),
    '&lt;', '<'), '&gt;', '>'), '&quot;', '"'), '&apos;', ''''), '&amp;', '&'), '')$$

-- Whether the element at path is in an XML parameter (an update changes only the columns it holds).
CREATE FUNCTION WFXmlHas(x LONGTEXT, path VARCHAR(300)) RETURNS TINYINT(1) DETERMINISTIC
  RETURN ExtractValue(x, CONCAT('count(', path, ')')) > 0$$

-- Templates

CREATE PROCEDURE P1GetWFTemplateByID(IN p_WFTemplateIDs TEXT)
  SELECT * FROM WFTemplate WHERE FIND_IN_SET(WFTemplateID, p_WFTemplateIDs)$$

CREATE PROCEDURE P1GetWFTemplateByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT t.* FROM WFTemplate t JOIN WFInstance i ON i.WFTemplateID = t.WFTemplateID
  WHERE i.WFInstanceID = p_WFInstanceID$$

CREATE PROCEDURE P1GetWFTaskTemplateByID(IN p_WFTaskTemplateIDs TEXT)
  SELECT * FROM WFTaskTemplate WHERE FIND_IN_SET(WFTaskTemplateID, p_WFTaskTemplateIDs)$$

-- The task templates the instance skips (its IgnoreWFTaskTemplateID list).
CREATE PROCEDURE P1GetIgnoreWFTaskTemplateByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT t.* FROM WFTaskTemplate t JOIN WFInstance i ON FIND_IN_SET(t.WFTaskTemplateID, i.IgnoreWFTaskTemplateID)
  WHERE i.WFInstanceID = p_WFInstanceID$$

CREATE PROCEDURE P1WFRouteExpressionGetByWFTaskTemplateID(IN WFTaskTemplateID VARCHAR(36))
  SELECT * FROM WFRouteExpression r WHERE r.WFTaskTemplateID = WFTaskTemplateID ORDER BY r.ListOrder$$

-- Instances

CREATE PROCEDURE P1AddWFInstance(IN p_xmlWFInstance LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFInstance)') DO
    SET e = CONCAT('/root/WFInstance[', i, ']');
    INSERT INTO WFInstance (WFInstanceID, WFTemplateID, WFInstanceCode, WFInstanceName, `Desc`, StartDeptID, StartDutyID, PWFInstanceID, CallBackTag, StartUserID, IgnoreWFTaskTemplateID, Secrecy, Priority, ExpirationInt, SuspendTotalSeconds, WFInstanceStatus, StartDT, EndDT, ExpirationDT, SuspendDT, IsSubWFInstance, IsCallBack, IsTestData)
    VALUES (WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateID')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceCode')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceName')),
      WFXmlValue(x, CONCAT(e, '/Desc')),
      WFXmlValue(x, CONCAT(e, '/StartDeptID')),
      WFXmlValue(x, CONCAT(e, '/StartDutyID')),
      WFXmlValue(x, CONCAT(e, '/PWFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/CallBackTag')),
      WFXmlValue(x, CONCAT(e, '/StartUserID')),
      WFXmlValue(x, CONCAT(e, '/IgnoreWFTaskTemplateID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/Secrecy')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/Priority')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ExpirationInt')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/SuspendTotalSeconds')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/WFInstanceStatus')), 0),
      WFXmlValue(x, CONCAT(e, '/StartDT')),
      WFXmlValue(x, CONCAT(e, '/EndDT')),
      WFXmlValue(x, CONCAT(e, '/ExpirationDT')),
      WFXmlValue(x, CONCAT(e, '/SuspendDT')),
      (WFXmlValue(x, CONCAT(e, '/IsSubWFInstance')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsCallBack')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsTestData')) = 'true'));
    SET i = i + 1;
  END WHILE;
END$$
CREATE PROCEDURE P1UpdateWFInstance(IN p_xmlWFInstance LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFInstance)') DO
    SET e = CONCAT('/root/WFInstance[', i, ']');
    UPDATE WFInstance SET
      WFTemplateID = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateID')), WFXmlValue(x, CONCAT(e, '/WFTemplateID')), WFTemplateID),
      WFInstanceCode = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceCode')), WFXmlValue(x, CONCAT(e, '/WFInstanceCode')), WFInstanceCode),
      WFInstanceName = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceName')), WFXmlValue(x, CONCAT(e, '/WFInstanceName')), WFInstanceName),
      `Desc` = IF(WFXmlHas(x, CONCAT(e, '/Desc')), WFXmlValue(x, CONCAT(e, '/Desc')), `Desc`),
      StartDeptID = IF(WFXmlHas(x, CONCAT(e, '/StartDeptID')), WFXmlValue(x, CONCAT(e, '/StartDeptID')), StartDeptID),
      StartDutyID = IF(WFXmlHas(x, CONCAT(e, '/StartDutyID')), WFXmlValue(x, CONCAT(e, '/StartDutyID')), StartDutyID),
      PWFInstanceID = IF(WFXmlHas(x, CONCAT(e, '/PWFInstanceID')), WFXmlValue(x, CONCAT(e, '/PWFInstanceID')), PWFInstanceID),
      CallBackTag = IF(WFXmlHas(x, CONCAT(e, '/CallBackTag')), WFXmlValue(x, CONCAT(e, '/CallBackTag')), CallBackTag),
      StartUserID = IF(WFXmlHas(x, CONCAT(e, '/StartUserID')), WFXmlValue(x, CONCAT(e, '/StartUserID')), StartUserID),
      IgnoreWFTaskTemplateID = IF(WFXmlHas(x, CONCAT(e, '/IgnoreWFTaskTemplateID')), WFXmlValue(x, CONCAT(e, '/IgnoreWFTaskTemplateID')), IgnoreWFTaskTemplateID),
      Secrecy = IF(WFXmlHas(x, CONCAT(e, '/Secrecy')), IFNULL(WFXmlValue(x, CONCAT(e, '/Secrecy')), 0), Secrecy),
      Priority = IF(WFXmlHas(x, CONCAT(e, '/Priority')), IFNULL(WFXmlValue(x, CONCAT(e, '/Priority')), 0), Priority),
      ExpirationInt = IF(WFXmlHas(x, CONCAT(e, '/ExpirationInt')), IFNULL(WFXmlValue(x, CONCAT(e, '/ExpirationInt')), 0), ExpirationInt),
      SuspendTotalSeconds = IF(WFXmlHas(x, CONCAT(e, '/SuspendTotalSeconds')), IFNULL(WFXmlValue(x, CONCAT(e, '/SuspendTotalSeconds')), 0), SuspendTotalSeconds),
      WFInstanceStatus = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceStatus')), IFNULL(WFXmlValue(x, CONCAT(e, '/WFInstanceStatus')), 0), WFInstanceStatus),
      StartDT = IF(WFXmlHas(x, CONCAT(e, '/StartDT')), WFXmlValue(x, CONCAT(e, '/StartDT')), StartDT),
      EndDT = IF(WFXmlHas(x, CONCAT(e, '/EndDT')), WFXmlValue(x, CONCAT(e, '/EndDT')), EndDT),
      ExpirationDT = IF(WFXmlHas(x, CONCAT(e, '/ExpirationDT')), WFXmlValue(x, CONCAT(e, '/ExpirationDT')), ExpirationDT),
      SuspendDT = IF(WFXmlHas(x, CONCAT(e, '/SuspendDT')), WFXmlValue(x, CONCAT(e, '/SuspendDT')), SuspendDT),
      IsSubWFInstance = IF(WFXmlHas(x, CONCAT(e, '/IsSubWFInstance')), (WFXmlValue(x, CONCAT(e, '/IsSubWFInstance')) = 'true'), IsSubWFInstance),
      IsCallBack = IF(WFXmlHas(x, CONCAT(e, '/IsCallBack')), (WFXmlValue(x, CONCAT(e, '/IsCallBack')) = 'true'), IsCallBack),
      IsTestData = IF(WFXmlHas(x, CONCAT(e, '/IsTestData')), (WFXmlValue(x, CONCAT(e, '/IsTestData')) = 'true'), IsTestData)
    WHERE WFInstanceID = WFXmlValue(x, CONCAT(e, '/WFInstanceID'));
    SET i = i + 1;
  END WHILE;
END$$
CREATE PROCEDURE P1GetWFInstanceByWFInstanceID(IN p_WFInstanceIDs TEXT)
  SELECT * FROM WFInstance WHERE FIND_IN_SET(WFInstanceID, p_WFInstanceIDs)$$

-- The instance with its template's XAML and its pending task (bookmark and id).
CREATE PROCEDURE P1GetWFByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT i.*, t.WFTemplateData, t.WFLoadXaml, k.BookMark, k.WFTaskInstanceID, k.WFTaskInstanceName,
         k.WFTaskInstanceStatus, k.WFTaskInstanceType
  FROM WFInstance i JOIN WFTemplate t ON t.WFTemplateID = i.WFTemplateID
  LEFT JOIN WFTaskInstance k ON k.WFInstanceID = i.WFInstanceID AND k.WFTaskInstanceStatus = 0
  WHERE i.WFInstanceID = p_WFInstanceID ORDER BY k.StartDT DESC$$

-- p_OStatus is text: the old status comes as the name of its EnumWFStatus member (the client sends
-- an enum to a text parameter by name) or its number. Without a new status (IsCreateChildWF:
-- p_OStatus is then a task template) it touches, unchanged, the step's tasks waiting for or done
-- with a child flow: none found means the child is to start.
CREATE PROCEDURE P1UpdateWFInstanceStatus(IN p_WFInstanceID VARCHAR(36), IN p_OStatus VARCHAR(36), IN p_NStatus INT)
  IF p_NStatus IS NULL THEN
    UPDATE WFTaskInstance SET WFTaskInstanceType = 8
    WHERE WFInstanceID = p_WFInstanceID AND WFTaskTemplateID = p_OStatus AND WFTaskInstanceType = 8;
  ELSE
    UPDATE WFInstance SET WFInstanceStatus = p_NStatus
    WHERE WFInstanceID = p_WFInstanceID AND WFInstanceStatus = IF(p_OStatus REGEXP '^[0-9]+$', p_OStatus,
      FIELD(p_OStatus, '等待', '完成', '取消', '异常', '暂停', '冻结', '超时', '办理中', '关闭') - 1);
  END IF$$

-- A restarted instance takes over the old one's row, tasks and forms under its new id.
CREATE PROCEDURE P1WFInstanceReplace(IN OldWFInstanceID VARCHAR(36), IN NewWFInstanceID VARCHAR(36))
BEGIN
  UPDATE WFInstance SET WFInstanceID = NewWFInstanceID WHERE WFInstanceID = OldWFInstanceID;
  UPDATE WFTaskInstance SET WFInstanceID = NewWFInstanceID WHERE WFInstanceID = OldWFInstanceID;
  UPDATE FormInstance SET WFInstanceID = NewWFInstanceID WHERE WFInstanceID = OldWFInstanceID;
END$$

-- After the end: tasks still pending or paused are closed, the forms completed.
CREATE PROCEDURE P1WFInstanceEndAfter(IN WFInstanceID VARCHAR(36))
BEGIN
  UPDATE WFTaskInstance k SET k.WFTaskInstanceStatus = 8, k.EndDT = NOW()
  WHERE k.WFInstanceID = WFInstanceID AND k.WFTaskInstanceStatus IN (0, 4);
  UPDATE FormInstance f SET f.IsCompleted = 1 WHERE f.WFInstanceID = WFInstanceID;
END$$

-- Task instances

-- p_IsType: 1 for the added tasks (system, added signers, countersign, circulation, waiting for a
-- child flow), 0 for a node's own task; both are written alike.
CREATE PROCEDURE P1AddWFTaskInstance(IN p_xmlWFTaskInstance LONGTEXT, IN p_IsType TINYINT(1))
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTaskInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTaskInstance)') DO
    SET e = CONCAT('/root/WFTaskInstance[', i, ']');
    INSERT INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTemplateID, WFTaskTemplateID, PreWFTaskInstanceID, PWFTaskInstanceID, WFTaskInstanceName, WFTaskInstanceCode, Operator, OperatorID, UserID, OrgID, DutyID, SuccessMsg, BookMark, Description, ApprovalOpinion, FaultDetails, WFTaskInstanceStatus, WFTaskInstanceType, StartDT, EndDT, IsSendSMS, IsSendOAMsg)
    VALUES (WFXmlValue(x, CONCAT(e, '/WFTaskInstanceID')),
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateID')),
      WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID')),
      WFXmlValue(x, CONCAT(e, '/PreWFTaskInstanceID')),
      WFXmlValue(x, CONCAT(e, '/PWFTaskInstanceID')),
      WFXmlValue(x, CONCAT(e, '/WFTaskInstanceName')),
      WFXmlValue(x, CONCAT(e, '/WFTaskInstanceCode')),
      WFXmlValue(x, CONCAT(e, '/Operator')),
      WFXmlValue(x, CONCAT(e, '/OperatorID')),
      WFXmlValue(x, CONCAT(e, '/UserID')),
      WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/DutyID')),
      WFXmlValue(x, CONCAT(e, '/SuccessMsg')),
      WFXmlValue(x, CONCAT(e, '/BookMark')),
      WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/ApprovalOpinion')),
      WFXmlValue(x, CONCAT(e, '/FaultDetails')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskInstanceStatus')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskInstanceType')), 0),
      WFXmlValue(x, CONCAT(e, '/StartDT')),
      WFXmlValue(x, CONCAT(e, '/EndDT')),
      (WFXmlValue(x, CONCAT(e, '/IsSendSMS')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsSendOAMsg')) = 'true'));
    SET i = i + 1;
  END WHILE;
END$$
CREATE PROCEDURE P1UpdateWFTaskInstance(IN p_xmlWFTaskInstance LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTaskInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTaskInstance)') DO
    SET e = CONCAT('/root/WFTaskInstance[', i, ']');
    UPDATE WFTaskInstance SET
      WFInstanceID = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceID')), WFXmlValue(x, CONCAT(e, '/WFInstanceID')), WFInstanceID),
      WFTemplateID = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateID')), WFXmlValue(x, CONCAT(e, '/WFTemplateID')), WFTemplateID),
      WFTaskTemplateID = IF(WFXmlHas(x, CONCAT(e, '/WFTaskTemplateID')), WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID')), WFTaskTemplateID),
      PreWFTaskInstanceID = IF(WFXmlHas(x, CONCAT(e, '/PreWFTaskInstanceID')), WFXmlValue(x, CONCAT(e, '/PreWFTaskInstanceID')), PreWFTaskInstanceID),
      PWFTaskInstanceID = IF(WFXmlHas(x, CONCAT(e, '/PWFTaskInstanceID')), WFXmlValue(x, CONCAT(e, '/PWFTaskInstanceID')), PWFTaskInstanceID),
      WFTaskInstanceName = IF(WFXmlHas(x, CONCAT(e, '/WFTaskInstanceName')), WFXmlValue(x, CONCAT(e, '/WFTaskInstanceName')), WFTaskInstanceName),
      WFTaskInstanceCode = IF(WFXmlHas(x, CONCAT(e, '/WFTaskInstanceCode')), WFXmlValue(x, CONCAT(e, '/WFTaskInstanceCode')), WFTaskInstanceCode),
      Operator = IF(WFXmlHas(x, CONCAT(e, '/Operator')), WFXmlValue(x, CONCAT(e, '/Operator')), Operator),
      OperatorID = IF(WFXmlHas(x, CONCAT(e, '/OperatorID')), WFXmlValue(x, CONCAT(e, '/OperatorID')), OperatorID),
      UserID = IF(WFXmlHas(x, CONCAT(e, '/UserID')), WFXmlValue(x, CONCAT(e, '/UserID')), UserID),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      DutyID = IF(WFXmlHas(x, CONCAT(e, '/DutyID')), WFXmlValue(x, CONCAT(e, '/DutyID')), DutyID),
      SuccessMsg = IF(WFXmlHas(x, CONCAT(e, '/SuccessMsg')), WFXmlValue(x, CONCAT(e, '/SuccessMsg')), SuccessMsg),
      BookMark = IF(WFXmlHas(x, CONCAT(e, '/BookMark')), WFXmlValue(x, CONCAT(e, '/BookMark')), BookMark),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      ApprovalOpinion = IF(WFXmlHas(x, CONCAT(e, '/ApprovalOpinion')), WFXmlValue(x, CONCAT(e, '/ApprovalOpinion')), ApprovalOpinion),
      FaultDetails = IF(WFXmlHas(x, CONCAT(e, '/FaultDetails')), WFXmlValue(x, CONCAT(e, '/FaultDetails')), FaultDetails),
      WFTaskInstanceStatus = IF(WFXmlHas(x, CONCAT(e, '/WFTaskInstanceStatus')), IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskInstanceStatus')), 0), WFTaskInstanceStatus),
      WFTaskInstanceType = IF(WFXmlHas(x, CONCAT(e, '/WFTaskInstanceType')), IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskInstanceType')), 0), WFTaskInstanceType),
      StartDT = IF(WFXmlHas(x, CONCAT(e, '/StartDT')), WFXmlValue(x, CONCAT(e, '/StartDT')), StartDT),
      EndDT = IF(WFXmlHas(x, CONCAT(e, '/EndDT')), WFXmlValue(x, CONCAT(e, '/EndDT')), EndDT),
      IsSendSMS = IF(WFXmlHas(x, CONCAT(e, '/IsSendSMS')), (WFXmlValue(x, CONCAT(e, '/IsSendSMS')) = 'true'), IsSendSMS),
      IsSendOAMsg = IF(WFXmlHas(x, CONCAT(e, '/IsSendOAMsg')), (WFXmlValue(x, CONCAT(e, '/IsSendOAMsg')) = 'true'), IsSendOAMsg)
    WHERE WFTaskInstanceID = WFXmlValue(x, CONCAT(e, '/WFTaskInstanceID'));
    SET i = i + 1;
  END WHILE;
END$$
CREATE PROCEDURE P1GetWFTaskInstanceByID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT * FROM WFTaskInstance WHERE WFTaskInstanceID = p_WFTaskInstanceID$$

CREATE PROCEDURE P1GetWFTaskInstanceByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT * FROM WFTaskInstance WHERE WFInstanceID = p_WFInstanceID ORDER BY StartDT$$

CREATE PROCEDURE P1DeleteWFTaskInstance(IN p_WFTaskInstanceIDs TEXT)
  DELETE FROM WFTaskInstance WHERE FIND_IN_SET(WFTaskInstanceID, p_WFTaskInstanceIDs)$$

-- The instance's pending tasks take the new status.
CREATE PROCEDURE P1UpdateWFTaskInstanceStatus(IN p_WFInstanceID VARCHAR(36), IN p_NStatus INT)
  UPDATE WFTaskInstance SET WFTaskInstanceStatus = p_NStatus, EndDT = NOW()
  WHERE WFInstanceID = p_WFInstanceID AND WFTaskInstanceStatus = 0$$

-- 1 when the task template allows skipping and the org, duty and user (when given) started the
-- instance or finished one of its tasks.
CREATE PROCEDURE P1JumpPersonChk(IN p_WFTaskTemplateID VARCHAR(36), IN p_WFInstanceID VARCHAR(36),
  IN p_OrgID VARCHAR(36), IN p_DutyID VARCHAR(36), IN p_UserID VARCHAR(36))
  SELECT EXISTS (SELECT 1 FROM WFTaskTemplate WHERE WFTaskTemplateID = p_WFTaskTemplateID AND IsJumpSelf = 1)
     AND (EXISTS (SELECT 1 FROM WFInstance WHERE WFInstanceID = p_WFInstanceID AND StartDeptID = p_OrgID
                  AND StartDutyID = p_DutyID AND (IFNULL(p_UserID, '') = '' OR StartUserID = p_UserID))
          OR EXISTS (SELECT 1 FROM WFTaskInstance WHERE WFInstanceID = p_WFInstanceID AND WFTaskInstanceStatus = 1
                  AND OrgID = p_OrgID AND DutyID = p_DutyID AND (IFNULL(p_UserID, '') = '' OR OperatorID = p_UserID))) AS IsJump$$

-- Form items of the instance's forms that take part in the flow, with their values.
CREATE PROCEDURE P1GetFormTemplateItemByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT fti.*, fd.DataValue
  FROM FormInstance fi JOIN FormTemplateItem fti ON fti.FormTemplateID = fi.FormTemplateID
  LEFT JOIN FormData fd ON fd.FormInstanceID = fi.FormInstanceID AND fd.FormTemplateItemID = fti.FormTemplateItemID
  WHERE fi.WFInstanceID = p_WFInstanceID AND fti.IsInWF = 1 ORDER BY fti.ListOrder$$

-- Approvers: the users holding the duty in the org, narrowed to the user when one is given.
CREATE PROCEDURE P1GetApprover(IN p_OrgID VARCHAR(36), IN p_DutyID VARCHAR(36), IN p_UserID VARCHAR(36))
  SELECT u.*, d.OrgID, d.DutyID FROM CYUser u JOIN CYUserDuty d ON d.UserID = u.UserID
  WHERE u.IsValid = 1 AND (IFNULL(p_OrgID, '') = '' OR d.OrgID = p_OrgID)
    AND (IFNULL(p_DutyID, '') = '' OR d.DutyID = p_DutyID) AND (IFNULL(p_UserID, '') = '' OR u.UserID = p_UserID)$$

CREATE PROCEDURE P1GetStartUserInfoByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT u.*, i.StartDeptID AS OrgID, i.StartDutyID AS DutyID, i.WFInstanceName
  FROM WFInstance i JOIN CYUser u ON u.UserID = i.StartUserID WHERE i.WFInstanceID = p_WFInstanceID$$

CREATE PROCEDURE IF NOT EXISTS P1GetSysParameter()
  SELECT * FROM SysParameter$$

-- Tracking events (SqlTrackingParticipant)

CREATE PROCEDURE P1AddWFInstanceEvent(IN p_WFInstanceEventID VARCHAR(36), IN p_WFInstanceID VARCHAR(36),
  IN p_RecordNumber BIGINT, IN p_EventState VARCHAR(100), IN p_TraceLevel SMALLINT, IN p_Reason TEXT,
  IN p_ExceptionDetails TEXT, IN p_SerializedAnnotations TEXT, IN p_CreateDT DATETIME)
  INSERT INTO WFInstanceEvent VALUES (p_WFInstanceEventID, p_WFInstanceID, p_RecordNumber, p_EventState,
    p_TraceLevel, p_Reason, p_ExceptionDetails, p_SerializedAnnotations, p_CreateDT)$$

CREATE PROCEDURE P1AddWFTaskInstanceEvent(IN p_WFTaskInstanceEventID VARCHAR(36), IN p_WFTaskInstanceID VARCHAR(100),
  IN p_WFInstanceID VARCHAR(36), IN p_RecordNumber BIGINT, IN p_EventState VARCHAR(100), IN p_TraceLevel SMALLINT,
  IN p_WFTaskInstanceName VARCHAR(200), IN p_SerializedArguments TEXT, IN p_SerializedVariables TEXT, IN p_CreateDT DATETIME)
  INSERT INTO WFTaskInstanceEvent VALUES (p_WFTaskInstanceEventID, p_WFTaskInstanceID, p_WFInstanceID,
    p_RecordNumber, p_EventState, p_TraceLevel, p_WFTaskInstanceName, p_SerializedArguments, p_SerializedVariables, p_CreateDT)$$

CREATE PROCEDURE P1AddExtendedTaskEvent(IN p_ExtendedTaskEventID VARCHAR(36), IN p_WFTaskInstanceID VARCHAR(100),
  IN p_WFInstanceID VARCHAR(36), IN p_RecordNumber BIGINT, IN p_TraceLevel SMALLINT, IN p_WFTaskInstanceName VARCHAR(200),
  IN p_ChildWFTaskInstanceID VARCHAR(100), IN p_ChildWFTaskInstanceName VARCHAR(200), IN p_FaultWFTaskInstanceID VARCHAR(100),
  IN p_FaultWFTaskInstanceName VARCHAR(200), IN p_FaultDetails TEXT, IN p_SerializedAnnotations TEXT, IN p_CreateDT DATETIME)
  INSERT INTO ExtendedTaskEvent VALUES (p_ExtendedTaskEventID, p_WFTaskInstanceID, p_WFInstanceID, p_RecordNumber,
    p_TraceLevel, p_WFTaskInstanceName, p_ChildWFTaskInstanceID, p_ChildWFTaskInstanceName, p_FaultWFTaskInstanceID,
    p_FaultWFTaskInstanceName, p_FaultDetails, p_SerializedAnnotations, p_CreateDT)$$

DELIMITER ;
