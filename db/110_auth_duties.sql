-- Employees (005 CYEmployee), duties (CYDuty) and the duties users hold in organisations (CYUserDuty),
-- with their procedures (004 AuthorizationManager: employees, duties, user duties; 001's
-- GetEmployeeDuties shares P1GetUserDutyByEmployeeID). An employee belongs to an organisation, a user
-- points at an employee (CYUser.EmployeeID); a duty is defined in an organisation (or public, IsPub) and
-- held by a user in an organisation. OrgName, DutyName, EmployeeName and the user's login come by join.
-- Sex is SexType's number.
CREATE TABLE CYEmployee (
  EmployeeID VARCHAR(36) NOT NULL PRIMARY KEY,
  OrgID VARCHAR(36), EmployeeCode VARCHAR(50), EmployeeName VARCHAR(100), PhoneCode VARCHAR(50), EMail VARCHAR(100),
  Sex SMALLINT NOT NULL DEFAULT 0, Address VARCHAR(200), BirthDay DATETIME, ListOrder INT NOT NULL DEFAULT 0,
  EffDate DATETIME, ExpDate DATETIME, IsValid TINYINT(1) NOT NULL DEFAULT 1, Signature MEDIUMTEXT, Remark VARCHAR(500),
  KEY (OrgID)
);

CREATE TABLE CYDuty (
  DutyID VARCHAR(36) NOT NULL PRIMARY KEY,
  DutyCode VARCHAR(50), OrgID VARCHAR(36), DutyName VARCHAR(100), ListOrder INT, Remark VARCHAR(500),
  IsPub TINYINT(1) NOT NULL DEFAULT 0, ClaimSetID VARCHAR(36), IsManager TINYINT(1) NOT NULL DEFAULT 0,
  KEY (OrgID)
);

CREATE TABLE CYUserDuty (
  UserDutyID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserID VARCHAR(36) NOT NULL, OrgID VARCHAR(36) NOT NULL, DutyID VARCHAR(36) NOT NULL,
  UNIQUE KEY (UserID, OrgID, DutyID)
);

-- The administrator: employee and duty (系统管理员, which 010's login looks for) in the root organisation.
INSERT INTO CYEmployee (EmployeeID, OrgID, EmployeeCode, EmployeeName, EffDate)
VALUES ('00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000', 'admin', '系统管理员', '2000-01-01');
INSERT INTO CYDuty (DutyID, DutyCode, OrgID, DutyName, ListOrder, IsManager)
VALUES ('00000000-0000-0000-0000-000000000000', 'admin', '00000000-0000-0000-0000-000000000000', '系统管理员', 0, TRUE);
INSERT INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID)
VALUES ('00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000',
  '00000000-0000-0000-0000-000000000000');

DELIMITER $$

-- Employees (each with the organisation's name and the employee's user, whose password is not read)

CREATE PROCEDURE P1GetEmployeeByOrg(IN OrgID VARCHAR(36))
  SELECT e.*, o.OrgName, u.UserID, u.UserName, u.IsAdmin
  FROM CYEmployee e LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  LEFT JOIN CYUser u ON u.UserID = (SELECT MIN(v.UserID) FROM CYUser v WHERE v.EmployeeID = e.EmployeeID)
  WHERE IFNULL(OrgID, '') = '' OR e.OrgID = OrgID ORDER BY e.ListOrder, e.EmployeeCode$$

CREATE PROCEDURE P1GetEmployeeByID(IN p_EmployeeIDs TEXT)
  SELECT e.*, o.OrgName, u.UserID, u.UserName, u.IsAdmin
  FROM CYEmployee e LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  LEFT JOIN CYUser u ON u.UserID = (SELECT MIN(v.UserID) FROM CYUser v WHERE v.EmployeeID = e.EmployeeID)
  WHERE FIND_IN_SET(e.EmployeeID, REPLACE(p_EmployeeIDs, ' ', '')) ORDER BY e.ListOrder, e.EmployeeCode$$

