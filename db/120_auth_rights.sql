-- Rights (claims), identity types and functions with the menu (004 AuthorizationManager's
-- UsersEmployeesDuties, RightsAndClaims, BudgetAccountSets, SystemConfigAndOA, ExpensesAndTravel). A row of CYClaim grants a right (005 RightType) on one resource (Resources) of a resource
-- type (005 ResourceType: its number EnumValue, and the ResourceType row of that number when there is
-- one) to an identity (005 IdentityType: user 0, duty 1, organisation 2, user's duty 3, task template
-- 4, workflow template 8); all rows of an identity share its ClaimSetID. A claim as 005 CYClaim shows
-- it is the rows of one identity, resource type and right, Resources their comma list, ClaimID the
-- first row's id. Functions (CYFunc) form a tree; a function is granted as a claim on resource type
-- Function (3), to a duty or to a user in one of the duties he holds (identity 3, the CYUserDuty row).

-- Resource types: the table, id, code and name columns of each type's resources (017 ResourceTypeEntity).
CREATE TABLE ResourceType (
  ResourceTypeID VARCHAR(36) NOT NULL PRIMARY KEY,
  ResourceTypeCode VARCHAR(100), ResourceTypeName VARCHAR(200), EnumValue INT,
  TableName VARCHAR(100), PKeyField VARCHAR(100), CodeField VARCHAR(100), NameField VARCHAR(100),
  IsSelfJoin TINYINT(1) NOT NULL DEFAULT 0, Remark VARCHAR(500), ListOrder INT NOT NULL DEFAULT 0,
  ClaimRight INT NOT NULL DEFAULT 0, IsFirstHand TINYINT(1) NOT NULL DEFAULT 0, IsDict TINYINT(1) NOT NULL DEFAULT 0,
  OrderField VARCHAR(100), IsDataRight TINYINT(1) NOT NULL DEFAULT 0, ProcName VARCHAR(100),
  ParentIDField VARCHAR(100), FullNameField VARCHAR(100),
  KEY (EnumValue)
);

-- Identity types (005 IdentityTypeEntity): the resource type whose rows are the identities of the type.
CREATE TABLE IdentityType (
  IdentityType INT NOT NULL PRIMARY KEY,
  IdentityTypeCode VARCHAR(50), IdentityTypeName VARCHAR(100), ResourceTypeID VARCHAR(36)
);

CREATE TABLE CYClaim (
  ClaimID VARCHAR(36) NOT NULL PRIMARY KEY,
  ClaimSetID VARCHAR(36), IdentityType INT NOT NULL, IdentityID VARCHAR(36) NOT NULL,
  ResourceTypeID VARCHAR(36), EnumValue INT, Resources VARCHAR(36) NOT NULL, ClaimRight SMALLINT NOT NULL DEFAULT 0,
  KEY (IdentityID, IdentityType), KEY (Resources)
);

CREATE TABLE CYFunc (
  FuncID VARCHAR(36) NOT NULL PRIMARY KEY,
  FuncCode VARCHAR(50), FuncName VARCHAR(100), PFuncID VARCHAR(36), FuncSort INT NOT NULL DEFAULT 0,
  Level SMALLINT NOT NULL DEFAULT 1, IsLowest TINYINT(1) NOT NULL DEFAULT 1, Remark VARCHAR(500),
  LevelCode VARCHAR(300), IsAuthorize TINYINT(1) NOT NULL DEFAULT 0, Icon VARCHAR(200), Url VARCHAR(500),
  FuncType INT NOT NULL DEFAULT 0, HomeImg VARCHAR(200), IsSysFunc TINYINT(1) NOT NULL DEFAULT 0,
  IsAuthorizable TINYINT(1) NOT NULL DEFAULT 1,
  KEY (PFuncID)
);

DELIMITER $$

-- Lists: "a,b,c," (or another separator); the n-th item, trimmed, '' past the end.
CREATE FUNCTION AuthListCount(l TEXT, sep VARCHAR(5)) RETURNS INT DETERMINISTIC
  RETURN IF(IFNULL(l, '') = '', 0, 1 + (LENGTH(l) - LENGTH(REPLACE(l, sep, ''))) DIV LENGTH(sep))$$

CREATE FUNCTION AuthListItem(l TEXT, n INT, sep VARCHAR(5)) RETURNS VARCHAR(255) DETERMINISTIC
  RETURN IF(n < 1 OR n > AuthListCount(l, sep), '', TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(l, sep, n), sep, -1)))$$

-- A resource id of the source list becomes the id at the same place of the destination list.
CREATE FUNCTION AuthListMap(r VARCHAR(255), src TEXT, dst TEXT) RETURNS VARCHAR(255) DETERMINISTIC
  RETURN IF(FIND_IN_SET(r, REPLACE(src, ' ', '')) > 0 AND AuthListItem(dst, FIND_IN_SET(r, REPLACE(src, ' ', '')), ',') <> '',
    AuthListItem(dst, FIND_IN_SET(r, REPLACE(src, ' ', '')), ','), r)$$

