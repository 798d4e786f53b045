-- Indicator types, indicators (their tables: db/340) and indicator values (017 IndicatorValues,
-- XmlRoot IndicatorValue): the value of an indicator in a form instance, and so in a workflow
-- instance. Both trees keep their parent id, IsLowest and Level. Id lists of the deletes are
-- joined with ';' (009), the others with ','; both are taken.

CREATE TABLE IndicatorValue (
  IndicatorValueID VARCHAR(36) NOT NULL PRIMARY KEY,
  IndicatorID VARCHAR(36), FormInstanceID VARCHAR(36), IndicatorValue VARCHAR(2000),
  KEY (FormInstanceID), KEY (IndicatorID)
);

-- The budget indicators' resource type, whose id 009's GetLeafIndicators names (its tree: db/350).
INSERT INTO ResourceType (ResourceTypeID, ResourceTypeCode, ResourceTypeName, EnumValue, TableName, PKeyField, CodeField, NameField, IsSelfJoin, ParentIDField)
VALUES ('C4227FD5-6BEF-44F4-876C-345E7ACBCB9E', 'BudgeIndicator', '预算核算项', 21, 'BudgeIndicator', 'BudgeIndicatorID', 'BudgeIndicatorCode', 'BudgeIndicatorName', 1, 'PBudgeIndicatorID');

DELIMITER $$

-- An id list joined with ';' or ','.
CREATE FUNCTION FormIdList(ids TEXT) RETURNS TEXT DETERMINISTIC
  RETURN REPLACE(ids, ';', ',')$$

-- IsLowest and Level of every row of the tree tbl (id column idCol, parent column pidCol): a row
-- without children is lowest; a row without a parent in the table is at level 1.
CREATE PROCEDURE FormTreeFix(IN tbl VARCHAR(64), IN idCol VARCHAR(64), IN pidCol VARCHAR(64))
BEGIN
  IF (SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tbl
      AND COLUMN_NAME IN (idCol, pidCol, 'IsLowest', 'Level')) <> 4 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'FormTreeFix: no such tree';
  END IF;
  SET @ftSql = CONCAT('UPDATE `', tbl, '` t LEFT JOIN (SELECT DISTINCT `', pidCol, '` AS p FROM `', tbl,
    '`) c ON c.p = t.`', idCol, '` SET t.IsLowest = (c.p IS NULL)');
  PREPARE s FROM @ftSql; EXECUTE s; DEALLOCATE PREPARE s;
  SET @ftSql = CONCAT('UPDATE `', tbl, '` t LEFT JOIN (SELECT DISTINCT `', idCol, '` AS i FROM `', tbl,
    '`) p ON p.i = t.`', pidCol, '` SET t.Level = 1 WHERE p.i IS NULL');
  PREPARE s FROM @ftSql; EXECUTE s; DEALLOCATE PREPARE s;
  SET @ftSql = CONCAT('UPDATE `', tbl, '` c JOIN `', tbl, '` p ON p.`', idCol, '` = c.`', pidCol,
    '` SET c.Level = p.Level + 1 WHERE c.Level <> p.Level + 1');
  PREPARE s FROM @ftSql;
  SET @ftRound = 0;
  fix: LOOP
    EXECUTE s;
    IF ROW_COUNT() = 0 OR @ftRound > 100 THEN LEAVE fix; END IF;
    SET @ftRound = @ftRound + 1;
  END LOOP;
  DEALLOCATE PREPARE s;
END$$

-- Indicator types

CREATE PROCEDURE P1GetIndicatorType(IN IdentityID VARCHAR(36), IN IdentityType VARCHAR(50))
  SELECT t.*, t.IndicatorTypeID AS BaseID, t.IndicatorTypeName AS Name, t.PIndicatorTypeID AS ParentID
  FROM IndicatorType t
  WHERE FormIdentitySees(11, t.IndicatorTypeID, t.CreateUserID, NULL, IdentityID, IFNULL(FormIdentityType(IdentityType), 0))
  ORDER BY t.Level, t.IndicatorTypeCode$$