-- 1 when no other employee in force on p_BizDate holds the code in the legal organisation of p_OrgID
-- (anywhere when no org is given).
CREATE PROCEDURE P1EmployeeCodeChk(IN p_EmployeeID VARCHAR(36), IN p_OrgID VARCHAR(36), IN p_EmployeeCode VARCHAR(50),
  IN p_BizDate DATETIME)
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM CYEmployee e
    WHERE e.EmployeeCode = p_EmployeeCode AND NOT (e.EmployeeID <=> p_EmployeeID)
      AND (e.EffDate IS NULL OR p_BizDate IS NULL OR e.EffDate <= p_BizDate)
      AND (e.ExpDate IS NULL OR p_BizDate IS NULL OR e.ExpDate > p_BizDate)
      AND (IFNULL(p_OrgID, '') = '' OR CYLegalOrgID(e.OrgID) <=> CYLegalOrgID(p_OrgID)));
  SELECT ok;
END$$

-- Adds the <Employee> items of the XML (a missing EmployeeID gets a new one); one with a UserName gets
-- its user (UserID, UserName, Password as the login checks it, IsAdmin; valid while the employee is).
-- Returns the rows.
CREATE PROCEDURE P1AddEmployee(IN p_xmlEmployee LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlEmployee;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/Employee)') DO
    SET e = CONCAT('/root/Employee[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/EmployeeID')), CONCAT(UUID()));
    INSERT INTO CYEmployee (EmployeeID, OrgID, EmployeeCode, EmployeeName, PhoneCode, EMail, Sex, Address, BirthDay, ListOrder,
      EffDate, ExpDate, IsValid, Signature, Remark)
    VALUES (id, WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/EmployeeCode')), WFXmlValue(x, CONCAT(e, '/EmployeeName')),
      WFXmlValue(x, CONCAT(e, '/PhoneCode')), WFXmlValue(x, CONCAT(e, '/EMail')), IFNULL(WFXmlValue(x, CONCAT(e, '/Sex')), 0),
      WFXmlValue(x, CONCAT(e, '/Address')), WFXmlValue(x, CONCAT(e, '/BirthDay')), IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0),
      WFXmlValue(x, CONCAT(e, '/EffDate')), WFXmlValue(x, CONCAT(e, '/ExpDate')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/Signature')), WFXmlValue(x, CONCAT(e, '/Remark')));
    IF WFXmlValue(x, CONCAT(e, '/UserName')) IS NOT NULL THEN
      INSERT INTO CYUser (UserID, UserCode, UserName, Password, EmployeeID, IsValid, IsAdmin, EffDate, ExpDate)
      VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/UserID')), CONCAT(UUID())), WFXmlValue(x, CONCAT(e, '/EmployeeCode')),
        WFXmlValue(x, CONCAT(e, '/UserName')), WFXmlValue(x, CONCAT(e, '/Password')), id,
        (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), (WFXmlValue(x, CONCAT(e, '/IsAdmin')) = 'true'),
        WFXmlValue(x, CONCAT(e, '/EffDate')), WFXmlValue(x, CONCAT(e, '/ExpDate')));
    END IF;
    SET ids = CONCAT(ids, id, ',');
    SET i = i + 1;
  END WHILE;
  CALL P1GetEmployeeByID(ids);
END$$

