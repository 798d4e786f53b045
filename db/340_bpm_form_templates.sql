-- Form templates (017 FormTemplate V1 and 016 FormTemplate V2 in one table), their items
-- (FormTemplateItem of db/200, with the V1 and V2 columns it lacks), extensions of templates and
-- items, the indicators a template uses, the V2 item groups, and the per-step rights on items and
-- groups (claims of a task template, IdentityType 4, on resource type FormIndicator 15 or
-- FormItemGroup -1). XML parameters: 007's Utility.Serializer documents, one element per property.

CREATE TABLE FormTemplate (
  FormTemplateID VARCHAR(36) NOT NULL PRIMARY KEY,
  WFBisTypeID VARCHAR(36), FormTemplateCode VARCHAR(100), FormTemplateName VARCHAR(200),
  FormTemplateType VARCHAR(50), FormTemplateVer VARCHAR(20), FormTemplateData LONGTEXT, FormTemplateStyle TEXT,
  FormTemplateStatus INT NOT NULL DEFAULT 0, CreateDeptID VARCHAR(36), CreateUserID VARCHAR(36), Creator VARCHAR(100),
  CreateDT DATETIME, Description VARCHAR(500), IsExternalForm TINYINT(1) NOT NULL DEFAULT 0, ObjectList VARCHAR(2000),
  Url VARCHAR(500), Content LONGTEXT, Regions LONGTEXT, EntityGroups LONGTEXT, AttachInfo LONGTEXT,
  LinkageJson LONGTEXT, JSFunction LONGTEXT
);

ALTER TABLE FormTemplateItem
  ADD COLUMN IF NOT EXISTS IsFixedValue TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS RegEx VARCHAR(500),
  ADD COLUMN IF NOT EXISTS IsDataRight TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsGroup TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsSum TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsFloatLine TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS DataSource INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS NodeType INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS ComputeType INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS RefItemID VARCHAR(36),
  ADD COLUMN IF NOT EXISTS AccreditationItem INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS Width INT,
  ADD COLUMN IF NOT EXISTS IndicatorItemID VARCHAR(36),
  ADD COLUMN IF NOT EXISTS RefText VARCHAR(500),
  ADD COLUMN IF NOT EXISTS MappingName VARCHAR(200),
  ADD COLUMN IF NOT EXISTS ItemEx TEXT,
  ADD COLUMN IF NOT EXISTS ControlID VARCHAR(100),
  ADD COLUMN IF NOT EXISTS TableName VARCHAR(100),
  ADD COLUMN IF NOT EXISTS TableField VARCHAR(100),
  ADD COLUMN IF NOT EXISTS ItemFormControID VARCHAR(36),
  ADD COLUMN IF NOT EXISTS ObjectAttrID VARCHAR(36),
  ADD COLUMN IF NOT EXISTS ColSpan INT,
  ADD COLUMN IF NOT EXISTS ValueRange VARCHAR(2000),
  ADD COLUMN IF NOT EXISTS FormItemGroupID VARCHAR(36),
  ADD COLUMN IF NOT EXISTS ParentColumn VARCHAR(100),
  ADD COLUMN IF NOT EXISTS SumType VARCHAR(20),
  ADD COLUMN IF NOT EXISTS Align VARCHAR(20),
  ADD COLUMN IF NOT EXISTS IsHide TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsReadOnly TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsWFInfo TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS IsBizOrg TINYINT(1) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS AttrPrecision INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS AttrLength INT NOT NULL DEFAULT 0,
  ADD KEY IF NOT EXISTS (FormTemplateID);

CREATE TABLE FormTemplateEx (
  FormTemplateExID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormTemplateID VARCHAR(36), ExtendType VARCHAR(50), Extends LONGTEXT, LastUpdateTime DATETIME,
  KEY (FormTemplateID)
);

CREATE TABLE FormTemplateItemEx (
  FormTemplateItemExID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormTemplateItemID VARCHAR(36), ExtendType VARCHAR(50), Extends LONGTEXT, LastUpdateTime DATETIME,
  KEY (FormTemplateItemID)
);

CREATE TABLE FormTemplateIndicator (
  FormTemplateIndicatorID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormTemplateID VARCHAR(36), IndicatorID VARCHAR(36),
  IsFill TINYINT(1) NOT NULL DEFAULT 0, IsInWF TINYINT(1) NOT NULL DEFAULT 0,
  KEY (FormTemplateID)
);

