-- References (001 RENREVANService.FormReferences, .BudgetSubjects and
-- .ObjectVoucherSettings): a reference definition (S1Ref_RefDefine) names a
-- table and its id, code, name, full name, parent and order columns, and the columns it may be
-- filtered by (FilterParameter, a ',' list); a form reference (S1Ref_FormRefMain) puts a definition
-- (and its detail definition) on a form template's item; its attributes (S1Ref_FormRefAttr) map
-- the table's columns onto form items, its parameters (S1Ref_FormRefParameter) give the filters
-- their values (fixed, from a form item, or the user: SysParameter 'UserID').
-- The reference data reads build their statement from the definition: every name is checked
-- against information_schema, every value is bound or read from a table.

CREATE TABLE S1Ref_RefDefine (
  RefID VARCHAR(36) NOT NULL PRIMARY KEY,
  RefName VARCHAR(200), RefType INT NOT NULL DEFAULT 0, ControlType INT NOT NULL DEFAULT 0,
  IDFld VARCHAR(64), CodeFld VARCHAR(64), NameFld VARCHAR(64), FullNameFld VARCHAR(64), PIDFld VARCHAR(64),
  OrderFLD VARCHAR(64), TableName VARCHAR(64), FilterParameter VARCHAR(500), ProcName VARCHAR(64),
  IsDataRight INT NOT NULL DEFAULT 0, IsCopyDetail INT NOT NULL DEFAULT 0, DetailRefID VARCHAR(36),
  ListOrder INT NOT NULL DEFAULT 0, Remark VARCHAR(500)
);

CREATE TABLE S1Ref_FormRefMain (
  FormRefID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormRefName VARCHAR(200), FormTemplateID VARCHAR(36), FormTemplateItemID VARCHAR(36), RefID VARCHAR(36),
  Has_DetailRef INT NOT NULL DEFAULT 0, DetailRefID VARCHAR(36), ListOrder INT NOT NULL DEFAULT 0, Remark VARCHAR(500),
  KEY (FormTemplateID), KEY (FormTemplateItemID)
);

CREATE TABLE S1Ref_FormRefAttr (
  FormRefAttrID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormRefID VARCHAR(36) NOT NULL, RefID VARCHAR(36), FormTemplateItemID VARCHAR(36), RefAttrID VARCHAR(64) NOT NULL,
  RefAttrName VARCHAR(200), DataValueFld VARCHAR(64), DispValueFld VARCHAR(64), ListOrder INT NOT NULL DEFAULT 0,
  IsDisp INT NOT NULL DEFAULT 0, IsTreeIDFld INT NOT NULL DEFAULT 0, Remark VARCHAR(500),
  UNIQUE KEY (FormRefID, RefID, RefAttrID)
);

CREATE TABLE S1Ref_FormRefParameter (
  ParameterID VARCHAR(36) NOT NULL PRIMARY KEY,
  FormRefID VARCHAR(36) NOT NULL, RefID VARCHAR(36), DispName VARCHAR(200), ParameterName VARCHAR(64) NOT NULL,
  ParameterValue VARCHAR(500), FormItemID VARCHAR(36), SysParameter VARCHAR(64), IsSysBind INT NOT NULL DEFAULT 0,
  ListOrder INT NOT NULL DEFAULT 0, Remark VARCHAR(500),
  UNIQUE KEY (FormRefID, RefID, ParameterName)
);

DELIMITER $$

-- Definitions

CREATE PROCEDURE PS1Ref_RefDefineGet()
  SELECT * FROM S1Ref_RefDefine ORDER BY ListOrder, RefName$$

-- Form references

CREATE PROCEDURE PS1Ref_FormRefMainGet(IN p_FormTemplateID VARCHAR(36))
  SELECT m.FormRefID, m.FormRefName, m.FormTemplateID, m.FormTemplateItemID,
    IFNULL(i.DisplayName, i.ItemName) AS FormTemplateItemName, m.RefID, d.RefName, m.Has_DetailRef, m.DetailRefID,
    m.ListOrder, m.Remark
  FROM S1Ref_FormRefMain m
  LEFT JOIN S1Ref_RefDefine d ON d.RefID = m.RefID
  LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = m.FormTemplateItemID
  WHERE m.FormTemplateID = p_FormTemplateID ORDER BY m.ListOrder, m.FormRefName$$