-- Changes the <Employee> items of the XML by EmployeeID: the elements they hold. The employee's user
-- takes the UserName, IsAdmin and (when one is sent) the Password; an employee without a user gets one
-- when a UserName comes.
CREATE PROCEDURE P1UpdateEmployee(IN p_xmlEmployee LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlEmployee;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/Employee)') DO
    SET e = CONCAT('/root/Employee[', i, ']');
    SET id = WFXmlValue(x, CONCAT(e, '/EmployeeID'));
    UPDATE CYEmployee SET
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      EmployeeCode = IF(WFXmlHas(x, CONCAT(e, '/EmployeeCode')), WFXmlValue(x, CONCAT(e, '/EmployeeCode')), EmployeeCode),
      EmployeeName = IF(WFXmlHas(x, CONCAT(e, '/EmployeeName')), WFXmlValue(x, CONCAT(e, '/EmployeeName')), EmployeeName),
      PhoneCode = IF(WFXmlHas(x, CONCAT(e, '/PhoneCode')), WFXmlValue(x, CONCAT(e, '/PhoneCode')), PhoneCode),
      EMail = IF(WFXmlHas(x, CONCAT(e, '/EMail')), WFXmlValue(x, CONCAT(e, '/EMail')), EMail),
      Sex = IF(WFXmlHas(x, CONCAT(e, '/Sex')), IFNULL(WFXmlValue(x, CONCAT(e, '/Sex')), 0), Sex),
      Address = IF(WFXmlHas(x, CONCAT(e, '/Address')), WFXmlValue(x, CONCAT(e, '/Address')), Address),
      BirthDay = IF(WFXmlHas(x, CONCAT(e, '/BirthDay')), WFXmlValue(x, CONCAT(e, '/BirthDay')), BirthDay),
      ListOrder = IF(WFXmlHas(x, CONCAT(e, '/ListOrder')), IFNULL(WFXmlValue(x, CONCAT(e, '/ListOrder')), 0), ListOrder),
      EffDate = IF(WFXmlHas(x, CONCAT(e, '/EffDate')), WFXmlValue(x, CONCAT(e, '/EffDate')), EffDate),
      ExpDate = IF(WFXmlHas(x, CONCAT(e, '/ExpDate')), WFXmlValue(x, CONCAT(e, '/ExpDate')), ExpDate),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid),
      Signature = IF(WFXmlHas(x, CONCAT(e, '/Signature')), WFXmlValue(x, CONCAT(e, '/Signature')), Signature),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), Remark)
    WHERE EmployeeID = id;
    IF WFXmlValue(x, CONCAT(e, '/UserName')) IS NOT NULL THEN
      IF EXISTS (SELECT 1 FROM CYUser WHERE EmployeeID = id) THEN
        UPDATE CYUser SET UserName = WFXmlValue(x, CONCAT(e, '/UserName')), Password = IFNULL(WFXmlValue(x, CONCAT(e, '/Password')), Password),
          IsAdmin = IF(WFXmlHas(x, CONCAT(e, '/IsAdmin')), (WFXmlValue(x, CONCAT(e, '/IsAdmin')) = 'true'), IsAdmin)
        WHERE UserID = (SELECT MIN(v.UserID) FROM CYUser v WHERE v.EmployeeID = id);
      ELSEIF EXISTS (SELECT 1 FROM CYEmployee WHERE EmployeeID = id) THEN
        INSERT INTO CYUser (UserID, UserCode, UserName, Password, EmployeeID, IsValid, IsAdmin, EffDate, ExpDate)
        SELECT IFNULL(WFXmlValue(x, CONCAT(e, '/UserID')), CONCAT(UUID())), EmployeeCode, WFXmlValue(x, CONCAT(e, '/UserName')),
          WFXmlValue(x, CONCAT(e, '/Password')), id, IsValid, (WFXmlValue(x, CONCAT(e, '/IsAdmin')) = 'true'), EffDate, ExpDate
        FROM CYEmployee WHERE EmployeeID = id;
      END IF;
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- Deletes the employees of the comma list with their users and the duties these hold.
CREATE PROCEDURE P1DeleteEmployee(IN EmployeeIDs TEXT)
BEGIN
  DELETE d FROM CYUserDuty d JOIN CYUser u ON u.UserID = d.UserID WHERE FIND_IN_SET(u.EmployeeID, EmployeeIDs);
  DELETE FROM CYUser WHERE FIND_IN_SET(EmployeeID, EmployeeIDs);
  DELETE FROM CYEmployee WHERE FIND_IN_SET(EmployeeID, EmployeeIDs);
END$$

