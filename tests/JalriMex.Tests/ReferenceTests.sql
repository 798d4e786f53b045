-- Beside ReferenceTests' jobs, sent as one command: a supplier table (a tree, with an organisation to
-- filter by and a detail table of its contacts) and the definitions over them, which no job writes.
CREATE TABLE IF NOT EXISTS TestRefSupplier (SupID VARCHAR(36) PRIMARY KEY, SupCode VARCHAR(20), SupName VARCHAR(50) COMMENT '供应商名称', PSupID VARCHAR(36), OrgID VARCHAR(36));
REPLACE INTO TestRefSupplier VALUES ('rf-s1', '01', '华建', NULL, 'rf-o1'), ('rf-s2', '0101', '华建一分公司', 'rf-s1', 'rf-o1'), ('rf-s3', '02', '中铁', NULL, 'rf-o2');
CREATE TABLE IF NOT EXISTS TestRefContact (ContactID VARCHAR(36) PRIMARY KEY, ContactName VARCHAR(50), SupID VARCHAR(36));
REPLACE INTO TestRefContact VALUES ('rf-c1', '王工', 'rf-s1'), ('rf-c2', '李工', 'rf-s3');
REPLACE INTO S1Ref_RefDefine (RefID, RefName, IDFld, CodeFld, NameFld, PIDFld, OrderFLD, TableName, FilterParameter, DetailRefID, IsDataRight, ListOrder)
  VALUES ('rf-r1', '供应商', 'SupID', 'SupCode', 'SupName', 'PSupID', 'SupCode', 'TestRefSupplier', 'OrgID', 'rf-r2', 0, 901),
         ('rf-r2', '联系人', 'ContactID', NULL, 'ContactName', NULL, NULL, 'TestRefContact', 'SupID', NULL, 0, 902),
         ('rf-r3', '受控供应商', 'SupID', 'SupCode', 'SupName', NULL, NULL, 'TestRefSupplier', NULL, NULL, 1, 903);
