-- Rows of LorrovanReportTests, sent by the tests as one command.
-- Budget: indicator t38-i with 材料费 t38-ia and 差旅费 t38-ib below it; valid values of department t38-d
-- for 2026 (材料费 1000 in months 1-6 and 500 in 7-12, 差旅费 800, an invalid 999); spending: 材料费 300
-- spent in February (t38-u2's bill) and 200 occupied in August (t38-u1's), 差旅费 150 spent in February
-- less a 50 income in March (t38-u1's).
REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, POrgID, LevelCode) VALUES
  ('t38-d', 'T38D', 'T38研发部', NULL, '9381'), ('t38-o', 'T38O', 'T38分公司', NULL, '9382');
REPLACE INTO CYEmployee (EmployeeID, OrgID, EmployeeCode, EmployeeName) VALUES
  ('t38-e1', 't38-d', 'T38E1', 'T38赵工程师'), ('t38-e2', 't38-d', 'T38E2', 'T38钱会计');
REPLACE INTO CYUser (UserID, UserCode, UserName, EmployeeID) VALUES
  ('t38-u1', 't38-u1', 't38-u1', 't38-e1'), ('t38-u2', 't38-u2', 't38-u2', 't38-e2');
REPLACE INTO BudgeIndicator (BudgeIndicatorID, BudgeIndicatorCode, BudgeIndicatorName, PBudgeIndicatorID) VALUES
  ('t38-i', 'T38', 'T38研发费', NULL), ('t38-ia', 'T38-01', 'T38材料费', 't38-i'), ('t38-ib', 'T38-02', 'T38差旅费', 't38-i');
REPLACE INTO BudgeValue (BudgeValueID, BudgeIndicatorID, DeptID, BudgeYear, BeginMonth, EndMonth, BudgeValue, IsValid) VALUES
  ('t38-v1', 't38-ia', 't38-d', 2026, 1, 6, 1000, 1), ('t38-v2', 't38-ia', 't38-d', 2026, 7, 12, 500, 1),
  ('t38-v3', 't38-ib', 't38-d', 2026, 1, 12, 800, 1), ('t38-v4', 't38-ib', 't38-d', 2026, 1, 12, 999, 0);
REPLACE INTO WFTemplate (WFTemplateID, WFTemplateName) VALUES
  ('t38-tpl1', 'T38差旅报销单'), ('t38-tpl2', 'T38材料采购单'), ('t38-tpl3', 'T38出差申请');
REPLACE INTO WFInstance (WFInstanceID, WFTemplateID, WFInstanceCode, WFInstanceName, StartUserID, WFInstanceStatus, EndDT) VALUES
  ('t38-w1', 't38-tpl1', 'T38-BX-001', '差旅报销', 't38-u1', 1, '2026-03-01'),
  ('t38-w2', 't38-tpl2', 'T38-CG-001', '材料采购', 't38-u2', 1, '2026-02-10'),
  ('t38-w3', 't38-tpl2', 'T38-CG-002', '材料采购', 't38-u1', 0, NULL),
  ('t38-wa', 't38-tpl3', 'T38-SQ-001', '出差申请', 't38-u1', 1, '2026-01-05'),
  ('t38-wb', 't38-tpl3', 'T38-SQ-002', '出差申请', 't38-u1', 1, '2026-01-06'),
  ('t38-wc', 't38-tpl3', 'T38-SQ-003', '出差申请', 't38-u1', 0, NULL);
UPDATE WFInstance SET IsClosed = 0 WHERE WFInstanceID LIKE 't38-%';
REPLACE INTO BudgeBook (BudgeBookID, WFInstanceID, BudgeIndicatorID, OrgID, BudgeYear, BisDate, BudgeValue, ChangeType, `Usage`) VALUES
  ('t38-b1', 't38-w2', 't38-ia', 't38-d', 2026, '2026-02-10', 300, 0, 2),
  ('t38-b2', 't38-w3', 't38-ia', 't38-d', 2026, '2026-08-05', 200, 0, 1),
  ('t38-b3', 't38-w1', 't38-ib', 't38-d', 2026, '2026-02-20', 150, 0, 2),
  ('t38-b4', 't38-w1', 't38-ib', 't38-d', 2026, '2026-03-01', 50, 1, 2);