-- Duties (each with its organisation's name); an org's duties are its own and the public ones

CREATE PROCEDURE P1GetDutyByOrg(IN OrgID VARCHAR(36))
  SELECT d.*, o.OrgName FROM CYDuty d LEFT JOIN CYOrg o ON o.OrgID = d.OrgID
  WHERE IFNULL(OrgID, '') = '' OR d.OrgID = OrgID OR d.IsPub ORDER BY d.ListOrder, d.DutyCode$$

-- Duties whose name holds p_DutyName, of the org p_OrgID.
CREATE PROCEDURE P1GetDutyByDutyName(IN p_DutyName VARCHAR(100), IN p_OrgID VARCHAR(36))
  SELECT d.*, o.OrgName FROM CYDuty d LEFT JOIN CYOrg o ON o.OrgID = d.OrgID
  WHERE (IFNULL(p_DutyName, '') = '' OR d.DutyName LIKE CONCAT('%', p_DutyName, '%'))
    AND (IFNULL(p_OrgID, '') = '' OR d.OrgID = p_OrgID OR d.IsPub) ORDER BY d.ListOrder, d.DutyCode$$

-- By identity: 0 the duties the user holds, 1 the duty itself, 2 the org's duties, 3 the duty of the
-- user's duty.
CREATE PROCEDURE P1GetDuty(IN IdentityID VARCHAR(36), IN IdentityType INT)
  SELECT d.*, o.OrgName FROM CYDuty d LEFT JOIN CYOrg o ON o.OrgID = d.OrgID
  WHERE (IdentityType = 0 AND EXISTS (SELECT 1 FROM CYUserDuty ud WHERE ud.UserID = IdentityID AND ud.DutyID = d.DutyID))
     OR (IdentityType = 1 AND d.DutyID = IdentityID)
     OR (IdentityType = 2 AND (d.OrgID = IdentityID OR d.IsPub))
     OR (IdentityType = 3 AND EXISTS (SELECT 1 FROM CYUserDuty ud WHERE ud.UserDutyID = IdentityID AND ud.DutyID = d.DutyID))
  ORDER BY d.ListOrder, d.DutyCode$$

-- 1 when no other duty holds the code.
CREATE PROCEDURE P1DutyCodeChk(IN p_DutyID VARCHAR(36), IN p_DutyCode VARCHAR(50))
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM CYDuty d WHERE d.DutyCode = p_DutyCode AND NOT (d.DutyID <=> p_DutyID));
  SELECT ok;
END$$

