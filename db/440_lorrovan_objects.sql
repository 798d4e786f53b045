-- Business objects of 001 (002 S1Object): an object's tables (S1Object_Table, a tree by PID) and
-- their attributes (S1Object_Attribute, one per column; PS1ObjectCreateTable makes the real tables),
-- the attribute types offered, the links of attributes to global business elements, the mapping of
-- form item groups and items (db/340) to tables and attributes, and the accounting settings of
-- objects (voucher data items of attributes, income/pay settings). SysBranch is the organisation.

CREATE TABLE S1Object (
  ObjectID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), ObjectName VARCHAR(64), TitleName VARCHAR(200), BisType VARCHAR(50),
  Is_Scope_Control INT NOT NULL DEFAULT 0, Is_Ref_Obj INT NOT NULL DEFAULT 0, Has_Last_View INT NOT NULL DEFAULT 0,
  Obj_Large_Img_ID INT NOT NULL DEFAULT 0, Obj_Img_ID INT NOT NULL DEFAULT 0, ListOrder INT NOT NULL DEFAULT 0,
  Is_User_Define INT NOT NULL DEFAULT 1, Is_Created INT NOT NULL DEFAULT 0
);

CREATE TABLE S1Object_Table (
  TableID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), ObjectID VARCHAR(36), PID VARCHAR(36), ListOrder INT NOT NULL DEFAULT 0, AttrPrefix VARCHAR(20),
  TableName VARCHAR(64), TitleName VARCHAR(200), HisTable VARCHAR(64), EnumTable VARCHAR(64), AttachTable VARCHAR(64),
  IsLowest INT NOT NULL DEFAULT 1, Level INT NOT NULL DEFAULT 1,
  KEY (ObjectID)
);

CREATE TABLE S1Object_Attribute (
  AttrID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), ObjectID VARCHAR(36), TableID VARCHAR(36), AttrName VARCHAR(64), FldName VARCHAR(64),
  TitleName VARCHAR(200), Is_Primary INT NOT NULL DEFAULT 0, AttrTypeID INT NOT NULL DEFAULT 0,
  AttrLength INT NOT NULL DEFAULT 0, AttrPrecision INT NOT NULL DEFAULT 0, Is_Mass_Update INT NOT NULL DEFAULT 0,
  Is_Disp_List INT NOT NULL DEFAULT 0, Is_Disp_Cond INT NOT NULL DEFAULT 0, Is_Disp_View INT NOT NULL DEFAULT 0,
  Is_Disp_Other INT NOT NULL DEFAULT 0, Is_History INT NOT NULL DEFAULT 0, Is_User_Editable INT NOT NULL DEFAULT 1,
  Is_Ref_ID INT NOT NULL DEFAULT 0, Ref_Obj_ID VARCHAR(36), Ref_Attr_Name VARCHAR(64), Is_Ref_Obj INT NOT NULL DEFAULT 0,
  Referred_By VARCHAR(200), Is_Unique INT NOT NULL DEFAULT 0, Case_Sensitive INT NOT NULL DEFAULT 0,
  Default_Value VARCHAR(500), Disp_List_Len INT NOT NULL DEFAULT 0, Align INT NOT NULL DEFAULT 0,
  Is_Nowrap INT NOT NULL DEFAULT 0, Edit_Cols INT NOT NULL DEFAULT 0, Edit_Rows INT NOT NULL DEFAULT 0,
  Seq_Format VARCHAR(100), Seq_Start_No INT NOT NULL DEFAULT 0, Is_Sortable INT NOT NULL DEFAULT 0,
  Disp_Order INT NOT NULL DEFAULT 0, Is_Hidden INT NOT NULL DEFAULT 0, Sys_Required INT NOT NULL DEFAULT 0,
  Is_ReadOnly INT NOT NULL DEFAULT 0, Is_Required INT NOT NULL DEFAULT 0, Ref_Tab_ID VARCHAR(36), Ref_Attr_ID VARCHAR(36),
  KEY (TableID), KEY (ObjectID)
);