-- Vouchers of t38-o: No. 1 on 15 January (bank 1000 in; salaries 800 for t38-e1 and 300 for t38-e2
-- payable), No. 2 on 10 March (bank 200 out; t38-e1's 800 paid; a 150 travel advance to t38-e1), and
-- an unnumbered one that counts for nothing.
REPLACE INTO Certificate (VchID, VchNO, OrgID, VchDate) VALUES
  ('t38-c1', 1, 't38-o', '2026-01-15'), ('t38-c2', 2, 't38-o', '2026-03-10'), ('t38-c3', NULL, 't38-o', '2026-03-11');
REPLACE INTO Journalizing (VchEntryID, VchID, ListOrder, Summary, FinancialAccountNO, FinancialAccountName, ODMoney, OCMoney) VALUES
  ('t38-j1', 't38-c1', 1, '收款', '100201', 'T38工行', 1000, 0),
  ('t38-j2', 't38-c1', 2, '计提工资', '2211', 'T38应付工资', 0, 800),
  ('t38-j3', 't38-c1', 3, '计提工资', '2211', 'T38应付工资', 0, 300),
  ('t38-j4', 't38-c2', 1, '付款', '1002.01', 'T38工行', 0, 200),
  ('t38-j5', 't38-c2', 2, '发放工资', '2211', 'T38应付工资', 800, 0),
  ('t38-j6', 't38-c2', 3, '出差借款', '1141.01', 'T38差旅费', 150, 0),
  ('t38-j7', 't38-c3', 1, '暂存', '100201', 'T38工行', 5000, 0);
REPLACE INTO AsstEntry (AsstEntryID, VchEntryID, AsstItemID) VALUES
  ('t38-a2', 't38-j2', 't38-e1'), ('t38-a3', 't38-j3', 't38-e2'), ('t38-a5', 't38-j5', 't38-e1'), ('t38-a6', 't38-j6', 't38-e1');
-- Forms: the approved applications t38-fa and t38-fb, a running one t38-fc, the reimbursement t38-fs;
-- t38-fd (t38-u1's, not approved) with two detail rows of group t38-g1 and a row of group t38-g2.
REPLACE INTO FormInstance (FormInstanceID, WFInstanceID, FormInstanceCode, CreateUserID, IsCompleted) VALUES
  ('t38-fa', 't38-wa', 'T38-SQ-001', 't38-u1', 1), ('t38-fb', 't38-wb', 'T38-SQ-002', 't38-u1', 1),
  ('t38-fc', 't38-wc', 'T38-SQ-003', 't38-u1', 0), ('t38-fs', 't38-w1', 'T38-BX-001', 't38-u1', 1),
  ('t38-fd', NULL, 'T38-CL-001', 't38-u1', 0);
DELETE FROM CloseForm WHERE AppFormInstanceID LIKE 't38-%';
REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, FormItemGroupID) VALUES
  ('t38-it1', 't38-ft', 'Material', 't38-g1'), ('t38-it2', 't38-ft', 'Amount', 't38-g1'), ('t38-it3', 't38-ft', 'Note', 't38-g2');
REPLACE INTO FormData (FormDataID, FormInstanceID, RowNum, FormTemplateItemID, DataValue) VALUES
  ('t38-d1', 't38-fd', 1, 't38-it1', '钢材'), ('t38-d2', 't38-fd', 1, 't38-it2', '100'), ('t38-d5', 't38-fd', 1, 't38-it3', '备注'),
  ('t38-d3', 't38-fd', 2, 't38-it1', '水泥'), ('t38-d4', 't38-fd', 2, 't38-it2', '50');
CREATE OR REPLACE PROCEDURE TestLorrovanReportFormDataGet(IN p_FormInstanceID VARCHAR(36))
  SELECT d.FormDataID FROM FormData d WHERE d.FormInstanceID = p_FormInstanceID ORDER BY d.FormDataID;