-- Whether the name is a column of the table (names go into dynamic SQL only after this check).
CREATE FUNCTION AuthColumnOk(t VARCHAR(100), c VARCHAR(100)) RETURNS TINYINT(1) READS SQL DATA
  RETURN EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = t AND COLUMN_NAME = c)$$

-- A claim's resource type: its own id, else the resource type of its number.
CREATE FUNCTION AuthClaimTypeID(id VARCHAR(36), v INT) RETURNS VARCHAR(36) READS SQL DATA
  RETURN IFNULL(id, (SELECT MIN(t.ResourceTypeID) FROM ResourceType t WHERE t.EnumValue = v))$$

-- Whether the identity holds a claim on the resource of the resource type number.
CREATE FUNCTION AuthHasClaim(it INT, iid VARCHAR(36), v INT, r VARCHAR(36)) RETURNS TINYINT(1) READS SQL DATA
  RETURN EXISTS (SELECT 1 FROM CYClaim c WHERE c.IdentityType = it AND c.IdentityID = iid AND c.EnumValue = v AND c.Resources = r)$$

-- The claim set of an identity: the one its claims have, else a new one.
CREATE FUNCTION AuthClaimSetID(it INT, iid VARCHAR(36)) RETURNS VARCHAR(36) READS SQL DATA
  RETURN IFNULL((SELECT MIN(c.ClaimSetID) FROM CYClaim c WHERE c.IdentityType = it AND c.IdentityID = iid), CAST(UUID() AS CHAR(36)))$$

-- Claims (005 CYClaim).
CREATE VIEW AuthClaimView AS
  SELECT MIN(c.ClaimID) AS ClaimID, c.ClaimSetID, c.IdentityType, c.IdentityID, AuthClaimTypeID(c.ResourceTypeID, c.EnumValue) AS ResourceTypeID,
    c.EnumValue, c.ClaimRight, GROUP_CONCAT(c.Resources ORDER BY c.Resources) AS Resources
  FROM CYClaim c GROUP BY c.ClaimSetID, c.IdentityType, c.IdentityID, c.ResourceTypeID, c.EnumValue, c.ClaimRight$$

-- Rights

