-- BPM templates (009 WFTemplateManager, WFTaskTemplateManager, BPMObjectManager): workflow templates and
-- their publishing, task templates, their options and route rules, business types and the rights to
-- start them. The tables of db/200 and db/300 stay; the new ones follow the models of 012.

-- Options of a task template (012 WFTaskOption: 同意, 驳回, …).
CREATE TABLE WFTaskOption (
  WFTaskOptionID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFTaskTemplateID VARCHAR(36), WFTaskOptionType VARCHAR(50), WFTaskOptionValue VARCHAR(200),
  Description VARCHAR(500), IsValid TINYINT(1) NOT NULL DEFAULT 1,
  KEY (WFTaskTemplateID)
);

-- Start rights: a business type granted to a user in one organisation and duty (012 UserBisType,
-- through the CYUserDuty row), or to a duty in an organisation (012 DutyBisType).
CREATE TABLE UserBisType (
  UserDutyID VARCHAR(36) NOT NULL, WFBisTypeID VARCHAR(36) NOT NULL,
  PRIMARY KEY (UserDutyID, WFBisTypeID)
);

CREATE TABLE DutyBisType (
  DutyBizTypeID VARCHAR(36) NOT NULL PRIMARY KEY,
  DutyID VARCHAR(36) NOT NULL, OrgID VARCHAR(36) NOT NULL, WFBisTypeID VARCHAR(36) NOT NULL
);


DELIMITER $$

-- A version as text that sorts as the version does: "1.0.10" after "1.0.9".
CREATE FUNCTION WFTemplateVerKey(v VARCHAR(20)) RETURNS VARCHAR(40) DETERMINISTIC
  RETURN CONCAT(LPAD(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(IFNULL(v, ''), '.0.0.0'), '.', 1), '.', -1), 8, '0'),
    LPAD(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(IFNULL(v, ''), '.0.0.0'), '.', 2), '.', -1), 8, '0'),
    LPAD(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(IFNULL(v, ''), '.0.0.0'), '.', 3), '.', -1), 8, '0'),
    LPAD(SUBSTRING_INDEX(SUBSTRING_INDEX(CONCAT(IFNULL(v, ''), '.0.0.0'), '.', 4), '.', -1), 8, '0'))$$

-- Whether the user may start workflows of the business type: granted to one of the user's duties
-- (as a user), or to a duty the user holds in that organisation. An empty org or duty means any.
CREATE FUNCTION WFUserHasBisType(p_UserID VARCHAR(36), p_OrgID VARCHAR(36), p_DutyID VARCHAR(36), p_WFBisTypeID VARCHAR(36))
  RETURNS TINYINT(1) READS SQL DATA
  RETURN EXISTS (SELECT 1 FROM CYUserDuty d
    WHERE d.UserID = p_UserID AND (IFNULL(p_OrgID, '') = '' OR d.OrgID = p_OrgID)
      AND (IFNULL(p_DutyID, '') = '' OR d.DutyID = p_DutyID)
      AND (EXISTS (SELECT 1 FROM UserBisType u WHERE u.UserDutyID = d.UserDutyID AND u.WFBisTypeID = p_WFBisTypeID)
        OR EXISTS (SELECT 1 FROM DutyBisType g WHERE g.OrgID = d.OrgID AND g.DutyID = d.DutyID AND g.WFBisTypeID = p_WFBisTypeID)))$$

-- Whether a form is one of a workflow template's: one its FormTemplateID names (one id or a comma list),
-- or one granted to it (010 saves the link as a claim of the template, IdentityType 8, on a FormTemplate
-- resource, number 13).
CREATE FUNCTION WFTemplateHasForm(p_WFTemplateID VARCHAR(36), p_FormTemplateIDs TEXT, p_FormTemplateID VARCHAR(36))
  RETURNS TINYINT(1) READS SQL DATA
  RETURN FIND_IN_SET(p_FormTemplateID, p_FormTemplateIDs)
    OR EXISTS (SELECT 1 FROM CYClaim c WHERE c.IdentityID = p_WFTemplateID AND c.IdentityType = 8 AND c.EnumValue = 13
               AND c.Resources = p_FormTemplateID)$$

-- Workflow templates. The lists carry the business type's name and group, the creating
-- organisation's name, and IsUsed (an instance has been started from the template).
-- IsValid: published (the designer locks a published template); by code the highest published
-- version is found.

-- The templates a user may start (p_IsAll 0): published ones of the business types granted to the
-- user; p_IsAll other than 0: every published template. A user left empty is not filtered on.
CREATE PROCEDURE p1GetWFTemplate(IN p_userid VARCHAR(36), IN p_IsAll SMALLINT)
  SELECT t.*, b.WFBisTypeName, b.GroupName, o.OrgName,
         EXISTS (SELECT 1 FROM WFInstance i WHERE i.WFTemplateID = t.WFTemplateID) AS IsUsed
  FROM WFTemplate t LEFT JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID LEFT JOIN CYOrg o ON o.OrgID = t.CreateDeptID
  WHERE t.IsValid = 1 AND (IFNULL(p_IsAll, 0) <> 0 OR IFNULL(p_userid, '') = ''
    OR WFUserHasBisType(p_userid, NULL, NULL, t.WFBisTypeID))
  ORDER BY b.WFBisTypeCode, t.WFTemplateCode, WFTemplateVerKey(t.WFTemplateVer) DESC$$

