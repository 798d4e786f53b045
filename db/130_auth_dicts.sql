-- Dictionaries, resource types and system parameters (004 AuthorizationManager's DictionaryItems,
-- SystemConfigAndOA, RightsAndClaims; 001's
-- GetP1GetDictItem). A dictionary sort (CYDictSort) holds its items (CYDictItem) as a tree: PID the
-- parent, Level from 1, LevelCode three digits per level in ListOrder order among siblings, IsLowest
-- when no item is under it. An organisation keeps common items of a resource type (CommDictItemSet).
-- The resources of a resource type are the rows of the table it names (db/120_auth_rights.sql); for
-- the dictionary items' table (CYDictItem), those of the sort whose id or code is the type's.
-- The code checks answer True when no other row holds the code, False when one does.

CREATE TABLE CYDictSort (
  DictSortID VARCHAR(36) NOT NULL PRIMARY KEY,
  DictSortCode VARCHAR(50), DictSortName VARCHAR(100), StdSort SMALLINT NOT NULL DEFAULT 0,
  IsModify TINYINT(1) NOT NULL DEFAULT 1, Remark VARCHAR(500)
);

CREATE TABLE CYDictItem (
  DictItemID VARCHAR(36) NOT NULL PRIMARY KEY,
  DictItemCode VARCHAR(50), DictSortID VARCHAR(36), DictItemName VARCHAR(200), DictItemSName VARCHAR(100),
  DispName VARCHAR(200), PID VARCHAR(36), ListOrder INT, IsLowest TINYINT(1) NOT NULL DEFAULT 1,
  Level INT NOT NULL DEFAULT 1, LevelCode VARCHAR(300), IsEnable TINYINT(1) NOT NULL DEFAULT 1, Remark VARCHAR(500),
  KEY (DictSortID), KEY (PID)
);

CREATE TABLE CommDictItemSet (
  CommDictItemSetID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), DictItemID VARCHAR(36), ResourceTypeID VARCHAR(36), Description VARCHAR(500),
  KEY (OrgID)
);

-- System parameters (005 SysParameter; OAIntegrated, IM: "True"/"False").
CREATE TABLE SysParameter (
  SysParameterCode VARCHAR(50) NOT NULL PRIMARY KEY,
  SysParameterName VARCHAR(100), SysParameterValue VARCHAR(500), Remark VARCHAR(500), DataType SMALLINT NOT NULL DEFAULT 0
);

INSERT INTO SysParameter (SysParameterCode, SysParameterName, SysParameterValue) VALUES
  ('OAIntegrated', '集成OA', 'False'),
  ('IM', '集成即时通讯', 'False');

DELIMITER $$

-- Business type codes (db/300_bpm_bistypes.sql)
CREATE PROCEDURE P1WFBisTypeCodeChk(IN p_WFBisTypeID VARCHAR(36), IN p_WFBisTypeCode VARCHAR(50))
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM WFBisType b
    WHERE b.WFBisTypeCode = p_WFBisTypeCode AND NOT (b.WFBisTypeID <=> p_WFBisTypeID));
  SELECT ok;
END$$

-- Dictionary sorts

CREATE PROCEDURE P1GetDictSort()
  SELECT * FROM CYDictSort ORDER BY DictSortCode$$

CREATE PROCEDURE P1DictSortCodeChk(IN DictSortID VARCHAR(36), IN DictSortCode VARCHAR(50))
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM CYDictSort s
    WHERE s.DictSortCode = DictSortCode AND NOT (s.DictSortID <=> DictSortID));
  SELECT ok;
END$$

