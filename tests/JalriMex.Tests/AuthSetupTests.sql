-- AuthSetupTests' rows (ids t25-…, fiscal years 2925/2926): user t25-u with a duty in department t25-d of
-- company t25-c of group t25-g (t25-x is another company), budget indicators and financial accounts,
-- auxiliary sorts and items, expense items and conditions, two travel standards. The mapping types are
-- db/395's seeded OA and Domain.
DELETE FROM BudgeAccountSet WHERE BudgeAccountSetID LIKE 't25-%';
DELETE FROM SubsidiarySet WHERE BudgeAccountSetID LIKE 't25-%';
DELETE FROM ExpenseItemCase WHERE ExpenseItemCaseID LIKE 't25-%';
DELETE FROM ExpenseStandCase WHERE ExpenseStandID LIKE 't25-%';
DELETE FROM ExpenseStand WHERE ExpenseStandID LIKE 't25-%';
DELETE FROM TravelExpenseBill WHERE FormInstanceID LIKE 't25-%';
DELETE FROM TravelExpenseDtl WHERE FormInstanceID LIKE 't25-%';
DELETE FROM TravelExpenseSum WHERE FormInstanceID LIKE 't25-%';
DELETE FROM OADept WHERE OAServerID LIKE 't25-%';
DELETE FROM CYOAUser WHERE OAServerID LIKE 't25-%' OR OAUserID LIKE 't25-%';
DELETE FROM OAServer WHERE OAServerID LIKE 't25-%';
DELETE FROM CYUserMapping WHERE UserID LIKE 't25-%';
REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, POrgID) VALUES ('t25-g', 'T25G', 'T25集团', NULL), ('t25-c', 'T25C', 'T25公司', 't25-g'),
  ('t25-d', 'T25D', 'T25财务部', 't25-c'), ('t25-x', 'T25X', 'T25外单位', NULL);
REPLACE INTO CYEmployee (EmployeeID, EmployeeName) VALUES ('t25-e', '张t25');
REPLACE INTO CYUser (UserID, UserName, EmployeeID) VALUES ('t25-u', 't25user', 't25-e');
REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t25-ud', 't25-u', 't25-d', 't25-p');
REPLACE INTO BudgeIndicator (BudgeIndicatorID, BudgeIndicatorCode, BudgeIndicatorName, PBudgeIndicatorID, OrgID, IsLowest, ExpDate) VALUES
  ('t25-b1', 'T25B1', '差旅费', NULL, 't25-g', 0, NULL), ('t25-b2', 'T25B102', '住宿费', 't25-b1', 't25-g', 1, NULL),
  ('t25-b3', 'T25B103', '交通费', 't25-b1', 't25-g', 1, NULL), ('t25-b4', 'T25B104', '补助', 't25-b1', 't25-g', 1, NULL),
  ('t25-b9', 'T25OLD', '旧指标', NULL, 't25-g', 1, '2000-01-01');
REPLACE INTO FinancialAccount (FinancialAccountID, FinancialAccountNO, FinancialAccountName, PID, IsLowest, FiscalYear, OrgID) VALUES
  ('t25-f1', 'T25-6602', '管理费用', NULL, 0, 2925, 't25-c'), ('t25-f2', 'T25-660201', '差旅费', 't25-f1', 1, 2925, 't25-c'),
  ('t25-f3', 'T25-1002', '银行存款', NULL, 1, 2925, 't25-x');
REPLACE INTO BudgeAccountSet (BudgeAccountSetID, BudgeIndicatorID, FinancialAccountID, FiscalYear, OrgID) VALUES
  ('t25-s8', 't25-b2', 't25-f2', 2926, 't25-c'), ('t25-s9', 't25-b3', 't25-f3', 2925, 't25-x');
REPLACE INTO AsstSort (AsstSortID, AsstSortNO, AsstSortName, AsstSortListOrder, FiscalYear, OrgID) VALUES ('t25-as', 'T25-01', '部门', 1, 2926, 't25-c');
REPLACE INTO AsstItem (AsstItemID, AsstSortID, AsstItemNO, AsstItemName, PID, IsLowest, LevelCode, ListOrder, FiscalYear, OrgID) VALUES
  ('t25-ai1', 't25-as', 'T25-0101', '机关', NULL, 0, '01', 1, 2926, 't25-c'),
  ('t25-ai2', 't25-as', 'T25-010101', '财务部', 't25-ai1', 1, '0101', 1, 2926, 't25-c'),
  ('t25-ai3', 't25-as', 'T25-010102', '信息部', 't25-ai1', 1, '0102', 2, 2926, 't25-c');
REPLACE INTO CYDictSort (DictSortID, DictSortCode, DictSortName) VALUES ('t25-ds', 'T25EXP', '费用项目'), ('t25-city', 'T25CITY', '城市级别');
REPLACE INTO CYDictItem (DictItemID, DictItemCode, DictSortID, DictItemName, PID, ListOrder, IsLowest) VALUES
  ('t25-e1', 'T2501', 't25-ds', '差旅费', NULL, 1, 0), ('t25-e2', 'T250101', 't25-ds', '住宿费', 't25-e1', 1, 1),
  ('t25-c1', 'T25C1', 't25-city', '一类城市', NULL, 1, 1), ('t25-c2', 'T25C2', 't25-city', '二类城市', NULL, 2, 1);
INSERT INTO ExpenseStand (ExpenseStandID, ExpenseItemID, ExpenseStandName, StandQuota, CalcUnitName, OrgID, StandDictItemIDs) VALUES
  ('t25-st8', 't25-e2', '一类城市住宿', 500, '元/天', 't25-c', 't25-c1'), ('t25-st9', 't25-e2', '二类城市住宿', 300, '元/天', 't25-c', 't25-c2');
INSERT INTO ExpenseStandCase (ExpenseStandCaseID, ExpenseStandID, DictSortID, DictItemID) VALUES
  ('t25-sc8', 't25-st8', 't25-city', 't25-c1'), ('t25-sc9', 't25-st9', 't25-city', 't25-c2');