-- The designer's list: the templates the user created or that an organisation of the user's
-- duties created; every template when no user is given.
CREATE PROCEDURE P1WFTemplateGet(IN UserID VARCHAR(36))
  SELECT t.*, b.WFBisTypeName, b.GroupName, o.OrgName,
         EXISTS (SELECT 1 FROM WFInstance i WHERE i.WFTemplateID = t.WFTemplateID) AS IsUsed
  FROM WFTemplate t LEFT JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID LEFT JOIN CYOrg o ON o.OrgID = t.CreateDeptID
  WHERE IFNULL(UserID, '') = '' OR t.CreateUserID = UserID
     OR t.CreateDeptID IN (SELECT d.OrgID FROM CYUserDuty d WHERE d.UserID = UserID)
  ORDER BY b.WFBisTypeCode, t.WFTemplateCode, WFTemplateVerKey(t.WFTemplateVer) DESC$$

CREATE PROCEDURE P1GetWFTemplateByWFBisTypeID(IN p_WFBisTypeIDs TEXT)
  SELECT t.*, b.WFBisTypeName, b.GroupName, o.OrgName,
         EXISTS (SELECT 1 FROM WFInstance i WHERE i.WFTemplateID = t.WFTemplateID) AS IsUsed
  FROM WFTemplate t LEFT JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID LEFT JOIN CYOrg o ON o.OrgID = t.CreateDeptID
  WHERE FIND_IN_SET(t.WFBisTypeID, p_WFBisTypeIDs)
  ORDER BY t.WFTemplateCode, WFTemplateVerKey(t.WFTemplateVer) DESC$$

-- One version of a code: the version given, or without one the highest published version.
CREATE PROCEDURE P1GetWFTemplateByCodeVer(IN p_WFTemplateCode VARCHAR(100), IN p_WFTemplateVer VARCHAR(20))
  SELECT t.*, b.WFBisTypeName, b.GroupName, o.OrgName,
         EXISTS (SELECT 1 FROM WFInstance i WHERE i.WFTemplateID = t.WFTemplateID) AS IsUsed
  FROM WFTemplate t LEFT JOIN WFBisType b ON b.WFBisTypeID = t.WFBisTypeID LEFT JOIN CYOrg o ON o.OrgID = t.CreateDeptID
  WHERE t.WFTemplateCode = p_WFTemplateCode
    AND (IF(IFNULL(p_WFTemplateVer, '') = '', t.IsValid = 1, t.WFTemplateVer = p_WFTemplateVer))
  ORDER BY WFTemplateVerKey(t.WFTemplateVer) DESC LIMIT 1$$

