-- Organisations (005 CYOrg) and their procedures (004 AuthorizationManager: GetOrg, GetUserOrgs, GetOrgChildren,
-- GetUserOrgs paged, GetParentAllChildOrgs, Add/Update/DeleteOrgs, GetDepartByLegalOrgIdAndUserId,
-- GetLegalOrgByUserId, GetUserDutyOrg, CheckOrgCodeIsRight; 009's GetOrgByUserDutyV2 and 001's
-- GetDepartByLegalOrgIdAndUserId/GetDeptByOrgIdAndUseId share P1GetOrgByUserDuty).
-- A tree: POrgID is the parent, Level 0 at the root and one more per step down, LevelCode the parent's
-- LevelCode and the next four digits among its siblings' (so a subtree is the LevelCode prefix), IsLowest
-- when no child. A row written without a LevelCode is left out of the subtree reads.
-- OrgSort is OrgNature's number (0 法人单位, the legal organisation; 1 职能部门; …).
CREATE TABLE CYOrg (
  OrgID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgCode VARCHAR(50), OrgName VARCHAR(200), OrgSName VARCHAR(100), OrgSort INT NOT NULL DEFAULT 0,
  POrgID VARCHAR(36), IsColl TINYINT(1) NOT NULL DEFAULT 0, IsLowest TINYINT(1) NOT NULL DEFAULT 1,
  CollType INT NOT NULL DEFAULT 0, GlobalOrder INT NOT NULL DEFAULT 0, ListOrder INT, Remark VARCHAR(500),
  ApprovalCyclesUnit INT NOT NULL DEFAULT 0, ApprovalCycles INT NOT NULL DEFAULT 0, ApplyData INT NOT NULL DEFAULT 0,
  LowerPaymentRatio DECIMAL(18,2) NOT NULL DEFAULT 0, UpperPaymentRatio DECIMAL(18,2) NOT NULL DEFAULT 0,
  EffDate DATETIME, ExpDate DATETIME, `Level` INT NOT NULL DEFAULT 0, LevelCode VARCHAR(200),
  IsAcctDataGet TINYINT(1) NOT NULL DEFAULT 0, IsBureauProj TINYINT(1) NOT NULL DEFAULT 0,
  PrjSortID VARCHAR(36), PrjSortName VARCHAR(100),
  KEY (POrgID), KEY (LevelCode)
);

-- The root organisation.
INSERT INTO CYOrg (OrgID, OrgCode, OrgName, OrgSName, OrgSort, POrgID, IsLowest, `Level`, LevelCode, EffDate)
VALUES ('00000000-0000-0000-0000-000000000000', '00', '总部', '总部', 0, NULL, TRUE, 0, '0001', '2000-01-01');

DELIMITER $$

-- The legal organisation (sort 0) at or above an org: the nearest one.
CREATE FUNCTION CYLegalOrgID(p_OrgID VARCHAR(36)) RETURNS VARCHAR(36) READS SQL DATA
  RETURN (SELECT b.OrgID FROM CYOrg o JOIN CYOrg b ON b.OrgSort = 0 AND o.LevelCode LIKE CONCAT(b.LevelCode, '%')
          WHERE o.OrgID = p_OrgID ORDER BY LENGTH(b.LevelCode) DESC LIMIT 1)$$

-- Reads

-- By id (@OrgID), or by identity: 0 the orgs where the user holds duties (the login org first),
-- 1 the duty's org, 2 the org itself, 3 the org of the user's duty.
CREATE PROCEDURE P1GetOrg(IN IdentityID VARCHAR(36), IN IdentityType INT, IN OrgID VARCHAR(36))
  SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE (IFNULL(OrgID, '') <> '' AND o.OrgID = OrgID)
     OR (IFNULL(OrgID, '') = '' AND (
          (IdentityType = 0 AND EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = IdentityID AND d.OrgID = o.OrgID))
       OR (IdentityType = 1 AND EXISTS (SELECT 1 FROM CYDuty d WHERE d.DutyID = IdentityID AND d.OrgID = o.OrgID))
       OR (IdentityType = 2 AND o.OrgID = IdentityID)
       OR (IdentityType = 3 AND EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserDutyID = IdentityID AND d.OrgID = o.OrgID))))
  ORDER BY (o.OrgID = (SELECT u.LastLoginOrgID FROM CYUser u WHERE u.UserID = IdentityID AND IdentityType = 0)) DESC, o.LevelCode$$

