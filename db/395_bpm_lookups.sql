-- Organisation and people lookups of 009 BPMObjectManager (VoucherEntries,
-- UserMapping, Organizations, SettlementModes; 001 calls some of them too), the
-- mapping of local users to the users of outside systems, print templates and merged approval.
-- Organisations are a tree by POrgID; OrgSort is OrgNature's number (0 法人单位, the legal
-- organisation; 1 职能部门; 2 项目部; 3 责任部门; 4 科室; 9 临时机构). A user's department is the
-- organisation of the user's employee, else of the user's first duty.
-- Outside users: the OA copy that the OA import writes (OADept, CYOAUser), and the local copies of the
-- domain, CRECFIS and WeChat directories (CYExosystemUser: departments and users by full name, ItemType
-- Dept or User). A mapping (CYUserMapping) ties a local user to an outside user of a mapping type:
-- an OA user's OAUserID, or the outside code itself.

-- The mapping types (005 CYUserMappingType): one per ExosystemTypeCode, the code its member's name;
-- TableName and PKeyField name the outside users' table and the column a mapping holds.
INSERT INTO CYUserMappingType (UserMappingTypeID, UserMappingTypeCode, UserMappingTypeName, TableName, PKeyField, ListOrder) VALUES
  ('30000000-0000-0000-0000-000000000000', 'OA', 'OA用户', 'CYOAUser', 'OAUserID', 0),
  ('30000000-0000-0000-0000-000000000001', 'Domain', '域用户', 'CYExosystemUser', 'ItemCode', 1),
  ('30000000-0000-0000-0000-000000000002', 'CRECFIS', '财务系统用户', 'CYExosystemUser', 'ItemCode', 2),
  ('30000000-0000-0000-0000-000000000003', 'WeiXin', '微信用户', 'CYExosystemUser', 'ItemCode', 3);

