-- Users (005 CYUser) and the login lookup P1GetUserByName (004 AuthorizationManager.GetUser).
-- Password: Base64(SHA1(UTF-8 password) + salt), as 021's EncryptUtils checks it; admin's is "admin".
CREATE TABLE CYUser (
  UserID VARCHAR(36) NOT NULL PRIMARY KEY,
  UserCode VARCHAR(50),
  UserName VARCHAR(50) NOT NULL,
  Password VARCHAR(100),
  EmployeeID VARCHAR(36),
  IsValid BOOLEAN NOT NULL DEFAULT TRUE,
  IsAdmin BOOLEAN NOT NULL DEFAULT FALSE,
  EffDate DATETIME,
  ExpDate DATETIME
);

INSERT INTO CYUser (UserID, UserCode, UserName, Password, IsValid, IsAdmin)
VALUES ('00000000-0000-0000-0000-000000000000', 'admin', 'admin', '0DPiKuNIrrVmD8IUCuw1hQxNqZcBAgME', TRUE, TRUE);

DELIMITER $$
CREATE PROCEDURE P1GetUserByName(IN UserName VARCHAR(50))
BEGIN
  SELECT u.UserID, u.UserCode, u.UserName, u.Password, u.EmployeeID, u.IsValid, u.IsAdmin, u.EffDate, u.ExpDate
  FROM CYUser u WHERE u.UserName = UserName;
END$$
DELIMITER ;