-- The user's department: the organisation of the user's employee.
CREATE PROCEDURE P1GetOrgByUserID(IN p_UserID VARCHAR(36))
  SELECT o.*, p.OrgName AS POrgName FROM CYUser u JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  JOIN CYOrg o ON o.OrgID = e.OrgID LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE u.UserID = p_UserID$$

-- The children of an org (all orgs when none is given), narrowed by key words (code, name, short name)
-- and by org sorts (a comma list of OrgNature numbers).
CREATE PROCEDURE P1GetOrgChildren(IN OrgID VARCHAR(36), IN KeyWords VARCHAR(200), IN OrgSort VARCHAR(100))
  SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE (IFNULL(OrgID, '') = '' OR o.POrgID = OrgID)
    AND (IFNULL(KeyWords, '') = '' OR o.OrgCode LIKE CONCAT('%', KeyWords, '%') OR o.OrgName LIKE CONCAT('%', KeyWords, '%')
         OR o.OrgSName LIKE CONCAT('%', KeyWords, '%'))
    AND (IFNULL(OrgSort, '') = '' OR FIND_IN_SET(o.OrgSort, REPLACE(OrgSort, ' ', '')))
  ORDER BY o.LevelCode$$

-- Every org above the given one, from the root down.
CREATE PROCEDURE P1GetPOrgByOrgID(IN p_OrgID VARCHAR(36))
  SELECT a.*, p.OrgName AS POrgName FROM CYOrg o
  JOIN CYOrg a ON o.LevelCode LIKE CONCAT(a.LevelCode, '%') AND a.OrgID <> o.OrgID
  LEFT JOIN CYOrg p ON p.OrgID = a.POrgID
  WHERE o.OrgID = p_OrgID ORDER BY a.LevelCode$$

-- One page of the children of p_POrgID (of all orgs when none is given), ordered by the column
-- p_OrderField names (LevelCode when it names none), descending when p_OrderType; p_PageIndex counts
-- from 0, a page size of 0 or less takes every row. p_RecTotal: the number of rows on all pages.
CREATE PROCEDURE P1GetOrgChildrenPage(IN p_POrgID VARCHAR(36), IN p_PageIndex INT, IN p_PageSize INT,
  IN p_OrderField VARCHAR(100), IN p_OrderType TINYINT(1), OUT p_RecTotal INT)
