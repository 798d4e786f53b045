-- Stand-in for P1BYJBlnGet, sent by ObjectManagerTests as one command: the balance of org o1, employee e1.
CREATE OR REPLACE PROCEDURE P1BYJBlnGet(IN p_OrgID VARCHAR(36), IN EmployeeID VARCHAR(36))
  SELECT IF(p_OrgID = 'o1' AND EmployeeID = 'e1', 1234.50, 0) AS Balance;
