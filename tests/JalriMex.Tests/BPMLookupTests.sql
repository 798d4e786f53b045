-- Rows of BPMLookupTests, sent by the tests as one command: a company t34-co (法人单位) with a department
-- (职能部门), a project (项目部) below it and a section (科室) below that, and a second project; two users
-- with their employees (t34-u1 in the section, t34-u2 in the department holding a duty in the project);
-- a workflow instance t34-u1 started with three tasks; customers; outside users of the domain
-- directory and of OA. TestBPMLookupAccOrgGet reads the accounting organisations.
REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, OrgSName, OrgSort, POrgID, IsLowest, `Level`, LevelCode, ListOrder) VALUES
  ('t34-co', 'T34', 'T34公司', 'T34', 0, NULL, 0, 0, '9341', 1),
  ('t34-dept', 'T34-01', 'T34工程部', '工程部', 1, 't34-co', 0, 1, '93410001', 1),
  ('t34-proj', 'T34-0101', 'T34一号项目', '一号项目', 2, 't34-dept', 0, 2, '934100010001', 1),
  ('t34-sec', 'T34-010101', 'T34一号项目财务科', '财务科', 4, 't34-proj', 1, 3, '9341000100010001', 1),
  ('t34-proj2', 'T34-02', 'T34二号项目', '二号项目', 2, 't34-co', 1, 1, '93410002', 2);
REPLACE INTO CYEmployee (EmployeeID, OrgID, EmployeeCode, EmployeeName, ListOrder) VALUES
  ('t34-e1', 't34-sec', 'T34E1', 'T34张会计', 1), ('t34-e2', 't34-dept', 'T34E2', 'T34李经理', 2);
REPLACE INTO CYUser (UserID, UserCode, UserName, EmployeeID) VALUES
  ('t34-u1', 't34-u1', 't34-u1', 't34-e1'), ('t34-u2', 't34-u2', 't34-u2', 't34-e2');
REPLACE INTO CYDuty (DutyID, OrgID, DutyName) VALUES ('t34-duty1', 't34-proj', 'T34项目经理');
REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t34-ud2', 't34-u2', 't34-proj', 't34-duty1');
REPLACE INTO WFInstance (WFInstanceID, WFInstanceCode, WFInstanceName, StartUserID, StartDeptID, StartDutyID) VALUES
  ('t34-wf1', 'T34-JK-001', '借款单', 't34-u1', 't34-sec', 't34-duty1');
REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskInstanceName, OrgID, UserID, WFTaskInstanceStatus) VALUES
  ('t34-task1', 't34-wf1', '项目审批', 't34-proj', 't34-u2', 0),
  ('t34-task2', 't34-wf1', '部门审批', 't34-dept', 't34-u2', 0),
  ('t34-task3', 't34-wf1', '已办审批', 't34-proj', 't34-u2', 1);
REPLACE INTO CustOrg (CustID, CustCode, CustName, PID, ListOrder, OrgID) VALUES
  ('t34-c1', 'T34C1', 'T34客户甲', NULL, 1, 't34-co'),
  ('t34-c2', 'T34C2', 'T34客户甲分部', 't34-c1', 2, 't34-co'),
  ('t34-c3', 'T34C3', 'T34别家客户', NULL, 3, 't34-other');
REPLACE INTO CYExosystemUser (UserMappingTypeCode, ItemCode, ItemName, ItemFName, PItemFName, ItemType, ListOrder) VALUES
  ('Domain', 't34-dom', 'T34域', 'T34域', NULL, 'Dept', 0),
  ('Domain', 't34.zhang', '张会计', 'T34域/张会计', 'T34域', 'User', 1),
  ('Domain', 't34.li', '李经理', 'T34域/李经理', 'T34域', 'User', 2),
  ('Domain', 't34.zhao', '赵出纳', 'T34域/赵出纳', 'T34域', 'User', 3);
REPLACE INTO OADept (OADeptID, OAServerID, DeptID, DeptName, ParentID, DeptFName) VALUES
  ('t34-oad1', 't34-oas', 'T34D1', 'T34办公室', NULL, 'T34办公室');
REPLACE INTO CYOAUser (OAUserID, OAServerID, OAUserCode, OAUserName, DeptID, DeptFName, ListOrder) VALUES
  ('t34-oau1', 't34-oas', 't34.wang', '王秘书', 'T34D1', 'T34办公室', 1);
CREATE OR REPLACE PROCEDURE TestBPMLookupAccOrgGet(IN AccOrgID VARCHAR(36))
  SELECT * FROM AccOrg a WHERE a.AccOrgID = AccOrgID;