-- The attribute types (as SQL Server's system types: id, name, max_length); CreateObject maps each
-- name to its MariaDB column type.
CREATE TABLE AttrType (
  AttrTypeID INT NOT NULL PRIMARY KEY,
  AttrTypeName VARCHAR(50) NOT NULL, max_length INT NOT NULL DEFAULT 0
);

INSERT INTO AttrType (AttrTypeID, AttrTypeName, max_length) VALUES
  (36, 'uniqueidentifier', 16), (40, 'date', 3), (48, 'tinyint', 1), (52, 'smallint', 2), (56, 'int', 4),
  (61, 'datetime', 8), (62, 'float', 8), (104, 'bit', 1), (106, 'decimal', 17), (127, 'bigint', 8),
  (167, 'varchar', 8000), (175, 'char', 8000), (231, 'nvarchar', 8000), (35, 'text', 16);

CREATE TABLE S1ObjectGlbBizElemAttr (
  ObjectID VARCHAR(36) NOT NULL, AttrID VARCHAR(36) NOT NULL,
  GlbBizElemID VARCHAR(36) NOT NULL, GlbBizElemName VARCHAR(200), TableID VARCHAR(36), sysbranch VARCHAR(36),
  PRIMARY KEY (ObjectID, AttrID)
);

CREATE TABLE S1ObjectAttrVchDataItem (
  SysBranch VARCHAR(36) NOT NULL DEFAULT '', ObjectID VARCHAR(36) NOT NULL, AttrID VARCHAR(36) NOT NULL,
  VchDataItemID VARCHAR(36), VchDataItemname VARCHAR(200),
  PRIMARY KEY (SysBranch, ObjectID, AttrID)
);

CREATE TABLE S1ObjectIncomePaySet (
  SysBranch VARCHAR(36) NOT NULL DEFAULT '', ObjectID VARCHAR(36) NOT NULL,
  IsCreateVch TINYINT(1) NOT NULL DEFAULT 0, IncomePayMode VARCHAR(50),
  PRIMARY KEY (SysBranch, ObjectID)
);

DELIMITER $$

-- Whether a name may go into SQL text as a table or column name.
CREATE FUNCTION S1NameOk(n VARCHAR(64)) RETURNS TINYINT(1) DETERMINISTIC
  RETURN n REGEXP '^[A-Za-z_][A-Za-z0-9_]*$'$$

-- The MariaDB column type of an attribute type (by its name), with its length and precision.
CREATE FUNCTION S1ColumnType(t VARCHAR(50), len INT, prec INT) RETURNS VARCHAR(50) DETERMINISTIC
  RETURN CASE t
    WHEN 'uniqueidentifier' THEN 'VARCHAR(36)' WHEN 'date' THEN 'DATE' WHEN 'tinyint' THEN 'TINYINT'
    WHEN 'smallint' THEN 'SMALLINT' WHEN 'int' THEN 'INT' WHEN 'datetime' THEN 'DATETIME' WHEN 'float' THEN 'DOUBLE'
    WHEN 'bit' THEN 'TINYINT(1)' WHEN 'bigint' THEN 'BIGINT' WHEN 'text' THEN 'LONGTEXT'
    WHEN 'decimal' THEN CONCAT('DECIMAL(', LEAST(GREATEST(IFNULL(NULLIF(len, 0), 18), 1), 65), ',', LEAST(GREATEST(IFNULL(prec, 2), 0), 30), ')')
    WHEN 'char' THEN CONCAT('CHAR(', LEAST(GREATEST(IFNULL(NULLIF(len, 0), 50), 1), 255), ')')
    WHEN 'varchar' THEN CONCAT('VARCHAR(', LEAST(GREATEST(IFNULL(NULLIF(len, 0), 200), 1), 8000), ')')
    WHEN 'nvarchar' THEN CONCAT('VARCHAR(', LEAST(GREATEST(IFNULL(NULLIF(len, 0), 200), 1), 8000), ')') END$$

-- Objects

-- The objects of the branch (and those of no branch): user-defined ones, with the system ones when
-- bIncludeSys is 1, only those whose tables are made when Bindable is 1, but SelfID.
CREATE PROCEDURE PS1ObjectGet(IN SysBranch VARCHAR(36), IN bIncludeSys INT, IN Bindable INT, IN SelfID VARCHAR(36))
  SELECT o.* FROM S1Object o
  WHERE (IFNULL(SysBranch, '') = '' OR IFNULL(o.OrgID, '') IN ('', SysBranch))
    AND (o.Is_User_Define = 1 OR IFNULL(bIncludeSys, 0) = 1) AND (IFNULL(Bindable, 0) = 0 OR o.Is_Created = 1)
    AND (IFNULL(SelfID, '') = '' OR o.ObjectID <> SelfID)
  ORDER BY o.ListOrder, o.ObjectName$$

-- Adds or updates the object; an ObjectName another object holds is refused.
CREATE PROCEDURE PS1ObjectUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(xml, 'count(/root/S1Object)') DO
    SET e = CONCAT('/root/S1Object[', i, ']');
    IF EXISTS (SELECT 1 FROM S1Object WHERE ObjectName = WFXmlValue(xml, CONCAT(e, '/ObjectName'))
               AND ObjectID <> IFNULL(WFXmlValue(xml, CONCAT(e, '/ObjectID')), '')) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The object name is used already';
    END IF;
    SET i = i + 1;
  END WHILE;
  CALL FormXmlRows(xml, 'S1Object', 'S1Object', 'ObjectID', 2);
END$$

-- Deletes the objects of the branch with their tables, attributes and settings (made tables stay).
CREATE PROCEDURE PS1ObjectDelete(IN SysBranch VARCHAR(36), IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT;
  SET SESSION group_concat_max_len = 1000000;
  SELECT GROUP_CONCAT(ObjectID) INTO ids FROM S1Object
  WHERE FIND_IN_SET(ObjectID, DeleteIDs) AND (IFNULL(SysBranch, '') = '' OR IFNULL(OrgID, '') IN ('', SysBranch));
  DELETE FROM S1Object_Attribute WHERE FIND_IN_SET(ObjectID, ids);
  DELETE FROM S1Object_Table WHERE FIND_IN_SET(ObjectID, ids);
  DELETE FROM S1ObjectGlbBizElemAttr WHERE FIND_IN_SET(ObjectID, ids);
  DELETE FROM S1ObjectAttrVchDataItem WHERE FIND_IN_SET(ObjectID, ids);
  DELETE FROM S1ObjectIncomePaySet WHERE FIND_IN_SET(ObjectID, ids);
  DELETE FROM S1Object WHERE FIND_IN_SET(ObjectID, ids);
END$$

-- A copy of the object under a new id and title, with its tables and attributes under new ids; the
-- copy's object and table names take the new id's first 8 characters as a suffix, and its tables
-- are not made yet.
CREATE PROCEDURE PS1ObjectCopy(IN P_sysbranch VARCHAR(36), IN P_ObjectID VARCHAR(36), IN P_NewObjectid VARCHAR(36),
  IN P_NewObjectTitleName VARCHAR(200), IN P_Newsysbranch VARCHAR(36))
BEGIN
  DECLARE sfx VARCHAR(9) DEFAULT CONCAT('_', LEFT(REPLACE(P_NewObjectid, '-', ''), 8));
  IF NOT EXISTS (SELECT 1 FROM S1Object WHERE ObjectID = P_ObjectID AND (IFNULL(P_sysbranch, '') = '' OR IFNULL(OrgID, '') IN ('', P_sysbranch))) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No such object to copy';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS s1CopyIds, s1CopyAttr;
  CREATE TEMPORARY TABLE s1CopyIds (OldID VARCHAR(36) PRIMARY KEY, NewID VARCHAR(36));
  INSERT INTO s1CopyIds SELECT TableID, UUID() FROM S1Object_Table WHERE ObjectID = P_ObjectID;
  INSERT INTO s1CopyIds SELECT AttrID, UUID() FROM S1Object_Attribute WHERE ObjectID = P_ObjectID;
  INSERT INTO S1Object (ObjectID, OrgID, ObjectName, TitleName, BisType, Is_Scope_Control, Is_Ref_Obj, Has_Last_View,
    Obj_Large_Img_ID, Obj_Img_ID, ListOrder, Is_User_Define, Is_Created)
  SELECT P_NewObjectid, IFNULL(NULLIF(P_Newsysbranch, ''), OrgID), CONCAT(LEFT(ObjectName, 55), sfx),
    IFNULL(NULLIF(P_NewObjectTitleName, ''), TitleName), BisType, Is_Scope_Control, Is_Ref_Obj, Has_Last_View,
    Obj_Large_Img_ID, Obj_Img_ID, ListOrder, 1, 0
  FROM S1Object WHERE ObjectID = P_ObjectID;
  INSERT INTO S1Object_Table (TableID, OrgID, ObjectID, PID, ListOrder, AttrPrefix, TableName, TitleName, HisTable,
    EnumTable, AttachTable, IsLowest, Level)
  SELECT c.NewID, IFNULL(NULLIF(P_Newsysbranch, ''), t.OrgID), P_NewObjectid, p.NewID, t.ListOrder, t.AttrPrefix,
    CONCAT(LEFT(t.TableName, 55), sfx), t.TitleName, t.HisTable, t.EnumTable, t.AttachTable, t.IsLowest, t.Level
  FROM S1Object_Table t JOIN s1CopyIds c ON c.OldID = t.TableID LEFT JOIN s1CopyIds p ON p.OldID = t.PID
  WHERE t.ObjectID = P_ObjectID;
  CREATE TEMPORARY TABLE s1CopyAttr SELECT * FROM S1Object_Attribute WHERE ObjectID = P_ObjectID;
  UPDATE s1CopyAttr a JOIN s1CopyIds c ON c.OldID = a.AttrID JOIN s1CopyIds t ON t.OldID = a.TableID
  SET a.AttrID = c.NewID, a.TableID = t.NewID, a.ObjectID = P_NewObjectid, a.OrgID = IFNULL(NULLIF(P_Newsysbranch, ''), a.OrgID);
  DELETE FROM s1CopyAttr WHERE ObjectID <> P_NewObjectid;
  INSERT INTO S1Object_Attribute SELECT * FROM s1CopyAttr;
  DROP TEMPORARY TABLE s1CopyAttr;
  DROP TEMPORARY TABLE s1CopyIds;
END$$

-- Makes each table of the object (its attributes as columns, FldName or AttrName, the Is_Primary
-- ones as the key); a table made already gets the columns it lacks.
CREATE PROCEDURE PS1ObjectCreateTable(IN ObjectID VARCHAR(36))
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE tid VARCHAR(36);
  DECLARE tname VARCHAR(64);
  DECLARE cols, pk TEXT;
  DECLARE cur CURSOR FOR SELECT t.TableID, t.TableName FROM S1Object_Table t WHERE t.ObjectID = ObjectID ORDER BY t.Level, t.ListOrder;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  IF NOT EXISTS (SELECT 1 FROM S1Object_Table t WHERE t.ObjectID = ObjectID) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The object has no tables';
  END IF;
  IF EXISTS (SELECT 1 FROM S1Object_Table t WHERE t.ObjectID = ObjectID AND NOT S1NameOk(t.TableName))
     OR EXISTS (SELECT 1 FROM S1Object_Attribute a JOIN AttrType y ON y.AttrTypeID = a.AttrTypeID
                WHERE a.ObjectID = ObjectID AND NOT S1NameOk(IFNULL(NULLIF(a.FldName, ''), a.AttrName))) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A table or column name of the object is not a name';
  END IF;
  SET SESSION group_concat_max_len = 1000000;
  OPEN cur;
  tbls: LOOP
    FETCH cur INTO tid, tname;
    IF done THEN LEAVE tbls; END IF;
    SELECT GROUP_CONCAT(CONCAT('`', IFNULL(NULLIF(a.FldName, ''), a.AttrName), '` ', S1ColumnType(y.AttrTypeName, a.AttrLength, a.AttrPrecision),
             IF(a.Is_Primary = 1 OR a.Is_Required = 1, ' NOT NULL', '')) ORDER BY a.Is_Primary DESC, a.Disp_Order SEPARATOR ', '),
           GROUP_CONCAT(IF(a.Is_Primary = 1, CONCAT('`', IFNULL(NULLIF(a.FldName, ''), a.AttrName), '`'), NULL))
    INTO cols, pk
    FROM S1Object_Attribute a JOIN AttrType y ON y.AttrTypeID = a.AttrTypeID WHERE a.TableID = tid;
    IF cols IS NOT NULL THEN
      IF EXISTS (SELECT 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tname) THEN
        SET @s1Sql = CONCAT('ALTER TABLE `', tname, '` ', (SELECT GROUP_CONCAT(CONCAT('ADD COLUMN IF NOT EXISTS `', IFNULL(NULLIF(a.FldName, ''), a.AttrName), '` ',
          S1ColumnType(y.AttrTypeName, a.AttrLength, a.AttrPrecision)) SEPARATOR ', ')
          FROM S1Object_Attribute a JOIN AttrType y ON y.AttrTypeID = a.AttrTypeID WHERE a.TableID = tid));
      ELSE
        SET @s1Sql = CONCAT('CREATE TABLE `', tname, '` (', cols, IF(pk IS NULL, '', CONCAT(', PRIMARY KEY (', pk, ')')), ')');
      END IF;
      PREPARE s FROM @s1Sql; EXECUTE s; DEALLOCATE PREPARE s;
    END IF;
  END LOOP;
  CLOSE cur;
  UPDATE S1Object o SET o.Is_Created = 1 WHERE o.ObjectID = ObjectID;
END$$

-- Tables (ObjectName: their object's)

CREATE PROCEDURE PS1ObjectTableGet(IN SysBranch VARCHAR(36), IN ObjectID VARCHAR(36))
  SELECT t.*, o.ObjectName FROM S1Object_Table t LEFT JOIN S1Object o ON o.ObjectID = t.ObjectID
  WHERE t.ObjectID = ObjectID AND (IFNULL(SysBranch, '') = '' OR IFNULL(t.OrgID, '') IN ('', SysBranch))
  ORDER BY t.Level, t.ListOrder$$

-- Adds or updates the table (a TableName another table holds is refused); the tree keeps IsLowest.
CREATE PROCEDURE PS1ObjectTableUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(xml, 'count(/root/S1Object_Table)') DO
    SET e = CONCAT('/root/S1Object_Table[', i, ']');
    IF EXISTS (SELECT 1 FROM S1Object_Table WHERE TableName = WFXmlValue(xml, CONCAT(e, '/TableName'))
               AND TableID <> IFNULL(WFXmlValue(xml, CONCAT(e, '/TableID')), '')) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The table name is used already';
    END IF;
    SET i = i + 1;
  END WHILE;
  CALL FormXmlRows(xml, 'S1Object_Table', 'S1Object_Table', 'TableID', 2);
  CALL FormTreeFix('S1Object_Table', 'TableID', 'PID');
END$$

-- Deletes the tables with the tables under them and their attributes.
CREATE PROCEDURE PS1ObjectTableDelete(IN SysBranch VARCHAR(36), IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT;
  SET SESSION group_concat_max_len = 1000000;
  WITH RECURSIVE s AS (SELECT TableID FROM S1Object_Table WHERE FIND_IN_SET(TableID, DeleteIDs)
      AND (IFNULL(SysBranch, '') = '' OR IFNULL(OrgID, '') IN ('', SysBranch))
    UNION SELECT t.TableID FROM S1Object_Table t JOIN s ON t.PID = s.TableID)
  SELECT GROUP_CONCAT(TableID) INTO ids FROM s;
  DELETE FROM S1Object_Attribute WHERE FIND_IN_SET(TableID, ids);
  DELETE FROM S1Object_Table WHERE FIND_IN_SET(TableID, ids);
  CALL FormTreeFix('S1Object_Table', 'TableID', 'PID');
END$$

-- Attributes, with the names of their object, type, and referred object and table

CREATE PROCEDURE S1AttrSelect(IN where_ids TEXT, IN byObject TINYINT, IN sysBranch VARCHAR(36), IN refOnly INT, IN withHidden INT)
  SELECT a.*, o.ObjectName, y.AttrTypeName, ro.TitleName AS Ref_Obj_Name, rt.TitleName AS Ref_Tab_Name
  FROM S1Object_Attribute a LEFT JOIN S1Object o ON o.ObjectID = a.ObjectID LEFT JOIN AttrType y ON y.AttrTypeID = a.AttrTypeID
  LEFT JOIN S1Object ro ON ro.ObjectID = a.Ref_Obj_ID LEFT JOIN S1Object_Table rt ON rt.TableID = a.Ref_Tab_ID
  LEFT JOIN S1Object_Table t ON t.TableID = a.TableID
  WHERE FIND_IN_SET(IF(byObject, a.ObjectID, a.TableID), where_ids)
    AND (IFNULL(sysBranch, '') = '' OR IFNULL(a.OrgID, '') IN ('', sysBranch))
    AND (IFNULL(refOnly, 0) = 0 OR a.Is_Ref_ID = 1 OR a.Is_Ref_Obj = 1)
    AND (IFNULL(withHidden, 1) = 1 OR a.Is_Hidden = 0)
  ORDER BY t.Level, t.ListOrder, a.Disp_Order, a.AttrName$$

-- The attributes of a table (Is_RefDic 1: only those referring to another object).
CREATE PROCEDURE PS1ObjectAttrGet(IN SysBranch VARCHAR(36), IN TableID VARCHAR(36), IN Is_RefDic INT)
  CALL S1AttrSelect(TableID, 0, SysBranch, Is_RefDic, 1)$$

-- The attributes of all the object's tables (p_hasHidden 0: without the hidden ones).
CREATE PROCEDURE PS1GetObjectAllAttr(IN P_sysbranch VARCHAR(36), IN P_ObjectID VARCHAR(36), IN p_hasHidden INT)
  CALL S1AttrSelect(P_ObjectID, 1, P_sysbranch, 0, p_hasHidden)$$

-- Adds or updates the attribute; a column name another attribute of its table holds is refused.
CREATE PROCEDURE PS1ObjectAttrUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(xml, 'count(/root/S1Object_Attribute)') DO
    SET e = CONCAT('/root/S1Object_Attribute[', i, ']');
    IF EXISTS (SELECT 1 FROM S1Object_Attribute WHERE TableID = WFXmlValue(xml, CONCAT(e, '/TableID'))
               AND IFNULL(NULLIF(FldName, ''), AttrName) = IFNULL(WFXmlValue(xml, CONCAT(e, '/FldName')), WFXmlValue(xml, CONCAT(e, '/AttrName')))
               AND AttrID <> IFNULL(WFXmlValue(xml, CONCAT(e, '/AttrID')), '')) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The column name is used already in the table';
    END IF;
    SET i = i + 1;
  END WHILE;
  CALL FormXmlRows(xml, 'S1Object_Attribute', 'S1Object_Attribute', 'AttrID', 2);
END$$

CREATE PROCEDURE PS1ObjectAttrDelete(IN SysBranch VARCHAR(36), IN DeleteIDs TEXT)
BEGIN
  DELETE FROM S1ObjectGlbBizElemAttr WHERE FIND_IN_SET(AttrID, DeleteIDs);
  DELETE FROM S1Object_Attribute WHERE FIND_IN_SET(AttrID, DeleteIDs) AND (IFNULL(SysBranch, '') = '' OR IFNULL(OrgID, '') IN ('', SysBranch));
END$$

CREATE PROCEDURE PS1AttrTypeGet()
  SELECT * FROM AttrType ORDER BY AttrTypeName$$

-- Global business elements of attributes

CREATE PROCEDURE PS1ObjectGlbBizElemAttrGet(IN ObjectID VARCHAR(36))
  SELECT g.*, a.AttrName, a.TitleName FROM S1ObjectGlbBizElemAttr g JOIN S1Object_Attribute a ON a.AttrID = g.AttrID
  WHERE g.ObjectID = ObjectID ORDER BY a.Disp_Order, a.AttrName$$

-- Each element links its attribute to the global element (an element without GlbBizElemID unlinks it).
CREATE PROCEDURE PS1ObjectGlbBizElemAttrUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(xml, 'count(/root/ObjectGlbBizElemAttr)') DO
    SET e = CONCAT('/root/ObjectGlbBizElemAttr[', i, ']');
    DELETE FROM S1ObjectGlbBizElemAttr WHERE ObjectID = WFXmlValue(xml, CONCAT(e, '/ObjectID')) AND AttrID = WFXmlValue(xml, CONCAT(e, '/AttrID'));
    IF WFXmlValue(xml, CONCAT(e, '/GlbBizElemID')) IS NOT NULL THEN
      INSERT INTO S1ObjectGlbBizElemAttr (ObjectID, AttrID, GlbBizElemID, GlbBizElemName, TableID, sysbranch)
      VALUES (WFXmlValue(xml, CONCAT(e, '/ObjectID')), WFXmlValue(xml, CONCAT(e, '/AttrID')), WFXmlValue(xml, CONCAT(e, '/GlbBizElemID')),
        WFXmlValue(xml, CONCAT(e, '/GlbBizElemName')), WFXmlValue(xml, CONCAT(e, '/TableID')), WFXmlValue(xml, CONCAT(e, '/sysbranch')));
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- The attributes of the objects linked to global elements, by element.
CREATE PROCEDURE PS1GetObjectGlbGroupAttr(IN P_ObjectIDs TEXT)
  SELECT g.GlbBizElemID, g.GlbBizElemName, a.ObjectID, a.TableID, a.AttrID, a.AttrName, a.FldName, a.TitleName, o.TitleName AS ObjectTitleName
  FROM S1ObjectGlbBizElemAttr g JOIN S1Object_Attribute a ON a.AttrID = g.AttrID JOIN S1Object o ON o.ObjectID = a.ObjectID
  WHERE FIND_IN_SET(a.ObjectID, P_ObjectIDs) ORDER BY g.GlbBizElemName, o.TitleName, a.Disp_Order$$

-- Form templates and objects

-- A group's table (ObjectTableID, ObjectID), and those of its child groups.
CREATE PROCEDURE PS1FTGroupRelateTable(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE j INT;
  DECLARE e VARCHAR(200);
  CALL FormXmlRows(xml, 'FormItemGroup', 'FormItemGroup', 'FormItemGroupID', 2);
  WHILE i <= ExtractValue(xml, 'count(/root/FormItemGroup)') DO
    SET j = 1;
    WHILE j <= ExtractValue(xml, CONCAT('count(/root/FormItemGroup[', i, ']/ChildForms/FormItemGroup)')) DO
      SET e = CONCAT('/root/FormItemGroup[', i, ']/ChildForms/FormItemGroup[', j, ']');
      CALL FormXmlSet('FormItemGroup', 'FormItemGroupID', WFXmlValue(xml, CONCAT(e, '/FormItemGroupID')), xml, e, 2);
      UPDATE FormItemGroup SET ParentGroupID = IFNULL(ParentGroupID, WFXmlValue(xml, CONCAT('/root/FormItemGroup[', i, ']/FormItemGroupID')))
      WHERE FormItemGroupID = WFXmlValue(xml, CONCAT(e, '/FormItemGroupID'));
      SET j = j + 1;
    END WHILE;
    SET i = i + 1;
  END WHILE;
END$$

-- The items of a group with the attributes they show.
CREATE PROCEDURE PS1FTItemAttrRelationGet(IN FormItemGroupID VARCHAR(36))
  SELECT i.FormTemplateItemID, i.FormTemplateID, i.FormItemGroupID, i.ItemName, i.DisplayName, i.ControlType, i.ListOrder,
    i.ObjectAttrID, a.AttrName AS ObjectAttrName, a.FldName, a.TitleName, a.TableID, a.ObjectID
  FROM FormTemplateItem i LEFT JOIN S1Object_Attribute a ON a.AttrID = i.ObjectAttrID
  WHERE i.FormItemGroupID = FormItemGroupID ORDER BY i.ListOrder$$

-- The attribute an item shows (ObjectAttrID of 002 FormTemplateItemChild).
CREATE PROCEDURE PS1FTItemRelateAttr(IN xml LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(xml, 'count(/root/FormTemplateItemChild)') DO
    SET e = CONCAT('/root/FormTemplateItemChild[', i, ']');
    IF NOT EXISTS (SELECT 1 FROM FormTemplateItem WHERE FormTemplateItemID = WFXmlValue(xml, CONCAT(e, '/FormTemplateItemID'))) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No such form template item';
    END IF;
    UPDATE FormTemplateItem SET ObjectAttrID = WFXmlValue(xml, CONCAT(e, '/ObjectAttrID'))
    WHERE FormTemplateItemID = WFXmlValue(xml, CONCAT(e, '/FormTemplateItemID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Puts the tables of the groups (their ObjectTableID) into the form template (made when missing):
-- an item per attribute of those tables (only FormitemIDs, a list of attribute ids, when given) that
-- no item of the template shows yet, in the group of its table.
CREATE PROCEDURE ps1objecttoformtemplate(IN FormTemplateID VARCHAR(36), IN FormItemGroupIDs TEXT, IN FormitemIDs TEXT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM FormItemGroup g WHERE FIND_IN_SET(g.FormItemGroupID, FormItemGroupIDs) AND IFNULL(g.ObjectTableID, '') <> '') THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No group of the list has a table';
  END IF;
  INSERT IGNORE INTO FormTemplate (FormTemplateID, CreateDT) VALUES (FormTemplateID, NOW());
  INSERT INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, FormItemGroupID, ObjectAttrID, ItemName, DisplayName,
    ListOrder, ControlType, AttrLength, AttrPrecision, DefaultValue, IsHide, IsReadOnly, IsFill)
  SELECT UUID(), FormTemplateID, g.FormItemGroupID, a.AttrID, IFNULL(NULLIF(a.FldName, ''), a.AttrName), a.TitleName, a.Disp_Order,
    CASE WHEN y.AttrTypeName IN ('date', 'datetime') THEN 'DateField' WHEN y.AttrTypeName = 'decimal' THEN 'MoneyField'
      WHEN y.AttrTypeName IN ('int', 'bigint', 'smallint', 'tinyint', 'float') THEN 'NumberField' WHEN y.AttrTypeName = 'bit' THEN 'CheckBox'
      WHEN y.AttrTypeName = 'text' THEN 'TextArea' ELSE 'TextField' END,
    a.AttrLength, a.AttrPrecision, a.Default_Value, a.Is_Hidden, a.Is_ReadOnly, a.Is_Required
  FROM FormItemGroup g JOIN S1Object_Attribute a ON a.TableID = g.ObjectTableID LEFT JOIN AttrType y ON y.AttrTypeID = a.AttrTypeID
  WHERE FIND_IN_SET(g.FormItemGroupID, FormItemGroupIDs) AND (IFNULL(FormitemIDs, '') = '' OR FIND_IN_SET(a.AttrID, FormitemIDs))
    AND NOT EXISTS (SELECT 1 FROM FormTemplateItem x WHERE x.FormTemplateID = FormTemplateID AND x.ObjectAttrID = a.AttrID);
END$$

-- The V2 items of the templates but those whose attribute the system hides.
CREATE PROCEDURE P1GetFormTemplateItemByFormTemplateID_NoSysHide(IN p_FormTemplateIDs TEXT)
  SELECT i.*, i.IsInWF AS IsWF FROM FormTemplateItem i LEFT JOIN FormItemGroup g ON g.FormItemGroupID = i.FormItemGroupID
  LEFT JOIN S1Object_Attribute a ON a.AttrID = i.ObjectAttrID
  WHERE FIND_IN_SET(i.FormTemplateID, p_FormTemplateIDs) AND IFNULL(a.Is_Hidden, 0) = 0
  ORDER BY FIND_IN_SET(i.FormTemplateID, p_FormTemplateIDs), g.GroupOrder, i.ListOrder$$

-- The items of a form instance's template with its values and the right the identity holds
-- (P1GetFormTemplateItemByFormTemplateID).
CREATE PROCEDURE P1GetFormTemplateItemByFormInstanceID(IN p_FormInstanceID VARCHAR(36), IN p_IdentityID VARCHAR(36), IN p_IdentityType VARCHAR(50))
  SELECT i.*, i.IsInWF AS IsWF, FormClaimRight(FormIdentityType(p_IdentityType), p_IdentityID, 15, i.FormTemplateItemID, 0) AS ClaimRight,
    (SELECT d.DataValue FROM FormData d WHERE d.FormInstanceID = f.FormInstanceID AND d.FormTemplateItemID = i.FormTemplateItemID
     ORDER BY d.RowNum LIMIT 1) AS DataValue
  FROM FormInstance f JOIN FormTemplateItem i ON i.FormTemplateID = f.FormTemplateID
  LEFT JOIN FormItemGroup g ON g.FormItemGroupID = i.FormItemGroupID
  WHERE f.FormInstanceID = p_FormInstanceID ORDER BY g.GroupOrder, i.ListOrder, i.ColOrder$$

-- Only the formula of the item (001 saves it with a reference parameter).
CREATE PROCEDURE P1UpdateFormTemplateItemFormula(IN p_xmlFormTemplateItem LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(p_xmlFormTemplateItem, 'count(/root/FormTemplateItem)') DO
    SET e = CONCAT('/root/FormTemplateItem[', i, ']');
    UPDATE FormTemplateItem SET Formula = WFXmlValue(p_xmlFormTemplateItem, CONCAT(e, '/Formula'))
    WHERE FormTemplateItemID = WFXmlValue(p_xmlFormTemplateItem, CONCAT(e, '/FormTemplateItemID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Exists is 1 when the object's first table (made by CreateObject) holds a row of the workflow
-- instance (its WFInstanceID column), else 0.
CREATE PROCEDURE P1GetFormObjectInstanceExists(IN p_WFInstanceID VARCHAR(36), IN p_ObjectName VARCHAR(64), OUT `Exists` INT)
BEGIN
  DECLARE tname VARCHAR(64);
  SET `Exists` = 0;
  SELECT t.TableName INTO tname FROM S1Object o JOIN S1Object_Table t ON t.ObjectID = o.ObjectID
  WHERE o.ObjectName = p_ObjectName ORDER BY t.Level, t.ListOrder LIMIT 1;
  IF EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tname AND COLUMN_NAME = 'WFInstanceID') THEN
    SET @s1Sql = CONCAT('SELECT EXISTS (SELECT 1 FROM `', tname, '` WHERE WFInstanceID = ?) INTO @s1Exists');
    SET @s1Wf = p_WFInstanceID;
    PREPARE s FROM @s1Sql; EXECUTE s USING @s1Wf; DEALLOCATE PREPARE s;
    SET `Exists` = @s1Exists;
  END IF;
END$$

-- Accounting of objects

CREATE PROCEDURE PS1ObjectAttrVchDataItemGet(IN p_SysBranch VARCHAR(36), IN p_ObjectID VARCHAR(36))
  SELECT v.*, a.AttrName FROM S1ObjectAttrVchDataItem v LEFT JOIN S1Object_Attribute a ON a.AttrID = v.AttrID
  WHERE v.SysBranch = IFNULL(p_SysBranch, '') AND v.ObjectID = p_ObjectID ORDER BY a.Disp_Order, a.AttrName$$

-- The object's voucher data items in the branch become those of the XML.
CREATE PROCEDURE PS1ObjectAttrVchDataItemUpdate(IN XML LONGTEXT, IN p_SysBranch VARCHAR(36), IN p_ObjectID VARCHAR(36))
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DELETE FROM S1ObjectAttrVchDataItem WHERE SysBranch = IFNULL(p_SysBranch, '') AND ObjectID = p_ObjectID;
  WHILE i <= ExtractValue(XML, 'count(/root/ObjectAttrVchDataItem)') DO
    SET e = CONCAT('/root/ObjectAttrVchDataItem[', i, ']');
    INSERT INTO S1ObjectAttrVchDataItem (SysBranch, ObjectID, AttrID, VchDataItemID, VchDataItemname)
    VALUES (IFNULL(p_SysBranch, ''), p_ObjectID, WFXmlValue(XML, CONCAT(e, '/AttrID')), WFXmlValue(XML, CONCAT(e, '/VchDataItemID')),
      WFXmlValue(XML, CONCAT(e, '/VchDataItemname')));
    SET i = i + 1;
  END WHILE;
END$$

-- Every object of the branch with its income/pay setting (none: no voucher).
CREATE PROCEDURE PS1ObjectIncomePaySetGet(IN p_SysBranch VARCHAR(36))
  SELECT IFNULL(p_SysBranch, '') AS SysBranch, o.ObjectID, IFNULL(s.IsCreateVch, 0) AS IsCreateVch, s.IncomePayMode, o.TitleName, o.ObjectName
  FROM S1Object o LEFT JOIN S1ObjectIncomePaySet s ON s.ObjectID = o.ObjectID AND s.SysBranch = IFNULL(p_SysBranch, '')
  WHERE IFNULL(p_SysBranch, '') = '' OR IFNULL(o.OrgID, '') IN ('', p_SysBranch)
  ORDER BY o.ListOrder, o.ObjectName$$

CREATE PROCEDURE PS1ObjectIncomePaySetUpdate(IN XML LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(XML, 'count(/root/S1ObjectIncomePaySet)') DO
    SET e = CONCAT('/root/S1ObjectIncomePaySet[', i, ']');
    REPLACE INTO S1ObjectIncomePaySet (SysBranch, ObjectID, IsCreateVch, IncomePayMode)
    VALUES (IFNULL(WFXmlValue(XML, CONCAT(e, '/SysBranch')), ''), WFXmlValue(XML, CONCAT(e, '/ObjectID')),
      WFXmlValue(XML, CONCAT(e, '/IsCreateVch')) = 'true', WFXmlValue(XML, CONCAT(e, '/IncomePayMode')));
    SET i = i + 1;
  END WHILE;
END$$

-- The objects the workflow instance's forms show (through their groups' tables or items'
-- attributes), with whether a voucher is made for them (the setting of the object's branch).
CREATE PROCEDURE PS1ObjectVchSetByWFInstanceID(IN p_WFInstanceID VARCHAR(36))
  SELECT p_WFInstanceID AS WFInstanceID, o.TitleName, o.ObjectID, IFNULL(s.IsCreateVch, 0) AS IsCreateVch
  FROM S1Object o LEFT JOIN S1ObjectIncomePaySet s ON s.ObjectID = o.ObjectID AND s.SysBranch = IFNULL(o.OrgID, '')
  WHERE o.ObjectID IN (SELECT g.ObjectID FROM FormInstance f JOIN FormItemGroup g ON g.FormTemplateID = f.FormTemplateID WHERE f.WFInstanceID = p_WFInstanceID)
     OR o.ObjectID IN (SELECT a.ObjectID FROM FormInstance f JOIN FormTemplateItem i ON i.FormTemplateID = f.FormTemplateID
                       JOIN S1Object_Attribute a ON a.AttrID = i.ObjectAttrID WHERE f.WFInstanceID = p_WFInstanceID)
  ORDER BY o.ListOrder, o.ObjectName$$

DELIMITER ;
