-- Form instances, their data and attachments; resource types, the resources they name and the item
-- sorts of indicators and budget indicators (009 FormObjectManager and BPMObjectManager.UserMapping, 001's
-- GetResourceByResourceTypeIDEx, AddToCommonDictItem and GetBudgeIndicatorProc).
-- FormInstance and FormData stand in db/200_workflow_tables.sql; the other areas' tables that these
-- procedures read (resource types, dictionaries, claims, form templates, indicators) in their own files.

CREATE TABLE FormInstanceAttachment (
  FormInstanceAttachmentID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormInstanceID VARCHAR(36), FileName VARCHAR(500), ExpandName VARCHAR(50), PathFileName VARCHAR(1000),
  FileSize VARCHAR(50), Creator VARCHAR(100), CreateUserID VARCHAR(36), CreateDT DATETIME,
  OrgId VARCHAR(36), OrgName VARCHAR(200),
  KEY (FormInstanceID)
);

-- Units of measure (017 CalcUnit).
CREATE TABLE CalcUnit (
  CalcUnitID VARCHAR(36) NOT NULL PRIMARY KEY,
  CalcUnitCode VARCHAR(50),
  CalcUnitName VARCHAR(100),
  CalcUnitSign VARCHAR(20),
  IsBase TINYINT(1) NOT NULL DEFAULT 0,
  BaseCalcUnitID VARCHAR(36),
  Coefficient DOUBLE NOT NULL DEFAULT 1,
  Remark VARCHAR(500),
  ListOrder INT NOT NULL DEFAULT 0,
  IsValid TINYINT(1) NOT NULL DEFAULT 1
);

-- Budget sorts and budget indicators (017), read here first; db/370 adds the budget's own columns.
CREATE TABLE BudgeSort (
  BudgeSortID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeSortCode VARCHAR(50),
  BudgeSortName VARCHAR(200),
  PBudgeSortID VARCHAR(36)
);

CREATE TABLE BudgeIndicator (
  BudgeIndicatorID VARCHAR(36) NOT NULL PRIMARY KEY,
  BudgeSortID VARCHAR(36),
  BudgeIndicatorCode VARCHAR(50),
  BudgeIndicatorName VARCHAR(200),
  PBudgeIndicatorID VARCHAR(36),
  CalcUnitID VARCHAR(36)
);

DELIMITER $$

-- The datetime of a date element: "yyyy-MM-dd HH:mm:ss" as 007 writes it, or XmlSerializer's
-- "yyyy-MM-ddTHH:mm:ss.fffffff+zz:zz"; NULL when absent or DateTime.MinValue.
CREATE FUNCTION FormXmlDate(x LONGTEXT, path VARCHAR(300)) RETURNS DATETIME DETERMINISTIC
  RETURN IF(LEFT(IFNULL(WFXmlValue(x, path), '0001'), 4) = '0001', NULL,
    CAST(REPLACE(LEFT(WFXmlValue(x, path), 19), 'T', ' ') AS DATETIME))$$

-- Whether a claim of the identity (IdentityType, IdentityID) is one of p_IdentityID's: its own, or
-- for a user one of the duties, organisations and user duties it holds.
CREATE FUNCTION IdentityHolds(p_IdentityID VARCHAR(36), p_Type INT, p_ID VARCHAR(36)) RETURNS TINYINT(1) READS SQL DATA
  RETURN p_ID = p_IdentityID
    OR EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = p_IdentityID
      AND ((p_Type = 1 AND p_ID = d.DutyID) OR (p_Type = 2 AND p_ID = d.OrgID) OR (p_Type = 3 AND p_ID = d.UserDutyID)))$$

-- Whether a claim (its resource type id and number) is on the resource type (its id and EnumValue).
CREATE FUNCTION ClaimOfType(p_ClaimType VARCHAR(36), p_ClaimEnum INT, p_TypeID VARCHAR(36), p_TypeEnum BIGINT)
  RETURNS TINYINT(1) DETERMINISTIC
  RETURN p_ClaimType = p_TypeID OR (p_TypeEnum <> 0 AND (p_ClaimEnum = p_TypeEnum OR p_ClaimType = CAST(p_TypeEnum AS CHAR)))$$

-- Whether an identity sees a resource: always when the type does not control data rights or no
-- identity is given; else when the identity holds a claim on that resource.
CREATE FUNCTION ResourceVisible(p_ResourceTypeID VARCHAR(36), p_ResourceID VARCHAR(36), p_IdentityID VARCHAR(36))
  RETURNS TINYINT(1) READS SQL DATA
  RETURN IFNULL(p_IdentityID, '') = ''
    OR NOT EXISTS (SELECT 1 FROM ResourceType WHERE ResourceTypeID = p_ResourceTypeID AND IsDataRight = 1)
    OR EXISTS (SELECT 1 FROM CYClaim c JOIN ResourceType t ON t.ResourceTypeID = p_ResourceTypeID
      WHERE ClaimOfType(c.ResourceTypeID, c.EnumValue, t.ResourceTypeID, t.EnumValue)
        AND c.Resources = p_ResourceID AND IdentityHolds(p_IdentityID, c.IdentityType, c.IdentityID))$$