CREATE PROCEDURE P1AddDictSort(IN XML LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT XML;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/DictSort)') DO
    SET e = CONCAT('/root/DictSort[', i, ']');
    INSERT INTO CYDictSort (DictSortID, DictSortCode, DictSortName, StdSort, IsModify, Remark)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/DictSortID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/DictSortCode')),
      WFXmlValue(x, CONCAT(e, '/DictSortName')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/StdSort')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsModify')) = 'true', 1),
      WFXmlValue(x, CONCAT(e, '/Remark')));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1UpdateDictSort(IN xml LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT xml;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/DictSort)') DO
    SET e = CONCAT('/root/DictSort[', i, ']');
    UPDATE CYDictSort s SET
      s.DictSortCode = IF(WFXmlHas(x, CONCAT(e, '/DictSortCode')), WFXmlValue(x, CONCAT(e, '/DictSortCode')), s.DictSortCode),
      s.DictSortName = IF(WFXmlHas(x, CONCAT(e, '/DictSortName')), WFXmlValue(x, CONCAT(e, '/DictSortName')), s.DictSortName),
      s.StdSort = IF(WFXmlHas(x, CONCAT(e, '/StdSort')), IFNULL(WFXmlValue(x, CONCAT(e, '/StdSort')), 0), s.StdSort),
      s.IsModify = IF(WFXmlHas(x, CONCAT(e, '/IsModify')), (WFXmlValue(x, CONCAT(e, '/IsModify')) = 'true'), s.IsModify),
      s.Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), s.Remark)
    WHERE s.DictSortID = WFXmlValue(x, CONCAT(e, '/DictSortID'));
    SET i = i + 1;
  END WHILE;
END$$

-- The sorts of the list (';' or ',') with their items.
CREATE PROCEDURE P1DeleteDictSort(IN DeleteIDs TEXT)
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(REPLACE(IFNULL(DeleteIDs, ''), ';', ','), ' ', '');
  DELETE c FROM CommDictItemSet c JOIN CYDictItem i ON i.DictItemID = c.DictItemID WHERE FIND_IN_SET(i.DictSortID, ids);
  DELETE i FROM CYDictItem i WHERE FIND_IN_SET(i.DictSortID, ids);
  DELETE s FROM CYDictSort s WHERE FIND_IN_SET(s.DictSortID, ids);
END$$

-- Dictionary items

-- Level, LevelCode and IsLowest of the sort's items, after items were written or removed.
CREATE PROCEDURE AuthDictTree(IN p_DictSortID VARCHAR(36))
BEGIN
  UPDATE CYDictItem d JOIN (
    WITH RECURSIVE n AS (
      SELECT a.DictItemID, a.PID, ROW_NUMBER() OVER (PARTITION BY IFNULL(a.PID, '') ORDER BY IFNULL(a.ListOrder, 2147483647), a.DictItemCode, a.DictItemID) AS k
      FROM CYDictItem a WHERE a.DictSortID <=> p_DictSortID),
    r AS (
      SELECT n.DictItemID, 1 AS Lvl, CAST(LPAD(n.k, 3, '0') AS CHAR(300)) AS Code FROM n
      WHERE IFNULL(n.PID, '') = '' OR n.PID NOT IN (SELECT b.DictItemID FROM n b)
      UNION ALL
      SELECT n.DictItemID, r.Lvl + 1, CONCAT(r.Code, LPAD(n.k, 3, '0')) FROM n JOIN r ON n.PID = r.DictItemID WHERE r.Lvl < 50)
    SELECT r.DictItemID, r.Lvl, r.Code FROM r) x ON x.DictItemID = d.DictItemID
  SET d.Level = x.Lvl, d.LevelCode = x.Code;
  UPDATE CYDictItem d SET d.IsLowest = NOT EXISTS (SELECT 1 FROM CYDictItem c WHERE c.PID = d.DictItemID)
  WHERE d.DictSortID <=> p_DictSortID;
END$$

-- The items of a sort (empty: every sort) under a parent (empty: at every level), only the enabled
-- ones when IsEnableOnly.
CREATE PROCEDURE P1GetDictItem(IN DictSortID VARCHAR(36), IN PID VARCHAR(36), IN IsEnableOnly TINYINT(1))
  SELECT i.*, FALSE AS IsInCommDictItemSet FROM CYDictItem i
  WHERE (IFNULL(DictSortID, '') = '' OR i.DictSortID = DictSortID) AND (IFNULL(PID, '') = '' OR i.PID = PID)
    AND (NOT IFNULL(IsEnableOnly, FALSE) OR i.IsEnable)
  ORDER BY i.DictSortID, i.LevelCode$$