-- The form references on a template item (as PS1Ref_FormRefMainGet gives them).
CREATE PROCEDURE PS1Ref_FormItemRefMainGet(IN p_FormTemplateItemID VARCHAR(36))
  SELECT m.FormRefID, m.FormRefName, m.FormTemplateID, m.FormTemplateItemID,
    IFNULL(i.DisplayName, i.ItemName) AS FormTemplateItemName, m.RefID, d.RefName, m.Has_DetailRef, m.DetailRefID,
    m.ListOrder, m.Remark
  FROM S1Ref_FormRefMain m
  LEFT JOIN S1Ref_RefDefine d ON d.RefID = m.RefID
  LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = m.FormTemplateItemID
  WHERE m.FormTemplateItemID = p_FormTemplateItemID ORDER BY m.ListOrder, m.FormRefName$$

-- Saves each <S1Ref_FormRefMain>: the row with its id changes, a new one is added (an id is made
-- when it has none).
CREATE PROCEDURE PS1Ref_FormRefMainUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/S1Ref_FormRefMain)') DO
    SET e = CONCAT('/root/S1Ref_FormRefMain[', i, ']');
    INSERT INTO S1Ref_FormRefMain (FormRefID, FormRefName, FormTemplateID, FormTemplateItemID, RefID, Has_DetailRef, DetailRefID, ListOrder, Remark)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/FormRefID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/FormRefName')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateID')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateItemID')),
      WFXmlValue(x, CONCAT(e, '/RefID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/Has_DetailRef')), 0),
      WFXmlValue(x, CONCAT(e, '/DetailRefID')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE FormRefName = VALUES(FormRefName), FormTemplateID = VALUES(FormTemplateID),
      FormTemplateItemID = VALUES(FormTemplateItemID), RefID = VALUES(RefID), Has_DetailRef = VALUES(Has_DetailRef),
      DetailRefID = VALUES(DetailRefID), ListOrder = VALUES(ListOrder), Remark = VALUES(Remark);
    SET i = i + 1;
  END WHILE;
END$$

-- Form references go with their attributes and parameters. Ids are separated by ',' or ';'.
CREATE PROCEDURE PS1Ref_FormRefMainDelete(IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(DeleteIDs, ';', ',');
  DELETE FROM S1Ref_FormRefAttr WHERE FIND_IN_SET(FormRefID, ids);
  DELETE FROM S1Ref_FormRefParameter WHERE FIND_IN_SET(FormRefID, ids);
  DELETE FROM S1Ref_FormRefMain WHERE FIND_IN_SET(FormRefID, ids);
END$$

-- Attributes

-- The attributes saved for a form reference and a definition.
CREATE PROCEDURE PS1Ref_FormRefAttrGet(IN p_FormRefID VARCHAR(36), IN P_RefID VARCHAR(36))
  SELECT a.FormRefAttrID, a.FormRefID, a.RefID, a.FormTemplateItemID, IFNULL(i.DisplayName, i.ItemName) AS FormTemplateItemName,
    a.RefAttrID, a.RefAttrName, a.DataValueFld, a.DispValueFld, a.ListOrder, a.IsDisp, a.IsTreeIDFld, a.Remark
  FROM S1Ref_FormRefAttr a LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = a.FormTemplateItemID
  WHERE a.FormRefID = p_FormRefID AND (IFNULL(P_RefID, '') = '' OR a.RefID = P_RefID)
  ORDER BY a.ListOrder, a.RefAttrID$$

-- Every column of the definition's table as an attribute (RefAttrID its name, RefAttrName its
-- comment or name), with what the form reference saved for it; then saved ones the table lacks.
CREATE PROCEDURE PS1Ref_FormRefAttrGet_AllRefAttr(IN P_FormRefID VARCHAR(36), IN P_RefID VARCHAR(36))
  SELECT a.FormRefAttrID, P_FormRefID AS FormRefID, P_RefID AS RefID, a.FormTemplateItemID,
    IFNULL(i.DisplayName, i.ItemName) AS FormTemplateItemName, c.COLUMN_NAME AS RefAttrID,
    IFNULL(a.RefAttrName, IF(c.COLUMN_COMMENT = '', c.COLUMN_NAME, c.COLUMN_COMMENT)) AS RefAttrName,
    a.DataValueFld, a.DispValueFld, IFNULL(a.ListOrder, c.ORDINAL_POSITION) AS ListOrder, IFNULL(a.IsDisp, 0) AS IsDisp,
    IFNULL(a.IsTreeIDFld, 0) AS IsTreeIDFld, a.Remark
  FROM S1Ref_RefDefine d
  JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = d.TableName
  LEFT JOIN S1Ref_FormRefAttr a ON a.FormRefID = P_FormRefID AND a.RefID = d.RefID AND a.RefAttrID = c.COLUMN_NAME
  LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = a.FormTemplateItemID
  WHERE d.RefID = P_RefID
  UNION ALL
  SELECT a.FormRefAttrID, a.FormRefID, a.RefID, a.FormTemplateItemID, IFNULL(i.DisplayName, i.ItemName), a.RefAttrID,
    a.RefAttrName, a.DataValueFld, a.DispValueFld, a.ListOrder, a.IsDisp, a.IsTreeIDFld, a.Remark
  FROM S1Ref_FormRefAttr a LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = a.FormTemplateItemID
  WHERE a.FormRefID = P_FormRefID AND a.RefID = P_RefID AND NOT EXISTS (SELECT 1 FROM S1Ref_RefDefine d
    JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = d.TableName
    WHERE d.RefID = P_RefID AND c.COLUMN_NAME = a.RefAttrID)
  ORDER BY ListOrder, RefAttrID$$

-- Saves each <S1Ref_FormRefAttr>, one row per form reference, definition and attribute.
CREATE PROCEDURE PS1Ref_FormRefAttrUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/S1Ref_FormRefAttr)') DO
    SET e = CONCAT('/root/S1Ref_FormRefAttr[', i, ']');
    INSERT INTO S1Ref_FormRefAttr (FormRefAttrID, FormRefID, RefID, FormTemplateItemID, RefAttrID, RefAttrName, DataValueFld, DispValueFld, ListOrder, IsDisp, IsTreeIDFld, Remark)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/FormRefAttrID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/FormRefID')),
      WFXmlValue(x, CONCAT(e, '/RefID')),
      WFXmlValue(x, CONCAT(e, '/FormTemplateItemID')),
      WFXmlValue(x, CONCAT(e, '/RefAttrID')),
      WFXmlValue(x, CONCAT(e, '/RefAttrName')),
      WFXmlValue(x, CONCAT(e, '/DataValueFld')),
      WFXmlValue(x, CONCAT(e, '/DispValueFld')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsDisp')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsTreeIDFld')), 0),
      WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE FormTemplateItemID = VALUES(FormTemplateItemID), RefAttrName = VALUES(RefAttrName),
      DataValueFld = VALUES(DataValueFld), DispValueFld = VALUES(DispValueFld), ListOrder = VALUES(ListOrder),
      IsDisp = VALUES(IsDisp), IsTreeIDFld = VALUES(IsTreeIDFld), Remark = VALUES(Remark);
    SET i = i + 1;
  END WHILE;