-- Indicators and their types (017 Indicator, IndicatorType; trees by PIndicatorID / PIndicatorTypeID
-- with IsLowest and Level), made here as the templates' indicators read them; db/360 holds their
-- procedures and values.
CREATE TABLE IndicatorType (
  IndicatorTypeID VARCHAR(36) NOT NULL PRIMARY KEY,
  IndicatorTypeCode VARCHAR(50), IndicatorTypeName VARCHAR(200), PIndicatorTypeID VARCHAR(36),
  Level INT NOT NULL DEFAULT 1, IsLowest TINYINT(1) NOT NULL DEFAULT 1, Creator VARCHAR(100), CreateUserID VARCHAR(36),
  CreateDT DATETIME, EffDate DATETIME, ExpDate DATETIME, IsValid TINYINT(1) NOT NULL DEFAULT 1, Description VARCHAR(500)
);

CREATE TABLE Indicator (
  IndicatorID VARCHAR(36) NOT NULL PRIMARY KEY,
  IndicatorTypeID VARCHAR(36), IndicatorCode VARCHAR(50), IndicatorName VARCHAR(200), PIndicatorID VARCHAR(36),
  Level INT NOT NULL DEFAULT 1, IsLowest TINYINT(1) NOT NULL DEFAULT 1, CalcUnitID VARCHAR(36),
  TimeSort SMALLINT NOT NULL DEFAULT 0, Formula VARCHAR(2000), RegEx VARCHAR(500), IsAmount TINYINT(1) NOT NULL DEFAULT 0,
  Digits SMALLINT NOT NULL DEFAULT 0, IsKiloSprit TINYINT(1) NOT NULL DEFAULT 0, IsCout TINYINT(1) NOT NULL DEFAULT 0,
  IsDown TINYINT(1) NOT NULL DEFAULT 0, IsCntrct TINYINT(1) NOT NULL DEFAULT 0, IsCollUp TINYINT(1) NOT NULL DEFAULT 0,
  IsAddUp TINYINT(1) NOT NULL DEFAULT 0, CreateDeptID VARCHAR(36), Creator VARCHAR(100), CreateUserID VARCHAR(36),
  CreateDT DATETIME, `Explain` VARCHAR(500), ListOrder INT NOT NULL DEFAULT 0, IsValid TINYINT(1) NOT NULL DEFAULT 1,
  EffDate DATETIME, ExpDate DATETIME, Desciption VARCHAR(500),
  KEY (PIndicatorID), KEY (IndicatorTypeID)
);

-- GroupType is the name the XML carries (Card, Table, Mixed), as 006 compares it.
CREATE TABLE FormItemGroup (
  FormItemGroupID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormTemplateID VARCHAR(36), GroupOrder INT NOT NULL DEFAULT 0, GroupCols INT NOT NULL DEFAULT 4,
  GroupName VARCHAR(200), GroupType VARCHAR(20), ParentGroupID VARCHAR(36), ObjectTableID VARCHAR(36),
  ObjectID VARCHAR(36), IsGlbGroup INT NOT NULL DEFAULT 0, IsShowGroupName TINYINT(1) NOT NULL DEFAULT 0,
  IsShowBorder TINYINT(1) NOT NULL DEFAULT 0, ParentTableGroupID VARCHAR(36), IDFTItemID VARCHAR(36),
  SIDFTItemID VARCHAR(36),
  KEY (FormTemplateID)
);