-- Adds the <Duty> items of the XML (a missing DutyID gets a new one). Returns the rows.
CREATE PROCEDURE P1AddDuty(IN p_xmlDuty LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlDuty;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/Duty)') DO
    SET e = CONCAT('/root/Duty[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/DutyID')), CONCAT(UUID()));
    INSERT INTO CYDuty (DutyID, DutyCode, OrgID, DutyName, ListOrder, Remark, IsPub, ClaimSetID, IsManager)
    VALUES (id, WFXmlValue(x, CONCAT(e, '/DutyCode')), WFXmlValue(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/DutyName')),
      WFXmlValue(x, CONCAT(e, '/ListOrder')), WFXmlValue(x, CONCAT(e, '/Remark')), (WFXmlValue(x, CONCAT(e, '/IsPub')) = 'true'),
      WFXmlValue(x, CONCAT(e, '/ClaimSetID')), (WFXmlValue(x, CONCAT(e, '/IsManager')) = 'true'));
    SET ids = CONCAT(ids, id, ',');
    SET i = i + 1;
  END WHILE;
  SELECT d.*, o.OrgName FROM CYDuty d LEFT JOIN CYOrg o ON o.OrgID = d.OrgID
  WHERE FIND_IN_SET(d.DutyID, ids) ORDER BY d.ListOrder, d.DutyCode;
END$$

-- Changes the <Duty> items of the XML by DutyID: the elements they hold.
CREATE PROCEDURE P1UpdateDuty(IN p_xmlDuty LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlDuty;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/Duty)') DO
    SET e = CONCAT('/root/Duty[', i, ']');
    UPDATE CYDuty SET
      DutyCode = IF(WFXmlHas(x, CONCAT(e, '/DutyCode')), WFXmlValue(x, CONCAT(e, '/DutyCode')), DutyCode),
      OrgID = IF(WFXmlHas(x, CONCAT(e, '/OrgID')), WFXmlValue(x, CONCAT(e, '/OrgID')), OrgID),
      DutyName = IF(WFXmlHas(x, CONCAT(e, '/DutyName')), WFXmlValue(x, CONCAT(e, '/DutyName')), DutyName),
      ListOrder = IF(WFXmlHas(x, CONCAT(e, '/ListOrder')), WFXmlValue(x, CONCAT(e, '/ListOrder')), ListOrder),
      Remark = IF(WFXmlHas(x, CONCAT(e, '/Remark')), WFXmlValue(x, CONCAT(e, '/Remark')), Remark),
      IsPub = IF(WFXmlHas(x, CONCAT(e, '/IsPub')), (WFXmlValue(x, CONCAT(e, '/IsPub')) = 'true'), IsPub),
      ClaimSetID = IF(WFXmlHas(x, CONCAT(e, '/ClaimSetID')), WFXmlValue(x, CONCAT(e, '/ClaimSetID')), ClaimSetID),
      IsManager = IF(WFXmlHas(x, CONCAT(e, '/IsManager')), (WFXmlValue(x, CONCAT(e, '/IsManager')) = 'true'), IsManager)
    WHERE DutyID = WFXmlValue(x, CONCAT(e, '/DutyID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Deletes the duties of the comma list, and their holding by users.
CREATE PROCEDURE P1DeleteDuty(IN DutyIDs TEXT)
BEGIN
  DELETE FROM CYUserDuty WHERE FIND_IN_SET(DutyID, DutyIDs);
  DELETE FROM CYDuty WHERE FIND_IN_SET(DutyID, DutyIDs);
END$$

-- Duties that users hold (each with the duty's code, name and IsManager and the org's name)

-- Adds the <UserDuty> items of the XML (a missing UserDutyID gets a new one); a duty the user already
-- holds in that org is not added twice.
CREATE PROCEDURE P1AddUserDuty(IN p_xmlUserDuty LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlUserDuty;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE uid, oid, did VARCHAR(36);
  WHILE i <= ExtractValue(x, 'count(/root/UserDuty)') DO
    SET e = CONCAT('/root/UserDuty[', i, ']');
    SET uid = WFXmlValue(x, CONCAT(e, '/UserID')), oid = WFXmlValue(x, CONCAT(e, '/OrgID')), did = WFXmlValue(x, CONCAT(e, '/DutyID'));
    IF NOT EXISTS (SELECT 1 FROM CYUserDuty WHERE UserID = uid AND OrgID = oid AND DutyID = did) THEN
      INSERT INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID)
      VALUES (IFNULL(WFXmlValue(x, CONCAT(e, '/UserDutyID')), CONCAT(UUID())), uid, oid, did);
    END IF;
    SET i = i + 1;
  END WHILE;
END$$

-- Deletes the duties of the comma list (its ids may be quoted, 'a','b') that the user holds in the org
-- (in any org when none is given).
CREATE PROCEDURE P1DeleteUserDuty(IN OrgID VARCHAR(36), IN UserID VARCHAR(36), IN DutyIDs TEXT)
  DELETE FROM CYUserDuty WHERE CYUserDuty.UserID = UserID AND (IFNULL(OrgID, '') = '' OR CYUserDuty.OrgID = OrgID)
    AND FIND_IN_SET(CYUserDuty.DutyID, REPLACE(REPLACE(DutyIDs, '''', ''), ' ', ''))$$

CREATE PROCEDURE P1GetUserDuty(IN OrgID VARCHAR(36), IN UserID VARCHAR(36))
  SELECT ud.*, d.DutyCode, d.DutyName, d.IsManager, o.OrgName
  FROM CYUserDuty ud JOIN CYDuty d ON d.DutyID = ud.DutyID LEFT JOIN CYOrg o ON o.OrgID = ud.OrgID
  WHERE (IFNULL(OrgID, '') = '' OR ud.OrgID = OrgID) AND (IFNULL(UserID, '') = '' OR ud.UserID = UserID)
  ORDER BY o.LevelCode, d.ListOrder, d.DutyCode$$

-- The duties the employee's users hold, as CYUserDuty (004) and as CYDuty (001's GetEmployeeDuties:
-- OrgID and OrgName are where the duty is held).
CREATE PROCEDURE P1GetUserDutyByEmployeeID(IN EmployeeId VARCHAR(36))
  SELECT ud.*, d.DutyCode, d.DutyName, d.IsManager, o.OrgName, d.ListOrder, d.Remark, d.IsPub, d.ClaimSetID
  FROM CYUser u JOIN CYUserDuty ud ON ud.UserID = u.UserID JOIN CYDuty d ON d.DutyID = ud.DutyID
  LEFT JOIN CYOrg o ON o.OrgID = ud.OrgID
  WHERE u.EmployeeID = EmployeeId ORDER BY o.LevelCode, d.ListOrder, d.DutyCode$$

DELIMITER ;
