-- Tables and procedures of DatabaseTests, sent by the tests as one command (no DELIMITER lines).
DROP TABLE IF EXISTS TestTx;
CREATE TABLE TestTx (Id VARCHAR(36) NOT NULL PRIMARY KEY);
CREATE OR REPLACE PROCEDURE TestTxAdd(IN p_Id VARCHAR(36))
  INSERT INTO TestTx (Id) VALUES (p_Id);
CREATE OR REPLACE PROCEDURE TestTxCount(IN p_Id VARCHAR(36))
  SELECT COUNT(*) FROM TestTx WHERE Id = p_Id;
CREATE OR REPLACE PROCEDURE TestOrgGet(IN p_OrgID VARCHAR(36), IN p_OrgName VARCHAR(50))
  SELECT p_OrgID AS OrgID, IFNULL(p_OrgName, 'none') AS OrgName;
CREATE OR REPLACE PROCEDURE TestOrgNameGet(IN p_OrgID VARCHAR(36), OUT p_OrgName VARCHAR(50))
  SET p_OrgName = CONCAT('org ', p_OrgID);
CREATE OR REPLACE PROCEDURE TestOrgTypesGet()
  SELECT COUNT(*) AS Level, 1 > 0 AS IsColl, 2 AS OrgSort, CAST(7 AS SIGNED) AS ListOrder,
         SUM(3) AS GlobalOrder, 0.5e0 AS LowerPaymentRatio;
CREATE OR REPLACE PROCEDURE TestOrgTwoResultsGet()
BEGIN
  SELECT 'first' AS OrgID;
  SELECT 'second' AS OrgID;
END;