-- Rights (the authorization side's, db/120): a claim grants an identity a right on a resource
-- (Resources) of a resource type (its number, EnumValue); resource types name their tables.

DELIMITER $$

-- The right the identity holds on the resource, dflt when it holds none.
CREATE FUNCTION FormClaimRight(it INT, iid VARCHAR(36), rt INT, rid VARCHAR(36), dflt SMALLINT) RETURNS SMALLINT
  READS SQL DATA
  RETURN IFNULL((SELECT MIN(c.ClaimRight) FROM CYClaim c
    WHERE c.IdentityType = it AND c.IdentityID = iid AND c.EnumValue = rt AND c.Resources = rid), dflt)$$

-- Grants the right on the resource to the identity, in place of the one it held (as P1AddClaim).
CREATE PROCEDURE FormClaimSet(IN it INT, IN iid VARCHAR(36), IN rt INT, IN rid VARCHAR(36), IN r SMALLINT)
BEGIN
  IF EXISTS (SELECT 1 FROM CYClaim WHERE IdentityType = it AND IdentityID = iid AND EnumValue = rt AND Resources = rid) THEN
    UPDATE CYClaim SET ClaimRight = r WHERE IdentityType = it AND IdentityID = iid AND EnumValue = rt AND Resources = rid;
  ELSE
    INSERT INTO CYClaim (ClaimID, ClaimSetID, IdentityType, IdentityID, ResourceTypeID, EnumValue, Resources, ClaimRight)
    VALUES (UUID(), IFNULL((SELECT MIN(ClaimSetID) FROM CYClaim WHERE IdentityType = it AND IdentityID = iid), UUID()),
      it, iid, (SELECT MIN(ResourceTypeID) FROM ResourceType WHERE EnumValue = rt), rt, rid, r);
  END IF;
END$$

-- An identity type sent as its number or as a name (006 sends "WFTaskTemplate").
CREATE FUNCTION FormIdentityType(t VARCHAR(50)) RETURNS INT DETERMINISTIC
  RETURN CASE WHEN t REGEXP '^[0-9]+$' THEN CAST(t AS SIGNED)
    WHEN t = 'User' THEN 0 WHEN t = 'Duty' THEN 1 WHEN t = 'Org' THEN 2 WHEN t = 'UserDuty' THEN 3
    WHEN t IN ('TaskTemplate', 'WFTaskTemplate') THEN 4 WHEN t = 'WFTemplate' THEN 8 END$$

-- Writes the element e of x into the row of tbl whose keyCol is keyVal: each column of tbl that
-- has an element of its name takes its value (bools from true/false, dates from either form of
-- the serializer, an unset date "0001-01-01" left out, NULL as 0 in a NOT NULL column).
-- mode 1 adds the row (an id used already is an error), 2 adds it when missing, 0 only updates.
-- A CreateDT left empty takes the time of the add; LastUpdateTime always takes the time.
CREATE PROCEDURE FormXmlSet(IN tbl VARCHAR(64), IN keyCol VARCHAR(64), IN keyVal VARCHAR(36),
  IN x LONGTEXT, IN e VARCHAR(200), IN mode TINYINT)
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE col VARCHAR(64);
  DECLARE typ VARCHAR(64);
  DECLARE nul VARCHAR(3);
  DECLARE act TINYINT;
  DECLARE cur CURSOR FOR SELECT COLUMN_NAME, DATA_TYPE, IS_NULLABLE FROM information_schema.COLUMNS
    WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tbl AND COLUMN_NAME <> keyCol ORDER BY ORDINAL_POSITION;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  IF NOT EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tbl AND COLUMN_NAME = keyCol) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'FormXmlSet: no such table or key';
  END IF;
  SET @fxKey = keyVal;
  IF mode > 0 THEN
    SET @fxSql = CONCAT('INSERT ', IF(mode = 2, 'IGNORE ', ''), 'INTO `', tbl, '` (`', keyCol, '`) VALUES (?)');
    PREPARE s FROM @fxSql; EXECUTE s USING @fxKey; DEALLOCATE PREPARE s;
  END IF;
  OPEN cur;
  cols: LOOP
    FETCH cur INTO col, typ, nul;
    IF done THEN LEAVE cols; END IF;
    SET @fxVal = NULL, act = 1;
    IF col = 'LastUpdateTime' THEN
      SET @fxVal = NOW();
    ELSEIF WFXmlHas(x, CONCAT(e, '/', col)) THEN
      SET @fxVal = WFXmlValue(x, CONCAT(e, '/', col));
      IF typ = 'tinyint' THEN
        SET @fxVal = (LOWER(@fxVal) IN ('true', '1'));
      ELSEIF typ = 'datetime' AND @fxVal LIKE '0001-01-01%' THEN
        SET @fxVal = NULL, act = 0;
      ELSEIF typ = 'datetime' THEN
        SET @fxVal = LEFT(REPLACE(@fxVal, 'T', ' '), 19);
      END IF;
      IF @fxVal IS NULL AND nul = 'NO' THEN SET @fxVal = 0; END IF;
    ELSE
      SET act = 0;
    END IF;
    IF col = 'CreateDT' AND @fxVal IS NULL AND mode > 0 THEN
      SET @fxSql = CONCAT('UPDATE `', tbl, '` SET CreateDT = IFNULL(CreateDT, NOW()) WHERE `', keyCol, '` = ?');
      PREPARE s FROM @fxSql; EXECUTE s USING @fxKey; DEALLOCATE PREPARE s;
    ELSEIF act = 1 THEN
      SET @fxSql = CONCAT('UPDATE `', tbl, '` SET `', col, '` = ? WHERE `', keyCol, '` = ?');
      PREPARE s FROM @fxSql; EXECUTE s USING @fxVal, @fxKey; DEALLOCATE PREPARE s;
    END IF;
  END LOOP;
  CLOSE cur;
END$$

