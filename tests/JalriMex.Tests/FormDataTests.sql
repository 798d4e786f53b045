-- Rows of FormDataTests beside its jobs, sent as one command: a resource table with a tree, the
-- sorts and items of budget indicators and indicators, a unit, a dictionary sort's items, a
-- company for AddToCommonDictItem (and a stand-in P1GetParentOrg while its area's is missing), and
-- a reader of an organisation's common dictionary items.
CREATE TABLE IF NOT EXISTS TestFormDataResource (ResID VARCHAR(36) PRIMARY KEY, ResCode VARCHAR(20), ResName VARCHAR(50), ParentResID VARCHAR(36));
REPLACE INTO TestFormDataResource VALUES ('fd-r1', '01', '华北', NULL), ('fd-r2', '0101', '北京', 'fd-r1'), ('fd-r3', '0102', '天津', 'fd-r1'), ('fd-r4', '02', '华南', NULL);
REPLACE INTO BudgeSort (BudgeSortID, BudgeSortCode, BudgeSortName, PBudgeSortID) VALUES ('fd-s1', 'fd01', '费用', 'fd-s0'), ('fd-s2', 'fd0101', '差旅', 'fd-s1');
REPLACE INTO BudgeIndicator (BudgeIndicatorID, BudgeSortID, BudgeIndicatorCode, BudgeIndicatorName, PBudgeIndicatorID, CalcUnitID)
  VALUES ('fd-b1', 'fd-s2', 'fd01', '交通', NULL, 'fd-u1'), ('fd-b2', 'fd-s2', 'fd0101', '机票', 'fd-b1', NULL);
REPLACE INTO IndicatorType (IndicatorTypeID, IndicatorTypeCode, IndicatorTypeName, PIndicatorTypeID) VALUES ('fd-t1', 'fd01', '产量', NULL);
REPLACE INTO Indicator (IndicatorID, IndicatorTypeID, IndicatorCode, IndicatorName, PIndicatorID) VALUES ('fd-i1', 'fd-t1', 'fd01', '原煤', NULL);
REPLACE INTO CalcUnit (CalcUnitID, CalcUnitCode, CalcUnitName, IsValid) VALUES ('fd-u1', 'fd-yuan', '元', 1), ('fd-u2', 'fd-old', '两', 0);
REPLACE INTO CYDictItem (DictItemID, DictItemCode, DictSortID, DictItemName, PID, ListOrder, IsEnable) VALUES
  ('fd-d1', '01', 'fd-ds', '现金', NULL, 1, 1), ('fd-d2', '0101', 'fd-ds', '零钱', 'fd-d1', 2, 1), ('fd-d3', '02', 'fd-ds', '停用', NULL, 3, 0);
CREATE TABLE IF NOT EXISTS CYOrg (OrgID VARCHAR(36) NOT NULL PRIMARY KEY, OrgCode VARCHAR(50), OrgName VARCHAR(100), OrgSort INT NOT NULL DEFAULT 0, POrgID VARCHAR(36));
REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, OrgSort, POrgID) VALUES ('fd-o1', 'fd-o1', '流程公司', 0, NULL);
CREATE PROCEDURE IF NOT EXISTS P1GetParentOrg(IN OrgSort INT, IN OrgID VARCHAR(36))
  WITH RECURSIVE up AS (SELECT o.*, 0 AS Depth FROM CYOrg o WHERE o.OrgID = OrgID
    UNION ALL SELECT p.*, up.Depth + 1 FROM CYOrg p JOIN up ON p.OrgID = up.POrgID)
  SELECT * FROM up WHERE up.OrgSort = OrgSort ORDER BY up.Depth LIMIT 1;
CREATE OR REPLACE PROCEDURE TestFormDataCommDictItems(IN p_OrgID VARCHAR(36))
  SELECT DictItemID, ResourceTypeID FROM CommDictItemSet WHERE OrgID = p_OrgID ORDER BY DictItemID;