-- Form instances

CREATE PROCEDURE P1AddFormInstance(IN p_xmlFormInstance LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlFormInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/FormInstance)') DO
    SET e = CONCAT('/root/FormInstance[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/FormInstanceID')), CAST(UUID() AS CHAR(36)));
    INSERT INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID, FormInstanceCode, FormInstanceData, BisDate, CreateDeptID, CreateUserID, Creator, CreateDT, IsCompleted, Description, FormTemplateStyle)
    VALUES (id,
      WFXmlValue(x, CONCAT(e, '/WFInstanceID')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateID')),
      WFXmlValue(x, CONCAT(e, '/FormInstanceCode')),
      WFXmlValue(x, CONCAT(e, '/FormInstanceData')),
      FormXmlDate(x, CONCAT(e, '/BisDate')),
      WFXmlValue(x, CONCAT(e, '/CreateDeptID')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      WFXmlValue(x, CONCAT(e, '/Creator')),
      IFNULL(FormXmlDate(x, CONCAT(e, '/CreateDT')), NOW()),
      (WFXmlValue(x, CONCAT(e, '/IsCompleted')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/Description')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateStyle')));
    SET ids = CONCAT(ids, id, ',');
    SET i = i + 1;
  END WHILE;
  SELECT * FROM FormInstance WHERE FIND_IN_SET(FormInstanceID, ids) ORDER BY CreateDT, FormInstanceID;
END$$

CREATE PROCEDURE P1UpdateFormInstance(IN p_xmlFormInstance LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlFormInstance;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/FormInstance)') DO
    SET e = CONCAT('/root/FormInstance[', i, ']');
    UPDATE FormInstance SET
      WFInstanceID = IF(WFXmlHas(x, CONCAT(e, '/WFInstanceID')), WFXmlValue(x, CONCAT(e, '/WFInstanceID')), WFInstanceID),
      FormTemplateID = IF(WFXmlHas(x, CONCAT(e, '/FormTemplateID')), WFXmlValue(x, CONCAT(e, '/FormTemplateID')), FormTemplateID),
      FormInstanceCode = IF(WFXmlHas(x, CONCAT(e, '/FormInstanceCode')), WFXmlValue(x, CONCAT(e, '/FormInstanceCode')), FormInstanceCode),
      FormInstanceData = IF(WFXmlHas(x, CONCAT(e, '/FormInstanceData')), WFXmlValue(x, CONCAT(e, '/FormInstanceData')), FormInstanceData),
      BisDate = IF(WFXmlHas(x, CONCAT(e, '/BisDate')), FormXmlDate(x, CONCAT(e, '/BisDate')), BisDate),
      CreateDeptID = IF(WFXmlHas(x, CONCAT(e, '/CreateDeptID')), WFXmlValue(x, CONCAT(e, '/CreateDeptID')), CreateDeptID),
      CreateUserID = IF(WFXmlHas(x, CONCAT(e, '/CreateUserID')), WFXmlValue(x, CONCAT(e, '/CreateUserID')), CreateUserID),
      Creator = IF(WFXmlHas(x, CONCAT(e, '/Creator')), WFXmlValue(x, CONCAT(e, '/Creator')), Creator),
      CreateDT = IF(WFXmlHas(x, CONCAT(e, '/CreateDT')), IFNULL(FormXmlDate(x, CONCAT(e, '/CreateDT')), CreateDT), CreateDT),
      IsCompleted = IF(WFXmlHas(x, CONCAT(e, '/IsCompleted')), (WFXmlValue(x, CONCAT(e, '/IsCompleted')) = 'true'), IsCompleted),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description),
      FormTemplateStyle = IF(WFXmlHas(x, CONCAT(e, '/FormTemplateStyle')), WFXmlValue(x, CONCAT(e, '/FormTemplateStyle')), FormTemplateStyle)
    WHERE FormInstanceID = WFXmlValue(x, CONCAT(e, '/FormInstanceID'));
    SET i = i + 1;
  END WHILE;
END$$

-- A form instance goes with its data and its attachments. Ids are separated by ',' or ';'.
CREATE PROCEDURE P1DeleteFormInstance(IN p_FormInstanceIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(p_FormInstanceIDs, ';', ',');
  DELETE FROM FormData WHERE FIND_IN_SET(FormInstanceID, ids);
  DELETE FROM FormInstanceAttachment WHERE FIND_IN_SET(FormInstanceID, ids);
  DELETE FROM FormInstance WHERE FIND_IN_SET(FormInstanceID, ids);
END$$

-- The forms a user made (all forms when no user is given), the newest first.
CREATE PROCEDURE P1GetFormInstance(IN p_UserID VARCHAR(36))
  SELECT * FROM FormInstance WHERE IFNULL(p_UserID, '') = '' OR CreateUserID = p_UserID
  ORDER BY CreateDT DESC, FormInstanceID$$

CREATE PROCEDURE P1GetFormInstanceByID(IN p_FormInstanceIDs TEXT)
  SELECT * FROM FormInstance WHERE FIND_IN_SET(FormInstanceID, REPLACE(p_FormInstanceIDs, ';', ','))
  ORDER BY CreateDT, FormInstanceID$$

CREATE PROCEDURE P1GetFormInstanceByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT * FROM FormInstance WHERE WFInstanceID = p_WFInstanceID ORDER BY CreateDT, FormInstanceID$$

CREATE PROCEDURE P1GetFormInstanceByWFInstanceIDAndFormTemplateID(IN p_WFInstanceID VARCHAR(36), IN p_FormTemplateID VARCHAR(36))
  SELECT * FROM FormInstance WHERE WFInstanceID = p_WFInstanceID
    AND (IFNULL(p_FormTemplateID, '') = '' OR FormTemplateID = p_FormTemplateID)
  ORDER BY CreateDT, FormInstanceID$$

-- The forms of the workflow instance that the task belongs to.
CREATE PROCEDURE P1GetFormInstanceByWFTaskInstanceID(IN p_WFTaskInstanceID VARCHAR(36))
  SELECT f.* FROM FormInstance f JOIN WFTaskInstance k ON k.WFInstanceID = f.WFInstanceID
  WHERE k.WFTaskInstanceID = p_WFTaskInstanceID ORDER BY f.CreateDT, f.FormInstanceID$$

CREATE PROCEDURE P1GetFormTemplateByFormInstanceID(IN p_FormInstanceID VARCHAR(36))
  SELECT t.* FROM FormTemplate t JOIN FormInstance f ON f.FormTemplateID = t.FormTemplateID
  WHERE f.FormInstanceID = p_FormInstanceID$$

-- Form data: one row per form instance, item and row number. Saving replaces, for each form
-- instance, the rows of the items it sends (every row number of them); p_user (V2) is the user
-- of rows that name none.
CREATE PROCEDURE P1AddFormData(IN p_xmlFormData LONGTEXT, IN p_user VARCHAR(36))
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlFormData;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  -- The rows are read into a copy first, so a row the table refuses leaves the saved data as it was.
  DROP TEMPORARY TABLE IF EXISTS FormDataSaved;
  CREATE TEMPORARY TABLE FormDataSaved LIKE FormData;
  WHILE i <= ExtractValue(x, 'count(/root/FormData)') DO
    SET e = CONCAT('/root/FormData[', i, ']');
    INSERT INTO FormDataSaved (FormDataID, FormInstanceID, BisDate, RowNum, FormTemplateItemID, DataValue, UserID, DataName, DataFullName)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/FormDataID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/FormInstanceID')),
      FormXmlDate(x, CONCAT(e, '/BisDate')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/RowNum')), 0),
      WFXmlValue(x, CONCAT(e, '/FormTemplateItemID')),
      WFXmlValue(x, CONCAT(e, '/DataValue')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/UserID')), NULLIF(p_user, '')),
      WFXmlValue(x, CONCAT(e, '/DataName')),
      WFXmlValue(x, CONCAT(e, '/DataFullName')));
    SET i = i + 1;
  END WHILE;
  DELETE d FROM FormData d WHERE EXISTS (SELECT 1 FROM FormDataSaved s
    WHERE s.FormInstanceID = d.FormInstanceID AND s.FormTemplateItemID <=> d.FormTemplateItemID);
  INSERT INTO FormData SELECT * FROM FormDataSaved;
  DROP TEMPORARY TABLE FormDataSaved;
END$$

-- The data of the form instances (V1 and V2 columns: the item's name, order, control and formula,
-- its group), or the data a user wrote (GetImprestFormDataByUserID).
CREATE PROCEDURE P1GetFormDataByFormInstanceID(IN p_FormInstanceIDs TEXT, IN p_UserID VARCHAR(36))
  SELECT d.*, i.ItemName, i.ListOrder, i.ControlType, i.Formula, i.FormItemGroupID, g.GroupName, g.GroupOrder
  FROM FormData d
  LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = d.FormTemplateItemID
  LEFT JOIN FormItemGroup g ON g.FormItemGroupID = i.FormItemGroupID
  WHERE (IFNULL(p_FormInstanceIDs, '') = '' OR FIND_IN_SET(d.FormInstanceID, REPLACE(p_FormInstanceIDs, ';', ',')))
    AND (IFNULL(p_UserID, '') = '' OR d.UserID = p_UserID)
    AND (IFNULL(p_FormInstanceIDs, '') <> '' OR IFNULL(p_UserID, '') <> '')
  ORDER BY d.FormInstanceID, g.GroupOrder, d.RowNum, i.ListOrder, d.FormTemplateItemID$$

-- Attachments

CREATE PROCEDURE P1AddFormInstanceAttachment(IN p_xmlFormInstanceAttachment LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlFormInstanceAttachment;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/FormInstanceAttachment)') DO
    SET e = CONCAT('/root/FormInstanceAttachment[', i, ']');
    INSERT INTO FormInstanceAttachment (FormInstanceAttachmentID, FormInstanceID, FileName, ExpandName, PathFileName, FileSize, Creator, CreateUserID, CreateDT, OrgId, OrgName)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/FormInstanceAttachmentID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/FormInstanceID')),
      WFXmlValue(x, CONCAT(e, '/FileName')),
      WFXmlValue(x, CONCAT(e, '/ExpandName')),
      WFXmlValue(x, CONCAT(e, '/PathFileName')),
      WFXmlValue(x, CONCAT(e, '/FileSize')),
      WFXmlValue(x, CONCAT(e, '/Creator')),
      WFXmlValue(x, CONCAT(e, '/CreateUserID')),
      IFNULL(FormXmlDate(x, CONCAT(e, '/CreateDT')), NOW()),
      WFXmlValue(x, CONCAT(e, '/OrgId')),
      WFXmlValue(x, CONCAT(e, '/OrgName')));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1GetFormInstanceAttachmentByFormInstanceID(IN p_FormInstanceIDs TEXT)
  SELECT * FROM FormInstanceAttachment WHERE FIND_IN_SET(FormInstanceID, REPLACE(p_FormInstanceIDs, ';', ','))
  ORDER BY CreateDT, FileName$$

CREATE PROCEDURE P1DeleteFormInstanceAttachment(IN p_FormInstanceAttachmentIDs TEXT)
  DELETE FROM FormInstanceAttachment WHERE FIND_IN_SET(FormInstanceAttachmentID, REPLACE(p_FormInstanceAttachmentIDs, ';', ','))$$

-- The columns of a table of this database: 列编码 its name, 列名 its comment (else its name).
CREATE PROCEDURE P0DataDict(IN TableName VARCHAR(64))
  SELECT c.COLUMN_NAME AS `列编码`, IF(c.COLUMN_COMMENT = '', c.COLUMN_NAME, c.COLUMN_COMMENT) AS `列名`
  FROM information_schema.COLUMNS c
  WHERE c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = TableName ORDER BY c.ORDINAL_POSITION$$

-- Resource types

CREATE PROCEDURE P1AddResourceType(IN p_xmlResourceType LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlResourceType;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ResourceType)') DO
    SET e = CONCAT('/root/ResourceType[', i, ']');
    INSERT INTO ResourceType (ResourceTypeID, ResourceTypeCode, ResourceTypeName, EnumValue, TableName, PKeyField, CodeField, NameField, IsSelfJoin, Remark, ListOrder, ClaimRight, IsFirstHand, IsDict, OrderField, IsDataRight, ProcName, ParentIDField, FullNameField)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/ResourceTypeID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/ResourceTypeCode')),
      WFXmlValue(x, CONCAT(e, '/ResourceTypeName')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/EnumValue')), 0),
      WFXmlValue(x, CONCAT(e, '/TableName')),
      WFXmlValue(x, CONCAT(e, '/PKeyField')),
      WFXmlValue(x, CONCAT(e, '/CodeField')),
      WFXmlValue(x, CONCAT(e, '/NameField')),
      (WFXmlValue(x, CONCAT(e, '/IsSelfJoin')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/Remark')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ClaimRight')), 0),
      (WFXmlValue(x, CONCAT(e, '/IsFirstHand')) = 'true'),
      (WFXmlValue(x, CONCAT(e, '/IsDict')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/OrderField')),
      (WFXmlValue(x, CONCAT(e, '/IsDataRight')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/ProcName')),
      WFXmlValue(x, CONCAT(e, '/ParentIDField')),
      WFXmlValue(x, CONCAT(e, '/FullNameField')));
    SET i = i + 1;
  END WHILE;
END$$

-- Saves each resource type of the XML: the row with its id changes, one not yet there is added.
CREATE PROCEDURE P1UpdateResourceType(IN p_xmlResourceType LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlResourceType;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/ResourceType)') DO
    SET e = CONCAT('/root/ResourceType[', i, ']');
    IF NOT EXISTS (SELECT 1 FROM ResourceType WHERE ResourceTypeID = WFXmlValue(x, CONCAT(e, '/ResourceTypeID'))) THEN
      INSERT INTO ResourceType (ResourceTypeID) VALUES (WFXmlValue(x, CONCAT(e, '/ResourceTypeID')));
    END IF;
    UPDATE ResourceType SET
      ResourceTypeCode = IF(WFXmlHas(x, CONCAT(e, '/ResourceTypeCode')), WFXmlValue(x, CONCAT(e, '/ResourceTypeCode')), ResourceTypeCode),
      ResourceTypeName = IF(WFXmlHas(x, CONCAT(e, '/ResourceTypeName')), WFXmlValue(x, CONCAT(e, '/ResourceTypeName')), ResourceTypeName),
      EnumValue = IF(WFXmlHas(x, CONCAT(e, '/EnumValue')), IFNULL(WFXmlValue(x, CONCAT(e, '/EnumValue')), 0), EnumValue),
      TableName = IF(WFXmlHas(x, CONCAT(e, '/TableName')), WFXmlValue(x, CONCAT(e, '/TableName')), TableName),
      PKeyField = IF(WFXmlHas(x, CONCAT(e, '/PKeyField')), WFXmlValue(x, CONCAT(e, '/PKeyField')), PKeyField),
      CodeField = IF(WFXmlHas(x, CONCAT(e, '/CodeField')), WFXmlValue(x, CONCAT(e, '/CodeField')), CodeField),
      NameField = IF(WFXmlHas(x, CONCAT(e, '/NameField')), WFXmlValue(x, CONCAT(e, '/NameField')), NameField),
      IsSelfJoin = IF(WFXmlHas(x, CONCAT(e, '/IsSelfJoin')), (WFXmlValue(x, CONCAT(e, '/IsSelfJoin')) = 'true'), IsSelfJoin),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), Remark),
      ListOrder = IF(WFXmlHas(x, CONCAT(e, '/ListOrder')), IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0), ListOrder),
      ClaimRight = IF(WFXmlHas(x, CONCAT(e, '/ClaimRight')), IFNULL(WFXmlValue(x, CONCAT(e, '/ClaimRight')), 0), ClaimRight),
      IsFirstHand = IF(WFXmlHas(x, CONCAT(e, '/IsFirstHand')), (WFXmlValue(x, CONCAT(e, '/IsFirstHand')) = 'true'), IsFirstHand),
      IsDict = IF(WFXmlHas(x, CONCAT(e, '/IsDict')), (WFXmlValue(x, CONCAT(e, '/IsDict')) = 'true'), IsDict),
      OrderField = IF(WFXmlHas(x, CONCAT(e, '/OrderField')), WFXmlValue(x, CONCAT(e, '/OrderField')), OrderField),
      IsDataRight = IF(WFXmlHas(x, CONCAT(e, '/IsDataRight')), (WFXmlValue(x, CONCAT(e, '/IsDataRight')) = 'true'), IsDataRight),
      ProcName = IF(WFXmlHas(x, CONCAT(e, '/ProcName')), WFXmlValue(x, CONCAT(e, '/ProcName')), ProcName),
      ParentIDField = IF(WFXmlHas(x, CONCAT(e, '/ParentIDField')), WFXmlValue(x, CONCAT(e, '/ParentIDField')), ParentIDField),
      FullNameField = IF(WFXmlHas(x, CONCAT(e, '/FullNameField')), WFXmlValue(x, CONCAT(e, '/FullNameField')), FullNameField)
    WHERE ResourceTypeID = WFXmlValue(x, CONCAT(e, '/ResourceTypeID'));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteResourceType(IN ResourceTypeIDs TEXT)
  DELETE FROM ResourceType WHERE FIND_IN_SET(ResourceTypeID, REPLACE(ResourceTypeIDs, ';', ','))$$

-- The resource types an identity sees: those that control data rights only where it holds a claim
-- of the type; ClaimRight is the highest right it holds on a resource of the type.
CREATE PROCEDURE P1GetResourceType(IN IdentityID VARCHAR(36), IN IdentityType INT)
  SELECT t.ResourceTypeID, t.ResourceTypeCode, t.ResourceTypeName, t.EnumValue, t.TableName, t.PKeyField,
    t.CodeField, t.NameField, t.IsSelfJoin, t.Remark, t.ListOrder, t.IsFirstHand, t.IsDict, t.OrderField,
    t.IsDataRight, t.ProcName, t.ParentIDField, t.FullNameField,
    IFNULL((SELECT MAX(c.ClaimRight) FROM CYClaim c
      WHERE ClaimOfType(c.ResourceTypeID, c.EnumValue, t.ResourceTypeID, t.EnumValue)
        AND ((c.IdentityType = IdentityType AND c.IdentityID = IdentityID)
          OR (IdentityType = 0 AND IdentityHolds(IdentityID, c.IdentityType, c.IdentityID)))), t.ClaimRight) AS ClaimRight
  FROM ResourceType t
  WHERE IFNULL(IdentityID, '') = '' OR t.IsDataRight = 0
    OR EXISTS (SELECT 1 FROM CYClaim c
      WHERE ClaimOfType(c.ResourceTypeID, c.EnumValue, t.ResourceTypeID, t.EnumValue)
        AND ((c.IdentityType = IdentityType AND c.IdentityID = IdentityID)
          OR (IdentityType = 0 AND IdentityHolds(IdentityID, c.IdentityType, c.IdentityID))))
  ORDER BY t.ListOrder, t.ResourceTypeCode$$

-- Resources: the rows of the table a resource type names (of a dictionary type, its sort's items),
-- as dictionary items (id, code, name, parent, whether it has no children, full name, the type's
-- code as DictItemSort). p_PDictItemID gives a tree type's level (empty: the top); p_ResourceName
-- narrows to names or codes that hold it; the identity sees what ResourceVisible lets it. The names of the table and its columns are
-- checked against information_schema before they go into the statement; the values are bound.
CREATE PROCEDURE P1GetResourceRows(IN p_ResourceTypeID VARCHAR(36), IN p_IdentityID VARCHAR(36),
  IN p_PDictItemID VARCHAR(36), IN p_ResourceName VARCHAR(200))
BEGIN
  DECLARE v_tbl, v_pk, v_code, v_name, v_parent, v_full, v_order, v_type VARCHAR(100);
  DECLARE v_tree, v_dict TINYINT(1);
  SELECT TableName, PKeyField, CodeField, NameField, ParentIDField, FullNameField, OrderField, ResourceTypeCode, IsSelfJoin, IsDict
    INTO v_tbl, v_pk, v_code, v_name, v_parent, v_full, v_order, v_type, v_tree, v_dict
  FROM ResourceType WHERE ResourceTypeID = p_ResourceTypeID;
  -- A column name is kept only when the table has it.
  SET v_pk = (SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = v_pk);
  IF v_pk IS NULL THEN
    SELECT NULL AS DictItemID FROM DUAL WHERE FALSE;
  ELSE
    SET v_code = IFNULL((SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = v_code), v_pk);
    SET v_name = IFNULL((SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = v_name), v_code);
    SET v_parent = IF(v_tree, (SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = v_parent), NULL);
    SET v_full = IFNULL((SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = v_full), v_name);
    SET v_order = IFNULL((SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = v_order), v_code);
    SET v_tbl = (SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl);
    -- A dictionary type (IsDict, or over the dictionary items) has the items of the sort whose id is
    -- the type's id or whose code is the type's code.
    SET v_dict = (v_dict OR v_tbl = 'CYDictItem') AND EXISTS (SELECT 1 FROM information_schema.COLUMNS
      WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = v_tbl AND COLUMN_NAME = 'DictSortID');
    -- The level: a tree type's children of p_PDictItemID (its top when empty); every row when the
    -- type is no tree or p_PDictItemID is '*'.
    SET @resource_sql = CONCAT('SELECT r.`', v_pk, '` AS DictItemID, r.`', v_code, '` AS DictItemCode, r.`', v_name, '` AS DictItemName, ',
      IF(v_parent IS NULL, 'NULL', CONCAT('r.`', v_parent, '`')), ' AS PDictItemID, ',
      IF(v_parent IS NULL, '1', CONCAT('NOT EXISTS (SELECT 1 FROM `', v_tbl, '` c WHERE c.`', v_parent, '` = r.`', v_pk, '`)')), ' AS IsLowest, ',
      'r.`', v_full, '` AS DictItemFullName, r.`', v_name, '` AS SummaryName, ? AS DictItemSort FROM `', v_tbl, '` r WHERE ',
      IF(v_parent IS NULL OR p_PDictItemID = '*', '(? IS NULL OR TRUE)', CONCAT('IFNULL(r.`', v_parent, '`, '''') = IFNULL(?, '''')')),
      ' AND (IFNULL(?, '''') = '''' OR r.`', v_name, '` LIKE CONCAT(''%'', ?, ''%'') OR r.`', v_code, '` LIKE CONCAT(?, ''%''))',
      IF(v_dict, ' AND (r.DictSortID = ? OR r.DictSortID IN (SELECT s.DictSortID FROM CYDictSort s WHERE s.DictSortCode = ?))',
        ' AND (? IS NULL OR TRUE) AND (? IS NULL OR TRUE)'),
      ' AND ResourceVisible(?, r.`', v_pk, '`, ?) ORDER BY r.`', v_order, '`, r.`', v_pk, '`');
    SET @resource_type_code = v_type, @resource_pid = p_PDictItemID, @resource_name = p_ResourceName,
        @resource_type = p_ResourceTypeID, @resource_identity = p_IdentityID;
    PREPARE resource_stmt FROM @resource_sql;
    EXECUTE resource_stmt USING @resource_type_code, @resource_pid, @resource_name, @resource_name, @resource_name,
      @resource_type, @resource_type_code, @resource_type, @resource_identity;
    DEALLOCATE PREPARE resource_stmt;
  END IF;
END$$

CREATE PROCEDURE P1GetResourceByResourceTypeID(IN p_ResourceTypeID VARCHAR(36), IN p_IdentityID VARCHAR(36), IN p_PDictItemID VARCHAR(36))
  CALL P1GetResourceRows(p_ResourceTypeID, p_IdentityID, p_PDictItemID, NULL)$$

-- The same rows, with the type's code as DictItemSort (001 and GetLimitItem read them as DictItemEx).
CREATE PROCEDURE P1GetResourceByResourceTypeIDEx(IN p_ResourceTypeID VARCHAR(36), IN p_IdentityID VARCHAR(36), IN p_PDictItemID VARCHAR(36))
  CALL P1GetResourceRows(p_ResourceTypeID, p_IdentityID, p_PDictItemID, NULL)$$

-- Resources of the type, at every level, whose name holds p_ResourceName or whose code starts with it.
CREATE PROCEDURE P1GetResourceByResource(IN p_ResourceTypeID VARCHAR(36), IN p_IdentityID VARCHAR(36), IN p_ResourceName VARCHAR(200))
  CALL P1GetResourceRows(p_ResourceTypeID, p_IdentityID, '*', IFNULL(p_ResourceName, ''))$$

-- The enabled items of a dictionary sort, as a tree (PDictItemID, IsLowest); the identity sees
-- those that the resource types over the dictionary items let it.
CREATE PROCEDURE P1GetResourceByDictSortID(IN p_DictSortID VARCHAR(36), IN p_IdentityID VARCHAR(36))
  SELECT i.DictItemID, i.DictItemCode, i.DictItemName, i.PID AS PDictItemID,
    NOT EXISTS (SELECT 1 FROM CYDictItem c WHERE c.PID = i.DictItemID) AS IsLowest,
    i.DictItemName AS DictItemFullName, i.DictItemName AS SummaryName
  FROM CYDictItem i
  WHERE i.DictSortID = p_DictSortID AND i.IsEnable = 1
    AND NOT EXISTS (SELECT 1 FROM ResourceType t WHERE t.TableName = 'CYDictItem' AND NOT ResourceVisible(t.ResourceTypeID, i.DictItemID, p_IdentityID))
  ORDER BY i.ListOrder, i.DictItemCode$$

-- Adds dictionary items (a ',' list, a trailing ',' allowed) to an organisation's common items of
-- a resource type; items it already holds stay once.
CREATE PROCEDURE P1AddCommDictItem(IN p_OrgID VARCHAR(36), IN p_ResourceTypeID VARCHAR(36), IN p_DictItemID TEXT)
BEGIN
  DECLARE rest TEXT DEFAULT CONCAT(REPLACE(IFNULL(p_DictItemID, ''), ';', ','), ',');
  DECLARE item VARCHAR(36);
  WHILE rest <> '' DO
    SET item = TRIM(SUBSTRING_INDEX(rest, ',', 1));
    SET rest = SUBSTRING(rest, LENGTH(SUBSTRING_INDEX(rest, ',', 1)) + 2);
    IF item <> '' AND NOT EXISTS (SELECT 1 FROM CommDictItemSet WHERE OrgID = p_OrgID AND DictItemID = item
        AND ResourceTypeID <=> p_ResourceTypeID) THEN
      INSERT INTO CommDictItemSet (CommDictItemSetID, OrgID, DictItemID, ResourceTypeID) VALUES (CAST(UUID() AS CHAR(36)), p_OrgID, item, p_ResourceTypeID);
    END IF;
  END WHILE;
END$$

CREATE PROCEDURE P1GetCalcUnit()
  SELECT * FROM CalcUnit WHERE IsValid = 1 ORDER BY ListOrder, CalcUnitCode$$

-- Item sorts and items of indicators (p_SortType 1: IndicatorType, Indicator) and of budget
-- indicators (0: BudgeSort, BudgeIndicator), with the IndicatorBase columns (BaseID, Name,
-- ParentID, IsLowest). A user sees the rows that ResourceVisible lets it see under the resource
-- types over that table.
CREATE FUNCTION ItemVisible(p_Table VARCHAR(64), p_ID VARCHAR(36), p_UserID VARCHAR(36)) RETURNS TINYINT(1) READS SQL DATA
  RETURN NOT EXISTS (SELECT 1 FROM ResourceType t WHERE t.TableName = p_Table AND NOT ResourceVisible(t.ResourceTypeID, p_ID, p_UserID))$$

CREATE PROCEDURE P1GetItemSorts(IN p_SortID VARCHAR(36), IN p_PSortID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
BEGIN
  IF p_SortType = 0 THEN
    SELECT s.*, s.BudgeSortID AS BaseID, s.BudgeSortName AS Name, s.PBudgeSortID AS ParentID,
      NOT EXISTS (SELECT 1 FROM BudgeSort c WHERE c.PBudgeSortID = s.BudgeSortID) AS IsLowest
    FROM BudgeSort s
    WHERE (p_SortID IS NULL OR s.BudgeSortID = p_SortID)
      AND (p_PSortID IS NULL OR IF(p_PSortID = '', IFNULL(s.PBudgeSortID, '') = '', s.PBudgeSortID = p_PSortID))
      AND ItemVisible('BudgeSort', s.BudgeSortID, p_UserID)
    ORDER BY s.BudgeSortCode;
  ELSE
    SELECT s.*, s.IndicatorTypeID AS BaseID, s.IndicatorTypeName AS Name, s.PIndicatorTypeID AS ParentID,
      NOT EXISTS (SELECT 1 FROM IndicatorType c WHERE c.PIndicatorTypeID = s.IndicatorTypeID) AS IsLowest
    FROM IndicatorType s
    WHERE (p_SortID IS NULL OR s.IndicatorTypeID = p_SortID)
      AND (p_PSortID IS NULL OR IF(p_PSortID = '', IFNULL(s.PIndicatorTypeID, '') = '', s.PIndicatorTypeID = p_PSortID))
      AND ItemVisible('IndicatorType', s.IndicatorTypeID, p_UserID)
    ORDER BY s.IndicatorTypeCode;
  END IF;
END$$

CREATE PROCEDURE P1GetItemSortBySortId(IN p_SortID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
  CALL P1GetItemSorts(IFNULL(p_SortID, ''), NULL, p_UserID, p_SortType)$$

-- The sorts under a sort (an empty id: the top sorts).
CREATE PROCEDURE P1GetItemSortByPSortId(IN p_PSortID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
  CALL P1GetItemSorts(NULL, IFNULL(p_PSortID, ''), p_UserID, p_SortType)$$

-- p_ItemID: one item; p_SortID: the top items of a sort; p_PItemID: the items under an item.
CREATE PROCEDURE P1GetItems(IN p_ItemID VARCHAR(36), IN p_SortID VARCHAR(36), IN p_PItemID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
BEGIN
  IF p_SortType = 0 THEN
    SELECT b.*, b.BudgeIndicatorID AS BaseID, b.BudgeIndicatorName AS Name, b.PBudgeIndicatorID AS ParentID,
      NOT EXISTS (SELECT 1 FROM BudgeIndicator c WHERE c.PBudgeIndicatorID = b.BudgeIndicatorID) AS IsLowest,
      u.CalcUnitName
    FROM BudgeIndicator b LEFT JOIN CalcUnit u ON u.CalcUnitID = b.CalcUnitID
    WHERE (p_ItemID IS NULL OR b.BudgeIndicatorID = p_ItemID)
      AND (p_SortID IS NULL OR (b.BudgeSortID = p_SortID AND NOT EXISTS (SELECT 1 FROM BudgeIndicator p
        WHERE p.BudgeIndicatorID = b.PBudgeIndicatorID AND p.BudgeSortID = b.BudgeSortID)))
      AND (p_PItemID IS NULL OR b.PBudgeIndicatorID = p_PItemID)
      AND ItemVisible('BudgeIndicator', b.BudgeIndicatorID, p_UserID)
    ORDER BY b.BudgeIndicatorCode;
  ELSE
    SELECT n.*, n.IndicatorID AS BaseID, n.IndicatorName AS Name, n.PIndicatorID AS ParentID,
      NOT EXISTS (SELECT 1 FROM Indicator c WHERE c.PIndicatorID = n.IndicatorID) AS IsLowest
    FROM Indicator n
    WHERE (p_ItemID IS NULL OR n.IndicatorID = p_ItemID)
      AND (p_SortID IS NULL OR (n.IndicatorTypeID = p_SortID AND NOT EXISTS (SELECT 1 FROM Indicator p
        WHERE p.IndicatorID = n.PIndicatorID AND p.IndicatorTypeID = n.IndicatorTypeID)))
      AND (p_PItemID IS NULL OR n.PIndicatorID = p_PItemID)
      AND ItemVisible('Indicator', n.IndicatorID, p_UserID)
    ORDER BY n.ListOrder, n.IndicatorCode;
  END IF;
END$$

CREATE PROCEDURE P1GetItemByItemId(IN p_ItemID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
  CALL P1GetItems(IFNULL(p_ItemID, ''), NULL, NULL, p_UserID, p_SortType)$$

CREATE PROCEDURE P1GetItemBySortID(IN p_SortID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
  CALL P1GetItems(NULL, IFNULL(p_SortID, ''), NULL, p_UserID, p_SortType)$$

CREATE PROCEDURE P1GetItemByPItemId(IN p_PItemID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_SortType INT)
  CALL P1GetItems(NULL, NULL, IFNULL(p_PItemID, ''), p_UserID, p_SortType)$$

DELIMITER ;