-- FormXmlSet for every element /root/elem of x; an element without its id gets a new one.
CREATE PROCEDURE FormXmlRows(IN x LONGTEXT, IN elem VARCHAR(64), IN tbl VARCHAR(64), IN keyCol VARCHAR(64), IN mode TINYINT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(200);
  WHILE i <= ExtractValue(x, CONCAT('count(/root/', elem, ')')) DO
    SET e = CONCAT('/root/', elem, '[', i, ']');
    CALL FormXmlSet(tbl, keyCol, IFNULL(WFXmlValue(x, CONCAT(e, '/', keyCol)), CAST(UUID() AS CHAR)), x, e, mode);
    SET i = i + 1;
  END WHILE;
END$$

-- Whether the identity sees the resource rid of resource type rt (a template 13, an indicator 12,
-- an indicator type 11): an administrator sees all; a user what he or an organisation he holds a
-- duty in made; an organisation its own; any identity what it is granted.
CREATE FUNCTION FormIdentitySees(rt INT, rid VARCHAR(36), createUser VARCHAR(36), createDept VARCHAR(36),
  iid VARCHAR(36), it INT) RETURNS TINYINT(1) READS SQL DATA
  RETURN IFNULL(iid, '') = ''
    OR (it = 0 AND (createUser = iid OR EXISTS (SELECT 1 FROM CYUser u WHERE u.UserID = iid AND u.IsAdmin)
                    OR EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = iid AND d.OrgID = createDept)))
    OR (it = 2 AND createDept = iid)
    OR FormClaimRight(it, iid, rt, rid, -1) >= 0$$

-- Templates

CREATE PROCEDURE P1GetFormTemplate(IN IdentityID VARCHAR(36), IN IdentityType VARCHAR(50))
  SELECT f.*, b.WFBisTypeName,
    EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = IdentityID AND d.OrgID = f.CreateDeptID) AS IsCurrentOrg
  FROM FormTemplate f LEFT JOIN WFBisType b ON b.WFBisTypeID = f.WFBisTypeID
  WHERE FormIdentitySees(13, f.FormTemplateID, f.CreateUserID, f.CreateDeptID, IdentityID, IFNULL(FormIdentityType(IdentityType), 0))
  ORDER BY f.FormTemplateCode, f.FormTemplateName$$

CREATE PROCEDURE P1GetFormTemplateByFormTemplateID(IN p_FormTemplateID TEXT)
  SELECT f.*, b.WFBisTypeName FROM FormTemplate f LEFT JOIN WFBisType b ON b.WFBisTypeID = f.WFBisTypeID
  WHERE FIND_IN_SET(f.FormTemplateID, p_FormTemplateID) ORDER BY FIND_IN_SET(f.FormTemplateID, p_FormTemplateID)$$