-- Adds the types (a code another type holds is refused) and returns them.
CREATE PROCEDURE P1AddIndicatorType(IN p_xmlIndicatorType LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlIndicatorType;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE ids TEXT DEFAULT '';
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/IndicatorType)') DO
    SET e = CONCAT('/root/IndicatorType[', i, ']');
    IF EXISTS (SELECT 1 FROM IndicatorType WHERE IndicatorTypeCode = WFXmlValue(x, CONCAT(e, '/IndicatorTypeCode'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The indicator type code is used already';
    END IF;
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/IndicatorTypeID')), CAST(UUID() AS CHAR));
    CALL FormXmlSet('IndicatorType', 'IndicatorTypeID', id, x, e, 1);
    SET ids = CONCAT(ids, id, ','), i = i + 1;
  END WHILE;
  CALL FormTreeFix('IndicatorType', 'IndicatorTypeID', 'PIndicatorTypeID');
  SELECT t.*, t.IndicatorTypeID AS BaseID, t.IndicatorTypeName AS Name, t.PIndicatorTypeID AS ParentID
  FROM IndicatorType t WHERE FIND_IN_SET(t.IndicatorTypeID, ids);
END$$

CREATE PROCEDURE P1UpdateIndicatorType(IN p_xmlIndicatorType LONGTEXT)
BEGIN
  CALL FormXmlRows(p_xmlIndicatorType, 'IndicatorType', 'IndicatorType', 'IndicatorTypeID', 0);
  CALL FormTreeFix('IndicatorType', 'IndicatorTypeID', 'PIndicatorTypeID');
END$$

-- Deletes the types and the types under them; a type that indicators have is kept (an error).
CREATE PROCEDURE P1DeleteIndicatorType(IN p_IndicatorTypeIDs TEXT)
BEGIN
  DECLARE ids TEXT;
  SET SESSION group_concat_max_len = 1000000;
  WITH RECURSIVE s AS (SELECT IndicatorTypeID FROM IndicatorType WHERE FIND_IN_SET(IndicatorTypeID, FormIdList(p_IndicatorTypeIDs))
    UNION SELECT t.IndicatorTypeID FROM IndicatorType t JOIN s ON t.PIndicatorTypeID = s.IndicatorTypeID)
  SELECT GROUP_CONCAT(IndicatorTypeID) INTO ids FROM s;
  IF EXISTS (SELECT 1 FROM Indicator WHERE FIND_IN_SET(IndicatorTypeID, ids)) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Indicators have this indicator type';
  END IF;
  DELETE FROM IndicatorType WHERE FIND_IN_SET(IndicatorTypeID, ids);
  CALL FormTreeFix('IndicatorType', 'IndicatorTypeID', 'PIndicatorTypeID');
END$$

-- Indicators (BaseID, Name, ParentID: 017 IndicatorBase)

CREATE PROCEDURE P1GetIndicator(IN IdentityID VARCHAR(36), IN IdentityType VARCHAR(50))
  SELECT n.*, n.IndicatorID AS BaseID, n.IndicatorName AS Name, n.PIndicatorID AS ParentID FROM Indicator n
  WHERE FormIdentitySees(12, n.IndicatorID, n.CreateUserID, n.CreateDeptID, IdentityID, IFNULL(FormIdentityType(IdentityType), 0))
  ORDER BY n.Level, n.ListOrder, n.IndicatorCode$$

CREATE PROCEDURE P1GetIndicatorByID(IN p_IndicatorIDs TEXT)
  SELECT n.*, n.IndicatorID AS BaseID, n.IndicatorName AS Name, n.PIndicatorID AS ParentID FROM Indicator n
  WHERE FIND_IN_SET(n.IndicatorID, FormIdList(p_IndicatorIDs)) ORDER BY n.Level, n.ListOrder, n.IndicatorCode$$

-- The indicators of the types that the user sees.
CREATE PROCEDURE P1GetIndicatorByIndicatorType(IN p_UserID VARCHAR(36), IN p_IndicatorTypeID TEXT)
  SELECT n.*, n.IndicatorID AS BaseID, n.IndicatorName AS Name, n.PIndicatorID AS ParentID FROM Indicator n
  WHERE FIND_IN_SET(n.IndicatorTypeID, FormIdList(p_IndicatorTypeID))
    AND FormIdentitySees(12, n.IndicatorID, n.CreateUserID, n.CreateDeptID, p_UserID, 0)
  ORDER BY n.Level, n.ListOrder, n.IndicatorCode$$

-- The children of an indicator; without one, every indicator.
CREATE PROCEDURE P1GetIndicatorChildren(IN IndicatorID VARCHAR(36))
  SELECT n.*, n.IndicatorID AS BaseID, n.IndicatorName AS Name, n.PIndicatorID AS ParentID FROM Indicator n
  WHERE IFNULL(IndicatorID, '') = '' OR n.PIndicatorID = IndicatorID ORDER BY n.Level, n.ListOrder, n.IndicatorCode$$

-- Adds the indicators (a code another indicator holds is refused) and returns them.
CREATE PROCEDURE P1AddIndicator(IN p_xmlIndicator LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlIndicator;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE ids TEXT DEFAULT '';
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/Indicator)') DO
    SET e = CONCAT('/root/Indicator[', i, ']');
    IF EXISTS (SELECT 1 FROM Indicator WHERE IndicatorCode = WFXmlValue(x, CONCAT(e, '/IndicatorCode'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The indicator code is used already';
    END IF;
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/IndicatorID')), CAST(UUID() AS CHAR));
    CALL FormXmlSet('Indicator', 'IndicatorID', id, x, e, 1);
    SET ids = CONCAT(ids, id, ','), i = i + 1;
  END WHILE;
  CALL FormTreeFix('Indicator', 'IndicatorID', 'PIndicatorID');
  SELECT n.*, n.IndicatorID AS BaseID, n.IndicatorName AS Name, n.PIndicatorID AS ParentID
  FROM Indicator n WHERE FIND_IN_SET(n.IndicatorID, ids);
END$$

CREATE PROCEDURE P1UpdateIndicator(IN p_xmlIndicator LONGTEXT)
BEGIN
  CALL FormXmlRows(p_xmlIndicator, 'Indicator', 'Indicator', 'IndicatorID', 0);
  CALL FormTreeFix('Indicator', 'IndicatorID', 'PIndicatorID');
END$$

-- Deletes the indicators with the indicators under them and their values.
CREATE PROCEDURE P1DeleteIndicator(IN p_IndicatorIDs TEXT)
BEGIN
  DECLARE ids TEXT;
  SET SESSION group_concat_max_len = 1000000;
  WITH RECURSIVE s AS (SELECT IndicatorID FROM Indicator WHERE FIND_IN_SET(IndicatorID, FormIdList(p_IndicatorIDs))
    UNION SELECT n.IndicatorID FROM Indicator n JOIN s ON n.PIndicatorID = s.IndicatorID)
  SELECT GROUP_CONCAT(IndicatorID) INTO ids FROM s;
  DELETE FROM IndicatorValue WHERE FIND_IN_SET(IndicatorID, ids);
  DELETE FROM Indicator WHERE FIND_IN_SET(IndicatorID, ids);
  CALL FormTreeFix('Indicator', 'IndicatorID', 'PIndicatorID');
END$$

-- The lowest resources under the ids of a resource type (GetLeafIndicators: the budget indicators),
-- from the table its ResourceType row names; BaseID, Name and ParentID from its id, name and parent
-- columns; a resource type without its row has none.
CREATE PROCEDURE P1GetLowestDataByID(IN p_ResourceTypeID VARCHAR(36), IN p_ResourceID TEXT)
body: BEGIN
  DECLARE tbl, pk, nm, pid VARCHAR(64);
  SELECT TableName, PKeyField, NameField, ParentIDField INTO tbl, pk, nm, pid FROM ResourceType WHERE ResourceTypeID = p_ResourceTypeID;
  IF tbl IS NULL THEN
    SELECT NULL AS BaseID LIMIT 0;
    LEAVE body;
  END IF;
  IF (SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tbl
      AND COLUMN_NAME IN (pk, nm, pid)) <> 3 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The resource type names no tree';
  END IF;
  SET @ldSql = CONCAT('WITH RECURSIVE s AS (SELECT `', pk, '` AS i FROM `', tbl, '` WHERE FIND_IN_SET(`', pk, '`, ?)',
    ' UNION SELECT t.`', pk, '` FROM `', tbl, '` t JOIN s ON t.`', pid, '` = s.i)',
    ' SELECT t.*, t.`', pk, '` AS BaseID, t.`', nm, '` AS Name, t.`', pid, '` AS ParentID, 1 AS IsLowest',
    ' FROM `', tbl, '` t JOIN s ON s.i = t.`', pk, '` WHERE NOT EXISTS (SELECT 1 FROM `', tbl, '` c WHERE c.`', pid, '` = t.`', pk, '`)');
  SET @ldIds = FormIdList(p_ResourceID);
  PREPARE s FROM @ldSql; EXECUTE s USING @ldIds; DEALLOCATE PREPARE s;
END body$$

-- The items of a form template with the right the identity holds on each (db/340).
CREATE PROCEDURE P1GetIndicatorByFormTemplateID(IN p_FormTemplateID VARCHAR(36), IN p_IdentityID VARCHAR(36), IN p_IdentityType VARCHAR(50))
  CALL FormIndicatorPermissionGet(p_FormTemplateID, FormIdentityType(p_IdentityType), p_IdentityID)$$

-- Indicator values, with their indicator's name

CREATE PROCEDURE P1GetIndicatorValue(IN p_UserID VARCHAR(36))
  SELECT v.*, n.IndicatorName FROM IndicatorValue v JOIN FormInstance f ON f.FormInstanceID = v.FormInstanceID
  LEFT JOIN Indicator n ON n.IndicatorID = v.IndicatorID
  WHERE IFNULL(p_UserID, '') = '' OR f.CreateUserID = p_UserID ORDER BY f.CreateDT, n.ListOrder$$

CREATE PROCEDURE P1GetIndicatorValueByIndicatorID(IN p_IndicatorIDs TEXT)
  SELECT v.*, n.IndicatorName FROM IndicatorValue v LEFT JOIN Indicator n ON n.IndicatorID = v.IndicatorID
  WHERE FIND_IN_SET(v.IndicatorID, FormIdList(p_IndicatorIDs)) ORDER BY v.IndicatorID, v.FormInstanceID$$

CREATE PROCEDURE P1GetIndicatorValueByFormInstanceID(IN p_FormInstanceID VARCHAR(36))
  SELECT v.*, n.IndicatorName FROM IndicatorValue v LEFT JOIN Indicator n ON n.IndicatorID = v.IndicatorID
  WHERE v.FormInstanceID = p_FormInstanceID ORDER BY n.ListOrder, n.IndicatorCode$$

CREATE PROCEDURE P1GetIndicatorByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT v.*, n.IndicatorName FROM IndicatorValue v JOIN FormInstance f ON f.FormInstanceID = v.FormInstanceID
  LEFT JOIN Indicator n ON n.IndicatorID = v.IndicatorID
  WHERE f.WFInstanceID = p_WFInstanceID ORDER BY n.ListOrder, n.IndicatorCode$$

-- The values in the forms of the task's workflow instance (and of the instance given).
CREATE PROCEDURE P1GetIndicatorByTaskInstance(IN p_WFTaskInstanceID VARCHAR(36), IN p_WFInstanceID VARCHAR(36))
  SELECT v.*, n.IndicatorName FROM IndicatorValue v JOIN FormInstance f ON f.FormInstanceID = v.FormInstanceID
  LEFT JOIN Indicator n ON n.IndicatorID = v.IndicatorID
  WHERE (IFNULL(p_WFTaskInstanceID, '') = '' OR f.WFInstanceID = (SELECT k.WFInstanceID FROM WFTaskInstance k WHERE k.WFTaskInstanceID = p_WFTaskInstanceID))
    AND (IFNULL(p_WFInstanceID, '') = '' OR f.WFInstanceID = p_WFInstanceID)
  ORDER BY n.ListOrder, n.IndicatorCode$$

-- Those of them that take part in the flow: their form template's indicator, or an item that shows
-- the indicator, is IsInWF.
CREATE PROCEDURE P1GetInWFIndicatorByTaskInstance(IN p_WFTaskInstanceID VARCHAR(36), IN p_WFInstanceID VARCHAR(36))
  SELECT v.*, n.IndicatorName FROM IndicatorValue v JOIN FormInstance f ON f.FormInstanceID = v.FormInstanceID
  LEFT JOIN Indicator n ON n.IndicatorID = v.IndicatorID
  WHERE (IFNULL(p_WFTaskInstanceID, '') = '' OR f.WFInstanceID = (SELECT k.WFInstanceID FROM WFTaskInstance k WHERE k.WFTaskInstanceID = p_WFTaskInstanceID))
    AND (IFNULL(p_WFInstanceID, '') = '' OR f.WFInstanceID = p_WFInstanceID)
    AND (EXISTS (SELECT 1 FROM FormTemplateIndicator t WHERE t.FormTemplateID = f.FormTemplateID AND t.IndicatorID = v.IndicatorID AND t.IsInWF = 1)
      OR EXISTS (SELECT 1 FROM FormTemplateItem i WHERE i.FormTemplateID = f.FormTemplateID AND i.IndicatorID = v.IndicatorID AND i.IsInWF = 1))
  ORDER BY n.ListOrder, n.IndicatorCode$$

-- Adds the values; each belongs to a form instance (an unknown one is refused).
CREATE PROCEDURE P1AddIndicatorValue(IN XML LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  WHILE i <= ExtractValue(XML, 'count(/root/IndicatorValue)') DO
    IF NOT EXISTS (SELECT 1 FROM FormInstance WHERE FormInstanceID = WFXmlValue(XML, CONCAT('/root/IndicatorValue[', i, ']/FormInstanceID'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The indicator value belongs to no form instance';
    END IF;
    SET i = i + 1;
  END WHILE;
  CALL FormXmlRows(XML, 'IndicatorValue', 'IndicatorValue', 'IndicatorValueID', 1);
END$$

CREATE PROCEDURE P1UpdateIndicatorValue(IN XML LONGTEXT)
  CALL FormXmlRows(XML, 'IndicatorValue', 'IndicatorValue', 'IndicatorValueID', 0)$$

CREATE PROCEDURE P1DeleteIndicatorValue(IN p_IndicatorValueIDs TEXT)
  DELETE FROM IndicatorValue WHERE FIND_IN_SET(IndicatorValueID, FormIdList(p_IndicatorValueIDs))$$

DELIMITER ;
