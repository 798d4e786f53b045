-- Rows of EngineTests, sent by the tests as one command: the task templates of Data/ApprovalWorkflow.xaml,
-- the branch node's route rule (an amount of 10000 or more goes to the leader) and the form item it reads.
REPLACE INTO WFTaskTemplate (WFTaskTemplateID, WFTemplateID, WFTaskTemplateName, WFTaskTemplateType) VALUES
  ('6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a01', 'e-wf1', '部门审批', 0),
  ('6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a02', 'e-wf1', '分支判断', 2),
  ('6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a03', 'e-wf1', '领导审批', 0);
REPLACE INTO WFRouteExpression (RouteExpressionID, WFTaskTemplateID, RouteExpression, RouteValue, ListOrder) VALUES
  ('e-r1', '6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a02', ' #金额# ≥ 10000 ', '大额', 0);
REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, DisplayName, IsInWF) VALUES
  ('e-fti1', 'e-ft1', 'Amount', '金额', 1);