-- The local copies of the domain, CRECFIS and WeChat directories (005 CYExosystemUser), by mapping
-- type code: departments and users, each with its full name (the parent's full name, '/', its name).
CREATE TABLE CYExosystemUser (
  UserMappingTypeCode VARCHAR(50) NOT NULL, ItemCode VARCHAR(100) NOT NULL,
  ItemName VARCHAR(200), ItemFName VARCHAR(1000), PItemFName VARCHAR(1000), ItemType VARCHAR(20) NOT NULL DEFAULT 'User',
  ListOrder INT NOT NULL DEFAULT 0,
  PRIMARY KEY (UserMappingTypeCode, ItemCode)
);

-- Customers (005 CustOrg) of a legal organisation (OrgID; none: of every organisation), a tree by PID.
CREATE TABLE CustOrg (
  CustID VARCHAR(36) NOT NULL PRIMARY KEY,
  CustCode VARCHAR(50), CustName VARCHAR(200), PID VARCHAR(36), ListOrder BIGINT NOT NULL DEFAULT 0, OrgID VARCHAR(36),
  KEY (CustCode), KEY (PID)
);

-- Print templates (005 PrintTemplate) of an organisation (none: of every organisation).
CREATE TABLE PrintTemplate (
  PrintTemplateID VARCHAR(36) NOT NULL PRIMARY KEY,
  PrintTemplateName VARCHAR(200), PrintTemplateCode VARCHAR(100), PrintTemplateType VARCHAR(50),
  PrintTemplateData LONGTEXT, PrintTemplateVer VARCHAR(20), IsValid TINYINT(1) NOT NULL DEFAULT 1,
  ModifyDT DATETIME, ModifyUserID VARCHAR(36), CreateDT DATETIME, CreatorUserID VARCHAR(36), OrgID VARCHAR(36),
  Description VARCHAR(500),
  KEY (PrintTemplateCode)
);

DELIMITER $$

-- The nearest organisation of the nature p_OrgSort at or above p_OrgID; NULL when there is none.
CREATE FUNCTION BPMNearestOrg(p_OrgID VARCHAR(36), p_OrgSort INT) RETURNS VARCHAR(36) NOT DETERMINISTIC READS SQL DATA
BEGIN
  DECLARE o VARCHAR(36) DEFAULT p_OrgID;
  DECLARE n INT DEFAULT 0;
  WHILE o IS NOT NULL AND n < 100 DO
    IF (SELECT g.OrgSort FROM CYOrg g WHERE g.OrgID = o) = p_OrgSort THEN
      RETURN o;
    END IF;
    SET o = (SELECT g.POrgID FROM CYOrg g WHERE g.OrgID = o), n = n + 1;
  END WHILE;
  RETURN NULL;
END$$

-- The user's department: the organisation of the user's employee, else of the user's first duty.
CREATE FUNCTION BPMUserDept(p_UserID VARCHAR(36)) RETURNS VARCHAR(36) NOT DETERMINISTIC READS SQL DATA
  RETURN COALESCE((SELECT e.OrgID FROM CYUser u JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID WHERE u.UserID = p_UserID),
    (SELECT d.OrgID FROM CYUserDuty d WHERE d.UserID = p_UserID ORDER BY d.UserDutyID LIMIT 1))$$

-- A mapping type code: the name of ExosystemTypeCode's member (OA 0, Domain 1, CRECFIS 2, WeiXin 3) when
-- its number is given (the enum goes to the database as a number from GetUserMappingTree, as a name
-- from GetMappingUsers).
CREATE FUNCTION BPMMappingTypeCode(v VARCHAR(50)) RETURNS VARCHAR(50) DETERMINISTIC
  RETURN CASE v WHEN '0' THEN 'OA' WHEN '1' THEN 'Domain' WHEN '2' THEN 'CRECFIS' WHEN '3' THEN 'WeiXin' ELSE v END$$

-- Organisations

-- The nearest organisation of the nature OrgSort at or above OrgID (its parent when OrgSort is NULL).
CREATE PROCEDURE P1GetParentOrg(IN OrgSort INT, IN OrgID VARCHAR(36))
  SELECT o.*, p.OrgName AS POrgName FROM CYOrg o LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE o.OrgID = IF(OrgSort IS NULL, (SELECT c.POrgID FROM CYOrg c WHERE c.OrgID = OrgID), BPMNearestOrg(OrgID, OrgSort))$$

-- The legal organisation (OrgSort 0) at or above OrgID.
CREATE PROCEDURE P1GetLegalOrgByOrgID(IN OrgID VARCHAR(36))
  SELECT BPMNearestOrg(OrgID, 0) AS OrgID$$

-- The organisation of the nature OrgSort at or above the user's department.
CREATE PROCEDURE P1UserOrgGet(IN UserID VARCHAR(36), OUT OrgID VARCHAR(36), OUT OrgName VARCHAR(200), IN OrgSort INT)
BEGIN
  SET OrgID = BPMNearestOrg(BPMUserDept(UserID), IFNULL(OrgSort, 0));
  SET OrgName = (SELECT o.OrgName FROM CYOrg o WHERE o.OrgID = OrgID);
END$$

-- The user's department and its nature.
CREATE PROCEDURE P1UserOrgSortGet(IN UserID VARCHAR(36), OUT OrgID VARCHAR(36), OUT OrgName VARCHAR(200), OUT OrgSort INT)
BEGIN
  SET OrgID = BPMUserDept(UserID);
  SET OrgName = (SELECT o.OrgName FROM CYOrg o WHERE o.OrgID = OrgID),
    OrgSort = (SELECT o.OrgSort FROM CYOrg o WHERE o.OrgID = OrgID);
END$$

-- The organisations below OrgID (below none: all), DescendantsLevel levels down at most (0 or less:
-- every level), of the nature OrgSort (less than 0: every nature), whose code or names hold KeyWords.
CREATE PROCEDURE P1GetOrgChildrenBaseInfo(IN OrgID VARCHAR(36), IN KeyWords VARCHAR(200), IN OrgSort INT, IN DescendantsLevel INT)
  WITH RECURSIVE d (Id, Depth) AS (
    SELECT c.OrgID, 1 FROM CYOrg c
    WHERE IF(NULLIF(OrgID, '') IS NULL, NULLIF(c.POrgID, '') IS NULL, c.POrgID = OrgID)
    UNION ALL
    SELECT c.OrgID, d.Depth + 1 FROM CYOrg c JOIN d ON c.POrgID = d.Id
    WHERE IFNULL(DescendantsLevel, 0) <= 0 OR d.Depth < DescendantsLevel)
  SELECT o.*, p.OrgName AS POrgName
  FROM d JOIN CYOrg o ON o.OrgID = d.Id LEFT JOIN CYOrg p ON p.OrgID = o.POrgID
  WHERE (OrgSort IS NULL OR OrgSort < 0 OR o.OrgSort = OrgSort)
    AND (NULLIF(KeyWords, '') IS NULL OR o.OrgCode LIKE CONCAT('%', KeyWords, '%') OR o.OrgName LIKE CONCAT('%', KeyWords, '%')
         OR o.OrgSName LIKE CONCAT('%', KeyWords, '%'))
  ORDER BY d.Depth, o.ListOrder, o.OrgCode$$

-- Copies the organisations into the accounting organisations (same ids, codes, names, natures and
-- parents); accounting organisations of no organisation stay.
CREATE PROCEDURE P1OrgSync()
  INSERT INTO AccOrg (AccOrgID, AccOrgCode, AccOrgName, AccOrgSort, PAccOrgID, IsLowest, ListOrder)
  SELECT o.OrgID, o.OrgCode, o.OrgName, o.OrgSort, o.POrgID, o.IsLowest, o.ListOrder
  FROM CYOrg o
  ON DUPLICATE KEY UPDATE AccOrgCode = VALUES(AccOrgCode), AccOrgName = VALUES(AccOrgName), AccOrgSort = VALUES(AccOrgSort),
    PAccOrgID = VALUES(PAccOrgID), IsLowest = VALUES(IsLowest), ListOrder = VALUES(ListOrder)$$

-- People

-- The borrower of a loan form: the user who started the workflow instance, in the department and duty
-- it was started with (OrgID: that department's legal organisation).
CREATE PROCEDURE P1AdvanceholderDeptGet(IN WFInstanceID VARCHAR(36))
  SELECT 0 AS Type, i.StartUserID AS UserID, IFNULL(e.EmployeeName, u.UserName) AS UserName,
    i.StartDeptID AS DeptID, o.OrgName, BPMNearestOrg(i.StartDeptID, 0) AS OrgID, i.StartDutyID AS DutyID, y.DutyName,
    i.StartDeptID AS Resources, o.OrgName AS ResourcesName
  FROM WFInstance i LEFT JOIN CYUser u ON u.UserID = i.StartUserID LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  LEFT JOIN CYOrg o ON o.OrgID = i.StartDeptID LEFT JOIN CYDuty y ON y.DutyID = i.StartDutyID
  WHERE i.WFInstanceID = WFInstanceID$$

-- Employees by identity (IdentityType's number or name): 0 User (the user's employee), 1 Duty (of the
-- users who hold it), 2 Org (of the organisation or holding a duty there), 3 UserDuty; with none, the
-- employee IdentityID (every employee without an id).
CREATE PROCEDURE P1GetEmployee(IN IdentityType VARCHAR(20), IN IdentityID VARCHAR(36))
  SELECT e.EmployeeID, e.OrgID, o.OrgName, e.EmployeeCode, e.EmployeeName, e.PhoneCode, e.EMail, e.Sex, e.Address,
    e.BirthDay, e.ListOrder, e.EffDate, e.ExpDate, e.IsValid, e.Signature, e.Remark,
    (SELECT u.UserID FROM CYUser u WHERE u.EmployeeID = e.EmployeeID ORDER BY u.UserName LIMIT 1) AS UserID,
    (SELECT u.UserName FROM CYUser u WHERE u.EmployeeID = e.EmployeeID ORDER BY u.UserName LIMIT 1) AS UserName
  FROM CYEmployee e LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE CASE WHEN IdentityType IN ('0', 'User') THEN
      e.EmployeeID IN (SELECT u.EmployeeID FROM CYUser u WHERE u.UserID = IdentityID)
    WHEN IdentityType IN ('1', 'Duty') THEN
      e.EmployeeID IN (SELECT u.EmployeeID FROM CYUser u JOIN CYUserDuty d ON d.UserID = u.UserID WHERE d.DutyID = IdentityID)
    WHEN IdentityType IN ('2', 'Org') THEN
      e.OrgID = IdentityID OR e.EmployeeID IN (SELECT u.EmployeeID FROM CYUser u JOIN CYUserDuty d ON d.UserID = u.UserID WHERE d.OrgID = IdentityID)
    WHEN IdentityType IN ('3', 'UserDuty') THEN
      e.EmployeeID IN (SELECT u.EmployeeID FROM CYUser u JOIN CYUserDuty d ON d.UserID = u.UserID WHERE d.UserDutyID = IdentityID)
    ELSE NULLIF(IdentityID, '') IS NULL OR e.EmployeeID = IdentityID END
  ORDER BY e.ListOrder, e.EmployeeCode$$

-- <Employee>* (005 Employee or CYEmployee): the signature of each EmployeeID (none: removed).
CREATE PROCEDURE P1EmployeeSignatureUpdate(IN `XML` LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT `XML`;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/Employee)') DO
    SET e = CONCAT('/root/Employee[', i, ']');
    UPDATE CYEmployee SET Signature = WFXmlValue(x, CONCAT(e, '/Signature'))
    WHERE EmployeeID = WFXmlValue(x, CONCAT(e, '/EmployeeID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Customers

-- The customer of a signed contract among those of the user's legal organisation: by code, else by
-- name. MsgText says what is wrong: no such customer, or a code whose customer has another name.
CREATE PROCEDURE P1CustIDGet(IN UserID VARCHAR(36), IN SignCustCode VARCHAR(50), IN SignCustName VARCHAR(200),
  OUT CustID VARCHAR(36), OUT MsgText VARCHAR(200))
BEGIN
  DECLARE org VARCHAR(36) DEFAULT BPMNearestOrg(BPMUserDept(UserID), 0);
  DECLARE n VARCHAR(200);
  SET CustID = NULL, MsgText = '';
  IF NULLIF(SignCustCode, '') IS NOT NULL THEN
    SET CustID = (SELECT c.CustID FROM CustOrg c
      WHERE c.CustCode = SignCustCode AND (c.OrgID IS NULL OR c.OrgID = org OR org IS NULL) ORDER BY c.OrgID IS NULL LIMIT 1);
  END IF;
  IF CustID IS NULL AND NULLIF(SignCustName, '') IS NOT NULL THEN
    SET CustID = (SELECT c.CustID FROM CustOrg c
      WHERE c.CustName = SignCustName AND (c.OrgID IS NULL OR c.OrgID = org OR org IS NULL) ORDER BY c.OrgID IS NULL LIMIT 1);
  END IF;
  SET n = (SELECT c.CustName FROM CustOrg c WHERE c.CustID = CustID);
  IF CustID IS NULL THEN
    SET MsgText = CONCAT('客户不存在: ', IFNULL(SignCustCode, ''), ' ', IFNULL(SignCustName, ''));
  ELSEIF NULLIF(SignCustName, '') IS NOT NULL AND n <> SignCustName THEN
    SET MsgText = CONCAT('客户编号 ', SignCustCode, ' 的名称是 ', n);
  END IF;
END$$

-- The customers of a legal organisation: the one of the workflow instance's starting department, else
-- of the user's department, else of the organisation UserID names (001 passes a user or an org);
-- children of PID (none: all), whose code or name holds KeyWords.
CREATE PROCEDURE P2OrgnCustGet(IN UserID VARCHAR(36), IN PID VARCHAR(36), IN KeyWords VARCHAR(200), IN WFInstanceID VARCHAR(36))
BEGIN
  DECLARE org VARCHAR(36) DEFAULT BPMNearestOrg(COALESCE(
    (SELECT i.StartDeptID FROM WFInstance i WHERE i.WFInstanceID = WFInstanceID), BPMUserDept(UserID), UserID), 0);
  SELECT c.CustID, c.CustCode, c.CustName, CONCAT(IFNULL(c.CustCode, ''), ' ', IFNULL(c.CustName, '')) AS CustCodeName,
    c.PID, NOT EXISTS (SELECT 1 FROM CustOrg k WHERE k.PID = c.CustID) AS IsLowest, c.ListOrder, c.OrgID
  FROM CustOrg c
  WHERE (c.OrgID IS NULL OR c.OrgID = org OR org IS NULL)
    AND (NULLIF(PID, '') IS NULL OR c.PID = PID)
    AND (NULLIF(KeyWords, '') IS NULL OR c.CustCode LIKE CONCAT('%', KeyWords, '%') OR c.CustName LIKE CONCAT('%', KeyWords, '%'))
  ORDER BY c.ListOrder, c.CustCode;
END$$

-- Outside users (005 CYExosystemUser): the children of the department whose full name is PItemFName
-- (none: every department and user), with the local user each user is mapped to (UserID).

CREATE PROCEDURE P1GetUserFromOA(IN PItemFName VARCHAR(1000))
  SELECT * FROM (
    SELECT d.DeptFName AS ItemFName, d.DeptID AS ItemCode, d.DeptName AS ItemName, p.DeptName AS PItemName, 'Dept' AS ItemType,
      NULL AS UserID, NOT EXISTS (SELECT 1 FROM OADept k WHERE k.OAServerID = d.OAServerID AND k.ParentID = d.DeptID)
        AND NOT EXISTS (SELECT 1 FROM CYOAUser k WHERE k.DeptFName = d.DeptFName) AS IsLowest,
      p.DeptFName AS PItemFName, 0 AS Kind, d.ListOrder
    FROM OADept d LEFT JOIN OADept p ON p.OAServerID = d.OAServerID AND p.DeptID = d.ParentID
    UNION ALL
    SELECT CONCAT(u.DeptFName, '/', u.OAUserName), u.OAUserCode, u.OAUserName, SUBSTRING_INDEX(u.DeptFName, '/', -1), 'User',
      (SELECT m.UserID FROM CYUserMapping m JOIN CYUserMappingType t ON t.UserMappingTypeID = m.UserMappingTypeID
       WHERE t.UserMappingTypeCode = 'OA' AND m.MappingUserID = u.OAUserID ORDER BY m.ModifyDate DESC LIMIT 1),
      1, u.DeptFName, 1, u.ListOrder
    FROM CYOAUser u) x
  WHERE NULLIF(PItemFName, '') IS NULL OR x.PItemFName = PItemFName
  ORDER BY x.Kind, x.ListOrder, x.ItemCode$$

-- The local copy of a directory by its mapping type code (for the three below).
CREATE PROCEDURE BPMExosystemUserGet(IN Code VARCHAR(50), IN PItemFName VARCHAR(1000))
  SELECT x.ItemFName, x.ItemCode, x.ItemName, p.ItemName AS PItemName, x.ItemType,
    (SELECT m.UserID FROM CYUserMapping m JOIN CYUserMappingType t ON t.UserMappingTypeID = m.UserMappingTypeID
     WHERE t.UserMappingTypeCode = Code AND m.MappingUserID = x.ItemCode ORDER BY m.ModifyDate DESC LIMIT 1) AS UserID,
    NOT EXISTS (SELECT 1 FROM CYExosystemUser k WHERE k.UserMappingTypeCode = Code AND k.PItemFName = x.ItemFName) AS IsLowest
  FROM CYExosystemUser x LEFT JOIN CYExosystemUser p ON p.UserMappingTypeCode = Code AND p.ItemFName = x.PItemFName
  WHERE x.UserMappingTypeCode = Code AND (NULLIF(PItemFName, '') IS NULL OR x.PItemFName = PItemFName)
  ORDER BY x.ItemType, x.ListOrder, x.ItemCode$$

CREATE PROCEDURE P1GetUserFromDomian(IN PItemFName VARCHAR(1000))
  CALL BPMExosystemUserGet('Domain', PItemFName)$$

CREATE PROCEDURE P1GetUserFromCRECFIS(IN PItemFName VARCHAR(1000))
  CALL BPMExosystemUserGet('CRECFIS', PItemFName)$$

CREATE PROCEDURE P1WeChatUserTreeGet(IN PItemFName VARCHAR(1000))
  CALL BPMExosystemUserGet('WeiXin', PItemFName)$$

-- User mapping

CREATE PROCEDURE P1GetUserMappingType()
  SELECT * FROM CYUserMappingType t ORDER BY t.ListOrder, t.UserMappingTypeCode$$

-- The mapping tree under OrgID (none: the root organisations): its child organisations (ItemType Org),
-- then the users of its department (ItemType User) with the outside user each is mapped to in the
-- mapping type (its code or ExosystemTypeCode's number).
CREATE PROCEDURE P1GetOrgUser(IN OrgID VARCHAR(36), IN UserMappingTypeCode VARCHAR(50))
BEGIN
  DECLARE code VARCHAR(50) DEFAULT BPMMappingTypeCode(UserMappingTypeCode);
  DROP TEMPORARY TABLE IF EXISTS BPMExtUser;
  CREATE TEMPORARY TABLE BPMExtUser (ExtID VARCHAR(100) PRIMARY KEY, ExtCode VARCHAR(100), ExtName VARCHAR(200),
    ExtDept VARCHAR(1000), ListOrder INT);
  INSERT INTO BPMExtUser
  SELECT u.OAUserID, u.OAUserCode, u.OAUserName, u.DeptFName, u.ListOrder FROM CYOAUser u WHERE code = 'OA'
  UNION ALL
  SELECT x.ItemCode, x.ItemCode, x.ItemName, x.PItemFName, x.ListOrder
  FROM CYExosystemUser x WHERE x.UserMappingTypeCode = code AND x.ItemType = 'User';
  SELECT o.OrgID AS ItemID, o.OrgCode AS ItemCode, o.OrgName AS ItemName, 'Org' AS ItemType,
    NOT EXISTS (SELECT 1 FROM CYOrg k WHERE k.POrgID = o.OrgID) AND NOT EXISTS (SELECT 1 FROM CYEmployee k WHERE k.OrgID = o.OrgID) AS IsLowest,
    IFNULL(o.ListOrder, 0) AS ListOrder, NULL AS MappingUserID, NULL AS MappingUserCode, NULL AS MappingUserName,
    NULL AS ModifyDate, 0 AS IsMapped, NULL AS UserMappingID
  FROM CYOrg o WHERE IF(NULLIF(OrgID, '') IS NULL, NULLIF(o.POrgID, '') IS NULL, o.POrgID = OrgID)
  UNION ALL
  SELECT u.UserID, u.UserName, IFNULL(e.EmployeeName, u.UserName), 'User', 1, IFNULL(e.ListOrder, 0),
    m.MappingUserID, x.ExtCode, x.ExtName, m.ModifyDate, m.UserMappingID IS NOT NULL, m.UserMappingID
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  LEFT JOIN CYUserMapping m ON m.UserID = u.UserID
    AND m.UserMappingTypeID = (SELECT t.UserMappingTypeID FROM CYUserMappingType t WHERE t.UserMappingTypeCode = code)
  LEFT JOIN BPMExtUser x ON x.ExtID = m.MappingUserID
  WHERE BPMUserDept(u.UserID) = OrgID
  ORDER BY ItemType, ListOrder, ItemCode;
  DROP TEMPORARY TABLE BPMExtUser;
END$$

-- One page (p_PageIndex from 0; a size of 0 or less: every row) of the outside users of a mapping type
-- whose code, name or department holds p_Filter, with the local user each is mapped to (MappingUserID,
-- its user name and employee name); IsOnlyShowNoMappint keeps those mapped to nobody but UserID, whose
-- own come first. p_RecTotal: the rows of all pages.
CREATE PROCEDURE P1GetOrgUserPage(IN UserMappingTypeCode VARCHAR(50), IN p_PageIndex INT, IN p_PageSize INT,
  IN p_Filter VARCHAR(200), IN IsOnlyShowNoMappint TINYINT(1), OUT p_RecTotal INT, IN UserID VARCHAR(36))
BEGIN
  DECLARE code VARCHAR(50) DEFAULT BPMMappingTypeCode(UserMappingTypeCode);
  DECLARE n INT DEFAULT IF(IFNULL(p_PageSize, 0) > 0, p_PageSize, 2147483647);
  DECLARE k BIGINT DEFAULT n * GREATEST(IFNULL(p_PageIndex, 0), 0);
  DROP TEMPORARY TABLE IF EXISTS BPMExtUserPage;
  CREATE TEMPORARY TABLE BPMExtUserPage AS
  SELECT x.ExtID AS ItemID, x.ExtCode AS ItemCode, x.ExtName AS ItemName, IFNULL(x.ExtDept, '') AS ItemType, 1 AS IsLowest,
    x.ListOrder, m.UserID AS MappingUserID, u.UserName AS MappingUserCode, IFNULL(e.EmployeeName, u.UserName) AS MappingUserName,
    m.ModifyDate, m.UserMappingID IS NOT NULL AS IsMapped, m.UserMappingID
  FROM (SELECT o.OAUserID AS ExtID, o.OAUserCode AS ExtCode, o.OAUserName AS ExtName, o.DeptFName AS ExtDept, o.ListOrder
        FROM CYOAUser o WHERE code = 'OA'
        UNION ALL
        SELECT c.ItemCode, c.ItemCode, c.ItemName, c.PItemFName, c.ListOrder
        FROM CYExosystemUser c WHERE c.UserMappingTypeCode = code AND c.ItemType = 'User') x
  LEFT JOIN CYUserMapping m ON m.MappingUserID = x.ExtID
    AND m.UserMappingTypeID = (SELECT t.UserMappingTypeID FROM CYUserMappingType t WHERE t.UserMappingTypeCode = code)
  LEFT JOIN CYUser u ON u.UserID = m.UserID LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  WHERE (NULLIF(p_Filter, '') IS NULL OR x.ExtCode LIKE CONCAT('%', p_Filter, '%') OR x.ExtName LIKE CONCAT('%', p_Filter, '%')
         OR x.ExtDept LIKE CONCAT('%', p_Filter, '%'))
    AND (NOT IFNULL(IsOnlyShowNoMappint, 0) OR m.UserMappingID IS NULL OR m.UserID = UserID);
  SELECT COUNT(*) INTO p_RecTotal FROM BPMExtUserPage;
  SELECT * FROM BPMExtUserPage p
  ORDER BY IFNULL(p.MappingUserID = UserID, 0) DESC, p.ListOrder, p.ItemCode
  LIMIT n OFFSET k;
  DROP TEMPORARY TABLE BPMExtUserPage;
END$$

-- Print templates

-- The valid templates of the code (none: every code) of the organisation, else of the nearest one above
-- it that has one, else of every organisation; the latest version first.
CREATE PROCEDURE P1PrintTemplateGet(IN p_OrgID VARCHAR(36), IN p_PrintTemplateCode VARCHAR(100))
  WITH RECURSIVE a (Id, Depth) AS (
    SELECT o.OrgID, 0 FROM CYOrg o WHERE o.OrgID = p_OrgID
    UNION ALL
    SELECT o.POrgID, a.Depth + 1 FROM a JOIN CYOrg o ON o.OrgID = a.Id WHERE o.POrgID IS NOT NULL AND a.Depth < 100)
  SELECT t.* FROM PrintTemplate t LEFT JOIN a ON a.Id = t.OrgID
  WHERE t.IsValid AND (NULLIF(p_PrintTemplateCode, '') IS NULL OR t.PrintTemplateCode = p_PrintTemplateCode)
    AND (NULLIF(p_OrgID, '') IS NULL OR a.Id IS NOT NULL OR NULLIF(t.OrgID, '') IS NULL)
  ORDER BY IFNULL(a.Depth, 2147483647), t.PrintTemplateVer DESC, t.ModifyDT DESC$$

-- <PrintTemplate>*: a template whose organisation already has the code and version is refused.
CREATE PROCEDURE P1PrintTemplateAdd(IN p_xmlPrintTemplate LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlPrintTemplate;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/PrintTemplate)') DO
    SET e = CONCAT('/root/PrintTemplate[', i, ']');
    IF EXISTS (SELECT 1 FROM PrintTemplate t WHERE t.PrintTemplateCode = WFXmlValue(x, CONCAT(e, '/PrintTemplateCode'))
               AND IFNULL(t.OrgID, '') = IFNULL(WFXmlValue(x, CONCAT(e, '/OrgID')), '')
               AND IFNULL(t.PrintTemplateVer, '') = IFNULL(WFXmlValue(x, CONCAT(e, '/PrintTemplateVer')), '')) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The organisation already has a print template of this code and version';
    END IF;
    INSERT INTO PrintTemplate (PrintTemplateID, PrintTemplateName, PrintTemplateCode, PrintTemplateType, PrintTemplateData,
      PrintTemplateVer, IsValid, ModifyDT, ModifyUserID, CreateDT, CreatorUserID, OrgID, Description)
    VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/PrintTemplateID')), CAST(UUID() AS CHAR(36))),
      WFXmlValue(x, CONCAT(e, '/PrintTemplateName')),
      WFXmlValue(x, CONCAT(e, '/PrintTemplateCode')),
      WFXmlValue(x, CONCAT(e, '/PrintTemplateType')),
      WFXmlValue(x, CONCAT(e, '/PrintTemplateData')),
      WFXmlValue(x, CONCAT(e, '/PrintTemplateVer')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true', 1),
      IFNULL(LVXmlDate(x, CONCAT(e, '/ModifyDT')), NOW()),
      WFXmlValue(x, CONCAT(e, '/ModifyUserID')),
      IFNULL(LVXmlDate(x, CONCAT(e, '/CreateDT')), NOW()),
      WFXmlValue(x, CONCAT(e, '/CreatorUserID')),
      WFXmlValue(x, CONCAT(e, '/OrgID')),
      WFXmlValue(x, CONCAT(e, '/Description')));
    SET i = i + 1;
  END WHILE;
END$$

-- <PrintTemplate>*: changes the template of each PrintTemplateID in the elements it holds.
CREATE PROCEDURE P1PrintTemplateUpdate(IN p_xmlPrintTemplate LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlPrintTemplate;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/PrintTemplate)') DO
    SET e = CONCAT('/root/PrintTemplate[', i, ']');
    UPDATE PrintTemplate SET
      PrintTemplateName = IF(WFXmlHas(x, CONCAT(e, '/PrintTemplateName')), WFXmlValue(x, CONCAT(e, '/PrintTemplateName')), PrintTemplateName),
      PrintTemplateCode = IF(WFXmlHas(x, CONCAT(e, '/PrintTemplateCode')), WFXmlValue(x, CONCAT(e, '/PrintTemplateCode')), PrintTemplateCode),
      PrintTemplateType = IF(WFXmlHas(x, CONCAT(e, '/PrintTemplateType')), WFXmlValue(x, CONCAT(e, '/PrintTemplateType')), PrintTemplateType),
      PrintTemplateData = IF(WFXmlHas(x, CONCAT(e, '/PrintTemplateData')), WFXmlValue(x, CONCAT(e, '/PrintTemplateData')), PrintTemplateData),
      PrintTemplateVer = IF(WFXmlHas(x, CONCAT(e, '/PrintTemplateVer')), WFXmlValue(x, CONCAT(e, '/PrintTemplateVer')), PrintTemplateVer),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), IFNULL(WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true', 0), IsValid),
      ModifyDT = IFNULL(LVXmlDate(x, CONCAT(e, '/ModifyDT')), NOW()),
      ModifyUserID = IF(WFXmlHas(x, CONCAT(e, '/ModifyUserID')), WFXmlValue(x, CONCAT(e, '/ModifyUserID')), ModifyUserID),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      Description = IF(WFXmlHas(x, CONCAT(e, '/Description')), WFXmlValue(x, CONCAT(e, '/Description')), Description)
    WHERE PrintTemplateID = WFXmlValue(x, CONCAT(e, '/PrintTemplateID'));
    SET i = i + 1;
  END WHILE;
END$$

-- One template id or a comma list.
CREATE PROCEDURE P1PrintTemplateDelete(IN p_PrintTemplateID TEXT)
  DELETE FROM PrintTemplate WHERE FIND_IN_SET(PrintTemplateID, REPLACE(IFNULL(p_PrintTemplateID, ''), ' ', ''))$$

-- Merged approval: the waiting tasks (WFTaskInstanceStatus 0) of the comma list WFTaskInstanceIDs that
-- are to be done in an organisation of the comma list p_OrgID (none: any), with their instances.
CREATE PROCEDURE P1SettleMergeApproveGet(IN WFTaskInstanceIDs TEXT, IN p_OrgID TEXT)
  SELECT t.WFTaskInstanceID, t.WFTaskInstanceName, t.BookMark, t.UserID, t.OrgID, o.OrgName, t.DutyID, t.StartDT,
    i.WFInstanceID, i.WFInstanceCode, i.WFInstanceName, i.WFTemplateID, i.StartUserID, i.StartDeptID, s.OrgName AS StartDeptName,
    IFNULL(e.EmployeeName, u.UserName) AS EmployeeName
  FROM WFTaskInstance t JOIN WFInstance i ON i.WFInstanceID = t.WFInstanceID
  LEFT JOIN CYOrg o ON o.OrgID = t.OrgID LEFT JOIN CYOrg s ON s.OrgID = i.StartDeptID
  LEFT JOIN CYUser u ON u.UserID = i.StartUserID LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID
  WHERE FIND_IN_SET(t.WFTaskInstanceID, REPLACE(IFNULL(WFTaskInstanceIDs, ''), ' ', '')) AND t.WFTaskInstanceStatus = 0
    AND (NULLIF(p_OrgID, '') IS NULL OR FIND_IN_SET(t.OrgID, REPLACE(p_OrgID, ' ', '')))
  ORDER BY i.WFInstanceCode, t.StartDT$$

DELIMITER ;
