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