-- Without a sort, the sorts themselves (as items: id, code and name of the sort); with one, its
-- items, only the detail (lowest) ones when isDtlStand is 1/true.
CREATE PROCEDURE P1DictItemGet(IN DictSortID VARCHAR(36), IN isDtlStand VARCHAR(10))
  IF IFNULL(DictSortID, '') = '' THEN
    SELECT s.DictSortID AS DictItemID, s.DictSortCode AS DictItemCode, s.DictSortID, s.DictSortName AS DictItemName,
      s.DictSortName AS DispName, s.Remark, FALSE AS IsLowest, 0 AS Level, TRUE AS IsEnable
    FROM CYDictSort s ORDER BY s.DictSortCode;
  ELSE
    SELECT i.* FROM CYDictItem i
    WHERE i.DictSortID = DictSortID AND (IFNULL(isDtlStand, '') NOT IN ('1', 'true', 'True') OR i.IsLowest)
    ORDER BY i.LevelCode;
  END IF$$

CREATE PROCEDURE P1DictItemCodeChk(IN DictSortID VARCHAR(36), IN DictItemID VARCHAR(36), IN DictItemCode VARCHAR(50))
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM CYDictItem i
    WHERE i.DictSortID <=> DictSortID AND i.DictItemCode = DictItemCode AND NOT (i.DictItemID <=> DictItemID));
  SELECT ok;
END$$

CREATE PROCEDURE P1AddDictItem(IN XML LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT XML;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE sorts TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/DictItem)') DO
    SET e = CONCAT('/root/DictItem[', i, ']');
    INSERT INTO CYDictItem (DictItemID, DictItemCode, DictSortID, DictItemName, DictItemSName, DispName, PID, ListOrder, IsEnable, Remark)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/DictItemID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/DictItemCode')),
      WFXmlValue(x, CONCAT(e, '/DictSortID')),
      WFXmlValue(x, CONCAT(e, '/DictItemName')),
      WFXmlValue(x, CONCAT(e, '/DictItemSName')),
      WFXmlValue(x, CONCAT(e, '/DispName')),
      WFXmlValue(x, CONCAT(e, '/PID')),
      WFXmlValue(x, CONCAT(e, '/ListOrder')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsEnable')) = 'true', 1),
      WFXmlValue(x, CONCAT(e, '/Remark')));
    CALL AuthDictTree(WFXmlValue(x, CONCAT(e, '/DictSortID')));
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1UpdateDictItem(IN xml LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT xml;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE v_id, v_sort VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/DictItem)') DO
    SET e = CONCAT('/root/DictItem[', i, ']');
    SET v_id = WFXmlValue(x, CONCAT(e, '/DictItemID'));
    SET v_sort = (SELECT d.DictSortID FROM CYDictItem d WHERE d.DictItemID = v_id);
    UPDATE CYDictItem d SET
      d.DictItemCode = IF(WFXmlHas(x, CONCAT(e, '/DictItemCode')), WFXmlValue(x, CONCAT(e, '/DictItemCode')), d.DictItemCode),
      d.DictSortID = IF(WFXmlHas(x, CONCAT(e, '/DictSortID')), WFXmlValue(x, CONCAT(e, '/DictSortID')), d.DictSortID),
      d.DictItemName = IF(WFXmlHas(x, CONCAT(e, '/DictItemName')), WFXmlValue(x, CONCAT(e, '/DictItemName')), d.DictItemName),
      d.DictItemSName = IF(WFXmlHas(x, CONCAT(e, '/DictItemSName')), WFXmlValue(x, CONCAT(e, '/DictItemSName')), d.DictItemSName),
      d.DispName = IF(WFXmlHas(x, CONCAT(e, '/DispName')), WFXmlValue(x, CONCAT(e, '/DispName')), d.DispName),
      d.PID = IF(WFXmlHas(x, CONCAT(e, '/PID')), WFXmlValue(x, CONCAT(e, '/PID')), d.PID),
      d.ListOrder = IF(WFXmlHas(x, CONCAT(e, '/ListOrder')), WFXmlValue(x, CONCAT(e, '/ListOrder')), d.ListOrder),
      d.IsEnable = IF(WFXmlHas(x, CONCAT(e, '/IsEnable')), (WFXmlValue(x, CONCAT(e, '/IsEnable')) = 'true'), d.IsEnable),
      d.Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), d.Remark)
    WHERE d.DictItemID = v_id;
    CALL AuthDictTree(v_sort);
    CALL AuthDictTree((SELECT d.DictSortID FROM CYDictItem d WHERE d.DictItemID = v_id));
    SET i = i + 1;
  END WHILE;
