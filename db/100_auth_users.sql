-- Users (005 CYUser) and their procedures (004 AuthorizationManager: GetUser, GetUserByID, GetUsersByOrg,
-- GetUsersByEmployeeName, GetUserByEmployeeID, Add/Update/DeleteUsers, CheckUserNameIsRight, UpdatePWD,
-- SetUserLoginOrgDuty). A user points at an employee (CYEmployee, db/110_auth_duties.sql); EmployeeName,
-- OrgID and OrgName come from the employee and the employee's organisation, DutyID is the duty the user
-- last logged in with (LastLoginOrgID/LastLoginDutyID, which SetUserLoginOrgDuty remembers).
-- Password: Base64(SHA1(UTF-8 password) + salt), as 021's EncryptUtils makes and 010's login checks it;
-- admin's is "admin".
CREATE TABLE CYUser (
  UserID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserCode VARCHAR(50),
  UserName VARCHAR(50) NOT NULL,
  Password VARCHAR(100),
  EmployeeID VARCHAR(36),
  IsValid BOOLEAN NOT NULL DEFAULT TRUE,
  IsAdmin BOOLEAN NOT NULL DEFAULT FALSE,
  EffDate DATETIME,
  ExpDate DATETIME,
  OAPlatID VARCHAR(36), OAServer VARCHAR(200), OAVer VARCHAR(50), OAUrl VARCHAR(500), OAFromUserCode VARCHAR(100),
  NetModuleID VARCHAR(100), CorpId VARCHAR(100), Secret VARCHAR(200), WeChatNO VARCHAR(100),
  ApplyId INT NOT NULL DEFAULT 0, IsSendSms BOOLEAN NOT NULL DEFAULT FALSE, LoginFlag BIGINT NOT NULL DEFAULT 0,
  ClaimSetID VARCHAR(36), LastLoginOrgID VARCHAR(36), LastLoginDutyID VARCHAR(36),
  UNIQUE KEY (UserName), KEY (EmployeeID)
);

INSERT INTO CYUser (UserID, UserCode, UserName, Password, EmployeeID, IsValid, IsAdmin, EffDate)
VALUES ('00000000-0000-0000-0000-000000000000', 'admin', 'admin', '0DPiKuNIrrVmD8IUCuw1hQxNqZcBAgME',
  '00000000-0000-0000-0000-000000000000', TRUE, TRUE, '2000-01-01');

DELIMITER $$

-- Reads (each user with the employee's name and organisation)

CREATE PROCEDURE P1GetUserByName(IN UserName VARCHAR(50))
  SELECT u.*, u.LastLoginDutyID AS DutyID, e.EmployeeName, e.OrgID, o.OrgName
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE u.UserName = UserName$$

CREATE PROCEDURE P1GetUserByID(IN UserID VARCHAR(36))
  SELECT u.*, u.LastLoginDutyID AS DutyID, e.EmployeeName, e.OrgID, o.OrgName
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE u.UserID = UserID$$

CREATE PROCEDURE P1GetUserByEmployeeID(IN EmployeeID VARCHAR(36))
  SELECT u.*, u.LastLoginDutyID AS DutyID, e.EmployeeName, e.OrgID, o.OrgName
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE u.EmployeeID = EmployeeID ORDER BY u.UserName$$

-- The users of an org: its employees' users and those holding a duty in it.
CREATE PROCEDURE P1GetUserByOrg(IN OrgID VARCHAR(36))
  SELECT u.*, u.LastLoginDutyID AS DutyID, e.EmployeeName, e.OrgID, o.OrgName
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE e.OrgID = OrgID OR EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = u.UserID AND d.OrgID = OrgID)
  ORDER BY e.ListOrder, u.UserName$$

-- Users whose employee's name holds p_EmployeeName, who work in or hold a duty in p_OrgID, and hold
-- the duty p_DutyID (in p_OrgID when both are given); an empty condition is left out.
CREATE PROCEDURE P1GetUserByEmployeeName(IN p_EmployeeName VARCHAR(100), IN p_OrgID VARCHAR(36), IN p_DutyID VARCHAR(36))
  SELECT u.*, u.LastLoginDutyID AS DutyID, e.EmployeeName, e.OrgID, o.OrgName
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE (IFNULL(p_EmployeeName, '') = '' OR e.EmployeeName LIKE CONCAT('%', p_EmployeeName, '%'))
    AND (IFNULL(p_OrgID, '') = '' OR e.OrgID = p_OrgID OR EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = u.UserID AND d.OrgID = p_OrgID))
    AND (IFNULL(p_DutyID, '') = '' OR EXISTS (SELECT 1 FROM CYUserDuty d WHERE d.UserID = u.UserID AND d.DutyID = p_DutyID
         AND (IFNULL(p_OrgID, '') = '' OR d.OrgID = p_OrgID)))
  ORDER BY e.ListOrder, u.UserName$$

-- 1 when no other user has the login name.
CREATE PROCEDURE P1UserNameChk(IN p_UserID VARCHAR(36), IN p_UserName VARCHAR(50))
BEGIN
  DECLARE ok TINYINT(1) DEFAULT NOT EXISTS (SELECT 1 FROM CYUser u WHERE u.UserName = p_UserName AND NOT (u.UserID <=> p_UserID));
  SELECT ok;