END$$

-- Parameters

-- Every parameter of the definition (its FilterParameter list), with what the form reference saved
-- for it; then saved ones the list lacks.
CREATE PROCEDURE PS1Ref_FormRefParameterGet_AllRefParameter(IN P_FormRefID VARCHAR(36), IN P_RefID VARCHAR(36))
BEGIN
  DECLARE rest TEXT;
  DECLARE n INT DEFAULT 0;
  DROP TEMPORARY TABLE IF EXISTS RefParameterNames;
  CREATE TEMPORARY TABLE RefParameterNames (ParameterName VARCHAR(64) NOT NULL PRIMARY KEY, ListOrder INT NOT NULL);
  SELECT CONCAT(REPLACE(IFNULL(FilterParameter, ''), ';', ','), ',') INTO rest FROM S1Ref_RefDefine WHERE RefID = P_RefID;
  WHILE IFNULL(rest, '') <> '' DO
    SET n = n + 1;
    INSERT IGNORE INTO RefParameterNames SELECT TRIM(SUBSTRING_INDEX(rest, ',', 1)), n FROM DUAL WHERE TRIM(SUBSTRING_INDEX(rest, ',', 1)) <> '';
    SET rest = SUBSTRING(rest, LENGTH(SUBSTRING_INDEX(rest, ',', 1)) + 2);
  END WHILE;
  SELECT p.FormRefID, p.RefID, p.ParameterID, p.DispName, p.ParameterName, p.ParameterValue, p.FormItemID, p.FormItemName,
    p.SysParameter, p.IsSysBind, p.ListOrder, p.Remark
  FROM (
    SELECT P_FormRefID AS FormRefID, P_RefID AS RefID, s.ParameterID, IFNULL(s.DispName, r.ParameterName) AS DispName,
      r.ParameterName, s.ParameterValue, s.FormItemID, IFNULL(i.DisplayName, i.ItemName) AS FormItemName, s.SysParameter,
      IFNULL(s.IsSysBind, 0) AS IsSysBind, IFNULL(s.ListOrder, r.ListOrder) AS ListOrder, s.Remark
    FROM RefParameterNames r
    LEFT JOIN S1Ref_FormRefParameter s ON s.FormRefID = P_FormRefID AND s.RefID = P_RefID AND s.ParameterName = r.ParameterName
    LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = s.FormItemID
    UNION ALL
    SELECT s.FormRefID, s.RefID, s.ParameterID, s.DispName, s.ParameterName, s.ParameterValue, s.FormItemID,
      IFNULL(i.DisplayName, i.ItemName), s.SysParameter, s.IsSysBind, s.ListOrder, s.Remark
    FROM S1Ref_FormRefParameter s LEFT JOIN FormTemplateItem i ON i.FormTemplateItemID = s.FormItemID
    WHERE s.FormRefID = P_FormRefID AND s.RefID = P_RefID
      AND NOT EXISTS (SELECT 1 FROM RefParameterNames r WHERE r.ParameterName = s.ParameterName)) p
  ORDER BY p.ListOrder, p.ParameterName;
  DROP TEMPORARY TABLE RefParameterNames;