END$$

-- The items of the list (';' or ',') with the items under them and the common items they were.
CREATE PROCEDURE P1DeleteDictItem(IN DeleteIDs TEXT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpDictDelete;
  CREATE TEMPORARY TABLE tmpDictDelete (DictItemID VARCHAR(36) NOT NULL PRIMARY KEY, DictSortID VARCHAR(36));
  INSERT IGNORE INTO tmpDictDelete (DictItemID, DictSortID)
  WITH RECURSIVE d AS (
    SELECT i.DictItemID, i.DictSortID FROM CYDictItem i WHERE FIND_IN_SET(i.DictItemID, REPLACE(REPLACE(DeleteIDs, ';', ','), ' ', ''))
    UNION SELECT i.DictItemID, i.DictSortID FROM CYDictItem i JOIN d ON i.PID = d.DictItemID)
  SELECT d.DictItemID, d.DictSortID FROM d;
  DELETE c FROM CommDictItemSet c JOIN tmpDictDelete t ON t.DictItemID = c.DictItemID;
  DELETE i FROM CYDictItem i JOIN tmpDictDelete t ON t.DictItemID = i.DictItemID;
  BEGIN
    DECLARE done INT DEFAULT 0;
    DECLARE v_sort VARCHAR(36);
    DECLARE cur CURSOR FOR SELECT DISTINCT t.DictSortID FROM tmpDictDelete t;
    DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
    OPEN cur;
    sorts: LOOP
      FETCH cur INTO v_sort;
      IF done THEN LEAVE sorts; END IF;
      CALL AuthDictTree(v_sort);
    END LOOP;
    CLOSE cur;
  END;
  DROP TEMPORARY TABLE tmpDictDelete;
END$$

-- Resource types and their resources

CREATE PROCEDURE P1GetAllResourceType()
  SELECT t.ResourceTypeID, t.ResourceTypeCode, t.ResourceTypeName, t.EnumValue FROM ResourceType t
  ORDER BY t.ListOrder, t.ResourceTypeCode$$

-- The resources of a resource type as dictionary items (id, code, name, parent when the type is a
-- tree, IsLowest), under p_PID when given, with IsInCommDictItemSet from the organisation's common
-- items of the type; only those common items when p_CommonOnly.
CREATE PROCEDURE AuthResourceItems(IN p_ResourceTypeID VARCHAR(36), IN p_PID VARCHAR(36), IN p_OrgID VARCHAR(36), IN p_CommonOnly TINYINT(1))
BEGIN
  DECLARE v_tab, v_pk, v_code, v_name, v_parent, v_order VARCHAR(100);
  DECLARE v_code2, v_sort VARCHAR(100);
  DECLARE v_tree TINYINT(1);
  SELECT MIN(t.TableName), MIN(t.PKeyField), MIN(t.CodeField), MIN(t.NameField), MIN(t.ParentIDField), MIN(t.OrderField), MIN(t.IsSelfJoin), MIN(t.ResourceTypeCode)
    INTO v_tab, v_pk, v_code, v_name, v_parent, v_order, v_tree, v_code2
  FROM ResourceType t WHERE t.ResourceTypeID = p_ResourceTypeID;
  IF v_tab = 'CYDictItem' THEN
    SET v_sort = (SELECT MIN(s.DictSortID) FROM CYDictSort s WHERE s.DictSortID = p_ResourceTypeID OR s.DictSortCode = v_code2);
    SET v_pk = IFNULL(v_pk, 'DictItemID'), v_code = IFNULL(v_code, 'DictItemCode'), v_name = IFNULL(v_name, 'DictItemName'),
      v_parent = IFNULL(v_parent, 'PID'), v_order = IFNULL(v_order, 'LevelCode'), v_tree = TRUE;
  END IF;
  IF AuthColumnOk(v_tab, v_pk) THEN
    IF NOT AuthColumnOk(v_tab, v_code) THEN SET v_code = v_pk; END IF;
    IF NOT AuthColumnOk(v_tab, v_name) THEN SET v_name = v_code; END IF;
    IF NOT AuthColumnOk(v_tab, v_order) THEN SET v_order = v_code; END IF;
    IF NOT (v_tree AND AuthColumnOk(v_tab, v_parent)) THEN SET v_parent = NULL; END IF;
    SET @sql = CONCAT('SELECT CAST(r.`', v_pk, '` AS CHAR) AS DictItemID, CAST(r.`', v_code, '` AS CHAR) AS DictItemCode, CAST(r.`',
      v_name, '` AS CHAR) AS DictItemName, ? AS DictSortID, ',
      IF(v_parent IS NULL, 'NULL', CONCAT('r.`', v_parent, '`')), ' AS PID, ',
      IF(v_parent IS NULL, 'TRUE', CONCAT('NOT EXISTS (SELECT 1 FROM `', v_tab, '` c WHERE c.`', v_parent, '` = r.`', v_pk, '`)')), ' AS IsLowest, ',
      'TRUE AS IsEnable, EXISTS (SELECT 1 FROM CommDictItemSet s WHERE s.OrgID = ? AND s.ResourceTypeID = ? AND s.DictItemID = r.`', v_pk,
      '`) AS IsInCommDictItemSet FROM `', v_tab, '` r WHERE (? IS NULL',
      IF(v_tab = 'CYDictItem', ' OR r.DictSortID = ?)', ' OR ? IS NULL)'),
      IF(v_parent IS NULL, ' AND (? IS NOT NULL OR ? IS NULL)', CONCAT(' AND (IFNULL(?, '''') = '''' OR r.`', v_parent, '` = ?)')),
      ' AND (NOT ? OR EXISTS (SELECT 1 FROM CommDictItemSet s WHERE s.OrgID = ? AND s.ResourceTypeID = ? AND s.DictItemID = r.`', v_pk, '`))',
      ' ORDER BY r.`', v_order, '`, r.`', v_pk, '`');
    SET @sort = v_sort, @org = p_OrgID, @type = p_ResourceTypeID, @pid = IFNULL(p_PID, ''), @common = IFNULL(p_CommonOnly, FALSE);
    PREPARE st FROM @sql;
    EXECUTE st USING @sort, @org, @type, @sort, @sort, @pid, @pid, @common, @org, @type;
    DEALLOCATE PREPARE st;
  ELSE
    SELECT i.*, FALSE AS IsInCommDictItemSet FROM CYDictItem i WHERE FALSE;
  END IF;
END$$

-- The resources of the type, those of the organisation's common items flagged (IsInCommDictItemSet).
CREATE PROCEDURE P1GetResourceByOrgID(IN p_OrgID VARCHAR(36), IN p_PDictItemID VARCHAR(36), IN p_ResourceTypeID VARCHAR(36))
  CALL AuthResourceItems(p_ResourceTypeID, p_PDictItemID, p_OrgID, FALSE)$$

-- The organisation's common items of the type.
CREATE PROCEDURE P1CommDictItemSet(IN p_OrgID VARCHAR(36), IN p_ResourceTypeID VARCHAR(36))
  CALL AuthResourceItems(p_ResourceTypeID, NULL, p_OrgID, TRUE)$$

-- The organisation's common items of the type become those of the list.
CREATE PROCEDURE P1AddCommDictItemSet(IN p_OrgID VARCHAR(36), IN p_DictItemIDs TEXT, IN p_ResourceTypeID VARCHAR(36))
BEGIN
  DECLARE ids TEXT DEFAULT REPLACE(REPLACE(IFNULL(p_DictItemIDs, ''), ';', ','), ' ', '');
  DECLARE i INT DEFAULT 1;
  DELETE c FROM CommDictItemSet c WHERE c.OrgID = p_OrgID AND c.ResourceTypeID <=> p_ResourceTypeID AND NOT FIND_IN_SET(c.DictItemID, ids);
  WHILE i <= AuthListCount(ids, ',') DO
    IF AuthListItem(ids, i, ',') <> '' AND NOT EXISTS (SELECT 1 FROM CommDictItemSet c
         WHERE c.OrgID = p_OrgID AND c.ResourceTypeID <=> p_ResourceTypeID AND c.DictItemID = AuthListItem(ids, i, ',')) THEN
      INSERT INTO CommDictItemSet (CommDictItemSetID, OrgID, DictItemID, ResourceTypeID)
      VALUES (UUID(), p_OrgID, AuthListItem(ids, i, ','), p_ResourceTypeID);
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- The rows of the resources (comma list of ids) in the table of the resource type of that number.
CREATE PROCEDURE P1GetResourceObject(IN ResourceType INT, IN ResourceIDs TEXT)
BEGIN
  DECLARE v_tab, v_pk VARCHAR(100);
  SELECT t.TableName, t.PKeyField INTO v_tab, v_pk FROM ResourceType t
  WHERE t.EnumValue = ResourceType ORDER BY t.ResourceTypeID LIMIT 1;
  IF AuthColumnOk(v_tab, v_pk) THEN
    SET @sql = CONCAT('SELECT * FROM `', v_tab, '` WHERE FIND_IN_SET(`', v_pk, '`, ?) ORDER BY FIND_IN_SET(`', v_pk, '`, ?)');
    SET @ids = REPLACE(IFNULL(ResourceIDs, ''), ' ', '');
    PREPARE st FROM @sql;
    EXECUTE st USING @ids, @ids;
    DEALLOCATE PREPARE st;
  ELSE
    SELECT NULL AS ID FROM DUAL WHERE FALSE;
  END IF;
END$$

-- System parameters

CREATE PROCEDURE P1GetSysParameter()
  SELECT * FROM SysParameter ORDER BY SysParameterCode$$

-- Each <SysParameter>: added, or changed when its code is there.
CREATE PROCEDURE P1AddSysParameter(IN p_xmlSysParameter LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlSysParameter;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/SysParameter)') DO
    SET e = CONCAT('/root/SysParameter[', i, ']');
    INSERT INTO SysParameter (SysParameterCode, SysParameterName, SysParameterValue, Remark, DataType)
    VALUES (WFXmlValue(x, CONCAT(e, '/SysParameterCode')),
      WFXmlValue(x, CONCAT(e, '/SysParameterName')),
      WFXmlValue(x, CONCAT(e, '/SysParameterValue')),
      WFXmlValue(x, CONCAT(e, '/Remark')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/DataType')), 0))
    ON DUPLICATE KEY UPDATE SysParameterName = VALUES(SysParameterName), SysParameterValue = VALUES(SysParameterValue),
      Remark = VALUES(Remark), DataType = VALUES(DataType);
    SET i = i + 1;
  END WHILE;
END$$

-- The parameters of the list of codes (',' or ';').
CREATE PROCEDURE P1DeleteSysParameter(IN p_SysParameterCodes TEXT)
  DELETE FROM SysParameter WHERE FIND_IN_SET(SysParameterCode, REPLACE(REPLACE(p_SysParameterCodes, ';', ','), ' ', ''))$$

DELIMITER ;