BEGIN
  DECLARE f VARCHAR(64) DEFAULT 'LevelCode';
  DECLARE n INT DEFAULT IF(IFNULL(p_PageSize, 0) > 0, p_PageSize, 2147483647);
  SELECT IFNULL(MAX(COLUMN_NAME), 'LevelCode') INTO f FROM information_schema.COLUMNS
  WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'CYOrg' AND COLUMN_NAME = TRIM(p_OrderField);
  SELECT COUNT(*) INTO p_RecTotal FROM CYOrg o WHERE IFNULL(p_POrgID, '') = '' OR o.POrgID = p_POrgID;
  SET @P1GetOrgChildrenPage = CONCAT('SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID',
    ' WHERE ? = '''' OR o.POrgID = ? ORDER BY o.`', f, '`', IF(p_OrderType, ' DESC', ''), ', o.LevelCode LIMIT ? OFFSET ?');
  PREPARE s FROM @P1GetOrgChildrenPage;
  EXECUTE s USING IFNULL(p_POrgID, ''), IFNULL(p_POrgID, ''), n, n * GREATEST(IFNULL(p_PageIndex, 0), 0);
  DEALLOCATE PREPARE s;
END$$

-- The orgs of sort p_OrgSort in the subtree of p_POrgID (everywhere when none is given) in which, or
-- below which, the user holds a duty (any org when no user is given).
CREATE PROCEDURE P1GetOrgByUserDuty(IN p_POrgID VARCHAR(36), IN p_UserID VARCHAR(36), IN p_OrgSort INT)
  SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE (IFNULL(p_POrgID, '') = '' OR EXISTS (SELECT 1 FROM CYOrg r WHERE r.OrgID = p_POrgID AND o.LevelCode LIKE CONCAT(r.LevelCode, '%')))
    AND (p_OrgSort IS NULL OR o.OrgSort = p_OrgSort)
    AND (IFNULL(p_UserID, '') = '' OR EXISTS (SELECT 1 FROM CYUserDuty d JOIN CYOrg h ON h.OrgID = d.OrgID
         WHERE d.UserID = p_UserID AND h.LevelCode LIKE CONCAT(o.LevelCode, '%')))
  ORDER BY o.LevelCode$$

-- The legal organisations of the user: those of the orgs where the user holds a duty or works.
CREATE PROCEDURE P1GetLegalOrg(IN p_UserID VARCHAR(36))
  SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE o.OrgID IN (SELECT CYLegalOrgID(d.OrgID) FROM CYUserDuty d WHERE d.UserID = p_UserID
    UNION SELECT CYLegalOrgID(e.OrgID) FROM CYUser u JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID WHERE u.UserID = p_UserID)
  ORDER BY o.LevelCode$$

-- The orgs where the user holds duties (one row per org and duty when IsReturnDuty, else one per org),
-- IsCurrent on the org (and duty) that P1UserLoginOrgDutySet remembered; BizOrgID: the org's legal
-- organisation.
CREATE PROCEDURE P1UserDutyOrgGet(IN UserID VARCHAR(36), IN IsReturnDuty TINYINT(1))
  SELECT DISTINCT o.OrgID, o.OrgCode, o.OrgName, o.OrgSName, o.LevelCode,
    IF(IsReturnDuty, d.DutyID, NULL) AS DutyID, IF(IsReturnDuty, d.DutyCode, NULL) AS DutyCode,
    IF(IsReturnDuty, d.DutyName, NULL) AS DutyName,
    (o.OrgID <=> u.LastLoginOrgID AND (NOT IsReturnDuty OR d.DutyID <=> u.LastLoginDutyID)) AS IsCurrent,
    CYLegalOrgID(o.OrgID) AS BizOrgID
  FROM CYUserDuty ud JOIN CYUser u ON u.UserID = ud.UserID JOIN CYOrg o ON o.OrgID = ud.OrgID
  JOIN CYDuty d ON d.DutyID = ud.DutyID
  WHERE ud.UserID = UserID ORDER BY o.LevelCode, IF(IsReturnDuty, d.DutyCode, NULL)$$

-- 1 when the code is free: no other org in force on p_BizDate holds it among the legal
-- organisations (for sort 0) or among the children of p_POrgID (for the other sorts).
CREATE PROCEDURE P1OrgCodeChk(IN p_OrgID VARCHAR(36), IN p_POrgID VARCHAR(36), IN p_OrgSort INT,
  IN p_OrgCode VARCHAR(50), IN p_BizDate DATETIME)
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM CYOrg o
    WHERE o.OrgCode = p_OrgCode AND NOT (o.OrgID <=> p_OrgID)
      AND (o.EffDate IS NULL OR p_BizDate IS NULL OR o.EffDate <= p_BizDate)
      AND (o.ExpDate IS NULL OR p_BizDate IS NULL OR o.ExpDate > p_BizDate)
      AND IF(p_OrgSort = 0, o.OrgSort = 0, o.OrgSort <> 0 AND o.POrgID <=> NULLIF(p_POrgID, '')));
  SELECT ok;
END$$

-- Writes

-- Adds the <Org> items of the XML under their POrgID (the caller's parent): the next Level and
-- LevelCode under it, the parent no longer lowest. A missing OrgID gets a new one. Returns the rows.
CREATE PROCEDURE P1AddOrg(IN p_xmlOrg LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlOrg;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id, pid VARCHAR(36);
  DECLARE plevel INT;
  DECLARE pcode VARCHAR(200);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/Org)') DO
    SET e = CONCAT('/root/Org[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/OrgID')), CONCAT(UUID()));
    SET pid = WFXmlValue(x, CONCAT(e, '/POrgID'));
    SET plevel = -1, pcode = '';
    IF pid IS NOT NULL THEN
      SET plevel = NULL;
      SELECT `Level`, LevelCode INTO plevel, pcode FROM CYOrg WHERE OrgID = pid;
      IF plevel IS NULL THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'P1AddOrg: the parent organisation does not exist';
      END IF;
    END IF;
    INSERT INTO CYOrg (OrgID, OrgCode, OrgName, OrgSName, OrgSort, POrgID, IsColl, IsLowest, CollType, GlobalOrder, ListOrder, Remark,
      ApprovalCyclesUnit, ApprovalCycles, ApplyData, LowerPaymentRatio, UpperPaymentRatio, EffDate, ExpDate, `Level`, LevelCode,
      IsAcctDataGet, IsBureauProj, PrjSortID, PrjSortName)
    SELECT id, WFXmlValue(x, CONCAT(e, '/OrgCode')), WFXmlValue(x, CONCAT(e, '/OrgName')), WFXmlValue(x, CONCAT(e, '/OrgSName')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/OrgSort')), 0), pid, (WFXmlValue(x, CONCAT(e, '/IsColl')) = 'true'), TRUE,
      IFNULL(WFXmlValue(x, CONCAT(e, '/CollType')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/GlobalOrder')), 0),
      WFXmlValue(x, CONCAT(e, '/ListOrder')), WFXmlValue(x, CONCAT(e, '/Remark')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ApprovalCyclesUnit')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/ApprovalCycles')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ApplyData')), 0), IFNULL(WFXmlValue(x, CONCAT(e, '/LowerPaymentRatio')), 0),
      IFNULL(WFXmlValue(x, CONCAT(e, '/UpperPaymentRatio')), 0), WFXmlValue(x, CONCAT(e, '/EffDate')), WFXmlValue(x, CONCAT(e, '/ExpDate')),
      plevel + 1, CONCAT(pcode, LPAD(IFNULL(MAX(IF(s.LevelCode REGEXP '[0-9]{4}$', CAST(RIGHT(s.LevelCode, 4) AS UNSIGNED), 0)), 0) + 1, 4, '0')),
      (WFXmlValue(x, CONCAT(e, '/IsAcctDataGet')) = 'true'), (WFXmlValue(x, CONCAT(e, '/IsBureauProj')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/PrjSortID')), WFXmlValue(x, CONCAT(e, '/PrjSortName'))
    FROM (SELECT 1) one LEFT JOIN CYOrg s ON s.POrgID <=> pid;
    UPDATE CYOrg SET IsLowest = FALSE WHERE OrgID = pid;
    SET ids = CONCAT(ids, id, ',');
    SET i = i + 1;
  END WHILE;
  SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE FIND_IN_SET(o.OrgID, ids) ORDER BY o.LevelCode;
END$$

-- Changes the <Org> items of the XML by OrgID. A new POrgID moves the org with its subtree (Level and
-- LevelCode follow; the old parent is lowest again when it has no child left; an org without a LevelCode
-- just takes the new POrgID). Level, LevelCode and IsLowest are the tree's own and are not taken from the XML.
CREATE PROCEDURE P1UpdateOrg(IN p_xmlOrg LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlOrg;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id, oldpid, pid VARCHAR(36);
  DECLARE oldlevel, plevel INT;
  DECLARE oldcode, pcode, code VARCHAR(200);
  WHILE i <= ExtractValue(x, 'count(/root/Org)') DO
    SET e = CONCAT('/root/Org[', i, ']');
    SET id = WFXmlValue(x, CONCAT(e, '/OrgID'));
    SET oldcode = NULL;
    SELECT POrgID, `Level`, LevelCode INTO oldpid, oldlevel, oldcode FROM CYOrg WHERE OrgID = id;
    IF oldcode IS NOT NULL AND WFXmlHas(x, CONCAT(e, '/POrgID')) AND NOT (WFXmlValue(x, CONCAT(e, '/POrgID')) <=> oldpid) THEN
      SET pid = WFXmlValue(x, CONCAT(e, '/POrgID')), plevel = -1, pcode = '';
      IF pid IS NOT NULL THEN
        SET plevel = NULL;
        SELECT `Level`, LevelCode INTO plevel, pcode FROM CYOrg WHERE OrgID = pid;
        IF plevel IS NULL OR pcode LIKE CONCAT(oldcode, '%') THEN
          SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'P1UpdateOrg: the new parent does not exist or lies in the moved subtree';
        END IF;
      END IF;
      SELECT CONCAT(pcode, LPAD(IFNULL(MAX(IF(s.LevelCode REGEXP '[0-9]{4}$', CAST(RIGHT(s.LevelCode, 4) AS UNSIGNED), 0)), 0) + 1, 4, '0')) INTO code
      FROM (SELECT 1) one LEFT JOIN CYOrg s ON s.POrgID <=> pid;
      UPDATE CYOrg SET LevelCode = CONCAT(code, SUBSTRING(LevelCode, LENGTH(oldcode) + 1)), `Level` = `Level` + plevel + 1 - oldlevel
      WHERE LevelCode LIKE CONCAT(oldcode, '%');
      UPDATE CYOrg SET POrgID = pid WHERE OrgID = id;
      UPDATE CYOrg SET IsLowest = FALSE WHERE OrgID = pid;
      UPDATE CYOrg p SET p.IsLowest = NOT EXISTS (SELECT 1 FROM CYOrg c WHERE c.POrgID = p.OrgID) WHERE p.OrgID = oldpid;
    END IF;
    UPDATE CYOrg SET
      POrgID = IF(oldcode IS NULL AND WFXmlHas(x, CONCAT(e, '/POrgID')), WFXmlValue(x, CONCAT(e, '/POrgID')), POrgID),
      OrgCode = IF(WFXmlHas(x, CONCAT(e, '/OrgCode')), WFXmlValue(x, CONCAT(e, '/OrgCode')), OrgCode),
      OrgName = IF(WFXmlHas(x, CONCAT(e, '/OrgName')), WFXmlValue(x, CONCAT(e, '/OrgName')), OrgName),
      OrgSName = IF(WFXmlHas(x, CONCAT(e, '/OrgSName')), WFXmlValue(x, CONCAT(e, '/OrgSName')), OrgSName),
      OrgSort = IF(WFXmlHas(x, CONCAT(e, '/OrgSort')), IFNULL(WFXmlValue(x, CONCAT(e, '/OrgSort')), 0), OrgSort),
      IsColl = IF(WFXmlHas(x, CONCAT(e, '/IsColl')), (WFXmlValue(x, CONCAT(e, '/IsColl')) = 'true'), IsColl),
      CollType = IF(WFXmlHas(x, CONCAT(e, '/CollType')), IFNULL(WFXmlValue(x, CONCAT(e, '/CollType')), 0), CollType),
      GlobalOrder = IF(WFXmlHas(x, CONCAT(e, '/GlobalOrder')), IFNULL(WFXmlValue(x, CONCAT(e, '/GlobalOrder')), 0), GlobalOrder),
      ListOrder = IF(WFXmlHas(x, CONCAT(e, '/ListOrder')), WFXmlValue(x, CONCAT(e, '/ListOrder')), ListOrder),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), Remark),
      ApprovalCyclesUnit = IF(WFXmlHas(x, CONCAT(e, '/ApprovalCyclesUnit')), IFNULL(WFXmlValue(x, CONCAT(e, '/ApprovalCyclesUnit')), 0), ApprovalCyclesUnit),
      ApprovalCycles = IF(WFXmlHas(x, CONCAT(e, '/ApprovalCycles')), IFNULL(WFXmlValue(x, CONCAT(e, '/ApprovalCycles')), 0), ApprovalCycles),
      ApplyData = IF(WFXmlHas(x, CONCAT(e, '/ApplyData')), IFNULL(WFXmlValue(x, CONCAT(e, '/ApplyData')), 0), ApplyData),
      LowerPaymentRatio = IF(WFXmlHas(x, CONCAT(e, '/LowerPaymentRatio')), IFNULL(WFXmlValue(x, CONCAT(e, '/LowerPaymentRatio')), 0), LowerPaymentRatio),
      UpperPaymentRatio = IF(WFXmlHas(x, CONCAT(e, '/UpperPaymentRatio')), IFNULL(WFXmlValue(x, CONCAT(e, '/UpperPaymentRatio')), 0), UpperPaymentRatio),
      EffDate = IF(WFXmlHas(x, CONCAT(e, '/EffDate')), WFXmlValue(x, CONCAT(e, '/EffDate')), EffDate),
      ExpDate = IF(WFXmlHas(x, CONCAT(e, '/ExpDate')), WFXmlValue(x, CONCAT(e, '/ExpDate')), ExpDate),
      IsAcctDataGet = IF(WFXmlHas(x, CONCAT(e, '/IsAcctDataGet')), (WFXmlValue(x, CONCAT(e, '/IsAcctDataGet')) = 'true'), IsAcctDataGet),
      IsBureauProj = IF(WFXmlHas(x, CONCAT(e, '/IsBureauProj')), (WFXmlValue(x, CONCAT(e, '/IsBureauProj')) = 'true'), IsBureauProj),
      PrjSortID = IF(WFXmlHas(x, CONCAT(e, '/PrjSortID')), WFXmlValue(x, CONCAT(e, '/PrjSortID')), PrjSortID),
      PrjSortName = IF(WFXmlHas(x, CONCAT(e, '/PrjSortName')), WFXmlValue(x, CONCAT(e, '/PrjSortName')), PrjSortName)
    WHERE OrgID = id;
    SET i = i + 1;
  END WHILE;
END$$

-- Deletes the orgs of the comma list with their subtrees, and the duties users hold in them; a parent
-- left without children is lowest again.
CREATE PROCEDURE P1DeleteOrg(IN OrgIDs TEXT)
BEGIN
  DECLARE ids, pids TEXT;
  SELECT GROUP_CONCAT(DISTINCT d.OrgID), GROUP_CONCAT(DISTINCT o.POrgID) INTO ids, pids
  FROM CYOrg o JOIN CYOrg d ON d.LevelCode LIKE CONCAT(o.LevelCode, '%') WHERE FIND_IN_SET(o.OrgID, OrgIDs);
  DELETE FROM CYUserDuty WHERE FIND_IN_SET(OrgID, ids);
  DELETE FROM CYOrg WHERE FIND_IN_SET(OrgID, ids);
  UPDATE CYOrg p SET p.IsLowest = NOT EXISTS (SELECT 1 FROM CYOrg c WHERE c.POrgID = p.OrgID) WHERE FIND_IN_SET(p.OrgID, pids);
END$$

DELIMITER ;
