-- Beside ContractTests' jobs, sent as one command: a reader of what has been paid on a contract and
-- on each of its items (PaidAmount, which the models do not carry), in item name order.
CREATE OR REPLACE PROCEDURE TestContractPaid(IN p_ContractID VARCHAR(36))
  SELECT 'contract' AS Name, PaidAmount, 1 AS PaymentStatus FROM Contract WHERE ContractID = p_ContractID
  UNION ALL SELECT * FROM (SELECT ContractItemName, PaidAmount, PaymentStatus FROM ContractItem WHERE ContractID = p_ContractID ORDER BY ContractItemName) i;