-- The forms of a workflow template: those it names or is granted (db/320's WFTemplateHasForm).
CREATE PROCEDURE P1GetFormTemplateByWFTemplateID(IN WFTemplateID VARCHAR(36))
  SELECT f.*, b.WFBisTypeName FROM WFTemplate w JOIN FormTemplate f ON WFTemplateHasForm(w.WFTemplateID, w.FormTemplateID, f.FormTemplateID)
  LEFT JOIN WFBisType b ON b.WFBisTypeID = f.WFBisTypeID
  WHERE w.WFTemplateID = WFTemplateID ORDER BY FIND_IN_SET(f.FormTemplateID, w.FormTemplateID)$$

-- The forms of an identity: those it is granted (010 grants a workflow template, IdentityType 8,
-- its form) and, for a workflow template, the forms it names.
CREATE PROCEDURE P1GetFormTemplateExpand(IN p_IdentityID VARCHAR(36))
  SELECT f.*, b.WFBisTypeName FROM FormTemplate f LEFT JOIN WFBisType b ON b.WFBisTypeID = f.WFBisTypeID
  WHERE EXISTS (SELECT 1 FROM CYClaim c WHERE c.IdentityID = p_IdentityID AND c.EnumValue = 13 AND c.Resources = f.FormTemplateID)
     OR EXISTS (SELECT 1 FROM WFTemplate w WHERE w.WFTemplateID = p_IdentityID AND FIND_IN_SET(f.FormTemplateID, w.FormTemplateID))
  ORDER BY f.FormTemplateCode, f.FormTemplateName$$

CREATE PROCEDURE P1GetFormTemplateByWFBisTypeID(IN p_WFBisTypeIDs TEXT)
  SELECT f.*, b.WFBisTypeName FROM FormTemplate f LEFT JOIN WFBisType b ON b.WFBisTypeID = f.WFBisTypeID
  WHERE FIND_IN_SET(f.WFBisTypeID, p_WFBisTypeIDs) ORDER BY f.FormTemplateCode, f.FormTemplateName$$

-- The forms of a task instance's workflow: those its instance fills, else those its template names or
-- is granted (db/320's WFTemplateHasForm).
CREATE PROCEDURE P1GetFormTemplateByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT f.*, b.WFBisTypeName FROM WFTaskInstance k JOIN WFInstance i ON i.WFInstanceID = k.WFInstanceID
  JOIN WFTemplate w ON w.WFTemplateID = i.WFTemplateID
  JOIN FormTemplate f ON f.FormTemplateID IN (SELECT fi.FormTemplateID FROM FormInstance fi WHERE fi.WFInstanceID = i.WFInstanceID)
    OR (NOT EXISTS (SELECT 1 FROM FormInstance fi WHERE fi.WFInstanceID = i.WFInstanceID) AND WFTemplateHasForm(w.WFTemplateID, w.FormTemplateID, f.FormTemplateID))
  LEFT JOIN WFBisType b ON b.WFBisTypeID = f.WFBisTypeID
  WHERE k.WFTaskInstanceID = p_WFTaskInstanceID$$

-- The sub-forms the items of the templates belong to, in the order of their first item.
CREATE PROCEDURE P1GetSubFormTemplateByFormTemplateID(IN p_FormTemplateIDs TEXT)
  SELECT i.SubFormTemplateID, i.FormTemplateID, s.FormTemplateName, MIN(i.ListOrder) AS ListOrder
  FROM FormTemplateItem i LEFT JOIN FormTemplate s ON s.FormTemplateID = i.SubFormTemplateID
  WHERE FIND_IN_SET(i.FormTemplateID, p_FormTemplateIDs) AND IFNULL(i.SubFormTemplateID, '') <> ''
  GROUP BY i.FormTemplateID, i.SubFormTemplateID, s.FormTemplateName ORDER BY i.FormTemplateID, ListOrder$$

CREATE PROCEDURE P1AddFormTemplate(IN p_xmlFormTemplate LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplate, 'FormTemplate', 'FormTemplate', 'FormTemplateID', 1)$$

-- V1 updates (p_xmlFormTemplate), V2 adds and updates (xml): a template not there yet is added.
CREATE PROCEDURE P1UpdateFormTemplate(IN p_xmlFormTemplate LONGTEXT, IN xml LONGTEXT)
  CALL FormXmlRows(IFNULL(p_xmlFormTemplate, xml), 'FormTemplate', 'FormTemplate', 'FormTemplateID', 2)$$

CREATE PROCEDURE P1UpdateFormTemplateNameByID(IN p_FormTemplateID VARCHAR(36), IN p_FormTemplateName VARCHAR(200))
  UPDATE FormTemplate SET FormTemplateName = p_FormTemplateName WHERE FormTemplateID = p_FormTemplateID$$

-- Deletes the templates with their items, extensions, indicators and groups. A template that a form
-- instance uses is kept: nothing is deleted and Return is 1 (for V2's DeleteIDs, an error).
CREATE PROCEDURE P1DeleteFormTemplate(IN p_FormTemplateIDs TEXT, OUT `Return` INT, IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT IFNULL(p_FormTemplateIDs, DeleteIDs);
  IF EXISTS (SELECT 1 FROM FormInstance WHERE FIND_IN_SET(FormTemplateID, ids)) THEN
    SET `Return` = 1;
    IF p_FormTemplateIDs IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The form template is used by a form instance';
    END IF;
  ELSE
    DELETE FROM FormTemplateItemEx WHERE FormTemplateItemID IN
      (SELECT FormTemplateItemID FROM FormTemplateItem WHERE FIND_IN_SET(FormTemplateID, ids));
    DELETE FROM FormTemplateItem WHERE FIND_IN_SET(FormTemplateID, ids);
    DELETE FROM FormTemplateEx WHERE FIND_IN_SET(FormTemplateID, ids);
    DELETE FROM FormTemplateIndicator WHERE FIND_IN_SET(FormTemplateID, ids);
    DELETE FROM FormItemGroup WHERE FIND_IN_SET(FormTemplateID, ids);
    DELETE FROM FormTemplate WHERE FIND_IN_SET(FormTemplateID, ids);
    SET `Return` = 0;
  END IF;
END$$

-- Template extensions

CREATE PROCEDURE P1GetFormTemplateEx(IN p_FormTemplateIDs TEXT)
  SELECT * FROM FormTemplateEx WHERE FIND_IN_SET(FormTemplateID, p_FormTemplateIDs) ORDER BY FormTemplateID, ExtendType$$

CREATE PROCEDURE P1AddFormTemplateEx(IN p_xmlFormTemplateEx LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateEx, 'FormTemplateEx', 'FormTemplateEx', 'FormTemplateExID', 1)$$

CREATE PROCEDURE P1UpdateFormTemplateEx(IN p_xmlFormTemplateEx LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateEx, 'FormTemplateEx', 'FormTemplateEx', 'FormTemplateExID', 0)$$

CREATE PROCEDURE P1DeleteFormTemplateEx(IN p_FormTemplateExID TEXT)
  DELETE FROM FormTemplateEx WHERE FIND_IN_SET(FormTemplateExID, p_FormTemplateExID)$$

-- Items, in their template's order: by group, then by ListOrder and ColOrder. IsWF is V2's name
-- for IsInWF. With an identity, ClaimRight is the right it holds on each item (只读 when none).

CREATE PROCEDURE P1GetFormTemplateItemByFormTemplateID(IN p_FormTemplateIDs TEXT, IN p_IdentityID VARCHAR(36), IN p_IdentityType VARCHAR(50))
  SELECT i.*, i.IsInWF AS IsWF, FormClaimRight(FormIdentityType(p_IdentityType), p_IdentityID, 15, i.FormTemplateItemID, 0) AS ClaimRight
  FROM FormTemplateItem i LEFT JOIN FormItemGroup g ON g.FormItemGroupID = i.FormItemGroupID
  WHERE FIND_IN_SET(i.FormTemplateID, p_FormTemplateIDs)
  ORDER BY FIND_IN_SET(i.FormTemplateID, p_FormTemplateIDs), g.GroupOrder, i.ListOrder, i.ColOrder$$

CREATE PROCEDURE P1GetFormTemplateItemByID(IN formTemplateItemId VARCHAR(36))
  SELECT i.*, i.IsInWF AS IsWF FROM FormTemplateItem i WHERE i.FormTemplateItemID = formTemplateItemId$$

-- The items a task's step may see: those of its workflow's forms (see
-- P1GetFormTemplateByWFTaskInstanceID) but the hidden ones (隐藏, 4), with the right its task
-- template holds and the value the instance's form holds.
CREATE PROCEDURE P1GetFormTemplateItemByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT * FROM (
    SELECT it.*, it.IsInWF AS IsWF, FormClaimRight(4, k.WFTaskTemplateID, 15, it.FormTemplateItemID, 0) AS ClaimRight,
      (SELECT fd.DataValue FROM FormInstance fi JOIN FormData fd ON fd.FormInstanceID = fi.FormInstanceID
       WHERE fi.WFInstanceID = k.WFInstanceID AND fd.FormTemplateItemID = it.FormTemplateItemID ORDER BY fd.RowNum LIMIT 1) AS DataValue
    FROM WFTaskInstance k JOIN WFInstance i ON i.WFInstanceID = k.WFInstanceID
    JOIN WFTemplate w ON w.WFTemplateID = i.WFTemplateID
    JOIN FormTemplateItem it ON it.FormTemplateID IN (SELECT fi.FormTemplateID FROM FormInstance fi WHERE fi.WFInstanceID = i.WFInstanceID)
      OR (NOT EXISTS (SELECT 1 FROM FormInstance fi WHERE fi.WFInstanceID = i.WFInstanceID) AND FIND_IN_SET(it.FormTemplateID, w.FormTemplateID))
    WHERE k.WFTaskInstanceID = p_WFTaskInstanceID) t
  WHERE t.ClaimRight <> 4 ORDER BY t.FormTemplateID, t.ListOrder, t.ColOrder$$

CREATE PROCEDURE P1AddFormTemplateItem(IN p_xmlFormTemplateItem LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateItem, 'FormTemplateItem', 'FormTemplateItem', 'FormTemplateItemID', 1)$$

CREATE PROCEDURE P1UpdateFormTemplateItem(IN p_xmlFormTemplateItem LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateItem, 'FormTemplateItem', 'FormTemplateItem', 'FormTemplateItemID', 0)$$

-- 006 saves a step's rights as claims and sends here what the item itself holds: IsFill, IsInWF.
CREATE PROCEDURE P1UpdateFormTemplateItemPermissions(IN p_xmlFormTemplateItem LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlFormTemplateItem;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/FormTemplateItem)') DO
    SET e = CONCAT('/root/FormTemplateItem[', i, ']');
    UPDATE FormTemplateItem SET
      IsFill = IF(WFXmlHas(x, CONCAT(e, '/IsFill')), (WFXmlValue(x, CONCAT(e, '/IsFill')) = 'true'), IsFill),
      IsInWF = IF(WFXmlHas(x, CONCAT(e, '/IsInWF')), (WFXmlValue(x, CONCAT(e, '/IsInWF')) = 'true'), IsInWF)
    WHERE FormTemplateItemID = WFXmlValue(x, CONCAT(e, '/FormTemplateItemID'));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteFormTemplateItem(IN p_FormTemplateItemIDs TEXT)
BEGIN
  DELETE FROM FormTemplateItemEx WHERE FIND_IN_SET(FormTemplateItemID, p_FormTemplateItemIDs);
  DELETE FROM FormTemplateItem WHERE FIND_IN_SET(FormTemplateItemID, p_FormTemplateItemIDs);
END$$

-- Item extensions

CREATE PROCEDURE P1GetFormTemplateItemEx(IN p_FormTemplateItemIDs TEXT)
  SELECT * FROM FormTemplateItemEx WHERE FIND_IN_SET(FormTemplateItemID, p_FormTemplateItemIDs)
  ORDER BY FormTemplateItemID, ExtendType$$

CREATE PROCEDURE P1AddFormTemplateItemEx(IN p_xmlFormTemplateItemEx LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateItemEx, 'FormTemplateItemEx', 'FormTemplateItemEx', 'FormTemplateItemExID', 1)$$

CREATE PROCEDURE P1UpdateFormTemplateItemEx(IN p_xmlFormTemplateItemEx LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateItemEx, 'FormTemplateItemEx', 'FormTemplateItemEx', 'FormTemplateItemExID', 0)$$

-- Deletes each extension of the XML: by its id, or, without one, its item's extension of its type.
CREATE PROCEDURE P1DeleteFormTemplateItemEx(IN p_xmlFormTemplateItemEx LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlFormTemplateItemEx;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/FormTemplateItemEx)') DO
    SET e = CONCAT('/root/FormTemplateItemEx[', i, ']');
    IF WFXmlValue(x, CONCAT(e, '/FormTemplateItemExID')) IS NOT NULL THEN
      DELETE FROM FormTemplateItemEx WHERE FormTemplateItemExID = WFXmlValue(x, CONCAT(e, '/FormTemplateItemExID'));
    ELSE
      DELETE FROM FormTemplateItemEx WHERE FormTemplateItemID = WFXmlValue(x, CONCAT(e, '/FormTemplateItemID'))
        AND ExtendType = WFXmlValue(x, CONCAT(e, '/ExtendType'));
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- Indicators of templates (the Indicator table: db/360)

CREATE PROCEDURE P1GetFormTemplateIndicator(IN FormTemplateID VARCHAR(36))
  SELECT t.* FROM FormTemplateIndicator t LEFT JOIN Indicator n ON n.IndicatorID = t.IndicatorID
  WHERE t.FormTemplateID = FormTemplateID ORDER BY n.ListOrder, n.IndicatorCode$$

-- The indicators of the templates the user sees (P1GetFormTemplate).
CREATE PROCEDURE P1GetFormTemplateIndicatorByUserID(IN p_UserID VARCHAR(36))
  SELECT t.* FROM FormTemplateIndicator t JOIN FormTemplate f ON f.FormTemplateID = t.FormTemplateID
  LEFT JOIN Indicator n ON n.IndicatorID = t.IndicatorID
  WHERE FormIdentitySees(13, f.FormTemplateID, f.CreateUserID, f.CreateDeptID, p_UserID, 0)
  ORDER BY t.FormTemplateID, n.ListOrder, n.IndicatorCode$$

CREATE PROCEDURE P1AddFormTemplateIndicator(IN p_xmlFormTemplateIndicator LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateIndicator, 'FormTemplateIndicator', 'FormTemplateIndicator', 'FormTemplateIndicatorID', 1)$$

CREATE PROCEDURE P1UpdateFormTemplateIndicator(IN p_xmlFormTemplateIndicator LONGTEXT)
  CALL FormXmlRows(p_xmlFormTemplateIndicator, 'FormTemplateIndicator', 'FormTemplateIndicator', 'FormTemplateIndicatorID', 0)$$

CREATE PROCEDURE P1DeleteFormTemplateIndicator(IN p_FormTemplateIndicatorIDs TEXT)
  DELETE FROM FormTemplateIndicator WHERE FIND_IN_SET(FormTemplateIndicatorID, p_FormTemplateIndicatorIDs)$$

-- Rights of a step on a form's items

-- The items of the template as 017 IndicatorPermission, with the right the identity holds on each
-- (只读 when none). IsDept: the item picks a department (NodeType BisDept 4 or BudgetOrg 6).
CREATE PROCEDURE FormIndicatorPermissionGet(IN formTemplateID VARCHAR(36), IN it INT, IN iid VARCHAR(36))
  SELECT f.FormTemplateName, n.IndicatorName, nt.IndicatorTypeName, i.FormTemplateItemID, i.IsFill, i.IsInWF,
    i.ItemName AS Description, IFNULL(i.DisplayName, i.ItemName) AS ItemName,
    FormClaimRight(it, iid, 15, i.FormTemplateItemID, 0) AS ClaimRight, i.ControlID AS CountrolID,
    i.NodeType IN (4, 6) AS IsDept, i.IsBizOrg
  FROM FormTemplateItem i JOIN FormTemplate f ON f.FormTemplateID = i.FormTemplateID
  LEFT JOIN Indicator n ON n.IndicatorID = i.IndicatorID
  LEFT JOIN IndicatorType nt ON nt.IndicatorTypeID = n.IndicatorTypeID
  WHERE i.FormTemplateID = formTemplateID ORDER BY i.ListOrder, i.ColOrder$$

CREATE PROCEDURE P1GetIndicatorPermissionByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36), IN p_FormTemplateID VARCHAR(36))
BEGIN
  DECLARE t VARCHAR(36);
  SELECT WFTaskTemplateID INTO t FROM WFTaskInstance WHERE WFTaskInstanceID = p_WFTaskInstanceID;
  CALL FormIndicatorPermissionGet(p_FormTemplateID, 4, t);
END$$

-- The task template's rights on the template's items (claims), and what each item holds itself.
CREATE PROCEDURE P1AddFormIndicatorPermission(IN p_FormTemplateID VARCHAR(36), IN p_WFTaskTemplateID VARCHAR(36), IN p_xmlIndicatorPermission LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlIndicatorPermission;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/IndicatorPermission)') DO
    SET e = CONCAT('/root/IndicatorPermission[', i, ']');
    SET id = (SELECT FormTemplateItemID FROM FormTemplateItem WHERE FormTemplateID = p_FormTemplateID
      AND FormTemplateItemID = WFXmlValue(x, CONCAT(e, '/FormTemplateItemID')));
    IF id IS NULL THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The item is not one of the form template';
    END IF;
    CALL FormClaimSet(4, p_WFTaskTemplateID, 15, id, IFNULL(WFXmlValue(x, CONCAT(e, '/ClaimRight')), 0));
    UPDATE FormTemplateItem SET IsFill = (WFXmlValue(x, CONCAT(e, '/IsFill')) = 'true'),
      IsInWF = (WFXmlValue(x, CONCAT(e, '/IsInWF')) = 'true') WHERE FormTemplateItemID = id;
    SET i = i + 1;
  END WHILE;
END$$

-- Form designer V2: item groups and items

CREATE PROCEDURE P1FormItemGroupGet(IN FormTemplateID VARCHAR(36))
  SELECT * FROM FormItemGroup g WHERE g.FormTemplateID = FormTemplateID ORDER BY g.GroupOrder$$

-- Adds the groups not there yet and updates the others.
CREATE PROCEDURE P1FormItemGroupUpdate(IN xml LONGTEXT)
  CALL FormXmlRows(xml, 'FormItemGroup', 'FormItemGroup', 'FormItemGroupID', 2)$$

-- Deletes the groups and the groups under them; their items stay, without a group.
CREATE PROCEDURE P1FormItemGroupDelete(IN DeleteIDs TEXT)
BEGIN
  UPDATE FormTemplateItem SET FormItemGroupID = NULL WHERE FormItemGroupID IN
    (SELECT FormItemGroupID FROM FormItemGroup WHERE FIND_IN_SET(FormItemGroupID, DeleteIDs) OR FIND_IN_SET(ParentGroupID, DeleteIDs));
  DELETE FROM FormItemGroup WHERE FIND_IN_SET(FormItemGroupID, DeleteIDs) OR FIND_IN_SET(ParentGroupID, DeleteIDs);
END$$

-- The template's groups with the right the identity holds on each (只读 when none; SMALLINT, as
-- 006 reads it).
CREATE PROCEDURE P1GetGroupByFormTemplateID(IN p_FormTemplateID VARCHAR(36), IN p_IdentityID VARCHAR(36), IN p_IdentityType VARCHAR(50))
  SELECT g.*, FormClaimRight(FormIdentityType(p_IdentityType), p_IdentityID, -1, g.FormItemGroupID, 0) AS ClaimRight
  FROM FormItemGroup g WHERE g.FormTemplateID = p_FormTemplateID ORDER BY g.GroupOrder$$

-- Adds the V2 items not there yet and updates the others; IsWF is written to IsInWF.
CREATE PROCEDURE P1FormTemplateItemUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  CALL FormXmlRows(xml, 'FormTemplateItem', 'FormTemplateItem', 'FormTemplateItemID', 2);
  WHILE i <= ExtractValue(xml, 'count(/root/FormTemplateItem)') DO
    SET e = CONCAT('/root/FormTemplateItem[', i, ']');
    IF WFXmlHas(xml, CONCAT(e, '/IsWF')) THEN
      UPDATE FormTemplateItem SET IsInWF = (WFXmlValue(xml, CONCAT(e, '/IsWF')) = 'true')
      WHERE FormTemplateItemID = WFXmlValue(xml, CONCAT(e, '/FormTemplateItemID'));
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

DELIMITER ;