-- Grants the right on each resource of the list; a resource the identity holds under another right
-- takes this one, one it holds with this right is skipped (the row count tells what changed).
CREATE PROCEDURE P1AddClaim(IN IdentityType INT, IN IdentityID VARCHAR(36), IN ResourceType INT, IN Resources TEXT, IN ClaimRight SMALLINT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE r VARCHAR(255);
  DECLARE v_set, v_row VARCHAR(36);
  SET v_set = AuthClaimSetID(IdentityType, IdentityID);
  WHILE i <= AuthListCount(Resources, ',') DO
    SET r = AuthListItem(Resources, i, ',');
    -- (SET, not SELECT … INTO: that would count as a row affected)
    SET v_row = (SELECT MIN(c.ClaimID) FROM CYClaim c
      WHERE c.IdentityType = IdentityType AND c.IdentityID = IdentityID AND c.EnumValue = ResourceType AND c.Resources = r);
    IF v_row IS NOT NULL THEN
      UPDATE CYClaim c SET c.ClaimRight = ClaimRight WHERE c.ClaimID = v_row AND c.ClaimRight <> ClaimRight;
    ELSEIF r <> '' THEN
      INSERT INTO CYClaim (ClaimID, ClaimSetID, IdentityType, IdentityID, ResourceTypeID, EnumValue, Resources, ClaimRight)
      VALUES (UUID(), v_set, IdentityType, IdentityID, (SELECT MIN(t.ResourceTypeID) FROM ResourceType t WHERE t.EnumValue = ResourceType),
        ResourceType, r, ClaimRight);
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

CREATE PROCEDURE P1DeleteClaim(IN IdentityID VARCHAR(36), IN IdentityType INT, IN ResourceType INT, IN Resources TEXT)
  DELETE c FROM CYClaim c
  WHERE c.IdentityType = IdentityType AND c.IdentityID = IdentityID AND c.EnumValue = ResourceType
    AND FIND_IN_SET(c.Resources, REPLACE(Resources, ' ', ''))$$

-- Every claim of the identity.
CREATE PROCEDURE P1DeleteAllClaim(IN IdentityID VARCHAR(36), IN IdentityType INT)
  DELETE c FROM CYClaim c WHERE c.IdentityType = IdentityType AND c.IdentityID = IdentityID$$

-- Every claim of the identity on resources of the resource type.
CREATE PROCEDURE P1DeleteAllClaimByResource(IN IdentityID VARCHAR(36), IN IdentityType INT, IN ResourceType INT)
  DELETE c FROM CYClaim c WHERE c.IdentityType = IdentityType AND c.IdentityID = IdentityID AND c.EnumValue = ResourceType$$

-- Claim lists (005 CYClaimList): the rows of tmpClaimList take the code and name of their resource
-- from the table that the resource type names.
CREATE PROCEDURE AuthClaimListRead()
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE v_id VARCHAR(36);
  DECLARE v_tab, v_pk, v_code, v_name VARCHAR(100);
  DECLARE cur CURSOR FOR SELECT DISTINCT t.ResourceTypeID, t.TableName, t.PKeyField, t.CodeField, t.NameField
    FROM ResourceType t WHERE t.ResourceTypeID IN (SELECT k.ResourceTypeID FROM tmpClaimList k);
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  OPEN cur;
  types: LOOP
    FETCH cur INTO v_id, v_tab, v_pk, v_code, v_name;
    IF done THEN LEAVE types; END IF;
    IF AuthColumnOk(v_tab, v_pk) THEN
      SET @sql = CONCAT('UPDATE tmpClaimList k JOIN `', v_tab, '` r ON r.`', v_pk, '` = k.ResourceID SET ',
        IF(AuthColumnOk(v_tab, v_code), CONCAT('k.ResourceCode = r.`', v_code, '`, '), ''),
        IF(AuthColumnOk(v_tab, v_name), CONCAT('k.ResourceName = r.`', v_name, '`, '), ''),
        'k.ResourceTypeID = k.ResourceTypeID WHERE k.ResourceTypeID = ?');
      SET @id = v_id;
      PREPARE st FROM @sql;
      EXECUTE st USING @id;
      DEALLOCATE PREPARE st;
    END IF;
  END LOOP;
  CLOSE cur;
  SELECT ROW_NUMBER() OVER (ORDER BY t.ListOrder, k.EnumValue, k.ClaimRight, k.ResourceCode, k.ResourceID) AS RowID,
    k.ClaimListID, k.ClaimSetID, k.IdentityType, k.IdentityID, k.ClaimID, k.ResourceTypeID, k.ResourceID, k.ClaimRight,
    t.ResourceTypeCode, t.ResourceTypeName, k.ResourceCode, k.ResourceName, k.EnumValue
  FROM tmpClaimList k LEFT JOIN ResourceType t ON t.ResourceTypeID = k.ResourceTypeID
  ORDER BY RowID;
  DROP TEMPORARY TABLE tmpClaimList;
END$$

-- The claim list rows of the identity (a type and an id; empty: all) on resources of the resource
-- type (id or code; empty: all).
CREATE PROCEDURE AuthClaimListGet(IN it VARCHAR(10), IN iid VARCHAR(36), IN rt VARCHAR(100))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpClaimList;
  CREATE TEMPORARY TABLE tmpClaimList (
    ClaimListID VARCHAR(36), ClaimSetID VARCHAR(36), IdentityType INT, IdentityID VARCHAR(36), ClaimID VARCHAR(36),
    ResourceTypeID VARCHAR(36), ResourceID VARCHAR(36), ClaimRight SMALLINT, EnumValue INT,
    ResourceCode VARCHAR(200), ResourceName VARCHAR(500));
  INSERT INTO tmpClaimList (ClaimListID, ClaimSetID, IdentityType, IdentityID, ClaimID, ResourceTypeID, ResourceID, ClaimRight, EnumValue)
  SELECT c.ClaimID, c.ClaimSetID, c.IdentityType, c.IdentityID, c.ClaimID, AuthClaimTypeID(c.ResourceTypeID, c.EnumValue), c.Resources, c.ClaimRight, c.EnumValue
  FROM CYClaim c LEFT JOIN ResourceType t ON t.ResourceTypeID = AuthClaimTypeID(c.ResourceTypeID, c.EnumValue)
  WHERE (IFNULL(it, '') = '' OR c.IdentityType = it) AND (IFNULL(iid, '') = '' OR c.IdentityID = iid)
    AND (IFNULL(rt, '') = '' OR t.ResourceTypeID = rt OR t.ResourceTypeCode = rt OR c.ResourceTypeID = rt);
  CALL AuthClaimListRead();
END$$

CREATE PROCEDURE P1GetClaimByResourceType(IN p_IdentityID VARCHAR(36), IN p_IdentityType INT, IN p_ResourceTypeCode VARCHAR(100))
  CALL AuthClaimListGet(p_IdentityType, p_IdentityID, p_ResourceTypeCode)$$

CREATE PROCEDURE P1ClaimListGet(IN IdentityType VARCHAR(10), IN IdentityID VARCHAR(36), IN ResourceTypeID VARCHAR(36))
  CALL AuthClaimListGet(IdentityType, IdentityID, ResourceTypeID)$$

CREATE PROCEDURE P1GetClaim(IN IdentityType INT, IN IdentityID VARCHAR(36))
BEGIN
  SET SESSION group_concat_max_len = 1000000;
  SELECT c.ClaimID, c.ClaimSetID, c.ResourceTypeID, c.ClaimRight, c.Resources FROM AuthClaimView c
  WHERE c.IdentityType = IdentityType AND c.IdentityID = IdentityID ORDER BY c.EnumValue, c.ClaimRight, c.ClaimID;
END$$

CREATE PROCEDURE P1GetClaimBySetID(IN ClaimSetID VARCHAR(36))
BEGIN
  SET SESSION group_concat_max_len = 1000000;
  SELECT c.ClaimID, c.ClaimSetID, c.ResourceTypeID, c.ClaimRight, c.Resources FROM AuthClaimView c
  WHERE c.ClaimSetID = ClaimSetID ORDER BY c.EnumValue, c.ClaimRight, c.ClaimID;
END$$

-- The claims that reach the user: his own, those of the duties he holds, of those duties as his
-- (user's duty) and of the organisations he holds them in.
CREATE PROCEDURE P1GetClaimByUserID(IN UserID VARCHAR(36))
BEGIN
  SET SESSION group_concat_max_len = 1000000;
  SELECT c.ClaimID, c.ClaimSetID, c.ResourceTypeID, c.ClaimRight, c.Resources FROM AuthClaimView c
  WHERE (c.IdentityType = 0 AND c.IdentityID = UserID)
     OR EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = UserID
       AND ((c.IdentityType = 1 AND c.IdentityID = d.DutyID) OR (c.IdentityType = 3 AND c.IdentityID = d.UserDutyID)
         OR (c.IdentityType = 2 AND c.IdentityID = d.OrgID)))
  ORDER BY c.IdentityType, c.EnumValue, c.ClaimRight, c.ClaimID;
END$$

-- Writes each <Claim>: the rows of its claim take its right, resource type and resources (those it
-- drops go, those it adds leave the identity's other claims on that resource type); an unknown
-- ClaimID makes a new claim for the identity of its ClaimSetID.
CREATE PROCEDURE P1UpdateClaim(IN xmlClaim LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT xmlClaim;
  DECLARE i INT DEFAULT 1;
  DECLARE j INT;
  DECLARE e VARCHAR(100);
  DECLARE v_id, v_set, v_iid, v_type VARCHAR(36);
  DECLARE v_it, v_enum INT;
  DECLARE v_right SMALLINT;
  DECLARE v_res TEXT;
  SET SESSION group_concat_max_len = 1000000;
  WHILE i <= ExtractValue(x, 'count(/root/Claim)') DO
    SET e = CONCAT('/root/Claim[', i, ']');
    SET v_id = IFNULL(WFXmlValue(x, CONCAT(e, '/ClaimID')), CAST(UUID() AS CHAR(36)));
    DROP TEMPORARY TABLE IF EXISTS tmpClaim;
    CREATE TEMPORARY TABLE tmpClaim AS
      SELECT g.* FROM CYClaim c JOIN CYClaim g ON g.IdentityType = c.IdentityType AND g.IdentityID = c.IdentityID
        AND g.ClaimSetID <=> c.ClaimSetID AND g.ResourceTypeID <=> c.ResourceTypeID AND g.EnumValue <=> c.EnumValue AND g.ClaimRight = c.ClaimRight
      WHERE c.ClaimID = v_id;
    SELECT MIN(k.ClaimSetID), MIN(k.IdentityType), MIN(k.IdentityID), MIN(k.ResourceTypeID), MIN(k.EnumValue), MIN(k.ClaimRight),
        GROUP_CONCAT(k.Resources)
      INTO v_set, v_it, v_iid, v_type, v_enum, v_right, v_res FROM tmpClaim k;
    IF v_iid IS NULL THEN
      SET v_set = WFXmlValue(x, CONCAT(e, '/ClaimSetID'));
      SELECT MIN(c.IdentityType), MIN(c.IdentityID) INTO v_it, v_iid FROM CYClaim c WHERE c.ClaimSetID = v_set;
    END IF;
    IF WFXmlHas(x, CONCAT(e, '/ResourceTypeID')) THEN
      SET v_type = WFXmlValue(x, CONCAT(e, '/ResourceTypeID'));
      SET v_enum = IFNULL((SELECT t.EnumValue FROM ResourceType t WHERE t.ResourceTypeID = v_type), v_enum);
    END IF;
    IF WFXmlHas(x, CONCAT(e, '/ClaimRight')) THEN
      SET v_right = IFNULL(WFXmlValue(x, CONCAT(e, '/ClaimRight')), 0);
    END IF;
    IF WFXmlHas(x, CONCAT(e, '/Resources')) THEN
      SET v_res = IFNULL(WFXmlValue(x, CONCAT(e, '/Resources')), '');
    END IF;
    SET v_res = REPLACE(IFNULL(v_res, ''), ' ', '');
    IF v_iid IS NOT NULL THEN
      DELETE c FROM CYClaim c JOIN tmpClaim k ON k.ClaimID = c.ClaimID WHERE NOT FIND_IN_SET(c.Resources, v_res);
      DELETE c FROM CYClaim c WHERE c.IdentityType = v_it AND c.IdentityID = v_iid AND c.EnumValue <=> v_enum
        AND FIND_IN_SET(c.Resources, v_res) AND c.ClaimID NOT IN (SELECT k.ClaimID FROM tmpClaim k);
      UPDATE CYClaim c JOIN tmpClaim k ON k.ClaimID = c.ClaimID SET c.ResourceTypeID = v_type, c.EnumValue = v_enum, c.ClaimRight = v_right;
      SET j = 1;
      WHILE j <= AuthListCount(v_res, ',') DO
        IF AuthListItem(v_res, j, ',') <> '' AND NOT EXISTS (SELECT 1 FROM CYClaim c WHERE c.IdentityType = v_it AND c.IdentityID = v_iid
             AND c.EnumValue <=> v_enum AND c.Resources = AuthListItem(v_res, j, ',')) THEN
          INSERT INTO CYClaim (ClaimID, ClaimSetID, IdentityType, IdentityID, ResourceTypeID, EnumValue, Resources, ClaimRight)
          VALUES (IF(EXISTS (SELECT 1 FROM CYClaim c WHERE c.ClaimID = v_id), CAST(UUID() AS CHAR(36)), v_id),
            IFNULL(v_set, AuthClaimSetID(v_it, v_iid)), v_it, v_iid, v_type, v_enum, AuthListItem(v_res, j, ','), v_right);
        END IF;
        SET j = j + 1;
      END WHILE;
    END IF;
    DROP TEMPORARY TABLE tmpClaim;
    SET i = i + 1;
  END WHILE;
END$$

-- The other task templates of the task template's workflow template, checked where the task template
-- (identity 4) holds a claim on them as resource type ApproveIdea (30).
CREATE PROCEDURE P1GetWFTaskTemplateClaimByID(IN p_WFTaskTemplateID VARCHAR(36))
  SELECT t.WFTaskTemplateID, t.WFTaskTemplateName, AuthHasClaim(4, p_WFTaskTemplateID, 30, t.WFTaskTemplateID) AS IsChecked
  FROM WFTaskTemplate me JOIN WFTaskTemplate t ON t.WFTemplateID = me.WFTemplateID AND t.WFTaskTemplateID <> me.WFTaskTemplateID
  WHERE me.WFTaskTemplateID = p_WFTaskTemplateID
  ORDER BY t.WFTaskTemplateCode, t.WFTaskTemplateName$$

-- The claims of each source identity go to the destination identity at the same place of its list;
-- resources that are source identities become their destinations.
CREATE PROCEDURE P1CopyClaim(IN p_IdentityType INT, IN p_SourceIdentityIDs TEXT, IN p_DestinationIdentityIDs TEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE v_src, v_dst VARCHAR(255);
  DECLARE v_dset VARCHAR(36);
  WHILE i <= AuthListCount(p_SourceIdentityIDs, ',') DO
    SET v_src = AuthListItem(p_SourceIdentityIDs, i, ','), v_dst = AuthListItem(p_DestinationIdentityIDs, i, ',');
    IF v_src <> '' AND v_dst <> '' THEN
      SET v_dset = AuthClaimSetID(p_IdentityType, v_dst);
      INSERT INTO CYClaim (ClaimID, ClaimSetID, IdentityType, IdentityID, ResourceTypeID, EnumValue, Resources, ClaimRight)
      SELECT UUID(), v_dset, p_IdentityType, v_dst, c.ResourceTypeID, c.EnumValue,
        AuthListMap(c.Resources, p_SourceIdentityIDs, p_DestinationIdentityIDs), c.ClaimRight
      FROM CYClaim c
      WHERE c.IdentityType = p_IdentityType AND c.IdentityID = v_src
        AND NOT AuthHasClaim(p_IdentityType, v_dst, c.EnumValue, AuthListMap(c.Resources, p_SourceIdentityIDs, p_DestinationIdentityIDs));
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- Identity types (by code; empty: all) and the identities of a resource type (its id or code, or an
-- identity type's number or code), paged: Page from 0, PageCount the number of matching rows.
CREATE PROCEDURE P1IdentityTypeGet(IN IdentityTypeCode VARCHAR(50))
  SELECT i.IdentityType, i.IdentityTypeCode, i.IdentityTypeName, i.ResourceTypeID, t.EnumValue
  FROM IdentityType i LEFT JOIN ResourceType t ON t.ResourceTypeID = i.ResourceTypeID
  WHERE IFNULL(IdentityTypeCode, '') = '' OR i.IdentityTypeCode = IdentityTypeCode
  ORDER BY i.IdentityType$$

CREATE PROCEDURE P1IdentityListGet(IN IdentityType VARCHAR(100), IN KeyWords VARCHAR(200), IN Page INT, IN RowsPerPage INT, OUT PageCount INT)
BEGIN
  DECLARE v_tab, v_pk, v_code, v_name, v_where VARCHAR(500);
  SELECT t.TableName, t.PKeyField, t.CodeField, t.NameField INTO v_tab, v_pk, v_code, v_name
  FROM ResourceType t
  WHERE t.ResourceTypeID = IdentityType OR t.ResourceTypeCode = IdentityType
     OR t.ResourceTypeID = (SELECT MIN(i.ResourceTypeID) FROM IdentityType i WHERE CAST(i.IdentityType AS CHAR) = IdentityType OR i.IdentityTypeCode = IdentityType)
  ORDER BY t.ResourceTypeID <> IdentityType, t.ResourceTypeID LIMIT 1;
  SET PageCount = 0;
  IF AuthColumnOk(v_tab, v_pk) THEN
    IF NOT AuthColumnOk(v_tab, v_code) THEN SET v_code = v_pk; END IF;
    IF NOT AuthColumnOk(v_tab, v_name) THEN SET v_name = v_code; END IF;
    SET v_where = CONCAT(' FROM `', v_tab, '` WHERE (? = '''' OR `', v_code, '` LIKE ? OR `', v_name, '` LIKE ?)');
    SET @kw = IFNULL(KeyWords, ''), @like = CONCAT('%', IFNULL(KeyWords, ''), '%');
    SET @rows = IF(IFNULL(RowsPerPage, 0) > 0, RowsPerPage, 2147483647), @skip = GREATEST(IFNULL(Page, 0), 0) * IF(IFNULL(RowsPerPage, 0) > 0, RowsPerPage, 0);
    SET @sql = CONCAT('SELECT COUNT(*) INTO @total', v_where);
    PREPARE st FROM @sql;
    EXECUTE st USING @kw, @like, @like;
    DEALLOCATE PREPARE st;
    SET PageCount = @total;
    SET @sql = CONCAT('SELECT ROW_NUMBER() OVER (ORDER BY `', v_code, '`, `', v_pk, '`) AS rowid, CAST(`', v_pk, '` AS CHAR) AS ID, CAST(`',
      v_code, '` AS CHAR) AS Code, CAST(`', v_name, '` AS CHAR) AS Name', v_where, ' ORDER BY rowid LIMIT ? OFFSET ?');
    PREPARE st FROM @sql;
    EXECUTE st USING @kw, @like, @like, @rows, @skip;
    DEALLOCATE PREPARE st;
  ELSE
    SELECT 0 AS rowid, '' AS ID, '' AS Code, '' AS Name FROM DUAL WHERE FALSE;
  END IF;
END$$

-- Functions

-- Level, LevelCode (three digits per level, in FuncSort order among siblings) and IsLowest of the
-- whole tree, after functions were written or removed.
CREATE PROCEDURE AuthFuncTree()
BEGIN
  UPDATE CYFunc f JOIN (
    WITH RECURSIVE n AS (
      SELECT a.FuncID, a.PFuncID, ROW_NUMBER() OVER (PARTITION BY IFNULL(a.PFuncID, '') ORDER BY a.FuncSort, a.FuncCode, a.FuncID) AS k
      FROM CYFunc a),
    r AS (
      SELECT n.FuncID, 1 AS Lvl, CAST(LPAD(n.k, 3, '0') AS CHAR(300)) AS Code FROM n
      WHERE IFNULL(n.PFuncID, '') = '' OR n.PFuncID NOT IN (SELECT b.FuncID FROM CYFunc b)
      UNION ALL
      SELECT n.FuncID, r.Lvl + 1, CONCAT(r.Code, LPAD(n.k, 3, '0')) FROM n JOIN r ON n.PFuncID = r.FuncID WHERE r.Lvl < 50)
    SELECT r.FuncID, r.Lvl, r.Code FROM r) x ON x.FuncID = f.FuncID
  SET f.Level = x.Lvl, f.LevelCode = x.Code;
  UPDATE CYFunc f SET f.IsLowest = NOT EXISTS (SELECT 1 FROM CYFunc c WHERE c.PFuncID = f.FuncID);
END$$

CREATE PROCEDURE P1GetAllFunc()
  SELECT f.*, p.FuncName AS PFuncName FROM CYFunc f LEFT JOIN CYFunc p ON p.FuncID = f.PFuncID ORDER BY f.LevelCode$$

-- The children of the function (empty: the top functions).
CREATE PROCEDURE P1GetFuncByPID(IN PFuncID VARCHAR(36))
  SELECT f.*, p.FuncName AS PFuncName FROM CYFunc f LEFT JOIN CYFunc p ON p.FuncID = f.PFuncID
  WHERE IF(IFNULL(PFuncID, '') = '', IFNULL(f.PFuncID, '') = '', f.PFuncID = PFuncID) ORDER BY f.LevelCode$$

-- Writes each <Func>: a new id adds the function, a known one changes it; the tree is kept.
CREATE PROCEDURE P1FuncUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT xml;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE v_id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/Func)') DO
    SET e = CONCAT('/root/Func[', i, ']');
    SET v_id = IFNULL(WFXmlValue(x, CONCAT(e, '/FuncID')), CAST(UUID() AS CHAR(36)));
    IF EXISTS (SELECT 1 FROM CYFunc f WHERE f.FuncID = v_id) THEN
      UPDATE CYFunc f SET
        f.FuncCode = IF(WFXmlHas(x, CONCAT(e, '/FuncCode')), WFXmlValue(x, CONCAT(e, '/FuncCode')), f.FuncCode),
        f.FuncName = IF(WFXmlHas(x, CONCAT(e, '/FuncName')), WFXmlValue(x, CONCAT(e, '/FuncName')), f.FuncName),
        f.PFuncID = IF(WFXmlHas(x, CONCAT(e, '/PFuncID')), WFXmlValue(x, CONCAT(e, '/PFuncID')), f.PFuncID),
        f.FuncSort = IF(WFXmlHas(x, CONCAT(e, '/FuncSort')), IFNULL(WFXmlValue(x, CONCAT(e, '/FuncSort')), 0), f.FuncSort),
        f.Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), f.Remark),
        f.IsAuthorize = IF(WFXmlHas(x, CONCAT(e, '/IsAuthorize')), (WFXmlValue(x, CONCAT(e, '/IsAuthorize')) = 'true'), f.IsAuthorize),
        f.Icon = IF(WFXmlHas(x, CONCAT(e, '/Icon')), WFXmlValue(x, CONCAT(e, '/Icon')), f.Icon),
        f.Url = IF(WFXmlHas(x, CONCAT(e, '/Url')), WFXmlValue(x, CONCAT(e, '/Url')), f.Url),
        f.FuncType = IF(WFXmlHas(x, CONCAT(e, '/FuncType')), IFNULL(WFXmlValue(x, CONCAT(e, '/FuncType')), 0), f.FuncType),
        f.HomeImg = IF(WFXmlHas(x, CONCAT(e, '/HomeImg')), WFXmlValue(x, CONCAT(e, '/HomeImg')), f.HomeImg),
        f.IsSysFunc = IF(WFXmlHas(x, CONCAT(e, '/IsSysFunc')), (WFXmlValue(x, CONCAT(e, '/IsSysFunc')) = 'true'), f.IsSysFunc),
        f.IsAuthorizable = IF(WFXmlHas(x, CONCAT(e, '/IsAuthorizable')), (WFXmlValue(x, CONCAT(e, '/IsAuthorizable')) = 'true'), f.IsAuthorizable)
      WHERE f.FuncID = v_id;
    ELSE
      INSERT INTO CYFunc (FuncID, FuncCode, FuncName, PFuncID, FuncSort, Remark, IsAuthorize, Icon, Url, FuncType, HomeImg, IsSysFunc, IsAuthorizable)
      VALUES (v_id, WFXmlValue(x, CONCAT(e, '/FuncCode')),
        WFXmlValue(x, CONCAT(e, '/FuncName')),
        WFXmlValue(x, CONCAT(e, '/PFuncID')),
        IFNULL(WFXmlValue(x, CONCAT(e, '/FuncSort')), 0),
        WFXmlValue(x, CONCAT(e, '/Remark')),
        IFNULL(WFXmlValue(x, CONCAT(e, '/IsAuthorize')) = 'true', 0),
        WFXmlValue(x, CONCAT(e, '/Icon')),
        WFXmlValue(x, CONCAT(e, '/Url')),
        IFNULL(WFXmlValue(x, CONCAT(e, '/FuncType')), 0),
        WFXmlValue(x, CONCAT(e, '/HomeImg')),
        IFNULL(WFXmlValue(x, CONCAT(e, '/IsSysFunc')) = 'true', 0),
        IFNULL(WFXmlValue(x, CONCAT(e, '/IsAuthorizable')) = 'true', 1));
    END IF;
    SET i = i + 1;
  END WHILE;
  CALL AuthFuncTree();
END$$

-- Removes the functions of the list (',' or ';') with the functions under them and their grants.
CREATE PROCEDURE P1FuncDelete(IN DeleteIDs TEXT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpFuncDelete;
  CREATE TEMPORARY TABLE tmpFuncDelete (FuncID VARCHAR(36) NOT NULL PRIMARY KEY);
  INSERT IGNORE INTO tmpFuncDelete (FuncID)
  WITH RECURSIVE d AS (
    SELECT f.FuncID FROM CYFunc f WHERE FIND_IN_SET(f.FuncID, REPLACE(REPLACE(DeleteIDs, ';', ','), ' ', ''))
    UNION SELECT f.FuncID FROM CYFunc f JOIN d ON f.PFuncID = d.FuncID)
  SELECT d.FuncID FROM d;
  DELETE c FROM CYClaim c JOIN tmpFuncDelete t ON t.FuncID = c.Resources WHERE c.EnumValue = 3;
  DELETE f FROM CYFunc f JOIN tmpFuncDelete t ON t.FuncID = f.FuncID;
  DROP TEMPORARY TABLE tmpFuncDelete;
  CALL AuthFuncTree();
END$$

-- The functions with the grants of the identity (005 CYFunc: Checked, IsDutyFunc, IsUserFunc).
CREATE PROCEDURE P1GetFunc(IN IdentityID VARCHAR(36), IN IdentityType INT)
  SELECT g.*, g.Checked AS NewChecked, (IdentityType = 1 AND g.Checked) AS IsDutyFunc, (IdentityType IN (0, 3) AND g.Checked) AS IsUserFunc,
    IF(IdentityType = 1, IdentityID, NULL) AS DutyID
  FROM (SELECT f.*, p.FuncName AS PFuncName, AuthHasClaim(IdentityType, IdentityID, 3, f.FuncID) AS Checked
        FROM CYFunc f LEFT JOIN CYFunc p ON p.FuncID = f.PFuncID) g
  ORDER BY g.LevelCode$$

-- A user's functions in an organisation (and duty; empty: every duty he holds there): IsDutyFunc
-- when a duty he holds there has it, IsUserFunc when it is granted to him (as user, or as user in
-- that duty: the UserDutyID that the grants are saved under).
CREATE PROCEDURE AuthUserFuncGet(IN u VARCHAR(36), IN o VARCHAR(36), IN d VARCHAR(36), IN menu TINYINT(1))
  WITH RECURSIVE
  ud AS (SELECT y.UserDutyID, y.DutyID FROM CYUserDuty y WHERE y.UserID = u
         AND (IFNULL(o, '') = '' OR y.OrgID = o) AND (IFNULL(d, '') = '' OR y.DutyID = d)),
  g AS (SELECT f.FuncID,
          EXISTS (SELECT 1 FROM ud WHERE AuthHasClaim(1, ud.DutyID, 3, f.FuncID)) AS IsDutyFunc,
          (AuthHasClaim(0, u, 3, f.FuncID) OR EXISTS (SELECT 1 FROM ud WHERE AuthHasClaim(3, ud.UserDutyID, 3, f.FuncID))) AS IsUserFunc
        FROM CYFunc f),
  a AS (SELECT g.FuncID FROM g WHERE g.IsDutyFunc OR g.IsUserFunc
        UNION SELECT f.PFuncID FROM a JOIN CYFunc f ON f.FuncID = a.FuncID WHERE IFNULL(f.PFuncID, '') <> '')
  SELECT f.*, p.FuncName AS PFuncName, g.IsDutyFunc, g.IsUserFunc, (g.IsDutyFunc OR g.IsUserFunc) AS Checked,
    (g.IsDutyFunc OR g.IsUserFunc) AS NewChecked, (SELECT MIN(ud.UserDutyID) FROM ud) AS UserDutyID
  FROM CYFunc f JOIN g ON g.FuncID = f.FuncID LEFT JOIN CYFunc p ON p.FuncID = f.PFuncID
  WHERE NOT menu OR f.FuncID IN (SELECT a.FuncID FROM a)
  ORDER BY f.LevelCode$$

-- Every function, for the user's grants to be edited.
CREATE PROCEDURE P1UserFuncAuthorizeGet(IN UserID VARCHAR(36), IN OrgID VARCHAR(36), IN DutyID VARCHAR(36))
  CALL AuthUserFuncGet(UserID, OrgID, DutyID, 0)$$

-- The menu: the functions the user has there, with the functions above them.
CREATE PROCEDURE P1UserFuncGet(IN UserID VARCHAR(36), IN OrgID VARCHAR(36), IN DutyID VARCHAR(36))
  CALL AuthUserFuncGet(UserID, OrgID, DutyID, 1)$$

-- Each <UserFuncAuthorize> grants its function to the user's duty (UserDutyID, identity 3) when
-- NewChecked, and takes that grant back when not.
CREATE PROCEDURE P1UserFuncAuthorizeUpdate(IN xml LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT xml;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE v_ud, v_func VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/UserFuncAuthorize)') DO
    SET e = CONCAT('/root/UserFuncAuthorize[', i, ']');
    SET v_ud = WFXmlValue(x, CONCAT(e, '/UserDutyID')), v_func = WFXmlValue(x, CONCAT(e, '/FuncID'));
    IF v_ud IS NOT NULL AND v_func IS NOT NULL THEN
      IF WFXmlValue(x, CONCAT(e, '/NewChecked')) = 'true' THEN
        CALL P1AddClaim(3, v_ud, 3, v_func, 2);
      ELSE
        CALL P1DeleteClaim(v_ud, 3, 3, v_func);
      END IF;
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

DELIMITER ;