END$$

-- Writes

-- Adds the <User> items of the XML (a missing UserID gets a new one; the password is stored as given,
-- the hash that the login checks). Returns the rows.
CREATE PROCEDURE P1AddUser(IN p_xmlUser LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlUser;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  DECLARE id VARCHAR(36);
  DECLARE ids TEXT DEFAULT '';
  WHILE i <= ExtractValue(x, 'count(/root/User)') DO
    SET e = CONCAT('/root/User[', i, ']');
    SET id = IFNULL(WFXmlValue(x, CONCAT(e, '/UserID')), CONCAT(UUID()));
    INSERT INTO CYUser (UserID, UserCode, UserName, Password, EmployeeID, IsValid, IsAdmin, EffDate, ExpDate, OAPlatID, OAServer, OAVer,
      OAUrl, OAFromUserCode, NetModuleID, CorpId, Secret, WeChatNO, ApplyId, IsSendSms, LoginFlag, ClaimSetID, LastLoginOrgID)
    VALUES (id, WFXmlValue(x, CONCAT(e, '/UserCode')), WFXmlValue(x, CONCAT(e, '/UserName')), WFXmlValue(x, CONCAT(e, '/Password')),
      WFXmlValue(x, CONCAT(e, '/EmployeeID')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), (WFXmlValue(x, CONCAT(e, '/IsAdmin')) = 'true'),
      LEFT(REPLACE(WFXmlValue(x, CONCAT(e, '/EffDate')), 'T', ' '), 19), LEFT(REPLACE(WFXmlValue(x, CONCAT(e, '/ExpDate')), 'T', ' '), 19),
      WFXmlValue(x, CONCAT(e, '/OAPlatID')), WFXmlValue(x, CONCAT(e, '/OAServer')), WFXmlValue(x, CONCAT(e, '/OAVer')),
      WFXmlValue(x, CONCAT(e, '/OAUrl')), WFXmlValue(x, CONCAT(e, '/OAFromUserCode')), WFXmlValue(x, CONCAT(e, '/NetModuleID')),
      WFXmlValue(x, CONCAT(e, '/CorpId')), WFXmlValue(x, CONCAT(e, '/Secret')), WFXmlValue(x, CONCAT(e, '/WeChatNO')),
      IFNULL(WFXmlValue(x, CONCAT(e, '/ApplyId')), 0), (WFXmlValue(x, CONCAT(e, '/IsSendSms')) = 'true'),
      IFNULL(WFXmlValue(x, CONCAT(e, '/LoginFlag')), 0), WFXmlValue(x, CONCAT(e, '/ClaimSetID')), WFXmlValue(x, CONCAT(e, '/LastLoginOrgID')));
    SET ids = CONCAT(ids, id, ',');
    SET i = i + 1;
  END WHILE;
  SELECT u.*, u.LastLoginDutyID AS DutyID, e.EmployeeName, e.OrgID, o.OrgName
  FROM CYUser u LEFT JOIN CYEmployee e ON e.EmployeeID = u.EmployeeID LEFT JOIN CYOrg o ON o.OrgID = e.OrgID
  WHERE FIND_IN_SET(u.UserID, ids) ORDER BY u.UserName;
END$$

-- Changes the <User> items of the XML by UserID: the elements they hold (a user read and sent back
-- keeps its password hash; one without a password keeps the stored one).
CREATE PROCEDURE P1UpdateUser(IN p_xmlUser LONGTEXT)
BEGIN
  DECLARE x LONGTEXT DEFAULT p_xmlUser;
  DECLARE i INT DEFAULT 1;
  DECLARE e VARCHAR(100);
  WHILE i <= ExtractValue(x, 'count(/root/User)') DO
    SET e = CONCAT('/root/User[', i, ']');
    UPDATE CYUser SET
      UserCode = IF(WFXmlHas(x, CONCAT(e, '/UserCode')), WFXmlValue(x, CONCAT(e, '/UserCode')), UserCode),
      UserName = IFNULL(WFXmlValue(x, CONCAT(e, '/UserName')), UserName),
      Password = IFNULL(WFXmlValue(x, CONCAT(e, '/Password')), Password),
      EmployeeID = IF(WFXmlHas(x, CONCAT(e, '/EmployeeID')), WFXmlValue(x, CONCAT(e, '/EmployeeID')), EmployeeID),
      IsValid = IF(WFXmlHas(x, CONCAT(e, '/IsValid')), (WFXmlValue(x, CONCAT(e, '/IsValid')) = 'true'), IsValid),
      IsAdmin = IF(WFXmlHas(x, CONCAT(e, '/IsAdmin')), (WFXmlValue(x, CONCAT(e, '/IsAdmin')) = 'true'), IsAdmin),
      EffDate = IF(WFXmlHas(x, CONCAT(e, '/EffDate')), LEFT(REPLACE(WFXmlValue(x, CONCAT(e, '/EffDate')), 'T', ' '), 19), EffDate),
      ExpDate = IF(WFXmlHas(x, CONCAT(e, '/ExpDate')), LEFT(REPLACE(WFXmlValue(x, CONCAT(e, '/ExpDate')), 'T', ' '), 19), ExpDate),
      OAPlatID = IF(WFXmlHas(x, CONCAT(e, '/OAPlatID')), WFXmlValue(x, CONCAT(e, '/OAPlatID')), OAPlatID),
      OAServer = IF(WFXmlHas(x, CONCAT(e, '/OAServer')), WFXmlValue(x, CONCAT(e, '/OAServer')), OAServer),
      OAVer = IF(WFXmlHas(x, CONCAT(e, '/OAVer')), WFXmlValue(x, CONCAT(e, '/OAVer')), OAVer),
      OAUrl = IF(WFXmlHas(x, CONCAT(e, '/OAUrl')), WFXmlValue(x, CONCAT(e, '/OAUrl')), OAUrl),
      OAFromUserCode = IF(WFXmlHas(x, CONCAT(e, '/OAFromUserCode')), WFXmlValue(x, CONCAT(e, '/OAFromUserCode')), OAFromUserCode),
      NetModuleID = IF(WFXmlHas(x, CONCAT(e, '/NetModuleID')), WFXmlValue(x, CONCAT(e, '/NetModuleID')), NetModuleID),
      CorpId = IF(WFXmlHas(x, CONCAT(e, '/CorpId')), WFXmlValue(x, CONCAT(e, '/CorpId')), CorpId),
      Secret = IF(WFXmlHas(x, CONCAT(e, '/Secret')), WFXmlValue(x, CONCAT(e, '/Secret')), Secret),
      WeChatNO = IF(WFXmlHas(x, CONCAT(e, '/WeChatNO')), WFXmlValue(x, CONCAT(e, '/WeChatNO')), WeChatNO),
      ApplyId = IF(WFXmlHas(x, CONCAT(e, '/ApplyId')), IFNULL(WFXmlValue(x, CONCAT(e, '/ApplyId')), 0), ApplyId),
      IsSendSms = IF(WFXmlHas(x, CONCAT(e, '/IsSendSms')), (WFXmlValue(x, CONCAT(e, '/IsSendSms')) = 'true'), IsSendSms),
      LoginFlag = IF(WFXmlHas(x, CONCAT(e, '/LoginFlag')), IFNULL(WFXmlValue(x, CONCAT(e, '/LoginFlag')), 0), LoginFlag),
      ClaimSetID = IF(WFXmlHas(x, CONCAT(e, '/ClaimSetID')), WFXmlValue(x, CONCAT(e, '/ClaimSetID')), ClaimSetID),
      LastLoginOrgID = IF(WFXmlHas(x, CONCAT(e, '/LastLoginOrgID')), WFXmlValue(x, CONCAT(e, '/LastLoginOrgID')), LastLoginOrgID)
    WHERE UserID = WFXmlValue(x, CONCAT(e, '/UserID'));
    SET i = i + 1;
  END WHILE;
END$$

-- Deletes the users of the comma list with the duties they hold.
CREATE PROCEDURE P1DeleteUser(IN UserIDs TEXT)
BEGIN
  DELETE FROM CYUserDuty WHERE FIND_IN_SET(UserID, UserIDs);
  DELETE FROM CYUser WHERE FIND_IN_SET(UserID, UserIDs);
END$$

-- 1 when p_OldPassword is the user's password (checked against the stored hash with its salt, as the
-- login does); then p_NewPassword is stored as a new hash with a new salt. 0 otherwise, nothing changed.
CREATE PROCEDURE P1UserPasswordChk(IN p_UserID VARCHAR(36), IN p_OldPassword VARCHAR(100), IN p_NewPassword VARCHAR(100))
BEGIN
  DECLARE ok TINYINT(1) DEFAULT FALSE;
  SELECT IFNULL(LENGTH(FROM_BASE64(u.Password)) >= 20
    AND TO_BASE64(CONCAT(UNHEX(SHA1(p_OldPassword)), SUBSTRING(FROM_BASE64(u.Password), 21))) = u.Password, FALSE) INTO ok
  FROM CYUser u WHERE u.UserID = p_UserID;
  IF ok AND p_NewPassword IS NOT NULL THEN
    UPDATE CYUser SET Password = TO_BASE64(CONCAT(UNHEX(SHA1(p_NewPassword)), RANDOM_BYTES(4 + FLOOR(RAND() * 4))))
    WHERE UserID = p_UserID;
  END IF;
  SELECT ok;
END$$

-- Remembers the org and duty the user logged in with (P1UserDutyOrgGet marks them IsCurrent).
CREATE PROCEDURE P1UserLoginOrgDutySet(IN UserID VARCHAR(36), IN OrgID VARCHAR(36), IN DutyID VARCHAR(36))
  UPDATE CYUser u SET u.LastLoginOrgID = NULLIF(OrgID, ''), u.LastLoginDutyID = NULLIF(DutyID, '')
  WHERE u.UserID = UserID$$

DELIMITER ;