-- A code and version stand once.
CREATE PROCEDURE P1AddWFTemplate(IN p_xmlWFTemplate LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTemplate;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTemplate)') DO
    SET e = CONCAT('/root/WFTemplate[', i, ']');
    IF EXISTS (SELECT 1 FROM WFTemplate WHERE WFTemplateCode = WFXmlValue(x, CONCAT(e, '/WFTemplateCode'))
               AND WFTemplateVer = WFXmlValue(x, CONCAT(e, '/WFTemplateVer'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '流程模板编码与版本已存在';
    END IF;
    INSERT INTO WFTemplate (WFTemplateID, WFBisTypeID, WFTemplateCode, WFTemplateName, WFTemplateVer, WFTemplateType, StartFormName, WFTemplateData, WFLoadXaml, CreateUserID, CreateDeptID, IsControlBudge, CreateDT, SignOutDeptID, SignOutUserID, Description, WFTemplateStatus, IsValid, IconPath)
    VALUES (WFXmlValue(x, CONCAT(e, '/WFTemplateID')),
      WFXmlValue(x, CONCAT(e, '/WFBisTypeID')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateCode')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateName')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateVer')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateType')),
      WFXmlValue(x, CONCAT(e, '/StartFormName')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateData')),
      WFXmlValue(x, CONCAT(e, '/WFLoadXaml')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      WFXmlValue(x, CONCAT(e, '/CreateDeptID')),
      (WFXmlValue(x, CONCAT(e, '/IsControlBudge')) = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/CreateDT')), NOW()),
      WFXmlValue(x, CONCAT(e, '/SignOutDeptID')),
      WFXmlValue(x, CONCAT(e, '/SignOutUserID')),
      WFXmlValue(x, CONCAT(e, '/Description')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/WFTemplateStatus')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/IconPath')));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1UpdateWFTemplate(IN p_xmlWFTemplate LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTemplate;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTemplate)') DO
    SET e = CONCAT('/root/WFTemplate[', i, ']');
    UPDATE WFTemplate SET
      WFBisTypeID = IF(WFXmlHas(x, CONCAT(e, '/WFBisTypeID')), WFXmlValue(x, CONCAT(e, '/WFBisTypeID')), WFBisTypeID),
      WFTemplateCode = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateCode')), WFXmlValue(x, CONCAT(e, '/WFTemplateCode')), WFTemplateCode),
      WFTemplateName = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateName')), WFXmlValue(x, CONCAT(e, '/WFTemplateName')), WFTemplateName),
      WFTemplateVer = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateVer')), WFXmlValue(x, CONCAT(e, '/WFTemplateVer')), WFTemplateVer),
      WFTemplateType = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateType')), WFXmlValue(x, CONCAT(e, '/WFTemplateType')), WFTemplateType),
      StartFormName = IF(WFXmlHas(x, CONCAT(e, '/StartFormName')), WFXmlValue(x, CONCAT(e, '/StartFormName')), StartFormName),
      WFTemplateData = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateData')), WFXmlValue(x, CONCAT(e, '/WFTemplateData')), WFTemplateData),
      WFLoadXaml = IF(WFXmlHas(x, CONCAT(e, '/WFLoadXaml')), WFXmlValue(x, CONCAT(e, '/WFLoadXaml')), WFLoadXaml),
      CreateUserID = IF(WFXmlHas(x, CONCAT(e, '/CreateUserID')), WFXmlValue(x, CONCAT(e, '/CreateUserID')), CreateUserID),
      CreateDeptID = IF(WFXmlHas(x, CONCAT(e, '/CreateDeptID')), WFXmlValue(x, CONCAT(e, '/CreateDeptID')), CreateDeptID),
      IsControlBudge = IF(WFXmlHas(x, CONCAT(e, '/IsControlBudge')), (WFXmlValue(x, CONCAT(e, '/IsControlBudge')) = 'true'), IsControlBudge),
      CreateDT = IF(WFXmlValue(x, CONCAT(e, '/CreateDT')) IS NOT NULL, WFXmlValue(x, CONCAT(e, '/CreateDT')), CreateDT),
      SignOutDeptID = IF(WFXmlHas(x, CONCAT(e, '/SignOutDeptID')), WFXmlValue(x, CONCAT(e, '/SignOutDeptID')), SignOutDeptID),
      SignOutUserID = IF(WFXmlHas(x, CONCAT(e, '/SignOutUserID')), WFXmlValue(x, CONCAT(e, '/SignOutUserID')), SignOutUserID),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      WFTemplateStatus = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateStatus')), IFNULL(WFXmlValue(x, CONCAT(e, '/WFTemplateStatus')), 0), WFTemplateStatus),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid),
      IconPath = IF(WFXmlHas(x, CONCAT(e, '/IconPath')), WFXmlValue(x, CONCAT(e, '/IconPath')), IconPath)
    WHERE WFTemplateID = WFXmlValue(x, CONCAT(e, '/WFTemplateID'));
    SET i = i + 1;
  END WHILE;
END$$

-- A template from which an instance was started stays; the others go with their task templates,
-- options and route rules.
CREATE PROCEDURE P1DeleteWFTemplate(IN p_WFTemplateIDs TEXT)
BEGIN
  IF EXISTS (SELECT 1 FROM WFInstance WHERE FIND_IN_SET(WFTemplateID, p_WFTemplateIDs)) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '流程模板已发起流程，不能删除';
  END IF;
  DELETE o FROM WFTaskOption o JOIN WFTaskTemplate k ON k.WFTaskTemplateID = o.WFTaskTemplateID
  WHERE FIND_IN_SET(k.WFTemplateID, p_WFTemplateIDs);
  DELETE r FROM WFRouteExpression r JOIN WFTaskTemplate k ON k.WFTaskTemplateID = r.WFTaskTemplateID
  WHERE FIND_IN_SET(k.WFTemplateID, p_WFTemplateIDs);
  DELETE FROM WFTaskTemplate WHERE FIND_IN_SET(WFTemplateID, p_WFTemplateIDs);
  DELETE FROM WFTemplate WHERE FIND_IN_SET(WFTemplateID, p_WFTemplateIDs);
END$$

-- Publishes (p_IsValid true) or withdraws the templates given; the row count is theirs. Of the
-- published versions of a code, the highest is the one found by code.
CREATE PROCEDURE P1UpdateWFTemplateValidByWFTemplateID(IN p_WFTemplateID TEXT, IN p_IsValid TINYINT(1))
  UPDATE WFTemplate SET IsValid = IFNULL(p_IsValid, 0) WHERE FIND_IN_SET(WFTemplateID, p_WFTemplateID)$$

-- Task templates, with the names of the organisation, duty and user that approve them.

-- All task templates of a template, or the ones of that name.
CREATE PROCEDURE P1GetWFTaskTemplateByWFTemplateID(IN p_WFTemplateID VARCHAR(36), IN p_WFTaskTemplateName VARCHAR(200))
  SELECT k.*, o.OrgName, d.DutyName, m.EmployeeName
  FROM WFTaskTemplate k LEFT JOIN CYOrg o ON o.OrgID = k.OrgID LEFT JOIN CYDuty d ON d.DutyID = k.DutyID
  LEFT JOIN CYUser u ON u.UserID = k.UserID LEFT JOIN CYEmployee m ON m.EmployeeID = u.EmployeeID
  WHERE k.WFTemplateID = p_WFTemplateID
    AND (IFNULL(p_WFTaskTemplateName, '') = '' OR k.WFTaskTemplateName = p_WFTaskTemplateName)
  ORDER BY k.WFTaskTemplateCode, k.WFTaskTemplateName$$

CREATE PROCEDURE P1GetWFTaskTemplateByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT k.*, o.OrgName, d.DutyName, m.EmployeeName
  FROM WFTaskInstance ti JOIN WFTaskTemplate k ON k.WFTaskTemplateID = ti.WFTaskTemplateID
  LEFT JOIN CYOrg o ON o.OrgID = k.OrgID LEFT JOIN CYDuty d ON d.DutyID = k.DutyID
  LEFT JOIN CYUser u ON u.UserID = k.UserID LEFT JOIN CYEmployee m ON m.EmployeeID = u.EmployeeID
  WHERE ti.WFTaskInstanceID = p_WFTaskInstanceID$$

-- The task templates that the task instance's workflow instance skips.
CREATE PROCEDURE P1GetIgnoreWFTaskTemplate(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT k.* FROM WFTaskInstance ti JOIN WFInstance i ON i.WFInstanceID = ti.WFInstanceID
  JOIN WFTaskTemplate k ON FIND_IN_SET(k.WFTaskTemplateID, i.IgnoreWFTaskTemplateID)
  WHERE ti.WFTaskInstanceID = p_WFTaskInstanceID$$

CREATE PROCEDURE P1AddWFTaskTemplate(IN p_xmlWFTaskTemplate LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTaskTemplate;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTaskTemplate)') DO
    SET e = CONCAT('/root/WFTaskTemplate[', i, ']');
    INSERT INTO WFTaskTemplate (WFTaskTemplateID, InheritWFTaskTemplateID, WFTemplateID, WFTaskTemplateCode, ApprovalValue, WFTaskTemplateName, UserID, OrgID, OrgFormItems, DutyID, Expand, Tag, TimeLimitUnit, TimeLimit, OverTimeOperate, IsJumpSelf, IsRepeat, WFTaskTemplateType, SignCheck, PassPercentage, IsDynamicNext, IsDynamicSign, Description, WFTaskTemplateStatus, IsValid)
    VALUES (WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID')),
      WFXmlValue(x, CONCAT(e, '/InheritWFTaskTemplateID')),
      WFXmlValue(x, CONCAT(e, '/WFTemplateID')),
      WFXmlValue(x, CONCAT(e, '/WFTaskTemplateCode')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ApprovalValue')), 0),
      WFXmlValue(x, CONCAT(e, '/WFTaskTemplateName')),
      WFXmlValue(x, CONCAT(e, '/UserID')),
      WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/OrgFormItems')),
      WFXmlValue(x, CONCAT(e, '/DutyID')),
      WFXmlValue(x, CONCAT(e, '/Expand')),
      WFXmlValue(x, CONCAT(e, '/Tag')),
      WFXmlValue(x, CONCAT(e, '/TimeLimitUnit')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/TimeLimit')), 0),
      WFXmlValue(x, CONCAT(e, '/OverTimeOperate')),
      (WFXmlValue(x, CONCAT(e, '/IsJumpSelf')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsRepeat')) = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskTemplateType')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/SignCheck')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/PassPercentage')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsDynamicNext')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsDynamicSign')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/Description')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskTemplateStatus')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1UpdateWFTaskTemplate(IN p_xmlWFTaskTemplate LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTaskTemplate;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTaskTemplate)') DO
    SET e = CONCAT('/root/WFTaskTemplate[', i, ']');
    UPDATE WFTaskTemplate SET
      InheritWFTaskTemplateID = IF(WFXmlHas(x, CONCAT(e, '/InheritWFTaskTemplateID')), WFXmlValue(x, CONCAT(e, '/InheritWFTaskTemplateID')), InheritWFTaskTemplateID),
      WFTemplateID = IF(WFXmlHas(x, CONCAT(e, '/WFTemplateID')), WFXmlValue(x, CONCAT(e, '/WFTemplateID')), WFTemplateID),
      WFTaskTemplateCode = IF(WFXmlHas(x, CONCAT(e, '/WFTaskTemplateCode')), WFXmlValue(x, CONCAT(e, '/WFTaskTemplateCode')), WFTaskTemplateCode),
      ApprovalValue = IF(WFXmlHas(x, CONCAT(e, '/ApprovalValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/ApprovalValue')), 0), ApprovalValue),
      WFTaskTemplateName = IF(WFXmlHas(x, CONCAT(e, '/WFTaskTemplateName')), WFXmlValue(x, CONCAT(e, '/WFTaskTemplateName')), WFTaskTemplateName),
      UserID = IF(WFXmlHas(x, CONCAT(e, '/UserID')), WFXmlValue(x, CONCAT(e, '/UserID')), UserID),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      OrgFormItems = IF(WFXmlHas(x, CONCAT(e, '/OrgFormItems')), WFXmlValue(x, CONCAT(e, '/OrgFormItems')), OrgFormItems),
      DutyID = IF(WFXmlHas(x, CONCAT(e, '/DutyID')), WFXmlValue(x, CONCAT(e, '/DutyID')), DutyID),
      Expand = IF(WFXmlHas(x, CONCAT(e, '/Expand')), WFXmlValue(x, CONCAT(e, '/Expand')), Expand),
      Tag = IF(WFXmlHas(x, CONCAT(e, '/Tag')), WFXmlValue(x, CONCAT(e, '/Tag')), Tag),
      TimeLimitUnit = IF(WFXmlHas(x, CONCAT(e, '/TimeLimitUnit')), WFXmlValue(x, CONCAT(e, '/TimeLimitUnit')), TimeLimitUnit),
      TimeLimit = IF(WFXmlHas(x, CONCAT(e, '/TimeLimit')), IFNULL(WFXmlValue(x, CONCAT(e, '/TimeLimit')), 0), TimeLimit),
      OverTimeOperate = IF(WFXmlHas(x, CONCAT(e, '/OverTimeOperate')), WFXmlValue(x, CONCAT(e, '/OverTimeOperate')), OverTimeOperate),
      IsJumpSelf = IF(WFXmlHas(x, CONCAT(e, '/IsJumpSelf')), (WFXmlValue(x, CONCAT(e, '/IsJumpSelf')) = 'true'), IsJumpSelf),
      IsRepeat = IF(WFXmlHas(x, CONCAT(e, '/IsRepeat')), (WFXmlValue(x, CONCAT(e, '/IsRepeat')) = 'true'), IsRepeat),
      WFTaskTemplateType = IF(WFXmlHas(x, CONCAT(e, '/WFTaskTemplateType')), IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskTemplateType')), 0), WFTaskTemplateType),
      SignCheck = IF(WFXmlHas(x, CONCAT(e, '/SignCheck')), IFNULL(WFXmlValue(x, CONCAT(e, '/SignCheck')), 0), SignCheck),
      PassPercentage = IF(WFXmlHas(x, CONCAT(e, '/PassPercentage')), IFNULL(WFXmlValue(x, CONCAT(e, '/PassPercentage')), 0), PassPercentage),
      IsDynamicNext = IF(WFXmlHas(x, CONCAT(e, '/IsDynamicNext')), (WFXmlValue(x, CONCAT(e, '/IsDynamicNext')) = 'true'), IsDynamicNext),
      IsDynamicSign = IF(WFXmlHas(x, CONCAT(e, '/IsDynamicSign')), (WFXmlValue(x, CONCAT(e, '/IsDynamicSign')) = 'true'), IsDynamicSign),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      WFTaskTemplateStatus = IF(WFXmlHas(x, CONCAT(e, '/WFTaskTemplateStatus')), IFNULL(WFXmlValue(x, CONCAT(e, '/WFTaskTemplateStatus')), 0), WFTaskTemplateStatus),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid)
    WHERE WFTaskTemplateID = WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID'));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteWFTaskTemplate(IN p_WFTaskTemplateIDs TEXT)
BEGIN
  DELETE FROM WFTaskOption WHERE FIND_IN_SET(WFTaskTemplateID, p_WFTaskTemplateIDs);
  DELETE FROM WFRouteExpression WHERE FIND_IN_SET(WFTaskTemplateID, p_WFTaskTemplateIDs);
  DELETE FROM WFTaskTemplate WHERE FIND_IN_SET(WFTaskTemplateID, p_WFTaskTemplateIDs);
END$$

-- The approver of a task template: organisation, duty and user; the dynamic organisations
-- (p_OrgFormItems, form items naming them) change only when given.
CREATE PROCEDURE P1UpdateWFTaskTemplateByID(IN p_WFTaskTemplateID VARCHAR(36), IN p_OrgID VARCHAR(36),
  IN p_DutyID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_OrgFormItems VARCHAR(500))
  UPDATE WFTaskTemplate SET OrgID = NULLIF(p_OrgID, ''), DutyID = NULLIF(p_DutyID, ''), UserID = NULLIF(p_UserID, ''),
    OrgFormItems = IFNULL(p_OrgFormItems, OrgFormItems)
  WHERE WFTaskTemplateID = p_WFTaskTemplateID$$

-- The approvers set on the task templates of a workflow template (p_ID a template id) or on one
-- task template (p_ID a task template id): Type is User when a user is set, else Duty when a duty
-- is, else Org; p_IDType (a number or a name of IdentityType) keeps one type, empty keeps all.
CREATE PROCEDURE P1GetWFTaskTemplateClaimSet(IN p_ID VARCHAR(36), IN p_IDType VARCHAR(20))
  SELECT * FROM (
    SELECT k.WFTaskTemplateID AS Resources, k.WFTaskTemplateName AS ResourcesName, k.WFTaskTemplateID AS TaskTemplateID,
           IF(IFNULL(k.UserID, '') <> '', 0, IF(IFNULL(k.DutyID, '') <> '', 1, 2)) AS Type,
           k.UserID, u.UserName, k.OrgID, k.OrgID AS DeptID, o.OrgName, k.DutyID, d.DutyName, k.OrgFormItems
    FROM WFTaskTemplate k LEFT JOIN CYUser u ON u.UserID = k.UserID LEFT JOIN CYOrg o ON o.OrgID = k.OrgID
    LEFT JOIN CYDuty d ON d.DutyID = k.DutyID
    WHERE k.WFTemplateID = p_ID OR k.WFTaskTemplateID = p_ID) a
  WHERE IFNULL(p_IDType, '') = '' OR a.Type = CASE p_IDType WHEN 'User' THEN 0 WHEN 'Duty' THEN 1 WHEN 'Org' THEN 2
    ELSE IF(p_IDType REGEXP '^[0-9]+$', p_IDType, -1) END
  ORDER BY a.ResourcesName$$

-- The users who handled the step in the instance (its completed tasks), with the org and duty
-- they handled it in.
CREATE PROCEDURE P1GetApprovalInfoByWFTaskTemplateID(IN p_WFTaskTemplateID VARCHAR(36), IN p_WFInstanceID VARCHAR(36))
  SELECT u.*, m.EmployeeName, k.OrgID, o.OrgName, k.DutyID, i.WFInstanceName
  FROM WFTaskInstance k JOIN WFInstance i ON i.WFInstanceID = k.WFInstanceID
  JOIN CYUser u ON u.UserID = IFNULL(k.OperatorID, k.UserID)
  LEFT JOIN CYEmployee m ON m.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = k.OrgID
  WHERE k.WFTaskTemplateID = p_WFTaskTemplateID AND k.WFInstanceID = p_WFInstanceID AND k.WFTaskInstanceStatus = 1
  ORDER BY k.EndDT$$

-- The items of the workflow template's forms (WFTemplateHasForm) that a step may read (p_IsInWF true:
-- those taking part in the flow; false: all).
CREATE PROCEDURE P1GetFormTemplateItemByWFTaskTemplateID(IN WFTaskTemplateID VARCHAR(36), IN IsInWF TINYINT(1))
  SELECT fti.* FROM WFTaskTemplate k JOIN WFTemplate t ON t.WFTemplateID = k.WFTemplateID
  JOIN FormTemplateItem fti ON WFTemplateHasForm(t.WFTemplateID, t.FormTemplateID, fti.FormTemplateID)
  WHERE k.WFTaskTemplateID = WFTaskTemplateID AND (NOT IFNULL(IsInWF, 0) OR fti.IsInWF = 1)
  ORDER BY fti.ListOrder$$

-- Options

CREATE PROCEDURE P1GetWFTaskOption(IN p_WFTaskTemplateIDs TEXT)
  SELECT * FROM WFTaskOption WHERE FIND_IN_SET(WFTaskTemplateID, p_WFTaskTemplateIDs)
  ORDER BY WFTaskTemplateID, WFTaskOptionType, WFTaskOptionValue$$

CREATE PROCEDURE P1GetWFTaskOptionByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT o.* FROM WFTaskInstance k JOIN WFTaskOption o ON o.WFTaskTemplateID = k.WFTaskTemplateID
  WHERE k.WFTaskInstanceID = p_WFTaskInstanceID ORDER BY o.WFTaskOptionType, o.WFTaskOptionValue$$

-- Add and update both send their options here: a new id is added, a known one changed.
CREATE PROCEDURE P1AddWFTaskOption(IN p_xmlWFTaskOption LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFTaskOption;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFTaskOption)') DO
    SET e = CONCAT('/root/WFTaskOption[', i, ']');
    INSERT INTO WFTaskOption (WFTaskOptionID, WFTaskTemplateID, WFTaskOptionType, WFTaskOptionValue, Description, IsValid)
    VALUES (WFXmlValue(x, CONCAT(e, '/WFTaskOptionID')),
      WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID')),
      WFXmlValue(x, CONCAT(e, '/WFTaskOptionType')),
      WFXmlValue(x, CONCAT(e, '/WFTaskOptionValue')),
      WFXmlValue(x, CONCAT(e, '/Description')),
      (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'))
    ON DUPLICATE KEY UPDATE WFTaskTemplateID = VALUES(WFTaskTemplateID), WFTaskOptionType = VALUES(WFTaskOptionType),
      WFTaskOptionValue = VALUES(WFTaskOptionValue), Description = VALUES(Description), IsValid = VALUES(IsValid);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteWFTaskOption(IN p_WFTaskOptionIDs TEXT)
  DELETE FROM WFTaskOption WHERE FIND_IN_SET(WFTaskOptionID, p_WFTaskOptionIDs)$$

-- Route rules: each rule keeps the ListOrder it is given; after a delete the rules left of each
-- task template are numbered 0, 1, … in their order.

CREATE PROCEDURE P1WFRouteExpressionUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFRouteExpression)') DO
    SET e = CONCAT('/root/WFRouteExpression[', i, ']');
    INSERT INTO WFRouteExpression (RouteExpressionID, WFTaskTemplateID, RouteExpression, RouteValue, ListOrder)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/RouteExpressionID')), CAST(UUID() AS CHAR)),
      WFXmlValue(x, CONCAT(e, '/WFTaskTemplateID')),
      WFXmlValue(x, CONCAT(e, '/RouteExpression')),
      WFXmlValue(x, CONCAT(e, '/RouteValue')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0))
    ON DUPLICATE KEY UPDATE WFTaskTemplateID = VALUES(WFTaskTemplateID), RouteExpression = VALUES(RouteExpression),
      RouteValue = VALUES(RouteValue), ListOrder = VALUES(ListOrder);
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1WFRouteExpressionDelete(IN DeleteIDs TEXT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE WFRouteExpressionLeft AS
    SELECT DISTINCT WFTaskTemplateID FROM WFRouteExpression WHERE FIND_IN_SET(RouteExpressionID, DeleteIDs);
  DELETE FROM WFRouteExpression WHERE FIND_IN_SET(RouteExpressionID, DeleteIDs);
  UPDATE WFRouteExpression r JOIN (
    SELECT RouteExpressionID, ROW_NUMBER() OVER (PARTITION BY WFTaskTemplateID ORDER BY ListOrder, RouteExpressionID) - 1 AS n
    FROM WFRouteExpression WHERE WFTaskTemplateID IN (SELECT WFTaskTemplateID FROM WFRouteExpressionLeft)) a
    ON a.RouteExpressionID = r.RouteExpressionID
  SET r.ListOrder = a.n;
  DROP TEMPORARY TABLE WFRouteExpressionLeft;
END$$

-- Business types. A code stands once; a type that a template uses stays.

CREATE PROCEDURE P1AddWFBisType(IN p_xmlWFBisType LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFBisType;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/WFBisType)') DO
    SET e = CONCAT('/root/WFBisType[', i, ']');
    IF EXISTS (SELECT 1 FROM WFBisType WHERE WFBisTypeCode = WFXmlValue(x, CONCAT(e, '/WFBisTypeCode'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '业务分类编码已存在';
    END IF;
    INSERT INTO WFBisType (WFBisTypeID, WFBisTypeCode, WFBisTypeName, Description, IsValid, GroupName, IconPath)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/WFBisTypeID')), CAST(UUID() AS CHAR)),
      WFXmlValue(x, CONCAT(e, '/WFBisTypeCode')),
      WFXmlValue(x, CONCAT(e, '/WFBisTypeName')),
      WFXmlValue(x, CONCAT(e, '/Description')),
      (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/GroupName')),
      WFXmlValue(x, CONCAT(e, '/IconPath')));
    SET ids = CONCAT(ids, (SELECT WFBisTypeID FROM WFBisType WHERE WFBisTypeCode = WFXmlValue(x, CONCAT(e, '/WFBisTypeCode'))), ',');
    SET i = i + 1;
  END WHILE;
  SELECT WFBisTypeID, WFBisTypeCode, WFBisTypeName, Description, IsValid, GroupName, IconPath
  FROM WFBisType WHERE FIND_IN_SET(WFBisTypeID, ids) ORDER BY WFBisTypeCode;
END$$

CREATE PROCEDURE P1UpdateWFBisType(IN p_xmlWFBisType LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlWFBisType;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/WFBisType)') DO
    SET e = CONCAT('/root/WFBisType[', i, ']');
    IF EXISTS (SELECT 1 FROM WFBisType WHERE WFBisTypeCode = WFXmlValue(x, CONCAT(e, '/WFBisTypeCode'))
               AND WFBisTypeID <> WFXmlValue(x, CONCAT(e, '/WFBisTypeID'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '业务分类编码已存在';
    END IF;
    UPDATE WFBisType SET
      WFBisTypeCode = IF(WFXmlHas(x, CONCAT(e, '/WFBisTypeCode')), WFXmlValue(x, CONCAT(e, '/WFBisTypeCode')), WFBisTypeCode),
      WFBisTypeName = IF(WFXmlHas(x, CONCAT(e, '/WFBisTypeName')), WFXmlValue(x, CONCAT(e, '/WFBisTypeName')), WFBisTypeName),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid),
      GroupName = IF(WFXmlHas(x, CONCAT(e, '/GroupName')), WFXmlValue(x, CONCAT(e, '/GroupName')), GroupName),
      IconPath = IF(WFXmlHas(x, CONCAT(e, '/IconPath')), WFXmlValue(x, CONCAT(e, '/IconPath')), IconPath)
    WHERE WFBisTypeID = WFXmlValue(x, CONCAT(e, '/WFBisTypeID'));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteWFBisType(IN p_WFBisTypeIDs TEXT)
BEGIN
  IF EXISTS (SELECT 1 FROM WFTemplate WHERE FIND_IN_SET(WFBisTypeID, p_WFBisTypeIDs)) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '业务分类已被流程模板使用，不能删除';
  END IF;
  DELETE FROM UserBisType WHERE FIND_IN_SET(WFBisTypeID, p_WFBisTypeIDs);
  DELETE FROM DutyBisType WHERE FIND_IN_SET(WFBisTypeID, p_WFBisTypeIDs);
  DELETE FROM WFBisType WHERE FIND_IN_SET(WFBisTypeID, p_WFBisTypeIDs);
END$$

-- The business types granted to an identity (IdentityType of 005): a user (0) through the user's
-- duties and the duties held, a duty (1) in any organisation, an organisation (2) to its duties,
-- a user's duty (3, a CYUserDuty id) to it and to its duty in its organisation.
CREATE PROCEDURE P1GetWFBisType(IN IdentityType INT, IN IdentityID VARCHAR(36))
  SELECT * FROM (
    SELECT b.WFBisTypeID, b.WFBisTypeCode, b.WFBisTypeName, b.Description, b.IsValid, b.GroupName, b.IconPath,
      EXISTS (SELECT 1 FROM CYUserDuty d JOIN UserBisType u ON u.UserDutyID = d.UserDutyID AND u.WFBisTypeID = b.WFBisTypeID
              WHERE (IdentityType = 0 AND d.UserID = IdentityID) OR (IdentityType = 3 AND d.UserDutyID = IdentityID)) AS IsUserWFBisType,
      EXISTS (SELECT 1 FROM DutyBisType g WHERE g.WFBisTypeID = b.WFBisTypeID
              AND ((IdentityType = 1 AND g.DutyID = IdentityID) OR (IdentityType = 2 AND g.OrgID = IdentityID)
                OR (IdentityType IN (0, 3) AND EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.OrgID = g.OrgID AND d.DutyID = g.DutyID
                    AND ((IdentityType = 0 AND d.UserID = IdentityID) OR (IdentityType = 3 AND d.UserDutyID = IdentityID)))))) AS IsDutyWFBisType
    FROM WFBisType b) a
  WHERE a.IsUserWFBisType OR a.IsDutyWFBisType
  ORDER BY a.WFBisTypeCode$$

-- The business types a user may start in an organisation (and duty, when given).
CREATE PROCEDURE P1UserWFBisTypeGet(IN UserID VARCHAR(36), IN OrgID VARCHAR(36), IN DutyID VARCHAR(36))
  SELECT b.WFBisTypeID, b.WFBisTypeCode, b.WFBisTypeName, b.Description, b.IsValid, b.GroupName,
         OrgID AS DutyDeptID, o.OrgName, 1 AS Checked, 1 AS NewChecked,
         EXISTS (SELECT 1 FROM CYUserDuty d JOIN UserBisType u ON u.UserDutyID = d.UserDutyID
                 WHERE d.UserID = UserID AND d.OrgID = OrgID AND (IFNULL(DutyID, '') = '' OR d.DutyID = DutyID)
                   AND u.WFBisTypeID = b.WFBisTypeID) AS IsUserWFBisType,
         EXISTS (SELECT 1 FROM CYUserDuty d JOIN DutyBisType g ON g.OrgID = d.OrgID AND g.DutyID = d.DutyID
                 WHERE d.UserID = UserID AND d.OrgID = OrgID AND (IFNULL(DutyID, '') = '' OR d.DutyID = DutyID)
                   AND g.WFBisTypeID = b.WFBisTypeID) AS IsDutyWFBisType
  FROM WFBisType b LEFT JOIN CYOrg o ON o.OrgID = OrgID
  WHERE b.IsValid = 1 AND WFUserHasBisType(UserID, OrgID, DutyID, b.WFBisTypeID)
  ORDER BY b.GroupName, b.WFBisTypeCode$$

-- The authorisation list of a user in one organisation and duty: every business type, Checked when
-- granted to the user there, IsDutyWFBisType when granted to the duty there.
CREATE PROCEDURE P1UserBizTypeAuthorizeGet(IN UserID VARCHAR(36), IN OrgID VARCHAR(36), IN DutyID VARCHAR(36))
  SELECT b.WFBisTypeID, b.WFBisTypeCode, b.WFBisTypeName, b.Description, b.IsValid, b.GroupName,
         d.UserDutyID, OrgID AS DutyDeptID, o.OrgName,
         (u.WFBisTypeID IS NOT NULL) AS IsUserWFBisType, (u.WFBisTypeID IS NOT NULL) AS Checked, (u.WFBisTypeID IS NOT NULL) AS NewChecked,
         EXISTS (SELECT 1 FROM DutyBisType g WHERE g.OrgID = OrgID AND g.DutyID = DutyID AND g.WFBisTypeID = b.WFBisTypeID) AS IsDutyWFBisType
  FROM WFBisType b
  LEFT JOIN CYUserDuty d ON d.UserID = UserID AND d.OrgID = OrgID AND d.DutyID = DutyID
  LEFT JOIN UserBisType u ON u.UserDutyID = d.UserDutyID AND u.WFBisTypeID = b.WFBisTypeID
  LEFT JOIN CYOrg o ON o.OrgID = OrgID
  ORDER BY b.GroupName, b.WFBisTypeCode$$

-- The user's grants: each item grants its business type to its user's duty (UserDutyID) when
-- NewChecked, and takes it back when not.
CREATE PROCEDURE P1UserBizTypeAuthorizeUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/UserBizTypeAuthorize)') DO
    SET e = CONCAT('/root/UserBizTypeAuthorize[', i, ']');
    IF WFXmlValue(x, CONCAT(e, '/NewChecked')) = 'true' THEN
      INSERT IGNORE INTO UserBisType (UserDutyID, WFBisTypeID)
      VALUES (WFXmlValue(x, CONCAT(e, '/UserDutyID')), WFXmlValue(x, CONCAT(e, '/WFBisTypeID')));
    ELSE
      DELETE FROM UserBisType WHERE UserDutyID = WFXmlValue(x, CONCAT(e, '/UserDutyID'))
        AND WFBisTypeID = WFXmlValue(x, CONCAT(e, '/WFBisTypeID'));
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

DELIMITER ;