END$$

-- Saves each <S1Ref_FormRefParameter>, one row per form reference, definition and parameter name.
CREATE PROCEDURE PS1Ref_FormRefParameterUpdate(IN `xml` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `xml`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/S1Ref_FormRefParameter)') DO
    SET e = CONCAT('/root/S1Ref_FormRefParameter[', i, ']');
    INSERT INTO S1Ref_FormRefParameter (ParameterID, FormRefID, RefID, DispName, ParameterName, ParameterValue, FormItemID, SysParameter, IsSysBind, ListOrder, Remark)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/ParameterID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/FormRefID')),
      WFXmlValue(x, CONCAT(e, '/RefID')),
      WFXmlValue(x, CONCAT(e, '/DispName')),
      WFXmlValue(x, CONCAT(e, '/ParameterName')),
      WFXmlValue(x, CONCAT(e, '/ParameterValue')),
      WFXmlValue(x, CONCAT(e, '/FormItemID')),
      WFXmlValue(x, CONCAT(e, '/SysParameter')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsSysBind')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      WFXmlValue(x, CONCAT(e, '/Remark')))
    ON DUPLICATE KEY UPDATE DispName = VALUES(DispName), ParameterValue = VALUES(ParameterValue),
      FormItemID = VALUES(FormItemID), SysParameter = VALUES(SysParameter), IsSysBind = VALUES(IsSysBind),
      ListOrder = VALUES(ListOrder), Remark = VALUES(Remark);
    SET i = i + 1;
  END WHILE;
END$$

-- Reference data

-- The column of a table that a name gives (NULL when it has none).
CREATE FUNCTION RefColumn(p_Table VARCHAR(64), p_Name VARCHAR(64)) RETURNS VARCHAR(64) READS SQL DATA
  RETURN (SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = p_Table
    AND COLUMN_NAME = p_Name)$$

-- The rows of the table of the form reference's definition (its detail definition when
-- p_IsDetailRef is not 0): p_Columns 'all' gives ID, Code, Name, FullName, PID and IsLowest from the
-- definition's columns and then every column of the table, 'idname' ID and Name. Filters: the
-- parameters (the form reference's fixed values and the user for SysParameter 'UserID', then those
-- of p_ParameterXml, <root><X><ParameterName/><ParameterValue/></X>…</root>) that name a column;
-- p_SelectedID, a ',' list of ids, when given; for a definition with IsDataRight, the rows the user
-- holds a claim on (CYClaim, resource type the definition's RefID).
CREATE PROCEDURE RefDataRows(IN p_FormRefID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_IsDetailRef INT,
  IN p_ParameterXml LONGTEXT, IN p_SelectedID TEXT, IN p_Columns VARCHAR(10))
BEGIN
  DECLARE v_ref, v_detail VARCHAR(36);
  DECLARE v_tbl, v_id, v_code, v_name, v_full, v_pid, v_order VARCHAR(64);
  DECLARE v_right INT;
  DECLARE v_where TEXT DEFAULT '';
  DECLARE i INT DEFAULT 1;
  DECLARE done INT DEFAULT 0;
  DECLARE v_param VARCHAR(64);
  DECLARE params CURSOR FOR SELECT Name FROM RefDataParameters;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;

  SELECT m.RefID, IFNULL(m.DetailRefID, d.DetailRefID) INTO v_ref, v_detail
  FROM S1Ref_FormRefMain m LEFT JOIN S1Ref_RefDefine d ON d.RefID = m.RefID WHERE m.FormRefID = p_FormRefID;
  IF IFNULL(p_IsDetailRef, 0) <> 0 THEN
    SET v_ref = v_detail;
  END IF;
  SELECT (SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = d.TableName),
    RefColumn(d.TableName, d.IDFld), RefColumn(d.TableName, d.CodeFld), RefColumn(d.TableName, d.NameFld),
    RefColumn(d.TableName, d.FullNameFld), RefColumn(d.TableName, d.PIDFld), RefColumn(d.TableName, d.OrderFLD), d.IsDataRight
    INTO v_tbl, v_id, v_code, v_name, v_full, v_pid, v_order, v_right
  FROM S1Ref_RefDefine d WHERE d.RefID = v_ref;
  SET done = 0;

  IF v_tbl IS NULL OR v_id IS NULL THEN
    SELECT NULL AS ID FROM DUAL WHERE FALSE;
  ELSE
    SET v_code = IFNULL(v_code, v_id), v_name = IFNULL(v_name, v_code), v_full = IFNULL(v_full, v_name),
        v_order = IFNULL(v_order, v_code);
    -- The parameter values, by the column they name.
    DROP TEMPORARY TABLE IF EXISTS RefDataParameters;
    CREATE TEMPORARY TABLE RefDataParameters (Name VARCHAR(64) NOT NULL PRIMARY KEY, Value VARCHAR(500));
    INSERT INTO RefDataParameters
      SELECT c.COLUMN_NAME, IF(p.SysParameter = 'UserID', p_UserID, p.ParameterValue)
      FROM S1Ref_FormRefParameter p JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = v_tbl
        AND c.COLUMN_NAME = p.ParameterName
      WHERE p.FormRefID = p_FormRefID AND p.RefID = v_ref AND (p.SysParameter = 'UserID' OR IFNULL(p.ParameterValue, '') <> '');
    WHILE i <= IFNULL(ExtractValue(p_ParameterXml, 'count(/*/*)'), 0) DO
      REPLACE INTO RefDataParameters
        SELECT c.COLUMN_NAME, WFXmlValue(p_ParameterXml, CONCAT('/*/*[', i, ']/ParameterValue'))
        FROM information_schema.COLUMNS c WHERE c.TABLE_SCHEMA = DATABASE() AND c.TABLE_NAME = v_tbl
          AND c.COLUMN_NAME = WFXmlValue(p_ParameterXml, CONCAT('/*/*[', i, ']/ParameterName'));
      SET i = i + 1;
    END WHILE;
    OPEN params;
    read_params: LOOP
      FETCH params INTO v_param;
      IF done THEN
        LEAVE read_params;
      END IF;
      SET v_where = CONCAT(v_where, ' AND r.`', v_param, '` <=> (SELECT Value FROM RefDataParameters WHERE Name = ''', v_param, ''')');
    END LOOP;
    CLOSE params;

    SET @ref_sql = CONCAT('SELECT r.`', v_id, '` AS ID, ',
      IF(p_Columns = 'idname', CONCAT('r.`', v_name, '` AS Name'),
        CONCAT('r.`', v_code, '` AS Code, r.`', v_name, '` AS Name, r.`', v_full, '` AS FullName, ',
          IF(v_pid IS NULL, 'NULL AS PID, 1 AS IsLowest', CONCAT('r.`', v_pid, '` AS PID, NOT EXISTS (SELECT 1 FROM `', v_tbl,
            '` c WHERE c.`', v_pid, '` = r.`', v_id, '`) AS IsLowest')), ', r.*')),
      ' FROM `', v_tbl, '` r WHERE (IFNULL(?, '''') = '''' OR FIND_IN_SET(r.`', v_id, '`, ?))',
      ' AND (? = 0 OR IFNULL(?, '''') = '''' OR EXISTS (SELECT 1 FROM CYClaim c WHERE c.ResourceTypeID = ? AND c.Resources = r.`', v_id,
      '` AND IdentityHolds(?, c.IdentityType, c.IdentityID)))', v_where,
      ' ORDER BY r.`', v_order, '`, r.`', v_id, '`');
    SET @ref_selected = p_SelectedID, @ref_right = IFNULL(v_right, 0), @ref_user = p_UserID, @ref_id = v_ref;
    PREPARE ref_stmt FROM @ref_sql;
    EXECUTE ref_stmt USING @ref_selected, @ref_selected, @ref_right, @ref_user, @ref_id, @ref_user;
    DEALLOCATE PREPARE ref_stmt;
    DROP TEMPORARY TABLE RefDataParameters;
  END IF;
END$$

-- The rows a user selected (p_SelectedID) of the form reference's definition.
CREATE PROCEDURE PS1Ref_GetRefDataBYSelectedID(IN p_FormRefID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_IsDetailRef INT,
  IN P_ParameterXml LONGTEXT, IN p_SelectedID TEXT)
  CALL RefDataRows(p_FormRefID, p_UserID, p_IsDetailRef, P_ParameterXml, p_SelectedID, 'all')$$

-- Every row of the form reference's (detail) definition that the parameters and rights let through.
CREATE PROCEDURE PS1Ref_GetRefDataBYFormRefID(IN p_FormRefID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_IsDetailRef INT,
  IN P_ParameterXml LONGTEXT)
  CALL RefDataRows(p_FormRefID, p_UserID, p_IsDetailRef, P_ParameterXml, NULL, 'all')$$

-- The same rows with their id and name only.
CREATE PROCEDURE PS1Ref_GetRefDataBYFormRefID_IDName(IN p_FormRefID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_IsDetailRef INT,
  IN P_ParameterXml LONGTEXT)
  CALL RefDataRows(p_FormRefID, p_UserID, p_IsDetailRef, P_ParameterXml, NULL, 'idname')$$

DELIMITER ;
